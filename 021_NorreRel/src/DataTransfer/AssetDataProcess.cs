/*
 * Loads one page of asset records from as_asset, each with its as_asset_detail and
 * as_asset_maintenance_detail rows, and adds one Asset per header row to the inherited dataList.
 * The three queries are sent together as one XML batch. The results come back as a list read by
 * position, so the order of the Append calls fixes the indexes read afterwards. Child rows are
 * limited to the page by a join, then matched to each asset in memory by code. The count and check
 * queries reuse the same transfer filter.
 */
using MyLib;
using NorreRel.MasterData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NorreRel.DataTransfer
{
    public class AssetDataProcess : BaseDataProcess
    {
        public AssetDataProcess()
        {
            processName = "ข้อมูลสินทรัพย์";
        }
        public override DataTransferFilter[] GetFilters()
        {
            // The only filter offered is on asset code. AddFilter belongs to the base class, which
            // decides how its four strings are used.
            var result = new List<DataTransferFilter>() {
                AddFilter("สินทรัพย์", "!*screen_as_asset#", "as_asset.code", "as_asset.code")
            };

            return result.ToArray();
        }
        /// <summary>
        /// Key column of as_asset that is handed to the base class.
        /// </summary>
        protected override string fieldConditionName()
        {
            return "code";
        }
        public override void LoadPage(int page)
        {
            // Selects only the codes on the current page, using the same filter, order, limit and
            // offset as the header query. Each child query therefore returns rows for exactly
            // those assets. {0} is filled with the child table's asset-code column.
            string tableFilterForJoin = " join (" +
                " select code from as_asset " + this.addTransferFilterCommand(true) +
                " order by code" +
                " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() +
                " ) as as_asset on as_asset.code = {0}  ";

            System.Text.StringBuilder queryComm = new System.Text.StringBuilder();
            queryComm.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // header
            string strComm1 = "select * from as_asset " + this.addTransferFilterCommand(true) +
            " order by as_asset.code" +
            " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm1));
            // detail
            string strComm2 = " select as_asset_detail.* from as_asset_detail " + string.Format(tableFilterForJoin, "as_asset_detail.as_code");
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm2));
            // maintenance detail
            string strComm3 = " select as_asset_maintenance_detail.* from as_asset_maintenance_detail " + string.Format(tableFilterForJoin, "as_asset_maintenance_detail.as_code");
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm3));
            queryComm.Append("</node>");

            // Returns one DataSet per query in append order: 0 header, 1 detail, 2 maintenance
            // detail.
            ArrayList _data = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, queryComm.ToString());

            if (_data.Count > 0)
            {
                System.Data.DataTable _table = ((System.Data.DataSet)_data[0]).Tables[0];
                System.Data.DataTable _tableDetail = ((System.Data.DataSet)_data[1]).Tables[0];
                System.Data.DataTable _tableMaintenanceDetail = ((System.Data.DataSet)_data[2]).Tables[0];

                for (int i = 0; i < _table.Rows.Count; i++)
                {
                    System.Data.DataRow _row = _table.Rows[i];
                    string _code = _row["code"].ToString();
                    Asset _asset = new Asset();
                    _asset.LoadFromDataRow(_row);
                    // When a whole child table is empty, its setter is not called at all. An asset
                    // with no matching rows in a non-empty table is passed an empty array.
                    if (_tableDetail.Rows.Count > 0)
                    {
                        // Single quotes in the code are doubled for the Select expression, so a
                        // code A'1 becomes 'A''1'.
                        System.Data.DataRow[] _rowDetail = _tableDetail.Select("as_code = '" + _code.Replace("'", "''") + "' ");
                        _asset.SetDataRowAssetDetail(_rowDetail);
                    }
                    if (_tableMaintenanceDetail.Rows.Count > 0)
                    {
                        System.Data.DataRow[] _rowDetail = _tableMaintenanceDetail.Select("as_code = '" + _code.Replace("'", "''") + "' ");
                        _asset.SetDataRowAssetMaintenance(_rowDetail);
                    }
                    this.dataList.Add(_asset);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList is inserted as it stands, so it must already be a quoted, comma-separated
            // list. false is passed here, where a WHERE clause already exists; true is passed in
            // the queries that have none.
            return " SELECT code from as_asset where code in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false);
        }
        protected override string DocCountQuery()
        {
            // Counts with the same filter as LoadPage, so the page count covers the same assets.
            return "select count(code) from as_asset " + this.addTransferFilterCommand(true);
        }
    }
}
