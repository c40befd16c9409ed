/*
 * Editable grid of GL transaction detail lines with account code, account name and amount, showing
 * a total. Account codes are typed in or picked from a chart-of-accounts search opened by the
 * search button, and the picked code is written into the selected row. When the account code cell
 * changes, the grid looks up that code in the chart of accounts and fills the account name from
 * the first match. Rows without an account code fail the insert check.
 */
using System;
using System.Data;

namespace VELRETEC.AccountCloseWizard
{
    public class ProductFinalBalanceGrid : MyLib._myGrid
    {
        /// <summary>
        /// Created once in the constructor and reused for every account search.
        /// </summary>
        MyLib._searchDataMasterForm searchMasterForm;

        public ProductFinalBalanceGrid()
        {
            this._table_name = _g.d.gl_trans_detail._table;
            this._addColumn(_g.d.gl_trans_detail._account_code, 1, 20, 20, true,false, true,true);
            this._addColumn(_g.d.gl_trans_detail._account_name, 1, 20, 40,false,false,false);
            this._addColumn(_g.d.gl_trans_detail._amount, 3, 20, 40, true, false, true, false,"#,###.00");
            this._total_show = true;
            this._clickSearchButton += new MyLib.SearchEventHandler(ProductFinalBalanceGrid__clickSearchButton);
            this.searchMasterForm = new MyLib._searchDataMasterForm(_g.g._search_screen_gl_chart_of_account, "", false);
            this.searchMasterForm._afterSelectedSearch += new MyLib._searchDataMasterForm.afterSelectedSearch(SearchMasterForm__afterSelectedSearch);
            this._alterCellUpdate += new MyLib.AfterCellUpdateEventHandler(ProductFinalBalanceGrid__alterCellUpdate);
            this._queryForInsertCheck += new MyLib.QueryForInsertCheckEventHandler(ProductFinalBalanceGrid__queryForInsertCheck);
        }

        bool ProductFinalBalanceGrid__queryForInsertCheck(MyLib._myGrid sender, int row)
        {
            if (this._cellGet(row, _g.d.gl_trans_detail._account_code).ToString().Length == 0)
            {
                return false;
            }
            return true;
        }

        void ProductFinalBalanceGrid__alterCellUpdate(object sender, int row, int column)
        {
            int _findAccount = this._findColumnByName(_g.d.gl_journal_detail._account_code);
            if (column == _findAccount)
            {
                string _accountCode = this._cellGet(row, _findAccount).ToString();
                // Single quotes in the code are doubled so the value stays one SQL string literal,
                // e.g. A'1 becomes 'A''1'.
                string _searchText = "SELECT code, name_1 from " + _g.d.gl_chart_of_account._table + " WHERE " + _g.d.gl_chart_of_account._code + "='" + _accountCode.Replace("'", "''") + "'";
                MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork(); System.Data.DataSet _data =  _myFrameWork._queryShort(_searchText);
                // When no account matches, the name cell keeps its previous value.
                if (_data.Tables.Count > 0 && _data.Tables[0].Rows.Count > 0)
                {
                    this._cellUpdate(row, _g.d.gl_trans_detail._account_name, _data.Tables[0].Rows[0][_g.d.gl_chart_of_account._name_1].ToString(), true);
                }
            }
        }

        void SearchMasterForm__afterSelectedSearch(string code, string name)
        {
            // Writes into the currently selected row, so the search must have been started from
            // that row.
            this._cellUpdate(this._selectRow, _g.d.gl_trans_detail._account_code, code, true);
        }

        void ProductFinalBalanceGrid__clickSearchButton(object sender, MyLib.GridCellEventArgs e)
        {
            if (e._columnName.Equals(_g.d.gl_trans_detail._account_code))
            {
                searchMasterForm.StartSearch(this._inputTextBox, false);
            }
        }
    }
}
