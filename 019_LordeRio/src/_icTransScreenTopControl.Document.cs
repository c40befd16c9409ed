using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using MyLib;

namespace LordeRio
{
    /// <summary>The branch code a lookup is limited to (mode 0: the document's own branch).</summary>
    public delegate string GetBranchCodeEventHandler(int mode);

    /// <summary>
    /// Header of a document (ic_trans): the boxes, the state the handlers of the other three
    /// parts share, the lookups of the header fields and the links to the document screen that
    /// hosts it (_managerData, _icTransItemGrid, _calcTotal).
    /// </summary>
    public partial class _icTransScreenTopControl : _myScreen
    {
        _g.g._transControlTypeEnum __icTransControlType = _g.g._transControlTypeEnum.ว่าง;
        MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();

        /// <summary>Lookup windows of the fields, parallel to their field names.</summary>
        ArrayList _search_data_full_buffer = new ArrayList();
        ArrayList _search_data_full_buffer_name = new ArrayList();
        int _search_data_full_buffer_addr = 0;
        /// <summary>Lookup window of the field being entered.</summary>
        MyLib._searchDataFull _search_data_full_pointer = null;
        /// <summary>Lookup of bills (no header field of this build opens one).</summary>
        MyLib._searchDataFull _searchBills = null;
        string _old_filed_name = "";
        /// <summary>Box and field of the last lookup or change, for the not-found warning.</summary>
        TextBox _searchTextBox = null;
        string _searchName = "";
        /// <summary>[0] search screen, [1] table, [2] filter of the field's lookup.</summary>
        ArrayList _searchScreenMasterList = new ArrayList();
        VelreTecobal._searchProperties _searchScreenProperties = new VelreTecobal._searchProperties();
        /// <summary>Alias of the partner's credit days in the name queries of _search.</summary>
        string _creditDayFieldName = "credit_day";
        string _last_check_doc_date = "";
        string _last_cust_code = "";

        /// <summary>erp_doc_format.screen_code of the document's formats.</summary>
        public string _screen_code = "";
        /// <summary>Table of the documents (numbering and reference checks).</summary>
        public string _icTransTable = _g.d.ic_trans._table;
        /// <summary>Format code of the document number (erp_doc_format.code).</summary>
        public string _docFormatCode = "";
        /// <summary>Tax invoice number saved with the document; a duplicate check lets it pass.</summary>
        public string _oldTaxDocNo = "";
        /// <summary>List and edit host of the document screen (its _mode: 1 new, 2 edit).</summary>
        public MyLib._myManageData _managerData = null;
        /// <summary>Item lines of the document.</summary>
        public _icTransItemGridControl _icTransItemGrid = null;
        /// <summary>0 when the tax number is a purchase one (gl_journal_vat_buy), else 1.</summary>
        public VatCaseEventHandler _vatCase;
        public RadioButtonCheckedChangedEventHandler _radiotButtonCheckedChanged;
        /// <summary>Branch of the document when the warehouse lookups go by branch.</summary>
        public GetBranchCodeEventHandler _getBranchCode;
        /// <summary>The totals of the document are to be worked out again.</summary>
        public event AfterCalcTotalEventHandler _calcTotal;

