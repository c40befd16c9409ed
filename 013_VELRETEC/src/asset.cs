/*
 * Reads fixed assets from the as_asset table into asset objects, each holding a code, a name, the
 * asset account code and two depreciation account codes. List builds one SELECT, runs it against
 * MyLib._myGlobal._databaseName and reads each row by column name, so that global must already be
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace VELRETEC
{
    public class asset
    {
        /// <summary>
        /// All five values come from ToString, so a NULL column becomes an empty string.
        /// </summary>
        public string code, name, accountCode, depreciationAccountCode, depreciationSumAccountCode;
        public asset(string code, string name, string accountCode, string depreciationAccountCode, string depreciationSumAccountCode)
        {
            this.code = code;
            this.name = name;
            this.accountCode = accountCode;
            this.depreciationAccountCode = depreciationAccountCode;
            this.depreciationSumAccountCode = depreciationSumAccountCode;
        }
        /// <summary>
        /// With null, this returns all assets in code order; an empty array produces code in (''),
        /// which matches only an empty code.
        /// </summary>
        public static List<asset> List(string[] codes)
        {
            List<asset> _result = new List<asset>();
            // The clause opens with WHERE because no other condition exists, and quotes are
            // doubled, so {"A1","O'K"} becomes " WHERE code in ('A1','O''K')".
            string _where = (codes != null) ? " WHERE code in ('" + string.Join("','", codes.Select(_item => (_item ?? "").Replace("'", "''"))) + "')" : "";
            string _sql =
                "SELECT " + MyLib._myGlobal._fieldAndComma(
                    new string[] { 
                        VelreTecobal._g.d.as_asset._code,
                        VelreTecobal._g.d.as_asset._name_1,
                        VelreTecobal._g.d.as_asset._account_code,
                        VelreTecobal._g.d.as_asset._depreciation_account_code,
                        VelreTecobal._g.d.as_asset._depreciation_sum_account_code
                    }
                )
                + " FROM " + VelreTecobal._g.d.as_asset._table + _where + " order by " + VelreTecobal._g.d.as_asset._code;
            DataSet _ds = new MyLib._myFrameWork()._query(MyLib._myGlobal._databaseName, _sql);
            // A DataSet without tables gives an empty list.
            if (_ds.Tables.Count > 0)
            {
                DataTable _table = _ds.Tables[0];
                for (int _row = 0; _row < _table.Rows.Count; _row++)
                {
                    string _code = _table.Rows[_row][VelreTecobal._g.d.as_asset._code].ToString();
                    string _name = _table.Rows[_row][VelreTecobal._g.d.as_asset._name_1].ToString();
                    string _accountCode = _table.Rows[_row][VelreTecobal._g.d.as_asset._account_code].ToString();
                    string _depreciationAccountCode = _table.Rows[_row][VelreTecobal._g.d.as_asset._depreciation_account_code].ToString();
                    string _depreciationSumAccountCode = _table.Rows[_row][VelreTecobal._g.d.as_asset._depreciation_sum_account_code].ToString();

                    _result.Add(new asset(_code, _name, _accountCode, _depreciationAccountCode, _depreciationSumAccountCode));

                }
            }
            return _result;
        }
    }
}
