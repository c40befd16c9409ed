/*
 * Loads petty-cash records from cb_petty_cash into cbPettyCash objects with a code, a name and a
 * chart-of-account code. List queries MyLib._myGlobal._databaseName, so the global must be set
 * first, and it maps each row by column name in code order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace VELRETEC
{
    public class cbPettyCash
    {
        /// <summary>
        /// A NULL column arrives as an empty string because values are copied with ToString.
        /// </summary>
        public string code, name, chartOfAccount;
        public cbPettyCash(string code, string name, string chartOfAccount)
        {
            this.code = code;
            this.name = name;
            this.chartOfAccount = chartOfAccount;
        }
        /// <summary>
        /// With null, every record is returned; an array restricts the result to those codes, and
        /// an empty array matches only an empty code.
        /// </summary>
        public static List<cbPettyCash> List(string[] codes)
        {
            List<cbPettyCash> _result = new List<cbPettyCash>();
            // Quotes are doubled, so {"P1","O'K"} gives " WHERE code in ('P1','O''K')".
            string _where = (codes != null) ? " WHERE code in ('" + string.Join("','", codes.Select(_item => (_item ?? "").Replace("'", "''"))) + "')" : "";
            string _sql =
                "SELECT " + MyLib._myGlobal._fieldAndComma(
                    new string[] { 
                        VelreTecobal._g.d.cb_petty_cash._code,
                        VelreTecobal._g.d.cb_petty_cash._name_1,
                        VelreTecobal._g.d.cb_petty_cash._chart_of_account
                    }
                )
                + " FROM " + VelreTecobal._g.d.cb_petty_cash._table + _where + " order by " + VelreTecobal._g.d.cb_petty_cash._code;
            DataSet _ds = new MyLib._myFrameWork()._query(MyLib._myGlobal._databaseName, _sql);
            // No result table means an empty list.
            if (_ds.Tables.Count > 0)
            {
                DataTable _table = _ds.Tables[0];
                for (int _row = 0; _row < _table.Rows.Count; _row++)
                {
                    string _code = _table.Rows[_row][VelreTecobal._g.d.cb_petty_cash._code].ToString();
                    string _name = _table.Rows[_row][VelreTecobal._g.d.cb_petty_cash._name_1].ToString();
                    string _chartOfAccount = _table.Rows[_row][VelreTecobal._g.d.cb_petty_cash._chart_of_account].ToString();

                    _result.Add(new cbPettyCash(_code, _name, _chartOfAccount));

                }
            }
            return _result;
        }
    }
}
