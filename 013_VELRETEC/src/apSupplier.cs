/*
 * Looks up payable suppliers by code and returns one apSupplier per row found. findSupplier builds
 * a single select over the supplier table, takes each supplier's account code from the detail
 * table through a correlated subquery, runs it with _queryShort and copies each row's fields into
 * a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using MyLib;


namespace VELRETEC
{
    public class apSupplier
    {
        public string code;
        public string name_1;
        public string account_code;
        public int apStatus;

        public apSupplier(string code, string name_1, string account_code, int apStatus)
        {
            this.code = code;
            this.name_1 = name_1;
            this.account_code = account_code;
            this.apStatus = apStatus;
        }

        /// <summary>
        /// Returns an empty list when nothing matches, and a null array makes Select throw before
        /// any query runs. The query has no ORDER BY, so the list follows the database's row order.
        /// </summary>
        static public List<apSupplier> findSupplier(string[] codes)
        {
            List<apSupplier> resultSupplier = new List<apSupplier>();

            // Maps null entries to empty and doubles single quotes so each code stays inside its
            // own literal: {"A01","O'K"} gives A01','O''K, so the filter reads in ('A01','O''K').
            // An empty array gives in (''), which matches only an empty code.
            string ap_code = string.Join("','", codes.Select(x => (x ?? "").Replace("'", "''")));

            _myFrameWork _myFrameWork = new _myFrameWork();

            string _stringQuery1 = "select " + _g.d.ap_supplier._code + "," + _g.d.ap_supplier._name_1 + "," + _g.d.ap_supplier._ap_status;
            _stringQuery1 += @",coalesce((select " + _g.d.ap_supplier_detail._account_code + " from " + _g.d.ap_supplier_detail._table;
            _stringQuery1 += " where " + _g.d.ap_supplier_detail._table + "." + _g.d.ap_supplier_detail._ap_code + "=" + _g.d.ap_supplier._table + "." + _g.d.ap_supplier._code;
            // coalesce gives an empty account code, not NULL, for a supplier with no detail row.
            _stringQuery1 += "),'') ";
            _stringQuery1 += " as " + _g.d.ap_supplier_detail._account_code + " ";
            _stringQuery1 += " from " + _g.d.ap_supplier._table + " where code in ('" + ap_code + "') ";
            DataSet _ds = _myFrameWork._queryShort(_stringQuery1);

            if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < _ds.Tables[0].Rows.Count; i++)
                {
                    string code = _ds.Tables[0].Rows[i][_g.d.ap_supplier._code].ToString();
                    string name_1 = _ds.Tables[0].Rows[i][_g.d.ap_supplier._name_1].ToString();
                    string account_code = _ds.Tables[0].Rows[i][_g.d.ap_supplier_detail._account_code].ToString();
                    // The status is read as text and turned into an int by _myGlobal._intPhase.
                    int apStatus = _myGlobal._intPhase(_ds.Tables[0].Rows[i][_g.d.ap_supplier._ap_status].ToString());

                    resultSupplier.Add(new apSupplier(code, name_1, account_code, apStatus));
                }


            }

            return resultSupplier;
        }
    }
}
