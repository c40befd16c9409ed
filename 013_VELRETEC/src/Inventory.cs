/*
 * Loads inventory items from the ic_inventory table into Inventory objects, each holding a code, a
 * name, four account codes and a tax type. The static List method builds one SELECT statement and
 * runs it through MyLib._myFrameWork against the database named in MyLib._myGlobal._databaseName,
 * so that global must be set before the method is called. Each returned row is then read by column
 * name, which means the order of the selected columns does not matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace VELRETEC
{
    public class Inventory
    {
        /// <summary>
        /// Every value is copied from its row with ToString, so a database NULL arrives here as an
        /// empty string rather than null.
        /// </summary>
        public string code, name, accountCode1, accountCode2, accountCode3, accountCode4;
        public int taxType;
        public Inventory(string code, string name, string accountCode1, string accountCode2, string accountCode3, string accountCode4, int taxType)
        {
            this.code = code;
            this.name = name;
            this.accountCode1 = accountCode1;
            this.accountCode2 = accountCode2;
            this.accountCode3 = accountCode3;
            this.accountCode4 = accountCode4;
            this.taxType= taxType;
        }
        /// <summary>
        /// With null, this returns every item whose item type is 0, 1, 2 or 4, sorted by code. With
        /// an array, it keeps only the listed codes; an empty array yields code in (''), which
        /// matches only an empty code.
        /// </summary>
        public static List<Inventory> List(string[] codes)
        {
            List<Inventory> _result = new List<Inventory>();
            // The clause starts with " and " because the base query already has a WHERE on item
            // type. Single quotes are doubled and null entries become empty, so {"A1","O'K"}
            // becomes " and code in ('A1','O''K')".
            string _where = (codes != null) ? " and code in ('" + string.Join("','", codes.Select(_item => (_item ?? "").Replace("'", "''"))) + "')" : "";
            string _sql =
                "SELECT " + MyLib._myGlobal._fieldAndComma(
                    new string[] { 
                        VelreTecobal._g.d.ic_inventory._code,
                        VelreTecobal._g.d.ic_inventory._name_1,
                        VelreTecobal._g.d.ic_inventory._account_code_1,
                        VelreTecobal._g.d.ic_inventory._account_code_2,
                        VelreTecobal._g.d.ic_inventory._account_code_3,
                        VelreTecobal._g.d.ic_inventory._tax_type,
                        VelreTecobal._g.d.ic_inventory._account_code_4
                    }
                )
                + " FROM " + VelreTecobal._g.d.ic_inventory._table + " WHERE  " + VelreTecobal._g.d.ic_inventory._item_type + " in (0,1,2,4) " + _where + " order by " + VelreTecobal._g.d.ic_inventory._code;
            DataSet _ds = new MyLib._myFrameWork()._query(MyLib._myGlobal._databaseName, _sql);
            // If the DataSet has no table, the method returns an empty list rather than failing.
            if (_ds.Tables.Count > 0)
            {
                DataTable _table = _ds.Tables[0];
                for (int _row = 0; _row < _table.Rows.Count; _row++)
                {
                    string _code = _table.Rows[_row][VelreTecobal._g.d.ic_inventory._code].ToString();
                    string _name = _table.Rows[_row][VelreTecobal._g.d.ic_inventory._name_1].ToString();
                    string _accountCode1 = _table.Rows[_row][VelreTecobal._g.d.ic_inventory._account_code_1].ToString();
                    string _accountCode2 = _table.Rows[_row][VelreTecobal._g.d.ic_inventory._account_code_2].ToString();
                    string _accountCode3 = _table.Rows[_row][VelreTecobal._g.d.ic_inventory._account_code_3].ToString();
                    string _accountCode4 = _table.Rows[_row][VelreTecobal._g.d.ic_inventory._account_code_4].ToString();
                    // The tax type text is turned into the int field through _intPhase.
                    int _taxType = MyLib._myGlobal._intPhase(_table.Rows[_row][VelreTecobal._g.d.ic_inventory._tax_type].ToString());

                    _result.Add(new Inventory(_code, _name, _accountCode1, _accountCode2, _accountCode3, _accountCode4, _taxType));

                }
            }
            return _result;
        }
    }
}
