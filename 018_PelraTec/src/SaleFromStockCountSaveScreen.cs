/*
 * Builds a form for creating sale bills in one of two layouts chosen by ScreenMode, and keeps
 * customer records in step with the customer code typed into it. Setting ScreenMode lays out the
 * controls for that mode and attaches the search and text-changed handlers; nothing is built while
 * the mode is None. The search handler opens a lookup list for the document group, customer,
 * warehouse or location box and copies the clicked row back into the form. The text-changed
 * handler reloads _customer and _customerDetail whenever the customer code changes, so callers
 * read them after the code has been set.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using MyLib;
using NorreRel;
using NorreRel.MasterData;

namespace PelraTec
{
    public class SaleFromStockCountSaveScreen : _myScreen
    {
        private ScreenMode _screenMode;
        /// <summary>
        /// Filled by the text-changed handler from the ar_customer row whose code matches the
        /// customer box. It is null when the query returned a result set without a matching row. It
        /// is a fresh, unloaded object when the query returned no result sets at all.
        /// </summary>
        public ARCustomer _customer = null;
        /// <summary>
        /// Follows the same rules as _customer, but is loaded from the ar_customer_detail row keyed
        /// by the customer code.
        /// </summary>
        public ARCustomerDetail _customerDetail = null;

        public SaleFromStockCountSaveScreen()
        {
        }

        /// <summary>
        /// Setting the mode rebuilds the form at once, and the constructor adds no controls, so
        /// this must be set before the screen is used.
        /// </summary>
        public ScreenMode ScreenMode
        {
            get
            {
                return this._screenMode;
            }
            set
            {
                this._screenMode = value;
                this._buildScreen();
            }
        }

        public void ClearScreen()
        {
        }

        /// <summary>
        /// Adds the controls for the current mode to the base screen. Both modes share the date,
        /// customer, document group, format code, sale type and VAT type fields;
        /// SaleImportFromPOSReport also adds the source warehouse and location boxes. The format
        /// code box is disabled, so it changes only through the document group lookup. The date
        /// starts at today and the per-bill number at 20.
        /// </summary>
        private void _buildScreen()
        {
            if (this._screenMode != ScreenMode.None)
            {
                switch (this._screenMode)
                {
                    case ScreenMode.SaleImportFromStockDiff:
                        {
                            this._maxColumn = 4;
                            this._addNumberBox(2, 2, 1, 0, "จำนวนต่อ 1 บิลขาย", 1, 0, true);
                            this._table_name = _g.d.ic_trans._table;
                            this._addDateBox(0, 0, 1, 1, _g.d.ic_trans._doc_date, 1, true);
                            this._addTextBox(0, 1, 1, 2, _g.d.ic_trans._ar_code, 1, 255, 1, true, false, false);
                            this._addTextBox(0, 2, 1, 1, _g.d.ic_trans._doc_group, 1, 10, 1, true, false, false, true, false, _g.d.ic_trans._doc_group);
                            this._addTextBox(0, 3, 1, 1, _g.d.ic_trans._doc_format_code, 1, 10, 0, true, false, false, true, false, _g.d.ic_trans._doc_format_code);
                            this._addComboBox(1, 0, _g.d.ic_trans._inquiry_type, 2, true, _g.g._saleType, true, _g.d.ic_trans._sale_type, true);
                            this._addComboBox(1, 2, _g.d.ic_trans._vat_type, 2, true, _g.g._vatType, true, _g.d.ic_trans._vat_type, true);
                            this._enabedControl(_g.d.ic_trans._doc_format_code, false);
                            this._setDataDate(_g.d.ic_trans._doc_date, DateTime.Now);
                            // Starts at 20 per bill.
                            this._setDataNumber("จำนวนต่อ 1 บิลขาย", 20);
                        }
                        break;
                    case ScreenMode.SaleImportFromPOSReport:
                        {
                            this._maxColumn = 4;
                            this._addNumberBox(2, 2, 1, 2, "จำนวนต่อ 1 บิลขาย", 1, 0, true);
                            this._table_name = _g.d.ic_trans._table;
                            this._addDateBox(0, 0, 1, 1, _g.d.ic_trans._doc_date, 1, true);
                            this._addTextBox(0, 1, 1, 2, _g.d.ic_trans._ar_code, 1, 255, 1, true, false, false);
                            this._addTextBox(0, 2, 1, 1, _g.d.ic_trans._doc_group, 1, 10, 1, true, false, false, true, false, _g.d.ic_trans._doc_group);
                            this._addTextBox(0, 3, 1, 1, _g.d.ic_trans._doc_format_code, 1, 10, 0, true, false, false, true, false, _g.d.ic_trans._doc_format_code);
                            this._addComboBox(1, 0, _g.d.ic_trans._inquiry_type, 2, true, _g.g._saleType, true, _g.d.ic_trans._sale_type, true);
                            this._addComboBox(1, 2, _g.d.ic_trans._vat_type, 2, true, _g.g._vatType, true, _g.d.ic_trans._vat_type, true);

                            this._addTextBox(2, 0, 1, 2, _g.d.ic_trans._wh_from, 1, 255, 1, true, false, false);
                            this._addTextBox(2, 1, 1, 2, _g.d.ic_trans._location_from, 1, 255, 1, true, false, false);
                            this._enabedControl(_g.d.ic_trans._doc_format_code, false);
                            this._setDataDate(_g.d.ic_trans._doc_date, DateTime.Now);
                            this._setDataNumber("จำนวนต่อ 1 บิลขาย", 20);
                        }
                        break;
                }                
                // The handlers are attached after the switch, so they are wired for every mode
                // other than None, including a value that matches neither case and builds no
                // controls.
                this._textBoxSearch += new TextBoxSearchHandler(SaleFromStockCountSaveScreen__textBoxSearch);
                this._textBoxChanged += new TextBoxChangedHandler(SaleFromStockCountSaveScreen__textBoxChanged);               
            }
        }

        /// <summary>
        /// Runs on every edit, but only the customer code box triggers work. Both customer queries
        /// go to the server in one XML batch, and the results are mapped back by position.
        /// </summary>
        void SaleFromStockCountSaveScreen__textBoxChanged(object sender, string name)
        {
            if (name == _g.d.ic_trans._ar_code)
            {
                // Doubling single quotes lets a code such as AB'C sit inside the quoted SQL
                // literal as 'AB''C'.
                string _searchCode = ("" + this._getDataStr(_g.d.ic_trans._ar_code)).Replace("'", "''");
                // The objects are replaced before the query runs. If no result sets come back, the
                // fields are left as new, unloaded objects rather than null.
                this._customer = new ARCustomer();
                this._customerDetail = new ARCustomerDetail();
                _myFrameWork __myFrameWork = new _myFrameWork();
                string _queryCustomer = this._customer.SelectQuery(_g.d.ar_customer._table) + " WHERE " + _g.d.ar_customer._code + " = '" + _searchCode + "' ";
                string _queryCustomerDetail = this._customerDetail.SelectQuery(_g.d.ar_customer_detail._table) + " WHERE " + _g.d.ar_customer_detail._ar_code + " = '" + _searchCode + "' ";
                // Each query is wrapped by _convertTextToXmlForQuery and appended after the header
                // and <node>. _queryListGetData returns one DataSet per query in append order,
                // which is why index 0 holds the customer and index 1 the detail.
                StringBuilder __query = new StringBuilder(_myGlobal._xmlHeader + "<node>");
                __query.Append(_myUtil._convertTextToXmlForQuery(_queryCustomer));
                __query.Append(_myUtil._convertTextToXmlForQuery(_queryCustomerDetail));
                ArrayList __getData = __myFrameWork._queryListGetData(_myGlobal._databaseName, __query.ToString());
                if (__getData.Count > 0)
                {
                    DataSet __customer = (DataSet)__getData[0];
                    DataSet __customerDetail = (DataSet)__getData[1];
                    // Each record is loaded from the first matching row. A missing row sets that
                    // field to null, so readers must check for null before use.
                    if (__customer.Tables.Count > 0 && __customer.Tables[0].Rows.Count > 0)
                    {
                        this._customer.LoadFromDataRow(__customer.Tables[0].Rows[0]);
                    }
                    else
                    {
                        this._customer = null;
                    }
                    if (__customerDetail.Tables.Count > 0 && __customerDetail.Tables[0].Rows.Count > 0)
                    {
                        this._customerDetail.LoadFromDataRow(__customerDetail.Tables[0].Rows[0]);
                    }
                    else
                    {
                        this._customerDetail = null;
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the name of the box whose search was requested. Each branch loads a lookup
        /// list and hooks its grid click to copy the clicked row's value into the form and close
        /// the list. It then shows the list beside the box through _startSearchBox, with a filter
        /// where one is needed.
        /// </summary>
        void SaleFromStockCountSaveScreen__textBoxSearch(object sender)
        {
            MyLib._myTextBox __myTextBox = (MyLib._myTextBox)sender;
            if (__myTextBox._name.Equals(_g.d.ic_trans._doc_group))
            {
                _searchDataFull __searchDocFormat = new _searchDataFull();
                __searchDocFormat._dataList._loadViewFormat(_g.g._screen_erp_doc_format, 0, false);
                __searchDocFormat._dataList._gridData._mouseClick += delegate(object s1, MyLib.GridCellEventArgs e1)
                {
                    // The code goes into the group box and the format into the disabled format
                    // code box. A chosen group therefore always brings its format with it.
                    string _code = __searchDocFormat._dataList._gridData._cellGet(e1._row, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._code).ToString();
                    string _format = __searchDocFormat._dataList._gridData._cellGet(e1._row, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._format).ToString();
                    this._setDataStr(_g.d.ic_trans._doc_group, _code);
                    this._setDataStr(_g.d.ic_trans._doc_format_code, _format);
                    __searchDocFormat.Close();
                };
                // The filter limits the list to document formats whose screen code is SI.
                _myGlobal._startSearchBox(this, __myTextBox, __myTextBox._labelName, __searchDocFormat, false, true, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._screen_code + "='SI'");
            }
            else if (__myTextBox._name.Equals(_g.d.ic_trans._ar_code))
            {
                _searchDataFull __searchCustomer = new _searchDataFull();
                __searchCustomer._dataList._loadViewFormat(_g.g._search_screen_ar, 0, false);
                __searchCustomer._dataList._gridData._mouseClick += delegate(object s1, MyLib.GridCellEventArgs e1)
                {
                    string _code = __searchCustomer._dataList._gridData._cellGet(e1._row, _g.d.ar_customer._table + "." + _g.d.ar_customer._code).ToString();
                    this._setDataStr(_g.d.ic_trans._ar_code, _code);
                    __searchCustomer.Close();
                };
                // The customer list opens with no filter. Writing the clicked code into the box
                // fires the text-changed handler, which then loads the customer records.
                _myGlobal._startSearchBox(this, __myTextBox, __myTextBox._labelName, __searchCustomer, false, true, "");
            }
            else if (__myTextBox._name.Equals(_g.d.ic_trans._wh_from))
            {
                _searchDataFull __search = new _searchDataFull();
                __search._dataList._loadViewFormat(_g.g._search_master_ic_warehouse, 0, false);
                __search._dataList._gridData._mouseClick += delegate (object s1, MyLib.GridCellEventArgs e1) {
                    string _code = __search._dataList._gridData._cellGet(e1._row, _g.d.ic_warehouse._table + "." + _g.d.ic_warehouse._code).ToString();
                    // Only the warehouse code is copied back. The location box is not cleared
                    // here, so an earlier location stays until it is picked again.
                    this._setDataStr(_g.d.ic_trans._wh_from, _code);
                    __search.Close();
                };
                _myGlobal._startSearchBox(this, __myTextBox, __myTextBox._labelName, __search, false, true, "");
            }
            else if (__myTextBox._name.Equals(_g.d.ic_trans._location_from))
            {
                _searchDataFull __search = new _searchDataFull();
                __search._dataList._loadViewFormat(_g.g._search_master_ic_shelf_warehouse, 0, false);
                // The location list is filtered by the warehouse code in the form at the moment
                // the search opens, so the warehouse is chosen first. Quotes are doubled as in the
                // customer query.
                string where = " whcode = '" + ("" + this._getDataStr(_g.d.ic_trans._wh_from)).Replace("'", "''") + "'";
                __search._dataList._gridData._mouseClick += delegate(object s1, MyLib.GridCellEventArgs e1)
                {
                    string _location = __search._dataList._gridData._cellGet(e1._row, _g.d.ic_shelf._table + "." + _g.d.ic_shelf._code).ToString();
                    this._setDataStr(_g.d.ic_trans._location_from, _location);
                    __search.Close();
                };
                _myGlobal._startSearchBox(this, __myTextBox, __myTextBox._labelName, __search, false, true, where);
            }
        }
    }
}
