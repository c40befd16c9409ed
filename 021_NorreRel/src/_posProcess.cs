using System;
using System.Data;

namespace NorreRel
{
    /// <summary>
    /// Member points of the point of sale: earned points are ic_trans.sum_point of the customer's
    /// active documents, used points cb_trans.point_qty of the same documents; the balance is kept
    /// in ar_customer.point_balance.
    /// </summary>
    public partial class _posProcess
    {
        /// <summary>
        /// The update that works the point balance out again, for custCode or, with allCustomer
        /// (or no code), for every customer; beginDate/endDate ("yyyy-MM-dd", may be empty)
        /// narrow the documents counted. Its ? markers take, in order, beginDate and endDate (twice:
        /// earned, then used) when both are given, then custCode unless every customer is updated.
        /// </summary>
        public static string _processPointBalanceQuery(string custCode, string beginDate, string endDate, bool allCustomer)
        {
            string dateWhere = "";
            if (beginDate != null && beginDate.Length > 0 && endDate != null && endDate.Length > 0)
            {
                dateWhere = " and ic_trans.doc_date between cast(? as date) and cast(? as date)";
            }
            string earned = "coalesce((select sum(ic_trans.sum_point) from ic_trans where ic_trans.cust_code = ar_customer.code and ic_trans.last_status = 0" + dateWhere + "), 0)";
            string used = "coalesce((select sum(cb_trans.point_qty) from cb_trans join ic_trans on ic_trans.doc_no = cb_trans.doc_no and ic_trans.trans_flag = cb_trans.trans_flag where ic_trans.cust_code = ar_customer.code and ic_trans.last_status = 0" + dateWhere + "), 0)";
            string query = "update ar_customer set point_balance = " + earned + " - " + used;
            if (allCustomer == false || (custCode != null && custCode.Length > 0))
            {
                query += " where code = ?";
            }
            return query;
        }

        /// <summary>
        /// The point balance of a customer; with process it is worked out again first.
        /// </summary>
        public decimal _pointBalance(string custCode, bool process)
        {
            if (custCode == null || custCode.Trim().Length == 0)
            {
                return 0M;
            }
            if (process)
            {
                MyLib._queryParameter batch = new MyLib._queryParameter();
                batch._add(_processPointBalanceQuery(custCode, "", "", false), custCode);
                batch._run(MyLib._myGlobal._databaseName);
            }
            DataSet result = MyLib._queryParameter._query(MyLib._myGlobal._databaseName, "select point_balance from ar_customer where code = ?", custCode);
            if (result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0)
            {
                return MyLib._myGlobal._decimalPhase(result.Tables[0].Rows[0][0].ToString());
            }
            return 0M;
        }
    }
}
