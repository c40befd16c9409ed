/*
 * Provides an editable grid of accounts with an amount column and a total row. An account code is
 * typed or picked through a chart-of-accounts search limited to account_type 0. When the code cell
 * changes, the row's name, balance mode and account type are looked up and written into the row.
 * Removing a row recalculates the total.
 */
using System;
using System.Windows.Forms;
using MyLib;
using System.Data;

namespace VELRETEC.JournalProductSaleCost
{
    public class _journalSaleCostProductAccountGrid : _myGrid
    {
        /// <summary>
        /// Created once in the constructor and reused, so a selection goes into whichever row is
        /// selected at that moment.
        /// </summary>
        private _searchDataMasterForm searchMasterForm;
        public _journalSaleCostProductAccountGrid()
        {
            string format_number = _g.g._getFormatNumberStr(3);
            this._table_name = _g.d.gl_account_close_detail._table;
            this._total_show = true;
            
            this._addColumn(_g.d.gl_account_close_detail._account_code, 1, 20, 20, true, false, true, true);
            this._addColumn(_g.d.gl_account_close_detail._account_name, 1, 60, 60, false, false, true, false);
            // Only the amount column gets the format string from _getFormatNumberStr(3).
            this._addColumn(_g.d.gl_account_close_detail._amount, 3, 20, 20, true, false, true, true, format_number);
            // The balance mode and account type cells are filled from the chart of accounts by the
            // cell-update handler once a code is entered.
            this._addColumn(_g.d.gl_account_close_detail._balance_mode, 2, 10, 10, false, true, true);
            this._addColumn(_g.d.gl_account_close_detail._account_type, 2, 10, 10, false, true, true);
            this._width_by_persent = true;
            this._calcPersentWidthToScatter();
            this._clickSearchButton += new SearchEventHandler(_journalSaleCostProductAccountGrid__clickSearchButton);
            this._alterCellUpdate += new AfterCellUpdateEventHandler(_journalSaleCostProductAccountGrid__alterCellUpdate);
            // The condition text limits the search list to accounts whose account_type is 0.
            searchMasterForm = new _searchDataMasterForm(_g.g._search_screen_gl_chart_of_account, " account_type = 0 ", false);
            searchMasterForm._afterSelectedSearch += new _searchDataMasterForm.afterSelectedSearch(SearchMasterForm__afterSelectedSearch);
            this._afterRemoveRow += new AfterRemoveRowEventHandler(_journalSaleCostProductAccountGrid__afterRemoveRow);
        }

        void _journalSaleCostProductAccountGrid__afterRemoveRow(object sender)
        {
            // Without this recalculation, the total row would still include the removed row's
            // amount.
            this._calcTotal(true);            
        }

        void _journalSaleCostProductAccountGrid__alterCellUpdate(object sender, int row, int column)
        {
            // Only edits to the account code column start a lookup. The updates below target other
            // columns, so if they raise this event again they fail this test.
            if (column == this._findColumnByName(_g.d.gl_account_close_detail._account_code))
            {
                string accountCode = this._cellGet(row, _g.d.gl_journal_summary_detail._account_code).ToString();
                _myFrameWork myFrame = new _myFrameWork();
                // Single quotes in the code are doubled so that it stays one SQL string literal.
                string query = "SELECT code," +
                    _g.d.gl_chart_of_account._name_1 + "," +
                    _g.d.gl_chart_of_account._balance_mode + "," +
                    _g.d.gl_chart_of_account._account_type +
                    " from " + _g.d.gl_chart_of_account._table +
                    " WHERE " + _g.d.gl_chart_of_account._code + " ='" + accountCode.Replace("'", "''") + "' ";
                DataSet ds = myFrame._queryShort(query);
                // When no account matches, only a message naming the code is shown, and the row's
                // earlier name, mode and type stay as they were.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    string accountName = ds.Tables[0].Rows[0][_g.d.gl_chart_of_account._name_1].ToString();
                    int balance_mode = _myGlobal._intPhase(ds.Tables[0].Rows[0][_g.d.gl_chart_of_account._balance_mode].ToString());
                    int account_type = _myGlobal._intPhase(ds.Tables[0].Rows[0][_g.d.gl_chart_of_account._account_type].ToString());

                    this._cellUpdate(row, _g.d.gl_account_close_detail._account_name, accountName, true);
                    this._cellUpdate(row, _g.d.gl_account_close_detail._balance_mode, balance_mode ,true);
                    this._cellUpdate(row, _g.d.gl_account_close_detail._account_type, account_type, true);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("ไม่พบรายการ " + accountCode);
                }
            }
        }

        void SearchMasterForm__afterSelectedSearch(string code, string name)
        {
            // The chosen code is written into the selected row, and then focus moves on to the
            // next column.
            this._cellUpdate(this._selectRow, _g.d.gl_account_close_detail._account_code, code, true);
            this.cellFlowNextColumn();
        }
        void _journalSaleCostProductAccountGrid__clickSearchButton(object sender, GridCellEventArgs e)
        {
            // Search clicks on any other column are ignored.
            if (e._columnName.Equals(_g.d.gl_account_close_detail._account_code))
            {
                this.searchMasterForm.StartSearch(this._inputTextBox, true);
            }
        }
    }
}
