/*
 * Builds a four-column screen for choosing a processing date range, a close-all-balance flag and
 * up to five closing rules. Each rule is a type combo box plus from and to account fields, all
 * named with the rule's number from 1 to 5. The account fields start disabled, and the combo box
 * selection decides which of them are enabled. A search on an account field remembers that text
 * box and opens one of two chart-of-accounts search forms. Whichever form reports a selection
 * writes the chosen code back into the remembered text box.
 */
using System;
using System.Windows.Forms;

namespace VELRETEC.AccountCloseWizard
{
    public class _closeAccountScreenTop : MyLib._myScreen
    {
        /// <summary>
        /// Three field-name strings used as the items of every rule's type combo box.
        /// </summary>
        string[] closeAccountTypeList;
        MyLib._searchDataMasterForm searchCloseAccoutForm;
        MyLib._searchDataMasterForm searchCloseAccoutToForm;

        /// <summary>
        /// Text box of the last search; it is null until a search starts and is read when a search
        /// form reports a selection.
        /// </summary>
        MyLib._myTextBox searchTextbox;


        public _closeAccountScreenTop()
        {
            closeAccountTypeList = new string[] {
                _g.d.gl_journal_summary._close_account_type
                ,_g.d.gl_journal_summary._close_account_code
                ,_g.d.gl_journal_summary._product_final_balance};

            this.searchCloseAccoutForm = new MyLib._searchDataMasterForm(_g.g._search_screen_gl_chart_of_account, "", true);
            // The to-account search is filtered to accounts with account_type 2, while the
            // from-account search is unfiltered.
            this.searchCloseAccoutToForm = new MyLib._searchDataMasterForm(_g.g._search_screen_gl_chart_of_account, _g.d.gl_chart_of_account._account_type + "=2", false);
            this._maxColumn = 4;
            this._table_name = _g.d.gl_journal_summary._table;
            int _line = 0;

            this._addDateBox(_line, 0, 0, 1, _g.d.gl_journal_summary._process_from_date, 1, true);
            this._addDateBox(_line++, 1, 0, 1, _g.d.gl_journal_summary._process_to_date, 1, true);
            this._addCheckBox(_line++, 0, _g.d.gl_journal_summary._close_all_balance, false, true);
            // Runs for 1 to 5, so each rule's controls carry that suffix, e.g.
            // close_account_type_3, close_from_account_3 and close_to_account_3.
            for (int _closeAtype=1;_closeAtype<6;_closeAtype++)
            {
                this._addComboBox(_line, 0, "close_account_type_" + _closeAtype.ToString(), true, closeAccountTypeList, false);
                this._addTextBox(_line, 1, 1, 1, "close_from_account_" + _closeAtype.ToString(), 1, 255, 1, true, false, true, true,false);
                this._addTextBox(_line, 2, 1, 1, "close_to_account_" + _closeAtype.ToString(), 1, 255, 1, true, false, true, true,false);
                _line++;
                this._enabedControl("close_from_account_" + _closeAtype.ToString(), false);
                this._enabedControl("close_to_account_" + _closeAtype.ToString(), false);
            }

            _textBoxSearch += new MyLib.TextBoxSearchHandler(_closeAccountScreenTop__textBoxSearch);
            _comboBoxSelectIndexChanged += new MyLib.ComboBoxSelectIndexChangedHandler(_closeAccountScreenTop__comboBoxSelectIndexChanged);

            
            this.searchCloseAccoutForm._afterSelectedSearch +=new MyLib._searchDataMasterForm.afterSelectedSearch(SearchCloseAccoutForm__afterSelectedSearch);
            this.searchCloseAccoutToForm._afterSelectedSearch +=new MyLib._searchDataMasterForm.afterSelectedSearch(SearchCloseAccoutForm__afterSelectedSearch);
        }

        void _closeAccountScreenTop__comboBoxSelectIndexChanged(object sender, string name)
        {
            int select = MyLib._myGlobal._intPhase(this._getDataStr(name));
            // Strips the prefix to get the rule number, e.g. close_account_type_3 gives 3, which
            // addresses that rule's account fields.
            string _name = name.Replace("close_account_type_", string.Empty);
            this._enabedControl("close_from_account_" + _name, false);
            this._enabedControl("close_to_account_" + _name, false);
            // Both fields are disabled first; then index 0 leaves both off, index 1 enables from
            // and to, and index 2 or more enables only to.
            if (select > 0)
            {
                this._enabedControl("close_to_account_" + _name, true);
                if (select > 1)
                {
                    this._enabedControl("close_from_account_" + _name, false);
                }
                else
                {
                    this._enabedControl("close_from_account_" + _name, true);
                }
            }
        }

        private void SearchCloseAccoutForm__afterSelectedSearch(string code, string name)
        {
            this._setDataStr(searchTextbox._name, code);
        }

        void _closeAccountScreenTop__textBoxSearch(object sender)
        {
            this.searchTextbox = (MyLib._myTextBox)sender;
            if (searchTextbox._name.StartsWith("close_from_account"))
            {
                this.searchCloseAccoutForm._dataList._selectedGrid._clear();
                this.searchCloseAccoutForm.StartSearch(searchTextbox, true);
            }
            else if (searchTextbox._name.StartsWith("close_to_account"))
            {
                this.searchCloseAccoutToForm._dataList._selectedGrid._clear();
                this.searchCloseAccoutToForm.StartSearch(searchTextbox, true);
            }
        }
    }
}
