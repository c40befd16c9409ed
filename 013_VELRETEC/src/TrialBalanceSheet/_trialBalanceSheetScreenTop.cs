/*
 * Builds the top input area of the trial balance sheet screen. The constructor adds no controls.
 * They are laid out only when conditionType is set, which stores the type and calls _buildScreen,
 * and only the ปรกติ type adds any controls.
 */
using System.Windows.Forms;
using MyLib;
using VelreTecobal;
using System.Data.SqlClient;

namespace VELRETEC.TrialBalanceSheet
{
    public class _trialBalanceSheetScreentop : _myScreen
    {
        TrialBalanceSheetEnum _screenType = TrialBalanceSheetEnum.ปรกติ;
        public _trialBalanceSheetScreentop()
        {
            

        }
        void _buildScreen()
        {
            if (_screenType == TrialBalanceSheetEnum.ปรกติ)
            {
                _table_name = _g.d.gl_resource._table;

                int _row = 0;
                _maxColumn = 4;
                
                this._addTextBox(_row, 0, 1, _maxColumn, _g.d.gl_resource._period, 1,10, 1,true,false,true);
                this._addDateBox(_row, 1, 1, 0, _g.d.gl_resource._date_begin, 2,true,false);
                // Row 0 holds the period box and the begin and end dates. The post-increment here
                // moves the four checkboxes to row 1, one in each of the _maxColumn columns.
                this._addDateBox(_row++, 2, 1, 0, _g.d.gl_resource._date_end, 2,true,false);
                this._addCheckBox(_row, 0,  _g.d.gl_resource._all_data_check, false, true);
                this._addCheckBox(_row, 1,  _g.d.gl_resource._debit_credit, false, true);
                this._addCheckBox(_row, 2,  _g.d.gl_resource._select_account_adj, false, true,true);
                this._addCheckBox(_row, 3,  _g.d.gl_resource._is_pass, false, true,true);
            }
        }
        public TrialBalanceSheetEnum conditionType
        {
            get
            {
                return _screenType;
            }
            set
            {
                _screenType = value;
                _buildScreen();
            }
        }
    }
}
