/*
 * Maintains connected-supplier records on a master-code screen and resolves an entered supplier
 * code to its name. A code reaches the lookup either through a text-changed event on the code
 * field or by picking a row in the search dialog opened from that field, and both paths end in
 * _search. _search runs an XML-wrapped SQL query, and _searchAndWarning writes the found name or
 * warns and clears the field. _searchName and _searchTextBox carry between handlers which field
 * started the lookup.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MyLib;

namespace BELSATEC
{
    public class ap_supplier_connected : MyLib._manageMasterCodeFull
    {
        _g._searchApDialog _apScreen;
        TextBox _searchTextBox;
        System.ComponentModel.IContainer components;
        /// <summary>
        /// Name of the field that started the latest lookup; both the dialog path and the warning
        /// check test it before acting.
        /// </summary>
        string _searchName = "";
        /// <summary>
        /// Alias for the credit-day column in the lookup query; _searchAndWarning reads only column
        /// 0, the name.
        /// </summary>
        string _creditDayFieldName = "creditday";
        _myFrameWork _myFrameWork = new _myFrameWork();
        public ap_supplier_connected()
        {
            _labelTitle.Text = "คู่ค้า";
            _dataTableName = _g.DataDefinitions.ap_supplier_connected._table;
            this._addColumn(_g.DataDefinitions.ap_supplier_connected._ap_code, 1, 20, 1, 1, true);
            this._addColumn(_g.DataDefinitions.ap_supplier_connected._ap_database_name, 100, 40);
            this._addColumn(_g.DataDefinitions.ap_supplier_connected._ap_web_service, 100, 40);
            this._addColumn(_g.DataDefinitions.ap_supplier_connected._ap_provider, 100, 40);
            this._addColumn(_g.DataDefinitions.ap_supplier_connected._use_ar_code, 100, 40);
            this._addColumn(_g.DataDefinitions.ap_supplier_connected._start_date, 1, 20, 1, 1, true, 4);
            _inputScreen.Invalidate();
            this._finish();

            // One dialog instance is reused for every lookup; pressing Enter and clicking the grid
            // both route to _apScreen_search.
            _apScreen = new _g._searchApDialog();
            _apScreen._searchEnterKeyPress += new SearchEnterKeyPressEventHandler(_apScreen__searchEnterKeyPress);
            _apScreen._dataList._gridData._mouseClick += new MyLib.MouseClickHandler(_apScreen_gridData__mouseClick);
            _inputScreen._textBoxSearch += new MyLib.TextBoxSearchHandler(_inputScreen__textBoxSearch);
            _inputScreen._textBoxChanged += new MyLib.TextBoxChangedHandler(_inputScreen__textBoxChanged);
        }
        void _apScreen__searchEnterKeyPress(MyLib._myGrid sender, int row)
        {
            _apScreen_search(sender, row);
        }
        /// <summary>
        /// Closes the dialog first and takes column 0 of the chosen row as the code. It copies the
        /// code into the field only if the code field opened the dialog, then runs the lookup with
        /// warnings on.
        /// </summary>
        private void _apScreen_search(MyLib._myGrid sender, int row)
        {
            _apScreen.Close();
            string _code = sender._cellGet(row, 0).ToString();
            if (_searchName.Equals(_g.DataDefinitions.ap_supplier_connected._ap_code))
            {
                _inputScreen._setDataStr(_g.DataDefinitions.ap_supplier_connected._ap_code, _code);
            }
            _search(true);
        }
        private void _apScreen_gridData__mouseClick(object sender, GridCellEventArgs e)
        {
            this._apScreen_search((_myGrid)sender, e._row);
        }
        private void _inputScreen__textBoxSearch(object sender)
        {
            MyLib._myTextBox textbox = (MyLib._myTextBox)sender;
            // The lowercased textbox name must equal the code field's name for the dialog to open;
            // other fields are ignored.
            _searchName = textbox._name.ToLower();
            string _screenName = textbox._labelName;

            if (_searchName.Equals(_g.DataDefinitions.ap_supplier_connected._ap_code))
            {
                _apScreen.ShowDialog();
            }
        }
        void _inputScreen__textBoxChanged(object sender, string name)
        {
            if (name.Equals(_g.DataDefinitions.ap_supplier_connected._ap_code))
            {
                // Only this path sets _searchTextBox, so the not-found warning can appear only
                // after a text-changed event on the code field.
                _searchTextBox = (TextBox)sender;
                _searchName = name;
                _search(true);
            }
        }

        /// <summary>
        /// ค้นหาชื่อตาม code
        /// </summary>
        /// <param name="warning">เตือนเมื่อไม่พบ Code</param>
        public void _search(bool warning)
        {
            try
            {
                string _arCode = _inputScreen._getDataStr(_g.DataDefinitions.ap_supplier_connected._ap_code);
                StringBuilder _myquery = new StringBuilder();
                // add header ของ XML ก่อน
                _myquery.Append(_myGlobal._xmlHeader + "<node>");
                // Selects the supplier's first name and its credit days from the detail table,
                // giving 0 when no detail row exists. Both sides are upper-cased and quotes are
                // doubled, so ab'c is sent as 'AB''C'.
                string _query = "select " + _g.DataDefinitions.ap_supplier._name_1 +
                ",coalesce((select " + _g.DataDefinitions.ap_supplier_detail._credit_day +
                            " from " + _g.DataDefinitions.ap_supplier_detail._table +
                            " where " + _g.DataDefinitions.ap_supplier_detail._table + "." + _g.DataDefinitions.ap_supplier_detail._ap_code + "=" + _g.DataDefinitions.ap_supplier._table + "." + _g.DataDefinitions.ap_supplier._code + "),0)  as " + _creditDayFieldName +
                " from " + _g.DataDefinitions.ap_supplier._table + " where " + _myGlobal._addUpper(_g.DataDefinitions.ap_supplier._code) + "='" + _arCode.ToUpper().Replace("'", "''") + "'";
                _myquery.Append(_myUtil._convertTextToXmlForQuery(_query));
                _myquery.Append("</node>");
                // The first element of the returned list holds the result set for this single
                // query.
                ArrayList _getData = _myFrameWork._queryListGetData(_myGlobal._databaseName, _myquery.ToString());
                _searchAndWarning(_g.DataDefinitions.ap_supplier_connected._ap_code, (DataSet)_getData[0], warning);
            }
            catch
            {
            }
        }

        private bool _searchAndWarning(string fieldName, DataSet _dataResult, bool warning)
        {
            bool _result = false;
            // On a match, keeps the entered code and puts the supplier name beside it; the method
            // returns true only when the warning below was shown.
            if (_dataResult.Tables[0].Rows.Count > 0)
            {
                string _customerName = _dataResult.Tables[0].Rows[0][0].ToString();
                string _contactName = _inputScreen._getDataStr(fieldName);
                _inputScreen._setDataStr(fieldName, _contactName, _customerName, true);
            }
            // Warns only when all of these hold: a text box was recorded, the same field started
            // the lookup, the field is not empty, no row came back, and warnings were requested.
            if (_searchTextBox != null && _searchName.CompareTo(fieldName) == 0 && _inputScreen._getDataStr(fieldName) != "" && _dataResult.Tables[0].Rows.Count == 0 && warning == true)
            {
                MessageBox.Show(_myGlobal._resource("ไม่พบ") + " : " + _inputScreen._getLabelName(fieldName), _myGlobal._resource("เตือน"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                ((_myTextBox)_searchTextBox.Parent)._textFirst = "";
                ((_myTextBox)_searchTextBox.Parent)._textSecond = "";
                ((_myTextBox)_searchTextBox.Parent)._textLast = "";
                // Clears both the owning text box's parts and the field value, then returns focus
                // so the code can be entered again.
                _inputScreen._setDataStr(fieldName, "", "", true);
                _searchTextBox.Focus();
                _result = true;
            }
            return _result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose releases and sets font-based scaling.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

    }
}
