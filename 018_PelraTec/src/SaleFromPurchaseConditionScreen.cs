/*
 * Builds a condition form for picking a supplier and one of their purchase documents, plus a
 * price-increase percentage. `_buildScreen` lays out the fields and hooks the search events.
 * `SaleFromPurchaseConditionScreen__textBoxSearch` opens a lookup grid for whichever box raised
 * the search and writes the clicked row's code back into the form. The document lookup is filtered
 * by the supplier code already entered, so the supplier has to be chosen before the document.
 */
using System;
using System.ComponentModel;

namespace PelraTec
{
    public class SaleFromPurchaseConditionScreen : MyLib._myScreen
    {
        System.ComponentModel.IContainer components;
        /// <summary>
        /// Field key shared by the number box and its default value, so both calls must use the
        /// same string.
        /// </summary>
        public string __adjustPriceColumn = "adjprice";

        public SaleFromPurchaseConditionScreen()
        {
            _buildScreen();
        }

        void _buildScreen()
        {
            this._table_name = _g.d.ic_trans._table;
            this._maxColumn = 2;
            this._addTextBox(1, 0, 1, 0, _g.d.ic_trans._ap_code, 1, 1, 1);
            this._addTextBox(2, 0, 1, 0, _g.d.ic_trans._doc_no, 1, 1, 1);
            this._addDateBox(2, 1, 1, 0, _g.d.ic_trans._doc_date, 1);
            this._addTextBox(3, 0, 1, 0, _g.d.ic_trans._total_amount, 1, 1, 0);

            // The table name is cleared so the adjustment box is added without the ic_trans table,
            // then set back so later calls use ic_trans again.
            this._table_name = "";
            // The format string is "m0" followed by the company's item-amount decimal count, so 2
            // decimals gives "m02".
            this._addNumberBox(4, 0, 1, 0, this.__adjustPriceColumn, 1, 0, true, MyLib._myGlobal._getFormatNumber("m0" + _g.g._companyProfile._item_amount_decimal.ToString())
            , true, "เพิ่มราคา(%)");

            this._table_name = _g.d.ic_trans._table;
            // Starts the adjustment percentage at 3.
            this._setDataNumber(this.__adjustPriceColumn, 3);

            this._textBoxSearch += new MyLib.TextBoxSearchHandler(SaleFromPurchaseConditionScreen__textBoxSearch);
            this._textBoxChanged += new MyLib.TextBoxChangedHandler(SaleFromPurchaseConditionScreen__textBoxChanged);
        }

        void SaleFromPurchaseConditionScreen__textBoxChanged(object sender, string name)
        {
        }

        void SaleFromPurchaseConditionScreen__textBoxSearch(object sender)
        {
            MyLib._myTextBox _selectControl = (MyLib._myTextBox)sender;
            // The sender's `_name` decides which lookup opens; other boxes open nothing.
            if (_selectControl._name == _g.d.ic_trans._doc_no)
            {
                // The lookup opened below only lists rows whose cust_code matches the entered
                // ap_code, with quotes doubled. It also drops any document that is the doc_ref of
                // an ic_trans row with trans_flag '44'.
                MyLib._searchDataFull __searchDocFormat = new MyLib._searchDataFull();
                __searchDocFormat._dataList._loadViewFormat(_g.g._search_screen_purchase, 0, false);
                __searchDocFormat._dataList._gridData._mouseClick += (object s1, MyLib.GridCellEventArgs e1) =>
                {
                    // Clicking a row copies that row's ic_trans.doc_no into the form and closes
                    // the lookup.
                    string _docNo = __searchDocFormat._dataList._gridData._cellGet(e1._row, _g.d.ic_trans._table + "." + _g.d.ic_trans._doc_no).ToString();
                    this._setDataStr(_g.d.ic_trans._doc_no, _docNo);
                    __searchDocFormat.Close();
                };
                /* ให้แสดง เอกสาร ที่เป็นของลูกค้า และ ยังไม่เคยทำบิลขาย*/
                MyLib._myGlobal._startSearchBox(this, _selectControl, _selectControl._labelName, __searchDocFormat, false, true, 
               _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + "='" + this._getDataStr(_g.d.ic_trans._ap_code).Replace("'", "''") + "' and not EXISTS (select doc_ref from ic_trans as b " + 
               " where b.trans_flag ='44' and b.doc_ref = ic_trans .doc_no) ");
            }
            else if (_selectControl._name == _g.d.ic_trans._ap_code)
            {
                // Supplier lookup with no filter. The clicked row's ap_supplier code fills
                // ap_code.
                MyLib._searchDataFull __searchCustomer = new MyLib._searchDataFull();
                __searchCustomer._dataList._loadViewFormat(_g.g._search_screen_ap, 0, false);
                __searchCustomer._dataList._gridData._mouseClick += (object s1, MyLib.GridCellEventArgs e1) =>
                {
                    string _custCode = __searchCustomer._dataList._gridData._cellGet(e1._row, _g.d.ap_supplier._table + "." + _g.d.ap_supplier._code).ToString();
                    this._setDataStr(_g.d.ic_trans._ap_code, _custCode);
                    __searchCustomer.Close();
                };
                MyLib._myGlobal._startSearchBox(this, _selectControl, _selectControl._labelName, __searchCustomer, false, true, "");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; the base screen disposes the rest.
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
