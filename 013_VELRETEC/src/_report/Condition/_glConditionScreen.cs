/*
 * Builds the condition screen for general-ledger reports and lets the user fill account-code and
 * journal-book boxes by picking from search dialogs. Setting ReportType stores the mode and builds
 * the input rows through _createScreen. The text-box search handler records which box is being
 * searched in _searchTextBox and opens the matching dialog modally. The dialogs' mouse-click and
 * Enter-key handlers then copy the code column of the chosen row into that box and close the
 * dialog. Each dialog is created once per screen and reused for every search.
 */
using MyLib;
using System;
using System.Windows.Forms;

namespace VELRETEC._report.Condition
{
    public class _glConditionScreen : _myScreen
    {
        /// <summary>
        /// Report mode chosen through ReportType; it decides which inputs _createScreen adds.
        /// </summary>
        private GLReportEnum _mode;
        public bool _screenCreated = false;
        /// <summary>
        /// Target box for the next dialog pick; the search handler sets it before a dialog opens,
        /// and the pick handlers rely on that order.
        /// </summary>
        private TextBox _searchTextBox;
        private _g._searchChartOfAccountDialog _searchChartOfAccount = new _g._searchChartOfAccountDialog();
        private _g._searchJournalBookDialog _searchJournalBookDialog = new _g._searchJournalBookDialog();
        string _searchName = "";

        /// <summary>
        /// Wires both dialogs so that a mouse click on a grid row or Enter in the search box sends
        /// the picked code back to this screen.
        /// </summary>
        public _glConditionScreen()
        {
            _searchChartOfAccount._dataList._gridData._mouseClick += _gridData__mouseClick;
            _searchChartOfAccount._searchEnterKeyPress += _searchChartOfAccount__searchEnterKeyPress;

            _searchJournalBookDialog._dataList._gridData._mouseClick += _gridData__mouseClick1;
            _searchJournalBookDialog._searchEnterKeyPress += _searchJournalBookDialog__searchEnterKeyPress;
        }

        /// <summary>
        /// Copies the journal-book code of the row under Enter into the box being searched, then
        /// closes the dialog so that ShowDialog returns.
        /// </summary>
        private void _searchJournalBookDialog__searchEnterKeyPress(_myGrid sender, int row)
        {
            _searchTextBox.Text = (string)_searchJournalBookDialog._dataList._gridData._cellGet(row, _g.d.gl_journal_book._table + "." + _g.d.gl_journal_book._code);
            _searchJournalBookDialog.Close();
        }

        /// <summary>
        /// Same as the Enter-key path, but uses the clicked row.
        /// </summary>
        private void _gridData__mouseClick1(object sender, GridCellEventArgs e)
        {
            _searchTextBox.Text = (string)_searchJournalBookDialog._dataList._gridData._cellGet(e._row, _g.d.gl_journal_book._table + "." + _g.d.gl_journal_book._code);
            _searchJournalBookDialog.Close();
        }

        /// <summary>
        /// Each set calls _createScreen, so assigning the mode is what builds the inputs.
        /// </summary>
        public GLReportEnum ReportType
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
                _createScreen();
            }
        }
        public void _createScreen()
        {
            // Incremented after each control so that each control sits on its own row, in the
            // order added.
            int _row = 0;
            this.AutoSize = true;

            _table_name = _g.d.gl_resource._table;
            // Only the department-split trial balance mode adds controls here; any other mode goes
            // straight to refresh and focus.
            switch (_mode)
            {
                case GLReportEnum.รายงานงบทดลอง_แยกแผนก:
                    {
                        _addDateBox(_row++, 0, 1, 0, _g.d.gl_resource._date_begin);
                        _addDateBox(_row++, 0, 1, 0, _g.d.gl_resource._date_end);
                        _addCheckBox(_row++, 0, _g.d.gl_resource._select_all_account, true, false);
                        _addCheckBox(_row++, 0, _g.d.gl_resource._select_account_balance, true, false, true);
                        _addCheckBox(_row++, 0, _g.d.gl_resource._select_account_adj, true, false, true);
                        _addCheckBox(_row++, 0, _g.d.gl_resource._period, true, false, false);
                        // Defaults the range to the current month: the first day through the first
                        // of next month minus one day, e.g. day 30 for a 30-day month or day 29
                        // for a leap-year February.
                        _setDataDate(_g.d.gl_resource._date_begin, new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1));
                        _setDataDate(_g.d.gl_resource._date_end, new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1));
                        break;
                    }
            }

            _refresh();
            _focusFirst();
        }

        private void _screenJournalCondition__textBoxSearch(object sender)
        {
            // Sender is expected to be a _myTextBox; _name picks the dialog, and _labelName
            // becomes the dialog title.
            string _textBoxName = ((_myTextBox)sender)._name;
            string _textBoxLabel = ((_myTextBox)sender)._labelName;
            // Begin and end account boxes share the chart-of-accounts dialog; the return skips the
            // book-code check.
            if (_textBoxName.Equals(_g.d.gl_resource._account_code_begin) || _textBoxName.Equals(_g.d.gl_resource._account_code_end))
            {
                _searchName = _textBoxName;
                _searchTextBox = ((_myTextBox)sender).textBox;
                _searchChartOfAccount.Text = _textBoxLabel;
                _searchChartOfAccount.ShowDialog();
                return;
            }
            if (_textBoxName.Equals(_g.d.gl_resource._book_code))
            {
                _searchName = _textBoxName;
                _searchTextBox = ((_myTextBox)sender).textBox;
                _searchJournalBookDialog.Text = _textBoxLabel;
                _searchJournalBookDialog.ShowDialog();
            }
        }
        /// <summary>
        /// Writes the account code of the row under Enter into whichever account box, begin or end,
        /// opened the dialog.
        /// </summary>
        private void _searchChartOfAccount__searchEnterKeyPress(_myGrid sender, int row)
        {
            _searchTextBox.Text = (string)_searchChartOfAccount._dataList._gridData._cellGet(row, _g.d.gl_chart_of_account._table + "." + _g.d.gl_chart_of_account._code);
            _searchChartOfAccount.Close();
        }

        /// <summary>
        /// Mouse-click twin of the Enter handler, using the clicked row.
        /// </summary>
        private void _gridData__mouseClick(object sender, GridCellEventArgs e)
        {
            _searchTextBox.Text = (string)_searchChartOfAccount._dataList._gridData._cellGet(e._row, _g.d.gl_chart_of_account._table + "." + _g.d.gl_chart_of_account._code);
            _searchChartOfAccount.Close();
        }
    }

}
