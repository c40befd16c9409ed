/*
 * Builds the data for a balance-sheet report by reusing the layout of its
 * _report_lao_balance_sheet base. It changes only the title and the data source: the chosen date
 * range goes to an AssetBalanceDataProcess, and its result list replaces the base's
 * _tableTrialBalance.
 */
using System;
using SMLReport._report;
using MyLib;
using System.Windows.Forms;
using NorreRel;
using VELRETEC._process;
using VELRETEC._report._report_lao_balance_sheet;


namespace VELRETEC._report._report_balancesheet_asset_lao
{
    public class _report_balancesheet_asset_lao : VELRETEC._report._report_lao_balance_sheet._report_lao_balance_sheet
    {
        protected override void _showConditon()
        {
            this._reportName = this.reportName = "งบดุลหลังปรับปรุง";
            base._showConditon();
        }

        protected override void _loadDataByThread()
        {
            DateTime fromDate = this._condition._screen._getDataDate(_g.d.resource_report._from_date);
            DateTime toDate = this._condition._screen._getDataDate(_g.d.resource_report._to_date);

            try
            {
                AssetBalanceDataProcess processBalance = new AssetBalanceDataProcess();
                // Each date is rebuilt from year, month and day only, so any time of day from the
                // date boxes is dropped before it reaches the process.
                processBalance.StartDate = new DateTime(fromDate.Year,fromDate.Month,fromDate.Day);
                processBalance.EndDate = new DateTime(toDate.Year,toDate.Month,toDate.Day);

                this._tableTrialBalance = processBalance.GetTrialBalanceDataLists();

            }
            catch (Exception ex)
            {
                // If the process throws, the error text is shown and the success flag is set
                // false, and _tableTrialBalance keeps whatever it held before.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                this._view1._loadDataByThreadSuccess = false;
                return;
            }
            this._view1._loadDataByThreadSuccess = true;
        }

    }
}
