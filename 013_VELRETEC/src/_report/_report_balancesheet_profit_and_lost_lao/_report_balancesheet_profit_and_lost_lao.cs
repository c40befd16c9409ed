/*
 * Produces an income-and-expense variant of the Lao balance-sheet report. Loading works like the
 * asset report but uses ProfitAndLostBalanceDataProcess. Layout walks _tableTrialBalance, printing
 * one detail row per entry while adding each entry into a reportSummary, and then prints the base
 * summary row. It then replaces the summary's NextCredit with NextCredit minus NextDebit, prints
 * that as a single result row, and ends with a signature footer. The summary is kept in the shared
 * _sum field, which the result row reads back.
 */
using System;
using SMLReport._report;
using MyLib;
using System.Windows.Forms;
using System.Drawing;
using NorreRel;
using VELRETEC._process;
using VELRETEC._report._report_lao_balance_sheet;


namespace VELRETEC._report._report_balancesheet_profit_and_lost_lao
{
    public class _report_balancesheet_profit_and_lost_lao : VELRETEC._report._report_lao_balance_sheet._report_lao_balance_sheet
    {
        /// <summary>
        /// Both title fields are set before delegating, so the base works with this report's title.
        /// </summary>
        protected override void _showConditon()
        {
            this._reportName = this.reportName = "งบรายรับรายจ่าย";
            base._showConditon();
        }

        protected override void _getDataObject()
        {

            reportSummary sum = new reportSummary();

            // With a null or empty list no detail rows print, but the zero summary, the result row
            // and the footer still do.
            if (_tableTrialBalance != null && _tableTrialBalance.Count > 0)
            {
                int no = 0;
                foreach (VELRETEC._process.TrialBalanceData r in _tableTrialBalance)
                {
                    no++;
                    PrintReportDetailRow(no, r);
                    sum.Add(r);
                }
            }
            this._sum = sum;
            this.PrintReportSummaryRow(sum);
            // The order matters: the summary row above prints the accumulated NextCredit, and only
            // after that is it overwritten with NextCredit minus NextDebit for the result row. For
            // example, credit 500 and debit 800 become -300, and _sum keeps that changed value
            // afterwards.
            this._sum.NextCredit = this._sum.NextCredit - this._sum.NextDebit; 
            PrintReportSummaryProfitAndLostRow(this._sum);
            // The footer row uses column widths 10, 30, 30 and 30. The first column is created but
            // never given a cell, which leaves a left margin.
            SMLReport._report._objectListType footerObject = this._view1._addObject(this._view1._objectDataList, _objectType.row, true, 0, true, _columnBorder.none);
            int _column1 = this._view1._addColumn(footerObject, 10f);
            int _column2_main = this._view1._addColumn(footerObject, 30f);
            int _column3_main = this._view1._addColumn(footerObject, 30f);
            int _column4_main = this._view1._addColumn(footerObject, 30f);

            this._view1._addCell(footerObject, _column2_main, true, 0f, -1f, _cellType.text, " ", _cellAlign.center, this._view1._fontHeader1);
            this._view1._addCell(footerObject, _column3_main, true, 0f, -1f, _cellType.text, " ", _cellAlign.center, this._view1._fontHeader1);
            // Row 0 fills only the fourth column: a localized place label followed by today's date
            // as dd/MM/yyyy.
            this._view1._addCell(footerObject, _column4_main, true, 0f, -1f, _cellType.text, _myGlobal._resource("นะคอนหลวงเวียงจัน") + " " + _myGlobal._convertDateToString(DateTime.Now, true, false, "dd/MM/yyyy"), _cellAlign.center, this._view1._fontHeader1);
            // Row 1 puts one role title under each of the three wide columns, forming the
            // signature block.
            this._view1._addCell(footerObject, _column2_main, true, 1f, -1f, _cellType.text, _myGlobal._resource("ผู้อำนวยการบริษัท"), _cellAlign.center, this._view1._fontHeader1);
            this._view1._addCell(footerObject, _column3_main, true, 1f, -1f, _cellType.text, _myGlobal._resource("หัวหน้าบัญชี"), _cellAlign.center, this._view1._fontHeader1);
            this._view1._addCell(footerObject, _column4_main, true, 1f, -1f, _cellType.text, _myGlobal._resource("ผู้จัดทำบัญชี"), _cellAlign.center, this._view1._fontHeader1);

        }

        protected override void _loadDataByThread()
        {
            DateTime fromDate = this._condition._screen._getDataDate(_g.d.resource_report._from_date);
            DateTime toDate = this._condition._screen._getDataDate(_g.d.resource_report._to_date);

            try
            {
                // As in the asset report, the dates are cut to midnight, and a failure is shown in
                // a message box and clears the success flag.
                ProfitAndLostBalanceDataProcess processBalance = new ProfitAndLostBalanceDataProcess();
                processBalance.StartDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day);
                processBalance.EndDate = new DateTime(toDate.Year, toDate.Month, toDate.Day);

                this._tableTrialBalance = processBalance.GetTrialBalanceDataLists();

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                this._view1._loadDataByThreadSuccess = false;
                return;
            }
            this._view1._loadDataByThreadSuccess = true;
        }

        /// <summary>
        /// Prints one row on the objectRowDetail columns: eight cells that are blank or hold a
        /// label, then the result value in the ninth. The value comes from this._sum, which
        /// _getDataObject sets and adjusts before it calls this method.
        /// </summary>
        private void PrintReportSummaryProfitAndLostRow(TrialBalanceData d)
        {
            Font printFont = this._view1._fontStandard;
            
            int behideCell = 0;

            SMLReport._report._objectListType rowObject = this._view1._addObject(this._view1._objectDataList, _objectType.row, true, 0, true, _columnBorder.none);
            // behideCell is the column index into objectRowDetail and goes up after each cell, so
            // the order of these calls decides which column each value lands in.
            this._view1._createEmtryColumn(this.objectRowDetail, rowObject);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, " ", printFont, _cellAlign.right, 0f, _columnBorder.rightEmpty, _cellType.text);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, " ", printFont, _cellAlign.left, 0f, _columnBorder.bottomRight, _cellType.standard);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, _myGlobal._resource("ส่วนผิดเดี่ยวรวมยอด"), printFont, _cellAlign.center, 0f, _columnBorder.bottomRight, _cellType.standard);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, " ", printFont, _cellAlign.right, 0f, _columnBorder.bottomRight, _cellType.text);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, " ", printFont, _cellAlign.right, 0f, _columnBorder.bottomRight, _cellType.text);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, " ", printFont, _cellAlign.right, 0f, _columnBorder.leftRight, _cellType.text);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, " ", printFont, _cellAlign.right, 0f, _columnBorder.bottomRight, _cellType.text);
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, " ", printFont, _cellAlign.right, 0f, _columnBorder.leftRight, _cellType.text);

            // A negative result prints as its absolute value in parentheses, so -300 becomes "("
            // plus the formatted 300 plus ")". Zero and positive values print formatted as they
            // are.
            string printNextCredit = formatNumberLao(this._sum.NextCredit, this._formatNumber);
            if (this._sum.NextCredit < 0)
            {
                printNextCredit = "(" + formatNumberLao(Math.Abs(this._sum.NextCredit), this._formatNumber) + ")";
            }
            this._view1._addDataColumn(this.objectRowDetail, rowObject, behideCell++, printNextCredit, printFont, _cellAlign.right, 0f, _columnBorder.bottomRight, _cellType.text);
        }
    }
}
