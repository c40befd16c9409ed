/*
 * Builds the document header: date and time, document number and format code, year, month, period,
 * entry type and a from/to date range. Choosing a document format in the number box replaces it
 * with the next running number for that format and the document date. The format code is then
 * stored, and the format's GL book is looked up and passed to the host through
 * setAccountBookCodeEventArgs. Clearing the screen stamps the current date and time.
 */
using System;
using System.Windows.Forms;
using MyLib;
using System.Data;

namespace VELRETEC.JournalProductSaleCost
{
    public class _journalSaleCostScreenTop : _myScreen
    {
        public delegate void setBookCode(string bookCode);
        /// <summary>
        /// Raised only when the format's record is found and a handler is attached.
        /// </summary>
        public event setBookCode setAccountBookCodeEventArgs;
        private string[] entryAccountMode;
       
        public _journalSaleCostScreenTop()
        {
            // The entry type combo lists these two options in this order.
            entryAccountMode = new string[] { _g.d.gl_account_close._entry_normal, _g.d.gl_account_close._entry_compound };
            this._maxColumn = 2;
            this._table_name = _g.d.gl_account_close._table;
            int r = 0;
            this._addDateBox(r, 0, 1, 1, _g.d.gl_account_close._doc_date, 1, true);
            // The time box shares row 0 with the document date, and r advances only after it.
            this._addTextBox(r++, 1, 1, 0, _g.d.gl_account_close._doc_time, 1, 1, 0, true, false, false);
            this._addTextBox(r, 0, 1, 1, _g.d.gl_account_close._doc_no, 1, 10, 1, true, false);
            this._addTextBox(r++, 1, 1, 1, _g.d.gl_account_close._doc_format_code, 1, 10, 1, true, false);
            this._addTextBox(r, 0, 1, _g.d.gl_account_close._account_year, 1, 10);
            this._addTextBox(r++, 1, 1, _g.d.gl_account_close._account_month, 1, 10);
            this._addTextBox(r++, 0, 1, _g.d.gl_account_close._account_period, 1, 10);
            this._addComboBox(r++, 0, _g.d.gl_account_close._gl_entry_type, true, entryAccountMode, false);
            this._addDateBox(r, 0, 1, 1, _g.d.gl_account_close._from_date, 1, true);
            this._addDateBox(r++, 1, 1, 1, _g.d.gl_account_close._to_date, 1, true);
            // The search lists only document formats with screen code 'CSC'. What lands in the box
            // is a format code, which the change handler turns into a number.
            this._setTextboxSearchSceen(_g.d.gl_account_close._doc_no, _g.g._search_screen_erp_doc_format, _g.d.erp_doc_format._screen_code + "='CSC'");
            this._textBoxChanged += new TextBoxChangedHandler(JournalSummaryScreenTop__textBoxChanged);
            this._afterClear += new AfterClearHandler(JournalSummaryScreenTop__afterClear);
            this._enabedControl(_g.d.gl_journal_summary._doc_format_code, false);
        }

        void JournalSummaryScreenTop__afterClear(object sender)
        {
            DateTime _now = DateTime.Now;
            // A cleared form starts with the current date and time, so a new running number is
            // taken for today.
            this._setDataDate(_g.d.gl_account_close._doc_date, _now);
            this._setDataStr(_g.d.gl_account_close._doc_time, _now.ToString("HH:mm"));
        }
        void JournalSummaryScreenTop__textBoxChanged(object sender, string name)
        {
            DateTime _docDate = this._getDataDate(_g.d.gl_account_close._doc_date);
            // A year below 1001 counts as no date. The date is filled with now first because the
            // running number below depends on the document date.
            if (_docDate.Year < 1001)
            {
                DateTime _now = DateTime.Now;
                this._setDataDate(_g.d.gl_account_close._doc_date, _now);
                this._setDataStr(_g.d.gl_account_close._doc_time, _now.ToString("HH:mm"));
                _docDate = _now;
            }
            if (name.Equals(_g.d.gl_account_close._doc_no))
            {
                // At this point the box holds the chosen format code, not yet a document number.
                string _docFormatCode = this._getDataStr(_g.d.gl_account_close._doc_no);
                _g.SMLAutoRunning _docNo1 = new _g.SMLAutoRunning(_g.d.gl_account_close._table, _g.d.gl_account_close._doc_no, _docFormatCode);

                // The generated number replaces the format code in the same box.
                string _code2 = _docNo1.Next(_docDate);
                this._setDataStr(_g.d.gl_account_close._doc_no, _code2, "", true);

                // This must happen before setGLBooKCode, which reads the format code back from
                // this field.
                this._setDataStr(_g.d.gl_account_close._doc_format_code, _docFormatCode);

                this.setGLBooKCode();

                // Moves focus on from the control that raised the change.
                this.SelectNextControl((Control)sender, true, true, true, true);
            }
        }
        void setGLBooKCode()
        {
            string _docFormatCode = this._getDataStr(_g.d.gl_account_close._doc_format_code);

            // Single quotes in the format code are doubled so that it stays one SQL string
            // literal.
            string getDocFormat = "SELECT " + _g.d.erp_doc_format._gl_book + " FROM " + _g.d.erp_doc_format._table + " WHERE " + _g.d.erp_doc_format._code + " = '" + _docFormatCode.Replace("'", "''") + "'";
            _myFrameWork _conn = new _myFrameWork();
            DataSet dsRowQuery1 = _conn._queryShort(getDocFormat);
            // If no format matches, no event is raised.
            if (dsRowQuery1.Tables.Count > 0 && dsRowQuery1.Tables[0].Rows.Count > 0)
            {
                string __book_code = dsRowQuery1.Tables[0].Rows[0][0].ToString();
                if (this.setAccountBookCodeEventArgs != null)
                {
                    this.setAccountBookCodeEventArgs(__book_code);
                }
            }
        }
    }
}
