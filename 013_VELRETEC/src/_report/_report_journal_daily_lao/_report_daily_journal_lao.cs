/*
 * Produces a daily general journal report in landscape. _showConditon shows a reusable date-range
 * dialog and builds the report when the user clicks OK. _getHeaderObject lays out the company
 * header and _getDetailObject defines the column header rows. _loadDataByThread fetches the
 * journal entries for the range into journalReportDatas, and _getDataObject prints each entry's
 * detail lines, then a debit/credit totals row and a signature footer. journalReportDatas is the
 * state shared between loading and layout, and _condition must already exist before loading reads
 * its dates.
 */
using MyLib;
using NorreRel;
using SMLReport._report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using VELRETEC._process;



namespace VELRETEC._report._report_journal_daily_lao
{
    public class _report_daily_journal_lao : _viewReport
    {
        /// <summary>
        /// Used both as the dialog caption and, through _reportName, as the title line of the
        /// header.
        /// </summary>
        string reportName = "บัญชีประจำวันทั่วไป";

        SMLReport._report._objectListType objectRowHeader;
        SMLReport._report._objectListType objectRowDetail;
        _report_daily_journal_lao_condition _condition = null;
        private string _formatNumber = MyLib._myGlobal._getFormatNumber("m02");        
        /// <summary>
        /// Set only by _loadDataByThread and null until the first successful load; _getDataObject
        /// handles both null and empty.
        /// </summary>
        List<JournalData> journalReportDatas;
        
        public _report_daily_journal_lao()
        {
            this._reportName = reportName;
            // The page settings are applied once here, so every later run of this report keeps
            // landscape and no bottom line on all pages.
            this._view1._pageSetupDialog.PageSettings.Landscape = true;
            this._view1._paper._bottomLineAllPage = false;
        }

        protected override void _showConditon()
        {
            // The dialog is created on first use and then kept, so the dates picked last time
            // appear again on the next run.
            if (this._condition == null)
            {
                this._condition = new _report_daily_journal_lao_condition(reportName);
            }
            this._condition.ShowDialog(_myGlobal._mainForm);
            // Only OK builds the report; on cancel, the previous output and _conditionText stay as
            // they were.
            if (this._condition.DialogResult == DialogResult.OK)
            {
                DateTime date = this._condition._screen._getDataDate(_g.d.resource_report._from_date);
                // Only the start date goes into the header text. It is built as day, month label,
                // localized month name, year label and year, joined by spaces, and the end date is
                // not shown.
                this._conditionText = date.Day.ToString() + " " + _myGlobal._resource("เดือน") + " " + _myGlobal._resource(_myGlobal._monthName(date.Month, true)) + " " + _myGlobal._resource("ปี") + " " + date.Year.ToString();
                this._view1._buildReport(_reportType.detail);
            }
        }

        protected override bool _getHeaderObject()
        {
            // Eight header lines, numbered 0 to 7, are stacked in one column of width 100. The two
            // opening lines and the title lines are centered.
            SMLReport._report._objectListType headerObject = this._view1._addObject(this._view1._objectList, _objectType.text, true, 0, true, _columnBorder.none);
            int headerColumn1 = this._view1._addColumn(headerObject, 100f);
            base._view1._addCell(headerObject, headerColumn1, true, 0f, -1f, _cellType.text, _myGlobal._resource("สาธารณรัฐ ประชาธิปไตย ประชาชนลาว"), _cellAlign.center, this._view1._fontHeader1);
            this._view1._addCell(headerObject, headerColumn1, true, 1f, -1f, _cellType.text, _myGlobal._resource("สันติภาพ เอกราช ประชาธิปไตย เอกภาพ วัฒนธรรม"), _cellAlign.center, this._view1._fontHeader1);
            // The company lines use _ltdName, _ltdTax, _ltdAddress and _ltdTel from _myGlobal,
            // each after a localized label, and are left-aligned.
            this._view1._addCell(headerObject, headerColumn1, true, 2f, -1f, _cellType.text, _myGlobal._resource("บริษัท") + ": " + _myGlobal._ltdName, _cellAlign.left, this._view1._fontHeader1);
            this._view1._addCell(headerObject, headerColumn1, true, 3f, -1f, _cellType.text, _myGlobal._resource("เลขประจำตัวรัฐิสาหกิจ(เลขผู้เสียภาษี)") + ": " + _myGlobal._ltdTax, _cellAlign.left, this._view1._fontHeader1);
            this._view1._addCell(headerObject, headerColumn1, true, 4f, -1f, _cellType.text, _myGlobal._resource("ที่อยู่") + ": " + _myGlobal._ltdAddress, _cellAlign.left, this._view1._fontHeader1);
            this._view1._addCell(headerObject, headerColumn1, true, 5f, -1f, _cellType.text, _myGlobal._resource("โทรศัพท์") + ": " + _myGlobal._ltdTel, _cellAlign.left, this._view1._fontHeader1);
            this._view1._addCell(headerObject, headerColumn1, true, 6f, -1f, _cellType.text, _myGlobal._resource(this._reportName), _cellAlign.center, this._view1._fontHeader1);
            // This line uses the _conditionText set in _showConditon, so that text must be set
            // before the header is built.
            this._view1._addCell(headerObject, headerColumn1, true, 7f, -1f, _cellType.text, _myGlobal._resource("ประจำวันที่") + " " + this._conditionText, _cellAlign.center, this._view1._fontHeader1);
            return true;
        }

