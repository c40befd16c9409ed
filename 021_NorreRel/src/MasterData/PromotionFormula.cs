/*
 * Holds a promotion header and its four kinds of line rows, all tied to the promotion code. The
 * setters copy line rows in. Insert gives one SQL text: when asked, deletes for all five tables
 * first, then the header, then the condition, price discount, action and group quantity lines in
 * that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    /// <summary>
    /// A promotion of ic_promotion_formula with its condition, price discount, action and group
    /// quantity lines, all keyed by the promotion code.
    /// </summary>
    public class PromotionFormula : SMLRowDataModelBase
    {
        public string code { get; set; }
        public List<DataRowRecord> Conditions { get; set; }
        public List<DataRowRecord> PriceDiscounts { get; set; }
        public List<DataRowRecord> Actions { get; set; }
        public List<DataRowRecord> GroupQtys { get; set; }

        public PromotionFormula() : base("ic_promotion_formula", "code")
        {
        }

        public override string DocNoFilter()
        {
            return this.code;
        }

        public void SetDataRowPromotionFormulaCondition(DataRow[] rows)
        {
            this.Conditions = DataRowRecord.FromRows("ic_promotion_formula_condition", rows);
        }

        public void SetDataRowPromotionFormulaPriceDiscount(DataRow[] rows)
        {
            this.PriceDiscounts = DataRowRecord.FromRows("ic_promotion_formula_price_discount", rows);
        }

        public void SetDataRowPromotionFormulaAction(DataRow[] rows)
        {
            this.Actions = DataRowRecord.FromRows("ic_promotion_formula_action", rows);
        }

        public void SetDataRowPromotionFormulaGroupQty(DataRow[] rows)
        {
            this.GroupQtys = DataRowRecord.FromRows("ic_promotion_formula_group_qty", rows);
        }

        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder query = new StringBuilder();
            // All five tables are cleared on a column named code holding the promotion code,
            // header included.
            foreach (string table in new string[] { "ic_promotion_formula", "ic_promotion_formula_condition", "ic_promotion_formula_price_discount", "ic_promotion_formula_action", "ic_promotion_formula_group_qty" })
            {
                query.Append(this.QueryDelete(deleteFirst, table, "code"));
            }
            // The header goes in with false because its delete is already in the loop above.
            return query.ToString() + base.Insert(false) + DataRowRecord.InsertRecords(this.Conditions, this.PriceDiscounts, this.Actions, this.GroupQtys);
        }
    }
}
