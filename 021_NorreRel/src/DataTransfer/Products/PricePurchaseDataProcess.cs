/*
 * Transfers purchase-price rows from ic_inventory_purchase_price, one PricePurchase object per
 * row. LoadPage runs a single paged query through the XML batch call and appends each loaded row
 * to dataList. The count and mode-check queries reuse the same transfer filter, so their results
 * line up with the pages LoadPage reads.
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
    public class PricePurchaseDataProcess : BaseDataProcess
    {
        public PricePurchaseDataProcess()
        {
            this.processName = "ราคาซื้อ";
        }

        protected override string fieldConditionName()
        {
            return "ic_code";
        }
        

        public override DataTransferFilter[] GetFilters()
        {
            List<DataTransferFilter> e = new List<DataTransferFilter>();
            // The column arguments name ic_inventory.code and the purchase-price table's ic_code.
            e.Add(base.AddFilter("ราคาซื้อ", "!*screen_ic_inventory#", "ic_inventory.code", "ic_inventory_purchase_price.ic_code"));
            return e.ToArray();
        }

        public override void LoadPage(int page)
        {

            StringBuilder _queryList = new StringBuilder();
            _queryList.Append(_myGlobal._xmlHeader + "<node>");

            // ดึงราคาซื้อ
            string query = "select * from ic_inventory_purchase_price " + this.addTransferFilterCommand(true) + " order by ic_inventory_purchase_price.ic_code, ic_inventory_purchase_price.roworder limit " + base.recordPerPage + " offset " + this.offsetPage(page);
            // Paging is over price rows ordered by ic_code then roworder, so one item's rows can
            // span two pages.
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(query));

            _queryList.Append("</node>");

            // ดึงข้อมูล
            ArrayList resultData = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, _queryList.ToString());

            // With no result set nothing is added, and dataList stays unchanged for this page.
            if (resultData.Count > 0)
            {
                DataTable MasterTable = ((DataSet)resultData[0]).Tables[0];

                for (int row = 0; row < MasterTable.Rows.Count; row++)
                {
                    DataRow dataRow = MasterTable.Rows[row];

                    PricePurchase p = new PricePurchase();
                    p.LoadFromDataRow(dataRow);
                    dataList.Add(p);

                }


            }


        }


        public override string queryCheckTransferModeOption(string docNoList)
        {
            // Each matching price row yields its ic_code, so one item can appear more than once.
            return " SELECT ic_code from ic_inventory_purchase_price where ic_code in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false);
        }

        protected override string DocCountQuery()
        {
            // Counts price rows under the same filter as LoadPage, so the total agrees with its
            // row-based pages.
            return "select count(ic_code) from ic_inventory_purchase_price " + this.addTransferFilterCommand(true);
        }
    }
}
