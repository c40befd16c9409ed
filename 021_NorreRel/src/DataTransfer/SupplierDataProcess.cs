/*
 * Loads pages of ap_supplier master records ordered by code, each with at most one
 * ap_supplier_detail row, into APSupplier objects in dataList. Both queries go in a single XML
 * batch. The detail query joins a subquery that repeats the supplier filter, order, limit and
 * offset, so only detail rows for suppliers on the current page come back.
 */
namespace NorreRel.DataTransfer
{
    using MyLib;
    using NorreRel.MasterData;
    using System.Collections;
    using System.Data;
    using System.Text;

    public class SupplierDataProcess : BaseDataProcess
    {
        public SupplierDataProcess() => 
            this.processName = "ข้อมูลเจ้าหนี้";

        /// <summary>
        /// Returns 'code', the column this process pages, orders and matches by.
        /// </summary>
        protected override string fieldConditionName() => 
            "code";

        public override void LoadPage(int page)
        {
            // The filter is requested with true in every query that has no where clause of its
            // own, and with false after an existing where, as in queryCheckTransferModeOption.
            string tableFilterForJoin = " join (" + " select code from ap_supplier " + this.addTransferFilterCommand(true) + " order by code limit " + base.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() + " ) as ap_supplier on ap_supplier.code = {0}  ";
            StringBuilder builder = new StringBuilder();
            builder.Append(MyLib._myGlobal._xmlHeader + "<node>");
            string strComm1 = "select * from ap_supplier " + this.addTransferFilterCommand(true) + " order by ap_supplier.code limit " + base.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm1));
            string strComm2 = " select ap_supplier_detail.* from ap_supplier_detail " + string.Format(tableFilterForJoin, "ap_supplier_detail.ap_code");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm2));
            builder.Append("</node>");
            ArrayList list = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, builder.ToString());
            if (list.Count > 0)
            {
                DataTable table = ((DataSet) list[0]).Tables[0];
                DataTable tableDetail = ((DataSet) list[1]).Tables[0];
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    DataRow dr = table.Rows[i];
                    string code = dr["code"].ToString();
                    APSupplier supplier = new APSupplier();
                    supplier.LoadFromDataRow(dr);
                    if (tableDetail.Rows.Count > 0)
                    {
                        // Detail rows are matched on ap_code, and only the first match is loaded;
                        // SupplierDetail stays unset when there is no match.
                        DataRow[] rowDetail = tableDetail.Select("ap_code = '" + code + "' ");
                        if (rowDetail.Length > 0)
                        {
                            supplier.SupplierDetail = new APSupplierDetail();
                            supplier.SupplierDetail.LoadFromDataRow(rowDetail[0]);
                        }
                    }
                    base.dataList.Add(supplier);
                }
            }
        }

        /// <summary>
        /// Here docNoList holds supplier codes, inserted unchanged into the IN clause, so they must
        /// already be quoted and comma separated.
        /// </summary>
        public override string queryCheckTransferModeOption(string docNoList) => 
            (" SELECT code from ap_supplier where code in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false));

        /// <summary>
        /// Counts all suppliers that pass the filter, the same set the pages cover in total.
        /// </summary>
        protected override string DocCountQuery() => 
            ("select count(code) from ap_supplier " + this.addTransferFilterCommand(true));
    }
}
