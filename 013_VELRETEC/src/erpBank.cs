/*
 * Loads banks from erp_bank into erpBank objects, each holding a code, a name and the cheque
 * income account code. List runs a single SELECT against MyLib._myGlobal._databaseName, which must
 * already be set, and builds one object per row in code order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace VELRETEC
{
    public class erpBank
    {
        /// <summary>
        /// Fields hold the ToString of each column, so NULL becomes an empty string.
        /// </summary>
        public string code, name, chqIncomeAccountCode;
        public erpBank(string code, string name, string chqIncomeAccountCode)
        {
            this.code = code;
            this.name = name;
            this.chqIncomeAccountCode = chqIncomeAccountCode;
        }
        /// <summary>
        /// With null, all banks are listed; an empty array yields code in (''), which matches only
        /// an empty code.
        /// </summary>
        public static List<erpBank> List(string[] codes)
        {
            List<erpBank> _result = new List<erpBank>();
            // Doubling quotes keeps an apostrophe inside the literal: {"B1","O'K"} gives " WHERE
            // code in ('B1','O''K')".
            string _where = (codes != null) ? " WHERE code in ('" + string.Join("','", codes.Select(_item => (_item ?? "").Replace("'", "''"))) + "')" : "";
            string _sql =
                "SELECT " + MyLib._myGlobal._fieldAndComma(
                    new string[] { 
                        VelreTecobal._g.d.erp_bank._code,
                        VelreTecobal._g.d.erp_bank._name_1,
                        VelreTecobal._g.d.erp_bank._chq_income_account_code
                    }
                )
                + " FROM " + VelreTecobal._g.d.erp_bank._table + _where + " order by " + VelreTecobal._g.d.erp_bank._code;
            DataSet _ds = new MyLib._myFrameWork()._query(MyLib._myGlobal._databaseName, _sql);
            // The list stays empty when the query returns no table.
            if (_ds.Tables.Count > 0)
            {
                DataTable _table = _ds.Tables[0];
                for (int _row = 0; _row < _table.Rows.Count; _row++)
                {
                    string _code = _table.Rows[_row][VelreTecobal._g.d.erp_bank._code].ToString();
                    string _name = _table.Rows[_row][VelreTecobal._g.d.erp_bank._name_1].ToString();
                    string _chqIncomeAccountCode = _table.Rows[_row][VelreTecobal._g.d.erp_bank._chq_income_account_code].ToString();

                    _result.Add(new erpBank(_code, _name, _chqIncomeAccountCode));

                }
            }
            return _result;
        }
    }
}