        protected override bool _getDetailObject()
        {
            // The header row widths 6+25+16+33+20 add up to 100. Each one spans detail columns
            // below it: 25 covers date and document number (10+15), 16 covers the two account-code
            // columns (8+8), and 20 covers the two amount columns (10+10).
            objectRowHeader = this._view1._addObject(this._view1._objectList, _objectType.row, true, 0, true, _columnBorder.bottomTop);
            string _debit = _myGlobal._resource("หนี้");
            this._view1._addColumn(this.objectRowHeader, 6f, true, _columnBorder.allBorder, _columnBorder.allBorder, "", _myGlobal._resource("ลำดับ"), "", _cellAlign.center);
            this._view1._addColumn(this.objectRowHeader, 25f, true, _columnBorder.bottomRight, _columnBorder.bottomRight, "", _myGlobal._resource("ใบยั่งยืน"), "", _cellAlign.center);
            this._view1._addColumn(this.objectRowHeader, 16f, true, _columnBorder.bottomRight, _columnBorder.bottomRight, "", _myGlobal._resource("เลขบัญขี"), "", _cellAlign.center);
            this._view1._addColumn(this.objectRowHeader, 33f, true, _columnBorder.bottomRight, _columnBorder.bottomRight, "", _myGlobal._resource("ชื่อบัญชี"), "", _cellAlign.center);
            this._view1._addColumn(this.objectRowHeader, 20f, true, _columnBorder.bottomRight, _columnBorder.bottomRight, "", _myGlobal._resource("จำนวนเงิน"), "", _cellAlign.center);

            // This defines eight detail columns, indexed 0 to 7: sequence, date, document number,
            // debit code, credit code, account name, debit amount and credit amount. The
            // behideCell indexes in PrintReportRow and PrintReportSummaryRow depend on this order.
            objectRowDetail = this._view1._addObject(this._view1._objectList, _objectType.row, true, 0, true, _columnBorder.none);            
            this._view1._addColumn(this.objectRowDetail, 6f, true, _columnBorder.rightEmpty, _columnBorder.rightEmpty, "", " ", "", _cellAlign.center);
            this._view1._addColumn(this.objectRowDetail, 10f, true, _columnBorder.bottomRight, _columnBorder.bottomRight, "", _myGlobal._resource("วันที่"), "", _cellAlign.center);
            this._view1._addColumn(this.objectRowDetail, 15f, true, _columnBorder.bottomRight, _columnBorder.bottomRight, "", _myGlobal._resource("เลขที่เอกสาร"), "", _cellAlign.left);
            this._view1._addColumn(this.objectRowDetail, 8f, true, _columnBorder.bottomRight, _columnBorder.bottomRight, "", _myGlobal._resource("หนี้"), "", _cellAlign.center);
            this._view1._addColumn(this.objectRowDetail, 8f, true, _columnBorder.bottomRight, _columnBorder.bottomRight, "", _myGlobal._resource("มี"), "", _cellAlign.center);
            this._view1._addColumn(this.objectRowDetail, 33f, true, _columnBorder.bottomRight, _columnBorder.bottomRight, "", " ", "", _cellAlign.center);
            this._view1._addColumn(this.objectRowDetail, 10f, true, _columnBorder.bottomRight, _columnBorder.bottomRight, "", _myGlobal._resource("หนี้"), "", _cellAlign.center);
            this._view1._addColumn(this.objectRowDetail, 10f, true, _columnBorder.bottomRight, _columnBorder.bottomRight, "", _myGlobal._resource("มี"), "", _cellAlign.center);
            return true;
        }