        public _icTransScreenTopControl()
        {
            this._table_name = _g.d.ic_trans._table;
            this._getResource = false;
            this._maxColumn = 3;
            int _row = 0;
            this._addDateBox(_row, 0, 1, 0, _g.d.ic_trans._doc_date, 1, true, false, false, "วันที่");
            this._addTextBox(_row, 1, 1, 0, _g.d.ic_trans._doc_no, 1, 25, 1, true, false, false, false, false, "เลขที่เอกสาร");
            this._addTextBox(_row++, 2, 1, 0, _g.d.ic_trans._doc_format_code, 1, 25, 0, true, false, true, false, false, "รูปแบบเอกสาร");
            this._addDateBox(_row, 0, 1, 0, _g.d.ic_trans._tax_doc_date, 1, true, true, false, "วันที่ใบกำกับภาษี");
            this._addTextBox(_row, 1, 1, 0, _g.d.ic_trans._tax_doc_no, 1, 25, 0, true, false, true, false, false, "เลขที่ใบกำกับภาษี");
            this._addComboBox(_row++, 2, _g.d.ic_trans._vat_type, true, _g.g._vatType, false, "ประเภทภาษี");
            this._addTextBox(_row, 0, 1, 0, _g.d.ic_trans._cust_code, 2, 25, 1, true, false, false, false, false, "ลูกค้า");
            this._addTextBox(_row++, 2, 1, 0, _g.d.ic_trans._sale_code, 1, 25, 1, true, false, true, false, false, "พนักงานขาย");
            this._addTextBox(_row, 0, 1, 0, _g.d.ic_trans._doc_ref, 1, 25, 1, true, false, true, false, false, "เอกสารอ้างอิง");
            this._addDateBox(_row, 1, 1, 0, _g.d.ic_trans._doc_ref_date, 1, true, true, false, "วันที่อ้างอิง");
            this._addTextBox(_row++, 2, 1, 0, _g.d.ic_trans._doc_time, 1, 5, 0, true, false, true, false, false, "เวลา");
            this._addNumberBox(_row, 0, 1, 0, _g.d.ic_trans._expire_day, 1, 0, true, null, false, "เครดิต (วัน)");
            this._addDateBox(_row++, 1, 1, 0, _g.d.ic_trans._expire_date, 1, true, true, false, "วันครบกำหนด");
            this._addTextBox(_row++, 0, 1, 0, _g.d.ic_trans._remark, 3, 255, 0, true, false, true, false, false, "หมายเหตุ");
            this._enabedControl(_g.d.ic_trans._doc_format_code, false);

            this._vatCase = new VatCaseEventHandler(_vatCaseByType);
            this._textBoxChanged += new TextBoxChangedHandler(_ictransScreenTopControl__textBoxChanged);
            this._textBoxChanged += new TextBoxChangedHandler(_ictransScreenTopControl__textBoxSaved);
            this._textBoxSearch += new TextBoxSearchHandler(_ictransScreenTopControl__textBoxSearch);
            this._comboBoxSelectIndexChanged += new ComboBoxSelectIndexChangedHandler(_ictransScreenTopControl__comboBoxSelectIndexChanged);
            foreach (Control _control in this.Controls)
            {
                MyLib._myTextBox _box = _control as MyLib._myTextBox;
                if (_box != null && _box._iconNumber != 0 && !(_box is MyLib._myDateBox) && !(_box is MyLib._myNumberBox))
                {
                    _box.textBox.Enter += new EventHandler(textBox_Enter);
                    _box.textBox.Leave += new EventHandler(textBox_Leave);
                    _box.textBox.KeyUp += new KeyEventHandler(textBox_KeyUp);
                    _box.textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
                }
            }
            this.Disposed += delegate
            {
                foreach (Form _form in _search_data_full_buffer)
                {
                    _form.Dispose();
                }
            };
        }

        /// <summary>Document type; it decides the lookups, numbering and name queries.</summary>
        public _g.g._transControlTypeEnum _icTransControlType
        {
            get { return __icTransControlType; }
            set { __icTransControlType = value; }
        }

        int _vatCaseByType(object sender)
        {
            _g.g._transTypeEnum _side = _g.g._transTypeGlobal._transType(__icTransControlType);
            return (_side == _g.g._transTypeEnum.ซื้อ || _side == _g.g._transTypeEnum.เจ้าหนี้) ? 0 : 1;
        }

        /// <summary>Starts a new document: empty boxes, today's working date, no reference state.</summary>
        public void _newDocument()
        {
            this._clear();
            this._setDataDate(_g.d.ic_trans._doc_date, _myGlobal._workingDate);
            this._setComboBox(_g.d.ic_trans._vat_type, 0);
            this._docFormatCode = "";
            this._oldTaxDocNo = "";
            this._last_check_doc_date = "";
            this._last_cust_code = "";
            this._isChange = false;
        }

        /// <summary>
        /// Shows a saved document (its ic_trans row) for edit: the boxes without change events,
        /// the saved tax number and partner as the reference of the checks, then the names.
        /// </summary>
        public void _loadDocument(DataTable header)
        {
            this._clear();
            this._loadData(header);
            if (header.Rows.Count > 0)
            {
                DataRow _row = header.Rows[0];
                this._docFormatCode = _row[_g.d.ic_trans._doc_format_code].ToString();
                this._oldTaxDocNo = _row[_g.d.ic_trans._tax_doc_no].ToString();
                this._last_cust_code = _row[_g.d.ic_trans._cust_code].ToString();
                this._last_check_doc_date = this._getDataStr(_g.d.ic_trans._doc_date);
            }
            this._search(false);
            this._isChange = false;
        }

