/*
 * Looks up receivable customers by code and returns one arCustomer per row found. findCustomer
 * builds one select over the customer table, fills each account code from the customer detail
 * table with a correlated subquery, runs it with _queryShort and wraps each returned row in a new
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using MyLib;

namespace VELRETEC
{
    public class arCustomer
    {
        public string code;
        public string name_1;
        public string account_code;
        public int arStatus;

        public arCustomer(string code, string name_1, string account_code, int arStatus)
        {
            this.code = code;
            this.name_1 = name_1;
            this.account_code = account_code;
            this.arStatus = arStatus;
        }

        /// <summary>
        /// Gives an empty list when no code matches, and a null array throws inside Select before
        /// the query is built. With no ORDER BY, results keep the database's row order.
        /// </summary>
        static public List<arCustomer> findCustomer(string[] codes)
        {
            List<arCustomer> resultCustomer = new List<arCustomer>();

            // Although named ap_code, this holds the quoted customer codes. Nulls become empty and
            // quotes are doubled: {"C1","D'Or"} becomes C1','D''Or, so the filter reads in
            // ('C1','D''Or'). An empty array gives in ('').
            string ap_code = string.Join("','", codes.Select(x => (x ?? "").Replace("'", "''")));

            _myFrameWork _myFrameWork = new _myFrameWork();

            string _stringQuery1 = "select " + _g.d.ar_customer._code + "," + _g.d.ar_customer._name_1 + "," + _g.d.ar_customer._ar_status;
            _stringQuery1 += @",coalesce((select " + _g.d.ar_customer_detail._account_code + " from " + _g.d.ar_customer_detail._table;
            _stringQuery1 += " where " + _g.d.ar_customer_detail._table + "." + _g.d.ar_customer_detail._ar_code + "=" + _g.d.ar_customer._table + "." + _g.d.ar_customer._code;
            // coalesce makes the account code an empty string when the customer has no detail row.
            _stringQuery1 += "),'') ";
            _stringQuery1 += " as " + _g.d.ar_customer_detail._account_code + " ";
            _stringQuery1 += " from " + _g.d.ar_customer._table + " where code in ('" + ap_code + "') ";
            DataSet _ds = _myFrameWork._queryShort(_stringQuery1);

            if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < _ds.Tables[0].Rows.Count; i++)
                {
                    string code = _ds.Tables[0].Rows[i][_g.d.ar_customer._code].ToString();
                    string name_1 = _ds.Tables[0].Rows[i][_g.d.ar_customer._name_1].ToString();
                    string account_code = _ds.Tables[0].Rows[i][_g.d.ar_customer_detail._account_code].ToString();
                    // The status text is converted to an int by _myGlobal._intPhase.
                    int arStatus = _myGlobal._intPhase(_ds.Tables[0].Rows[i][_g.d.ar_customer._ar_status].ToString());

                    resultCustomer.Add(new arCustomer(code, name_1, account_code, arStatus));
                }
            }

            return resultCustomer;
        }
    }
}
