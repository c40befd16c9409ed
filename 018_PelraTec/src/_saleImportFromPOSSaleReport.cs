/*
 * Loads a customer's POS sales for a date range from that customer's own remote database into a
 * product grid, then turns the ticked grid rows into one or more sale invoices. The condition
 * screen supplies the connected customer and the date range. The Process button queries the remote
 * database, fills the grid and copies the customer code into the save screen. The save button
 * reads the header fields from the save screen, groups the ticked rows into invoices of a set size
 * and saves each one. It then starts a background stock recalculation for the saved items and
 * invoices and clears all three inputs, so Process has to be run again before the next save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using MyLib;

namespace PelraTec
{
    public partial class _saleImportFromPOSSaleReport : UserControl
    {
        /// <summary>
        /// Hides the warehouse and location columns by setting their width to zero, because saving
        /// overwrites every row's warehouse and shelf with the values from the save screen.
        /// </summary>
        public _saleImportFromPOSSaleReport()
        {
            InitializeComponent();

            (gridSaleProduct1._columnList[gridSaleProduct1._findColumnByName(_g.d.ic_resource._warehouse)] as MyLib._myGrid._columnType)._isHide = true;
            (gridSaleProduct1._columnList[gridSaleProduct1._findColumnByName(_g.d.ic_resource._warehouse)] as MyLib._myGrid._columnType)._widthPercent = 0;
            (gridSaleProduct1._columnList[gridSaleProduct1._findColumnByName(_g.d.ic_resource._location)] as MyLib._myGrid._columnType)._isHide = true;
            (gridSaleProduct1._columnList[gridSaleProduct1._findColumnByName(_g.d.ic_resource._location)] as MyLib._myGrid._columnType)._widthPercent = 0;
            // After two columns drop to zero width, the percentage widths are spread out again,
            // then pixel widths are recalculated and the grid is repainted.
            gridSaleProduct1._calcPersentWidthToScatter();
            gridSaleProduct1._recalcColumnWidth(true);
            gridSaleProduct1.Invalidate();
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            // Closing disposes this control directly, with no confirmation and no check for
            // unsaved grid rows.
            this.Dispose();
        }

        private void _processButton_Click(object sender, EventArgs e)
        {
            // With no connected customer, nothing is queried and the grid keeps its current rows.
            if (salePosReportConditionScreen1.customerConnected != null)
            {
                // A new connection object is built on each click. It targets the customer's web
                // service, uses a config file name built from the upper-cased provider code, and
                // is set up for PostgreSql.
                MyLib._myFrameWork _peopleAlternative = new MyLib._myFrameWork(salePosReportConditionScreen1.customerConnected.ar_webservice_name, "FENBETOConfig" + salePosReportConditionScreen1.customerConnected.ar_provider_code.ToUpper() + ".xml", MyLib._myGlobal._databaseType.PostgreSql);
                // If the connection test fails, a message names the unreachable web service and
                // the method returns without changing the grid.
                if (_peopleAlternative._testConnect())
                {
                    StringBuilder _query = new StringBuilder();
                    // The constant first column "check" is 1, so every loaded row starts ticked,
                    // which the save loop tests in column 0. Quantity is summed per item as qty *
                    // stand_value / divide_value; for example, qty 2 with stand_value 12 and
                    // divide_value 1 adds 24. Only detail rows with trans_flag 44, last_status 0
                    // and a doc_date inside the screen's date range are counted.
                    _query.Append("SELECT 1 as check , ic_trans_detail.item_code as ic_code, ic_inventory.name_1 as ic_name , sum(ic_trans_detail.qty * (ic_trans_detail.stand_value / ic_trans_detail.divide_value)) as qty, ic_inventory.unit_cost as unit_code  FROM " + _g.d.ic_trans_detail._table + "  join ic_inventory on ic_inventory.code = ic_trans_detail.item_code   WHERE ic_trans_detail.trans_flag=44 and ic_trans_detail.last_status = 0  AND doc_date between " + salePosReportConditionScreen1._getDataStrQuery(_g.d.ic_resource._date_begin) + " and " + salePosReportConditionScreen1._getDataStrQuery(_g.d.ic_resource._date_end) + " group by ic_trans_detail.item_code, ic_inventory.name_1, ic_inventory.unit_cost order by ic_trans_detail.item_code ");
                    DataSet _ds = _peopleAlternative._query(salePosReportConditionScreen1.customerConnected.ar_database_name, _query.ToString());
                    // If no table comes back, the grid and save screen are left as they were and
                    // no message is shown.
                    if (_ds.Tables.Count > 0)
                    {
                        gridSaleProduct1._loadFromDataTable(_ds.Tables[0]);

                        // Puts the connected customer's code into the save screen, so the invoices
                        // are raised against the customer whose sales were read.
                        this.saleFromStockCountSaveScreen1._setDataStr(_g.d.ic_trans._ar_code, salePosReportConditionScreen1.customerConnected.ar_code);

                        gridSaleProduct1._findRowDetail();
                        gridSaleProduct1.Invalidate();
                    }
                }
                else
                {
                    MessageBox.Show("ไม่สามารถเชื่อมต่อไปยัง " + salePosReportConditionScreen1.customerConnected.ar_webservice_name + " ได้");
                    return;
                }
            }
            else
            {
                MessageBox.Show("ไม่พบข้อมูลลูกค้า");
            }
        }

        private void _saveSaleInvoiceButton_Click(object sender, EventArgs e)
        {
            if (this.gridSaleProduct1._rowData.Count == 0)
            {
                MessageBox.Show("ไม่พบรายการ");
                return;
            }

            // _checkEmtryField returns the text of the missing fields, and any non-empty result
            // blocks the save.
            string _error = this.saleFromStockCountSaveScreen1._checkEmtryField();
            if (_error.Length > 0)
            {
                MessageBox.Show("ข้อมูลไม่สมบูรณ์ กรุณาตรวจสอบรายการต่อไปนี้\n" + _error, "กรุณาตรวจสอบ");
                return;
            }
            // The default button is the second one (No), so pressing Enter does not create
            // invoices.
            if (MessageBox.Show("ยืนยันการสร้างรายการขายสินค้า", "ยืนยัน", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                string _docGroup = this.saleFromStockCountSaveScreen1._getDataStr(_g.d.ic_trans._doc_group);
                string _docFormat = this.saleFromStockCountSaveScreen1._getDataStr(_g.d.ic_resource._doc_format_code);
                DateTime _docDate = this.saleFromStockCountSaveScreen1._getDataDate(_g.d.ic_trans._doc_date);
                string _arcode = this.saleFromStockCountSaveScreen1._getDataStr(_g.d.ic_trans._ar_code);
                int _vat_type = MyLib._myGlobal._intPhase(this.saleFromStockCountSaveScreen1._getDataStr(_g.d.ic_trans._vat_type).ToString());
                int _inquiry_type = MyLib._myGlobal._intPhase(this.saleFromStockCountSaveScreen1._getDataStr(_g.d.ic_trans._inquiry_type).ToString());
                string _warehouse = this.saleFromStockCountSaveScreen1._getDataStr(_g.d.ic_trans._wh_from);
                string _location = this.saleFromStockCountSaveScreen1._getDataStr(_g.d.ic_trans._location_from);
                // The number of lines per invoice is read by this field name, and the split rule
                // below uses it.
                decimal _countTransByBill = this.saleFromStockCountSaveScreen1._getDataNumber("จำนวนต่อ 1 บิลขาย");
                // The remark is built from the dates on the condition screen when the save runs,
                // not when Process ran, so changing the dates in between changes the remark.
                string _remark = "ยอดขายจากวันที่ " + MyLib._myGlobal._convertDateToString(salePosReportConditionScreen1._getDataDate(_g.d.ic_resource._date_begin), false, false) + " ถึงวันที่ " + MyLib._myGlobal._convertDateToString(salePosReportConditionScreen1._getDataDate(_g.d.ic_resource._date_end), false, false);

                //รายการ
                Queue<NorreRel.Transaction.InventoryTransactionDetail> _itemInvoice = new Queue<NorreRel.Transaction.InventoryTransactionDetail>();
                // The item codes and the comma-separated, quoted invoice numbers (for example
                // 'A','B') are both handed to the stock process after saving.
                ArrayList _itemList = new ArrayList();
                StringBuilder _invoiceList = new StringBuilder();
                // Stays empty until a save fails, and the first error stops any further invoices
                // from being saved.
                string _saveError = "";

                for (int loop = 0; loop < this.gridSaleProduct1._rowData.Count; loop++)
                {
                    // Only rows whose first cell is "1" (ticked) are used. Rows the grid returns
                    // as null are skipped.
                    if (this.gridSaleProduct1._cellGet(loop, 0).ToString().Equals("1"))
                    {
                        NorreRel.Transaction.InventoryTransactionDetail _item = this.gridSaleProduct1.GetItemDetailRow(loop);
                        if (_item != null)
                        {
                            _itemList.Add(_item.item_code);
                            // The warehouse and shelf from the save screen replace whatever the
                            // row carried.
                            _item.wh_code = _warehouse;
                            _item.shelf_code = _location;
                            _itemInvoice.Enqueue(_item);
                        }
                    }
                }
                // If no rows are ticked, no invoice is saved, but the "Success" message and the
                // stock process below still run.
                if (_itemInvoice.Count > 0)
                {
                    SaleInvoiceDoc _invoice = new SaleInvoiceDoc(_docGroup, _docFormat, _docDate, _arcode);
                    _invoice._customer = this.saleFromStockCountSaveScreen1._customer;
                    _invoice._customerDetail = this.saleFromStockCountSaveScreen1._customerDetail;
                    _invoice.trans.vat_type = _vat_type;
                    _invoice.trans.inquiry_type = _inquiry_type;
                    _invoice.trans.remark = _remark;
                    // Invoices saved before a failure stay saved, and the rows still queued are
                    // dropped.
                    while (_itemInvoice.Count > 0 && _saveError.Length == 0)
                    {
                        NorreRel.Transaction.InventoryTransactionDetail _item = _itemInvoice.Dequeue();
                        _invoice.addDetailItem(_item);
                        // Split rule: an invoice is saved as soon as its line count equals the
                        // per-bill count. With 25 ticked rows and 10 per bill, the invoices hold
                        // 10, 10 and 5 lines. A zero or negative count never matches, so every
                        // row lands in one invoice.
                        if (_invoice.trans.details.Count == _countTransByBill)
                        {
                            _saveError = _invoice.SaveInvoice();
                            if (_invoiceList.Length > 0)
                            {
                                _invoiceList.Append(",");
                            }
                            _invoiceList.Append("'" + _invoice.trans.doc_no + "'");

                            // Starts the next invoice with the same header values as the one just
                            // saved.
                            _invoice = new SaleInvoiceDoc(_docGroup, _docFormat, _docDate, _arcode);
                            _invoice._customer = this.saleFromStockCountSaveScreen1._customer;
                            _invoice._customerDetail = this.saleFromStockCountSaveScreen1._customerDetail;
                            _invoice.trans.vat_type = _vat_type;
                            _invoice.trans.inquiry_type = _inquiry_type;
                            _invoice.trans.remark = _remark;
                        }
                    }
                    // Saves the last invoice, which holds the rows left after the full invoices
                    // (none when the row count is a multiple of the per-bill count).
                    if (_invoice.trans.details.Count > 0 && _saveError.Length == 0)
                    {
                        _saveError = _invoice.SaveInvoice();
                        if (_invoiceList.Length > 0)
                        {
                            _invoiceList.Append(",");
                        }
                        _invoiceList.Append("'" + _invoice.trans.doc_no + "'");
                    }
                }

                // Shows the first save error, or "Success" when no save returned an error.
                MessageBox.Show((_saveError.Length > 0) ? _saveError : "Success");

                // Runs the stock recalculation for the collected items and invoices on a
                // background thread, which the runtime ends when the application exits. It runs
                // even when a save error was shown, and it covers the invoices that were saved
                // before the error.
                NorreRel.SMLStockProcess _syncStockFromInvoic = new NorreRel.SMLStockProcess(_g.g._transControlTypeEnum.คำนวณร้านค้า, _itemList, _invoiceList.ToString());
                System.Threading.Thread _thread = new System.Threading.Thread(_syncStockFromInvoic._run);
                _thread.IsBackground = true;
                _thread.Start();

                // Clearing comes after the lists are handed to the thread, and it also resets the
                // customer code that Process filled in.
                this.saleFromStockCountSaveScreen1._clear();
                salePosReportConditionScreen1._clear();
                gridSaleProduct1._clear();
            }
        }
    }
}