        /// <summary>
        /// Shows the name of the code of a field from the first row of a name query; with warning,
        /// a code typed in that field that names nothing is said and cleared. True when it was.
        /// </summary>
        public bool _searchAndWarning(string fieldName, DataSet dataResult, bool warning)
        {
            bool _found = dataResult.Tables.Count > 0 && dataResult.Tables[0].Rows.Count > 0;
            string _code = this._getDataStr(fieldName);
            if (_found)
            {
                this._setDataStr(fieldName, _code, dataResult.Tables[0].Rows[0][0].ToString(), true);
                return false;
            }
            if (_code.Length > 0)
            {
                this._setDataStr(fieldName, _code, "", true);
            }
            if (warning && _searchTextBox != null && _searchName.Equals(fieldName) && _code.Length > 0)
            {
                MessageBox.Show(_myGlobal._resource("ไม่พบ") + " : " + this._getLabelName(fieldName) + " " + _code, _myGlobal._resource("เตือน"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                this._setDataStr(fieldName, "", "", true);
                if (_searchTextBox.CanFocus)
                {
                    _searchTextBox.Focus();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// For a partner just entered (not the one of the last _search): its credit days (the
        /// _creditDayFieldName column) become the document's credit days, which set its due date;
        /// a customer whose credit is held (credit_status 1) is said.
        /// </summary>
        void _checkCreditDay(string custCode, DataSet dataResult)
        {
            if (custCode.Equals(_last_cust_code) || dataResult.Tables.Count == 0 || dataResult.Tables[0].Rows.Count == 0)
            {
                return;
            }
            DataTable _table = dataResult.Tables[0];
            if (_table.Columns.Contains(_g.d.ar_customer_detail._credit_status) && _myGlobal._intPhase(_table.Rows[0][_g.d.ar_customer_detail._credit_status].ToString()) == 1)
            {
                MessageBox.Show(_myGlobal._resource("ลูกหนี้รายนี้ถูกระงับเครดิต") + " : " + custCode, _myGlobal._resource("เตือน"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if (_table.Columns.Contains(_creditDayFieldName))
            {
                this._setDataStr(_g.d.ic_trans._expire_day, _myGlobal._intPhase(_table.Rows[0][_creditDayFieldName].ToString()).ToString());
            }
        }

        /// <summary>Says so when the partner is not the one whose lines were entered (prices may not fit).</summary>
        void _custCheckChange()
        {
            string _custCode = this._getDataStr(_g.d.ic_trans._cust_code);
            if (_last_cust_code.Length > 0 && !_last_cust_code.Equals(_custCode))
            {
                MessageBox.Show(_myGlobal._resource("มีการแก้ไขลูกค้า อาจจะทำให้ราคาสินค้าผิดพลาด"));
                _last_cust_code = _custCode;
            }
        }

        /// <summary>Asks the document screen to work the totals out again.</summary>
        void _calc()
        {
            if (_calcTotal != null)
            {
                _calcTotal(this);
            }
        }

        /// <summary>A row of a lookup list is shown as the list read it: nothing to fill in.</summary>
        void _gridData__beforeDisplayRow(object sender, int row)
        {
        }

        void _gridData__mouseClick(object sender, GridCellEventArgs e)
        {
            _searchPicked(e._row);
        }

        void _search_data_full__searchEnterKeyPress(MyLib._myGrid sender, int row)
        {
            _searchPicked(row);
        }

        /// <summary>
        /// The row picked in the lookup of the field being entered: its code (a document's number
        /// in a document list) goes in the field with its name beside it, and the window hides.
        /// </summary>
        void _searchPicked(int row)
        {
            if (_search_data_full_pointer == null || row < 0)
            {
                return;
            }
            MyLib._myGrid _list = _search_data_full_pointer._dataList._gridData;
            string _table = _list._table_name;
            string _code = _list._cellGet(row, _table + "." + ((_table.Equals(_g.d.ic_trans._table)) ? _g.d.ic_trans._doc_no : "code")).ToString();
            string _name = _list._cellGet(row, _table + ".name_1").ToString();
            _search_data_full_pointer.Hide();
            string _field = _searchName;
            this._setDataStr(_field, _code, _name, false);
            if (_searchTextBox != null && _searchTextBox.CanFocus)
            {
                _searchTextBox.Focus();
            }
        }
    }
}
