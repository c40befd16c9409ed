/*
 * Builds the header form for the sales document to be saved. It holds the date, document number
 * and format, customer, VAT type, sale type, discount text, and a per-bill quantity box. Searching
 * the document number opens the document-format lookup restricted to screen code 'SI'. The chosen
 * format and the form's current date then produce an auto-run number, so the date should be set
 * first. Changing the customer code runs the customer and customer-detail queries in one batch and
 * caches the results in the public `_customer` and `_customerDetail` fields. Warehouse and shelf
 * lookups work the same way, and the shelf list is filtered by the warehouse already entered.
 */
using System.ComponentModel;

namespace PelraTec
{
    public class SaleFromPurchaseSaveScreen : MyLib._myScreen
    {
        /// <summary>
        /// Replaced on every customer-code change. It is null when the customer query finds no row.
        /// </summary>
        public NorreRel.MasterData.ARCustomer _customer;
        /// <summary>
        /// Follows the same lifecycle as `_customer`, but for the detail table.
        /// </summary>
        public NorreRel.MasterData.ARCustomerDetail _customerDetail;

        System.ComponentModel.IContainer components;

        public SaleFromPurchaseSaveScreen()
        {
            _buildScreen();
        }

        void _buildScreen()
        {
            /*09-08-60 เพิม่ text box จำนวนต่อ1บิล ให้ไปอยู่หน้าถัดไป เพราะเป็น option ใหม่
             * ให้เลือกได้ด้วยว่า จะให้ ใน 1บิล มีของกี่รายการ กี่กี่ชิ้น*/
            this._addNumberBox(5, 1, 1, 0, "จำนวนต่อ 1 บิลขาย", 1, 0, true);
            // Lays the form out in four columns.
            this._maxColumn = 4;
            this._table_name = _g.d.ic_trans._table;
            this._addTextBox(2, 0, 1, 0, _g.d.ic_trans._doc_no, 1, 1, 1);
            this._addDateBox(1, 0, 1, 0, _g.d.ic_trans._doc_date, 1);
            this._addTextBox(2, 1, 1, 0, _g.d.ic_trans._doc_format_code, 1, 1, 0);
            this._addTextBox(3, 0, 1, 0, _g.d.ic_trans._ar_code, 1, 1, 1);
            this._addTextBox(3, 1, 1, 0, _g.d.ic_trans._doc_no_guid, 1, 1, 0);

            this._addComboBox(4, 0, _g.d.ic_trans._vat_type, true, _g.g._vatType, true);
            this._addComboBox(4, 1, _g.d.ic_trans._inquiry_type, 2, true, _g.g._saleType, true, _g.d.ic_trans._sale_type, true);
            this._addTextBox(5, 0, 1, 0, _g.d.ic_trans._discount_word, 1, 1, 0);
       

            // The format code and doc_no_guid are only filled by the document-format lookup, so
            // they are read-only.
            this._enabedControl(_g.d.ic_trans._doc_format_code, false);
            this._enabedControl(_g.d.ic_trans._doc_no_guid, false);
            // Defaults to today. The date is read again when a document number is generated.
            this._setDataDate(_g.d.ic_trans._doc_date, System.DateTime.Now);

            this._textBoxSearch += new MyLib.TextBoxSearchHandler(SaleFromPurchaseSaveScreen__textBoxSearch);
            this._textBoxChanged += new MyLib.TextBoxChangedHandler(SaleFromPurchaseSaveScreen__textBoxChanged);
        }

