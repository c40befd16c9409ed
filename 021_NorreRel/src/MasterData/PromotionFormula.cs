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
    public class PromotionFormula : SMLDataModelBase
    {
        public string code { get; set; }
        public List<DataRowRecord> Conditions { get; set; }
        public List<DataRowRecord> PriceDiscounts { get; set; }
        public List<DataRowRecord> Actions { get; set; }
        public List<DataRowRecord> GroupQtys { get; set; }
        private DataRowRecord _source;

        public override void LoadFromDataRow(DataRow row)
        {
            base.LoadFromDataRow(row);
            this._source = new DataRowRecord("ic_promotion_formula", row);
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
            if (deleteFirst)
            {
                string code = MyLib._myGlobal._convertStrToQuery(this.code ?? "");
                foreach (string table in new string[] { "ic_promotion_formula", "ic_promotion_formula_condition", "ic_promotion_formula_price_discount", "ic_promotion_formula_action", "ic_promotion_formula_group_qty" })
                {
                    query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM " + table + " WHERE code = '" + code + "' "));
                }
            }
            query.Append((this._source != null) ? this._source.InsertFrom(this) : MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("ic_promotion_formula")));
            foreach (List<DataRowRecord> lines in new List<DataRowRecord>[] { this.Conditions, this.PriceDiscounts, this.Actions, this.GroupQtys })
            {
                if (lines != null)
                {
                    foreach (DataRowRecord line in lines)
                    {
                        query.Append(line.Insert(false));
                    }
                }
            }
            return query.ToString();
        }
    }
}
