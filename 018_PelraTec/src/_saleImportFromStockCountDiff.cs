/*
 * Turns stock-count differences into sale invoices in two steps. The process button runs a
 * difference calculation over the selected count documents and fills the grid with the result
 * rows, each ticked. The save button reads the ticked rows into a queue, splits them into invoices
 * of the per-invoice size, and saves each with the same header values. It then starts a stock
 * recalculation for the collected item codes and created document numbers. Finally it clears the
 * selection screen, the header screen and the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NorreRel;

namespace PelraTec
{
    public partial class _saleImportFromStockCountDiff : UserControl 
    {
        public _saleImportFromStockCountDiff()
        {
            InitializeComponent();
        }

        private void _closeScreenButton_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        private void _processDiffStockCountButton_Click(object sender, EventArgs e)
        {
            // The grid is cleared first so that processing again replaces the earlier rows instead
            // of adding to them.
            this.gridProductStockDiff1._clear();

            // Quotes in the selected document numbers are doubled before commas become
            // quote-comma-quote, so a selection of A1,B2 becomes 'A1','B2' as one quoted list.
            string doc_no = "'" + stockCountSelecteScreen1._getDataStr(_g.d.ic_resource._doc_no).Replace("'", "''").Replace(",","','")  + "'";

            NorreRel.StockDiffProcess inProcessDiff = new StockDiffProcess(1, doc_no);
            inProcessDiff.Process();
            if (inProcessDiff.ProcessDiffResult.Count > 0)
            {
                foreach (_stkBalanceInfo my in inProcessDiff.ProcessDiffResult)
                {
                    // Only results whose processFlag is -1 become grid rows; all others are
                    // skipped.
                    if (my.processFlag == -1)
                    {
                        int newRow = this.gridProductStockDiff1._addRow();
                        // Column 0 is set to 1 to tick the row, and the save step only takes rows
                        // whose column 0 reads "1".
                        this.gridProductStockDiff1._cellUpdate(newRow, 0, 1, false);
                        this.gridProductStockDiff1._cellUpdate(newRow, _g.d.ic_resource._ic_code, my.item_code, false);
                        this.gridProductStockDiff1._cellUpdate(newRow, _g.d.ic_resource._warehouse, my.wh_code, false);
                        this.gridProductStockDiff1._cellUpdate(newRow, _g.d.ic_resource._location, my.shelf_code, false);
                        this.gridProductStockDiff1._cellUpdate(newRow, _g.d.ic_resource._qty, my.qty, false);
                    }
                }

                // Called once after all rows are added, then the grid is repainted.
                gridProductStockDiff1._findRowDetail();
                gridProductStockDiff1.Invalidate();

            }
        }

        private void _saveSaleButton_Click(object sender, EventArgs e)
        {
            // The raw document number, not the quoted list, goes into doc_ref on every invoice.
            string docNo = stockCountSelecteScreen1._getDataStr(_g.d.ic_resource._doc_no);

            if (gridProductStockDiff1._rowData.Count == 0)
            {
                MessageBox.Show("ไม่พบรายกายผลต่างจาการตรวจนับ");
                return;
            }

            // A non-empty result lists the header fields still missing, and saving stops.
            string strCheck = saleFromStockCountSaveScreen1._checkEmtryField();
            if (strCheck.Length > 0)
            {
                MessageBox.Show("ข้อมูลไม่สมบูรณ์ กรุณาตรวจสอบรายการต่อไปนี้\n" + strCheck, "กรุณาตรวจสอบ");
                return;
            }


            // The second button (No) is the default, so pressing Enter does not confirm.
            if (MessageBox.Show("ยืนยันการนำผลต่างการตรวจนับ ไปสร้างเป็นรายการขายสินค้า", "ยืนยัน", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                #region Process
                
                string docGroup = this.saleFromStockCountSaveScreen1._getDataStr(_g.d.ic_trans._doc_group);
                string doc_format_code = saleFromStockCountSaveScreen1._getDataStr(_g.d.ic_resource._doc_format_code);
                DateTime docDate = saleFromStockCountSaveScreen1._getDataDate(_g.d.ic_trans._doc_date);
                string custCode = saleFromStockCountSaveScreen1._getDataStr(_g.d.ic_trans._ar_code);
                int vatType = MyLib._myGlobal._intPhase(saleFromStockCountSaveScreen1._getDataStr(_g.d.ic_trans._vat_type).ToString());
                int inquiryType = MyLib._myGlobal._intPhase(saleFromStockCountSaveScreen1._getDataStr(_g.d.ic_trans._inquiry_type).ToString());

                decimal numberDocSpliter = saleFromStockCountSaveScreen1._getDataNumber("จำนวนต่อ 1 บิลขาย");

                Queue<NorreRel.Transaction.InventoryTransactionDetail> details = new Queue<NorreRel.Transaction.InventoryTransactionDetail>();

                // Gathers the item code of every queued line, which is later passed to the stock
                // recalculation.
                ArrayList itemCode = new ArrayList();

                StringBuilder createdDocResult = new StringBuilder();
                string saveError = "";

                // A row is queued only when it is ticked and GetItemDetailRow returns a non-null
                // detail for it.
                for (int y = 0; y < gridProductStockDiff1._rowData.Count; y++)
                {
                    if(gridProductStockDiff1._cellGet(y,0).ToString().Equals("1"))
                    {
                        NorreRel.Transaction.InventoryTransactionDetail inData = gridProductStockDiff1.GetItemDetailRow(y);
                        if (inData != null)
                        {
                            itemCode.Add(inData.item_code);
                            details.Enqueue(inData);
                        }
                    }
                }

                if (details.Count > 0)
                {
                    // Each invoice gets the same group, format, date, customer, document
                    // reference, VAT type and inquiry type; the same setup is repeated for every
                    // new invoice further down.
                    SaleInvoiceDoc saleDoc = new SaleInvoiceDoc(docGroup, doc_format_code, docDate, custCode);
                    saleDoc._customer = this.saleFromStockCountSaveScreen1._customer;
                    saleDoc._customerDetail = this.saleFromStockCountSaveScreen1._customerDetail;
                    
                    saleDoc.trans.doc_ref = docNo;

                    saleDoc.trans.vat_type = vatType;
                    saleDoc.trans.inquiry_type = inquiryType;

                    // Stops at the first save error, so any lines still queued are not saved. With
                    // 7 lines and 3 per invoice, invoices of 3 and 3 are saved here and the last
                    // line is saved below.
                    while (details.Count > 0 && saveError.Length == 0)
                    {
                        NorreRel.Transaction.InventoryTransactionDetail inDetail = details.Dequeue();
                        saleDoc.addDetailItem(inDetail);

                        // The invoice is saved as soon as its line count equals the per-invoice
                        // number. With zero or a negative number the count never matches, so
                        // every ticked line goes onto one invoice.
                        if (saleDoc.trans.details.Count == numberDocSpliter)
                        {

                            saveError = saleDoc.SaveInvoice();

                            if (createdDocResult.Length > 0)
                                createdDocResult.Append(",");

                            // Builds a comma-separated list of quoted document numbers, such as
                            // 'X','Y', for the stock recalculation.
                            createdDocResult.Append("'" + saleDoc.trans.doc_no + "'");

                            // A new invoice is started for the next batch of lines.
                            saleDoc = new SaleInvoiceDoc(docGroup, doc_format_code, docDate, custCode);
                            saleDoc._customer = this.saleFromStockCountSaveScreen1._customer;
                            saleDoc._customerDetail = this.saleFromStockCountSaveScreen1._customerDetail;
                            saleDoc.trans.doc_ref = docNo;

                            saleDoc.trans.vat_type = vatType;
                            saleDoc.trans.inquiry_type = inquiryType;

                        }
                    }

                    // Saves the lines left over after the last full invoice, if any.
                    if (saleDoc.trans.details.Count > 0 && saveError.Length == 0)
                    {
                        saveError = saleDoc.SaveInvoice();

                        if (createdDocResult.Length > 0)
                            createdDocResult.Append(",");

                        createdDocResult.Append("'" + saleDoc.trans.doc_no + "'");
                    }
                }

                // Also shows "Success" when no row was ticked, because then nothing was saved and
                // saveError is still empty.
                MessageBox.Show((saveError.Length > 0) ? saveError : "Success");

                // Runs whether or not a save failed, on a background thread so the screen is not
                // held up; being a background thread, it does not keep the application running on
                // exit.
                NorreRel.SMLStockProcess stockProcess = new SMLStockProcess(_g.g._transControlTypeEnum.ใบส่งสินค้า_20, itemCode, createdDocResult.ToString());
                System.Threading.Thread newThread = new System.Threading.Thread(new System.Threading.ThreadStart(stockProcess._run));
                newThread.IsBackground = true;
                newThread.Start();

                // All three parts are cleared, so the next run must select and process a count
                // again.
                this.stockCountSelecteScreen1._clear();
                this.saleFromStockCountSaveScreen1._clear();
                this.gridProductStockDiff1._clear();
                #endregion
            }
        }

        /// <summary>
        /// Closing disposes the whole control.
        /// </summary>
        private void toolStripMyButton1_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }
        
    }
}
