/*
 * Loads income-list entries from erp_income_list into erpIncome objects, each with a code, a name
 * and a GL account code. List issues one SELECT against MyLib._myGlobal._databaseName, which must
 * be set first, and turns each row, in code order, into an object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace VELRETEC
{
    public class erpIncome
    {
        /// <summary>
        /// Because values are copied with ToString, NULL columns become empty strings.
        /// </summary>
        public string code, name, glAccountCode;
        public erpIncome(string code, string name, string glAccountCode)
        {
            this.code = code;
            this.name = name;
            this.glAccountCode = glAccountCode;
        }
        /// <summary>
        /// With null, all entries are returned; with an empty array, only a row whose code is empty
        /// can match.
        /// </summary>
        public static List<erpIncome> List(string[] codes)
        {
            List<erpIncome> _result = new List<erpIncome>();
            // Quotes are doubled, so {"I1","O'K"} gives " WHERE code in ('I1','O''K')".
            string _where = (codes != null) ? " WHERE code in ('" + string.Join("','", codes.Select(_item => (_item ?? "").Replace("'", "''"))) + "')" : "";
            string _sql =
                "SELECT " + MyLib._myGlobal._fieldAndComma(
                    new string[] { 
                        VelreTecobal._g.d.erp_income_list._code,
                        VelreTecobal._g.d.erp_income_list._name_1,
                        VelreTecobal._g.d.erp_income_list._gl_account_code
                    }
                )
                + " FROM " + VelreTecobal._g.d.erp_income_list._table + _where + " order by " + VelreTecobal._g.d.erp_income_list._code;
            DataSet _ds = new MyLib._myFrameWork()._query(MyLib._myGlobal._databaseName, _sql);
            // An empty list comes back when no table is returned.
            if (_ds.Tables.Count > 0)
            {
                DataTable _table = _ds.Tables[0];
                for (int _row = 0; _row < _table.Rows.Count; _row++)
                {
                    string _code = _table.Rows[_row][VelreTecobal._g.d.erp_income_list._code].ToString();
                    string _name = _table.Rows[_row][VelreTecobal._g.d.erp_income_list._name_1].ToString();
                    string _glAccountCode = _table.Rows[_row][VelreTecobal._g.d.erp_income_list._gl_account_code].ToString();

                    _result.Add(new erpIncome(_code, _name, _glAccountCode));

                }
            }
            return _result;
        }
    }
}
