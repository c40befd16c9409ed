using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace MyLib
{
    /// <summary>
    /// List of the rows of a table as a screen's view template describes them (_loadViewFormat):
    /// a search box, a grid (_gridData, columns named "table.field") and paging. The rows come
    /// from the template's table, filtered by the template's filter, _extraWhere, _extraWhere2
    /// and the words of the search box.
    /// </summary>
    public class _myDataList : UserControl
    {
        /// <summary>Rows of the current page.</summary>
        public _myGrid _gridData;
        /// <summary>Rows the user ticked in the select column, kept across pages and refreshes.</summary>
        public _myGrid _selectedGrid;
        /// <summary>Words that the rows must contain (each word in one of the searchable columns).</summary>
        public ToolStripTextBox _searchText;
        /// <summary>SQL condition added by the caller (e.g. "erp_doc_format.screen_code='CAB'").</summary>
        public string _extraWhere = "";
        /// <summary>A second SQL condition, kept apart from _extraWhere.</summary>
        public string _extraWhere2 = "";
        /// <summary>
        /// A row whose is_lock_record column holds 1 is opened for viewing only (not for edit).
        /// </summary>
        public bool _lockRecord = false;

        /// <summary>Rows per page.</summary>
        internal const int _rowsPerPage = 200;
        /// <summary>Name of the tick column that _loadViewFormat(.., true) puts first.</summary>
        internal const string _selectColumnName = "select_row";

        DeleteDataEventHandler __deleteData;
        /// <summary>
        /// The delete button was pressed (and confirmed) with rows selected; each item is a
        /// _deleteDataType with the row number and its where clause (see _referFieldAdd).
        /// </summary>
        public event DeleteDataEventHandler _deleteData
        {
            add { __deleteData += value; _buttonDelete.Visible = true; }
            remove { __deleteData -= value; _buttonDelete.Visible = __deleteData != null || __deleteRowData != null; }
        }

        /// <summary>Enter was pressed on a row of the grid.</summary>
        internal event SearchEnterKeyPressEventHandler _enterKeyPress;

        Action<GridRowData[]> __deleteRowData;
        /// <summary>As _deleteData, with the chosen rows themselves (for the manage screens).</summary>
        internal event Action<GridRowData[]> _deleteRowData
        {
            add { __deleteRowData += value; _buttonDelete.Visible = true; }
            remove { __deleteRowData -= value; }
        }

        ToolStrip _toolStrip;
        ToolStrip _searchStrip;
        ToolStripButton _buttonRefresh;
        ToolStripButton _buttonDelete;
        ToolStripButton _buttonPrevious;
        ToolStripButton _buttonNext;
        ToolStripLabel _labelPage;
        _erpViewTable _viewTable = null;
        bool _hasSelectColumn = false;
        List<_myGlobal._referFieldType> _referFields = new List<_myGlobal._referFieldType>();
        int _page = 0;
        bool _hasNextPage = false;

        public _myDataList()
        {
            _gridData = new _myGrid();
            _gridData.Dock = DockStyle.Fill;
            _gridData._isEdit = true;
            _gridData._addRowEnabled = false;
            _gridData._showMenuInsertAndDeleteRow = false;
            _gridData._alterCellUpdate += new AfterCellUpdateEventHandler(_gridData__alterCellUpdate);

            _selectedGrid = new _myGrid();
            _selectedGrid.Dock = DockStyle.Bottom;
            _selectedGrid.Height = 100;
            _selectedGrid.Visible = false;
            _selectedGrid._isEdit = false;
            _selectedGrid._addRowEnabled = false;

            _searchText = new ToolStripTextBox();
            _searchText.AutoSize = false;
            _searchText.Width = 200;
            _searchText.KeyDown += new KeyEventHandler(_searchText_KeyDown);
            _buttonRefresh = new ToolStripButton(_myGlobal._resource("ค้นหา"), null, delegate { _page = 0; _refreshData(); });
            _buttonDelete = new ToolStripButton(_myGlobal._resource("ลบ"), null, delegate { _deleteSelected(); });
            _buttonDelete.Visible = false;
            _buttonPrevious = new ToolStripButton("<", null, delegate { if (_page > 0) { _page--; _refreshData(); } });
            _buttonNext = new ToolStripButton(">", null, delegate { if (_hasNextPage) { _page++; _refreshData(); } });
            _labelPage = new ToolStripLabel("");
            _toolStrip = new ToolStrip();
            _toolStrip.Items.AddRange(new ToolStripItem[] { _buttonRefresh, _buttonDelete, new ToolStripSeparator(), _buttonPrevious, _labelPage, _buttonNext });
            _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _toolStrip.Dock = DockStyle.Top;
            // The search box has a strip of its own: Mono lays a text box out over the buttons
            // beside it.
            _searchStrip = new ToolStrip();
            _searchStrip.Items.Add(_searchText);
            _searchStrip.GripStyle = ToolStripGripStyle.Hidden;
            _searchStrip.Dock = DockStyle.Top;

            // The grid stays a direct child: callers reach this list as ((_myGrid)sender).Parent.
            this.Controls.Add(_gridData);
            this.Controls.Add(_selectedGrid);
            this.Controls.Add(_toolStrip);
            this.Controls.Add(_searchStrip);
            this.Size = new Size(300, 300);
        }

        /// <summary>
        /// Builds the grid columns from the view template of screenCode (a custom one of the
        /// user group first, else the built-in one). selectColumn puts a tick column first
        /// (column 0, 1 when ticked). The rows are read by _refreshData.
        /// </summary>
        public void _loadViewFormat(string screenCode, int userGroup, bool selectColumn)
        {
            _viewTable = new _smlViewTemplate().FindViewTemplate(screenCode, userGroup).ViewTable;
            _gridData._columnList.Clear();
            _gridData._clear();
            if (_viewTable == null)
            {
                Console.Error.WriteLine("_myDataList: no view template " + screenCode);
                return;
            }
            _hasSelectColumn = selectColumn;
            _page = 0;
            _gridData._table_name = _viewTable.table_name ?? "";
            _gridData._width_by_persent = _viewTable.width_by_persent;
            if (selectColumn)
            {
                _gridData._addColumn(_selectColumnName, 11, 0, 5, true, false, false, false, "", "", "", "เลือก");
            }
            _selectedGrid._columnList.Clear();
            _selectedGrid._clear();
            _selectedGrid._table_name = _gridData._table_name;
            _selectedGrid._width_by_persent = _viewTable.width_by_persent;
            foreach (_erpViewColumn _column in _viewTable.detail ?? new List<_erpViewColumn>())
            {
                string _title = (_column.column_resource != null && _column.column_resource.Length > 0) ? _column.column_resource : _column.column_name;
                _gridData._addColumn(_column.column_field_name, _gridType(_column.column_type), 0, _column.column_width, false, false, true, false, _column.column_format ?? "", "", "", _title ?? "");
                _selectedGrid._addColumn(_column.column_field_name, _gridType(_column.column_type), 0, _column.column_width, false, false, true, false, _column.column_format ?? "", "", "", _title ?? "");
            }
            _selectedGrid.Visible = false;
        }

        /// <summary>
        /// Grid kind of a template column type: int, smallint, tinyint 2; currency, float 3;
        /// date 4; image 12 (kept, not shown); anything else text (1).
        /// </summary>
        internal static int _gridType(string columnType)
        {
            switch ((columnType ?? "").ToLowerInvariant())
            {
                case "int":
                case "smallint":
                case "tinyint":
                    return 2;
                case "currency":
                case "float":
                    return 3;
                case "date":
                    return 4;
                case "image":
                    return 12;
            }
            return 1;
        }

        /// <summary>
        /// A field of the rows that _deleteData and the manage screens use to name a row in their
        /// where clause; dataType 1 is text (quoted), any other a number.
        /// </summary>
        public void _referFieldAdd(string field, int dataType)
        {
            _referFields.Add(new _myGlobal._referFieldType() { _fieldName = field, _fieldDataType = dataType });
        }

        internal void _referFieldClear()
        {
            _referFields.Clear();
        }

        /// <summary>
        /// Reads the current page again with the current filters and search words.
        /// </summary>
        public void _refreshData()
        {
            if (_viewTable == null)
            {
                return;
            }
            DataTable _table = _readPage();
            _hasNextPage = _table.Rows.Count > _rowsPerPage;
            if (_hasNextPage)
            {
                _table.Rows.RemoveAt(_table.Rows.Count - 1);
            }
            _gridData._loadFromDataTable(_table);
            _gridData._updateRowIsChangeAll(false);
            if (_hasSelectColumn)
            {
                // Rows ticked before (on another page or before the refresh) stay ticked.
                for (int _row = 0; _row < _gridData._rowData.Count; _row++)
                {
                    if (_findSelected(_row) != -1)
                    {
                        ((ArrayList)_gridData._rowData[_row])[0] = 1;
                    }
                }
                _gridData.Invalidate();
            }
            _buttonPrevious.Enabled = _page > 0;
            _buttonNext.Enabled = _hasNextPage;
            _labelPage.Text = (_page + 1).ToString();
        }

        /// <summary>The query columns of the grid (all but the tick column), in grid order.</summary>
        List<int> _queryColumns()
        {
            List<int> _result = new List<int>();
            for (int _column = 0; _column < _gridData._columnList.Count; _column++)
            {
                if (!(_hasSelectColumn && _column == 0) && _gridData._columnList[_column]._type != 12)
                {
                    _result.Add(_column);
                }
            }
            return _result;
        }

        string _fieldExpression(string columnName)
        {
            return (columnName.IndexOf('.') != -1 || columnName.IndexOf('(') != -1) ? columnName : _viewTable.table_name + "." + columnName;
        }

        /// <summary>
        /// The SELECT of the current page (one row more than a page, to know whether a next page
        /// exists) and its parameter values.
        /// </summary>
        internal string _pageQuery(List<object> values)
        {
            List<int> _columns = _queryColumns();
            StringBuilder _query = new StringBuilder("select ");
            for (int _loop = 0; _loop < _columns.Count; _loop++)
            {
                _query.Append((_loop > 0) ? "," : "").Append(_fieldExpression(_gridData._columnList[_columns[_loop]]._name));
            }
            string _from = (_viewTable.table_list != null && _viewTable.table_list.Trim().Length > 0) ? _viewTable.table_list : _viewTable.table_name;
            _query.Append(" from ").Append(_from);
            List<string> _where = new List<string>();
            foreach (string _condition in new string[] { _viewTable.filter, _extraWhere, _extraWhere2 })
            {
                if (_condition != null && _condition.Trim().Length > 0)
                {
                    _where.Add("(" + _condition + ")");
                }
            }
            List<string> _searchFields = new List<string>();
            foreach (_erpViewColumn _column in _viewTable.detail ?? new List<_erpViewColumn>())
            {
                if (_column.column_no_search == 0 && _gridType(_column.column_type) == 1)
                {
                    _searchFields.Add(_fieldExpression((_column.column_field_search != null && _column.column_field_search.Length > 0) ? _column.column_field_search : _column.column_field_name));
                }
            }
            if (_searchFields.Count > 0)
            {
                foreach (string _word in _searchText.Text.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    List<string> _any = new List<string>();
                    foreach (string _field in _searchFields)
                    {
                        _any.Add("upper(cast(" + _field + " as varchar)) like ?");
                        values.Add("%" + _word.ToUpper() + "%");
                    }
                    _where.Add("(" + string.Join(" or ", _any.ToArray()) + ")");
                }
            }
            if (_where.Count > 0)
            {
                _query.Append(" where ").Append(string.Join(" and ", _where.ToArray()));
            }
            string _sort = (_viewTable.sort != null && _viewTable.sort.Trim().Length > 0) ? _viewTable.sort : ((_columns.Count > 0) ? _fieldExpression(_gridData._columnList[_columns[0]]._name) : "");
            if (_sort.Length > 0)
            {
                _query.Append(" order by ").Append(_sort).Append((_viewTable.sort_mode == 1) ? " desc" : "");
            }
            _query.Append(" limit " + (_rowsPerPage + 1) + " offset " + (_page * _rowsPerPage));
            return _query.ToString();
        }

        DataTable _readPage()
        {
            List<int> _columns = _queryColumns();
            List<object> _values = new List<object>();
            DataSet _data = _queryParameter._query(_myGlobal._databaseName, _pageQuery(_values), _values.ToArray());
            DataTable _table = (_data.Tables.Count > 0) ? _data.Tables[0] : new DataTable();
            // The result columns are in grid order; they take the grid's names ("table.field").
            for (int _loop = 0; _loop < _columns.Count && _loop < _table.Columns.Count; _loop++)
            {
                _table.Columns[_loop].ColumnName = "\u0001" + _loop;
            }
            for (int _loop = 0; _loop < _columns.Count && _loop < _table.Columns.Count; _loop++)
            {
                _table.Columns[_loop].ColumnName = _gridData._columnList[_columns[_loop]]._name;
            }
            return _table;
        }

        /// <summary>A row of the grid as its column names and values.</summary>
        internal GridRowData _rowData(_myGrid grid, int row)
        {
            GridRowData _result = new GridRowData();
            for (int _column = 0; _column < grid._columnList.Count; _column++)
            {
                string _name = grid._columnList[_column]._name;
                if (_name != _selectColumnName && !_result.ContainsKey(_name))
                {
                    _result[_name] = grid._cellGet(row, _column);
                }
            }
            return _result;
        }

        internal GridRowData _rowData(int row)
        {
            return _rowData(_gridData, row);
        }

        /// <summary>
        /// The where clause (" where f1='v1' and f2=2") that names a row by the refer fields;
        /// without refer fields, by the first column.
        /// </summary>
        internal string _whereString(GridRowData rowData)
        {
            List<_myGlobal._referFieldType> _fields = new List<_myGlobal._referFieldType>(_referFields);
            List<int> _columns = _queryColumns();
            if (_fields.Count == 0 && _columns.Count > 0)
            {
                string _first = _gridData._columnList[_columns[0]]._name;
                _fields.Add(new _myGlobal._referFieldType() { _fieldName = _first.Substring(_first.LastIndexOf('.') + 1), _fieldDataType = (_gridData._columnList[_columns[0]]._type == 1) ? 1 : 0 });
            }
            List<string> _conditions = new List<string>();
            foreach (_myGlobal._referFieldType _field in _fields)
            {
                object _value = _findValue(rowData, _field._fieldName);
                string _text = (_value is DateTime) ? _myGlobal._convertDateToQuery((DateTime)_value) : Convert.ToString(_value, System.Globalization.CultureInfo.InvariantCulture);
                if (_field._fieldDataType == 1 || _value is DateTime)
                {
                    _conditions.Add(_field._fieldName + "='" + _myGlobal._convertStrToQuery(_text) + "'");
                }
                else
                {
                    _conditions.Add(_field._fieldName + "=" + _myGlobal._decimalPhase(_text).ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return (_conditions.Count == 0) ? "" : " where " + string.Join(" and ", _conditions.ToArray());
        }

        static object _findValue(GridRowData rowData, string fieldName)
        {
            foreach (KeyValuePair<string, object> _pair in rowData)
            {
                if (_pair.Key.Equals(fieldName, StringComparison.OrdinalIgnoreCase) || _pair.Key.EndsWith("." + fieldName, StringComparison.OrdinalIgnoreCase))
                {
                    return _pair.Value;
                }
            }
            return "";
        }

        /// <summary>True when the row may be opened for edit (see _lockRecord).</summary>
        internal bool _canEditRow(GridRowData rowData)
        {
            if (!_lockRecord)
            {
                return true;
            }
            foreach (KeyValuePair<string, object> _pair in rowData)
            {
                if (_pair.Key.EndsWith("is_lock_record", StringComparison.OrdinalIgnoreCase) && _myGlobal._intPhase(Convert.ToString(_pair.Value)) == 1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The rows chosen for an action: the ticked rows, else the current row (none when the
        /// grid has no current row).
        /// </summary>
        internal List<GridRowData> _selectedRows()
        {
            List<GridRowData> _result = new List<GridRowData>();
            if (_hasSelectColumn)
            {
                for (int _row = 0; _row < _selectedGrid._rowData.Count; _row++)
                {
                    _result.Add(_rowData(_selectedGrid, _row));
                }
            }
            if (_result.Count == 0 && _gridData._selectRow >= 0 && _gridData._selectRow < _gridData._rowData.Count)
            {
                _result.Add(_rowData(_gridData._selectRow));
            }
            return _result;
        }

        /// <summary>Row of _selectedGrid that holds the same values as a grid row, -1 when none.</summary>
        int _findSelected(int row)
        {
            GridRowData _data = _rowData(row);
            for (int _loop = 0; _loop < _selectedGrid._rowData.Count; _loop++)
            {
                GridRowData _selected = _rowData(_selectedGrid, _loop);
                bool _same = true;
                foreach (KeyValuePair<string, object> _pair in _data)
                {
                    // Columns that a caller added to _gridData after _loadViewFormat are not kept.
                    if (_selected.ContainsKey(_pair.Key) && !object.Equals(_pair.Value, _selected[_pair.Key]))
                    {
                        _same = false;
                        break;
                    }
                }
                if (_same)
                {
                    return _loop;
                }
            }
            return -1;
        }

        void _gridData__alterCellUpdate(object sender, int row, int column)
        {
            if (!_hasSelectColumn || column != 0)
            {
                return;
            }
            int _selected = _findSelected(row);
            bool _ticked = _gridData._cellGet(row, 0).ToString().Equals("1");
            if (_ticked && _selected == -1)
            {
                int _newRow = _selectedGrid._addRow();
                for (int _column = 1; _column < _gridData._columnList.Count; _column++)
                {
                    _selectedGrid._cellUpdate(_newRow, _column - 1, _gridData._cellGet(row, _column), false);
                }
            }
            else if (!_ticked && _selected != -1)
            {
                _selectedGrid._rowData.RemoveAt(_selected);
                _selectedGrid.Invalidate();
            }
            _selectedGrid.Visible = _selectedGrid._rowData.Count > 0;
        }

        /// <summary>
        /// Asks (when the program has a main window) and raises _deleteData with the chosen rows.
        /// </summary>
        internal void _deleteSelected()
        {
            List<GridRowData> _rows = _selectedRows();
            if (_rows.Count == 0 || (__deleteData == null && __deleteRowData == null))
            {
                return;
            }
            if (_myGlobal._mainForm != null && MessageBox.Show(_myGlobal._mainForm, _myGlobal._resource("ต้องการลบข้อมูล") + " " + _rows.Count + " " + _myGlobal._resource("รายการ"), _myGlobal._resource("ยืนยัน"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            ArrayList _selectRowOrder = new ArrayList();
            for (int _loop = 0; _loop < _rows.Count; _loop++)
            {
                _selectRowOrder.Add(new _deleteDataType() { row = _loop, whereString = _whereString(_rows[_loop]) });
            }
            if (__deleteData != null)
            {
                __deleteData(_selectRowOrder);
            }
            if (__deleteRowData != null)
            {
                __deleteRowData(_rows.ToArray());
            }
            _selectedGrid._clear();
            _selectedGrid.Visible = false;
        }

        void _searchText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                _page = 0;
                _refreshData();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Down && _gridData._rowData.Count > 0)
            {
                _gridData.Focus();
                _gridData._selectRow = 0;
                e.Handled = true;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter on a row of the (read-only) grid picks the row.
            if (keyData == Keys.Enter && _gridData.ContainsFocus && _gridData._selectRow >= 0 && _gridData._selectRow < _gridData._rowData.Count)
            {
                if (_enterKeyPress != null)
                {
                    _enterKeyPress(_gridData, _gridData._selectRow);
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>True for the tick column of _loadViewFormat(.., true).</summary>
        internal bool _isSelectColumn(int column)
        {
            return _hasSelectColumn && column == 0;
        }

        /// <summary>Text of the index-th listed column of a row (0 the code, 1 the name).</summary>
        internal string _columnText(int row, int index)
        {
            List<int> _columns = _queryColumns();
            if (index < 0 || index >= _columns.Count)
            {
                return "";
            }
            object _value = _gridData._cellGet(row, _columns[index]);
            return (_value is DateTime) ? _myGlobal._convertDateToString((DateTime)_value, false) : Convert.ToString(_value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Puts the cursor in the search box.</summary>
        internal void _focusSearch()
        {
            _searchStrip.Focus();
            _searchText.Focus();
        }
    }
}
