/*
 * Shows a read-only list of accounts with code and name columns, filled from ChartOfAccountData
 * items, and also offers a helper that turns a DataTable into such items.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using MyLib;
using System.Drawing.Imaging;

namespace VELRETEC.StatementDesign
{
    public class ChartOfAccountGrid : _myGrid
    {
        public ChartOfAccountGrid()
            : base()
        {
            _table_name = _g.d.gl_chart_of_account._table;
            _isEdit = false;
            _width_by_persent = true;
            this._addColumn(_g.d.gl_chart_of_account._code, 1, 10, 10);
            this._addColumn(_g.d.gl_chart_of_account._name_1, 1, 20, 20);
                
            this._calcPersentWidthToScatter();
        }

        public void _loadFromObjectCollection(List<ChartOfAccountData> items)
        {
            // Clears existing rows first, so each call shows only the given items, in list order.
            this._clear();
            foreach (var data in items)
            {
                int _row = this._addRow();
                this._cellUpdate(_row, _g.d.gl_chart_of_account._code, data.accountcode, true);
                this._cellUpdate(_row, _g.d.gl_chart_of_account._name_1, data.accountName, true);
            }
        }
        /// <summary>
        /// Same row-by-row build as ChartOfAccountData.PhaseDataTable, returning a new list.
        /// </summary>
        public static List<ChartOfAccountData> PhaseChartOfAccountDataList(DataTable table)
        {
            List<ChartOfAccountData> _result = new List<ChartOfAccountData>();
            foreach (DataRow dr in table.Rows)
            {
                ChartOfAccountData _oneItem = new ChartOfAccountData();
                _oneItem.LoadFromDataRow(dr);
                _result.Add(_oneItem);
            }
            return _result;
        }
    }
}
