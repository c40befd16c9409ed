/*
 * Loads one page of customers from ar_customer, each with at most one ar_customer_detail row, and
 * adds one ARCustomer per header row to dataList. The header and detail queries are sent in one
 * XML batch. The detail query is joined to a subquery that repeats the header's filter, order,
 * limit and offset, so only this page's customers are read. Results are read by position: 0
 * header, 1 detail.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using MyLib;
using NorreRel.MasterData;

namespace NorreRel.DataTransfer
{
    public class CustomerDataProcess : BaseDataProcess
    {
        public CustomerDataProcess()
        {
            processName = "ข้อมูลลูกค้า";
        }
        protected override string fieldConditionName()
        {
            return "code";
        }
        public override void LoadPage(int page)
        {
            // {0} takes ar_customer_detail.ar_code, the column that links detail rows to
            // ar_customer.code.
            string tableFilterForJoin = " join (" +
                " select code from ar_customer " + this.addTransferFilterCommand(true) +
                " order by code" +
                " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() +
                " ) as ar_customer on ar_customer.code = {0}  ";

            System.Text.StringBuilder queryComm = new System.Text.StringBuilder();
            queryComm.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // header
            string strComm1 = "select * from ar_customer " + this.addTransferFilterCommand(true) +
            " order by ar_customer.code" +
            " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm1));
            // detail
            string strComm2 = " select ar_customer_detail.* from ar_customer_detail " + string.Format(tableFilterForJoin, "ar_customer_detail.ar_code");
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm2));
            queryComm.Append("</node>");

            ArrayList _data = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, queryComm.ToString());

            if (_data.Count > 0)
            {
                System.Data.DataTable _table = ((System.Data.DataSet)_data[0]).Tables[0];
                System.Data.DataTable _tableDetail = ((System.Data.DataSet)_data[1]).Tables[0];

                for (int i = 0; i < _table.Rows.Count; i++)
                {
                    System.Data.DataRow _row = _table.Rows[i];
                    string _code = _row["code"].ToString();
                    ARCustomer _ar = new ARCustomer();
                    _ar.LoadFromDataRow(_row);
                    if (_tableDetail.Rows.Count > 0)
                    {
                        System.Data.DataRow[] _rowDetail = _tableDetail.Select("ar_code = '" + _code.Replace("'", "''") + "' ");
                        // Only the first matching detail row is used. A customer with no detail
                        // row keeps whatever CustomerDetail the new ARCustomer already has.
                        if (_rowDetail.Length > 0)
                        {
                            _ar.CustomerDetail = new ARCustomerDetail();
                            _ar.CustomerDetail.LoadFromDataRow(_rowDetail[0]);
                        }
                    }
                    this.dataList.Add(_ar);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList must already be a quoted, comma-separated list, because it goes into the
            // IN clause unchanged.
            return " SELECT code from ar_customer where code in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false);
        }
        protected override string DocCountQuery()
        {
            // Uses the same filter as LoadPage, so the count covers the same customers.
            return "select count(code) from ar_customer " + this.addTransferFilterCommand(true);
        }
    }
}
