/*
 * Builds the header entry form for a cash balance record in the ic_trans table: date and time,
 * document number with format code, total amount and remark on a two-column grid, with no passbook
 * field. Clearing stamps the current date and time. When the document number changes, the typed
 * text is used as a format code to get the next running number, limited to rows flagged with
 * _cb_cash_balance.transFlag and dated by the form's date. The _cb_cash_balance form drives
 * clearing, loading, checking and reading of this control.
 */
using System;
using System.Windows.Forms;
using MyLib;

namespace IXDATRO
{
    public partial class CashBalanceScreenTop : _myScreen
    {

        public CashBalanceScreenTop()
        {
            string _moneyFormat = _myGlobal._getFormatNumber(_g.g._getFormatNumberStr(3));
            this._maxColumn = 2;
            this._table_name = _g.d.ic_trans._table;

            int _posRow = 0;
            this._addDateBox(_posRow, 0, 1, 0, _g.d.ic_trans._doc_date, 1, true, false);
            this._addTextBox(_posRow++, 1, 1, 0, _g.d.ic_trans._doc_time, 1, 1, 0, true, false, false);

            this._addTextBox(_posRow, 0, 1, 0, _g.d.ic_trans._doc_no, 1, 1, 1, true, false, false);
            this._addTextBox(_posRow++, 1, 1, 0, _g.d.ic_trans._doc_format_code, 1, 1, 0, true, false, true);

            this._addNumberBox(_posRow++, 0, 1, 0, _g.d.ic_trans._total_amount, 1, 2, true, _moneyFormat);
            this._addTextBox(_posRow, 0, 2, 0, _g.d.ic_trans._remark, 2, 1, 0, true, false, true);
            // Unlike the bank screen, the format lookup filter uses the fixed screen code 'CAB'
            // rather than a field of the owning form.
            this._setTextboxSearchSceen(_g.d.ic_trans._doc_no, _g.g._search_screen_erp_doc_format, _g.d.erp_doc_format._screen_code + "='CAB'");
            this._enabedControl(_g.d.gl_journal_summary._doc_format_code, false);
            this._textBoxChanged += new TextBoxChangedHandler(CashBalanceScreenTop__textBoxChanged);
            this._afterClear += new AfterClearHandler(CashBalanceScreenTop__afterClear);
        }

        /// <summary>
        /// Runs after each clear, so a fresh record starts with the current date and a time in
        /// HH:mm form.
        /// </summary>
        void CashBalanceScreenTop__afterClear(object sender)
        {
            DateTime _dateToday = DateTime.Now;
            this._setDataDate(_g.d.ic_trans._doc_date, _dateToday);
            this._setDataStr(_g.d.ic_trans._doc_time, _dateToday.ToString("HH:mm"));
        }

        // event
        void CashBalanceScreenTop__textBoxChanged(object sender, string name)
        {
            DateTime _dateTimeNow = this._getDataDate(_g.d.ic_trans._doc_date);
            // Any date with a year under 1001 counts as unset and is replaced by now, so numbering
            // always has a real date.
            if (_dateTimeNow.Year < 1001)
            {
                DateTime _dateToday = DateTime.Now;
                this._setDataDate(_g.d.ic_trans._doc_date, _dateToday);
                this._setDataStr(_g.d.ic_trans._doc_time, _dateToday.ToString("HH:mm"));
                _dateTimeNow = _dateToday;
            }
            // Only a change in the document number box triggers numbering; other boxes only get
            // the date check above.
            if (name.Equals(_g.d.ic_trans._doc_no))
            {
                string _docPrefix = this._getDataStr(_g.d.ic_trans._doc_no);
                _g.SMLAutoRunning _runningNumber = new _g.SMLAutoRunning(_g.d.ic_trans._table, _g.d.ic_trans._doc_no, _docPrefix);
                // The cash flag keeps numbering apart from rows of other trans flags in the same
                // table.
                _runningNumber.extraWhere = " trans_flag = " + _cb_cash_balance.transFlag;
                string _getNewDocNo = _runningNumber.Next(_dateTimeNow);

                this._setDataStr(_g.d.ic_trans._doc_no, _getNewDocNo, "", true);
                this._setDataStr(_g.d.ic_trans._doc_format_code, _docPrefix);
                // Focus moves to the next control so the generated number is not edited again at
                // once.
                this.SelectNextControl((Control)sender, true, true, true, true);
            }
        }
    }

}
