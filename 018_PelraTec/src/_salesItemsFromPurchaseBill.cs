/*
 * Builds sale invoices from the lines of an existing document. When the document number or the
 * price adjustment changes on the condition screen, the document's header and detail rows are
 * queried, and its lines are loaded into the product grid with every line checked. The select and
 * unselect buttons set the check column. The save button checks the save-screen fields, asks the
 * user to confirm, and calls _process. _process turns the checked rows into one or more sale
 * invoices, split by the per-invoice count, then starts a background stock process over the saved
 * numbers and clears every screen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MyLib;
using System.Collections;
using System.Threading;
using NorreRel.Transaction;
using NorreRel;

namespace PelraTec
{
    public partial class _salesItemsFromPurchaseBill : UserControl
    {
        public string _screen_code = "";

        public _salesItemsFromPurchaseBill()
        {
            InitializeComponent();
            // Every text change on the condition screen reaches this handler, but it reloads only
            // for the document number field or the "adjprice" field.
            saleFromPurchaseConditionScreen._textBoxChanged += new TextBoxChangedHandler(SaleFromPurchaseConditionScreen1__textBoxChanged);
            
            // Sets the per-invoice line count to a default of 20. _process reads it back under the
            // same key, so both strings must stay identical.
            saleFromPurchaseSaveScreen._setDataNumber("จำนวนต่อ 1 บิลขาย", 20);
        }

        /// <summary>
        /// Reloads the grid from the document typed on the condition screen. The header and detail
        /// queries go to the database in one round trip, the date and total are shown from the
        /// header, and each detail line becomes a checked grid row.
        /// </summary>
        void SaleFromPurchaseConditionScreen1__textBoxChanged(object sender, string name)
        {
            // Both queries filter on the trans flag of this fixed transaction type. A document
            // number saved under another type therefore returns no rows.
            _g.g._transControlTypeEnum _transControl = _g.g._transControlTypeEnum.ขาย_ใบส่งสินค้า_เงินสด;

            MyLib._myFrameWork _myC = new MyLib._myFrameWork();
            if (name == _g.d.ic_trans._doc_no || name == "adjprice")
            {
                string __docNoInquiry = saleFromPurchaseConditionScreen._getDataStr(_g.d.ic_trans._doc_no);
                // The number is uppercased and its single quotes are doubled, because it is pasted
                // into the SQL literals of both queries.
                string __docNoSql = __docNoInquiry.ToUpper().Replace("'", "''");
                int __transFlag = _g.g._transFlagGlobal._transFlag(_transControl);
                // ส่วนหัว
                string __docHeaderSql = "select " + _myGlobal._fieldAndComma(
                        _g.d.ic_trans._doc_date,
                        _g.d.ic_trans._cust_code,
                        _g.d.ic_trans._department_code,
                        _g.d.ic_trans._user_request,
                        _g.d.ic_trans._vat_type,
                        _g.d.ic_trans._inquiry_type,
                        _g.d.ic_trans._total_amount)
                        + " from " + _g.d.ic_trans._table + " where " + _g.d.ic_trans._doc_no + "='" + __docNoSql + "' and " +
                        _g.d.ic_trans_detail._trans_flag + "=" + __transFlag + "";
                // ส่วนรายการ
                string __docDetailSql = "select  1 as check," +
                    MyLib._myGlobal._fieldAndComma(
                    _g.d.ic_trans_detail._item_code + " as ic_code",
                    @"coalesce((select " + _g.d.ic_inventory._name_1 + " from " + _g.d.ic_inventory._table + " where " + _g.d.ic_inventory._table + "." + _g.d.ic_inventory._code + "=" + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._item_code + "),'') as ic_name ",
                    _g.d.ic_trans_detail._unit_code,
                    @"coalesce((select " + _g.d.ic_unit._name_1 + " from " + _g.d.ic_unit._table + " where " + _g.d.ic_unit._table + "." + _g.d.ic_unit._code + "=" + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._unit_code + "),'') as " + _g.d.ic_trans_detail._unit_name + "",
                    _g.d.ic_trans_detail._qty,
                    _g.d.ic_trans_detail._price,
                    _g.d.ic_trans_detail._discount,
                    _g.d.ic_trans_detail._sum_amount,
                    _g.d.ic_trans_detail._stand_value,
                    _g.d.ic_trans_detail._divide_value,
                    _g.d.ic_trans_detail._item_type,
                    "ic_trans_detail.wh_code as warehouse",
                    "ic_trans_detail.shelf_code as location",
                    "ic_trans_detail.barcode as barcode",
                    "ic_trans_detail.tax_type as tax_type"
                    ) +
                    " from " + _g.d.ic_trans_detail._table + " where " + _g.d.ic_trans_detail._doc_no + "='" + __docNoSql + "' and " +
                    _g.d.ic_trans_detail._trans_flag + "=" + __transFlag + " order by " + _g.d.ic_trans_detail._line_number + "";

                StringBuilder __query = new StringBuilder(_myGlobal._xmlHeader + "<node>");
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__docHeaderSql));
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__docDetailSql.ToString()));
                __query.Append("</node>");
                // The results come back in the order the queries were appended, so index 0 is the
                // header and index 1 is the detail.
                ArrayList __result = _myC._queryListGetData(_myGlobal._databaseName, __query.ToString());
                DataTable __docHeader = ((DataSet)__result[0]).Tables[0];
                DataTable __detail = ((DataSet)__result[1]).Tables[0];


                // When no header row is found, the date and total fields keep their previous
                // values.
                if (__docHeader.Rows.Count > 0)
                {
                    DataRow __docHeaderRow = __docHeader.Rows[0];
                    DateTime __docDateResult = _myGlobal._convertDateFromQuery(__docHeaderRow[_g.d.ic_trans._doc_date].ToString());
                    string __totalAmount = __docHeaderRow[_g.d.ic_trans._total_amount].ToString();
                    saleFromPurchaseConditionScreen._setDataDate(_g.d.ic_trans._doc_date, __docDateResult);
                    saleFromPurchaseConditionScreen._setDataStr(_g.d.ic_trans._total_amount, __totalAmount);
                }
                // When the document has no detail rows, the grid is not cleared and keeps whatever
                // it showed before.
                if (__detail.Rows.Count > 0)
                {
                    // clear ก่อน
                    gridSaleProduct1._clear();
                    for (int __row = 0; __row < __detail.Rows.Count; __row++)
                    {
                        DataRow __detailRow = __detail.Rows[__row];
                        // Values are read by their ic_resource and ic_trans_detail field names and
                        // written to grid columns of the same names.
                        string __icCode = __detailRow[_g.d.ic_resource._ic_code].ToString();
                        string __icName = __detailRow[_g.d.ic_resource._ic_name].ToString();
                        string __unitCode = __detailRow[_g.d.ic_resource._unit_code].ToString();
                        string __warehouse = __detailRow[_g.d.ic_resource._warehouse].ToString();
                        string __location = __detailRow[_g.d.ic_resource._location].ToString();
                        decimal __qty = MyLib._myGlobal._decimalPhase(__detailRow[_g.d.ic_resource._qty].ToString());
                        decimal __price = MyLib._myGlobal._decimalPhase(__detailRow[_g.d.ic_resource._price].ToString());
                        string __discount = __detailRow[_g.d.ic_resource._discount].ToString();
                        decimal __sumAmount = MyLib._myGlobal._decimalPhase(__detailRow[_g.d.ic_resource._sum_amount].ToString());
                        int __stand_value = MyLib._myGlobal._intPhase(__detailRow[_g.d.ic_trans_detail._stand_value].ToString());
                        int __divide_value = MyLib._myGlobal._intPhase(__detailRow[_g.d.ic_trans_detail._divide_value].ToString());
                        int __item_type = MyLib._myGlobal._intPhase(__detailRow[_g.d.ic_trans_detail._item_type].ToString());
                        string __barcode = __detailRow[_g.d.ic_trans_detail._barcode].ToString();
                        int __tax_type = MyLib._myGlobal._intPhase(__detailRow[_g.d.ic_trans_detail._tax_type].ToString());

                        int __newRow = gridSaleProduct1._addRow();
                        // With no price adjustment (a value of 0 or less), the source line's sum
                        // amount and discount are copied and the status cell is set to 1. With a
                        // positive adjustment, only the status is set, to 0.
                        if (saleFromPurchaseConditionScreen._getDataNumber(saleFromPurchaseConditionScreen.__adjustPriceColumn) <= 0)
                        {
                            gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_resource._sum_amount, __sumAmount, false);
                            gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_resource._tab_group_status, 1, false); // ไม่ยอมให้แก้ไขราคก
                            gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_resource._discount, __discount, false); // ไม่ยอมให้แก้ไขราคก
                        }
                        else
                        {
                            gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_resource._tab_group_status, 0, false); // ยอมให้แก้ไขราคก
                        }
                        gridSaleProduct1._cellUpdate(__newRow, "check", 1, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_resource._ic_code, __icCode, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_resource._ic_name, __icName, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_resource._unit_code, __unitCode, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_resource._warehouse, __warehouse, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_resource._location, __location, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_resource._qty, __qty, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_resource._price, __price, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_resource._price, __price, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_trans_detail._stand_value, __stand_value, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_trans_detail._divide_value, __divide_value, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_trans_detail._item_type, __item_type, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_trans_detail._barcode, __barcode, false);
                        gridSaleProduct1._cellUpdate(__newRow, _g.d.ic_trans_detail._tax_type, __tax_type, false);
                    }
                    // The adjustment is applied once, after every row has been added, using the
                    // same value that chose the branch above for each row.
                    gridSaleProduct1._increasePrice(saleFromPurchaseConditionScreen._getDataNumber(saleFromPurchaseConditionScreen.__adjustPriceColumn));
                    gridSaleProduct1.Invalidate();
                }
            }
        }

        private void _importButton_Click(object sender, EventArgs e)
        {
            // The inquiry number, the target number and the customer code are trimmed and
            // uppercased, and all three must be non-empty before the user is asked to confirm.
            string __docNoInquiry = saleFromPurchaseConditionScreen._getDataStr(_g.d.ic_trans._doc_no).Trim().ToUpper();
            string __docNoImport = saleFromPurchaseSaveScreen._getDataStr(_g.d.ic_trans._doc_no).Trim().ToUpper();
            string __arCode = saleFromPurchaseSaveScreen._getDataStr(_g.d.ic_trans._ar_code).Trim().ToUpper();
            if (__docNoInquiry != "" && __docNoImport != "" && __arCode != "")
            {
                if (MessageBox.Show("ต้องการนำเข้าข้อมูลที่ได้เลือกไว้หรือไม่", "ยืนยัน", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    _process();
                }
            }
            else
                MessageBox.Show("กรุณากรอกข้อมูลให้ครบถ้วน");
        }

        /// <summary>
        /// Reads the invoice header values from the save screen and the reference number and date
        /// from the condition screen. It queues each checked grid row, fills invoices from the
        /// queue in grid order, and saves each one. It then reports the first save error or
        /// "Success", starts the stock process, and clears all inputs.
        /// </summary>
        public void _process()
        {
            string __docFormatCode = saleFromPurchaseSaveScreen._getDataStr(_g.d.ic_trans._doc_format_code);
            string __docNoGuid = saleFromPurchaseSaveScreen._getDataStr(_g.d.ic_trans._doc_no_guid);
            DateTime __docDate = saleFromPurchaseSaveScreen._getDataDate(_g.d.ic_trans._doc_date);
            string __arCode = saleFromPurchaseSaveScreen._getDataStr(_g.d.ic_trans._ar_code);
            int __vatType = (int)MyLib._myGlobal._intPhase(saleFromPurchaseSaveScreen._getDataStr(_g.d.ic_trans._vat_type).ToString());
            int __inquiryType = (int)MyLib._myGlobal._intPhase(saleFromPurchaseSaveScreen._getDataStr(_g.d.ic_trans._inquiry_type).ToString());
            string __warehouseFrom = saleFromPurchaseSaveScreen._getDataStr(_g.d.ic_trans._wh_from);
            string __shelfFrom = saleFromPurchaseSaveScreen._getDataStr(_g.d.ic_trans._location_from);
            string __discountWord = saleFromPurchaseSaveScreen._getDataStr(_g.d.ic_trans._discount_word);
            string __docRef = saleFromPurchaseConditionScreen._getDataStr(_g.d.ic_trans._doc_no);
            // Read with the same key the constructor used to set its default of 20.
            decimal __perInvoice = saleFromPurchaseSaveScreen._getDataNumber("จำนวนต่อ 1 บิลขาย");

            Queue<InventoryTransactionDetail> __docDetailItemCollection = new Queue<InventoryTransactionDetail>();
            ArrayList __productList = new ArrayList();
            StringBuilder __documentList = new StringBuilder();
            string __saveError = "";
            for (int __row = 0; __row < gridSaleProduct1._rowData.Count; __row++)
            {
                // Column 0 is the "check" column; every loaded row starts selected.
                if (gridSaleProduct1._cellGet(__row, 0).ToString().Equals("1"))
                {
                    // Rows for which the grid returns no detail object are skipped and add nothing
                    // to the product list.
                    InventoryTransactionDetail __itemDetailRow = gridSaleProduct1.GetItemDetailRow(__row);
                    if (__itemDetailRow != null)
                    {
                        // Each checked line adds its item code, so an item that appears on several
                        // lines is listed several times.
                        __productList.Add(__itemDetailRow.item_code);
                        __itemDetailRow.wh_code = __itemDetailRow.wh_code;
                        __itemDetailRow.shelf_code = __itemDetailRow.shelf_code;
                        __itemDetailRow.barcode = __itemDetailRow.barcode;
                        __itemDetailRow.tax_type = __itemDetailRow.tax_type;
                        // The grid's discount replaces the detail row's discount only when no
                        // price adjustment was entered, matching the rows where the loader copied
                        // the source discount.
                        if (saleFromPurchaseConditionScreen._getDataNumber(saleFromPurchaseConditionScreen.__adjustPriceColumn) <= 0)
                        {
                            __itemDetailRow.discount = gridSaleProduct1._cellGet(__row, _g.d.ic_resource._discount).ToString();
                        }
                        __docDetailItemCollection.Enqueue(__itemDetailRow);
                    }
                }
            }
            // When nothing is checked, no invoice is built. The message still reads "Success", and
            // the stock process still starts with empty lists.
            if (__docDetailItemCollection.Count > 0)
            {
                // Every invoice gets the same format code, number GUID, date, customer, VAT type,
                // inquiry type, discount wording, branch, and reference number and date.
                SaleInvoiceDoc __newSaleItemInvoice = new SaleInvoiceDoc(__docFormatCode, __docNoGuid, __docDate, __arCode);
                __newSaleItemInvoice._customer = saleFromPurchaseSaveScreen._customer;
                __newSaleItemInvoice._customerDetail = saleFromPurchaseSaveScreen._customerDetail;
                __newSaleItemInvoice.trans.vat_type = __vatType;
                __newSaleItemInvoice.trans.inquiry_type = __inquiryType;
                __newSaleItemInvoice.trans.discount_word = __discountWord;
                __newSaleItemInvoice.trans.doc_ref = __docRef;
                __newSaleItemInvoice.trans.branch_code = MyLib._myGlobal._branchCode;
                __newSaleItemInvoice.trans.doc_ref_date = saleFromPurchaseConditionScreen._getDataDate(_g.d.ic_trans._doc_date);
                // Lines are taken in grid order and an invoice is saved each time it reaches the
                // per-invoice count. For example, 45 selected lines with a count of 20 give
                // invoices of 20, 20 and 5 lines. A count of 0 or less never equals the line
                // count, so all lines go into one invoice.
                while (__docDetailItemCollection.Count > 0 && __saveError.Length == 0)
                {
                    InventoryTransactionDetail __itemDetailRow = (InventoryTransactionDetail)__docDetailItemCollection.Dequeue();
                    __newSaleItemInvoice.addDetailItem(__itemDetailRow);
                    // An int count is compared with a decimal. A fractional count such as 2.5
                    // never matches, so in that case all lines go into the final invoice.
                    if (__newSaleItemInvoice.trans.details.Count == __perInvoice)
                    {
                        // Each saved number is added to the list quoted and comma-separated, for
                        // example 'S1','S2'. The stock process receives that text.
                        __saveError = __newSaleItemInvoice.SaveInvoice();
                        if (__documentList.Length > 0)
                            __documentList.Append(",");
                        __documentList.Append("'" + __newSaleItemInvoice.trans.doc_no + "'");
                        // new ต่อ 
                        __newSaleItemInvoice = new SaleInvoiceDoc(__docFormatCode, __docNoGuid, __docDate, __arCode);
                        __newSaleItemInvoice._customer = saleFromPurchaseSaveScreen._customer;
                        __newSaleItemInvoice._customerDetail = saleFromPurchaseSaveScreen._customerDetail;
                        __newSaleItemInvoice.trans.vat_type = __vatType;
                        __newSaleItemInvoice.trans.doc_ref = __docRef;
                        __newSaleItemInvoice.trans.inquiry_type = __inquiryType;
                        __newSaleItemInvoice.trans.discount_word = __discountWord;
                        __newSaleItemInvoice.trans.branch_code = MyLib._myGlobal._branchCode;
                        __newSaleItemInvoice.trans.doc_ref_date = saleFromPurchaseConditionScreen._getDataDate(_g.d.ic_trans._doc_date);
                    }
                }
                // Saves the partly filled last invoice, for example the 5 remaining lines when 45
                // lines are split at 20.
                if (__newSaleItemInvoice.trans.details.Count > 0 && __saveError.Length == 0)
                {
                    __saveError = __newSaleItemInvoice.SaveInvoice();
                    if (__documentList.Length > 0)
                        __documentList.Append(",");
                    __documentList.Append("'" + __newSaleItemInvoice.trans.doc_no + "'");
                }
            }

            // MessageBox.Show is modal, so the stock process starts only after the user closes
            // this message.
            MessageBox.Show((__saveError.Length > 0) ? __saveError : "Success");
            // The stock process runs on its own thread with the sales transaction type, the
            // product codes and the document list. IsBackground stops this thread from keeping the
            // application alive on exit.
            Thread __updateICThread = new Thread(new ThreadStart(new SMLStockProcess(_g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ, __productList, __documentList.ToString())._run));
            __updateICThread.IsBackground = true;
            __updateICThread.Start();


            // Clearing the condition screen also clears the reference number, so the next import
            // needs a new document number.
            saleFromPurchaseSaveScreen._clear();
            saleFromPurchaseConditionScreen._clear();
            gridSaleProduct1._clear();

        }

        void _closeButton_Click(object sender, EventArgs e)
        {
            // Disposes this control itself, which removes it from the screen that hosts it.
            this.Dispose();
        }

        /// <summary>
        /// Toggles all rows based on the first row. If row 0 is unchecked, every row becomes 1;
        /// otherwise every row becomes 0. For example, with rows 1, 0 and 1, all three become 0.
        /// </summary>
        private void _selectAll_Click(object sender, EventArgs e)
        {
            int __value = 0;
            for (int __row = 0; __row < gridSaleProduct1._rowData.Count; __row++)
            {
                // The cell is cast straight to int, so the check column must hold an int value
                // here.
                if (__row == 0 && (int)gridSaleProduct1._cellGet(__row, "check") != 1)
                {
                    __value = 1;
                }
                gridSaleProduct1._cellUpdate(__row, "check", __value, false);
            }
            gridSaleProduct1.Invalidate();
        }

        /// <summary>
        /// Sets the check cell of every row to 0, whatever the first row holds.
        /// </summary>
        private void _unselectAll_Click(object sender, EventArgs e)
        {
            int __value = 0;
            for (int __row = 0; __row < gridSaleProduct1._rowData.Count; __row++)
            {
                if (__row == 0 && (int)gridSaleProduct1._cellGet(__row, "check") == 1)
                {
                    __value = 0;
                }
                gridSaleProduct1._cellUpdate(__row, "check", __value, false);
            }
            gridSaleProduct1.Invalidate();
        }




    }
}
