/*
 * Builds a two-column header screen over the journal summary table. It holds the document date,
 * document number and format code, and book code, then account year, month and period and a
 * from–to date range, which are shown but disabled. The document number and book code fields open
 * search screens, and the document number search lists only document formats whose screen code is
 * SJV. When the document number changes, the typed value is treated as a format code. A running
 * number for the document date is generated from it and written back as the document number, the
 * typed value is kept as the format code, and focus moves to the next control.
 */
using System;
using System.Windows.Forms;

namespace VELRETEC.AccountCloseWizard
{
    public class CloseAccountDocScreenTop : MyLib._myScreen
    {
        public CloseAccountDocScreenTop()
        {
            this._maxColumn = 2;
            this._table_name = _g.d.gl_journal_summary._table;

            // _line is the row index; calls that post-increment it end a row, so paired fields
            // share one row in columns 0 and 1.
            int _line = 0;
            this._addDateBox(_line++, 0, 1, 1, _g.d.gl_journal_summary._doc_date, 1, true);


            this._addTextBox(_line, 0, 1, 1, _g.d.gl_journal_summary._doc_no, 1, 10, 1, true, false);
            this._addTextBox(_line++, 1, 1, 1, _g.d.gl_journal_summary._doc_format_code, 1, 10, 1, true, false);

            this._addTextBox(_line++, 0, 1, 1, _g.d.gl_journal_summary._book_code, 1, 10, 1, true, false);

            this._addTextBox(_line, 0, 1, _g.d.gl_journal_summary._account_year, 1, 10);
            this._addTextBox(_line++, 1, 1, _g.d.gl_journal_summary._account_month, 1, 10);
            this._addTextBox(_line++, 0, 1, _g.d.gl_journal_summary._account_period, 1, 10);
            this._addDateBox(_line,0, 1, 1, _g.d.gl_journal_summary._from_date, 1, true);
            this._addDateBox(_line++, 1, 1, 1, _g.d.gl_journal_summary._to_date, 1, true);
            
            this._setTextboxSearchSceen(_g.d.gl_journal_summary._doc_no, _g.g._search_screen_erp_doc_format, _g.d.erp_doc_format._screen_code + "='SJV'", false, 0);
            this._setTextboxSearchSceen(_g.d.gl_journal_summary._book_code, _g.g._search_screen_gl_journal_book, "", false, 0);

            this._enabedControl(_g.d.gl_journal_summary._account_year, false);
            this._enabedControl(_g.d.gl_journal_summary._account_month, false);
            this._enabedControl(_g.d.gl_journal_summary._account_period, false);
            this._enabedControl(_g.d.gl_journal_summary._from_date, false);
            this._enabedControl(_g.d.gl_journal_summary._to_date, false);

            this._textBoxChanged += new MyLib.TextBoxChangedHandler(CloseAccountDocScreenTop__textBoxChanged);
        }

        void CloseAccountDocScreenTop__textBoxChanged(object sender, string name)
        {
            if (name.Equals(_g.d.gl_journal_summary._doc_date))
            {
            }
            else if (name.Equals(_g.d.gl_journal_summary._doc_no))
            {
                DateTime _docDate = this._getDataDate(_g.d.gl_journal_summary._doc_date);
                // The typed value must be read here, before it is overwritten below, because it
                // becomes the format code.
                string _docNo = this._getDataStr(_g.d.gl_journal_summary._doc_no);

                string _createData = new _g.SMLAutoRunning(_g.d.gl_journal_summary._table, _g.d.gl_journal_summary._doc_no, _docNo).Next(_docDate);
                _setDataStr(_g.d.gl_journal_summary._doc_no, _createData, "", true);
                _setDataStr(_g.d.gl_journal_summary._doc_format_code, _docNo);
                SelectNextControl((Control)sender, true, true, true, true);
            }
        }


    }
}
