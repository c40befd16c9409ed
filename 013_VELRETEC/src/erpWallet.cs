/*
 * Loads wallets from erp_wallet_list into erpWallet objects, each holding a code, a name and an
 * account code. List runs a single SELECT on MyLib._myGlobal._databaseName, which must already be
 * set, and reads each row by column name in code order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace VELRETEC
{
    public class erpWallet
    {
        /// <summary>
        /// Fields receive ToString of each column, so NULL becomes an empty string.
        /// </summary>
        public string code, name, accountCode;
        public erpWallet(string code, string name, string accountCode)
        {
            this.code = code;
            this.name = name;
            this.accountCode = accountCode;
        }
        /// <summary>
        /// With null, every wallet is listed; an empty array gives code in (''), which matches only
        /// an empty code.
        /// </summary>
        public static List<erpWallet> List(string[] codes)
        {
            List<erpWallet> _result = new List<erpWallet>();
            // Doubled quotes keep apostrophes inside the literal: {"W1","O'K"} gives " WHERE code
            // in ('W1','O''K')".
            string _where = (codes != null) ? " WHERE code in ('" + string.Join("','", codes.Select(_item => (_item ?? "").Replace("'", "''"))) + "')" : "";
            string _sql =
                "SELECT " + MyLib._myGlobal._fieldAndComma(
                    new string[] { 
                        VelreTecobal._g.d.erp_wallet_list._code,
                        VelreTecobal._g.d.erp_wallet_list._name_1,
                        VelreTecobal._g.d.erp_wallet_list._account_code
                    }
                )
                + " FROM " + VelreTecobal._g.d.erp_wallet_list._table + _where + " order by " + VelreTecobal._g.d.erp_wallet_list._code;
            DataSet _ds = new MyLib._myFrameWork()._query(MyLib._myGlobal._databaseName, _sql);
            // If no table is returned, the list stays empty.
            if (_ds.Tables.Count > 0)
            {
                DataTable _table = _ds.Tables[0];
                for (int _row = 0; _row < _table.Rows.Count; _row++)
                {
                    string _code = _table.Rows[_row][VelreTecobal._g.d.erp_wallet_list._code].ToString();
                    string _name = _table.Rows[_row][VelreTecobal._g.d.erp_wallet_list._name_1].ToString();
                    string _accountCode = _table.Rows[_row][VelreTecobal._g.d.erp_wallet_list._account_code].ToString();

                    _result.Add(new erpWallet(_code, _name, _accountCode));

                }
            }
            return _result;
        }
    }
}