        /// <summary>
        /// Formats with the "N" pattern under es-ES rules, which group with "." and use "," for
        /// decimals with two digits. For example, 1234567.5 becomes "1.234.567,50".
        /// </summary>
        private string formatNumberLao(decimal number)
        {
            var decimalCulture = new System.Globalization.CultureInfo("es-ES");
            return number.ToString("N", decimalCulture);
        }

        protected override void _loadDataByThread()
        {
            // This reads _condition, which only _showConditon creates, so the dialog must have
            // been shown before loading runs.
            var fromDate = this._condition._screen._getDataDate(_g.d.resource_report._from_date);
            var toDate = this._condition._screen._getDataDate(_g.d.resource_report._to_date);

            try
            {
                JournalDataProcess processJournal = new JournalDataProcess();

                // Unlike the balance-sheet reports, these dates are passed on as read, time of day
                // included.
                processJournal.StartDate = fromDate;
                processJournal.EndDate = toDate;

                // If this throws, the message is shown, the flag is set false, and
                // journalReportDatas keeps its previous value.
                journalReportDatas = processJournal.GetJournalDataList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                this._view1._loadDataByThreadSuccess = false;
                return;
            }
            this._view1._loadDataByThreadSuccess = true;
            
        }
        
        protected override void _getDataObject()
        {
            // Starts at zero, so with no data the totals row shows zero amounts.
            JournalReportSumary summary = new JournalReportSumary();

            if (journalReportDatas != null && journalReportDatas.Count > 0)
            {
                var no = 0;
                foreach (var item in journalReportDatas)
                {
                    // The number counts entries, not printed lines. An entry with no details still
                    // uses up a number, but it prints no row.
                    no++;
                    PrintReportRow(no, item);
                    // The totals add up every detail line of every entry on both amount columns,
                    // whatever its DebitOrCreditSide.
                    foreach (var packDetail in item.Details)
                    {
                        summary.Add(packDetail);
                    }
                }
            }

            PrintReportSummaryRow(summary);

            // This is the same signature footer as the balance-sheet reports: widths 10/30/30/30
            // with an empty first column, a place label and today's date on row 0, and three role
            // titles on row 1.
            SMLReport._report._objectListType footerObject = this._view1._addObject(this._view1._objectDataList, _objectType.row, true, 0, true, _columnBorder.none);
            int _column1 = this._view1._addColumn(footerObject, 10f);
            int _column2_main = this._view1._addColumn(footerObject, 30f);
            int _column3_main = this._view1._addColumn(footerObject, 30f);
            int _column4_main = this._view1._addColumn(footerObject, 30f);

            this._view1._addCell(footerObject, _column2_main, true, 0f, -1f, _cellType.text, " ", _cellAlign.center, this._view1._fontHeader1);
            this._view1._addCell(footerObject, _column3_main, true, 0f, -1f, _cellType.text, " ", _cellAlign.center, this._view1._fontHeader1);
            this._view1._addCell(footerObject, _column4_main, true, 0f, -1f, _cellType.text, _myGlobal._resource("นะคอนหลวงเวียงจัน") + " " + _myGlobal._convertDateToString(DateTime.Now, true, false, "dd/MM/yyyy"), _cellAlign.center, this._view1._fontHeader1);
            this._view1._addCell(footerObject, _column2_main, true, 1f, -1f, _cellType.text, _myGlobal._resource("ผู้อำนวยการบริษัท"), _cellAlign.center, this._view1._fontHeader1);
            this._view1._addCell(footerObject, _column3_main, true, 1f, -1f, _cellType.text, _myGlobal._resource("หัวหน้าบัญชี"), _cellAlign.center, this._view1._fontHeader1);
            this._view1._addCell(footerObject, _column4_main, true, 1f, -1f, _cellType.text, _myGlobal._resource("ผู้จัดทำบัญชี"), _cellAlign.center, this._view1._fontHeader1);

        }

