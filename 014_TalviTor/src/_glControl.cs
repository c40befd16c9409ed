using System;
using System.Text;
using System.Windows.Forms;
using MyLib;

namespace TalviTor
{
    /// <summary>
    /// A general journal entry: the header (_journalScreen) over its lines (_glDetail). Its owner
    /// fills both and adds CreateQueryInsert to its own save batch.
    /// </summary>
    public class _glControl : UserControl
    {
        public _journalScreen _journalScreen;
        public _glDetail _glDetail;
        /// <summary>trans_flag written with the journal; 0 is a journal entered in the GL itself.</summary>
        public int _transFlag = 0;

        public _glControl()
        {
            this._journalScreen = new _journalScreen();
            this._journalScreen.Dock = DockStyle.Top;
            this._journalScreen.AutoSize = true;
            this._glDetail = new _glDetail();
            this._glDetail.Dock = DockStyle.Fill;
            this.Controls.Add(this._glDetail);
            this.Controls.Add(this._journalScreen);
        }

        /// <summary>
        /// Sets the account year and period number of the header from the account period that
        /// holds its document date; both are emptied when no period holds it.
        /// </summary>
        public void findPeriodNumber()
        {
            _g.g._accountPeriodClass __period = _g.g._accountPeriodClassFind(this._journalScreen._getDataDate(_g.d.gl_journal._doc_date));
            this._journalScreen._setDataStr(_g.d.gl_journal._account_year, (__period == null) ? "" : __period._year.ToString());
            this._journalScreen._setDataStr(_g.d.gl_journal._period_number, (__period == null) ? "" : __period._number.ToString());
        }

        /// <summary>
        /// The batch pieces (_myUtil._convertTextToXmlForQuery) that write this journal: its
        /// gl_journal row with the debit and credit totals of the lines, and one gl_journal_detail
        /// row per line. With deleteOld the journal of the same number and trans_flag is deleted
        /// first, so that saving again replaces it. "" when the header has no document number.
        /// </summary>
        public string CreateQueryInsert(bool deleteOld)
        {
            string __docNo = this._journalScreen._getDataStr(_g.d.gl_journal._doc_no);
            if (__docNo.Trim().Length == 0)
            {
                return "";
            }
            string __docNoQuery = __docNo.Replace("'", "''");
            string __transFlag = this._transFlag.ToString();
            StringBuilder __query = new StringBuilder();
            if (deleteOld)
            {
                __query.Append(_myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal._table + " where " + _g.d.gl_journal._doc_no + "='" + __docNoQuery + "' and " + _g.d.gl_journal._trans_flag + "=" + __transFlag));
                __query.Append(_myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal_detail._table + " where " + _g.d.gl_journal_detail._doc_no + "='" + __docNoQuery + "' and " + _g.d.gl_journal_detail._trans_flag + "=" + __transFlag));
            }
            string __periodNumber = _myGlobal._intPhase(this._journalScreen._getDataStr(_g.d.gl_journal._period_number)).ToString();
            string __accountYear = _myGlobal._intPhase(this._journalScreen._getDataStr(_g.d.gl_journal._account_year)).ToString();
            string __debit = this._glDetail._totalDebit().ToString(System.Globalization.CultureInfo.InvariantCulture);
            string __credit = this._glDetail._totalCredit().ToString(System.Globalization.CultureInfo.InvariantCulture);
            System.Collections.ArrayList __header = this._journalScreen._createQueryForDatabase();
            __query.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.gl_journal._table + " (" + __header[0].ToString() + "," + _g.d.gl_journal._debit + "," + _g.d.gl_journal._credit + "," + _g.d.gl_journal._trans_flag + ") values (" + __header[1].ToString() + "," + __debit + "," + __credit + "," + __transFlag + ")"));
            string __fields = _g.d.gl_journal_detail._doc_date + "," + _g.d.gl_journal_detail._book_code + "," + _g.d.gl_journal_detail._doc_no + "," + _g.d.gl_journal_detail._period_number + "," + _g.d.gl_journal_detail._account_year + "," + _g.d.gl_journal_detail._journal_type + "," + _g.d.gl_journal_detail._trans_flag + ",";
            string __values = this._journalScreen._getDataStrQuery(_g.d.gl_journal._doc_date) + "," + this._journalScreen._getDataStrQuery(_g.d.gl_journal._book_code) + "," + this._journalScreen._getDataStrQuery(_g.d.gl_journal._doc_no) + "," + __periodNumber + "," + __accountYear + "," + this._journalScreen._getDataStr(_g.d.gl_journal._journal_type) + "," + __transFlag + ",";
            this._glDetail._glDetailGrid._updateRowIsChangeAll(true);
            __query.Append(this._glDetail._glDetailGrid._createQueryForInsert(_g.d.gl_journal_detail._table, __fields, __values, true, true));
            return __query.ToString();
        }
    }
}
