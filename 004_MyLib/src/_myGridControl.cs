/*
 * Keeps a table of rows in memory and shows it through a virtual-mode DataGridView that never
 * stores or edits cells itself. _syncGrid rebuilds the view's columns whenever their signature
 * changes and sets the view's row count. CellValueNeeded then formats each visible cell from
 * _rowData on demand. Edits go through a text box or combo box laid over the cell: _beginEdit
 * opens it, and _endEdit converts the text and stores it through _cellUpdate, which marks the row
 * changed, raises _alterCellUpdate and recomputes totals. Rows come in from a DataTable, the
 * clipboard or user actions, and go out as insert statements or JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace MyLib
{
    /// <summary>
    /// Data grid of the screens: columns added with _addColumn, rows kept in _rowData (one ArrayList
    /// per row: a typed value per column followed by a bool "row changed" flag), a DataGridView
    /// showing them, an editor laid over the cell being edited, optional totals and header bands.
    /// </summary>
    public partial class _myGrid : UserControl
    {
        /// <summary>
        /// One entry per column, in display order. Its index is the column number used by every
        /// cell method, and _buildColumns creates exactly one view column per entry in the same
        /// order.
        /// </summary>
        public List<_columnType> _columnList = new List<_columnType>();
        /// <summary>
        /// Rows created before a later _addColumn are shorter than _columnList. _cellGet pads such
        /// reads with the column default, and _cellUpdate widens the row when it writes.
        /// </summary>
        public ArrayList _rowData = new ArrayList();
        /// <summary>
        /// Header bands added by _addColumnTop.
        /// </summary>
        public ArrayList _columnListTop = new ArrayList();
        /// <summary>
        /// Table name, the prefix of the column title resources.
        /// </summary>
        public string _table_name = "";
        /// <summary>
        /// Cell editor; a search column shows its search button.
        /// </summary>
        public _myTextBox _inputTextBox;

        /// <summary>
        /// Raised by _cellUpdate with raiseEvent after the value is stored and before the totals
        /// are recalculated, so the totals computed afterwards include any values a handler stores.
        /// </summary>
        public event AfterCellUpdateEventHandler _alterCellUpdate;
        /// <summary>
        /// Raised from _calcTotal(true) after every column's _total has been refreshed.
        /// </summary>
        public event AfterCalcTotalEventHandler _afterCalcTotal;
        /// <summary>
        /// Raised with the new row's number by _addRow and by rows the user adds; paste and
        /// _loadFromDataTable add rows without it.
        /// </summary>
        public event AfterAddRowEventHandler _afterAddRow;
        public event AfterRemoveRowEventHandler _afterRemoveRow;
        /// <summary>
        /// Receives the new row number, or -1 when there is no current cell. It is raised only when
        /// the row changes, not when the column changes.
        /// </summary>
        public event AfterSelectRowEventHandler _afterSelectRow;
        /// <summary>
        /// Supplies the items for a combo cell, and the cell stores the chosen item's index.
        /// Without a handler the item list is empty.
        /// </summary>
        public event CellComboBoxItemEventHandler _cellComboBoxItem;
        /// <summary>
        /// When set, gives the display text for a combo index, both in the cell and in the editor's
        /// drop-down list.
        /// </summary>
        public event CellComboBoxItemGetDisplay _cellComboBoxGet;
        /// <summary>
        /// Returning false keeps the row out of _createQueryForInsert.
        /// </summary>
        public event QueryForInsertCheckEventHandler _queryForInsertCheck;
        /// <summary>
        /// Raised once after a whole paste has been stored and totalled.
        /// </summary>
        public event AfterImportDataWorkEventHandler _afterImportDataWork;
        /// <summary>
        /// Runs before each data row is painted, but not for the blank new-row line.
        /// </summary>
        public event BeforeDisplayRowEventHandler _beforeDisplayRow;

        /// <summary>
        /// A header band covering columns _from through _to inclusive. _addColumnTop always stores
        /// it with _from &lt;= _to.
        /// </summary>
        class _columnTop
        {
            public string _caption;
            public int _from;
            public int _to;
        }

        /// <summary>
        /// DataGridView that hands Enter to the grid instead of moving down a row.
        /// </summary>
        class _gridView : DataGridView
        {
            /// <summary>
            /// The grid whose _enterKey receives Enter and F2. It is set right after construction,
            /// before any key can reach the view.
            /// </summary>
            public _myGrid _owner;

            public _gridView()
            {
                this.DoubleBuffered = true;
            }

            /// <summary>
            /// Enter and F2 are caught both here and in ProcessDataGridViewKey, so the key opens
            /// the overlay editor on the current cell instead of triggering the view's own
            /// handling.
            /// </summary>
            protected override bool ProcessDialogKey(Keys keyData)
            {
                if (keyData == Keys.Enter || keyData == Keys.F2)
                {
                    _owner._enterKey();
                    return true;
                }
                return base.ProcessDialogKey(keyData);
            }

            protected override bool ProcessDataGridViewKey(KeyEventArgs e)
            {
                if (e.KeyData == Keys.Enter || e.KeyData == Keys.F2)
                {
                    _owner._enterKey();
                    return true;
                }
                return base.ProcessDataGridViewKey(e);
            }
        }

        _gridView _dgv;
        Panel _totalPanel;
        ComboBox _inputComboBox;
        ContextMenuStrip _rowMenu;
        /// <summary>
        /// The cell the overlay editor is open on. An _editRow of -1 means no editor is open, which
        /// is the state that _endEdit and ProcessCmdKey test.
        /// </summary>
        int _editRow = -1;
        int _editColumn = -1;
        /// <summary>
        /// Prevents _syncGrid from running again while it is already changing the view. It also
        /// tells _dgv_CurrentCellChanged to ignore current-cell moves caused by that work.
        /// </summary>
        bool _syncing = false;
        /// <summary>
        /// The _columnsKey signature the current view columns were built from. Setting it to null
        /// forces the next _syncGrid to rebuild the columns.
        /// </summary>
        string _builtColumnsKey = null;
        /// <summary>
        /// The row last reported through _afterSelectRow, kept so that moving between columns of
        /// one row does not raise the event again.
        /// </summary>
        int _lastSelectRow = -1;

        bool __isEdit = true;
        bool __addRow = true;
        bool __totalShow = false;
        bool __widthByPercent = true;
        bool __columnTopActive = false;
        bool __extraWordShow = false;
        bool __showSelectedCellHighlight = false;
        /// <summary>
        /// Colours of the painted header gradient, from top to bottom. The first colour also fills
        /// the totals line.
        /// </summary>
        Color __highlightColor = SystemColors.Highlight;
        Color __columnBackground = Color.FromArgb(250, 251, 252);
        Color __columnBackgroundEnd = Color.FromArgb(214, 217, 227);

        /// <summary>
        /// Whether AllowImportDataToGrid lets Ctrl+V paste tab-separated rows into the grid.
        /// </summary>
        public bool AllowImportDataToGrid = false;
        /// <summary>
        /// Whether the right-click menu offers insert row and delete row on an editable grid.
        /// </summary>
        public bool _showMenuInsertAndDeleteRow = true;

        /// <summary>
        /// Builds the view in virtual and read-only mode. Every cell value is therefore asked for
        /// through CellValueNeeded, and every edit goes through the overlay editors rather than the
        /// view's own editing.
        /// </summary>
        public _myGrid()
        {
            _dgv = new _gridView();
            _dgv._owner = this;
            _dgv.Dock = DockStyle.Fill;
            _dgv.VirtualMode = true;
            _dgv.ReadOnly = true;
            _dgv.AllowUserToAddRows = false;
            _dgv.AllowUserToDeleteRows = false;
            _dgv.AllowUserToResizeRows = false;
            _dgv.AllowUserToOrderColumns = false;
            _dgv.RowHeadersWidth = 24;
            _dgv.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _dgv.MultiSelect = true;
            _dgv.EnableHeadersVisualStyles = false;
            _dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            _dgv.BackgroundColor = SystemColors.Window;
            _dgv.BorderStyle = BorderStyle.None;
            _dgv.CellValueNeeded += new DataGridViewCellValueEventHandler(_dgv_CellValueNeeded);
            _dgv.CellPainting += new DataGridViewCellPaintingEventHandler(_dgv_CellPainting);
            _dgv.RowPrePaint += new DataGridViewRowPrePaintEventHandler(_dgv_RowPrePaint);
            _dgv.CellMouseClick += new DataGridViewCellMouseEventHandler(_dgv_CellMouseClick);
            _dgv.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(_dgv_CellMouseDoubleClick);
            _dgv.CurrentCellChanged += new EventHandler(_dgv_CurrentCellChanged);
            _dgv.KeyDown += new KeyEventHandler(_dgv_KeyDown);
            _dgv.KeyPress += new KeyPressEventHandler(_dgv_KeyPress);
            _dgv.Scroll += new ScrollEventHandler(_dgv_Scroll);
            _dgv.ColumnWidthChanged += new DataGridViewColumnEventHandler(_dgv_ColumnWidthChanged);
            _dgv.Resize += new EventHandler(_dgv_Resize);

            _totalPanel = new Panel();
            _totalPanel.Dock = DockStyle.Bottom;
            _totalPanel.Height = 22;
            _totalPanel.Visible = false;
            _totalPanel.Paint += new PaintEventHandler(_totalPanel_Paint);

            // The overlay editors start hidden and are children of this control, not of the view.
            // That is why _beginEdit offsets the cell rectangle by the view's location. Leaving
            // either editor saves its value.
            _inputTextBox = new _myTextBox();
            _inputTextBox.Visible = false;
            _inputTextBox.IsUpperCase = false;
            _inputTextBox.textBox.KeyDown += new KeyEventHandler(_inputTextBox_KeyDown);
            _inputTextBox.textBox.Leave += new EventHandler(_editor_Leave);
            _inputTextBox._iconClick += new EventHandler(_inputTextBox__iconClick);

            _inputComboBox = new ComboBox();
            _inputComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _inputComboBox.Visible = false;
            _inputComboBox.KeyDown += new KeyEventHandler(_inputComboBox_KeyDown);
            _inputComboBox.SelectionChangeCommitted += new EventHandler(_inputComboBox_SelectionChangeCommitted);
            _inputComboBox.Leave += new EventHandler(_editor_Leave);

            // The two menu items are used by position: item 1, delete row, is disabled on the
            // new-row line by _dgv_CellMouseClick.
            _rowMenu = new ContextMenuStrip();
            _rowMenu.Items.Add(_myGlobal._resource("เพิ่มบรรทัด"), null, new EventHandler(_menuInsertRow_Click));
            _rowMenu.Items.Add(_myGlobal._resource("ลบบรรทัด"), null, new EventHandler(_menuRemoveRow_Click));

            // The editors are added first so they sit in front of the view in z-order. Docking is
            // laid out from the last added control, so the totals panel takes the bottom strip
            // before the view fills the rest.
            this.Controls.Add(_inputTextBox);
            this.Controls.Add(_inputComboBox);
            this.Controls.Add(_dgv);
            this.Controls.Add(_totalPanel);
            this.Size = new Size(400, 200);
        }

        #region settings

        /// <summary>
        /// Turning editing off also removes the blank new-row line, since _newRowLine requires
        /// editing; _syncGrid adjusts the row count at once.
        /// </summary>
        public bool _isEdit
        {
            get { return __isEdit; }
            set { __isEdit = value; _syncGrid(); }
        }

        public bool IsEdit
        {
            get { return _isEdit; }
            set { _isEdit = value; }
        }

        /// <summary>
        /// Whether the user may add rows (an empty line below the rows) and insert or delete rows.
        /// </summary>
        public bool _addRowEnabled
        {
            get { return __addRow; }
            set { __addRow = value; _syncGrid(); }
        }

        public bool AddRow
        {
            get { return _addRowEnabled; }
            set { _addRowEnabled = value; }
        }

        /// <summary>
        /// Shows the totals of the decimal columns in a line under the grid.
        /// </summary>
        public bool _total_show
        {
            get { return __totalShow; }
            // Only the panel's visibility changes here. _calcTotal keeps the totals up to date
            // whether or not the panel shows.
            set { __totalShow = value; _totalPanel.Visible = value; _totalPanel.Invalidate(); }
        }

        public bool ShowTotal
        {
            get { return _total_show; }
            set { _total_show = value; }
        }

        /// <summary>
        /// True: each column's _widthPercent is its share of the grid width. False: it is pixels.
        /// </summary>
        public bool _width_by_persent
        {
            get { return __widthByPercent; }
            // Widths are reapplied at once. In percent mode, _dgv_Resize also reapplies them on
            // every resize.
            set { __widthByPercent = value; _applyColumnWidths(); }
        }

        public bool WidthByPersent
        {
            get { return _width_by_persent; }
            set { _width_by_persent = value; }
        }

        /// <summary>
        /// Shows the header bands of _addColumnTop above the column titles.
        /// </summary>
        public bool _columnTopActive
        {
            get { return __columnTopActive; }
            // The flag is part of _columnsKey, and clearing _builtColumnsKey forces the rebuild in
            // any case. The rebuild makes the header twice the row height when bands exist.
            set { __columnTopActive = value; _builtColumnsKey = null; _syncGrid(); }
        }

        /// <summary>
        /// Shows the extra words of _columnExtraWord after the column titles.
        /// </summary>
        public bool _extraWordShow
        {
            get { return __extraWordShow; }
            set { __extraWordShow = value; _builtColumnsKey = null; _syncGrid(); }
        }

        public Color ColumnBackground
        {
            get { return __columnBackground; }
            set { __columnBackground = value; _dgv.Invalidate(); }
        }

        public Color ColumnBackgroundEnd
        {
            get { return __columnBackgroundEnd; }
            set { __columnBackgroundEnd = value; _dgv.Invalidate(); }
        }

        /// <summary>
        /// Selected cells are painted in highlightColor.
        /// </summary>
        public bool showSelectedCellHighlight
        {
            get { return __showSelectedCellHighlight; }
            set { __showSelectedCellHighlight = value; _applySelectionColor(); }
        }

        public Color highlightColor
        {
            get { return __highlightColor; }
            set { __highlightColor = value; _applySelectionColor(); }
        }

        void _applySelectionColor()
        {
            // With highlighting off the system selection colours are used. With it on, the chosen
            // back colour is paired with the normal text colour.
            _dgv.DefaultCellStyle.SelectionBackColor = (__showSelectedCellHighlight) ? __highlightColor : SystemColors.Highlight;
            _dgv.DefaultCellStyle.SelectionForeColor = (__showSelectedCellHighlight) ? SystemColors.ControlText : SystemColors.HighlightText;
        }

        /// <summary>
        /// Current row, -1 when none. A row equal to _rowData.Count is the empty line for a new row.
        /// </summary>
        public int _selectRow
        {
            get
            {
                // Reads the view's current cell. The value can equal _rowData.Count while the user
                // is on the new-row line.
                return (_dgv.CurrentCell == null) ? -1 : _dgv.CurrentCell.RowIndex;
            }
            set
            {
                // An open editor is saved first, so its value lands in the cell it was opened on
                // before the selection moves.
                _endEdit(true, false);
                // An out-of-range value clears the current cell instead of failing.
                if (value < 0 || value >= _dgv.RowCount)
                {
                    _dgv.CurrentCell = null;
                    return;
                }
                // The current column is kept when there is one; otherwise the first visible column
                // is used. Nothing is selected when every column is hidden.
                int _column = (_dgv.CurrentCell == null) ? _firstVisibleColumn() : _dgv.CurrentCell.ColumnIndex;
                if (_column >= 0)
                {
                    _dgv.CurrentCell = _dgv.Rows[value].Cells[_column];
                }
            }
        }

        public int SelectRow
        {
            get { return _selectRow; }
        }

        public int _selectColumn
        {
            get { return (_dgv.CurrentCell == null) ? -1 : _dgv.CurrentCell.ColumnIndex; }
        }

        /// <summary>
        /// The selected cells, in row then column order.
        /// </summary>
        public List<_myGridCell> selectedCell
        {
            get
            {
                // Cells on the new-row line are skipped. The sort gives row-major order, e.g.
                // cells (1,3), (0,2), (1,0) come out as (0,2), (1,0), (1,3).
                List<_myGridCell> _result = new List<_myGridCell>();
                foreach (DataGridViewCell _cell in _dgv.SelectedCells)
                {
                    if (_cell.RowIndex < _rowData.Count)
                    {
                        _result.Add(new _myGridCell() { _row = _cell.RowIndex, _column = _cell.ColumnIndex });
                    }
                }
                _result.Sort(delegate (_myGridCell a, _myGridCell b) { return (a._row != b._row) ? a._row.CompareTo(b._row) : a._column.CompareTo(b._column); });
                return _result;
            }
        }

        /// <summary>
        /// True while more than one cell is selected (the mouse was dragged over cells).
        /// </summary>
        public bool IsDragMode
        {
            get { return _dgv.SelectedCells.Count > 1; }
        }

        #endregion

        #region columns

        /// <summary>
        /// The shorter overloads fill in the rest: editable, shown, written by
        /// _createQueryForInsert, no search button, no format and no resource name.
        /// </summary>
        public void _addColumn(string name, int type, int maxLength, int width)
        {
            _addColumn(name, type, maxLength, width, true, false, true, false, "", "", "", "");
        }

        public void _addColumn(string name, int type, int maxLength, int width, bool isEdit)
        {
            _addColumn(name, type, maxLength, width, isEdit, false, true, false, "", "", "", "");
        }

        public void _addColumn(string name, int type, int maxLength, int width, bool isEdit, bool isHide)
        {
            _addColumn(name, type, maxLength, width, isEdit, isHide, true, false, "", "", "", "");
        }

        public void _addColumn(string name, int type, int maxLength, int width, bool isEdit, bool isHide, bool isQuery)
        {
            _addColumn(name, type, maxLength, width, isEdit, isHide, isQuery, false, "", "", "", "");
        }

        public void _addColumn(string name, int type, int maxLength, int width, bool isEdit, bool isHide, bool isQuery, bool isSearch)
        {
            _addColumn(name, type, maxLength, width, isEdit, isHide, isQuery, isSearch, "", "", "", "");
        }

        public void _addColumn(string name, int type, int maxLength, int width, bool isEdit, bool isHide, bool isQuery, bool isSearch, string format)
        {
            _addColumn(name, type, maxLength, width, isEdit, isHide, isQuery, isSearch, format, "", "", "");
        }

        /// <summary>
        /// Appends a column. Existing rows are not widened: a caller adding a column to a grid
        /// that has rows inserts the new values itself. The tenth and eleventh texts are taken as
        /// given; the one caller that passes them leaves them empty.
        /// </summary>
        public void _addColumn(string name, int type, int maxLength, int width, bool isEdit, bool isHide, bool isQuery, bool isSearch, string format, string text10, string text11, string resourceName)
        {
            _columnType _column = new _columnType();
            _column._name = name;
            _column._type = type;
            _column._maxLength = maxLength;
            _column._widthPercent = width;
            _column._isEdit = isEdit;
            // An object-holder column always hides. It is also skipped by the insert query, the
            // empty-row test and the JSON, and _canEdit refuses it.
            _column._isHide = isHide || type == 12;
            _column._isQuery = isQuery;
            _column._isSearch = isSearch;
            // Null texts become empty strings, so later Length tests need no null check.
            _column._format = format ?? "";
            // A format code such as "m02" (as _g.g._getFormatNumberStr gives) is the pattern of _myGlobal._getFormatNumber.
            if (System.Text.RegularExpressions.Regex.IsMatch(_column._format, @"^[A-Za-z]\d+$"))
            {
                string _pattern = _myGlobal._getFormatNumber(_column._format);
                // The pattern loses its first three characters and its last one. The column keeps
                // the remainder, which _displayText and the totals line pass back to
                // _myGlobal._getFormatNumber.
                _column._format = _pattern.Substring(3, _pattern.Length - 4);
            }
            _column._resourceName = resourceName ?? "";
            // _columnsKey now differs, so _syncGrid rebuilds the view columns to include this one.
            _columnList.Add(_column);
            _syncGrid();
        }

        /// <summary>
        /// Index of the named column, -1 when there is none.
        /// </summary>
        public int _findColumnByName(string name)
        {
            // Names match ignoring case, and the first match wins when names repeat. The name
            // overloads of _cellGet and _cellUpdate pass a -1 result on, where it counts as out of
            // range.
            for (int _loop = 0; _loop < _columnList.Count; _loop++)
            {
                if (string.Equals(_columnList[_loop]._name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return _loop;
                }
            }
            return -1;
        }

        /// <summary>
        /// Adds a header band over the columns from .. to (column numbers).
        /// </summary>
        public void _addColumnTop(string caption, int from, int to)
        {
            // A reversed range is swapped, e.g. (5, 2) stores 2..5. Bands may overlap, in which
            // case _findColumnTop uses the one added first.
            _columnListTop.Add(new _columnTop() { _caption = caption, _from = Math.Min(from, to), _to = Math.Max(from, to) });
            _builtColumnsKey = null;
            _syncGrid();
        }

        /// <summary>
        /// Text shown after the title of the named column (while _extraWordShow is on).
        /// </summary>
        public void _columnExtraWord(string columnName, string word)
        {
            int _column = _findColumnByName(columnName);
            if (_column != -1)
            {
                _columnList[_column]._extraWord = word;
                _builtColumnsKey = null;
                _syncGrid();
            }
        }

        /// <summary>
        /// Sets the column widths from _widthPercent: shares of the grid width when sizing by
        /// percent, pixels otherwise. Run after the last _addColumn and after changing widths.
        /// </summary>
        public void _calcPersentWidthToScatter()
        {
            // Clearing the key forces a column rebuild even when the signature is unchanged. The
            // widths are then applied for the current size.
            _builtColumnsKey = null;
            _syncGrid();
            _applyColumnWidths();
        }

        public void _recalcColumnWidth(bool refresh)
        {
            _calcPersentWidthToScatter();
            if (refresh)
            {
                _dgv.Invalidate();
                _totalPanel.Invalidate();
            }
        }

        string _resourceText(string key, string name)
        {
            // The table-qualified key is tried first. A null result, or the key itself coming
            // back, counts as not found; then the bare name is looked up, with the name itself as
            // the last fallback.
            string _text = _myGlobal._resource(key);
            if (_text == null || _text.Equals(key))
            {
                _text = _myGlobal._resource(name);
            }
            return _text ?? name;
        }

        string _columnTitle(_columnType column)
        {
            // An explicit resource name is looked up as given, with no fallback. Otherwise the
            // title comes from _resourceText with the table-qualified key.
            string _title = (column._resourceName.Length > 0) ? _myGlobal._resource(column._resourceName) : _resourceText(_table_name + "." + column._name, column._name);
            if (__extraWordShow && column._extraWord.Length > 0)
            {
                _title = _title + " " + column._extraWord;
            }
            return _title;
        }

        _columnTop _findColumnTop(int column)
        {
            // Bands are ignored while _columnTopActive is off, even if some were added.
            if (__columnTopActive)
            {
                foreach (_columnTop _top in _columnListTop)
                {
                    if (column >= _top._from && column <= _top._to)
                    {
                        return _top;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns -1 when the view has no columns or every column is hidden.
        /// </summary>
        int _firstVisibleColumn()
        {
            for (int _loop = 0; _loop < _dgv.Columns.Count; _loop++)
            {
                if (_dgv.Columns[_loop].Visible)
                {
                    return _loop;
                }
            }
            return -1;
        }

        #endregion

        #region rows and cells

        /// <summary>
        /// The value a fresh cell holds for each column type: 0 for the int-backed types 2, 10 (a
        /// combo index, so item 0) and 11 (a checkbox); 0M for decimals; DateTime.MinValue for
        /// dates; null for object holders; "" for all others. _rowIsEmpty compares cells against
        /// these values.
        /// </summary>
        static object _defaultValue(_columnType column)
        {
            switch (column._type)
            {
                case 2:
                case 10:
                case 11:
                    return 0;
                case 3:
                    return 0M;
                case 4:
                    return new DateTime();
                case 12:
                    return null;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Converts a value to the type its column stores: string, int, decimal, DateTime, or the
        /// object itself for an object holder.
        /// </summary>
        static object _convertValue(_columnType column, object value)
        {
            // Null and DBNull both give the column default, so a database null in a decimal column
            // becomes 0.
            if (value == null || value is DBNull)
            {
                return _defaultValue(column);
            }
            switch (column._type)
            {
                case 2:
                case 10:
                case 11:
                    if (value is int)
                    {
                        return value;
                    }
                    // A bool maps to 1 or 0, which matches the "1 means checked" test in
                    // _dgv_CellValueNeeded.
                    if (value is bool)
                    {
                        return ((bool)value) ? 1 : 0;
                    }
                    if (value is string)
                    {
                        return _myGlobal._intPhase((string)value);
                    }
                    // Strings go through _myGlobal._intPhase. Other values use Convert with the
                    // invariant culture, which throws for values outside the int range.
                    return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case 3:
                    if (value is decimal)
                    {
                        return value;
                    }
                    if (value is string)
                    {
                        return _myGlobal._decimalPhase((string)value);
                    }
                    return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                case 4:
                    if (value is DateTime)
                    {
                        return value;
                    }
                    // Date text is trimmed first; empty text gives the empty date, and anything
                    // else goes through _myGlobal._convertDateFromQuery.
                    string _dateText = value.ToString().Trim();
                    return (_dateText.Length == 0) ? new DateTime() : _myGlobal._convertDateFromQuery(_dateText);
                case 12:
                    return value;
                default:
                    // Every other type is stored as its ToString text.
                    return value.ToString();
            }
        }

        /// <summary>
        /// Builds a row in the stored layout: one default per current column, then the changed flag
        /// set to false.
        /// </summary>
        ArrayList _newRow()
        {
            ArrayList _row = new ArrayList();
            foreach (_columnType _column in _columnList)
            {
                _row.Add(_defaultValue(_column));
            }
            _row.Add(false);
            return _row;
        }

        /// <summary>
        /// Appends an empty row, raises _afterAddRow (the statement sheet's add-row button keeps
        /// its contents in step through it) and returns its number.
        /// </summary>
        public int _addRow()
        {
            // ArrayList.Add returns the new index, which becomes the row number passed to
            // _afterAddRow. Unlike _addRowByUser, this neither checks AddRow nor moves the
            // selection.
            int _row = _rowData.Add(_newRow());
            _syncGrid();
            if (_afterAddRow != null)
            {
                _afterAddRow(this, _row);
            }
            return _row;
        }

        /// <summary>
        /// Removes every row.
        /// </summary>
        public void _clear()
        {
            // The editor closes without saving because its row is going away. Totals are zeroed
            // directly, and _afterCalcTotal is not raised.
            _endEdit(false, false);
            _rowData.Clear();
            foreach (_columnType _column in _columnList)
            {
                _column._total = 0M;
            }
            _syncGrid();
            _totalPanel.Invalidate();
        }

        public object _cellGet(int row, string columnName)
        {
            return _cellGet(row, _findColumnByName(columnName));
        }

        /// <summary>
        /// The stored value of a cell; "" for a row or column that does not exist.
        /// </summary>
        public object _cellGet(int row, int column)
        {
            if (row < 0 || row >= _rowData.Count || column < 0 || column >= _columnList.Count)
            {
                return "";
            }
            ArrayList _row = (ArrayList)_rowData[row];
            // The last item of a row is its changed flag.
            if (column >= _row.Count - 1)
            {
                // A row made before this column existed has no slot for it, so the default is
                // returned instead of the flag. For example, a row of three values plus its flag,
                // read at column 3, gives column 3's default.
                return _defaultValue(_columnList[column]);
            }
            return _row[column];
        }

        public void _cellUpdate(int row, string columnName, object value, bool raiseEvent)
        {
            _cellUpdate(row, _findColumnByName(columnName), value, raiseEvent);
        }

        /// <summary>
        /// Stores a value (converted to the column's type) and marks the row changed. With
        /// raiseEvent it then runs _alterCellUpdate and recalculates the totals with
        /// _afterCalcTotal, as after an edit by the user; without it only the totals are updated.
        /// </summary>
        public void _cellUpdate(int row, int column, object value, bool raiseEvent)
        {
            if (row < 0 || row >= _rowData.Count || column < 0 || column >= _columnList.Count)
            {
                return;
            }
            ArrayList _row = (ArrayList)_rowData[row];
            // A short row is widened by inserting defaults just before the flag until the target
            // column has a slot. For example, [a, b, flag] written at column 3 becomes [a, b, d2,
            // d3, flag], and then d3 is overwritten.
            while (_row.Count - 1 <= column)
            {
                _row.Insert(_row.Count - 1, _defaultValue(_columnList[_row.Count - 1]));
            }
            _row[column] = _convertValue(_columnList[column], value);
            // Any write, even of an equal value, sets the changed flag that _createQueryForInsert
            // reads when onlyChangedRow is on.
            _row[_row.Count - 1] = true;
            // The view can lag behind _rowData when rows were added without _syncGrid, so only a
            // cell the view already has is repainted.
            if (row < _dgv.RowCount && column < _dgv.ColumnCount)
            {
                _dgv.InvalidateCell(column, row);
            }
            if (raiseEvent)
            {
                if (_alterCellUpdate != null)
                {
                    _alterCellUpdate(this, row, column);
                }
                _calcTotal(true);
            }
            else if (_columnList[column]._type == 3)
            {
                _calcTotal(false);
            }
        }

        /// <summary>
        /// Sets the changed flag of every row; _createQueryForInsert writes only changed rows.
        /// </summary>
        public void _updateRowIsChangeAll(bool value)
        {
            foreach (ArrayList _row in _rowData)
            {
                // The flag is the last item of each row. For example, false makes every row
                // skipped by onlyChangedRow until a write marks it again.
                _row[_row.Count - 1] = value;
            }
        }

        /// <summary>
        /// First row whose cell in the given column has the given text, -1 when none.
        /// </summary>
        public int _findData(int column, string value)
        {
            // Compares the stored value's ToString with ordinal, case-sensitive equality, so an
            // int cell holding 5 matches "5". A missing slot in a short row compares as its
            // default.
            for (int _row = 0; _row < _rowData.Count; _row++)
            {
                object _value = _cellGet(_row, column);
                if (_value != null && _value.ToString().Equals(value))
                {
                    return _row;
                }
            }
            return -1;
        }

        /// <summary>
        /// Replaces the rows with the rows of a table, matching columns by name (a column named
        /// "table.field" also takes a table column named "field").
        /// </summary>
        public void _loadFromDataTable(DataTable table)
        {
            _endEdit(false, false);
            _rowData.Clear();
            // Maps each grid column to a table column index once, before the rows are read, with
            // -1 where the table has no match.
            int[] _source = new int[_columnList.Count];
            for (int _column = 0; _column < _columnList.Count; _column++)
            {
                string _name = _columnList[_column]._name;
                int _index = table.Columns.IndexOf(_name);
                // A qualified name falls back to the part after its last dot, e.g. "t.code" looks
                // for "code".
                if (_index == -1 && _name.IndexOf('.') != -1)
                {
                    _index = table.Columns.IndexOf(_name.Substring(_name.LastIndexOf('.') + 1));
                }
                _source[_column] = _index;
            }
            foreach (DataRow _dataRow in table.Rows)
            {
                ArrayList _row = _newRow();
                for (int _column = 0; _column < _columnList.Count; _column++)
                {
                    // Unmatched columns keep their defaults, and every loaded row starts with its
                    // changed flag off.
                    if (_source[_column] != -1)
                    {
                        _row[_column] = _convertValue(_columnList[_column], _dataRow[_source[_column]]);
                    }
                }
                _rowData.Add(_row);
            }
            _syncGrid();
            // Totals are recomputed with _afterCalcTotal raised; _alterCellUpdate and _afterAddRow
            // are not raised for loaded rows.
            _calcTotal(true);
        }

        /// <summary>
        /// Sums every decimal column into its _total; raiseEvent runs _afterCalcTotal.
        /// </summary>
        public void _calcTotal(bool raiseEvent)
        {
            for (int _column = 0; _column < _columnList.Count; _column++)
            {
                // Non-decimal columns also get a _total of 0, so their _total never holds an old
                // value.
                decimal _sum = 0M;
                if (_columnList[_column]._type == 3)
                {
                    for (int _row = 0; _row < _rowData.Count; _row++)
                    {
                        object _value = _cellGet(_row, _column);
                        if (_value is decimal)
                        {
                            _sum += (decimal)_value;
                        }
                    }
                }
                _columnList[_column]._total = _sum;
            }
            _totalPanel.Invalidate();
            if (raiseEvent && _afterCalcTotal != null)
            {
                _afterCalcTotal(this);
            }
        }

        #endregion

        #region insert query and json

        /// <summary>
        /// SQL literal of a stored value: quoted text, invariant numbers, quoted date or null.
        /// </summary>
        static string _queryValue(object value)
        {
            if (value == null)
            {
                return "null";
            }
            if (value is DateTime)
            {
                DateTime _date = (DateTime)value;
                // Dates with a year below 1000, including the empty default date, are written as
                // SQL null.
                return (_date.Year < 1000) ? "null" : "'" + _myGlobal._convertDateToQuery(_date) + "'";
            }
            if (value is decimal)
            {
                // Numbers use the invariant culture, so the decimal separator is always "."
                // whatever the user's culture.
                return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            }
            if (value is int)
            {
                return ((int)value).ToString(CultureInfo.InvariantCulture);
            }
            // Any other value is single-quoted with inner quotes doubled, e.g. it's becomes
            // 'it''s'.
            return "'" + value.ToString().Replace("'", "''") + "'";
        }

        /// <summary>
        /// A row counts as empty when every query column holds exactly its default. Object holders
        /// and columns with _isQuery off are ignored, so a row changed only in such columns is
        /// still empty.
        /// </summary>
        bool _rowIsEmpty(int row)
        {
            for (int _column = 0; _column < _columnList.Count; _column++)
            {
                _columnType _type = _columnList[_column];
                if (_type._isQuery && _type._type != 12 && !object.Equals(_cellGet(row, _column), _defaultValue(_type)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Shorthand for no line numbers and only changed rows.
        /// </summary>
        public string _createQueryForInsert(string tableName, string fieldList, string dataList)
        {
            return _createQueryForInsert(tableName, fieldList, dataList, false, true);
        }

        /// <summary>
        /// One batch piece (_myUtil._convertTextToXmlForQuery) per row: "insert into table
        /// (fieldList + the query columns) values (dataList + the cell values)". fieldList and
        /// dataList end with a comma when not empty. Rows vetoed by _queryForInsertCheck and rows
        /// whose query columns are all empty are skipped; with onlyChangedRow, so are rows whose
        /// changed flag is off (see _updateRowIsChangeAll). lineNumber adds a line_number column
        /// counting the written rows from 0.
        /// </summary>
        public string _createQueryForInsert(string tableName, string fieldList, string dataList, bool lineNumber, bool onlyChangedRow)
        {
            StringBuilder _fields = new StringBuilder(fieldList ?? "");
            List<int> _queryColumns = new List<int>();
            for (int _column = 0; _column < _columnList.Count; _column++)
            {
                if (_columnList[_column]._isQuery && _columnList[_column]._type != 12)
                {
                    // Commas go only between grid columns; the first grid column follows fieldList
                    // directly.
                    if (_queryColumns.Count > 0)
                    {
                        _fields.Append(",");
                    }
                    _fields.Append(_columnList[_column]._name);
                    _queryColumns.Add(_column);
                }
            }
            if (lineNumber)
            {
                _fields.Append((_queryColumns.Count > 0) ? ",line_number" : "line_number");
            }
            StringBuilder _result = new StringBuilder();
            // _line counts only the rows actually written, so skipped rows leave no gap. For
            // example, if rows 0, 2 and 5 are written, they get line numbers 0, 1 and 2.
            int _line = 0;
            for (int _row = 0; _row < _rowData.Count; _row++)
            {
                ArrayList _rowValue = (ArrayList)_rowData[_row];
                // The flag is read straight from the row's last slot; anything that is not a true
                // bool counts as unchanged.
                if (onlyChangedRow && !(_rowValue[_rowValue.Count - 1] is bool && (bool)_rowValue[_rowValue.Count - 1]))
                {
                    continue;
                }
                if (_rowIsEmpty(_row))
                {
                    continue;
                }
                // _queryForInsertCheck is asked last, and only for rows that passed the changed
                // and empty checks.
                if (_queryForInsertCheck != null && _queryForInsertCheck(this, _row) == false)
                {
                    continue;
                }
                StringBuilder _values = new StringBuilder(dataList ?? "");
                for (int _loop = 0; _loop < _queryColumns.Count; _loop++)
                {
                    if (_loop > 0)
                    {
                        _values.Append(",");
                    }
                    _values.Append(_queryValue(_cellGet(_row, _queryColumns[_loop])));
                }
                if (lineNumber)
                {
                    _values.Append(((_queryColumns.Count > 0) ? "," : "") + _line.ToString(CultureInfo.InvariantCulture));
                }
                _line++;
                // Each statement is wrapped by _myUtil._convertTextToXmlForQuery and appended with
                // no separator. An empty result means no row qualified.
                _result.Append(_myUtil._convertTextToXmlForQuery("insert into " + tableName + " (" + _fields.ToString() + ") values (" + _values.ToString() + ")"));
            }
            return _result.ToString();
        }

        /// <summary>
        /// The rows as a JSON array of objects keyed by column name (object holders left out),
        /// filed by the caller under name.
        /// </summary>
        public JArray _getJson(string name)
        {
            JArray _result = new JArray();
            for (int _row = 0; _row < _rowData.Count; _row++)
            {
                JObject _item = new JObject();
                for (int _column = 0; _column < _columnList.Count; _column++)
                {
                    if (_columnList[_column]._type == 12)
                    {
                        continue;
                    }
                    object _value = _cellGet(_row, _column);
                    if (_value is DateTime)
                    {
                        DateTime _date = (DateTime)_value;
                        // Empty dates become JSON null; other dates become year-month-day text
                        // with no time part.
                        _item[_columnList[_column]._name] = (_date.Year < 1000) ? null : _date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // Other values go through JToken.FromObject, so ints and decimals stay
                        // JSON numbers and strings stay strings. A null cell gives JSON null.
                        _item[_columnList[_column]._name] = (_value == null) ? null : JToken.FromObject(_value);
                    }
                }
                _result.Add(_item);
            }
            return _result;
        }

        #endregion

        #region display

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            // The _dgv.Invalidate inside _syncGrid targets the child view, not this control, so it
            // does not lead back here.
            base.OnInvalidated(e);
            // Callers change _rowData and _columnList directly and then call Invalidate().
            _syncGrid();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Header and row heights follow the font.
            _builtColumnsKey = null;
            _syncGrid();
        }

        /// <summary>
        /// Whether the view shows one extra blank line past the data, so the user can add a row by
        /// editing it.
        /// </summary>
        bool _newRowLine
        {
            get { return __isEdit && __addRow && _columnList.Count > 0; }
        }

        /// <summary>
        /// The signature of everything that shapes the view columns. Band captions and ranges are
        /// not part of it, which is why _addColumnTop clears _builtColumnsKey itself.
        /// </summary>
        string _columnsKey()
        {
            StringBuilder _key = new StringBuilder();
            _key.Append(__columnTopActive).Append(__extraWordShow).Append(_columnListTop.Count).Append('|');
            foreach (_columnType _column in _columnList)
            {
                _key.Append(_column._name).Append(',').Append(_column._type).Append(',').Append(_column._isHide).Append(',').Append(_column._widthPercent).Append(',').Append(_column._resourceName).Append(',').Append(_column._extraWord).Append('|');
            }
            return _key.ToString();
        }

        /// <summary>
        /// Brings the DataGridView in line with _columnList and _rowData.
        /// </summary>
        void _syncGrid()
        {
            if (_syncing || _dgv == null)
            {
                return;
            }
            _syncing = true;
            try
            {
                string _key = _columnsKey();
                if (_key != _builtColumnsKey)
                {
                    _builtColumnsKey = _key;
                    _buildColumns();
                }
                // For example, three data rows on a grid that is editable and allows adding give
                // four view rows, the last being the new-row line.
                int _rowCount = _rowData.Count + (_newRowLine ? 1 : 0);
                if (_dgv.RowCount != _rowCount)
                {
                    // An editor open on a row that is about to disappear is closed without saving
                    // first.
                    if (_editRow >= _rowCount)
                    {
                        _endEdit(false, false);
                    }
                    _dgv.RowCount = _rowCount;
                }
                _dgv.Invalidate();
            }
            finally
            {
                _syncing = false;
            }
        }

        void _buildColumns()
        {
            // The editor closes without saving and the row count drops to zero before the columns
            // are cleared, since every cell is going away.
            _endEdit(false, false);
            _dgv.RowCount = 0;
            _dgv.Columns.Clear();
            bool _bands = __columnTopActive && _columnListTop.Count > 0;
            // Row and header heights follow the font but are at least 22 pixels, e.g. a font 15
            // pixels high gives 23. With bands, the header is twice that, and its top half holds
            // the band caption.
            int _height = Math.Max(22, this.Font.Height + 8);
            _dgv.ColumnHeadersHeight = (_bands) ? _height * 2 : _height;
            _dgv.RowTemplate.Height = _height;
            foreach (_columnType _column in _columnList)
            {
                // A checkbox column is fed a bool by CellValueNeeded; every other type gets a text
                // column. Int and decimal columns are right-aligned.
                DataGridViewColumn _gridColumn = (_column._type == 11) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                _gridColumn.HeaderText = _columnTitle(_column);
                _gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                _gridColumn.Visible = !_column._isHide;
                if (_column._type == 2 || _column._type == 3)
                {
                    _gridColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                _dgv.Columns.Add(_gridColumn);
            }
            _applyColumnWidths();
        }

        void _applyColumnWidths()
        {
            if (_dgv == null || _dgv.Columns.Count != _columnList.Count)
            {
                return;
            }
            int _sum = 0;
            foreach (_columnType _column in _columnList)
            {
                if (!_column._isHide)
                {
                    _sum += Math.Max(0, _column._widthPercent);
                }
            }
            // The available width excludes the row headers, the width of a vertical scrollbar
            // whether or not one shows, and 2 more pixels.
            int _available = _dgv.ClientSize.Width - ((_dgv.RowHeadersVisible) ? _dgv.RowHeadersWidth : 0) - SystemInformation.VerticalScrollBarWidth - 2;
            for (int _loop = 0; _loop < _columnList.Count; _loop++)
            {
                _columnType _column = _columnList[_loop];
                _dgv.Columns[_loop].Visible = !_column._isHide;
                // In percent mode each shown column gets its share, rounded down. For example,
                // weights 30, 50 and 20 over 600 pixels give 180, 300 and 120. Every column ends
                // at least 5 pixels wide.
                int _width = (__widthByPercent) ? ((_sum > 0) ? _available * Math.Max(0, _column._widthPercent) / _sum : 0) : _column._widthPercent;
                _dgv.Columns[_loop].Width = Math.Max(5, _width);
            }
            _totalPanel.Invalidate();
        }

        /// <summary>
        /// Text shown for a cell.
        /// </summary>
        string _displayText(int row, int column)
        {
            _columnType _column = _columnList[column];
            object _value = _cellGet(row, column);
            switch (_column._type)
            {
                case 2:
                    // A format is a .NET format, a composite one or a number format code ("m02").
                    return (_column._format.Length > 0) ? string.Format(CultureInfo.InvariantCulture, _myGlobal._getFormatNumber(_column._format), (int)_value) : ((int)_value).ToString(CultureInfo.InvariantCulture);
                case 3:
                    // A decimal column without its own format uses "#,##0.00" through
                    // _myGlobal._getFormatNumber, formatted with the invariant culture.
                    return string.Format(CultureInfo.InvariantCulture, _myGlobal._getFormatNumber((_column._format.Length > 0) ? _column._format : "#,##0.00"), (decimal)_value);
                case 4:
                    DateTime _date = (DateTime)_value;
                    // Dates show as day/month/year; the empty date, with a year below 1000, shows
                    // blank.
                    return (_date.Year < 1000) ? "" : _date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                case 10:
                    // The cell stores an index. The text comes from _cellComboBoxGet when that is
                    // set; otherwise it is the item at that index, or blank when the index is out
                    // of range, e.g. index 2 of a two-item list.
                    int _select = (int)_value;
                    if (_cellComboBoxGet != null)
                    {
                        return _cellComboBoxGet(this, row, column, _column._name, _select) ?? "";
                    }
                    object[] _items = _comboItems(row, column);
                    return (_select >= 0 && _select < _items.Length && _items[_select] != null) ? _items[_select].ToString() : "";
                default:
                    return (_value == null) ? "" : _value.ToString();
            }
        }

        object[] _comboItems(int row, int column)
        {
            object[] _items = (_cellComboBoxItem != null) ? _cellComboBoxItem(this, row, column) : null;
            return _items ?? new object[0];
        }

        void _dgv_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= _columnList.Count)
            {
                return;
            }
            // Rows past the data belong to the new-row line, which shows blank text or an
            // unchecked box.
            if (e.RowIndex >= _rowData.Count)
            {
                e.Value = (_columnList[e.ColumnIndex]._type == 11) ? (object)false : "";
                return;
            }
            if (_columnList[e.ColumnIndex]._type == 11)
            {
                // A checkbox shows as checked only when the stored int is exactly 1.
                e.Value = (int)_cellGet(e.RowIndex, e.ColumnIndex) == 1;
                return;
            }
            e.Value = _displayText(e.RowIndex, e.ColumnIndex);
        }

        void _dgv_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Raised per data row on every repaint, so a handler can set the row's style just
            // before it is drawn.
            if (_beforeDisplayRow != null && e.RowIndex < _rowData.Count)
            {
                _beforeDisplayRow(this, e.RowIndex);
            }
        }

        /// <summary>
        /// Joins the header rectangles of the band's visible columns that are on screen, then
        /// applies the given top and height. Columns scrolled out have zero width and are left out,
        /// so the caption centres over the visible part.
        /// </summary>
        Rectangle _bandRectangle(_columnTop top, int y, int height)
        {
            Rectangle _result = Rectangle.Empty;
            for (int _column = top._from; _column <= top._to && _column < _dgv.Columns.Count; _column++)
            {
                if (!_dgv.Columns[_column].Visible)
                {
                    continue;
                }
                Rectangle _cell = _dgv.GetCellDisplayRectangle(_column, -1, false);
                if (_cell.Width == 0)
                {
                    continue;
                }
                _result = (_result.IsEmpty) ? _cell : Rectangle.Union(_result, _cell);
            }
            return new Rectangle(_result.X, y, _result.Width, height);
        }

        void _dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only the column headers are painted here; data cells and the top-left corner keep
            // the default painting.
            if (e.RowIndex != -1 || e.ColumnIndex < 0 || e.ColumnIndex >= _columnList.Count)
            {
                return;
            }
            Rectangle _bounds = e.CellBounds;
            if (_bounds.Width <= 0 || _bounds.Height <= 0)
            {
                return;
            }
            using (LinearGradientBrush _brush = new LinearGradientBrush(_bounds, __columnBackground, __columnBackgroundEnd, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(_brush, _bounds);
            }
            // Titles are centred on a single line and cut with an ellipsis when they are too wide.
            StringFormat _format = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
            Color _textColor = _dgv.ColumnHeadersDefaultCellStyle.ForeColor;
            if (_textColor.IsEmpty)
            {
                _textColor = SystemColors.ControlText;
            }
            string _title = _dgv.Columns[e.ColumnIndex].HeaderText;
            _columnTop _top = _findColumnTop(e.ColumnIndex);
            using (Brush _textBrush = new SolidBrush(_textColor))
            using (Pen _pen = new Pen(SystemColors.ControlDark))
            {
                if (_top != null)
                {
                    // With a band, the title goes in the lower half. The caption is laid out over
                    // the whole band width but clipped to this column's upper half, so each column
                    // paints its own slice of one shared caption.
                    int _half = _bounds.Height / 2;
                    Rectangle _lower = new Rectangle(_bounds.X, _bounds.Y + _half, _bounds.Width, _bounds.Height - _half);
                    e.Graphics.DrawString(_title, e.CellStyle.Font, _textBrush, _lower, _format);
                    Rectangle _band = _bandRectangle(_top, _bounds.Y, _half);
                    Region _clip = e.Graphics.Clip;
                    e.Graphics.SetClip(new Rectangle(_bounds.X, _bounds.Y, _bounds.Width, _half));
                    e.Graphics.DrawString(_resourceText(_table_name + "." + _top._caption, _top._caption), e.CellStyle.Font, _textBrush, _band, _format);
                    e.Graphics.Clip = _clip;
                    e.Graphics.DrawLine(_pen, _bounds.X, _bounds.Y + _half, _bounds.Right, _bounds.Y + _half);
                    // The right divider runs the full height only at the band's last column.
                    // Inside the band, only the lower half gets a divider, so the top reads as one
                    // merged cell.
                    if (e.ColumnIndex == _top._to)
                    {
                        e.Graphics.DrawLine(_pen, _bounds.Right - 1, _bounds.Y, _bounds.Right - 1, _bounds.Bottom);
                    }
                    else
                    {
                        e.Graphics.DrawLine(_pen, _bounds.Right - 1, _bounds.Y + _half, _bounds.Right - 1, _bounds.Bottom);
                    }
                }
                else
                {
                    e.Graphics.DrawString(_title, e.CellStyle.Font, _textBrush, _bounds, _format);
                    e.Graphics.DrawLine(_pen, _bounds.Right - 1, _bounds.Y, _bounds.Right - 1, _bounds.Bottom);
                }
                e.Graphics.DrawLine(_pen, _bounds.X, _bounds.Bottom - 1, _bounds.Right, _bounds.Bottom - 1);
            }
            // Handled stops the default header painting from drawing over this.
            e.Handled = true;
        }

        void _totalPanel_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(__columnBackground);
            StringFormat _format = new StringFormat() { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap };
            using (Pen _pen = new Pen(SystemColors.ControlDark))
            using (Brush _brush = new SolidBrush(SystemColors.ControlText))
            using (Font _font = new Font(this.Font, FontStyle.Bold))
            {
                e.Graphics.DrawLine(_pen, 0, 0, _totalPanel.Width, 0);
                for (int _column = 0; _column < _columnList.Count && _column < _dgv.Columns.Count; _column++)
                {
                    if (_columnList[_column]._type != 3 || !_dgv.Columns[_column].Visible)
                    {
                        continue;
                    }
                    Rectangle _cell = _dgv.GetColumnDisplayRectangle(_column, false);
                    if (_cell.Width == 0)
                    {
                        continue;
                    }
                    // Each total is right-aligned in a box at its column's on-screen position,
                    // shifted by the view's left edge, because the panel and the view are
                    // siblings. Hidden and scrolled-off decimal columns get no total.
                    Rectangle _rect = new Rectangle(_cell.X + _dgv.Left, 1, _cell.Width - 3, _totalPanel.Height - 1);
                    string _text = string.Format(CultureInfo.InvariantCulture, _myGlobal._getFormatNumber((_columnList[_column]._format.Length > 0) ? _columnList[_column]._format : "#,##0.00"), _columnList[_column]._total);
                    e.Graphics.DrawString(_text, _font, _brush, _rect, _format);
                }
            }
        }

        void _dgv_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling moves the cell out from under the overlay editor, so the editor is saved
            // and closed. Headers and totals are repainted to follow the new offset.
            _endEdit(true, false);
            _dgv.Invalidate();
            _totalPanel.Invalidate();
        }

        void _dgv_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            _dgv.Invalidate();
            _totalPanel.Invalidate();
        }

        void _dgv_Resize(object sender, EventArgs e)
        {
            // Pixel widths are left as set when the grid resizes.
            if (__widthByPercent)
            {
                _applyColumnWidths();
            }
        }

        #endregion

        #region mouse, keys and editing

        void _dgv_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= _columnList.Count)
            {
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                // The menu opens only on editable grids that allow adding rows. The right click
                // also moves the current cell there, so the menu acts on the clicked row.
                if (e.RowIndex >= 0 && __isEdit && __addRow && _showMenuInsertAndDeleteRow)
                {
                    _dgv.CurrentCell = _dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    _rowMenu.Items[1].Enabled = e.RowIndex < _rowData.Count;
                    // e.Location is relative to the cell, so the cell's position in the view is
                    // added to place the menu at the pointer.
                    _rowMenu.Show(_dgv, e.Location + (Size)_dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Location);
                }
                return;
            }
            GridCellEventArgs _args = new GridCellEventArgs() { _row = e.RowIndex, _column = e.ColumnIndex, _columnName = _columnList[e.ColumnIndex]._name };
            // A click on a header, row -1, raises only _mouseClickHeader.
            if (e.RowIndex == -1)
            {
                if (_mouseClickHeader != null)
                {
                    _mouseClickHeader(this, _args);
                }
                return;
            }
            // Any click other than a right click toggles an editable checkbox. On the new-row
            // line, _toggleCheck first adds a real row.
            if (_columnList[e.ColumnIndex]._type == 11 && _canEdit(e.ColumnIndex))
            {
                _toggleCheck(e.RowIndex, e.ColumnIndex);
            }
            // Raised for data rows only, after any toggle. Because a toggle on the new-row line
            // has just made that row real, the event fires there too.
            if (e.RowIndex < _rowData.Count && _mouseClick != null)
            {
                _mouseClick(this, _args);
            }
        }

        void _dgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Double-click opens the editor on cells that are not checkboxes; checkboxes were
            // already toggled by the single clicks.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.Button == MouseButtons.Left && _columnList[e.ColumnIndex]._type != 11)
            {
                _beginEdit(e.RowIndex, e.ColumnIndex, null);
            }
        }

        void _dgv_CurrentCellChanged(object sender, EventArgs e)
        {
            // Rows being added or removed move the current cell; that is no selection.
            if (_syncing)
            {
                return;
            }
            int _row = _selectRow;
            // The row is compared with the last one reported, so moves within a row and repeated
            // events raise nothing.
            if (_row != _lastSelectRow)
            {
                _lastSelectRow = _row;
                if (_afterSelectRow != null)
                {
                    _afterSelectRow(this, _row);
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Tab in the cell editor moves on to the next editable cell, not out of the grid.
            if (_editRow != -1 && (keyData == Keys.Tab || keyData == (Keys.Tab | Keys.Shift)))
            {
                // Shift+Tab is handled the same way, so it also moves forward to the next editable
                // column.
                _endEdit(true, true);
                cellFlowNextColumn();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        void _enterKey()
        {
            if (_dgv.CurrentCell != null)
            {
                _beginEdit(_dgv.CurrentCell.RowIndex, _dgv.CurrentCell.ColumnIndex, null);
            }
        }

        void _dgv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.V && e.Control && AllowImportDataToGrid)
            {
                _importClipboard();
                e.Handled = true;
                return;
            }
            // Space toggles an editable checkbox. For other cells it is left alone, and
            // _dgv_KeyPress ignores it too, so a space never opens the editor.
            if (e.KeyCode == Keys.Space && _dgv.CurrentCell != null)
            {
                int _column = _dgv.CurrentCell.ColumnIndex;
                if (_columnList[_column]._type == 11 && _canEdit(_column))
                {
                    _toggleCheck(_dgv.CurrentCell.RowIndex, _column);
                    e.Handled = true;
                }
            }
        }

        void _dgv_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A printable key opens the editor seeded with that character, so typing replaces the
            // cell's text. Combo and checkbox cells are not opened this way.
            if (_dgv.CurrentCell != null && !char.IsControl(e.KeyChar) && e.KeyChar != ' ')
            {
                int _column = _dgv.CurrentCell.ColumnIndex;
                if (_columnList[_column]._type != 10 && _columnList[_column]._type != 11)
                {
                    _beginEdit(_dgv.CurrentCell.RowIndex, _column, e.KeyChar.ToString());
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// A column is editable only when both the grid and the column allow it, the column is
        /// shown, and it is not an object holder. An out-of-range column is never editable.
        /// </summary>
        bool _canEdit(int column)
        {
            return __isEdit && column >= 0 && column < _columnList.Count && _columnList[column]._isEdit && !_columnList[column]._isHide && _columnList[column]._type != 12;
        }

        void _toggleCheck(int row, int column)
        {
            // On the new-row line a real row is added first, which fails when adding is off. The
            // new 1 or 0 is then stored with events, so _alterCellUpdate runs and the totals
            // update.
            if (row >= _rowData.Count)
            {
                row = _addRowByUser(_rowData.Count);
                if (row == -1)
                {
                    return;
                }
            }
            _cellUpdate(row, column, ((int)_cellGet(row, column) == 1) ? 0 : 1, true);
        }

        /// <summary>
        /// Adds (at the end) or inserts an empty row for the user and raises _afterAddRow with the
        /// new row selected; -1 when the grid does not let the user add rows.
        /// </summary>
        int _addRowByUser(int row)
        {
            if (!(__isEdit && __addRow))
            {
                return -1;
            }
            _endEdit(true, false);
            if (row >= _rowData.Count)
            {
                row = _rowData.Add(_newRow());
            }
            else
            {
                _rowData.Insert(row, _newRow());
            }
            _syncGrid();
            // Runs after _syncGrid so the view already has the row. The move saves any editor and
            // raises _afterSelectRow when the row differs.
            _selectRow = row;
            if (_afterAddRow != null)
            {
                _afterAddRow(this, row);
            }
            return row;
        }

        void _menuInsertRow_Click(object sender, EventArgs e)
        {
            int _row = _selectRow;
            // With no current row the new row goes at the end; otherwise it is inserted above the
            // current row, pushing that row down.
            _addRowByUser((_row < 0) ? _rowData.Count : _row);
        }

        void _menuRemoveRow_Click(object sender, EventArgs e)
        {
            int _row = _selectRow;
            if (_row < 0 || _row >= _rowData.Count)
            {
                return;
            }
            // The editor closes without saving, since its row may be the one removed. Totals
            // refresh without _afterCalcTotal, and _afterRemoveRow carries no row number.
            _endEdit(false, false);
            _rowData.RemoveAt(_row);
            _syncGrid();
            _calcTotal(false);
            if (_afterRemoveRow != null)
            {
                _afterRemoveRow(this);
            }
        }

        void _beginEdit(int row, int column, string firstText)
        {
            if (!_canEdit(column) || row < 0)
            {
                return;
            }
            _endEdit(true, false);
            if (row >= _rowData.Count)
            {
                // Editing the new-row line first turns it into a real row; the edit stops if the
                // grid does not allow adding.
                row = _addRowByUser(_rowData.Count);
                if (row == -1)
                {
                    return;
                }
            }
            _columnType _column = _columnList[column];
            if (_column._type == 11)
            {
                _toggleCheck(row, column);
                return;
            }
            _dgv.CurrentCell = _dgv.Rows[row].Cells[column];
            Rectangle _rect = _dgv.GetCellDisplayRectangle(column, row, false);
            // A cell with an empty display rectangle is not on screen, and no editor opens.
            if (_rect.Width == 0)
            {
                return;
            }
            // The rectangle is relative to the view. Offsetting it by the view's location places
            // the editor, a sibling of the view, over the cell.
            _rect.Offset(_dgv.Location);
            // From here an editor is open, and _endEdit stores into this cell.
            _editRow = row;
            _editColumn = column;
            if (_column._type == 10)
            {
                _inputComboBox.Items.Clear();
                object[] _items = _comboItems(row, column);
                for (int _loop = 0; _loop < _items.Length; _loop++)
                {
                    // Entries follow the same rule as the cell's display text, and one entry is
                    // added per item, so a list index equals the stored index.
                    _inputComboBox.Items.Add((_cellComboBoxGet != null) ? (_cellComboBoxGet(this, row, column, _column._name, _loop) ?? "") : ((_items[_loop] == null) ? "" : _items[_loop].ToString()));
                }
                int _select = (int)_cellGet(row, column);
                _inputComboBox.SelectedIndex = (_select >= 0 && _select < _inputComboBox.Items.Count) ? _select : -1;
                _inputComboBox.Bounds = _rect;
                _inputComboBox.Visible = true;
                _inputComboBox.BringToFront();
                _inputComboBox.Focus();
                return;
            }
            object _value = _cellGet(row, column);
            string _text;
            switch (_column._type)
            {
                case 3:
                    // Decimals open as plain invariant digits without grouping, and zero opens as
                    // an empty box.
                    _text = ((decimal)_value == 0M) ? "" : ((decimal)_value).ToString(CultureInfo.InvariantCulture);
                    break;
                case 4:
                    // Dates open in their dd/MM/yyyy display form, which _endEdit reads back
                    // through _myDateBox._parseDate.
                    _text = _displayText(row, column);
                    break;
                default:
                    _text = (_value == null) ? "" : _value.ToString();
                    break;
            }
            _inputTextBox._name = _column._name;
            // Search columns show the editor's button, and its click raises _clickSearchButton for
            // the edited cell.
            _inputTextBox._iconNumber = (_column._isSearch) ? 1 : 0;
            // Only type 1 columns with a _maxLength above 1 cap the input; all others allow up to
            // 32767 characters.
            _inputTextBox.textBox.MaxLength = (_column._type == 1 && _column._maxLength > 1) ? _column._maxLength : 32767;
            _inputTextBox.textBox.TextAlign = (_column._type == 2 || _column._type == 3) ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            _inputTextBox.textBox.Text = (firstText != null) ? firstText : _text;
            _inputTextBox.Bounds = _rect;
            _inputTextBox.Visible = true;
            _inputTextBox.BringToFront();
            _inputTextBox.textBox.Focus();
            // A seeded editor puts the caret after the typed key; otherwise the old text is
            // selected, so typing replaces it.
            if (firstText != null)
            {
                _inputTextBox.textBox.SelectionStart = _inputTextBox.textBox.Text.Length;
            }
            else
            {
                _inputTextBox.textBox.SelectAll();
            }
        }

        /// <summary>
        /// Closes the cell editor; save writes its value to the cell (raising the cell events
        /// when it changed).
        /// </summary>
        void _endEdit(bool save, bool focusGrid)
        {
            if (_editRow == -1)
            {
                return;
            }
            int _row = _editRow;
            int _column = _editColumn;
            // The edit state is cleared first. When hiding the editor or focusing the view raises
            // Leave, the nested _endEdit finds no editor open and does not store the value twice.
            _editRow = -1;
            _editColumn = -1;
            object _newValue = null;
            if (_columnList[_column]._type == 10)
            {
                // A combo gives its selected index, which is -1 when nothing is selected.
                _newValue = _inputComboBox.SelectedIndex;
            }
            else
            {
                string _text = _inputTextBox.textBox.Text.Trim();
                switch (_columnList[_column]._type)
                {
                    case 4:
                        _newValue = _myDateBox._parseDate(_text);
                        break;
                    default:
                        _newValue = _text;
                        break;
                }
            }
            if (focusGrid)
            {
                _dgv.Focus();
            }
            _inputTextBox.Visible = false;
            _inputComboBox.Visible = false;
            // If the row was removed while the editor was open, nothing is stored.
            if (save && _row < _rowData.Count)
            {
                object _converted = _convertValue(_columnList[_column], _newValue);
                // The value is stored only when it differs after conversion, so opening and
                // leaving a cell unchanged neither marks the row changed nor raises events.
                if (!object.Equals(_converted, _cellGet(_row, _column)))
                {
                    _cellUpdate(_row, _column, _converted, true);
                }
            }
        }

        void _editor_Leave(object sender, EventArgs e)
        {
            _endEdit(true, false);
        }

        void _inputTextBox__iconClick(object sender, EventArgs e)
        {
            if (_editRow != -1 && _clickSearchButton != null)
            {
                _clickSearchButton(this, new GridCellEventArgs() { _row = _editRow, _column = _editColumn, _columnName = _columnList[_editColumn]._name });
            }
        }

        void _inputTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            _editorKey(e);
        }

        void _inputComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down are left to the combo box to change its selection instead of moving
            // rows.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                return;
            }
            _editorKey(e);
        }

        void _inputComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Each selection change the user commits is stored at once; the editor then closes and
            // focus returns to the view.
            _endEdit(true, true);
        }

        void _editorKey(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Enter and Tab save and step to the next editable cell; Escape closes without
                // saving.
                case Keys.Enter:
                case Keys.Tab:
                    _endEdit(true, true);
                    cellFlowNextColumn();
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Escape:
                    _endEdit(false, true);
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Up:
                case Keys.Down:
                    // The cell is kept before _endEdit clears it. The current cell then moves one
                    // row up or down in the same column and stays put at either end.
                    int _row = _editRow;
                    int _column = _editColumn;
                    _endEdit(true, true);
                    int _newRow = _row + ((e.KeyCode == Keys.Up) ? -1 : 1);
                    if (_newRow >= 0 && _newRow < _dgv.RowCount)
                    {
                        _dgv.CurrentCell = _dgv.Rows[_newRow].Cells[_column];
                    }
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    break;
            }
        }

        /// <summary>
        /// Moves the current cell to the next editable column, on to the next row after the last
        /// one (the empty line for a new row when the user may add rows).
        /// </summary>
        public void cellFlowNextColumn()
        {
            _endEdit(true, false);
            if (_dgv.CurrentCell == null)
            {
                return;
            }
            int _row = _dgv.CurrentCell.RowIndex;
            int _column = _dgv.CurrentCell.ColumnIndex;
            // Scans right, wrapping to column 0 of the next row, and stops at the first editable
            // cell or after the last view row. For example, from column 4 of five on row 2, the
            // next column tried is column 0 of row 3.
            while (true)
            {
                _column++;
                if (_column >= _columnList.Count)
                {
                    _column = 0;
                    _row++;
                    if (_row >= _dgv.RowCount)
                    {
                        return;
                    }
                }
                if (_canEdit(_column))
                {
                    _dgv.CurrentCell = _dgv.Rows[_row].Cells[_column];
                    _dgv.Focus();
                    return;
                }
                if (_column == _dgv.CurrentCell.ColumnIndex && _row == _dgv.CurrentCell.RowIndex)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Pastes tab-separated lines from the clipboard into the visible columns from the current
        /// cell on, adding rows as needed, then raises _afterImportDataWork.
        /// </summary>
        void _importClipboard()
        {
            // A clipboard with no text does nothing.
            string _text = Clipboard.GetText();
            if (string.IsNullOrEmpty(_text))
            {
                return;
            }
            _importText(_text);
        }

        void _importText(string text)
        {
            _endEdit(true, false);
            // Pasting starts at the current cell, or at row 0 and the first visible column when
            // there is none. Starting on the new-row line adds that row.
            int _startRow = Math.Max(0, _selectRow);
            int _startColumn = Math.Max(0, (_selectColumn == -1) ? _firstVisibleColumn() : _selectColumn);
            // Windows line ends are normalised and trailing newlines dropped, so a copied range
            // ending in a newline adds no blank row.
            string[] _lines = text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            for (int _line = 0; _line < _lines.Length; _line++)
            {
                int _row = _startRow + _line;
                // Missing rows are appended directly, without _afterAddRow.
                while (_row >= _rowData.Count)
                {
                    _rowData.Add(_newRow());
                }
                string[] _values = _lines[_line].Split('\t');
                int _column = _startColumn;
                foreach (string _value in _values)
                {
                    // Values go only into shown columns: hidden columns are skipped, and values
                    // beyond the last column are dropped.
                    while (_column < _columnList.Count && _columnList[_column]._isHide)
                    {
                        _column++;
                    }
                    if (_column >= _columnList.Count)
                    {
                        break;
                    }
                    // Values are stored without events, each marking its row changed. Dates are
                    // parsed here; everything else is converted by _cellUpdate.
                    _cellUpdate(_row, _column, (_columnList[_column]._type == 4) ? (object)_myDateBox._parseDate(_value.Trim()) : _value.Trim(), false);
                    _column++;
                }
            }
            _syncGrid();
            // One total pass with _afterCalcTotal follows the whole paste, instead of one per
            // cell.
            _calcTotal(true);
            if (_afterImportDataWork != null)
            {
                _afterImportDataWork(this);
            }
        }

        #endregion
    }
}
