using System;
using MyLib;

namespace TalviTor
{
    /// <summary>
    /// Header of a general journal (a gl_journal row): date, number, format, book, journal type,
    /// posting mode, branch, year and period, description. The debit and credit totals and the
    /// trans_flag are not boxes of this screen: the owner of the screen adds them to the insert.
    /// </summary>
    public class _journalScreen : _myScreen
    {
        /// <summary>Journal types by index: 0 normal, 1 adjusting, 2 closing, 3 carried forward.</summary>
        public static string[] _journalTypeList = new string[] { "รายการปกติ", "รายการปรับปรุง", "รายการปิดบัญชี", "รายการยกยอด" };

        public _journalScreen()
        {
            this._maxColumn = 2;
            this._table_name = _g.d.gl_journal._table;
            int __row = 0;
            this._addDateBox(__row, 0, 1, 1, _g.d.gl_journal._doc_date, 1, true, false);
            this._addTextBox(__row++, 1, 1, 1, _g.d.gl_journal._doc_no, 1, 25, 0, true, false, false);
            this._addTextBox(__row, 0, 1, 1, _g.d.gl_journal._book_code, 1, 10, 1, true, false);
            this._addTextBox(__row++, 1, 1, 1, _g.d.gl_journal._doc_format_code, 1, 10, 0, true, false);
            this._addComboBox(__row, 0, _g.d.gl_journal._journal_type, true, _journalTypeList, false);
            this._addCheckBox(__row++, 1, _g.d.gl_journal._trans_direct, false, true);
            if (_g.g._companyProfile._branchStatus == 1)
            {
                this._addTextBox(__row++, 0, 1, 1, _g.d.gl_journal._branch_code, 1, 10, 1, true, false);
                this._setTextboxSearchSceen(_g.d.gl_journal._branch_code, _g.g._search_master_erp_branch_list, "", false, 0);
            }
            this._addTextBox(__row, 0, 1, 1, _g.d.gl_journal._account_year, 1, 10, 0, true, false);
            this._addTextBox(__row++, 1, 1, 1, _g.d.gl_journal._period_number, 1, 10, 0, true, false);
            this._addTextBox(__row, 0, 1, 0, _g.d.gl_journal._description, 2, 255, 0, true, false, true);
            this._setTextboxSearchSceen(_g.d.gl_journal._book_code, _g.g._search_screen_gl_journal_book, "", false, 0);
            this._enabedControl(_g.d.gl_journal._account_year, false);
            this._enabedControl(_g.d.gl_journal._period_number, false);
        }

        /// <summary>Lets the user change the direct-posting box, or locks it.</summary>
        public void _enableTransDirect(bool value)
        {
            this._enabedControl(_g.d.gl_journal._trans_direct, value);
        }
    }
}
