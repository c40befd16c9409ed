/*
 * Shows a read-only grid of accounts with code, name and twelve period amount columns, filled from
 * ChartOfAccountData items. The constructor declares the columns once. _loadFromObjectCollection
 * then clears the grid and writes one row per item, putting each account's plain period amounts
 * into the matching period columns.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MyLib;
using System.Drawing.Imaging;

namespace VELRETEC.StatementDesign
{
    public class DataAccountListGrid : _myGrid
    {
        public DataAccountListGrid()
            : base()
        {
            _table_name = _g.d.gl_resource._table;
            _isEdit = false;
            _width_by_persent = true;
            this._addColumn(_g.d.gl_resource._account_code, 1, 20, 20);
            this._addColumn(_g.d.gl_resource._account_name, 1, 40, 40);
            // Period columns use the .NET custom format "#,###,###.00": 1234.5 shows as 1,234.50,
            // and because # drops leading zeros, a value of 0 shows as .00.
            this._addColumn(_g.d.gl_resource._period_1, 3, 10, 10, false,false,true,false,"#,###,###.00");
            this._addColumn(_g.d.gl_resource._period_2, 3, 10, 10, false, false, true, false, "#,###,###.00");
            this._addColumn(_g.d.gl_resource._period_3, 3, 10, 10, false, false, true, false, "#,###,###.00");
            this._addColumn(_g.d.gl_resource._period_4, 3, 10, 10, false, false, true, false, "#,###,###.00");
            this._addColumn(_g.d.gl_resource._period_5, 3, 10, 10, false, false, true, false, "#,###,###.00");
            this._addColumn(_g.d.gl_resource._period_6, 3, 10, 10, false, false, true, false, "#,###,###.00");
            this._addColumn(_g.d.gl_resource._period_7, 3, 10, 10, false, false, true, false, "#,###,###.00");
            this._addColumn(_g.d.gl_resource._period_8, 3, 10, 10, false, false, true, false, "#,###,###.00");
            this._addColumn(_g.d.gl_resource._period_9, 3, 10, 10, false, false, true, false, "#,###,###.00");
            this._addColumn(_g.d.gl_resource._period_10, 3, 10, 10, false, false, true, false, "#,###,###.00");
            this._addColumn(_g.d.gl_resource._period_11, 3, 10, 10, false, false, true, false, "#,###,###.00");
            this._addColumn(_g.d.gl_resource._period_12, 3, 10, 10, false, false, true, false, "#,###,###.00");
            this._calcPersentWidthToScatter();
        }

        /// <summary>
        /// Only the amount_p_N fields are shown; the balance, adjust and total figures for each
        /// period are not written to the grid.
        /// </summary>
        public void _loadFromObjectCollection(List<ChartOfAccountData> items)
        {
            // Clearing first keeps rows from earlier loads out of the grid.
            this._clear();
            foreach (var data in items)
            {
                int _row = this._addRow();
                this._cellUpdate(_row, _g.d.gl_resource._account_code, data.accountcode, true);
                this._cellUpdate(_row, _g.d.gl_resource._account_name, data.accountName, true);
                this._cellUpdate(_row, _g.d.gl_resource._period_1, data.amount_p_1, true);
                this._cellUpdate(_row, _g.d.gl_resource._period_2, data.amount_p_2, true);
                this._cellUpdate(_row, _g.d.gl_resource._period_3, data.amount_p_3, true);
                this._cellUpdate(_row, _g.d.gl_resource._period_4, data.amount_p_4, true);
                this._cellUpdate(_row, _g.d.gl_resource._period_5, data.amount_p_5, true);
                this._cellUpdate(_row, _g.d.gl_resource._period_6, data.amount_p_6, true);
                this._cellUpdate(_row, _g.d.gl_resource._period_7, data.amount_p_7, true);
                this._cellUpdate(_row, _g.d.gl_resource._period_8, data.amount_p_8, true);
                this._cellUpdate(_row, _g.d.gl_resource._period_9, data.amount_p_9, true);
                this._cellUpdate(_row, _g.d.gl_resource._period_10, data.amount_p_10, true);
                this._cellUpdate(_row, _g.d.gl_resource._period_11, data.amount_p_11, true);
                this._cellUpdate(_row, _g.d.gl_resource._period_12, data.amount_p_12, true);
            }
        }

    }
}
