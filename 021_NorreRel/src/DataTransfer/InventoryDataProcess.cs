/*
 * Loads one page of products from ic_inventory, querying their detail, unit, barcode, price
 * formula and price rows. It adds one Inventory object per header row to dataList. Six queries are
 * sent in one XML batch, each child query joined to a subquery that repeats the header's filter,
 * order, limit and offset. The results are read back by position, 0 to 5. Each Inventory has
 * enable_ flags set for the parts loaded into it, and its quantity fields are zeroed before it is
 * added. Filters are offered on product code and product group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MyLib;

namespace NorreRel.DataTransfer
{
    public class InventoryDataProcess : BaseDataProcess
    {
        public InventoryDataProcess()
        {
            processName = "ข้อมูลสินค้า";
        }

        public override DataTransferFilter[] GetFilters()
        {
            // One filter on product code and one on product group; the group filter applies to
            // ic_inventory.group_main.
            var result = new List<DataTransferFilter>() {
                AddFilterProductCode("code"), 
                AddFilter("กลุ่มสินค้า", "!*screen_ms_ic_group#", "ic_group.code", "ic_inventory.group_main")
            };

            return result.ToArray();
        }
        protected override string fieldConditionName()
        {
            return "code";
        }
        public override void LoadPage(int page)
        {
            // Gives this page's product codes; {0} takes the child table's ic_code column.
            string tableFilterForJoin = " join (" +
                " select code from ic_inventory " + this.addTransferFilterCommand(true) +
                " order by code" +
                " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() +
                " ) as ic_inventory on ic_inventory.code = {0}  ";

            System.Text.StringBuilder queryComm = new System.Text.StringBuilder();
            queryComm.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // header
            string strComm1 = "select * from ic_inventory " + this.addTransferFilterCommand(true) +
            " order by ic_inventory.code" +
            " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm1));
            // detail
            string strComm2 = " select ic_inventory_detail.* from ic_inventory_detail " + string.Format(tableFilterForJoin, "ic_inventory_detail.ic_code");
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm2));
            // unit
            string strComm3 = " select ic_unit_use.* from ic_unit_use " + string.Format(tableFilterForJoin, "ic_unit_use.ic_code");
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm3));
            // barcode
            string strComm4 = " select ic_inventory_barcode.* from ic_inventory_barcode " + string.Format(tableFilterForJoin, "ic_inventory_barcode.ic_code");
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm4));
            // price formula
            string strComm5 = " select ic_inventory_price_formula.* from ic_inventory_price_formula " + string.Format(tableFilterForJoin, "ic_inventory_price_formula.ic_code");
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm5));
            // price
            string strComm6 = " select ic_inventory_price.* from ic_inventory_price " + string.Format(tableFilterForJoin, "ic_inventory_price.ic_code");
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm6));
            queryComm.Append("</node>");

            // Results by position: 0 header, 1 detail, 2 unit, 3 barcode, 4 price formula, 5
            // price.
            ArrayList _data = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, queryComm.ToString());

            if (_data.Count > 0)
            {
                System.Data.DataTable _table = ((System.Data.DataSet)_data[0]).Tables[0];
                System.Data.DataTable _tableDetail = ((System.Data.DataSet)_data[1]).Tables[0];
                System.Data.DataTable _tableUnit = ((System.Data.DataSet)_data[2]).Tables[0];
                System.Data.DataTable _tableBarcode = ((System.Data.DataSet)_data[3]).Tables[0];
                System.Data.DataTable _tablePriceFormula = ((System.Data.DataSet)_data[4]).Tables[0];
                System.Data.DataTable _tablePrice = ((System.Data.DataSet)_data[5]).Tables[0];

                for (int i = 0; i < _table.Rows.Count; i++)
                {
                    System.Data.DataRow _row = _table.Rows[i];
                    string _code = _row["code"].ToString();
                    NorreRel.MasterData.Inventory _inventory = new NorreRel.MasterData.Inventory();
                    // Marks the header part as loaded before LoadFromDataRow fills it.
                    _inventory.enable_ic_inventory = true;
                    _inventory.LoadFromDataRow(_row);
                    if (_tableDetail.Rows.Count > 0)
                    {
                        System.Data.DataRow[] _rowDetail = _tableDetail.Select("ic_code = '" + _code.Replace("'", "''") + "' ");
                        // Only the first matching detail row is used, and
                        // enable_ic_inventory_detail is set only when such a row exists.
                        if (_rowDetail.Length > 0)
                        {
                            _inventory.enable_ic_inventory_detail = true;
                            _inventory.InventoryDetail = new NorreRel.MasterData.InventoryDetail();
                            _inventory.InventoryDetail.LoadFromDataRow(_rowDetail[0]);
                        }
                    }
                    // The unit flag is set whenever the unit table has any rows for the page, even
                    // if this product has none. In that case SetUnitUse gets an empty array.
                    // Barcodes below follow the same rule.
                    if (_tableUnit.Rows.Count > 0)
                    {
                        _inventory.enable_ic_unit_use = true;
                        System.Data.DataRow[] _rowDetail = _tableUnit.Select("ic_code = '" + _code.Replace("'", "''") + "' ");
                        _inventory.SetUnitUse(_rowDetail);
                    }
                    if (_tableBarcode.Rows.Count > 0)
                    {
                        _inventory.enable_ic_inventory_barcode = true;
                        System.Data.DataRow[] _rowDetail = _tableBarcode.Select("ic_code = '" + _code.Replace("'", "''") + "' ");
                        _inventory.SetBarcode(_rowDetail);
                    }
                    // Quantity fields are reset to 0 after loading, so every product added here
                    // carries zero balance, accrued and booked quantities whatever the source row
                    // held.
                    _inventory.balance_qty = 0;
                    _inventory.accrued_in_qty = 0;
                    _inventory.accrued_out_qty = 0;
                    _inventory.book_out_qty = 0;
                    this.dataList.Add(_inventory);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList must be a ready, quoted, comma-separated list, because it is placed in the
            // IN clause unchanged.
            return " SELECT code from ic_inventory where code in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false);
        }
        protected override string DocCountQuery()
        {
            // Same filter as LoadPage, without paging, so the count matches the pages.
            return "select count(ic_inventory.code) from ic_inventory " + this.addTransferFilterCommand(true);
        }
    }
}
