/*
 * Builds the header entry form for a bank balance record in the ic_trans table: date and time,
 * document number with its format code, passbook code, total amount and remark, laid out on a
 * two-column grid. Clearing the form stamps the current date and time into it. Changing the
 * document number treats the typed text as a format code, gets the next number for it from
 * SMLAutoRunning, and writes that number back before moving focus on. The owning _cb_bank_balance
 * form clears, loads, checks and reads this control through the base _myScreen methods.
 */
using System;
using System.Windows.Forms;
using MyLib;

namespace IXDATRO
{
    public partial class BankBalanceScreenTop : _myScreen
    {

        public BankBalanceScreenTop()
        {
            string _moneyFormat = _myGlobal._getFormatNumber(_g.g._getFormatNumberStr(3));
            // Two grid columns: _posRow is only advanced on the last control of a row, so date and
            // time share a row, as do number and format code.
            this._maxColumn = 2;
            this._table_name = _g.d.ic_trans._table;

            int _posRow = 0;
            this._addDateBox(_posRow, 0, 1, 0, _g.d.ic_trans._doc_date, 1, true, false);
            this._addTextBox(_posRow++, 1, 1, 0, _g.d.ic_trans._doc_time, 1, 1, 0, true, false, false);

            this._addTextBox(_posRow, 0, 1, 0, _g.d.ic_trans._doc_no, 1, 1, 1, true, false, false);
            this._addTextBox(_posRow++, 1, 1, 0, _g.d.ic_trans._doc_format_code, 1, 1, 0, true, false, true);

            this._addTextBox(_posRow++, 0, 1, 0, _g.d.ic_trans._pass_book_code, 1, 1, 1, true, false, false);
            this._addNumberBox(_posRow++, 0, 1, 0, _g.d.ic_trans._total_amount, 1, 2, true, _moneyFormat);
            // Remark sits on the last row and spans both columns.
            this._addTextBox(_posRow, 0, 2, 0, _g.d.ic_trans._remark, 2, 1, 0, true, false, true);
            // The number lookup lists only formats whose screen code equals
            // _cb_bank_balance.ScreenCode.
            this._setTextboxSearchSceen(_g.d.ic_trans._doc_no, _g.g._search_screen_erp_doc_format, _g.d.erp_doc_format._screen_code + "='" + _cb_bank_balance.ScreenCode + "'");
            this._setTextboxSearchSceen(_g.d.ic_trans._pass_book_code, "screen_pass_book", "");
            this._enabedControl(_g.d.gl_journal_summary._doc_format_code, false);
            this._textBoxChanged += new TextBoxChangedHandler(CashBalanceScreenTop__textBoxChanged);
            this._afterClear += new AfterClearHandler(CashBalanceScreenTop__afterClear);
        }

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
            // A year below 1001 is treated as no date: today's date and time are filled in and
            // used for numbering instead.
            if (_dateTimeNow.Year < 1001)
            {
                DateTime _dateToday = DateTime.Now;
                this._setDataDate(_g.d.ic_trans._doc_date, _dateToday);
                this._setDataStr(_g.d.ic_trans._doc_time, _dateToday.ToString("HH:mm"));
                _dateTimeNow = _dateToday;
            }
            if (name.Equals(_g.d.ic_trans._doc_no))
            {
                string _docPrefix = this._getDataStr(_g.d.ic_trans._doc_no);
                // The runner gets the table, the doc_no field and the typed code; extraWhere
                // limits it to rows carrying the bank balance trans flag, and Next is dated by the
                // form's date.
                _g.SMLAutoRunning _runningNumber = new _g.SMLAutoRunning(_g.d.ic_trans._table, _g.d.ic_trans._doc_no, _docPrefix);
                _runningNumber.extraWhere = " trans_flag = " + _cb_bank_balance.transFlag;
                string _getNewDocNo = _runningNumber.Next(_dateTimeNow);

                this._setDataStr(_g.d.ic_trans._doc_no, _getNewDocNo, "", true);
                // The typed code is kept in the read-only format code box after the box above it
                // has been replaced by the full number.
                this._setDataStr(_g.d.ic_trans._doc_format_code, _docPrefix);
                this.SelectNextControl((Control)sender, true, true, true, true);
            }
        }
    }

}
