/*
 * Builds the journal summary header: document date, number, format code, accounting year, month
 * and period, document type, book, optional branch, remark and a from/to date range. Clearing the
 * form resets the document date to today. On any text change the handler first replaces an unset
 * document date. When the document number box changes, the entered value is used as a format code,
 * the next running number for that date is generated, and both number and format code are written
 * back.
 */
using System;
using System.Windows.Forms;
using MyLib;


namespace VELRETEC.JournalSummary
{
    public class JournalSummaryScreenTop : _myScreen
    {
        private string[] docTypeList;

        public JournalSummaryScreenTop()
        {
            // The two entries fill the document type combo box.
            docTypeList = new string[]{_g.d.gl_journal_summary._doc_type_summary
                                            ,_g.d.gl_journal_summary._doc_type_balance                                       
                                                              };

            _maxColumn = 2;
            _table_name = _g.d.gl_journal_summary._table;
            // Row counter: _r++ moves down after placing a control, while plain _r keeps the next
            // control on the same row.
            int _r = 0;
            this._addDateBox(_r++, 0, 1, 1, _g.d.gl_journal_summary._doc_date, 1, true);
            this._addTextBox(_r, 0, 1, 1, _g.d.gl_journal_summary._doc_no, 1, 10, 1, true, false);
            this._addTextBox(_r++, 1, 1, 1, _g.d.gl_journal_summary._doc_format_code, 1, 10, 1, true, false);
           
            this._addTextBox(_r, 0, 1, _g.d.gl_journal_summary._account_year, 1, 10);
            this._addTextBox(_r++, 1, 1, _g.d.gl_journal_summary._account_month, 1, 10);

            this._addTextBox(_r++, 0, 1, _g.d.gl_journal_summary._account_period, 1, 10);
            this._addComboBox(_r++, 0, _g.d.gl_journal_summary._doc_type,true, docTypeList, false);
            this._addTextBox(_r++, 0, 1, 1, _g.d.gl_journal_summary._book_code, 1, 10, 1, true, false);
            
            
            // The branch box exists only when branch status is 1; otherwise the remark and date
            // rows sit one row higher.
            if (_g.g._companyProfile._branchStatus == 1)
            {
                this._addTextBox(_r++, 0, 1, 0, _g.d.gl_journal_summary._branch_code, 1, 10, 1, true, false,false);
            }
            this._addTextBox(_r, 0, 2, 0, _g.d.gl_journal_summary._remark, 2, 255, 0, true, false, true);
           
            // The remark spans two rows, so the counter skips two before the date range.
            _r += 2;            
            this._addDateBox(_r, 0, 1, 1, _g.d.gl_journal_summary._from_date, 1, true);
            this._addDateBox(_r++, 1, 1, 1, _g.d.gl_journal_summary._to_date, 1, true);      

            // The document number search lists only formats whose screen code is SJV.
            this._setTextboxSearchSceen(_g.d.gl_journal_summary._doc_no, _g.g._search_screen_erp_doc_format, _g.d.erp_doc_format._screen_code + "='SJV'", false, 0);           
            this._setTextboxSearchSceen(_g.d.gl_journal_summary._book_code,_g.g._search_screen_gl_journal_book, "", false, 0);
            this._setTextboxSearchSceen(_g.d.gl_journal_summary._branch_code, _g.g._search_master_erp_branch_list, "", false, 0);
            
            this._textBoxChanged += JournalSummaryScreenTop__textBoxChanged;
            this._afterClear += JournalSummaryScreenTop__afterClear;

            // Format code is not editable; it is filled only by the document number handler.
            this._enabedControl(_g.d.gl_journal_summary._doc_format_code, false);
           
            
        }

        private void JournalSummaryScreenTop__afterClear(object sender)
        {
            this._setDataDate(_g.d.gl_journal_summary._doc_date, DateTime.Now);
        }

        private void JournalSummaryScreenTop__textBoxChanged(object sender, string name)
        {
            //เช็ควันที่
            DateTime _docDate = this._getDataDate(_g.d.gl_journal_summary._doc_date);
            // A year below 1001 is taken as an unset date and replaced with the machine's current
            // time, so the running-number call below gets a real date.
            if (_docDate.Year < 1001)
            {
                DateTime _serverDate = DateTime.Now;
                this._setDataDate(_g.d.gl_journal_summary._doc_date, _serverDate);
                _docDate = _serverDate;
            }

            if (name.Equals(_g.d.gl_journal_summary._doc_no))
            {
                // At this point the box holds the chosen format code, not a number; the generated
                // number replaces it two lines below.
                string _docFormatCode = this._getDataStr(_g.d.gl_journal_summary._doc_no);
                string _docNo = new _g.SMLAutoRunning(_g.d.gl_journal_summary._table, _g.d.gl_journal_summary._doc_no, _docFormatCode).Next(_docDate);
                this._setDataStr(_g.d.gl_journal_summary._doc_no, _docNo, "", true);
                this._setDataStr(_g.d.gl_journal_summary._doc_format_code, _docFormatCode);
                // Moves focus past the number box once it holds the generated number.
                this.SelectNextControl((Control)sender, true, true, true, true);
            }
        }
    }
}
