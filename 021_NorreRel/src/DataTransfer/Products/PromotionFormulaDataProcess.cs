/*
 * Transfers promotion formulas together with their condition, price-discount, action and
 * group-quantity rows. LoadPage sends five queries in one XML batch: the paged header query on
 * ic_promotion_formula first, then four child queries restricted to the same page of codes. It
 * reads the results back by position. Each header row becomes a PromotionFormula that receives the
 * child rows sharing its code before it is appended to dataList. The count and mode-check queries
 * use the same filter on ic_promotion_formula as the header page.
 */
namespace NorreRel.DataTransfer.Products
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using MyLib;
    using NorreRel.DataTransfer;
    using NorreRel.MasterData;
    public class PromotionFormulaDataProcess : BaseDataProcess
    {
        public PromotionFormulaDataProcess()
        {
            this.processName = "สูตรโปรโมชั่น";
        }

        protected override string fieldConditionName()
        {
            return "code";
        }


        public override DataTransferFilter[] GetFilters()
        {
            List<DataTransferFilter> e = new List<DataTransferFilter>();
            // Both column arguments name ic_promotion_formula.code, the table every filtered query
            // here selects from.
            e.Add(base.AddFilter("สูตรโปรโมชั่น", "!*screen_ic_promotion_formula#", "ic_promotion_formula.code", "ic_promotion_formula.code"));

            return e.ToArray();
        }

        public override void LoadPage(int page)
        {

            // ดึงเอกสารมาตัวท้าย มี join จำกัด page ข้อแรก
            string whereFilter = " join (  select code from ic_promotion_formula " + this.addTransferFilterCommand(true) + " order by code limit " + base.recordPerPage + " offset " + this.offsetPage(page) + " ) " +
                                 " as ic_promotion_formula on ic_promotion_formula.code = {0}  ";

            StringBuilder _queryList = new StringBuilder();
            _queryList.Append(_myGlobal._xmlHeader + "<node>");

            // ดึงสูตรโปรโมชั่น
            string queryPromotion = "select * from ic_promotion_formula " + this.addTransferFilterCommand(true) + " order by ic_promotion_formula.code limit " + base.recordPerPage + " offset " + this.offsetPage(page);
            // The header query is appended first, so it is resultData[0]; condition, price
            // discount, action and group quantity follow as indices 1 to 4.
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(queryPromotion));

            // ดึง condition
            string query1 = " select ic_promotion_formula_condition.* from ic_promotion_formula_condition " + string.Format(whereFilter, "ic_promotion_formula_condition.code");
            // The join subquery repeats the header query's filter, order by code, limit and
            // offset, so child rows are fetched only for the promotions on this page; {0} becomes
            // the child table's code column.
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(query1));

            string query2 = " select ic_promotion_formula_price_discount.* from ic_promotion_formula_price_discount " + string.Format(whereFilter, "ic_promotion_formula_price_discount.code");
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(query2));

            string query3 = " select ic_promotion_formula_action.* from ic_promotion_formula_action " + string.Format(whereFilter, "ic_promotion_formula_action.code");
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(query3));

            string query4 = " select ic_promotion_formula_group_qty.* from ic_promotion_formula_group_qty " + string.Format(whereFilter, "ic_promotion_formula_group_qty.code");
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(query4));

            _queryList.Append("</node>");

            // ดึงข้อมูล
            ArrayList resultData = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, _queryList.ToString());

            if (resultData.Count > 0)
            {
                DataTable MasterTable = ((DataSet)resultData[0]).Tables[0];

                // Indices follow the append order of the batch; changing that order means changing
                // these lines too.
                DataTable PromotionFormulaConditionTable = ((DataSet)resultData[1]).Tables[0];
                DataTable PromotionFormulaPriceDiscountTable = ((DataSet)resultData[2]).Tables[0];
                DataTable PromotionFormulaActionTable = ((DataSet)resultData[3]).Tables[0];
                DataTable PromotionFormulaGroupQtyTable = ((DataSet)resultData[4]).Tables[0];


                for (int row = 0; row < MasterTable.Rows.Count; row++)
                {
                    DataRow dataRow = MasterTable.Rows[row];

                    // The header's code is the key used to pick this promotion's rows from each
                    // child table.
                    string docNo = dataRow["code"].ToString();


                    PromotionFormula promotion = new PromotionFormula();
                    promotion.LoadFromDataRow(dataRow);
                    // A setter runs only when its child table has any rows on this page; a
                    // promotion with no rows of its own then receives an empty array from Select.
                    if (PromotionFormulaConditionTable.Rows.Count > 0)
                    {

                        // Example: for code P1, Select returns only the condition rows whose code
                        // is P1.
                        DataRow[] dataRowLine = PromotionFormulaConditionTable.Select("code = '" + docNo + "' ");
                        promotion.SetDataRowPromotionFormulaCondition(dataRowLine);
                    }

                    // The same pattern repeats for price discounts, actions and group quantities,
                    // each matched on code.
                    if (PromotionFormulaPriceDiscountTable.Rows.Count > 0)
                    {

                        DataRow[] dataRowLine = PromotionFormulaPriceDiscountTable.Select("code = '" + docNo + "' ");
                        promotion.SetDataRowPromotionFormulaPriceDiscount(dataRowLine);
                    }

                    if (PromotionFormulaActionTable.Rows.Count > 0)
                    {

                        DataRow[] dataRowLine = PromotionFormulaActionTable.Select("code = '" + docNo + "' ");
                        promotion.SetDataRowPromotionFormulaAction(dataRowLine);
                    }

                    if (PromotionFormulaGroupQtyTable.Rows.Count > 0)
                    {

                        DataRow[] dataRowLine = PromotionFormulaGroupQtyTable.Select("code = '" + docNo + "' ");
                        promotion.SetDataRowPromotionFormulaGroupQty(dataRowLine);
                    }

                    dataList.Add(promotion);

                }


            }


        }


        public override string queryCheckTransferModeOption(string docNoList)
        {
            // Returns the codes from docNoList, inserted verbatim inside IN (...), that exist in
            // ic_promotion_formula and pass the filter.
            return " SELECT code from ic_promotion_formula where code in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false);
        }

        protected override string DocCountQuery()
        {
            // Counts headers with the same filter as the header page query, so the total matches
            // the pages read.
            return "select count(code) from ic_promotion_formula " + this.addTransferFilterCommand(true);
        }
    }
}
