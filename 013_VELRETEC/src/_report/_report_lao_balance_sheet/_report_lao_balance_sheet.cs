/*
 * Builds a trial-balance report with opening, movement and closing debit/credit columns, for a
 * date range the user picks in the condition form at the end of the file. _showConditon shows that
 * form and starts the build. _loadDataByThread then fetches the account rows from
 * TrialBalanceDataProcess. _getHeaderObject, _getPageFooterObject and _getDetailObject lay out the
 * page and the column templates. _getDataObject prints one row per account, a total row made by
 * reportSummary, and a signature block. The condition form must be confirmed before loading,
 * because the loader reads its dates from _condition._screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using MyLib;
using SMLReport._report;
using VELRETEC._process;
using static VELRETEC._process.TrialBalanceDataProcess;

namespace VELRETEC._report._report_lao_balance_sheet
{
    /// <summary>
    /// Report view that supplies the header, footer, column templates and data rows that the
    /// SMLReport viewer asks for while it builds the report.
    /// </summary>
    public class _report_lao_balance_sheet : SMLReport._report._viewReport
    {
        // กำหนด report header ของ object 
        _objectListType objectRowHeader; // object type ของ header        
        _objectListType objectRowLastButtom;

        _objectListType objectRowLast;

        /// <summary>
        /// Column template for the nine-column account rows; PrintReportDetailRow and
        /// PrintReportSummaryRow lay their cells against it.
        /// </summary>
        protected _objectListType objectRowDetail; // object type set รายละเอียด     

        /// <summary>
        /// Rows returned by the trial-balance process for the chosen range; _getDataObject prints
        /// them in list order. It stays null until a load succeeds.
        /// </summary>
        protected List<TrialBalanceData> _tableTrialBalance;

        /// <summary>
        /// Created on the first _showConditon call and then kept, so the dates the user entered are
        /// still there when the form is opened again.
        /// </summary>
        protected report_lao_balance_sheet_condition _condition;

        /// <summary>
        /// Holds the grand total after _getDataObject runs; it is the same reportSummary instance
        /// that is printed as the total row.
        /// </summary>
        protected TrialBalanceData _sum = null;

        protected string reportName = "งบดุลก่อนตรวจสอบ";
        /// <summary>
        /// Number format read once at construction from the m02 setting and passed to
        /// formatNumberLao.
        /// </summary>
        protected string _formatNumber = _myGlobal._getFormatNumber("m02");

        public _report_lao_balance_sheet()
        {
            // Copies the report title into the base class, where _getHeaderObject reads it as
            // this._reportName for the title line.
            _reportName = reportName;

            this._view1._paper._bottomLineAllPage = false;
            // Prints landscape so the nine account columns have room across the page.
            this._view1._pageSetupDialog.PageSettings.Landscape = true;
        }
     
        /// <summary>
        /// Opens the date-range dialog. Only an OK result starts a build, so cancelling leaves the
        /// current report as it is.
        /// </summary>
        protected override void _showConditon()
        {
            if (_condition == null)
            {
                _condition = new report_lao_balance_sheet_condition(reportName);
            }
            _condition.ShowDialog(_myGlobal._mainForm);

            if (_condition.DialogResult == System.Windows.Forms.DialogResult.OK)
            {             
                DateTime _to_date = _condition._screen._getDataDate(_g.d.resource_report._to_date);
                // The header shows only the year of the end date, so a range that crosses two
                // years is labelled with the later year. It must be set before _buildReport
                // because the header cell is built from _conditionText.
                this._conditionText = _to_date.Year.ToString();

              
                this._view1._buildReport(_reportType.viewReport);
            }
        }

        protected override Boolean _getHeaderObject()
        {

            // One full-width column holds eight stacked header rows, indexed 0 to 7 by the fourth
            // _addCell argument.
            _objectListType objectH = this._view1._addObject(this._view1._objectList, _objectType.header, true, 0, true, _columnBorder.None);
            
            int columnheadert = this._view1._addColumn(objectH, 100f);
            // The first two rows are the fixed national heading lines, centred above the company
            // details.
            this._view1._addCell(objectH, columnheadert, true, 0f, -1f, _cellType.data, _myGlobal._resource("สาธารณรัฐ ประชาธิปไตย ประชาชนลาว"), _cellAlign.Center, this._view1._fontHeader1);
            this._view1._addCell(objectH, columnheadert, true, 1f, -1f, _cellType.data, _myGlobal._resource("สันติภาพ เอกราช ประชาธิปไตย เอกภาพ วัฒนธรรม"), _cellAlign.Center, this._view1._fontHeader1);
            // Rows 2 to 5 are company name, tax id, address and phone, each a resource label
            // joined with the value from _myGlobal.
            this._view1._addCell(objectH, columnheadert, true, 2f, -1f, _cellType.data, _myGlobal._resource("บริษัท") + ": " + _myGlobal._ltdName, _cellAlign.Left, this._view1._fontHeader1);
            this._view1._addCell(objectH, columnheadert, true, 3f, -1f, _cellType.data, _myGlobal._resource("เลขประจำตัวรัฐิสาหกิจ(เลขผู้เสียภาษี)") + ": " + _myGlobal._ltdTax, _cellAlign.Left, this._view1._fontHeader1);
            this._view1._addCell(objectH, columnheadert, true, 4f, -1f, _cellType.data, _myGlobal._resource("ที่อยู่") + ": " + _myGlobal._ltdAddress, _cellAlign.Left, this._view1._fontHeader1);
            this._view1._addCell(objectH, columnheadert, true, 5f, -1f, _cellType.data, _myGlobal._resource("โทรศัพท์") + ": " + _myGlobal._ltdTel, _cellAlign.Left, this._view1._fontHeader1);
            this._view1._addCell(objectH, columnheadert, true, 6f, -1f, _cellType.data, _myGlobal._resource(this._reportName), _cellAlign.Center, this._view1._fontHeader1);
            // The year text and the currency line below both use row 7. One is centred and one
            // right-aligned, so they share a single line.
            this._view1._addCell(objectH, columnheadert, true, 7f, -1f, _cellType.data, _myGlobal._resource("ประจำปี") + " " + this._conditionText, _cellAlign.Center, this._view1._fontHeader1);
            this._view1._addCell(objectH, columnheadert, true, 7f, -1f, _cellType.data, _myGlobal._resource("สกุลเงิน") + ": " + _g.g._companyProfile._home_currency_name, _cellAlign.Right, this._view1._fontHeader1);
            return true;
        }

        protected override Boolean _getPageFooterObject()
        {
            // Footer split 90/10: an empty cell keeps the page counter pushed to the right edge.
            _objectListType footer = this._view1._addObject(this._view1._objectList, _objectType.pageFooter, true, 0, true, _columnBorder.None);
            int column1 = this._view1._addColumn(footer, 90f);
            int column2 = this._view1._addColumn(footer, 10f);
            this._view1._addCell(footer, column1, true, 0f, -1f, _cellType.data, "", _cellAlign.Center, this._view1._fontHeader1);
            // The _pageNumber and _pageTotal placeholders are filled in by the viewer for each
            // page, giving text such as 3/12.
            this._view1._addCell(footer, column2, true, 0f, -1f, _cellType.data, _myGlobal._resource("หน้า") + " " + SMLReport._report._reportValueDefault._pageNumber + "/" + SMLReport._report._reportValueDefault._pageTotal, _cellAlign.Left, this._view1._fontHeader1);
            return true;
        }

        protected override void _loadDataByThread()
        {
            // Reads the range from the condition screen, so _showConditon must already have
            // created and confirmed _condition.
            DateTime _from_date = _condition._screen._getDataDate(_g.d.resource_report._from_date);
            DateTime _to_date = _condition._screen._getDataDate(_g.d.resource_report._to_date);

            try
            {
                // get value condition                
                TrialBalanceDataProcess _process = new TrialBalanceDataProcess();
                // Rebuilding each date from Year, Month and Day drops any time of day, so the
                // process gets whole-day bounds.
                _process.StartDate = new DateTime(_from_date.Year, _from_date.Month, _from_date.Day);
                _process.EndDate = new DateTime(_to_date.Year, _to_date.Month, _to_date.Day);
                // Replaces the whole row list. If this call throws, the catch below runs and the
                // earlier list is kept.
                _tableTrialBalance = _process.GetTrialBalanceDataLists();


            }
            catch (Exception ex)
            {
                // A failure is shown to the user, and the flag tells the viewer the load did not
                // succeed, so the report is not built from partial data.
                MessageBox.Show(ex.Message);
                this._view1._loadDataByThreadSuccess = false;
                return;
            }
            this._view1._loadDataByThreadSuccess = true;
        }

        protected override Boolean _getDetailObject()
        {
            // Two-level column heading. Beside the number, code and name columns, three 20%
            // columns span brought-forward, movement and carried-forward. Widths 5+5+30+20+20+20
            // make 100.
            this.objectRowHeader = this._view1._addObject(this._view1._objectList, _objectType.data, true, 0, true, global::SMLReport._report._columnBorder.Top);
            _myGlobal._resource("หนี้");
            this._view1._addColumn(this.objectRowHeader, 5f, true, global::SMLReport._report._columnBorder.LeftRightTop, global::SMLReport._report._columnBorder.LeftRightTop, "", _myGlobal._resource("เลขนับ"), "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowHeader, 5f, true, global::SMLReport._report._columnBorder.RightTop, global::SMLReport._report._columnBorder.RightTop, "", _myGlobal._resource("เลข"), "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowHeader, 30f, true, global::SMLReport._report._columnBorder.RightTop, global::SMLReport._report._columnBorder.RightTop, "", _myGlobal._resource("ชื่อบัญชี"), "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowHeader, 20f, true, global::SMLReport._report._columnBorder.Right, global::SMLReport._report._columnBorder.Right, "", _myGlobal._resource("ยอดยกมา"), "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowHeader, 20f, true, global::SMLReport._report._columnBorder.Right, global::SMLReport._report._columnBorder.Right, "", _myGlobal._resource("รายการเคลื่อนไหว"), "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowHeader, 20f, true, global::SMLReport._report._columnBorder.Right, global::SMLReport._report._columnBorder.Right, "", _myGlobal._resource("ยอดยกไป"), "", global::SMLReport._report._cellAlign.Center);
            

            // Detail template: 5+5+30 plus six 10% columns also makes 100. Each 20% heading above
            // therefore sits over one debit/credit pair. The order here must match
            // DataColumnPosition Column1 to Column9 used by the print methods.
            this.objectRowDetail = this._view1._addObject(this._view1._objectList, _objectType.data, true, 0, true, global::SMLReport._report._columnBorder.None);
            this._view1._addColumn(this.objectRowDetail, 5f, true, global::SMLReport._report._columnBorder.Left, global::SMLReport._report._columnBorder.Left, "", _myGlobal._resource("ลำดับ"), "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowDetail, 5f, true, global::SMLReport._report._columnBorder.Right, global::SMLReport._report._columnBorder.Right, "", _myGlobal._resource("บัญชี"), "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowDetail, 30f, true, global::SMLReport._report._columnBorder.Right, global::SMLReport._report._columnBorder.Right, "", " ", "", global::SMLReport._report._cellAlign.Left);
            this._view1._addColumn(this.objectRowDetail, 10f, true, global::SMLReport._report._columnBorder.Right, global::SMLReport._report._columnBorder.Right, "", _myGlobal._resource("หนี้"), "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowDetail, 10f, true, global::SMLReport._report._columnBorder.Right, global::SMLReport._report._columnBorder.Right, "", _myGlobal._resource("มี"), "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowDetail, 10f, true, global::SMLReport._report._columnBorder.Right, global::SMLReport._report._columnBorder.Right, "", _myGlobal._resource("หนี้"), "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowDetail, 10f, true, global::SMLReport._report._columnBorder.Right, global::SMLReport._report._columnBorder.Right, "", _myGlobal._resource("มี"), "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowDetail, 10f, true, global::SMLReport._report._columnBorder.Right, global::SMLReport._report._columnBorder.Right, "", _myGlobal._resource("หนี้"), "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowDetail, 10f, true, global::SMLReport._report._columnBorder.Right, global::SMLReport._report._columnBorder.Right, "", _myGlobal._resource("มี"), "", global::SMLReport._report._cellAlign.Center);


            // Four-column template, 10+30+30+30. Its widths match the signature block that
            // _getDataObject adds after the totals.
            this.objectRowLast = this._view1._addObject(this._view1._objectList, global::SMLReport._report._objectType.data, true, 0, true, global::SMLReport._report._columnBorder.None, false);
            this._view1._addColumn(this.objectRowLast, 10f, true, global::SMLReport._report._columnBorder.None, global::SMLReport._report._columnBorder.None, "", "", "", global::SMLReport._report._cellAlign.Center);
            this._view1._addColumn(this.objectRowLast, 30f, true, global::SMLReport._report._columnBorder.None, global::SMLReport._report._columnBorder.None, "", "", "", global::SMLReport._report._cellAlign.Left);
            this._view1._addColumn(this.objectRowLast, 30f, true, global::SMLReport._report._columnBorder.None, global::SMLReport._report._columnBorder.None, "", "", "", global::SMLReport._report._cellAlign.Left);
            this._view1._addColumn(this.objectRowLast, 30f, true, global::SMLReport._report._columnBorder.None, global::SMLReport._report._columnBorder.None, "", "", "", global::SMLReport._report._cellAlign.Left);

            return true;
        }

        protected override void _getDataObject()
        {
            // Running total. Each printed account row is added to it, so the total row always
            // matches the rows shown.
            reportSummary _reportSummary = new reportSummary();
        

            // With a null or empty list no account rows are printed, but the total row and the
            // signature block below are still emitted.
            if (_tableTrialBalance != null && _tableTrialBalance.Count > 0)
            {   
                // Row numbers start at 1 and follow list order: the first account prints 1 and the
                // fifth prints 5.
                int no = 0;
                foreach (TrialBalanceData d in _tableTrialBalance)
                {
                    no++;
                    PrintReportDetailRow(no, d);
                    _reportSummary.Add(d);

                }
            }

            _sum = _reportSummary;
            // The total row comes after all account rows because it is added to _objectDataList
            // after them.
            PrintReportSummaryRow(_reportSummary);

            // Signature block. Row 0 has the place and today's date over the third column. Row 1
            // has three role titles under the three 30% columns, with a 10% blank column on the
            // left.
            _objectListType detail = this._view1._addObject(this._view1._objectDataList, _objectType.data, true, 0, true, _columnBorder.None);
            int columndetail = this._view1._addColumn(detail, 10f);
            int column1 = this._view1._addColumn(detail, 30f);
            int column2 = this._view1._addColumn(detail, 30f);
            int column3 = this._view1._addColumn(detail, 30f);
            this._view1._addCell(detail, column1, true, 0f, -1f, _cellType.data, " ", _cellAlign.Center, this._view1._fontHeader1);
            this._view1._addCell(detail, column2, true, 0f, -1f, _cellType.data, " ", _cellAlign.Center, this._view1._fontHeader1);
            // The date is taken from DateTime.Now when the report is built, not from the selected
            // range, and is written as dd/MM/yyyy.
            this._view1._addCell(detail, column3, true, 0f, -1f, _cellType.data, _myGlobal._resource("นะคอนหลวงเวียงจัน") + " " + _myGlobal._convertDateToString(DateTime.Now, true, false, "dd/MM/yyyy"), _cellAlign.Center, this._view1._fontHeader1);
            this._view1._addCell(detail, column1, true, 1f, -1f, _cellType.data, _myGlobal._resource("ผู้อำนวยการบริษัท"), _cellAlign.Center, this._view1._fontHeader1);
            this._view1._addCell(detail, column2, true, 1f, -1f, _cellType.data, _myGlobal._resource("หัวหน้าบัญชี"), _cellAlign.Center, this._view1._fontHeader1);
            this._view1._addCell(detail, column3, true, 1f, -1f, _cellType.data, _myGlobal._resource("ผู้จัดทำบัญชี"), _cellAlign.Center, this._view1._fontHeader1);

           
        }
      
        /// <summary>
        /// Adds one account row. The cells follow objectRowDetail: sequence number, account code,
        /// account name, then opening, period and closing amounts, each as a debit/credit pair.
        /// </summary>
        protected void PrintReportDetailRow(int no, TrialBalanceData d)
        {
            Font _font = _view1._fontStandard;

            _objectListType detail = this._view1._addObject(this._view1._objectDataList, _objectType.data, true, 0, true, _columnBorder.None);
            // Prepares empty cells for every template column before the values are filled in by
            // position.
            _view1._createEmtryColumn(this.objectRowDetail, detail);
            // The sequence number is the only cell typed as data; code, name and amounts are added
            // as text, already formatted.
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column1, no.ToString(), _font, _cellAlign.Right, 0f, _columnBorder.Left, _cellType.data);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column2, d.AccountCode, _font, _cellAlign.Left, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column3, d.AccountName, _font, _cellAlign.Left, 0f, _columnBorder.Right, _cellType.text);
            // Balance* fields go under brought-forward, Period* under movement and Next* under
            // carried-forward, matching the header at 119-121.
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column4, this.formatNumberLao(d.BalanceDebit, _formatNumber), _font, _cellAlign.Right, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column5, this.formatNumberLao(d.BalanceCredit, _formatNumber), _font, _cellAlign.Right, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column6, this.formatNumberLao(d.PeriodDebit, _formatNumber), _font, _cellAlign.Right, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column7, this.formatNumberLao(d.PeriodCredit, _formatNumber), _font, _cellAlign.Right, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column8, this.formatNumberLao(d.NextDebit, _formatNumber), _font, _cellAlign.Right, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column9, this.formatNumberLao(d.NextCredit, _formatNumber), _font, _cellAlign.Right, 0f, _columnBorder.Right, _cellType.text);

        }
        /// <summary>
        /// Same layout as PrintReportDetailRow, but the number and code cells are blank and the
        /// name column holds the centred total label, so the totals line up under each amount
        /// column.
        /// </summary>
        protected void PrintReportSummaryRow(reportSummary d)
        {
            Font _font = _view1._fontStandard;
            _objectListType detail = this._view1._addObject(this._view1._objectDataList, _objectType.data, true, 0, true, _columnBorder.None);
            _view1._createEmtryColumn(this.objectRowDetail, detail);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column1,  " " , _font, _cellAlign.Right, 0f, _columnBorder.Left, _cellType.data);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column2,  " ", _font, _cellAlign.Left, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column3, _myGlobal._resource("ยอดรวม"), _font, _cellAlign.Center, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column4, this.formatNumberLao(d.BalanceDebit, _formatNumber), _font, _cellAlign.Right, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column5, this.formatNumberLao(d.BalanceCredit, _formatNumber), _font, _cellAlign.Right, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column6, this.formatNumberLao(d.PeriodDebit, _formatNumber), _font, _cellAlign.Right, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column7, this.formatNumberLao(d.PeriodCredit, _formatNumber), _font, _cellAlign.Right, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column8, this.formatNumberLao(d.NextDebit, _formatNumber), _font, _cellAlign.Right, 0f, _columnBorder.Right, _cellType.text);
            _view1._addDataColumn(this.objectRowDetail, detail, (int)DataColumnPosition.Column9, this.formatNumberLao(d.NextCredit, _formatNumber), _font, _cellAlign.Right, 0f, _columnBorder.Right, _cellType.text);
        
        }
        /// <summary>
        /// Formats with the standard N specifier under the es-ES culture, which uses '.' for
        /// thousands and ',' for decimals with two decimal places. For example, 1234567.5 becomes
        /// 1.234.567,50.
        /// </summary>
        protected string formatNumberLao(decimal number, string format)
        {
            CultureInfo culture = new CultureInfo("es-ES"); // ตัวแปลงภาษาลาว
            return number.ToString("N", culture);
        }

        /// <summary>
        /// Accumulator that reuses TrialBalanceData, so the total can go through the same fields
        /// and formatting as an account row.
        /// </summary>
        public class reportSummary : TrialBalanceData
        {
            /// <summary>
            /// Adds all nine amount fields of the other row. The three *Amount fields are summed
            /// too, although the report does not print them.
            /// </summary>
            public void Add(TrialBalanceData other)
            {
                BalanceDebit += other.BalanceDebit;
                BalanceCredit += other.BalanceCredit;
                BalanceAmount += other.BalanceAmount;
                PeriodDebit += other.PeriodDebit;
                PeriodCredit += other.PeriodCredit;
                PeriodAmount += other.PeriodAmount;
                NextDebit += other.NextDebit;
                NextCredit += other.NextCredit;
                NextAmount += other.NextAmount;

            }
        }
    }

    /// <summary>
    /// Date-range dialog. Its two date boxes are read by key in _showConditon and
    /// _loadDataByThread.
    /// </summary>
    public class report_lao_balance_sheet_condition : _conditionForm
    {
        public report_lao_balance_sheet_condition(string reportName)
        {
            _label.Text = reportName;
            this.Text = reportName;

            // Two controls per row, so the from and to dates sit side by side.
            _screen._maxColumn = 2; // กำหนดว่าให้มีคอลัมภายใน 1 แถว กี่คอลัมภ์
            int _row = 0;

            _screen._getResource = false;
            // From date goes in row 0, column 0.
            _screen._addDateBox(_row, 0, 1, 1, _g.d.resource_report._from_date, 1, true, true, true, "จากวันที่");
            // Defaults to the first day of the current month.
            DateTime _from_date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            _screen._setDataDate(_g.d.resource_report._from_date, _from_date);

            // The post-increment places To in row 0 as well (column 1), and only then moves _row
            // to 1.
            _screen._addDateBox(_row++, 1, 1, 1, _g.d.resource_report._to_date, 1, true, true, true, "ถึงวันที่");
            // Last day of the current month: the first of the month plus one month minus one day.
            // In April this is 1 May minus a day, which is 30 April.
            DateTime _to_date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
            _screen._setDataDate(_g.d.resource_report._to_date, _to_date);
        }

    }
}
