/*
 * Sets up a report condition form titled with the given report name, asking only for the
 * accounting year.
 */
using MyLib;
using System.Windows.Forms;
using SMLReport._report;
using System.Data.SqlClient;

namespace VELRETEC.LostAndProfit
{
    public class _lostProfitDimensionConditionForm : _conditionForm
    {
        public _lostProfitDimensionConditionForm(string reportName)
        {
            _label.Text = reportName;
            this.Text = reportName;

            _screen._maxColumn = 2;
            int _screenRow = 0;

            // Resource lookup is off, so the label text is passed directly as the last argument.
            _screen._getResource = false;
            _screen._table_name = _g.d.gl_resource._table;
            _screen._addTextBox(_screenRow++, 0, 1, 1, _g.d.gl_resource._account_year, 2, 0, 1, true, false, true, false, true, "ปีบัญชี");
            
        }       
    }

    public class _report_lost_and_profit_compare_dimension
    {
    }
}
