/*
 * Loads ic_inventory items whose item_type is 3 into dataList as Inventory objects, one page at a
 * time, with their detail, unit, barcode and set-component rows. The filter from GetFilters is
 * added through addTransferFilterCommand to every query, so the page, count and check queries all
 * select the same items. LoadPage sends one batch holding an item query and four child queries,
 * then matches the child rows to each item by its code.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using MyLib;

namespace NorreRel.DataTransfer.Products
{
    public class InventorySetDataProcess : BaseDataProcess
    {
        public InventorySetDataProcess()
        {
            processName = "สินค้าชุด";
        }

        protected override string fieldConditionName()
        {
            return "ic_code";
        }

        public override DataTransferFilter[] GetFilters()
        {
            return new List<DataTransferFilter>()
            {
                this.AddFilter("สินค้าชุด","!*screen_ic_inventory#:ic_inventory.item_type=3","ic_inventory.code","ic_inventory.code")
            }.ToArray();
        }

        public override void LoadPage(int page)
        {
            // Template joined onto each child table. The subquery picks the same page of codes as
            // the item query: the same condition, filter, order by code, limit and offset. The
            // child's key column fills {0}, so only rows for items on this page come back. For
            // example, with recordPerPage 100 and an offset of 200, the item query and every child
            // query both cover the 201st to 300th codes.
            string sqlCondition = " join (" +
                " select code from ic_inventory where item_type =3 " +
                this.addTransferFilterCommand(false) +
                " order by code limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString() + " ) as ic_inventory " +
                " on ic_inventory.code = {0} ";

            StringBuilder query = new StringBuilder();
            // The batch is one XML document with an entry for each query inside <node>. The
            // DataSets come back in the order the queries are appended, and the ds indexes below
            // depend on that order.
            query.Append(MyLib._myGlobal._xmlHeader + "<node>");
            string queryString = "select * from ic_inventory where item_type =3 " +
                this.addTransferFilterCommand(false) +
                " order by ic_inventory.code limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString();
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryString));

            //ข้อมูลรายละเอียด
            string queryString3 = "select ic_inventory_detail.* from ic_inventory_detail " +
                string.Format(sqlCondition, "ic_inventory_detail.ic_code");
            query.Append(_myUtil._convertTextToXmlForQuery(queryString3));

            // หน่วยนับ
            string queryString4 = "select ic_unit_use.* from ic_unit_use " +
                string.Format(sqlCondition, "ic_unit_use.ic_code");
            query.Append(_myUtil._convertTextToXmlForQuery(queryString4));

            // barcode
            string queryString5 = "select ic_inventory_barcode.* from ic_inventory_barcode " +
                string.Format(sqlCondition, "ic_inventory_barcode.ic_code");
            query.Append(_myUtil._convertTextToXmlForQuery(queryString5));

            // set
            string queryString6 = "select ic_inventory_set_detail.* from ic_inventory_set_detail " +
                string.Format(sqlCondition, "ic_inventory_set_detail.ic_set_code");
            // Set components are joined on ic_set_code, which is also the column used to match
            // them to each item.
            query.Append(_myUtil._convertTextToXmlForQuery(queryString6));

            query.Append("</node>");

            ArrayList ds = new _myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, query.ToString());
            // Only a non-empty result is checked here. The casts expect five DataSets: index 0
            // holds the items and 1 to 4 hold the children, in append order.
            if (ds.Count > 0)
            {
                var headerData = ((DataSet)ds[0]).Tables[0];
                var detailData = ((DataSet)ds[1]).Tables[0];
                var unitData = ((DataSet)ds[2]).Tables[0];
                var barcodeData = ((DataSet)ds[3]).Tables[0];
                var setData = ((DataSet)ds[4]).Tables[0];
                for (int r = 0; r < headerData.Rows.Count; r++)
                {
                    DataRow headerRow = headerData.Rows[r];
                    string docNo = headerRow["code"].ToString();
                    NorreRel.MasterData.Inventory data = new NorreRel.MasterData.Inventory();
                    data.enable_ic_inventory = true;
                    data.LoadFromDataRow(headerRow);
                    // Only the first matching detail row is loaded. The detail flag is set only
                    // when a match exists, so an item with no detail row leaves InventoryDetail
                    // unset.
                    if (detailData.Rows.Count > 0)
                    {
                        DataRow[] dr1 = detailData.Select("ic_code = '" + docNo + "' ");
                        if (dr1.Length > 0)
                        {
                            data.InventoryDetail = new NorreRel.MasterData.InventoryDetail();
                            data.enable_ic_inventory_detail = true;

                            data.InventoryDetail.LoadFromDataRow(dr1[0]);
                        }
                    }

                    if (unitData.Rows.Count > 0)
                    {
                        DataRow[] dr1 = unitData.Select("ic_code = '" + docNo + "' ");
                        // The unit flag is set whenever the page has any unit rows. An item with
                        // no units of its own therefore still gets the flag and an empty array,
                        // and the barcode and set blocks below work the same way.
                        data.enable_ic_unit_use = true;
                        data.SetUnitUse(dr1);
                    }
                    if (barcodeData.Rows.Count > 0)
                    {
                        DataRow[] dr1 = barcodeData.Select("ic_code = '" + docNo + "' ");
                        data.enable_ic_inventory_barcode = true;
                        data.SetBarcode(dr1);
                    }

                    if (setData.Rows.Count > 0)
                    {
                        DataRow[] dr1 = setData.Select("ic_set_code = '" + docNo + "' ");
                        data.enable_ic_inventory_set = true;
                        data.SetItemSet(dr1);
                    }

                    dataList.Add(data);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList goes between the parentheses unchanged, so it must already be in SQL list
            // form. The result keeps only the listed codes that have item_type 3 and pass the
            // filter.
            return " SELECT code from ic_inventory where item_type =3 and code in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false);
        }

        protected override string DocCountQuery()
        {
            // Uses the same condition and filter as the page query but has no order or limit, so
            // the total matches the rows LoadPage pages through.
            return "select count(ic_inventory.code) from ic_inventory where item_type =3 " + this.addTransferFilterCommand(false);
        }
    }
}