        void SaleFromPurchaseSaveScreen__textBoxChanged(object sender, string name)
        {
            // data changed
            if (name == _g.d.ic_trans._ar_code) //ลูกค้า
            {
                // Quotes are doubled because the value is placed in a SQL literal, so O'Neil
                // becomes O''Neil.
                string _value = this._getDataStr(_g.d.ic_trans._ar_code).Replace("'", "''");
                // Fresh objects are created on each change. If the call returns no data sets, both
                // fields stay as these empty, unloaded objects rather than null.
                this._customer = new NorreRel.MasterData.ARCustomer();
                this._customerDetail = new NorreRel.MasterData.ARCustomerDetail();
                MyLib._myFrameWork _perform = new MyLib._myFrameWork();
                string __query = this._customer.SelectQuery(_g.d.ar_customer._table) + " WHERE " + _g.d.ar_customer._code + " = '" + _value + "' ";
                string __queryDetail = this._customerDetail.SelectQuery(_g.d.ar_customer_detail._table) + " WHERE " + _g.d.ar_customer_detail._ar_code + " = '" + _value + "' ";
                // Both queries are wrapped in one XML node so they run in one round trip. The
                // results come back in the same order.
                System.Text.StringBuilder _resultXml = new System.Text.StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
                _resultXml.Append(MyLib._myUtil._convertTextToXmlForQuery(__query));
                _resultXml.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDetail));
                System.Collections.ArrayList __dataList = _perform._queryListGetData(MyLib._myGlobal._databaseName, _resultXml.ToString());
                if (__dataList.Count > 0)
                {
                    // The first data set holds the customer row and the second holds the detail
                    // row. Only the first row of each is loaded.
                    System.Data.DataSet _table1 = (System.Data.DataSet)__dataList[0];
                    System.Data.DataSet _table2 = (System.Data.DataSet)__dataList[1];
                    if (_table1.Tables.Count > 0 && _table1.Tables[0].Rows.Count > 0)
                    {
                        this._customer.LoadFromDataRow(_table1.Tables[0].Rows[0]);
                    }
                    else
                    {
                        // Null signals that no customer matches the entered code.
                        this._customer = null;
                    }
                    if (_table2.Tables.Count > 0 && _table2.Tables[0].Rows.Count > 0)
                    {
                        this._customerDetail.LoadFromDataRow(_table2.Tables[0].Rows[0]);
                    }
                    else
                    {
                        this._customerDetail = null;
                    }
                }
            }
        }

        void SaleFromPurchaseSaveScreen__textBoxSearch(object sender)
        {
            MyLib._myTextBox _selectControl = (MyLib._myTextBox)sender;
            // The sender's `_name` picks the lookup; boxes not listed open nothing.
            if (_selectControl._name == _g.d.ic_trans._doc_no)
            {
                MyLib._searchDataFull __searchDocFormat = new MyLib._searchDataFull();
                __searchDocFormat._dataList._loadViewFormat(_g.g._screen_erp_doc_format, 0, false);
                __searchDocFormat._dataList._gridData._mouseClick += (object s1, MyLib.GridCellEventArgs e1) =>
                {
                    // Reads both the format code and its pattern from the clicked row, since the
                    // number generator needs both.
                    string _docCode = __searchDocFormat._dataList._gridData._cellGet(e1._row, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._code).ToString();

                    string _docFormat = __searchDocFormat._dataList._gridData._cellGet(e1._row, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._format).ToString();

                    // Reads the form's date at click time, so changing the date afterwards does
                    // not renumber the document.
                    System.DateTime _docDate = this._getDataDate(_g.d.ic_trans._doc_date);
                    // Builds the next running document number from the format code, date string
                    // and format pattern, for the sale transaction type.
                    string _autoRun = _g.g._getAutoRun(_g.g._autoRunType.เลขที่เอกสาร, _docCode, _docDate.ToString(), _docFormat, _g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ, _g.g._transControlTypeEnum.ว่าง);
                    this._setDataStr(_g.d.ic_trans._doc_no, _autoRun);
                    this._setDataStr(_g.d.ic_trans._doc_format_code, _docCode);
                    // The doc_no_guid box holds the format pattern, not a GUID.
                    this._setDataStr(_g.d.ic_trans._doc_no_guid, _docFormat);
                    __searchDocFormat.Close();
                };

                // Restricts the format list to rows whose screen_code is 'SI'.
                MyLib._myGlobal._startSearchBox(this, _selectControl, _selectControl._labelName, __searchDocFormat, false, true, 
                    _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._screen_code + "='SI'");
            }
            else if (_selectControl._name == _g.d.ic_trans._ar_code) //ลูกค้า
            {
                // Customer lookup with no filter. The clicked code fills ar_code.
                MyLib._searchDataFull __searchCustomer = new MyLib._searchDataFull();
                __searchCustomer._dataList._loadViewFormat(_g.g._search_screen_ar, 0, false);
                __searchCustomer._dataList._gridData._mouseClick += (object s1, MyLib.GridCellEventArgs e1) =>
                {
                    string _custCode = __searchCustomer._dataList._gridData._cellGet(e1._row, _g.d.ar_customer._table + "." + _g.d.ar_customer._code).ToString();
                    this._setDataStr(_g.d.ic_trans._ar_code, _custCode);
                    __searchCustomer.Close();
                };
                MyLib._myGlobal._startSearchBox(this, _selectControl, _selectControl._labelName, __searchCustomer, false, true, "");
            }
            else if (_selectControl._name == _g.d.ic_trans._wh_from)
            {
                // Warehouse lookup. The clicked ic_warehouse code fills wh_from.
                MyLib._searchDataFull __search = new MyLib._searchDataFull();
                __search._dataList._loadViewFormat(_g.g._search_master_ic_warehouse, 0, false);
                __search._dataList._gridData._mouseClick += (object s1, MyLib.GridCellEventArgs e1) =>
                {
                    string whCode = __search._dataList._gridData._cellGet(e1._row, _g.d.ic_warehouse._table + "." + _g.d.ic_warehouse._code).ToString();
                    this._setDataStr(_g.d.ic_trans._wh_from, whCode);
                    __search.Close();
                };
                MyLib._myGlobal._startSearchBox(this, _selectControl, _selectControl._labelName, __search, false, true, "");
            }
            else if (_selectControl._name == _g.d.ic_trans._location_from)
            {
                MyLib._searchDataFull __search = new MyLib._searchDataFull();
                __search._dataList._loadViewFormat(_g.g._search_master_ic_shelf_warehouse, 0, false);
                // Shelves are filtered by the warehouse code currently entered, with quotes
                // doubled. The warehouse should therefore be picked before the location.
                string _filter = " whcode = '" + this._getDataStr(_g.d.ic_trans._wh_from).Replace("'", "''") + "'";
                __search._dataList._gridData._mouseClick += (object s1, MyLib.GridCellEventArgs e1) =>
                {
                    string locationCode = __search._dataList._gridData._cellGet(e1._row, _g.d.ic_shelf._table + "." + _g.d.ic_shelf._code).ToString();
                    this._setDataStr(_g.d.ic_trans._location_from, locationCode);
                    __search.Close();
                };
                MyLib._myGlobal._startSearchBox(this, _selectControl, _selectControl._labelName, __search, false, true, _filter);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here before the base class disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
