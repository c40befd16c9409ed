/*
 * Edits the rows of one PostgreSQL table through a list on the left and an input screen on the
 * right. The subclass sets `_dataTableName`, calls `_addColumn` for each column, then calls
 * `_finish`, which lays out the screen, fills the list and starts an empty row. Clicking a list
 * row reads that row by its key columns into the screen and keeps its key in `_oldKey`. Save
 * checks required fields, refuses a key that is already taken, then deletes the old row and
 * inserts the screen's values in one transaction. Delete removes the row of `_oldKey`, and each
 * database call opens its own connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Npgsql;

namespace MyLib
{
    /// <summary>
    /// Master-code screen base: the rows of one table (_dataTableName) in a list on the left, one
    /// row in an input screen (_inputScreen) on the right, with New, Save and Delete. The subclass
    /// names the columns with _addColumn and then calls _finish. Rows are named by the key
    /// columns; an edit replaces the row it loaded.
    /// </summary>
    public class _manageMasterCodeFull : UserControl
    {
        public _myScreen _inputScreen;
        public Label _labelTitle;

        /// <summary>
        /// One entry per added column: its field name, whether it belongs to the key, and whether
        /// it is read and written as a date.
        /// </summary>
        class _masterColumn
        {
            public string _name;
            public bool _isKey;
            public bool _isDate;
        }

        string __dataTableName = "";
        /// <summary>
        /// The order of this list gives each box's row on the input screen, the select and insert
        /// column order, and the v0, v1... parameter order.
        /// </summary>
        List<_masterColumn> _columns = new List<_masterColumn>();
        _myGrid _gridList;
        /// <summary>Key values of the loaded row; null while a new row is entered.</summary>
        object[] _oldKey = null;

        public _manageMasterCodeFull()
        {
            _labelTitle = new Label();
            _labelTitle.Dock = DockStyle.Top;
            _labelTitle.Height = 32;
            _labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            _labelTitle.Font = new Font(_myGlobal._myFont.FontFamily, 12f, FontStyle.Bold);

            _gridList = new _myGrid();
            _gridList.Dock = DockStyle.Fill;
            _gridList._isEdit = false;
            _gridList._addRowEnabled = false;
            _gridList._mouseClick += new MouseClickHandler(_gridList__mouseClick);
            Panel _listPanel = new Panel();
            _listPanel.Dock = DockStyle.Left;
            _listPanel.Width = 360;
            _listPanel.Controls.Add(_gridList);

            _inputScreen = new _myScreen();
            _inputScreen.Dock = DockStyle.Fill;
            _inputScreen._maxColumn = 1;
            ToolStrip _toolStrip = new ToolStrip();
            _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _toolStrip.Dock = DockStyle.Top;
            _toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("เพิ่มข้อมูล"), null, delegate { _newData(); }));
            _toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("บันทึก"), null, delegate { _save(); }));
            _toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("ลบ"), null, delegate { _delete(); }));
            Panel _inputPanel = new Panel();
            _inputPanel.Dock = DockStyle.Fill;
            _inputPanel.AutoScroll = true;
            _inputPanel.Controls.Add(_inputScreen);
            _inputPanel.Controls.Add(_toolStrip);

            // Controls added later are docked first: the title takes the top, the list panel the
            // left below it, the splitter sits beside the list and the input panel fills the rest.
            // Changing this order changes the layout.
            this.Controls.Add(_inputPanel);
            this.Controls.Add(new Splitter() { Dock = DockStyle.Left });
            this.Controls.Add(_listPanel);
            this.Controls.Add(_labelTitle);
            this.Size = new Size(800, 500);
        }

        /// <summary>The table of the rows.</summary>
        public string _dataTableName
        {
            // The table name is passed to the input screen and the list as well; null becomes "",
            // and with "" `_refreshList` reads nothing.
            set { __dataTableName = value ?? ""; _inputScreen._table_name = __dataTableName; _gridList._table_name = __dataTableName; }
        }

        public void _addColumn(string fieldName, int kind, int maxLength)
        {
            // With dataType 1 this adds a text column that is neither required nor part of the
            // key.
            _addColumn(fieldName, kind, maxLength, 0, 0, false, 1);
        }

        public void _addColumn(string fieldName, int kind, int maxLength, int option4, int required, bool isKey)
        {
            // Same as the full form with dataType 1, so the column is text.
            _addColumn(fieldName, kind, maxLength, option4, required, isKey, 1);
        }

        /// <summary>
        /// Adds a column: a box on the input screen and a column of the list. kind 1 is a code
        /// box with a search button (the subclass handles _inputScreen._textBoxSearch), any other
        /// a plain box; maxLength limits the text; required (not 0) makes _checkEmtryField name it
        /// while empty; isKey makes it part of the row's key (at least one column should be);
        /// dataType 4 is a date, anything else text. option4 is taken as given.
        /// </summary>
        public void _addColumn(string fieldName, int kind, int maxLength, int option4, int required, bool isKey, int dataType)
        {
            // Each column takes the next row of the input screen, so the first column added goes
            // on row 0.
            int _row = _columns.Count;
            bool _isDate = dataType == 4;
            if (_isDate)
            {
                _inputScreen._addDateBox(_row, 0, 1, 0, fieldName, 1, true, required == 0);
            }
            else
            {
                // Only kind 1 is passed on as 1; any other kind becomes 0.
                _inputScreen._addTextBox(_row, 0, 1, 0, fieldName, 1, maxLength, (kind == 1) ? 1 : 0, true, false, required == 0);
            }
            _columns.Add(new _masterColumn() { _name = fieldName, _isKey = isKey, _isDate = _isDate });
            // The list uses type 4 for dates and 1 for everything else, matching the date test
            // made for the screen above.
            _gridList._addColumn(fieldName, (_isDate) ? 4 : 1, maxLength, 10, false);
        }

        /// <summary>Lays the screen out and reads the list; called once the columns are added.</summary>
        public void _finish()
        {
            // Called once every `_addColumn` is done; the list read and the new empty row both
            // depend on the columns being known.
            _inputScreen._refresh();
            _refreshList();
            _newData();
        }

        List<_masterColumn> _keyColumns()
        {
            // Columns flagged isKey are returned in the order they were added. With none flagged,
            // the first column serves as the key; with no columns, the result is empty.
            List<_masterColumn> _result = _columns.FindAll(delegate (_masterColumn c) { return c._isKey; });
            if (_result.Count == 0 && _columns.Count > 0)
            {
                _result.Add(_columns[0]);
            }
            return _result;
        }

        NpgsqlConnection _open()
        {
            // A new connection per call; every caller disposes it with using.
            NpgsqlConnection _connection = new NpgsqlConnection(new _myFrameWork()._connectionString(_myGlobal._databaseName));
            _connection.Open();
            return _connection;
        }

        /// <summary>" where k1=@k0 and k2=@k1" with the values as parameters of the command.</summary>
        string _keyWhere(NpgsqlCommand command, object[] keyValues)
        {
            List<_masterColumn> _keys = _keyColumns();
            List<string> _conditions = new List<string>();
            for (int _loop = 0; _loop < _keys.Count; _loop++)
            {
                // A value missing from the array (the array is null or too short) counts as null.
                object _value = (keyValues != null && _loop < keyValues.Length) ? keyValues[_loop] : null;
                // A date before year 1000 is treated as empty, like `_screenValue`, which stores
                // it as DBNull. Empty values use "is null" because "= null" never matches in SQL.
                if (_value == null || _value is DBNull || (_value is DateTime && ((DateTime)_value).Year < 1000))
                {
                    _conditions.Add(_keys[_loop]._name + " is null");
                }
                else
                {
                    // Parameters are named by key position, so two keys give " where a=@k0 and
                    // b=@k1".
                    _conditions.Add(_keys[_loop]._name + "=@k" + _loop);
                    command.Parameters.AddWithValue("k" + _loop, _value);
                }
            }
            return " where " + string.Join(" and ", _conditions.ToArray());
        }

        object _screenValue(_masterColumn column)
        {
            if (column._isDate)
            {
                DateTime _date = _inputScreen._getDataDate(column._name);
                // An unset date (year below 1000) becomes DBNull; a set date keeps only its day
                // part.
                return (_date.Year < 1000) ? (object)DBNull.Value : _date.Date;
            }
            return _inputScreen._getDataStr(column._name);
        }

        object[] _screenKey()
        {
            List<object> _result = new List<object>();
            foreach (_masterColumn _column in _keyColumns())
            {
                _result.Add(_screenValue(_column));
            }
            return _result.ToArray();
        }

        void _refreshList()
        {
            // Without a table or any column there is nothing to select, and the list is left as it
            // is.
            if (__dataTableName.Length == 0 || _columns.Count == 0)
            {
                return;
            }
            StringBuilder _query = new StringBuilder("select ");
            for (int _loop = 0; _loop < _columns.Count; _loop++)
            {
                _query.Append((_loop > 0) ? "," : "").Append(_columns[_loop]._name);
            }
            // With columns code and name and key code, the query becomes "select code,name from t
            // order by code".
            _query.Append(" from ").Append(__dataTableName).Append(" order by ");
            List<_masterColumn> _keys = _keyColumns();
            for (int _loop = 0; _loop < _keys.Count; _loop++)
            {
                _query.Append((_loop > 0) ? "," : "").Append(_keys[_loop]._name);
            }
            DataTable _table = new DataTable();
            try
            {
                using (NpgsqlConnection _connection = _open())
                using (NpgsqlDataAdapter _adapter = new NpgsqlDataAdapter(_query.ToString(), _connection))
                {
                    _adapter.Fill(_table);
                }
            }
            catch (Exception _ex)
            {
                // A failed read is only written to stderr, and the list is then loaded from the
                // empty table.
                Console.Error.WriteLine("_manageMasterCodeFull [" + __dataTableName + "]: " + _ex.Message);
            }
            _gridList._loadFromDataTable(_table);
        }

        void _newData()
        {
            _inputScreen._clear();
            // A null `_oldKey` marks a new row: Save then inserts without deleting, and Delete
            // does nothing.
            _oldKey = null;
            _inputScreen._focusFirst();
        }

        void _gridList__mouseClick(object sender, GridCellEventArgs e)
        {
            // Row indexes outside the list's rows are ignored.
            if (e._row < 0 || e._row >= _gridList._rowData.Count)
            {
                return;
            }
            List<object> _key = new List<object>();
            foreach (_masterColumn _column in _keyColumns())
            {
                // Key values are read from the list cells in `_keyColumns` order, which is the
                // order `_keyWhere` expects.
                _key.Add(_gridList._cellGet(e._row, _column._name));
            }
            _load(_key.ToArray());
        }

        /// <summary>Shows the row with these key values; false when there is none.</summary>
        bool _load(object[] keyValues)
        {
            DataTable _table = new DataTable();
            try
            {
                using (NpgsqlConnection _connection = _open())
                using (NpgsqlCommand _command = new NpgsqlCommand())
                {
                    _command.Connection = _connection;
                    // `_keyWhere` adds its parameters to `_command` while the text is built, so
                    // the adapter must run this same command.
                    _command.CommandText = "select * from " + __dataTableName + _keyWhere(_command, keyValues);
                    using (NpgsqlDataAdapter _adapter = new NpgsqlDataAdapter(_command))
                    {
                        _adapter.Fill(_table);
                    }
                }
            }
            catch (Exception _ex)
            {
                Console.Error.WriteLine("_manageMasterCodeFull [" + __dataTableName + "]: " + _ex.Message);
            }
            // A missing row and a failed read both return false before the screen is touched, so
            // it keeps what it showed.
            if (_table.Rows.Count == 0)
            {
                return false;
            }
            _inputScreen._clear();
            _inputScreen._loadData(_table);
            // The key is read back from the screen rather than the list, so `_oldKey` has the same
            // form `_screenValue` gives on save, for example dates cut to the day or DBNull.
            _oldKey = _screenKey();
            return true;
        }

        /// <summary>
        /// Writes the row on screen: a new row (refused when its key is taken) or, after a load,
        /// in place of the loaded row. "" when saved, else the reason.
        /// </summary>
        string _saveRow()
        {
            // Required columns that are still empty are reported first, and nothing is written.
            string _empty = _inputScreen._checkEmtryField();
            if (_empty.Length > 0)
            {
                return _empty;
            }
            object[] _newKey = _screenKey();
            try
            {
                using (NpgsqlConnection _connection = _open())
                using (NpgsqlTransaction _transaction = _connection.BeginTransaction())
                {
                    // With an unchanged key the loaded row is simply replaced, so no duplicate
                    // check is needed. Strings compare without case, so changing only the case of
                    // a code still counts as the same key.
                    bool _sameKey = _oldKey != null && _newKey.Length == _oldKey.Length;
                    for (int _loop = 0; _sameKey && _loop < _newKey.Length; _loop++)
                    {
                        _sameKey = object.Equals(_newKey[_loop], _oldKey[_loop]) || (_newKey[_loop] is string && _oldKey[_loop] is string && ((string)_newKey[_loop]).Equals((string)_oldKey[_loop], StringComparison.OrdinalIgnoreCase));
                    }
                    if (!_sameKey)
                    {
                        // A new row, or an edit that changes the key, is refused when a row with
                        // that key exists. Returning here leaves the transaction uncommitted, so
                        // nothing is written.
                        using (NpgsqlCommand _check = new NpgsqlCommand("", _connection, _transaction))
                        {
                            _check.CommandText = "select count(*) from " + __dataTableName + _keyWhere(_check, _newKey);
                            if (Convert.ToInt64(_check.ExecuteScalar()) > 0)
                            {
                                return _myGlobal._resource("มีข้อมูลนี้อยู่แล้ว");
                            }
                        }
                    }
                    if (_oldKey != null)
                    {
                        // An edit deletes the loaded row and inserts the screen's row in the same
                        // transaction, so a failed insert leaves the old row in place.
                        using (NpgsqlCommand _delete = new NpgsqlCommand("", _connection, _transaction))
                        {
                            _delete.CommandText = "delete from " + __dataTableName + _keyWhere(_delete, _oldKey);
                            _delete.ExecuteNonQuery();
                        }
                    }
                    using (NpgsqlCommand _insert = new NpgsqlCommand("", _connection, _transaction))
                    {
                        List<string> _names = new List<string>();
                        List<string> _values = new List<string>();
                        for (int _loop = 0; _loop < _columns.Count; _loop++)
                        {
                            _names.Add(_columns[_loop]._name);
                            _values.Add("@v" + _loop);
                            // Every column is written, one parameter per column, with v0 for the
                            // first column added.
                            _insert.Parameters.AddWithValue("v" + _loop, _screenValue(_columns[_loop]));
                        }
                        _insert.CommandText = "insert into " + __dataTableName + " (" + string.Join(",", _names.ToArray()) + ") values (" + string.Join(",", _values.ToArray()) + ")";
                        _insert.ExecuteNonQuery();
                    }
                    _transaction.Commit();
                }
            }
            catch (Exception _ex)
            {
                // Any database error becomes the message shown to the user, and `_oldKey` stays as
                // it was.
                return _ex.Message;
            }
            // The stored row's key now matches the screen; `_save` still clears the screen
            // afterwards with `_newData`.
            _oldKey = _newKey;
            return "";
        }

        void _save()
        {
            string _result = _saveRow();
            if (_result.Length > 0)
            {
                _showError(_result);
                return;
            }
            _myGlobal._displayWarning(1, null);
            // The list is read again before the screen is cleared for the next row.
            _refreshList();
            _newData();
        }

        /// <summary>Shows why a save or delete failed (on stderr when no main window runs).</summary>
        static void _showError(string text)
        {
            // Without a main window the message goes to stderr instead of a dialog.
            if (_myGlobal._mainForm == null)
            {
                Console.Error.WriteLine(text);
                return;
            }
            MessageBox.Show(_myGlobal._mainForm, text, _myGlobal._resource("ผิดพลาด"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Deletes the row of these key values. "" when done, else the error.</summary>
        string _deleteRow(object[] keyValues)
        {
            try
            {
                using (NpgsqlConnection _connection = _open())
                using (NpgsqlCommand _command = new NpgsqlCommand())
                {
                    _command.Connection = _connection;
                    _command.CommandText = "delete from " + __dataTableName + _keyWhere(_command, keyValues);
                    // Deletes every row that matches the key, and the affected count is not
                    // checked, so a row that is already gone still gives "".
                    _command.ExecuteNonQuery();
                }
            }
            catch (Exception _ex)
            {
                return _ex.Message;
            }
            return "";
        }

        void _delete()
        {
            // No row is loaded, so there is nothing to delete.
            if (_oldKey == null)
            {
                return;
            }
            // The confirmation is asked only when a main window exists; without one the delete
            // goes ahead unasked.
            if (_myGlobal._mainForm != null && MessageBox.Show(_myGlobal._mainForm, _myGlobal._resource("ต้องการลบข้อมูล"), _myGlobal._resource("ยืนยัน"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            string _result = _deleteRow(_oldKey);
            if (_result.Length > 0)
            {
                _showError(_result);
                return;
            }
            _myGlobal._displayWarning(0, null);
            _refreshList();
            _newData();
        }
    }
}