        /// <summary>
        /// Prints one report line for each detail of the entry. All lines share the objectRowDetail
        /// columns, and only the first line names the entry.
        /// </summary>
        private void PrintReportRow(int no, JournalData h)
        {
            bool isFirst = true;
            int behideCell = 0;
            Font printFont = this._view1._fontStandard;
            foreach (var packDetail in h.Details)
            {
                // Reset for each line because column indexes start again at 0 on every new row.
                behideCell = 0;

                // Sequence number, date and document number appear only on the entry's first line,
                // so the following lines of the same entry look grouped under it.
                string printNo =  isFirst == true ? no.ToString() : "";
                string printDate = isFirst == true ? (MyLib._myGlobal._convertDateToString(h.DocDate, false, true ,"dd/MM/yyyy")) : "";
                string printDocNo =  isFirst == true ? h.DocNo : "" ;
                // A side of 0 puts the account code in the debit column and 1 puts it in the
                // credit column. Any other value leaves both code columns blank.
                string printDebitCode = packDetail.DebitOrCreditSide == 0 ? packDetail.AccountCode : "";
                string printCreditCode = packDetail.DebitOrCreditSide == 1 ? packDetail.AccountCode : "";
                string printAccountName = packDetail.AccountName;
                
                SMLReport._report._objectListType rowObject = this._view1._addObject(this._view1._objectDataList, _objectType.row, true, 0, true, _columnBorder.none);
                this._view1._createEmtryColumn(this.objectRowDetail, rowObject);

                this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, printNo, printFont, _cellAlign.right, 0f, _columnBorder.rightEmpty, _cellType.text);
                this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, printDate, printFont, _cellAlign.left, 0f, _columnBorder.bottomRight, _cellType.standard);
                this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, printDocNo, printFont, _cellAlign.left, 0f, _columnBorder.bottomRight, _cellType.standard);
                this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, printDebitCode, printFont, _cellAlign.left, 0f, _columnBorder.bottomRight, _cellType.standard);
                this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, printCreditCode, printFont, _cellAlign.left, 0f, _columnBorder.bottomRight, _cellType.standard);

                this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, printAccountName, printFont, _cellAlign.left, 0f, _columnBorder.bottomRight, _cellType.standard);
                // Both amounts print on every line whatever the side, so a line on one side
                // normally shows a formatted zero on the other.
                this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, formatNumberLao(packDetail.DebitAmount), printFont, _cellAlign.right, 0f, _columnBorder.bottomRight, _cellType.standard);
                this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, formatNumberLao(packDetail.CreditAmount), printFont, _cellAlign.right, 0f, _columnBorder.bottomRight, _cellType.standard);

                isFirst = false;
            }
        }

        /// <summary>
        /// Fills the five leading columns with blanks, puts the totals label in the account-name
        /// column (index 5), and puts the debit and credit totals in columns 6 and 7.
        /// </summary>
        private void PrintReportSummaryRow(JournalReportSumary s)
        {
            Font printFont = this._view1._fontStandard;
            int behideCell = 0;
            
            SMLReport._report._objectListType rowObject = this._view1._addObject(this._view1._objectDataList, _objectType.row, true, 0, true, _columnBorder.none);
            this._view1._createEmtryColumn(this.objectRowDetail, rowObject);
            
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, " ", printFont, _cellAlign.right, 0f, _columnBorder.rightEmpty, _cellType.text);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, " ", printFont, _cellAlign.left, 0f, _columnBorder.bottomRight, _cellType.standard);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, " ", printFont, _cellAlign.left, 0f, _columnBorder.bottomRight, _cellType.standard);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, " ", printFont, _cellAlign.left, 0f, _columnBorder.bottomRight, _cellType.standard);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, " ", printFont, _cellAlign.left, 0f, _columnBorder.bottomRight, _cellType.standard);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, _myGlobal._resource("รวมยอด"), printFont, _cellAlign.left, 0f, _columnBorder.bottomRight, _cellType.standard);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, formatNumberLao(s.DebitAmount), printFont, _cellAlign.right, 0f, _columnBorder.bottomRight, _cellType.standard);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, formatNumberLao(s.CreditAmount), printFont, _cellAlign.right, 0f, _columnBorder.bottomRight, _cellType.standard);
        }


    }
}
