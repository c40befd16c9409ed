/*
 * Shows the general-ledger chart of accounts in a grid backed by the in-memory collection charts.
 * The collection is filled from the database by LoadAccountList, extended by AddChartDatas, or
 * rebuilt from the grid's rows after an import, and the grid is reloaded from it each time. The
 * Process button shows either the whole collection or a range-filtered list built from it, and
 * charts itself is never narrowed. The HidePeriod setting hides or shows all twelve period amount
 * columns together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using MyLib;

namespace VELRETEC.StatementDesign
{
    public partial class ChartOfAccountList : UserControl
    {
        /// <summary>
        /// Holds the full, unfiltered account list that every grid reload reads from.
        /// </summary>
        private ChartOfAccountColletion charts = new ChartOfAccountColletion();
        private bool hidePeriodColumn;

        public ChartOfAccountList()
        {
            this.InitializeComponent();
            // Keeps charts in step with rows imported straight into the grid.
            this._gridChartOfAccount._afterImportDataWork += _gridChartOfAccount__afterImportDataWork;
        }

        public ChartOfAccountColletion AccountDatas
        {
            get
            {
                return charts;
            }
        }

        public void ClearChartData()
        {
            charts.Clear();
        }

        /// <summary>
        /// Appends to what charts already holds, so call ClearChartData first to replace the list.
        /// The grid is then reloaded from the whole collection, not just the new items.
        /// </summary>
        public void AddChartDatas(ChartOfAccountData[] datas)
        {
            charts.AddRange(datas);

            _gridChartOfAccount._loadFromObjectCollection(charts);
        }

        /// <summary>
        /// Replaces charts with one entry per grid row, so the imported rows discard anything
        /// loaded earlier. Each cell is read as text, and each of the twelve period amounts is
        /// parsed with _decimalPhase.
        /// </summary>
        void _gridChartOfAccount__afterImportDataWork(object sender)
        {
            charts.Clear();

            for (int index = 0; index < _gridChartOfAccount._rowData.Count; index++)
            {
                string accountCode = _gridChartOfAccount._cellGet(index, _g.d.gl_resource._account_code).ToString();
                string accountName = _gridChartOfAccount._cellGet(index, _g.d.gl_resource._account_name).ToString();
                decimal period_1 = _myGlobal._decimalPhase(_gridChartOfAccount._cellGet(index, _g.d.gl_resource._period_1).ToString());
                decimal period_2 = _myGlobal._decimalPhase(_gridChartOfAccount._cellGet(index, _g.d.gl_resource._period_2).ToString());
                decimal period_3 = _myGlobal._decimalPhase(_gridChartOfAccount._cellGet(index, _g.d.gl_resource._period_3).ToString());
                decimal period_4 = _myGlobal._decimalPhase(_gridChartOfAccount._cellGet(index, _g.d.gl_resource._period_4).ToString());
                decimal period_5 = _myGlobal._decimalPhase(_gridChartOfAccount._cellGet(index, _g.d.gl_resource._period_5).ToString());
                decimal period_6 = _myGlobal._decimalPhase(_gridChartOfAccount._cellGet(index, _g.d.gl_resource._period_6).ToString());
                decimal period_7 = _myGlobal._decimalPhase(_gridChartOfAccount._cellGet(index, _g.d.gl_resource._period_7).ToString());
                decimal period_8 = _myGlobal._decimalPhase(_gridChartOfAccount._cellGet(index, _g.d.gl_resource._period_8).ToString());
                decimal period_9 = _myGlobal._decimalPhase(_gridChartOfAccount._cellGet(index, _g.d.gl_resource._period_9).ToString());
                decimal period_10 = _myGlobal._decimalPhase(_gridChartOfAccount._cellGet(index, _g.d.gl_resource._period_10).ToString());
                decimal period_11 = _myGlobal._decimalPhase(_gridChartOfAccount._cellGet(index, _g.d.gl_resource._period_11).ToString());
                decimal period_12 = _myGlobal._decimalPhase(_gridChartOfAccount._cellGet(index, _g.d.gl_resource._period_12).ToString());

                charts.Add(new ChartOfAccountData() { accountcode = accountCode, accountName = accountName, amount_p_1 = period_1, amount_p_2 = period_2, amount_p_3 = period_3, amount_p_4 = period_4, amount_p_5 = period_5, amount_p_6 = period_6, amount_p_7 = period_7, amount_p_8 = period_8, amount_p_9 = period_9, amount_p_10 = period_10, amount_p_11 = period_11, amount_p_12 = period_12 });
            }
        }

        public void LoadAccountList()
        {
            // Skips the database query while the control is shown in the designer.
            if (_myGlobal._isDesignMode == false)
            {
                _myFrameWork _myFrameWork = new _myFrameWork();
                // Only the code and first name columns are selected, aliased to the property names
                // that ChartOfAccountData uses.
                string queryString = "select code as accountcode, name_1 as accountName from gl_chart_of_account order by code";
                DataSet myDataSet = _myFrameWork._queryShort(queryString);

                if (myDataSet.Tables.Count > 0)
                {
                    charts.LoadDataTable(myDataSet.Tables[0]);

                    _gridChartOfAccount._loadFromObjectCollection(charts);
                }
            }
        }

        private void _processButton_Click(object sender, EventArgs e)
        {
            // The grid is cleared first, so non-blank text without a colon leaves it empty.
            _gridChartOfAccount._clear();

            string queryText = (this._functionSearchTextbox.Text);

            // Blank or whitespace-only text restores the full list.
            if (queryText.Trim().Length == 0)
            {
                _gridChartOfAccount._loadFromObjectCollection(charts);
                return;
            }

            // Text containing a colon is passed to _filterRange, and the list it returns is shown.
            // charts keeps all its rows, so clearing the box brings them all back.
            if (queryText.IndexOf(":") != -1)
            {
                List<ChartOfAccountData> filterData = charts._filterRange(queryText);

                _gridChartOfAccount._loadFromObjectCollection(filterData);
            }
        }

        public bool HidePeriod
        {
            get
            {
                return hidePeriodColumn;
            }
            // Each assignment reapplies the column state at once, even when the value is
            // unchanged.
            set
            {
                hidePeriodColumn = value;

                this.HidePeriodColumn();
            }
        }

        /// <summary>
        /// Applies the same hidden flag to all twelve period columns, then recalculates the column
        /// widths and repaints the grid.
        /// </summary>
        private void HidePeriodColumn()
        {
            SetHideColumn(hidePeriodColumn, _g.d.gl_resource._period_1);
            SetHideColumn(hidePeriodColumn, _g.d.gl_resource._period_2);
            SetHideColumn(hidePeriodColumn, _g.d.gl_resource._period_3);
            SetHideColumn(hidePeriodColumn, _g.d.gl_resource._period_4);
            SetHideColumn(hidePeriodColumn, _g.d.gl_resource._period_5);
            SetHideColumn(hidePeriodColumn, _g.d.gl_resource._period_6);
            SetHideColumn(hidePeriodColumn, _g.d.gl_resource._period_7);
            SetHideColumn(hidePeriodColumn, _g.d.gl_resource._period_8);
            SetHideColumn(hidePeriodColumn, _g.d.gl_resource._period_9);
            SetHideColumn(hidePeriodColumn, _g.d.gl_resource._period_10);
            SetHideColumn(hidePeriodColumn, _g.d.gl_resource._period_11);
            SetHideColumn(hidePeriodColumn, _g.d.gl_resource._period_12);

            _gridChartOfAccount._calcPersentWidthToScatter();

            this._gridChartOfAccount.Invalidate();
        }

        /// <summary>
        /// Changes only the title the grid draws for the column found by code. Invalidate triggers
        /// the repaint.
        /// </summary>
        public void setColumnTitle(string code, string name)
        {
            var columnNumber = _gridChartOfAccount._findColumnByName(code);
            this._gridChartOfAccount._columnList[columnNumber]._resourceName = name;
            this._gridChartOfAccount.Invalidate();
        }

        /// <summary>
        /// Hidden columns get a width percent of 0 and visible ones 20. For example, showing all
        /// twelve period columns assigns 20 to each before HidePeriodColumn recalculates the
        /// widths.
        /// </summary>
        private void SetHideColumn(bool isHide, string column)
        {
            int columnWidth = 0;

            if (isHide == false)
                columnWidth = 20;

            int column_number = this._gridChartOfAccount._findColumnByName(column);
            this._gridChartOfAccount._columnList[column_number]._isHide = isHide;
            this._gridChartOfAccount._columnList[column_number]._widthPercent = columnWidth;
        }
    }
}
