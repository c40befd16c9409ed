/*
 * Builds the condition dialog for the daily journal report: two date boxes for the start and end
 * of the range, filled in by default with the first and last day of the current month.
 */
using System;
using System.Windows.Forms;
using MyLib;
using SMLReport._report;

namespace VELRETEC._report._report_journal_daily_lao
{
    public class _report_daily_journal_lao_condition : _conditionForm
    {
        public _report_daily_journal_lao_condition(string reportName)
        {
            this._label.Text = reportName;
            this.Text = reportName;
            this._screen._maxColumn = 2;
            int c = 0;
            this._screen._getResource = false;
            this._screen._addDateBox(c, 0, 1, 1, _g.d.resource_report._from_date, 1, true, true, true);
            // c++ hands over 0 before it increments, so both date-box calls receive 0 as their
            // first argument and differ only in the second.
            this._screen._addDateBox(c++, 1, 1, 1, _g.d.resource_report._to_date, 1, true, true, true);
            DateTime startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // Going to the first day of the next month and back one day gives the month's last
            // day, for example day 30 in a 30-day month.
            DateTime endDate = startDate.AddMonths(1).AddDays(-1);
            this._screen._setDataDate(_g.d.resource_report._from_date,startDate);
            this._screen._setDataDate(_g.d.resource_report._to_date,endDate);
        }

    }
    
}
