using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace MyLib
{
    /// <summary>
    /// Input screen built from code: each _addXxx places a labelled box at a row and column of a
    /// grid of _maxColumn columns, and every value is read and written by its field name.
    /// </summary>
    public partial class _myScreen : UserControl
    {
        /// <summary>
        /// A text, date or number box committed a change (typed and left, or set by _setDataStr).
        /// </summary>
        public event TextBoxChangedHandler _textBoxChanged;
        /// <summary>
        /// The search button of a text box was pressed; sender is the _myTextBox.
        /// </summary>
        public event TextBoxSearchHandler _textBoxSearch;
        public event AfterClearHandler _afterClear;
        public event ComboBoxSelectIndexChangedHandler _comboBoxSelectIndexChanged;

        /// <summary>
        /// Number of columns of the layout (more when a box is placed further right).
        /// </summary>
        public int _maxColumn = 1;
        /// <summary>
        /// Table name, the prefix of the label resources (table.field).
        /// </summary>
        public string _table_name = "";
        /// <summary>
        /// True: labels are resource texts. False: a label is the label text given to _addXxx
        /// (else the field name).
        /// </summary>
        public bool _getResource = true;
        /// <summary>
        /// Set when the user changes a value; callers reset it after loading and saving.
        /// </summary>
        public bool _isChange = false;

        const int _kindText = 1;
        const int _kindDate = 2;
        const int _kindNumber = 3;
        const int _kindCombo = 4;
        const int _kindCheck = 5;
        const int _kindGroup = 6;

        class _screenItem
        {
            public string _name;
            public int _kind;
            public Control _control;
            public _myLabel _label;
            public string _labelKey;
            public string _labelFixed;
            public int _row;
            public int _column;
            public int _rowSpan = 1;
            public int _columnSpan = 1;
            public bool _isQuery = true;
            public bool _emptyAllowed = true;
            public bool _checkDefault = false;
            public int _groupRows = 1;
            public int _groupColumns = 1;
            public List<_myRadioButton> _radios = new List<_myRadioButton>();
            public string _searchScreen = null;
            public string _searchExtraWhere = "";
            public bool _searchOption = false;
            public int _searchOption2 = 0;
        }

        List<_screenItem> _items = new List<_screenItem>();
        bool _settingValue = false;
        bool _arranging = false;

        public _myScreen()
        {
            this.AutoScaleMode = AutoScaleMode.None;
        }

        #region add boxes

        public void _addTextBox(int row, int column, string fieldName, int maxLength)
        {
            _addTextBox(row, column, 1, 0, fieldName, 1, maxLength);
        }

        public void _addTextBox(int row, int column, int rowSpan, string fieldName, int columnSpan, int maxLength)
        {
            _addTextBox(row, column, rowSpan, 0, fieldName, columnSpan, maxLength);
        }

        /// <summary>
        /// Adds a text box. rowSpan above 1 makes it a multi-line box over that many rows.
        /// iconNumber 0 is a plain box, any other number shows a search button (upper-case
        /// input). isQuery puts it in _createQueryForDatabase, isPassword hides the text, and
        /// emptyAllowed false makes _checkEmtryField name it while empty. option4, option12 and
        /// option13 are taken as given: nothing the callers do depends on them. maxLength above
        /// 1 limits what the user types.
        /// </summary>
        public void _addTextBox(int row, int column, int rowSpan, int option4, string fieldName, int columnSpan, int maxLength, int iconNumber = 0, bool isQuery = true, bool isPassword = false, bool emptyAllowed = true, bool option12 = false, bool option13 = false, string labelName = null)
        {
            _myTextBox _box = new _myTextBox();
            _setUpTextBox(_box, fieldName, iconNumber);
            if (rowSpan > 1)
            {
                _box.textBox.Multiline = true;
                _box.textBox.ScrollBars = ScrollBars.Vertical;
            }
            if (maxLength > 1)
            {
                _box.textBox.MaxLength = maxLength;
            }
            if (isPassword)
            {
                _box.textBox.UseSystemPasswordChar = true;
            }
            if (iconNumber != 0)
            {
                _box.IsUpperCase = true;
            }
            _addItem(new _screenItem() { _name = fieldName, _kind = _kindText, _control = _box, _row = row, _column = column, _rowSpan = Math.Max(1, rowSpan), _columnSpan = Math.Max(1, columnSpan), _isQuery = isQuery, _emptyAllowed = emptyAllowed, _labelKey = labelName });
        }

        /// <summary>
        /// Adds a date box (empty until set). emptyAllowed false makes _checkEmtryField name it
        /// while empty; option9 is taken as given.
        /// </summary>
        public void _addDateBox(int row, int column, int rowSpan, int option4, string fieldName, int columnSpan = 1, bool isQuery = true, bool emptyAllowed = true, bool option9 = false, string labelName = null)
        {
            _myDateBox _box = new _myDateBox();
            _setUpTextBox(_box, fieldName, _box._iconNumber);
            _addItem(new _screenItem() { _name = fieldName, _kind = _kindDate, _control = _box, _row = row, _column = column, _rowSpan = 1, _columnSpan = Math.Max(1, columnSpan), _isQuery = isQuery, _emptyAllowed = emptyAllowed, _labelKey = labelName });
        }

        /// <summary>
        /// Adds a number box shown with format (else with the given number of decimals).
        /// option10 is taken as given.
        /// </summary>
        public void _addNumberBox(int row, int column, int rowSpan, int option4, string fieldName, int columnSpan, int decimals, bool isQuery, string format = null, bool option10 = false, string labelName = null)
        {
            _myNumberBox _box = new _myNumberBox();
            // A format from _myGlobal._getFormatNumber comes as a composite "{0:#,##0.00}".
            _box._format = (format != null && format.Length > 0) ? ((format.StartsWith("{0:") && format.EndsWith("}")) ? format.Substring(3, format.Length - 4) : format) : ((decimals > 0) ? "#,##0." + new string('0', decimals) : "#,##0");
            _box._numberValue = 0M;
            _setUpTextBox(_box, fieldName, 0);
            _addItem(new _screenItem() { _name = fieldName, _kind = _kindNumber, _control = _box, _row = row, _column = column, _rowSpan = 1, _columnSpan = Math.Max(1, columnSpan), _isQuery = isQuery, _labelKey = labelName });
        }

        public void _addComboBox(int row, int column, string fieldName, bool isQuery, string[] items, bool option6)
        {
            _addComboBox(row, column, fieldName, 1, isQuery, items, option6, null, false);
        }

        public void _addComboBox(int row, int column, string fieldName, bool isQuery, string[] items, bool option6, string labelName)
        {
            _addComboBox(row, column, fieldName, 1, isQuery, items, option6, labelName, false);
        }

        public void _addComboBox(int row, int column, string fieldName, bool isQuery, string[] items, bool option6, string labelName, bool option8)
        {
            _addComboBox(row, column, fieldName, 1, isQuery, items, option6, labelName, option8);
        }

        /// <summary>
        /// Adds a drop-down list; its value is the index of the chosen item (items are resource
        /// keys while _getResource is on). The option flags are taken as given.
        /// </summary>
        public void _addComboBox(int row, int column, string fieldName, int columnSpan, bool isQuery, string[] items, bool option7, string labelName, bool option9)
        {
            ComboBox _combo = new ComboBox();
            _combo.DropDownStyle = ComboBoxStyle.DropDownList;
            // Mono draws an item with StringFormatFlags.LineLimit: a Thai text, whose fallback
            // font's line is taller than the item, is not drawn at all. The items are drawn here.
            _combo.DrawMode = DrawMode.OwnerDrawFixed;
            _combo.DrawItem += delegate (object sender, DrawItemEventArgs e)
            {
                e.DrawBackground();
                if (e.Index >= 0)
                {
                    TextRenderer.DrawText(e.Graphics, _combo.GetItemText(_combo.Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
                }
            };
            if (items != null)
            {
                foreach (string _item in items)
                {
                    _combo.Items.Add((_getResource) ? _resourceText(_item) : (_item ?? ""));
                }
            }
            if (_combo.Items.Count > 0)
            {
                _combo.SelectedIndex = 0;
            }
            _combo.SelectedIndexChanged += delegate (object sender, EventArgs e)
            {
                if (!_settingValue)
                {
                    _isChange = true;
                }
                if (_comboBoxSelectIndexChanged != null)
                {
                    _comboBoxSelectIndexChanged(sender, fieldName);
                }
            };
            _addItem(new _screenItem() { _name = fieldName, _kind = _kindCombo, _control = _combo, _row = row, _column = column, _columnSpan = Math.Max(1, columnSpan), _isQuery = isQuery, _labelKey = labelName });
        }

        /// <summary>
        /// Adds a check box, checked at first (and after _clear) when value is true. Its value is
        /// 1 or 0. option6 is taken as given.
        /// </summary>
        public void _addCheckBox(int row, int column, string fieldName, bool value, bool isQuery, bool option6 = false, string labelName = null)
        {
            CheckBox _check = new CheckBox();
            _check.Checked = value;
            _check.AutoEllipsis = true;
            _check.CheckedChanged += delegate (object sender, EventArgs e)
            {
                if (!_settingValue)
                {
                    _isChange = true;
                }
            };
            _addItem(new _screenItem() { _name = fieldName, _kind = _kindCheck, _control = _check, _row = row, _column = column, _isQuery = isQuery, _checkDefault = value, _labelKey = labelName });
        }

        /// <summary>
        /// Adds a group box over columnSpan columns holding groupRows x groupColumns radio buttons
        /// (_addRadioButtonOnGroupBox); its value is the value of the checked radio button.
        /// </summary>
        public _myGroupBox _addGroupBox(int row, int column, int groupRows, int groupColumns, int columnSpan, string fieldName, bool isQuery, string labelName)
        {
            _myGroupBox _box = new _myGroupBox();
            _screenItem _item = new _screenItem() { _name = fieldName, _kind = _kindGroup, _control = _box, _row = row, _column = column, _rowSpan = Math.Max(1, groupRows) + 1, _columnSpan = Math.Max(1, columnSpan), _isQuery = isQuery, _labelKey = labelName, _groupRows = Math.Max(1, groupRows), _groupColumns = Math.Max(1, groupColumns) };
            _addItem(_item);
            return _box;
        }

        /// <summary>
        /// Adds a radio button at a row and column inside a group box of _addGroupBox, with the
        /// value the group takes while it is checked.
        /// </summary>
        public _myRadioButton _addRadioButtonOnGroupBox(int row, int column, _myGroupBox groupBox, string fieldName, int value, bool check, string labelName)
        {
            _myRadioButton _radio = new _myRadioButton();
            _radio.__row = row;
            _radio.__column = column;
            _radio.__value = value;
            _radio.__name = fieldName;
            _radio.__resource_name = labelName ?? fieldName;
            _radio.Text = _labelText(fieldName, labelName);
            _radio.Checked = check;
            _radio.AutoEllipsis = true;
            _radio.Tag = check;
            _radio.CheckedChanged += delegate (object sender, EventArgs e)
            {
                if (!_settingValue)
                {
                    _isChange = true;
                }
            };
            groupBox.Controls.Add(_radio);
            foreach (_screenItem _item in _items)
            {
                if (_item._control == groupBox)
                {
                    _item._radios.Add(_radio);
                }
            }
            _arrange();
            return _radio;
        }

        void _setUpTextBox(_myTextBox box, string fieldName, int iconNumber)
        {
            box._name = fieldName;
            box._iconNumber = iconNumber;
            box._valueCommitted += delegate (object sender, EventArgs e)
            {
                _isChange = true;
                _raiseTextBoxChanged(box);
            };
            if (!(box is _myDateBox))
            {
                box._iconClick += delegate (object sender, EventArgs e)
                {
                    _searchPressed(box);
                };
            }
        }

        void _addItem(_screenItem item)
        {
            if (item._kind == _kindText || item._kind == _kindDate || item._kind == _kindNumber || item._kind == _kindCombo)
            {
                item._label = new _myLabel();
                item._label._field_name = item._name;
                item._label.AutoEllipsis = true;
                item._label.TextAlign = ContentAlignment.MiddleLeft;
                this.Controls.Add(item._label);
                if (item._control is _myTextBox)
                {
                    ((_myTextBox)item._control)._label = item._label;
                }
            }
            this.Controls.Add(item._control);
            _items.Add(item);
            _arrange();
        }

        #endregion

        #region layout

        string _resourceText(string key)
        {
            if (key == null)
            {
                return "";
            }
            if (_table_name != null && _table_name.Length > 0)
            {
                string _withTable = _table_name + "." + key;
                string _text = _myGlobal._resource(_withTable);
                if (_text != null && _text.Length > 0 && !_text.Equals(_withTable))
                {
                    return _text;
                }
            }
            return _myGlobal._resource(key) ?? key;
        }

        /// <summary>
        /// Label text: the resource of the label name (else of the field), or the label name itself
        /// while _getResource is off.
        /// </summary>
        string _labelText(string fieldName, string labelName)
        {
            string _key = (labelName != null && labelName.Length > 0) ? labelName : fieldName;
            return (_getResource) ? _resourceText(_key) : _key;
        }

        string _itemLabel(_screenItem item)
        {
            return (item._labelFixed != null) ? item._labelFixed : _labelText(item._name, item._labelKey);
        }

        int _rowHeight
        {
            get { return Math.Max(24, this.Font.Height + 12); }
        }

        int _columnCount
        {
            get
            {
                int _count = Math.Max(1, _maxColumn);
                foreach (_screenItem _item in _items)
                {
                    _count = Math.Max(_count, _item._column + 1);
                }
                return _count;
            }
        }

        int _neededHeight
        {
            get
            {
                int _rows = 0;
                foreach (_screenItem _item in _items)
                {
                    _rows = Math.Max(_rows, _item._row + _item._rowSpan);
                }
                return _rows * _rowHeight + 6;
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return new Size(Math.Max(this.Width, 100), _neededHeight);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            _arrange();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            _arrange();
        }

        /// <summary>
        /// Places every label and box by its row and column, and the tab order row by row.
        /// </summary>
        void _arrange()
        {
            if (_arranging)
            {
                return;
            }
            _arranging = true;
            try
            {
                int _columns = _columnCount;
                int _rowHeight = this._rowHeight;
                int _columnWidth = Math.Max(60, (this.ClientSize.Width - 8) / _columns);
                int _labelWidth = 0;
                foreach (_screenItem _item in _items)
                {
                    if (_item._label != null)
                    {
                        _item._label.Text = _itemLabel(_item);
                        _labelWidth = Math.Max(_labelWidth, TextRenderer.MeasureText(_item._label.Text, this.Font).Width + 8);
                    }
                }
                _labelWidth = Math.Min(_labelWidth, _columnWidth * 2 / 5);
                List<_screenItem> _order = new List<_screenItem>(_items);
                _order.Sort(delegate (_screenItem a, _screenItem b) { return (a._row != b._row) ? a._row.CompareTo(b._row) : (a._column != b._column ? a._column.CompareTo(b._column) : _items.IndexOf(a).CompareTo(_items.IndexOf(b))); });
                int _tabIndex = 0;
                foreach (_screenItem _item in _order)
                {
                    int _span = Math.Max(1, Math.Min(_item._columnSpan, _columns - _item._column));
                    int _x = 4 + _item._column * _columnWidth;
                    int _y = 3 + _item._row * _rowHeight;
                    int _width = _span * _columnWidth - 6;
                    int _height = _item._rowSpan * _rowHeight - 4;
                    if (_item._label != null)
                    {
                        _item._label.SetBounds(_x, _y, _labelWidth, _rowHeight - 4);
                        _item._label.TabIndex = _tabIndex++;
                    }
                    switch (_item._kind)
                    {
                        case _kindGroup:
                            _item._control.Text = _itemLabel(_item);
                            _item._control.SetBounds(_x, _y, _width, _height);
                            int _radioWidth = Math.Max(40, (_width - 12) / _item._groupColumns);
                            foreach (_myRadioButton _radio in _item._radios)
                            {
                                _radio.SetBounds(8 + _radio.__column * _radioWidth, this.Font.Height + 4 + _radio.__row * _rowHeight, _radioWidth - 4, _rowHeight - 4);
                            }
                            break;
                        case _kindCheck:
                            _item._control.Text = _itemLabel(_item);
                            _item._control.SetBounds(_x + _labelWidth, _y, Math.Max(20, _width - _labelWidth), _rowHeight - 4);
                            break;
                        default:
                            int _boxHeight = (_item._rowSpan > 1) ? _height : _item._control.Height;
                            _item._control.SetBounds(_x + _labelWidth, _y, Math.Max(20, _width - _labelWidth), _boxHeight);
                            break;
                    }
                    _item._control.TabIndex = _tabIndex++;
                }
                if (this.AutoSize && this.Height != _neededHeight && this.Dock != DockStyle.Fill)
                {
                    this.Height = _neededHeight;
                }
            }
            finally
            {
                _arranging = false;
            }
        }

        /// <summary>
        /// Lays the screen out again (after boxes were added or labels changed).
        /// </summary>
        public void _refresh()
        {
            _arrange();
            this.Invalidate();
        }

        #endregion

        #region values by field name

        _screenItem _find(string fieldName)
        {
            foreach (_screenItem _item in _items)
            {
                if (string.Equals(_item._name, fieldName, StringComparison.OrdinalIgnoreCase))
                {
                    return _item;
                }
            }
            return null;
        }

        /// <summary>
        /// The box of a field (a _myTextBox for text, date and number boxes), null when none.
        /// </summary>
        public Control _getControl(string fieldName)
        {
            _screenItem _item = _find(fieldName);
            return (_item == null) ? null : _item._control;
        }

        public string _getLabelName(string fieldName)
        {
            _screenItem _item = _find(fieldName);
            return (_item == null) ? "" : _itemLabel(_item);
        }

        /// <summary>
        /// Replaces the label of a field with the resource of text.
        /// </summary>
        public void _changeResource(string fieldName, string text)
        {
            _screenItem _item = _find(fieldName);
            if (_item != null)
            {
                _item._labelFixed = (_getResource) ? _resourceText(text) : text;
                _arrange();
            }
        }

        public void _enabedControl(string fieldName, bool value)
        {
            _screenItem _item = _find(fieldName);
            if (_item != null)
            {
                _item._control.Enabled = value;
            }
        }

        /// <summary>
        /// The search of a text box opens this search screen (with extraWhere as a filter).
        /// </summary>
        public void _setTextboxSearchSceen(string fieldName, string searchScreen)
        {
            _setTextboxSearchSceen(fieldName, searchScreen, "", false, 0);
        }

        public void _setTextboxSearchSceen(string fieldName, string searchScreen, string extraWhere)
        {
            _setTextboxSearchSceen(fieldName, searchScreen, extraWhere, false, 0);
        }

        public void _setTextboxSearchSceen(string fieldName, string searchScreen, string extraWhere, bool option, int option2)
        {
            _screenItem _item = _find(fieldName);
            if (_item != null)
            {
                _item._searchScreen = searchScreen;
                _item._searchExtraWhere = extraWhere ?? "";
                _item._searchOption = option;
                _item._searchOption2 = option2;
            }
        }

        /// <summary>
        /// Opens the search list of _setTextboxSearchSceen for a box; written with the search
        /// lists (_searchDataFull).
        /// </summary>
        partial void _startSearchScreen(_myTextBox textBox, string searchScreen, string extraWhere, bool option, int option2);

        void _searchPressed(_myTextBox box)
        {
            if (_textBoxSearch != null)
            {
                _textBoxSearch(box);
            }
            _screenItem _item = _find(box._name);
            if (_item != null && _item._searchScreen != null)
            {
                _startSearchScreen(box, _item._searchScreen, _item._searchExtraWhere, _item._searchOption, _item._searchOption2);
            }
        }

        void _raiseTextBoxChanged(_myTextBox box)
        {
            if (_textBoxChanged != null)
            {
                // The callers take the sender as the inner text box (its Parent is the _myTextBox).
                _textBoxChanged(box.textBox, box._name);
            }
        }

        public string _getDataStr(string fieldName)
        {
            _screenItem _item = _find(fieldName);
            if (_item == null)
            {
                return "";
            }
            switch (_item._kind)
            {
                case _kindDate:
                    DateTime _date = ((_myDateBox)_item._control)._dateValue;
                    return (_date.Year < 1000) ? "" : _myGlobal._convertDateToQuery(_date);
                case _kindNumber:
                    return ((_myNumberBox)_item._control)._numberValue.ToString(CultureInfo.InvariantCulture);
                case _kindCombo:
                    return ((ComboBox)_item._control).SelectedIndex.ToString(CultureInfo.InvariantCulture);
                case _kindCheck:
                    return (((CheckBox)_item._control).Checked) ? "1" : "0";
                case _kindGroup:
                    foreach (_myRadioButton _radio in _item._radios)
                    {
                        if (_radio.Checked)
                        {
                            return (_radio.__value == null) ? "" : _radio.__value.ToString();
                        }
                    }
                    return "";
                default:
                    return ((_myTextBox)_item._control)._textFirst;
            }
        }

        /// <summary>
        /// Sets a value from text (a date, a number, a combo index, 1/0 for a check box, a radio
        /// value) and, for a text, date or number box whose text changed, raises _textBoxChanged.
        /// </summary>
        public void _setDataStr(string fieldName, string value)
        {
            _screenItem _item = _find(fieldName);
            if (_item == null)
            {
                return;
            }
            value = value ?? "";
            if (_item._control is _myTextBox)
            {
                _myTextBox _box = (_myTextBox)_item._control;
                string _before = _box.textBox.Text;
                _setValue(_item, value);
                if (!_box.textBox.Text.Equals(_before))
                {
                    _raiseTextBoxChanged(_box);
                }
                return;
            }
            _setValue(_item, value);
        }

        /// <summary>
        /// Sets the code of a text box with the description shown beside it; raises
        /// _textBoxChanged unless noEvent.
        /// </summary>
        public void _setDataStr(string fieldName, string value, string textSecond, bool noEvent)
        {
            _screenItem _item = _find(fieldName);
            if (_item == null)
            {
                return;
            }
            _setValue(_item, value ?? "");
            if (_item._control is _myTextBox)
            {
                _myTextBox _box = (_myTextBox)_item._control;
                _box._textSecond = textSecond ?? "";
                if (!noEvent)
                {
                    _raiseTextBoxChanged(_box);
                }
            }
        }

        void _setValue(_screenItem item, object value)
        {
            bool _before = _settingValue;
            _settingValue = true;
            try
            {
                switch (item._kind)
                {
                    case _kindDate:
                        ((_myDateBox)item._control)._dateValue = _toDate(value);
                        break;
                    case _kindNumber:
                        ((_myNumberBox)item._control)._numberValue = _toDecimal(value);
                        break;
                    case _kindCombo:
                        ComboBox _combo = (ComboBox)item._control;
                        int _index = (int)_toDecimal(value);
                        _combo.SelectedIndex = (_index >= 0 && _index < _combo.Items.Count) ? _index : -1;
                        break;
                    case _kindCheck:
                        ((CheckBox)item._control).Checked = (value is bool) ? (bool)value : _toDecimal(value) != 0M;
                        break;
                    case _kindGroup:
                        string _text = (value == null) ? "" : value.ToString();
                        foreach (_myRadioButton _radio in item._radios)
                        {
                            if (_radio.__value != null && _radio.__value.ToString().Equals(_text))
                            {
                                _radio.Checked = true;
                            }
                        }
                        break;
                    default:
                        _myTextBox _box = (_myTextBox)item._control;
                        _box._textFirst = (value is DateTime) ? _myDateBox._dateText((DateTime)value) : ((value == null) ? "" : Convert.ToString(value, CultureInfo.InvariantCulture));
                        break;
                }
                if (item._control is _myTextBox)
                {
                    ((_myTextBox)item._control)._valueSetByCode();
                }
            }
            finally
            {
                _settingValue = _before;
            }
            // A value set by code is not the user's change: leaving the box must not report it.
            if (item._control is _myTextBox)
            {
                ((_myTextBox)item._control)._acceptValue();
            }
        }

        static DateTime _toDate(object value)
        {
            if (value is DateTime)
            {
                return (DateTime)value;
            }
            return _myDateBox._parseDate((value == null) ? "" : value.ToString());
        }

        static decimal _toDecimal(object value)
        {
            if (value == null || value is DBNull)
            {
                return 0M;
            }
            if (value is decimal)
            {
                return (decimal)value;
            }
            if (value is bool)
            {
                return ((bool)value) ? 1M : 0M;
            }
            if (value is string)
            {
                return _myGlobal._decimalPhase(((string)value).Replace(",", ""));
            }
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The date of a date box (or a text box holding a date); DateTime.MinValue when empty.
        /// </summary>
        public DateTime _getDataDate(string fieldName)
        {
            _screenItem _item = _find(fieldName);
            if (_item == null)
            {
                return new DateTime();
            }
            if (_item._control is _myDateBox)
            {
                return ((_myDateBox)_item._control)._dateValue;
            }
            return _toDate(_getDataStr(fieldName));
        }

        /// <summary>
        /// Sets a date (a DateTime, null for empty, or a date text); a text box takes the text.
        /// </summary>
        public void _setDataDate(string fieldName, object value)
        {
            _screenItem _item = _find(fieldName);
            if (_item == null)
            {
                return;
            }
            if (_item._kind == _kindText && value is string)
            {
                _setValue(_item, value);
                return;
            }
            _setValue(_item, (value == null) ? new DateTime() : _toDate(value));
        }

        public decimal _getDataNumber(string fieldName)
        {
            _screenItem _item = _find(fieldName);
            if (_item == null)
            {
                return 0M;
            }
            if (_item._control is _myNumberBox)
            {
                return ((_myNumberBox)_item._control)._numberValue;
            }
            return _toDecimal(_getDataStr(fieldName));
        }

        public void _setDataNumber(string fieldName, decimal value)
        {
            _screenItem _item = _find(fieldName);
            if (_item != null)
            {
                _setValue(_item, value);
            }
        }

        public void _setComboBox(string fieldName, int index)
        {
            _screenItem _item = _find(fieldName);
            if (_item != null)
            {
                _setValue(_item, index);
            }
        }

        public void _setCheckBox(string fieldName, bool value)
        {
            _screenItem _item = _find(fieldName);
            if (_item != null)
            {
                _setValue(_item, value);
            }
        }

        /// <summary>
        /// Checks the radio button of a group box whose value is value.
        /// </summary>
        public void _setGroupbox(string fieldName, string value)
        {
            _screenItem _item = _find(fieldName);
            if (_item != null)
            {
                _setValue(_item, value);
            }
        }

        /// <summary>
        /// The value as an SQL literal: quoted text, a quoted date or null when empty, a plain
        /// number, a combo index, 1/0 for a check box.
        /// </summary>
        public string _getDataStrQuery(string fieldName)
        {
            _screenItem _item = _find(fieldName);
            if (_item == null)
            {
                return "''";
            }
            return _queryValue(_item);
        }

        string _queryValue(_screenItem item)
        {
            string _value = _getDataStr(item._name);
            switch (item._kind)
            {
                case _kindDate:
                    return (_value.Length == 0) ? "null" : "'" + _value + "'";
                case _kindNumber:
                case _kindCombo:
                case _kindCheck:
                    return _value;
                case _kindGroup:
                    decimal _number;
                    return (decimal.TryParse(_value, NumberStyles.Number, CultureInfo.InvariantCulture, out _number)) ? _value : "'" + _value.Replace("'", "''") + "'";
                default:
                    return "'" + _value.Replace("'", "''") + "'";
            }
        }

        /// <summary>
        /// [0] the field names and [1] the matching SQL values of every box added with isQuery,
        /// comma separated, for "insert into t(" + [0] + ") values (" + [1] + ")".
        /// </summary>
        public ArrayList _createQueryForDatabase()
        {
            StringBuilder _fields = new StringBuilder();
            StringBuilder _values = new StringBuilder();
            foreach (_screenItem _item in _items)
            {
                if (!_item._isQuery)
                {
                    continue;
                }
                if (_fields.Length > 0)
                {
                    _fields.Append(",");
                    _values.Append(",");
                }
                _fields.Append(_item._name);
                _values.Append(_queryValue(_item));
            }
            ArrayList _result = new ArrayList();
            _result.Add(_fields.ToString());
            _result.Add(_values.ToString());
            return _result;
        }

        /// <summary>
        /// "" when every box added with emptyAllowed false has a value, else a message naming the
        /// empty ones, one per line.
        /// </summary>
        public string _checkEmtryField()
        {
            StringBuilder _result = new StringBuilder();
            foreach (_screenItem _item in _items)
            {
                if (_item._emptyAllowed)
                {
                    continue;
                }
                bool _empty = (_item._kind == _kindDate) ? ((_myDateBox)_item._control)._dateValue.Year < 1000 : _getDataStr(_item._name).Trim().Length == 0;
                if (_empty)
                {
                    if (_result.Length > 0)
                    {
                        _result.Append(Environment.NewLine);
                    }
                    _result.Append(_myGlobal._resource("ยังไม่ได้ป้อนข้อมูล") + " : " + _itemLabel(_item));
                }
            }
            return _result.ToString();
        }

        /// <summary>
        /// Fills the boxes from the first row of a table, by column name, without raising
        /// _textBoxChanged.
        /// </summary>
        public void _loadData(DataTable table)
        {
            if (table == null || table.Rows.Count == 0)
            {
                return;
            }
            DataRow _row = table.Rows[0];
            foreach (_screenItem _item in _items)
            {
                int _column = table.Columns.IndexOf(_item._name);
                if (_column == -1)
                {
                    continue;
                }
                object _value = _row[_column];
                if (_item._kind == _kindDate && !(_value is DateTime))
                {
                    _value = (_value == null || _value is DBNull || _value.ToString().Trim().Length == 0) ? new DateTime() : _myGlobal._convertDateFromQuery(_value.ToString());
                }
                _setValue(_item, (_value is DBNull) ? null : _value);
            }
        }

        /// <summary>
        /// The values as a JSON object keyed by field name; asText gives every value as the text
        /// shown on the screen.
        /// </summary>
        public JObject _getJson(bool asText)
        {
            JObject _result = new JObject();
            foreach (_screenItem _item in _items)
            {
                if (asText)
                {
                    _result[_item._name] = (_item._kind == _kindCombo) ? ((ComboBox)_item._control).Text : ((_item._control is _myTextBox) ? ((_myTextBox)_item._control).textBox.Text : _getDataStr(_item._name));
                    continue;
                }
                switch (_item._kind)
                {
                    case _kindDate:
                        string _date = _getDataStr(_item._name);
                        _result[_item._name] = (_date.Length == 0) ? null : _date;
                        break;
                    case _kindNumber:
                        _result[_item._name] = _getDataNumber(_item._name);
                        break;
                    case _kindCombo:
                    case _kindCheck:
                        _result[_item._name] = (int)_getDataNumber(_item._name);
                        break;
                    default:
                        _result[_item._name] = _getDataStr(_item._name);
                        break;
                }
            }
            return _result;
        }

        /// <summary>
        /// Empties every box (check boxes and radio buttons back to their first state), then
        /// raises _afterClear.
        /// </summary>
        public virtual void _clear()
        {
            foreach (_screenItem _item in _items)
            {
                switch (_item._kind)
                {
                    case _kindCheck:
                        _setValue(_item, _item._checkDefault);
                        break;
                    case _kindCombo:
                        _setValue(_item, 0);
                        break;
                    case _kindGroup:
                        foreach (_myRadioButton _radio in _item._radios)
                        {
                            if (_radio.Tag is bool && (bool)_radio.Tag)
                            {
                                _setValue(_item, _radio.__value);
                            }
                        }
                        break;
                    case _kindDate:
                        _setValue(_item, new DateTime());
                        break;
                    case _kindNumber:
                        _setValue(_item, 0M);
                        break;
                    default:
                        _setValue(_item, "");
                        ((_myTextBox)_item._control)._textSecond = "";
                        ((_myTextBox)_item._control)._textLast = "";
                        break;
                }
            }
            _isChange = false;
            if (_afterClear != null)
            {
                _afterClear(this);
            }
        }

        /// <summary>
        /// Puts the focus on the first enabled box.
        /// </summary>
        public void _focusFirst()
        {
            Control _first = null;
            foreach (_screenItem _item in _items)
            {
                if (_item._control.Enabled && _item._control.Visible && (_first == null || _item._control.TabIndex < _first.TabIndex))
                {
                    _first = _item._control;
                }
            }
            if (_first is _myTextBox)
            {
                ((_myTextBox)_first).textBox.Focus();
            }
            else if (_first != null)
            {
                _first.Focus();
            }
        }

        #endregion
    }
}
