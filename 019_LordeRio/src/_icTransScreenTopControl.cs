/*
 * Event handlers for the header area of a transaction screen tie its input boxes to per-field
 * pop-up search panels and react to field edits according to _icTransControlType. On entering a
 * box, textBox_Enter finds or creates a _searchDataFull panel for that field and stores it in
 * _search_data_full_pointer. The KeyDown, KeyUp and Leave handlers then show, filter and hide that
 * same panel. _ictransScreenTopControl__textBoxChanged handles live edits: it checks tax numbers
 * for duplicates, expands document numbers from formats, syncs expiry fields and runs lookups.
 * _ictransScreenTopControl__textBoxSaved runs when a value is committed and fills dependent fields
 * from other records or from the current values.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using MyLib;

namespace LordeRio
{
    public partial class _icTransScreenTopControl : _myScreen
    {
        /// <summary>
        /// Copies what the user has typed into the active search panel's own search box and
        /// refreshes its list, so the list is filtered on every key release. It does nothing until
        /// textBox_Enter has chosen a panel.
        /// </summary>
        void textBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (_search_data_full_pointer != null)
            {
                TextBox _temp = (TextBox)sender;
                _search_data_full_pointer._dataList._searchText.TextBox.Text = _temp.Text;
                _search_data_full_pointer._dataList._refreshData();
            }
        }

        /// <summary>
        /// Passes the radio button change on to the _radiotButtonCheckedChanged delegate, with the
        /// original sender. The null check means nothing happens when no handler is attached.
        /// </summary>
        void _icTransScreenTopControl_CheckedChanged(object sender, EventArgs e)
        {
            if (this._radiotButtonCheckedChanged != null)
            {
                this._radiotButtonCheckedChanged(sender);
            }
        }

        /// <summary>
        /// A change to the VAT type combo box recalculates totals only for the สั่งขาย control
        /// type. Other combo boxes and other control types are ignored here.
        /// </summary>
        void _ictransScreenTopControl__comboBoxSelectIndexChanged(object sender, string name)
        {
            if (name.Equals(_g.d.ic_trans._vat_type))
            {
                switch (_icTransControlType)
                {
                    case _g.g._transControlTypeEnum.สั่งขาย:
                        this._calc();
                        break;
                }
            }
        }

        /// <summary>
        /// F2 opens the search panel that textBox_Enter last picked and moves focus into it.
        /// _firstFocus is called after Focus, so the panel can put the cursor on its own first
        /// control.
        /// </summary>
        void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                if (this._search_data_full_pointer != null)
                {
                    _search_data_full_pointer.Visible = true;
                    _search_data_full_pointer.Focus();
                    _search_data_full_pointer._firstFocus();
                }
            }
        }

        /// <summary>
        /// The sender is the inner TextBox, and its parent is the _myTextBox that owns the field
        /// name. The _doc_ref_trans field is kept out of the panel cache and gets only the refocus
        /// at the end.
        /// </summary>
        void textBox_Enter(object sender, EventArgs e)
        {
            MyLib._myTextBox myTextBox = (MyLib._myTextBox)(sender as Control).Parent;
            if (myTextBox._name.Equals(_g.d.ic_trans._doc_ref_trans)==false)
            {
                bool _findByName = false;
                int _search_data_full_buffer_addr = 0;
                // _search_data_full_buffer_name and _search_data_full_buffer are parallel lists:
                // the field name at index i owns the panel at index i. This linear scan finds the
                // index of a field seen before.
                for (int _fCount = 0; _fCount < this._search_data_full_buffer_name.Count; _fCount++)
                {
                    if (myTextBox._name.Equals(this._search_data_full_buffer_name[_fCount].ToString()))
                    {
                        _search_data_full_buffer_addr = _fCount;
                        _findByName = true;
                        break;
                    }
                }
                if (_findByName == false)
                {
                    // For a new field, the name and a new panel are appended together, so both
                    // lists stay the same length. Add returns the new index; for example, with 3
                    // names stored, the new entry gets index 3.
                    _search_data_full_buffer_addr = this._search_data_full_buffer_name.Add(myTextBox._name);
                    this._search_data_full_buffer.Add(new _searchDataFull());
                }
                this._search_data_full_pointer = (_searchDataFull)_search_data_full_buffer[_search_data_full_buffer_addr];
                // Stores the chosen index in the field of the same name. The local variable above
                // hides that field until this assignment.
                this._search_data_full_buffer_addr = _search_data_full_buffer_addr;
                this._ictransScreenTopControl__textBoxSearch(myTextBox);
            }
            myTextBox.textBox.Focus();
        }

        /// <summary>
        /// On leaving a box, the field's search panel and the bills panel are hidden, and
        /// _old_filed_name is reset to empty.
        /// </summary>
        void textBox_Leave(object sender, EventArgs e)
        {
            if (this._search_data_full_pointer != null)
            {
                this._search_data_full_pointer.Visible = false;
                this._old_filed_name = "";
            }
            if (this._searchBills != null)
            {
                this._searchBills.Visible = false;
            }
        }

        /// <summary>
        /// Runs on every edit of a header box and branches on the field name. After the branch it
        /// may start a general search for the box. The start time is kept so the trace lines can
        /// report how long the handler and the search took.
        /// </summary>
        void _ictransScreenTopControl__textBoxChanged(object sender, string name)
        {
            DateTime _dateBegin = DateTime.Now;
            Trace.WriteLine("Screen Top [" + name + "] Change " + name + " on " + _dateBegin);
            MyLib._myTextBox _myTextBoxFixSearch = (MyLib._myTextBox)(sender as Control).Parent;
            //
            MyLib._myFrameWork _myFrameWork = new _myFrameWork();
            // The same parent _myTextBox is cast twice. One cast is used for the search fix-up at
            // the end, the other for the field-name branches.
            MyLib._myTextBox _myTextBox = (MyLib._myTextBox)(sender as Control).Parent;

            // เช็ค เลขที่ใบกำกับภาษี ว่าซ้ำหรือไม่
            if (name.Equals(_g.d.ic_trans._tax_doc_no))
            {
                string _taxNo = this._getDataStr(_g.d.ic_trans._tax_doc_no).Trim().ToUpper();
                string _custCode = this._getDataStr(_g.d.ic_trans._cust_code).Trim().ToUpper();
                // The transaction flag comes from the control type. On the purchase-side check,
                // only VAT records of the same kind and the same supplier count as duplicates.
                int _transFlag = _g.g._transFlagGlobal._transFlag(this._icTransControlType);
                // The check is skipped when the tax number is blank, or when it matches
                // _oldTaxDocNo ignoring case. Re-saving a document's own number therefore never
                // counts as a duplicate.
                if (_taxNo.Length > 0 && !_taxNo.Equals(this._oldTaxDocNo.ToUpper()))
                {
                    string _query = "";
                    // When _vatCase returns 0, the purchase VAT journal is searched by number,
                    // flag and supplier code. Otherwise the sale VAT journal is searched by number
                    // alone. Quotes are doubled before the values are put into the SQL.
                    if (_vatCase(this) == 0)
                    {
                        _query = "select " + _g.d.gl_journal_vat_buy._vat_doc_no + " from " + _g.d.gl_journal_vat_buy._table + " where " + _myGlobal._addUpper(_g.d.gl_journal_vat_buy._vat_doc_no) + "='" + _taxNo.Replace("'", "''") + "' and " + _g.d.gl_journal_vat_buy._trans_flag + "=" + _transFlag + "  and " + _myGlobal._addUpper(_g.d.gl_journal_vat_buy._ap_code) + "='" + _custCode.Replace("'", "''") + "'  ";
                    }
                    else
                    {
                        _query = "select " + _g.d.gl_journal_vat_sale._vat_number + " from " + _g.d.gl_journal_vat_sale._table + " where " + _myGlobal._addUpper(_g.d.gl_journal_vat_sale._vat_number) + "='" + _taxNo.Replace("'", "''") + "'";
                    }
                    if (_myFrameWork._queryShort(_query).Tables[0].Rows.Count > 0)
                    {
                        MessageBox.Show(_myGlobal._resource("เลขที่ใบกำกับภาษีซ้ำ"));
                        // After the warning, the field goes back to the previous tax number
                        // instead of keeping the duplicate.
                        this._setDataStr(_g.d.ic_trans._tax_doc_no, _oldTaxDocNo, "", true);
                    }
                }
            }
            else if (name.Equals(_g.d.ic_trans._doc_no))
            {
                // An empty tax document date defaults to the document date before the number is
                // expanded. The tax-number step below needs a non-empty tax date.
                if (this._getDataStr(_g.d.ic_trans._tax_doc_date).ToString().Length == 0)
                {
                    this._setDataDate(_g.d.ic_trans._tax_doc_date, this._getDataDate(_g.d.ic_trans._doc_date));
                }
                //
                string _docNoFormat = this._getDataStr(_g.d.ic_trans._doc_no);
                string _docNoInput = _docNoFormat;

                // With a paid or trial version, the company option _deposit_format_from_pos, and
                // one of the two deposit control types, the typed text is treated as a POS machine
                // code. The format code is then read from that machine's POS_ID row, and is
                // cleared when no row matches.
                if ((_myGlobal._isVersionEnum == _myGlobal._versionType.PaidVersion || _myGlobal._isVersionEnum == _myGlobal._versionType.TrialVersion) && (_g.g._companyProfile._deposit_format_from_pos && ( _icTransControlType == _g.g._transControlTypeEnum.รายรับเงินมัดจำค่าสินค้า || _icTransControlType == _g.g._transControlTypeEnum.บันทึกเงินมัดจำคืน)))
                {
                    DataSet _posIDTable = _myFrameWork._queryShort("select * from " + _g.d.POS_ID._table + " where "+_myGlobal._addUpper(_g.d.POS_ID._MACHINECODE)+"='"+_docNoFormat.ToUpper().Replace("'", "''")+"'");
                    if (_posIDTable.Tables.Count > 0 && _posIDTable.Tables[0].Rows.Count > 0)
                    {
                        switch (_icTransControlType)
                        {
                            case _g.g._transControlTypeEnum.รายรับเงินมัดจำค่าสินค้า:
                                _docNoFormat = _posIDTable.Tables[0].Rows[0][_g.d.POS_ID._doc_format_deposit_return].ToString();
                                break;
                            case _g.g._transControlTypeEnum.บันทึกเงินมัดจำคืน:
                                _docNoFormat = _posIDTable.Tables[0].Rows[0][_g.d.POS_ID._doc_format_deposit_return_cancel].ToString();
                                break;
                        }
                    }
                    else _docNoFormat = "";
                }
                DataTable _data = _myFrameWork._queryShort("select " + _g.d.erp_doc_format._format + "," + _g.d.erp_doc_format._code + "," + _g.d.erp_doc_format._tax_format + "," + _g.d.erp_doc_format._doc_running + "," + _g.d.erp_doc_format._vat_type + " from " + _g.d.erp_doc_format._table + " where " + _g.d.erp_doc_format._code + "='" + _docNoFormat.Replace("'", "''") + "'").Tables[0];
                if (_data.Rows.Count > 0)
                {
                    String _docFormat = _data.Rows[0][0].ToString();
                    _docFormatCode = _data.Rows[0][1].ToString();
                    //
                    string _outputDocNoFormat = ((_myGlobal._isVersionEnum == _myGlobal._versionType.PaidVersion || _myGlobal._isVersionEnum == _myGlobal._versionType.TrialVersion) && ( _g.g._companyProfile._deposit_format_from_pos && ( _icTransControlType == _g.g._transControlTypeEnum.รายรับเงินมัดจำค่าสินค้า || _icTransControlType == _g.g._transControlTypeEnum.บันทึกเงินมัดจำคืน)))?_docNoInput:_docFormatCode;
                    //
                    String _docRunning = _data.Rows[0][_g.d.erp_doc_format._doc_running].ToString();
                    // _getAutoRun builds the next document number from the format, the document
                    // date, the control type, the table and the format's doc_running value. It
                    // overwrites what the user typed.
                    String _running = _g.g._getAutoRun(_g.g._autoRunType.formatRunningNumber, _outputDocNoFormat, MyLib._myGlobal._convertDateToQuery(this._getDataDate(_g.d.ic_trans._doc_date)), _docFormat, _icTransControlType, _g.g._transControlTypeEnum.ใบขาย, this._icTransTable, _docRunning);
                    String _taxDocFormat = _data.Rows[0][_g.d.erp_doc_format._tax_format].ToString();
                    if (_docFormatCode.Length > 0 && _taxDocFormat.Length > 0 && this._getDataStr(_g.d.ic_trans._tax_doc_date).ToString().Length > 0)
                    {
                        if (_taxDocFormat.Trim().Length > 0)
                        {
                            // The tax number is generated only when the format has a tax format
                            // and a tax document date is set. It uses the same date as the
                            // document number.
                            String _taxRunning = _g.g._getAutoRun(_g.g._autoRunType.formatRunningTaxNumber, _docFormatCode, _myGlobal._convertDateToQuery(this._getDataDate(_g.d.ic_trans._doc_date)), _taxDocFormat, _icTransControlType, _g.g._transControlTypeEnum.ใบขาย, this._icTransTable);
                            this._setDataStr(_g.d.ic_trans._tax_doc_no, _taxRunning);
                        }
                    }
                    this._setDataStr(_g.d.ic_trans._doc_no, _running, "", true);
                    this._setDataStr(_g.d.ic_trans._doc_format_code, _docFormatCode, "", true);
                    // The format's vat_type is stored 1-based, and 0 means the combo box is left
                    // unchanged. A stored 2, for example, selects combo index 1.
                    if (_myGlobal._intPhase(_data.Rows[0][_g.d.erp_doc_format._vat_type].ToString()) != 0)
                    {
                        int _vatCaseValue = _myGlobal._intPhase(_data.Rows[0][_g.d.erp_doc_format._vat_type].ToString()) - 1;
                        this._setComboBox(_g.d.ic_trans._vat_type, _vatCaseValue);
                    }
                }
                // If no format row supplied a code, a prefix taken from the typed text by
                // _firstString becomes the format code, as long as that prefix is not empty.
                if (_docFormatCode.Trim().Length == 0)
                {
                    string _prefixDocFormatCode = _myGlobal._firstString(_docNoFormat);
                    if (_prefixDocFormatCode.Length > 0)
                    {
                        this._docFormatCode = _prefixDocFormatCode;
                        this._setDataStr(_g.d.ic_trans._doc_format_code, _docFormatCode, "", true);
                    }
                }

                // For these three sale types, with the company's fixed-tax-number option and data
                // mode 1, the tax date and tax number are copied from the document date and the
                // final document number.
                if(( this._icTransControlType==_g.g._transControlTypeEnum.ใบส่งสินค้า || this._icTransControlType==_g.g._transControlTypeEnum.ฝากขาย || this._icTransControlType==_g.g._transControlTypeEnum.ขาย_บัญชีลูกหนี้) 
                    && (_g.g._companyProfile._doc_sale_tax_number_fixed && _managerData._mode==1))
                {
                    this._setDataDate(_g.d.ic_trans._tax_doc_date, this._getDataDate(_g.d.ic_trans._doc_date));
                    this._setDataStr(_g.d.ic_trans._tax_doc_no, this._getDataStr(_g.d.ic_trans._doc_no), "", true);
                }
            }
            else if (name.Equals(_g.d.ic_trans._doc_group) || name.Equals(_g.d.ic_trans._doc_ref) || name.Equals(_g.d.ic_trans._sale_code) || name.Equals(_g.d.ic_trans._sale_group) || name.Equals(_g.d.ic_trans._department_code) || name.Equals(_g.d.ic_trans._adjust_reason))
            {
                // These lookup fields store the sending box and the label's field name, then run a
                // search for them right away.
                this._searchTextBox = (TextBox)sender;
                this._searchName = _myTextBox._label._field_name;
                this._search(true);
            }
            else if (_myTextBox._name.Equals(_g.d.ic_trans._expire_day))
            {
                // A positive expiry-day count sets the expiry date to the document date plus that
                // many days. With 30 days, for example, the expiry date becomes the document date
                // plus 30 days.
                if (this._getDataNumber(_g.d.ic_trans._expire_day) > 0M)
                {
                    DateTime _checkDate = MyLib._myGlobal._convertDate(this._getDataStr(_g.d.ic_trans._doc_date));
                    // Only document dates after 1979 are used as a base. Earlier values are left
                    // alone and the expiry fields are not touched.
                    if (_checkDate.Year > 1979)
                    {
                        DateTime _temp = _checkDate.AddDays((double)(double)this._getDataNumber(_g.d.ic_trans._expire_day));
                        this._setDataDate(_g.d.ic_trans._expire_date, _temp);
                    }
                }
            }
            else if (_myTextBox._name.Equals(_g.d.ic_trans._expire_date))
            {
                DateTime _checkDate = MyLib._myGlobal._convertDate(this._getDataStr(_g.d.ic_trans._doc_date));
                if (_checkDate.Year > 1979)
                {
                    // Works the other way: the day count is the whole-day difference between the
                    // expiry date and the document date. It is negative when the expiry date is
                    // earlier.
                    TimeSpan _tempDay = MyLib._myGlobal._convertDate(this._getDataStr(_g.d.ic_trans._expire_date)) - _checkDate;
                    this._setDataNumber(_g.d.ic_trans._expire_day, MyLib._myGlobal._decimalPhase(_tempDay.Days.ToString()));
                }
            }
            else if (_myTextBox._name.Equals(_g.d.ic_trans._doc_format_code))
            {
                String _getTempFormat = this._getDataStr(_g.d.ic_trans._doc_format_code);
                // A typed format code is replaced by the code stored in erp_doc_format when a
                // matching row exists. Otherwise it is left as typed.
                DataTable _data = _myFrameWork._queryShort("select " + _g.d.erp_doc_format._format + "," + _g.d.erp_doc_format._code + " from " + _g.d.erp_doc_format._table + " where " + _g.d.erp_doc_format._code + "='" + _getTempFormat.Replace("'", "''") + "'").Tables[0];
                if (_data.Rows.Count > 0)
                {
                    string _docFormat = _data.Rows[0][0].ToString();
                    _docFormatCode = _data.Rows[0][1].ToString();
                    this._setDataStr(_g.d.ic_trans._doc_format_code, _docFormatCode, "", true);
                }
            }

            TimeSpan _timeBegin = MyLib._myGlobal.TraceTimespan(_dateBegin);
            //
            Trace.WriteLine("End Textbox [" + name + "] change : " + _timeBegin.Milliseconds.ToString());
            // Because && binds tighter than ||, this branch runs when the icon number is 4, or
            // when it is 1 and the box is neither a date box nor a number box. It strips a leading
            // code from _textFirst and makes this box the current search target.
            if ((_myTextBoxFixSearch.GetType() != typeof(MyLib._myDateBox)) && (_myTextBoxFixSearch.GetType() != typeof(MyLib._myNumberBox)) && _myTextBoxFixSearch._iconNumber == 1 || _myTextBoxFixSearch._iconNumber == 4)
            {
                // remove code before textFirst
                _myTextBoxFixSearch._textFirst = MyLib._myGlobal._codeRemove(_myTextBoxFixSearch._textFirst);
                this._searchTextBox = (TextBox)sender;
                this._searchName = name;
            }
            // Every box that is not a date box or a number box starts a general search after its
            // edit, whichever branch ran above.
            if ((_myTextBoxFixSearch.GetType() != typeof(MyLib._myDateBox)) && (_myTextBoxFixSearch.GetType() != typeof(MyLib._myNumberBox)))
            {
                this._search(true);
            }
            _timeBegin = MyLib._myGlobal.TraceTimespan(_dateBegin);
            Trace.WriteLine("After Search on [" + name + "] : " + _timeBegin.Milliseconds.ToString());
        }

        /// <summary>
        /// Runs when a header value is committed and fills or checks dependent fields by control
        /// type. The final tax-number clearing runs for every field and every control type.
        /// </summary>
        void _ictransScreenTopControl__textBoxSaved(object sender, string name)
        {
            // The document date is read before the empty-date default below is applied. The price
            // warning that follows compares this first value.
            string _temp_doc_date = this._getDataStr(_g.d.ic_trans._doc_date).ToString();
            switch (this._icTransControlType)
            {
                case _g.g._transControlTypeEnum.ขาย_บัญชีลูกหนี้:
                case _g.g._transControlTypeEnum.ใบเสนอราคา:
                case _g.g._transControlTypeEnum.ใบสั่งขาย:
                    // The date warning and _custCheckChange apply only when the item grid has at
                    // least one item, because prices already entered may depend on the date.
                    if (this._icTransItemGrid != null && this._icTransItemGrid._countByItem() > 0)
                    {
                        if (name.Equals(_g.d.ic_trans._doc_date))
                        {
                            // The first saved date becomes the baseline, so the warning appears
                            // only on a later, different date, and the baseline then moves to the
                            // new date.
                            if (_last_check_doc_date == "")
                            {
                                _last_check_doc_date = _temp_doc_date;
                            }
                            if (!_last_check_doc_date.Equals(_temp_doc_date))
                            {
                                MessageBox.Show(_myGlobal._resource("มีการแก้ไขวันที่ อาจจะทำให้ราคาสินค้าผิดพลาด"));
                                _last_check_doc_date = _temp_doc_date;
                            }
                        }
                        this._custCheckChange();
                    }
                    break;
            }
            // ถ้าไม่มีวันที่มา ให้ Set วันที่เป็น วันที่ทำการ
            if (name.Equals(_g.d.ic_trans._doc_date))
            {
                if (_temp_doc_date.Length == 0)
                {
                    this._setDataDate(_g.d.ic_trans._doc_date, _myGlobal._workingDate);
                    _temp_doc_date = this._getDataStr(_g.d.ic_trans._doc_date).ToString();
                }
            }
            //
            string _doc_no = this._getDataStr(_g.d.ic_trans._doc_no).ToString();

            bool _checkTaxInvoice = false;
            switch (this._icTransControlType)
            {
                case _g.g._transControlTypeEnum.ใบส่งของ_ขาย:
                    if (name.Equals(_g.d.ic_trans._doc_ref) || name.Equals(_g.d.ic_trans._doc_no_po))
                    {
                        MyLib._myFrameWork _my = new MyLib._myFrameWork();
                        // Looks up the referenced document by _doc_ref, whichever of the two
                        // trigger fields was saved. When it is found, its date is copied in and
                        // the reference date box is locked; otherwise the box stays editable.
                        string _queryCheck = "select " + _g.d.ic_trans._doc_date +
                            " from " + _g.d.ic_trans._table +
                            " where " + _myGlobal._addUpper(_g.d.ic_trans._doc_no) + "='" + this._getDataStr(_g.d.ic_trans._doc_ref).ToUpper().Replace("'", "''") + "'";
                        System.Data.DataTable _refTable = _my._queryShort(_queryCheck).Tables[0];
                        if (_refTable.Rows.Count > 0)
                        {
                            this._setDataDate(_g.d.ic_trans._doc_ref_date, MyLib._myGlobal._convertDateFromQuery(_refTable.Rows[0][_g.d.ic_trans._doc_date].ToString()));
                            this._enabedControl(_g.d.ic_trans._doc_ref_date, false);
                        }
                        else
                        {
                            this._enabedControl(_g.d.ic_trans._doc_ref_date, true);
                        }
                    }
                    break;
                case _g.g._transControlTypeEnum.เงินมัดจำรับ:
                case _g.g._transControlTypeEnum.บันทึกเงินมัดจำค่าสินค้า:
                case _g.g._transControlTypeEnum.จ่ายเงินมัดจำ:
                case _g.g._transControlTypeEnum.รายจ่ายเงินมัดจำคืน:
                    // For the deposit types, saving any of these four fields reloads the customer
                    // code and total amount from the document named in _doc_ref, if it exists.
                    if (name.Equals(_g.d.ic_trans._doc_advance_in_no) || name.Equals(_g.d.ic_trans._doc_ref_name_1) || name.Equals(_g.d.ic_trans._buy_deposit2) || name.Equals(_g.d.ic_trans._doc_ref_name_2))
                    {
                        // จำนวนเงิน
                        MyLib._myFrameWork _my = new MyLib._myFrameWork();
                        string _queryCheck = "select " + _g.d.ic_trans._cust_code + "," + _g.d.ic_trans._total_amount +
                            " from " + _g.d.ic_trans._table +
                            " where " + _myGlobal._addUpper(_g.d.ic_trans._doc_no) + "='" + this._getDataStr(_g.d.ic_trans._doc_ref).ToUpper().Replace("'", "''") + "'";
                        System.Data.DataTable _refTable = _my._queryShort(_queryCheck).Tables[0];
                        if (_refTable.Rows.Count > 0)
                        {
                            this._setDataStr(_g.d.ic_trans._cust_code, _refTable.Rows[0][_g.d.ic_trans._cust_code].ToString());
                            this._setDataNumber(_g.d.ic_trans._total_amount, MyLib._myGlobal._decimalPhase(_refTable.Rows[0][_g.d.ic_trans._total_amount].ToString()));
                        }
                    }
                    break;
                case _g.g._transControlTypeEnum.ใบเสร็จรับเงิน:
                case _g.g._transControlTypeEnum.ใบเสร็จรับเงินชั่วคราว:
                case _g.g._transControlTypeEnum.ชำระหนี้:
                case _g.g._transControlTypeEnum.ชำระหนี้_อื่น:
                case _g.g._transControlTypeEnum.ใบสำคัญจ่าย:
                case _g.g._transControlTypeEnum.ใบกำกับภาษีซื้อเป็นรายรับ:
                case _g.g._transControlTypeEnum.ใบลดหนี้ซื้อ:
                case _g.g._transControlTypeEnum.ใบเพิ่มหนี้ซื้อ:
                case _g.g._transControlTypeEnum.รับชำระหนี้:
                case _g.g._transControlTypeEnum.รับชำระหนี้_อื่น:
                case _g.g._transControlTypeEnum.ใบลดหนี้ขาย:
                case _g.g._transControlTypeEnum.ใบเพิ่มหนี้ขาย:
                case _g.g._transControlTypeEnum.สินค้าบริการ_ขาย:
                case _g.g._transControlTypeEnum.สินค้าบริการ_ซื้อ:
                case _g.g._transControlTypeEnum.จ่ายโอนอื่น:
                case _g.g._transControlTypeEnum.รับโอนอื่น:
                case _g.g._transControlTypeEnum.ใบเพิ่มหนี้_ใบลดหนี้:
                case _g.g._transControlTypeEnum.ใบกำกับภาษีขาย:
                case _g.g._transControlTypeEnum.ใบกำกับภาษีซื้อ:
                case _g.g._transControlTypeEnum.ชำระเงิน:
                case _g.g._transControlTypeEnum.รับเงิน:
                case _g.g._transControlTypeEnum.ตั้งหนี้_ตามงวด:
                case _g.g._transControlTypeEnum.ใบส่งสินค้า:
                case _g.g._transControlTypeEnum.ฝากขาย:
                case _g.g._transControlTypeEnum.ขาย_บัญชีลูกหนี้:
                case _g.g._transControlTypeEnum.ขาย_สินค้าสาขา:
                    // These types only set a flag here. The tax number default for them is applied
                    // below, once the switch is done.
                    _checkTaxInvoice = true;
                    break;
                case _g.g._transControlTypeEnum.สั่งขาย:
                    this._calc();
                    break;
            }
            //
            if (_checkTaxInvoice && this._managerData._mode == 1)
            {
                // In data mode 1, saving the document number of a flagged type fills an empty tax
                // number with that document number, but only when a tax date is already set.
                if (name.Equals(_g.d.ic_trans._doc_no))
                {
                    if (this._getDataStr(_g.d.ic_trans._tax_doc_date).ToString().Length > 0 && this._getDataStr(_g.d.ic_trans._tax_doc_no).ToString().Length == 0)
                    {
                        this._setDataStr(_g.d.ic_trans._tax_doc_no, _doc_no);
                    }
                }
            }
            // ถ้า Set Tax ID แล้ว ยังลบวันที่ ให้ Set Tax ID ให้ว่างไป
            if (this._getDataStr(_g.d.ic_trans._tax_doc_date).ToString().Length == 0 && this._getDataStr(_g.d.ic_trans._tax_doc_no).ToString().Length != 0)
            {
                this._setDataStr(_g.d.ic_trans._tax_doc_no, "", "", true);
            }
        }
    }
}
