/*
 * Loads expense-list entries from erp_expenses_list into erpExpense objects with a code, a name
 * and a GL account code. List runs one SELECT against MyLib._myGlobal._databaseName, which must be
 * set beforehand, and maps the rows by column name, sorted by code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace VELRETEC
{
    public class erpExpense
    {
        /// <summary>
        /// Values come from ToString, so a NULL column is stored as an empty string.
        /// </summary>
        public string code, name, glAccountCode;
        public erpExpense(string code, string name, string glAccountCode)
        {
            this.code = code;
            this.name = name;
            this.glAccountCode = glAccountCode;
        }
        /// <summary>
        /// With null, every entry is returned; an empty array produces code in (''), which matches
        /// only an empty code.
        /// </summary>
        public static List<erpExpense> List(string[] codes)
        {
            List<erpExpense> _result = new List<erpExpense>();
            // Null entries become empty and quotes are doubled, so {"E1","O'K"} gives " WHERE code
            // in ('E1','O''K')".
            string _where = (codes != null) ? " WHERE code in ('" + string.Join("','", codes.Select(_item => (_item ?? "").Replace("'", "''"))) + "')" : "";
            string _sql =
                "SELECT " + MyLib._myGlobal._fieldAndComma(
                    new string[] { 
                        VelreTecobal._g.d.erp_expenses_list._code,
                        VelreTecobal._g.d.erp_expenses_list._name_1,
                        VelreTecobal._g.d.erp_expenses_list._gl_account_code
                    }
                )
                + " FROM " + VelreTecobal._g.d.erp_expenses_list._table + _where + " order by " + VelreTecobal._g.d.erp_expenses_list._code;
            DataSet _ds = new MyLib._myFrameWork()._query(MyLib._myGlobal._databaseName, _sql);
            // Without a result table, the method returns an empty list.
            if (_ds.Tables.Count > 0)
            {
                DataTable _table = _ds.Tables[0];
                for (int _row = 0; _row < _table.Rows.Count; _row++)
                {
                    string _code = _table.Rows[_row][VelreTecobal._g.d.erp_expenses_list._code].ToString();
                    string _name = _table.Rows[_row][VelreTecobal._g.d.erp_expenses_list._name_1].ToString();
                    string _glAccountCode = _table.Rows[_row][VelreTecobal._g.d.erp_expenses_list._gl_account_code].ToString();

                    _result.Add(new erpExpense(_code, _name, _glAccountCode));

                }
            }
            return _result;
        }
    }
}
