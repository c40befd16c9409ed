/*
 * Transfers sale prices as whole inventory items: each page of ic_inventory rows is loaded
 * together with its price formulas, prices and barcodes. LoadPage sends four queries in one XML
 * batch through _queryListGetData and reads the results back by position. It then builds an
 * Inventory per item and attaches its child rows. The count and mode-check queries use the same
 * transfer filter on ic_inventory, so paging and checks agree with LoadPage.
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
    public class PriceAllDataProcess : BaseDataProcess
    {
        public PriceAllDataProcess()
        {
            this.processName = "ราคาขายสินค้า";
        }

        protected override string fieldConditionName()
        {
            return "ic_code";
        }


        public override DataTransferFilter[] GetFilters()
        {
            List<DataTransferFilter> e = new List<DataTransferFilter>();
            // Both column arguments name ic_inventory.code, and every filtered query in this class
            // selects from ic_inventory.
            e.Add(base.AddFilter("ราคาขาย", "!*screen_ic_inventory#", "ic_inventory.code", "ic_inventory.code"));
            return e.ToArray();
        }

        public override void LoadPage(int page)
        {

            StringBuilder _queryList = new StringBuilder();
            _queryList.Append(_myGlobal._xmlHeader + "<node>");

            // ดึงสินค้า
            string queryIc = "select * from ic_inventory " + this.addTransferFilterCommand(true) + " order by ic_inventory.code limit " + base.recordPerPage + " offset " + this.offsetPage(page);
            // Appended first, so its result is resultData[0]; the child queries follow in the
            // order formula, price, barcode, which fixes indices 1 to 3 below.
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(queryIc));

            // ดึงเอกสารมาตัวท้าย มี join จำกัด page ข้อแรก

            // ดึง สูตรราคา
            string whereFilter = " join (  select code from ic_inventory " + this.addTransferFilterCommand(true) + " order by code limit " + base.recordPerPage + " offset " + this.offsetPage(page) + " ) " +
                                 " as ic_inventory on ic_inventory.code = {0}  ";
            // Each child query joins to a subquery that repeats the page query's filter, order by
            // code, limit and offset, so only child rows of the items on this page come back; {0}
            // becomes the child table's ic_code column.
            string query1 = " select ic_inventory_price_formula.* from ic_inventory_price_formula " + string.Format(whereFilter, "ic_inventory_price_formula.ic_code");
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(query1));

            // ดึง ราคาขาย
            string query1a = " select ic_inventory_price.* from ic_inventory_price " + string.Format(whereFilter, "ic_inventory_price.ic_code");
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(query1a));

            // ดึง บาร์โค้ด
            string query2 = " select ic_inventory_barcode.* from ic_inventory_barcode " + string.Format(whereFilter, "ic_inventory_barcode.ic_code");
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(query2));


            _queryList.Append("</node>");

            // ดึงข้อมูล
            ArrayList resultData = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, _queryList.ToString());

            if (resultData.Count > 0)
            {
                DataTable MasterTable = ((DataSet)resultData[0]).Tables[0];

                // These indices follow the append order of the batch; reordering the queries means
                // reordering these lines too.
                DataTable InventoryPriceFormulaTable = ((DataSet)resultData[1]).Tables[0];
                DataTable InventoryPriceTable = ((DataSet)resultData[2]).Tables[0];
                DataTable BarcodeTable = ((DataSet)resultData[3]).Tables[0];

                
                for (int row = 0; row < MasterTable.Rows.Count; row++)
                {
                    DataRow dataRow = MasterTable.Rows[row];

                    string docNo = dataRow["code"].ToString();

                        Inventory inventory = new Inventory();
                        inventory.LoadFromDataRow(dataRow);
                       
                        // The enable flag is set whenever the child table has any row on this
                        // page, so an item without barcodes of its own still gets the flag and an
                        // empty array from Select.
                        if (BarcodeTable.Rows.Count > 0)
                        {
                            inventory.enable_ic_inventory_barcode = true;

                            // Select keeps only rows whose ic_code equals this item's code; for
                            // example, code A01 takes only rows with ic_code A01.
                            DataRow[] dataRowLine = BarcodeTable.Select("ic_code = '" + docNo + "' ");
                            inventory.SetBarcode(dataRowLine);
                        }
                      

                        if (InventoryPriceFormulaTable.Rows.Count > 0)
                        {
                            inventory.enable_ic_inventory_price_formula = true;                    

                            DataRow[] dataRowLine = InventoryPriceFormulaTable.Select("ic_code = '" + docNo + "' ");
                            inventory.SetPriceFormula(dataRowLine);
                        }

                        if (InventoryPriceTable.Rows.Count > 0)
                        {
                            inventory.enable_ic_inventory_price = true;

                            DataRow[] dataRowLine = InventoryPriceTable.Select("ic_code = '" + docNo + "' ");
                            inventory.SetPrice(dataRowLine);
                        }
                        
                        dataList.Add(inventory);
                    

                }


            }


        }


        public override string queryCheckTransferModeOption(string docNoList)
        {
            // Returns the codes from docNoList that exist in ic_inventory and pass the transfer
            // filter; docNoList is inserted verbatim inside IN (...).
            return " SELECT code from ic_inventory where code in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false);
        }


        protected override string DocCountQuery()
        {
            // Counts items under the same filter as the main page query, so the total matches the
            // pages LoadPage reads.
            return "select count(code) from ic_inventory " + this.addTransferFilterCommand(true);
        }
 
    }
}
