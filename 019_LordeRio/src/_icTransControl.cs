/*
 * Edits the stock documents of one document type. Picking a row in the left list makes
 * _loadDocument read ic_trans and ic_trans_detail into the header screen, the line grid and the
 * totals screen. Edits to the header, the grid and the totals all go through _calcTotal, which
 * works out the disabled total boxes again. Saving checks the screen and builds one batch: for a
 * loaded document it first deletes the old rows under _oldDocNo, then inserts the header row and
 * one detail row per line that has an item code. After that the item codes and document numbers go
 * to _processThread on a background thread, the list is refreshed and a new document starts.
 * _oldDocNo, _creatorCode and _createDateTime are the state that load leaves for save, and the
 * _transControlType setter fixes the trans_flag that every query and delete filters on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MyLib;

namespace LordeRio
{
    /// <summary>
    /// Document screen of one document type (_transControlType): the documents of the type on the
    /// left (_myManageData1: New, Close, pick one to edit), the document on the right: its header
    /// (_icTransScreenTop), its item lines (_icTransItemGrid), the strip under them
    /// (_icTransItemGridButtom) and the totals (_icTransScreenBottom, worked out by
    /// _icTransProcess). Save writes ic_trans and ic_trans_detail in one transaction and then runs
    /// the follow-up process of the document (_processThread) on a background thread; Delete
    /// removes the document the same way.
    /// </summary>
    public class _icTransControl : UserControl
    {
        string __menuName = "";
        /// <summary>
        /// Starts at the empty type, so _transFlag and _calcFlag are worked out for that type until
        /// the _transControlType setter runs.
        /// </summary>
        _g.g._transControlTypeEnum __transControlType = _g.g._transControlTypeEnum.ว่าง;
        Label _titleLabel;
        /// <summary>Number of the document on the screen as it was saved; "" for a new one.</summary>
        string _oldDocNo = "";
        /// <summary>Who made the document on the screen and when (kept when it is saved again).</summary>
        string _creatorCode = "";
        /// <summary>
        /// Stays DBNull for a new document; on a save of a loaded document it holds whatever the
        /// header row had, and that value is written back as is.
        /// </summary>
        object _createDateTime = DBNull.Value;

        public MyLib._myManageData _myManageData1;
        public _icTransScreenTopControl _icTransScreenTop;
        public _icTransItemGridControl _icTransItemGrid;
        public _ictransItemGridButtomControl _icTransItemGridButtom;
        /// <summary>Totals of the document: the discount word and VAT rate are entered, the rest is worked out.</summary>
        public MyLib._myScreen _icTransScreenBottom;
        /// <summary>The follow-up process started by the last save or delete (null before one).</summary>
        public Thread _processThreadLast = null;

        /// <summary>
        /// Builds and wires the controls only; the document type and the first new document come
        /// from the _transControlType setter.
        /// </summary>
        public _icTransControl()
        {
            _myManageData1 = new MyLib._myManageData();
            _myManageData1.Dock = DockStyle.Fill;
            _myManageData1._newDataClick += new NewDataEvent(_newDocument);
            _myManageData1._loadDataToScreen += new LoadDataToScreen(_myManageData1__loadDataToScreen);
            // Closing the list disposes this whole control, not just the list.
            _myManageData1._closeScreen += new CloseScreenEvent(delegate { this.Dispose(); });

            ToolStrip _toolStrip = new ToolStrip();
            _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _toolStrip.Dock = DockStyle.Top;
            // The returned strings are dropped here; _saveDocument shows its reasons itself
            // through _message.
            _toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("บันทึก"), null, delegate { _saveDocument(); }));
            _toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("ลบ"), null, delegate { _deleteDocument(); }));

            _titleLabel = new Label();
            _titleLabel.Dock = DockStyle.Top;
            _titleLabel.Height = 24;
            _titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            _titleLabel.Font = new Font(this.Font, FontStyle.Bold);

            _icTransScreenTop = new _icTransScreenTopControl();
            _icTransScreenTop.Dock = DockStyle.Top;
            _icTransScreenTop.AutoSize = true;
            _icTransScreenTop._managerData = _myManageData1;
            _icTransScreenTop._calcTotal += delegate { _calcTotal(); };
            _icTransScreenTop._textBoxChanged += new TextBoxChangedHandler(_icTransScreenTop__textBoxChanged);
            // Only a change of VAT type affects the totals, because _vatType is read from that
            // combo; other combos leave them alone.
            _icTransScreenTop._comboBoxSelectIndexChanged += delegate (object sender, string name)
            {
                if (name.Equals(_g.d.ic_trans._vat_type))
                {
                    _calcTotal();
                }
            };

            _icTransItemGrid = new _icTransItemGridControl();
            _icTransItemGrid.Dock = DockStyle.Fill;
            // Every recalculation inside the grid leads to a recalculation of the document totals.
            _icTransItemGrid._afterCalcTotal += delegate { _calcTotal(); };
            _icTransScreenTop._icTransItemGrid = _icTransItemGrid;

            _icTransItemGridButtom = new _ictransItemGridButtomControl();
            _icTransItemGridButtom.Dock = DockStyle.Bottom;
            _icTransItemGridButtom.Height = 24;

            _icTransScreenBottom = new MyLib._myScreen();
            _icTransScreenBottom._table_name = _g.d.ic_trans._table;
            _icTransScreenBottom._getResource = false;
            _icTransScreenBottom._maxColumn = 4;
            _icTransScreenBottom.Dock = DockStyle.Bottom;
            _icTransScreenBottom.AutoSize = true;
            // Two rows (0 and 1) of four columns; of the eight boxes only the discount word and
            // the VAT rate stay editable.
            _icTransScreenBottom._addNumberBox(0, 0, 1, 0, _g.d.ic_trans._total_value, 1, 2, true, null, false, "มูลค่าสินค้า");
            _icTransScreenBottom._addTextBox(0, 1, 1, 0, _g.d.ic_trans._discount_word, 1, 50, 0, true, false, true, false, false, "ส่วนลด");
            _icTransScreenBottom._addNumberBox(0, 2, 1, 0, _g.d.ic_trans._total_discount, 1, 2, true, null, false, "มูลค่าส่วนลด");
            _icTransScreenBottom._addNumberBox(0, 3, 1, 0, _g.d.ic_trans._total_except_vat, 1, 2, true, null, false, "ยกเว้นภาษี");
            _icTransScreenBottom._addNumberBox(1, 0, 1, 0, _g.d.ic_trans._total_before_vat, 1, 2, true, null, false, "ก่อนภาษี");
            _icTransScreenBottom._addNumberBox(1, 1, 1, 0, _g.d.ic_trans._vat_rate, 1, 2, true, null, false, "อัตราภาษี %");
            _icTransScreenBottom._addNumberBox(1, 2, 1, 0, _g.d.ic_trans._total_vat_value, 1, 2, true, null, false, "ภาษีมูลค่าเพิ่ม");
            _icTransScreenBottom._addNumberBox(1, 3, 1, 0, _g.d.ic_trans._total_amount, 1, 2, true, null, false, "รวมทั้งสิ้น");
            // These six boxes are disabled so that only _calcTotal fills them.
            foreach (string _field in new string[] { _g.d.ic_trans._total_value, _g.d.ic_trans._total_discount, _g.d.ic_trans._total_except_vat, _g.d.ic_trans._total_before_vat, _g.d.ic_trans._total_vat_value, _g.d.ic_trans._total_amount })
            {
                _icTransScreenBottom._enabedControl(_field, false);
            }
            _icTransScreenBottom._textBoxChanged += delegate (object sender, string name)
            {
                // Only the two editable inputs start a recalculation.
                if (name.Equals(_g.d.ic_trans._discount_word) || name.Equals(_g.d.ic_trans._vat_rate))
                {
                    _calcTotal();
                }
            };

            // Docked controls are laid out from the last added to the first, so the toolbar takes
            // the top edge, then the title, then the header; the totals take the bottom, the strip
            // sits above them, and the grid, added first, fills the rest.
            _myManageData1._form2.Controls.Add(_icTransItemGrid);
            _myManageData1._form2.Controls.Add(_icTransItemGridButtom);
            _myManageData1._form2.Controls.Add(_icTransScreenBottom);
            _myManageData1._form2.Controls.Add(_icTransScreenTop);
            _myManageData1._form2.Controls.Add(_titleLabel);
            _myManageData1._form2.Controls.Add(_toolStrip);
            this.Controls.Add(_myManageData1);
            this.Size = new Size(1000, 650);
        }

        /// <summary>Name of the menu entry that opened the screen (its title).</summary>
        public string _menuName
        {
            get { return __menuName; }
            set
            {
                // Null becomes "", so the title is never null.
                __menuName = value ?? "";
                _titleLabel.Text = __menuName;
            }
        }

        /// <summary>Document type of the screen: setting it sets up the header, lines and list for it and starts a new document.</summary>
        public _g.g._transControlTypeEnum _transControlType
        {
            get { return __transControlType; }
            set
            {
                __transControlType = value;
                // The children get the type before the list format is loaded and before
                // _newDocument runs, so the new document uses this type's header and columns.
                _icTransScreenTop._icTransControlType = value;
                _icTransScreenTop._screen_code = _screenCode(value);
                _icTransItemGrid._icTransControlType = value;
                _icTransItemGridButtom._icTransControlType = value;
                _myManageData1._dataList._loadViewFormat(_g.g._transGlobalTemplate._transTemplate(value), _myGlobal._userSearchScreenGroup, false);
                // The list shows only documents whose trans_flag belongs to this type.
                _myManageData1._dataList._extraWhere = _g.d.ic_trans._table + "." + _g.d.ic_trans._trans_flag + "=" + _transFlag.ToString();
                _myManageData1._dataList._referFieldAdd(_g.d.ic_trans._doc_no, 1);
                // Setting the type always throws away what was on the screen.
                _newDocument();
            }
        }

        /// <summary>erp_doc_format.screen_code of the formats of a document type ("" lists every format).</summary>
        static string _screenCode(_g.g._transControlTypeEnum transType)
        {
            // Only the asset sale has its own code; every other type gets "".
            switch (transType)
            {
                case _g.g._transControlTypeEnum.ขายทรัพย์สิน:
                    return "AS";
            }
            return "";
        }

        int _transFlag
        {
            // The value kept in the trans_flag columns; load, save, delete and _savedItems all
            // filter on it.
            get { return _g.g._transFlagGlobal._transFlag(__transControlType); }
        }

        /// <summary>1 for lines that bring goods in (purchase side), -1 for those that take them out.</summary>
        int _calcFlag
        {
            get
            {
                _g.g._transTypeEnum _side = _g.g._transTypeGlobal._transType(__transControlType);
                // Any type not on the purchase side gives -1, including one with no side, so a
                // sale line is stored with calc_flag -1.
                return (_side == _g.g._transTypeEnum.ซื้อ) ? 1 : -1;
            }
        }

        _g.g._vatTypeEnum _vatType
        {
            get { return (_g.g._vatTypeEnum)_myGlobal._intPhase(_icTransScreenTop._getDataStr(_g.d.ic_trans._vat_type)); }
        }

        /// <summary>An empty document of today with the company's VAT rate.</summary>
        public void _newDocument()
        {
            // Clearing these three makes the next save an insert: it checks for a duplicate
            // number, deletes nothing and records the current user as creator.
            _oldDocNo = "";
            _creatorCode = "";
            _createDateTime = DBNull.Value;
            _icTransScreenTop._newDocument();
            _icTransItemGrid._clear();
            _icTransScreenBottom._clear();
            // _clear also empties the VAT rate, so it is set again from the company profile.
            _icTransScreenBottom._setDataNumber(_g.d.ic_trans._vat_rate, _g.g._companyProfile._vat_rate);
            // Totals of an empty grid, so the totals screen starts from the worked-out values of
            // no lines.
            _calcTotal();
        }

        /// <summary>Works the totals out from the lines, the discount word, the VAT type and rate.</summary>
        public icTransProcessResult _calcTotal()
        {
            _icTransProcess _process = new _icTransProcess(_g.g._companyProfile._item_amount_decimal, 1, 1, _vatType, false);
            // The result is written into the disabled boxes and also returned, so _saveDocument
            // can work the totals out just before it reads the totals screen.
            icTransProcessResult _result = _process._vatCalc(_icTransItemGrid._sumAmount(0), _icTransItemGrid._sumAmount(1), _icTransScreenBottom._getDataStr(_g.d.ic_trans._discount_word), _icTransScreenBottom._getDataNumber(_g.d.ic_trans._vat_rate), 0M, 0M);
            _icTransScreenBottom._setDataNumber(_g.d.ic_trans._total_value, _result.total_value);
            _icTransScreenBottom._setDataNumber(_g.d.ic_trans._total_discount, _result.total_discount);
            _icTransScreenBottom._setDataNumber(_g.d.ic_trans._total_except_vat, _result.total_except_vat);
            _icTransScreenBottom._setDataNumber(_g.d.ic_trans._total_before_vat, _result.total_before_vat);
            _icTransScreenBottom._setDataNumber(_g.d.ic_trans._total_vat_value, _result.total_vat_value);
            _icTransScreenBottom._setDataNumber(_g.d.ic_trans._total_amount, _result.total_amount);
            return _result;
        }

        /// <summary>Partner name beside its code, from the table of the partner lookup.</summary>
        void _icTransScreenTop__textBoxChanged(object sender, string name)
        {
            // The name is only looked up when the partner code changes; warnings are wanted while
            // the user types.
            if (name.Equals(_g.d.ic_trans._cust_code))
            {
                _partnerName(true);
            }
        }

        void _partnerName(bool warning)
        {
            // The search setup of the partner code for this screen code names, at index 1, the
            // table that holds partner names.
            ArrayList _list = new VelreTecobal._searchProperties()._setColumnSearch(_g.d.ic_trans._cust_code, 0, "", _icTransScreenTop._screen_code);
            string _code = _icTransScreenTop._getDataStr(_g.d.ic_trans._cust_code);
            // Nothing is looked up with fewer than two entries or an empty code, and the name box
            // keeps what it had.
            if (_list.Count < 2 || _code.Length == 0)
            {
                return;
            }
            string _table = _list[1].ToString();
            // The code matches regardless of case because both sides are put through upper().
            DataSet _data = _queryParameter._query(_myGlobal._databaseName, "select name_1 from " + _table + " where upper(code)=upper(?)", _code);
            _icTransScreenTop._searchAndWarning(_g.d.ic_trans._cust_code, _data, warning);
        }

        bool _myManageData1__loadDataToScreen(object rowData, string whereString, bool forEdit)
        {
            // Any row that is not a GridRowData loads nothing and reports false.
            GridRowData _row = rowData as GridRowData;
            if (_row == null)
            {
                return false;
            }
            foreach (KeyValuePair<string, object> _pair in _row)
            {
                // The document number may come with the table name in front or without it; the
                // first key that matches is the one loaded.
                if (_pair.Key.Equals(_g.d.ic_trans._table + "." + _g.d.ic_trans._doc_no, StringComparison.OrdinalIgnoreCase) || _pair.Key.Equals(_g.d.ic_trans._doc_no, StringComparison.OrdinalIgnoreCase))
                {
                    return _loadDocument(Convert.ToString(_pair.Value));
                }
            }
            return false;
        }

        /// <summary>Shows a saved document of the type for edit; false when there is none.</summary>
        public bool _loadDocument(string docNo)
        {
            // Filtering on trans_flag as well means a number that exists only under another
            // document type is not found here.
            DataSet _header = _queryParameter._query(_myGlobal._databaseName, "select * from " + _g.d.ic_trans._table + " where " + _g.d.ic_trans._doc_no + "=? and " + _g.d.ic_trans._trans_flag + "=?", docNo ?? "", _transFlag);
            if (_header.Tables.Count == 0 || _header.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            // Lines come back in line_number order, which is the 0-based order _saveDocument wrote
            // them in.
            DataSet _detail = _queryParameter._query(_myGlobal._databaseName, "select * from " + _g.d.ic_trans_detail._table + " where " + _g.d.ic_trans_detail._doc_no + "=? and " + _g.d.ic_trans_detail._trans_flag + "=? order by " + _g.d.ic_trans_detail._line_number, docNo, _transFlag);
            _icTransScreenTop._loadDocument(_header.Tables[0]);
            // No warning here, so loading a document whose partner is missing does not pop up a
            // message.
            _partnerName(false);
            _icTransScreenBottom._clear();
            _icTransScreenBottom._loadData(_header.Tables[0]);
            if (_detail.Tables.Count > 0)
            {
                _icTransItemGrid._loadFromDataTable(_detail.Tables[0]);
            }
            else
            {
                _icTransItemGrid._clear();
            }
            // These are set only after a successful load; a failed load leaves the previous
            // document's state as it was.
            _oldDocNo = docNo;
            _creatorCode = _header.Tables[0].Rows[0][_g.d.ic_trans._creator_code].ToString();
            _createDateTime = _header.Tables[0].Rows[0][_g.d.ic_trans._create_datetime];
            return true;
        }

        /// <summary>A value of a box as a parameter: text, number, combo index, date (null when empty).</summary>
        static object _screenValue(MyLib._myScreen screen, string field)
        {
            Control _control = screen._getControl(field);
            // The date box is checked before the number box; each kind gives a different parameter
            // type, e.g. a combo at index 2 gives the int 2 and a date box gives a DateTime
            // without its time.
            if (_control is MyLib._myDateBox)
            {
                return screen._getDataDate(field).Date;
            }
            if (_control is MyLib._myNumberBox)
            {
                return screen._getDataNumber(field);
            }
            if (_control is ComboBox || _control is CheckBox)
            {
                return _myGlobal._intPhase(screen._getDataStr(field));
            }
            return screen._getDataStr(field);
        }

        /// <summary>
        /// Saves the document on the screen (new, or the one loaded, replaced): "" when saved,
        /// else the reason (also shown when the program has a main window). The follow-up process
        /// of the document then runs on _processThreadLast.
        /// </summary>
        public string _saveDocument()
        {
            string _docNo = _icTransScreenTop._getDataStr(_g.d.ic_trans._doc_no).Trim();
            // Checks run in order (required fields, at least one line, duplicate number), and each
            // runs only while no reason has been found yet, so the first reason found is the one
            // shown and returned.
            string _result = _icTransScreenTop._checkEmtryField();
            if (_result.Length == 0 && _icTransItemGrid._countByItem() == 0)
            {
                _result = _myGlobal._resource("ยังไม่ได้ป้อนรายการสินค้า");
            }
            // The duplicate check runs for a new document or a changed number; it looks at doc_no
            // alone, across every document type.
            if (_result.Length == 0 && !_docNo.Equals(_oldDocNo))
            {
                DataSet _exists = _queryParameter._query(_myGlobal._databaseName, "select 1 from " + _g.d.ic_trans._table + " where " + _g.d.ic_trans._doc_no + "=?", _docNo);
                if (_exists.Tables.Count > 0 && _exists.Tables[0].Rows.Count > 0)
                {
                    _result = _myGlobal._resource("เลขที่เอกสารซ้ำ") + " : " + _docNo;
                }
            }
            if (_result.Length > 0)
            {
                _message(_result);
                return _result;
            }
            // Worked out again here so the saved totals match the lines even if no event fired
            // after the last edit.
            icTransProcessResult _total = _calcTotal();
            int _transFlag = this._transFlag;
            int _transType = (int)_g.g._transTypeGlobal._transType(__transControlType);
            DateTime _docDate = _icTransScreenTop._getDataDate(_g.d.ic_trans._doc_date).Date;
            string _docTime = _icTransScreenTop._getDataStr(_g.d.ic_trans._doc_time);
            // An empty time becomes the current time as "HH:mm", e.g. "14:05", and is written back
            // to the header so the screen shows what was saved.
            if (_docTime.Trim().Length == 0)
            {
                _docTime = DateTime.Now.ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                _icTransScreenTop._setDataStr(_g.d.ic_trans._doc_time, _docTime, "", true);
            }
            string _custCode = _icTransScreenTop._getDataStr(_g.d.ic_trans._cust_code);
            decimal _vatRate = _icTransScreenBottom._getDataNumber(_g.d.ic_trans._vat_rate);

            _queryParameter _batch = new _queryParameter();
            ArrayList _items = new ArrayList();
            // For a loaded document, the old rows are deleted in the same batch before the
            // inserts, so keeping the same number does not clash. The old item codes are collected
            // so items taken off the document are processed again too.
            if (_oldDocNo.Length > 0)
            {
                _batch._add("delete from " + _g.d.ic_trans_detail._table + " where " + _g.d.ic_trans_detail._doc_no + "=? and " + _g.d.ic_trans_detail._trans_flag + "=?", _oldDocNo, _transFlag);
                _batch._add("delete from " + _g.d.ic_trans._table + " where " + _g.d.ic_trans._doc_no + "=? and " + _g.d.ic_trans._trans_flag + "=?", _oldDocNo, _transFlag);
                _items.AddRange(_savedItems(_oldDocNo));
            }
            List<string> _fields = new List<string>();
            List<object> _values = new List<object>();
            // Element 0 of _createQueryForDatabase is a comma-separated field list, e.g.
            // "doc_no,doc_date" gives two fields, and each value is read according to the kind of
            // its box.
            foreach (string _field in _icTransScreenTop._createQueryForDatabase()[0].ToString().Split(','))
            {
                _fields.Add(_field);
                _values.Add(_screenValue(_icTransScreenTop, _field));
            }
            foreach (string _field in _icTransScreenBottom._createQueryForDatabase()[0].ToString().Split(','))
            {
                _fields.Add(_field);
                _values.Add(_screenValue(_icTransScreenBottom, _field));
            }
            // _more and _moreValues pair up by position. A save of a loaded document keeps the
            // creator and create time from the load, and last_status is always 0.
            string[] _more = new string[] { _g.d.ic_trans._trans_flag, _g.d.ic_trans._trans_type, _g.d.ic_trans._last_status, _g.d.ic_trans._branch_code, _g.d.ic_trans._creator_code, _g.d.ic_trans._create_datetime, _g.d.ic_trans._last_editor_code, _g.d.ic_trans._lastedit_datetime };
            object[] _moreValues = new object[] { _transFlag, _transType, 0, _myGlobal._branchCode, (_oldDocNo.Length > 0) ? _creatorCode : _myGlobal._userCode, (_oldDocNo.Length > 0) ? _createDateTime : DateTime.Now, _myGlobal._userCode, DateTime.Now };
            _fields.AddRange(_more);
            _values.AddRange(_moreValues);
            // One "?" per field, in the same order as _values.
            _batch._add("insert into " + _g.d.ic_trans._table + " (" + string.Join(",", _fields.ToArray()) + ") values (" + _marks(_fields.Count) + ")", _values.ToArray());

            List<int> _gridColumns = new List<int>();
            // The fixed columns come first and the grid's query columns after them; _lineValues
            // must be built in exactly this order.
            List<string> _detailFields = new List<string>(new string[] { _g.d.ic_trans_detail._doc_no, _g.d.ic_trans_detail._doc_date, _g.d.ic_trans_detail._doc_time, _g.d.ic_trans_detail._doc_date_calc, _g.d.ic_trans_detail._doc_time_calc, _g.d.ic_trans_detail._trans_flag, _g.d.ic_trans_detail._trans_type, _g.d.ic_trans_detail._calc_flag, _g.d.ic_trans_detail._last_status, _g.d.ic_trans_detail._line_number, _g.d.ic_trans_detail._cust_code, _g.d.ic_trans_detail._branch_code, _g.d.ic_trans_detail._vat_type, _g.d.ic_trans_detail._ratio, _g.d.ic_trans_detail._sum_amount_exclude_vat });
            for (int _column = 0; _column < _icTransItemGrid._columnList.Count; _column++)
            {
                if (_icTransItemGrid._columnList[_column]._isQuery)
                {
                    _gridColumns.Add(_column);
                    _detailFields.Add(_icTransItemGrid._columnList[_column]._name);
                }
            }
            int _line = 0;
            // Rows with a blank item code are skipped and use no line number, so the saved lines
            // are numbered 0, 1, 2 and so on without gaps.
            for (int _row = 0; _row < _icTransItemGrid._rowData.Count; _row++)
            {
                string _itemCode = _icTransItemGrid._cellGet(_row, _g.d.ic_trans_detail._item_code).ToString().Trim();
                if (_itemCode.Length == 0)
                {
                    continue;
                }
                // _items keeps each code once, whether it came from the old lines or the new ones.
                if (!_items.Contains(_itemCode))
                {
                    _items.Add(_itemCode);
                }
                // If either the stand or the divide value is 0, both become 1 in the grid itself,
                // so the saved line has a 1:1 ratio.
                if ((decimal)_icTransItemGrid._cellGet(_row, _g.d.ic_trans_detail._stand_value) == 0M || (decimal)_icTransItemGrid._cellGet(_row, _g.d.ic_trans_detail._divide_value) == 0M)
                {
                    _icTransItemGrid._cellUpdate(_row, _g.d.ic_trans_detail._stand_value, 1M, false);
                    _icTransItemGrid._cellUpdate(_row, _g.d.ic_trans_detail._divide_value, 1M, false);
                }
                decimal _sumAmount = (decimal)_icTransItemGrid._cellGet(_row, _g.d.ic_trans_detail._sum_amount);
                // Lines with tax_type 0 count as taxed.
                bool _taxed = (int)_icTransItemGrid._cellGet(_row, _g.d.ic_trans_detail._tax_type) == 0;
                // With VAT included, a taxed line's amount has the VAT taken out, e.g. 107 at a 7%
                // rate gives 107 × 100 / 107 = 100. Otherwise the amount is used as it is.
                decimal _excludeVat = (_taxed && _vatType == _g.g._vatTypeEnum.รวมใน) ? _myGlobal._round(_sumAmount * 100M / (100M + _vatRate), _g.g._companyProfile._item_amount_decimal) : _sumAmount;
                // The document date and time fill both the document columns and the _calc columns,
                // and ratio is always 1; the order matches _detailFields.
                List<object> _lineValues = new List<object>(new object[] { _docNo, _docDate, _docTime, _docDate, _docTime, _transFlag, _transType, _calcFlag, 0, _line, _custCode, _myGlobal._branchCode, (int)_vatType, 1M, _excludeVat });
                foreach (int _column in _gridColumns)
                {
                    _lineValues.Add(_icTransItemGrid._cellGet(_row, _column));
                }
                _batch._add("insert into " + _g.d.ic_trans_detail._table + " (" + string.Join(",", _detailFields.ToArray()) + ") values (" + _marks(_detailFields.Count) + ")", _lineValues.ToArray());
                _line++;
            }
            // An empty string means the batch ran; any text is the failure message, and then the
            // screen keeps its data.
            _result = _batch._run(_myGlobal._databaseName);
            if (_result.Length > 0)
            {
                _message(_result);
                return _result;
            }
            // Both the new number and the old one go to the process, so a renamed document is
            // handled under both.
            _startProcess(_items, _docNo, _oldDocNo);
            _myManageData1._dataList._refreshData();
            // The screen is reset only after a successful save.
            _newDocument();
            return "";
        }

        /// <summary>Deletes the document on the screen (after asking, when the program has a main window); "" when deleted.</summary>
        public string _deleteDocument()
        {
            // Nothing has been loaded, so there is nothing to delete.
            if (_oldDocNo.Length == 0)
            {
                return _myGlobal._resource("ยังไม่ได้เลือกเอกสาร");
            }
            // Without a main window nothing asks first and the delete goes ahead.
            if (_myGlobal._mainForm != null && MessageBox.Show(_myGlobal._mainForm, _myGlobal._resource("ต้องการลบเอกสาร") + " " + _oldDocNo, _myGlobal._resource("ยืนยัน"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return _myGlobal._resource("ยกเลิก");
            }
            // The item codes are read before the delete, since after it the lines are gone.
            ArrayList _items = _savedItems(_oldDocNo);
            _queryParameter _batch = new _queryParameter();
            _batch._add("delete from " + _g.d.ic_trans_detail._table + " where " + _g.d.ic_trans_detail._doc_no + "=? and " + _g.d.ic_trans_detail._trans_flag + "=?", _oldDocNo, _transFlag);
            _batch._add("delete from " + _g.d.ic_trans._table + " where " + _g.d.ic_trans._doc_no + "=? and " + _g.d.ic_trans._trans_flag + "=?", _oldDocNo, _transFlag);
            string _result = _batch._run(_myGlobal._databaseName);
            if (_result.Length > 0)
            {
                _message(_result);
                return _result;
            }
            // The deleted number goes in as docNo with oldDocNo empty, so the process list holds
            // just that one number.
            _startProcess(_items, _oldDocNo, "");
            _myManageData1._dataList._refreshData();
            _newDocument();
            return "";
        }

        /// <summary>Item codes of the lines saved under a document number.</summary>
        ArrayList _savedItems(string docNo)
        {
            ArrayList _items = new ArrayList();
            // distinct keeps a code once even when several lines use the same item.
            DataSet _data = _queryParameter._query(_myGlobal._databaseName, "select distinct " + _g.d.ic_trans_detail._item_code + " from " + _g.d.ic_trans_detail._table + " where " + _g.d.ic_trans_detail._doc_no + "=? and " + _g.d.ic_trans_detail._trans_flag + "=?", docNo, _transFlag);
            if (_data.Tables.Count > 0)
            {
                foreach (DataRow _row in _data.Tables[0].Rows)
                {
                    _items.Add(_row[0].ToString());
                }
            }
            return _items;
        }

        /// <summary>Runs the follow-up process (document flow, stock) of the saved or deleted document.</summary>
        void _startProcess(ArrayList items, string docNo, string oldDocNo)
        {
            // Each number is escaped and put in single quotes for use in SQL, e.g.
            // "'IV002','IV001'" when IV001 was renamed to IV002.
            string _docNoList = "'" + _myGlobal._convertStrToQuery(docNo) + "'";
            if (oldDocNo.Length > 0 && !oldDocNo.Equals(docNo))
            {
                _docNoList += ",'" + _myGlobal._convertStrToQuery(oldDocNo) + "'";
            }
            _processThread _process = new _processThread(__transControlType, items, _docNoList);
            // Every save or delete starts a new thread. Only the latest one is kept here, and none
            // is waited for.
            _processThreadLast = new Thread(new ThreadStart(_process._run));
            // A background thread, so an unfinished process does not keep the program running
            // after its windows close.
            _processThreadLast.IsBackground = true;
            _processThreadLast.Start();
        }

        static string _marks(int count)
        {
            // One "?" per parameter, e.g. 3 gives "?,?,?".
            string[] _marks = new string[count];
            for (int _loop = 0; _loop < count; _loop++)
            {
                _marks[_loop] = "?";
            }
            return string.Join(",", _marks);
        }

        static void _message(string text)
        {
            // With no main window the message goes to the error console instead of a dialog.
            if (_myGlobal._mainForm != null)
            {
                MessageBox.Show(_myGlobal._mainForm, text, _myGlobal._resource("เตือน"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                Console.Error.WriteLine("_icTransControl: " + text);
            }
        }
    }
}
