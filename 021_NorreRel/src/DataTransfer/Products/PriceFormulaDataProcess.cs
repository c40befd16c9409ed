/*
 * Transfers price-formula rows one row at a time, without grouping them by item. LoadPage pages
 * straight over ic_inventory_price_formula and turns each row into a PriceFormula appended to
 * dataList. The count query counts the same filtered rows, so the page total matches.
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
    public class PriceFormulaDataProcess : BaseDataProcess
    {
        public PriceFormulaDataProcess()
        {
            this.processName = "สูตรราคาขาย";
        }

        protected override string fieldConditionName()
        {
            return "ic_code";
        }

        public override DataTransferFilter[] GetFilters()
        {
            List<DataTransferFilter> e = new List<DataTransferFilter>();
            // The two column arguments differ here: ic_inventory.code and the formula table's
            // ic_code.
            e.Add(base.AddFilter("สูตรราคาขาย", "!*screen_ic_inventory#", "ic_inventory.code", "ic_inventory_price_formula.ic_code"));
            return e.ToArray();
        }
       
        public override void LoadPage(int page)
        {

            StringBuilder _queryList = new StringBuilder();
            _queryList.Append(_myGlobal._xmlHeader + "<node>");

            // ดึงสูตรราคาขาย
            string query = "select * from ic_inventory_price_formula " + this.addTransferFilterCommand(true) + " order by ic_inventory_price_formula.ic_code, ic_inventory_price_formula.roworder limit " + base.recordPerPage + " offset " + this.offsetPage(page);
            // Limit and offset count formula rows, not items, so the rows of one ic_code can fall
            // on two pages; ordering by ic_code then roworder gives the pages a fixed order.
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(query));

            _queryList.Append("</node>");

            // ดึงข้อมูล
            ArrayList resultData = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, _queryList.ToString());

            // With no result set nothing is added for this page.
            if (resultData.Count > 0)
            {
                DataTable MasterTable = ((DataSet)resultData[0]).Tables[0];

                for (int row = 0; row < MasterTable.Rows.Count ; row++)
                {
                    DataRow dataRow = MasterTable.Rows[row];

                    PriceFormula priceFormula = new PriceFormula();
                    priceFormula.LoadFromDataRow(dataRow);
                    dataList.Add(priceFormula);

                }
             
            }
            

        }


        public override string queryCheckTransferModeOption(string docNoList)
        {
            // Returns the ic_code of each formula row in docNoList that passes the filter, so an
            // item with several rows appears once per row.
            return " SELECT ic_code from ic_inventory_price_formula where ic_code in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false);
        }
    

        protected override string DocCountQuery()
        {
            // Counts formula rows, not distinct items, which matches the row-based paging of
            // LoadPage.
            return "select count(ic_code) from ic_inventory_price_formula " + this.addTransferFilterCommand(true);
        }
    }
}
