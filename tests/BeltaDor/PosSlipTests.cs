/*
 * Prints a saved sale through _posPrintClass and reads back what the printers received, using the
 * PosPrinters helpers. _database creates a database with shop, user and terminal data plus the
 * sale POS0001, seeded by _sale; _config and _option then choose the print method, slip width and
 * slip format. Method 0 goes through a CUPS queue whose PostScript is turned into text, method 1
 * writes raw ESC/POS to the printer's spool file, and method 2 sends the same bytes to a
 * NetworkPrinter listener on the loopback port. Raster images are compared as pixels, and HasText
 * searches them for text drawn in the slip's font. Each test removes its queue, spool file and
 * database in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using global::BeltaDor;
using global::MyLib;
using Xunit;

namespace Tests.Pos
{
    /// <summary>
    /// Slips of a sale saved in PostgreSQL, printed through _posPrintClass by each print method
    /// (printer driver, raw image, network printer) and in several formats, and reprinted.
    /// </summary>
    public class PosSlipTests
    {
        /// <summary>
        /// The transaction flag of the enum member that both the seeded sale rows and the queries
        /// of the print code use; computing it instead of hard-coding it keeps the fixture
        /// consistent with _transFlag.
        /// </summary>
        static readonly int _saleFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.สั่งซื้อสินค้าจากลูกค้า);

        /// <summary>
        /// POS0001 (2024-05-01 10:00 at terminal M01, cashier C01): Sugar 2 x 50 = 100, Salt 1 x 30
        /// = 30, total 130 with VAT 8.50 in it, paid 200 in cash, change 70.
        /// </summary>
        static void _sale(string docNo, int lastStatus)
        {
            // The header, detail and payment rows go in as one XML batch of queries. The totals
            // are consistent: 2 × 50 + 1 × 30 = 130, and 130 × 7 / 107 = 8.504…, rounded to 8.50,
            // so 121.50 is before VAT. Cash of 200 leaves 70 in change.
            _myFrameWork frameWork = new _myFrameWork();
            string batch = _myGlobal._xmlHeader + "<node>" +
                _myUtil._convertTextToXmlForQuery("insert into ic_trans (doc_no, doc_date, doc_time, trans_flag, cashier_code, sale_code, pos_id, inquiry_type, total_value, total_amount, total_before_vat, total_vat_value, vat_rate, last_status) values ('" + docNo + "', '2024-05-01', '10:00', " + _saleFlag + ", 'C01', 'C01', 'M01', 1, 130, 130, 121.50, 8.50, 7, " + lastStatus + ")") +
                _myUtil._convertTextToXmlForQuery("insert into ic_trans_detail (doc_no, trans_flag, line_number, item_code, item_name, barcode, unit_code, qty, price, price_default, sum_amount) values ('" + docNo + "', " + _saleFlag + ", 0, 'A', 'Sugar', '8850000000001', 'PCS', 2, 50, 50, 100), ('" + docNo + "', " + _saleFlag + ", 1, 'B', 'Salt', '8850000000002', 'PCS', 1, 30, 30, 30)") +
                _myUtil._convertTextToXmlForQuery("insert into cb_trans (doc_no, trans_flag, pay_cash_amount, total_amount_pay, money_change, total_income_amount) values ('" + docNo + "', " + _saleFlag + ", 200, 200, 70, 0)") +
                "</node>";
            // _queryList returns an empty string on success, so any database error fails here with
            // its message.
            Assert.Equal("", frameWork._queryList(_myGlobal._databaseName, batch));
        }

        static string _database(string name)
        {
            TestDb.Create(name);
            // The shop name and address are static globals that the slip header prints.
            _myGlobal._ltdName = "ACME Shop";
            _myGlobal._ltdAddress = "1 Main Road";
            // The pos_id row maps machine code M01 to the terminal id that the slip prints, and
            // the erp_user row gives the cashier's name.
            new _myFrameWork()._queryInsertOrUpdate(_myGlobal._databaseName, "insert into erp_user (code, name_1) values ('C01', 'Somchai Jaidee'); insert into pos_id (machinecode, pos_id) values ('M01', 'POS-01')");
            _sale("POS0001", 0);
            return name;
        }

        static SMLPOSControl._posScreenConfig _config(string printer, int method)
        {
            SMLPOSControl._posScreenConfig config = new SMLPOSControl._posScreenConfig();
            config._pos_printer_name = printer;
            config._print_method = method;
            config._pos_slip_width = 400;
            config._printerType = "1";
            config._printerPort = "127.0.0.1";
            return config;
        }

        static _posSlipOption _option(int format)
        {
            // Tax detail is on by default; the all-formats test turns it off again.
            _posSlipOption option = new _posSlipOption();
            option._slipFormNumber = format;
            option._showTaxDetail = true;
            return option;
        }

        static byte[] _raster(byte[] job)
        {
            // Drops the leading ESC @ (2 bytes) and the trailing feed-and-cut (5 bytes), so the
            // file output and the network job can be compared by their image bytes alone.
            return job.Skip(2).Take(job.Length - 2 - 5).ToArray();
        }

        [Fact]
        public void ASaleSlipPrintsByEachMethodWithItsItemsTotalsVatAndPayment()
        {
            string database = _database(PosPrinters.Database("t_pos_slip"));
            // A random suffix gives each run its own CUPS queue and spool file; the raw printer
            // only needs a spool file name, not a queue.
            string driverPrinter = "t_pos_slip_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string rawPrinter = driverPrinter + "_raw";
            string journal = Path.Combine(Path.GetTempPath(), "t_pos_journal_" + Guid.NewGuid().ToString("N"));
            // The environment variable points the e-journal at a temporary folder, which the
            // finally block deletes and unsets.
            Environment.SetEnvironmentVariable("ERP_TELRERIO_FOLDER", journal);
            string queueFile = PosPrinters.AddQueue(driverPrinter);
            try
            {
                int drawer = 0;
                _posSlipOption option = _option(0);
                // With _pos_eJournal on, each print also saves a journal image; the end of the
                // test counts them.
                option._pos_eJournal = 1;

                // 0: the printer driver (a CUPS queue writing PostScript to the printer's file).
                _posPrintClass driver = new _posPrintClass(_config(driverPrinter, 0), new SMLPOSControl._orderDeviceXMLConfig(), option);
                driver._openCashDrawer += () => drawer++;
                // Each of the three prints is made with the same arguments, so the drawer counter
                // and the journal files can be checked per print.
                PosPrinters.NoMessageBox(() => driver._printSlip(_printSlipMode.ใบเสร็จรับเงิน, "POS0001", "", "", "ใบเสร็จรับเงิน/ใบกำกับภาษีอย่างย่อ", true, true, 0));
                string[] pages = PosPrinters.PostScriptPages(queueFile);
                Assert.Single(pages);
                string slip = pages[0];
                PosPrinters.HasLines(slip, "ACME Shop\n1 Main Road\n");
                // Only the first word of the user's name appears after the cashier label.
                PosPrinters.HasLines(slip, "เลขเครื่อง : POS-01 พนักงาน : Somchai\n");
                PosPrinters.HasLines(slip, "Sugar @50.00 100.00 V\nSalt 30.00 V\n");
                PosPrinters.HasLines(slip, "2 รายการ 3.00 ชิ้น 130.00\n");
                // The VAT split printed here is the 121.50 / 8.50 stored in the header.
                PosPrinters.HasLines(slip, "มูลค่าสินค้า 121.50\nภาษีมูลค่าเพิ่ม : 7% 8.50\n");
                PosPrinters.HasLines(slip, "ชำระด้วยเงินสด 200.00\nเงินทอน 70.00\n");
                PosPrinters.HasLines(slip, "เลขที่:POS0001 วันที่:01-05-2567@10:00\n");

                // 1: the image sent raw to the printer, then the cut.
                _posPrintClass raw = new _posPrintClass(_config(rawPrinter, 1), new SMLPOSControl._orderDeviceXMLConfig(), option);
                raw._openCashDrawer += () => drawer++;
                PosPrinters.NoMessageBox(() => raw._printSlip(_printSlipMode.ใบเสร็จรับเงิน, "POS0001", "", "", "ใบเสร็จรับเงิน/ใบกำกับภาษีอย่างย่อ", true, true, 0));
                byte[] rawBytes = File.ReadAllBytes(_rawPrinterSpool._fileName(rawPrinter));
                // The spool file starts with ESC @ and then exactly one GS v 0 raster, and it ends
                // with a line feed, GS V B and a line feed, the cut.
                Assert.Equal(new byte[] { 0x1B, 0x40, 0x1D, 0x76, 0x30, 0x00 }, rawBytes.Take(6));
                Assert.Equal(new byte[] { 0x0A, 0x1D, 0x56, 0x42, 0x0A }, rawBytes.Skip(rawBytes.Length - 5));
                bool[,] image = PosPrinters.Rasters(rawBytes).Single();
                // The image is as wide as _pos_slip_width.
                Assert.Equal(400, image.GetLength(0));
                Font detail = new Font(option._fontDetailName, option._fontDetailSize);
                foreach (string text in new[] { "Sugar @50.00", "100.00", "Salt", "30.00", "ชำระด้วยเงินสด", "200.00", "เงินทอน", "70.00", "เลขที่:POS0001 วันที่:01-05-2567@10:00" })
                {
                    // Texts are matched pixel for pixel in the slip's detail font, so a change in
                    // font, size or wording fails here.
                    Assert.True(PosPrinters.HasText(image, text, detail), "raw slip lacks " + text);
                }
                // The item-count and quantity summary line is drawn in bold, so it is searched
                // with the bold font.
                Assert.True(PosPrinters.HasText(image, "2 รายการ 3.00 ชิ้น", new Font(option._fontDetailName, option._fontDetailSize, FontStyle.Bold)));
                // An amount that this sale does not contain must not be found, which guards
                // against HasText matching too loosely.
                Assert.False(PosPrinters.HasText(image, "90.00", detail));

                // 2: the same image to the network printer on port 9100.
                using (NetworkPrinter network = new NetworkPrinter())
                {
                    _posPrintClass tcp = new _posPrintClass(_config(rawPrinter, 2), new SMLPOSControl._orderDeviceXMLConfig(), option);
                    tcp._openCashDrawer += () => drawer++;
                    PosPrinters.NoMessageBox(() => tcp._printSlip(_printSlipMode.ใบเสร็จรับเงิน, "POS0001", "", "", "ใบเสร็จรับเงิน/ใบกำกับภาษีอย่างย่อ", true, true, 0));
                    // Wait(1) returns once the single connection is closed, so the whole job has
                    // been received.
                    byte[] job = network.Wait(1).Single();
                    Assert.Equal(new byte[] { 0x1B, 0x40 }, job.Take(2));
                    Assert.Equal(new byte[] { 0x0A, 0x1D, 0x56, 0x42, 0x0A }, job.Skip(job.Length - 5));
                    // The network job carries the same image bytes as the raw file, framed the
                    // same way.
                    Assert.Equal(_raster(rawBytes), _raster(job));
                }

                // Each of the three print methods raised _openCashDrawer once. In the journal
                // listing below, ordinal order puts "-1" and "-2" before "POS0001.jpg", because
                // '-' sorts before '.'.
                Assert.Equal(3, drawer);
                // One journal image per print, the later ones numbered.
                Assert.Equal(new[] { "POS0001-1.jpg", "POS0001-2.jpg", "POS0001.jpg" }, Directory.GetFiles(Path.Combine(journal, "ejournal")).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal).ToArray());
            }
            finally
            {
                // Cleanup runs even after a failed assertion, and the queue file, the raw spool
                // file and the journal folder are each removed.
                Environment.SetEnvironmentVariable("ERP_TELRERIO_FOLDER", null);
                PosPrinters.RemoveQueue(driverPrinter);
                File.Delete(_rawPrinterSpool._fileName(rawPrinter));
                if (Directory.Exists(journal))
                {
                    Directory.Delete(journal, true);
                }
                TestDb.Drop(database);
            }
        }

        [Fact]
        public void TheOtherFormatsLayTheSameSaleOutTheirWay()
        {
            string database = _database(PosPrinters.Database("t_pos_format"));
            string printer = "t_pos_format_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string queueFile = PosPrinters.AddQueue(printer);
            try
            {
                Dictionary<int, string> slips = new Dictionary<int, string>();
                // PostScriptPages deletes the queue's file after reading it, so each format's job
                // is read on its own.
                foreach (int format in new[] { 3, 1001, 1004 })
                {
                    _posPrintClass print = new _posPrintClass(_config(printer, 0), new SMLPOSControl._orderDeviceXMLConfig(), _option(format));
                    // These prints pass false for the two flags that were true in the first test.
                    PosPrinters.NoMessageBox(() => print._printSlip(_printSlipMode.ใบเสร็จรับเงิน, "POS0001", "", "", "ใบเสร็จรับเงิน", false, false, 0));
                    slips[format] = PosPrinters.PostScriptPages(queueFile).Single();
                }
                // 3: the name, then price X qty with the amount.
                PosPrinters.HasLines(slips[3], "Sugar\n50.00 X 2 100.00 V\nSalt\n30.00 X 1 30.00 V\n");
                // Format 3 prints the document number and the date on separate lines.
                PosPrinters.HasLines(slips[3], "เลขที่:POS0001\nวันที่:01-05-2567@10:00\n");
                // 1001: code, name, qty, price and amount in columns; English totals.
                PosPrinters.HasLines(slips[1001], "A Sugar 2 50.00 100.00\nB Salt 1 30.00 30.00\n");
                // Format 1001 prints a member-discount line of 0.00 because the sale has no
                // discount.
                PosPrinters.HasLines(slips[1001], "Total : 130.00\nMember Discount : 0.00\nExt.VAT : 121.50\nVAT : 8.50\nAmount : 130.00\nCASH : 200.00\nChange : 70.00\n");
                // 1004: barcode and name at the list price, then what was received and the change.
                PosPrinters.HasLines(slips[1004], "Receive 200.00 Change 70.00\n");
            }
            finally
            {
                PosPrinters.RemoveQueue(printer);
                TestDb.Drop(database);
            }
        }

        [Fact]
        public void AReprintMarksEachBillCopyOrCancelled()
        {
            string database = _database(PosPrinters.Database("t_pos_reprint"));
            string printer = "t_pos_reprint_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                // POS0002 was cancelled by the credit note CN0001.
                _sale("POS0002", 1);
                // The credit note refers to POS0002 through doc_ref, and POS0002 was stored with
                // last_status 1; the reprint must show it as cancelled with the note's number and
                // date.
                new _myFrameWork()._queryInsertOrUpdate(_myGlobal._databaseName, "insert into ic_trans (doc_no, doc_date, doc_ref, trans_flag) values ('CN0001', '2024-05-02', 'POS0002', " + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขายสงค้า_ใบลดหนี้_เพิ่มหนี้_ใบส่งสินค้า_ใบกำกับภาษี) + ")");
                _posSlipOption option = _option(0);
                _posPrintClass print = new _posPrintClass(_config(printer, 1), new SMLPOSControl._orderDeviceXMLConfig(), option);
                // The range starts with a lower-case "pos0001" and still yields both bills below,
                // so the start is matched without regard to case.
                PosPrinters.NoMessageBox(() => print._printSlipPeroid(_printSlipMode.ใบเสร็จรับเงิน, "pos0001", "POS0002", "", "", false));

                byte[] bytes = File.ReadAllBytes(_rawPrinterSpool._fileName(printer));
                List<bool[,]> bills = PosPrinters.Rasters(bytes);
                // Both bills go into one spool file, each as its own raster.
                Assert.Equal(2, bills.Count);
                Font detail = new Font(option._fontDetailName, option._fontDetailSize);
                Font bold = new Font(option._fontDetailName, option._fontDetailSize, FontStyle.Bold);
                // A reprint of a standing bill is marked as a copy in bold and keeps its title,
                // but carries no cancelled mark.
                Assert.True(PosPrinters.HasText(bills[0], "สำเนา", bold));
                Assert.True(PosPrinters.HasText(bills[0], "ใบกำกับภาษีอย่างย่อ", detail));
                Assert.False(PosPrinters.HasText(bills[0], "บิลยกเลิก", bold));
                Assert.True(PosPrinters.HasText(bills[1], "บิลยกเลิก", bold));
                Assert.True(PosPrinters.HasText(bills[1], "เลขที่เอกสารยกเลิก:CN0001", detail));
                Assert.True(PosPrinters.HasText(bills[1], "วันที่:02-05-2567", detail));
                Assert.True(PosPrinters.HasText(bills[1], "เลขที่:POS0002 วันที่:01-05-2567@10:00", detail));
                // The first bill is followed by 150 blank rows, and only the last is cut.
                Assert.True(Enumerable.Range(bills[0].GetLength(1) - 150, 150).All(y => Enumerable.Range(0, 400).All(x => !bills[0][x, y])));
                Assert.Equal(new byte[] { 0x0A, 0x1D, 0x56, 0x42, 0x0A }, bytes.Skip(bytes.Length - 5));
                // The first occurrence of the cut sequence is also the last four bytes, so the
                // paper is cut only once, after the final bill.
                Assert.Equal(bytes.Length - 4, _indexOf(bytes, new byte[] { 0x1D, 0x56, 0x42, 0x0A }));

                // The network printer gets a connection a bill, the same images, the cut after the last.
                using (NetworkPrinter network = new NetworkPrinter())
                {
                    _posPrintClass tcp = new _posPrintClass(_config(printer, 2), new SMLPOSControl._orderDeviceXMLConfig(), option);
                    PosPrinters.NoMessageBox(() => tcp._printSlipPeroid(_printSlipMode.ใบเสร็จรับเงิน, "POS0001", "POS0002", "", "", false));
                    // Over the network each bill is its own connection: the first job carries no
                    // cut, the second ends with one.
                    List<byte[]> jobs = network.Wait(2);
                    Assert.Equal(-1, _indexOf(jobs[0], new byte[] { 0x1D, 0x56, 0x42, 0x0A }));
                    Assert.Equal(new byte[] { 0x0A, 0x1D, 0x56, 0x42, 0x0A }, jobs[1].Skip(jobs[1].Length - 5));
                    // The images match pixel for pixel and in size, so the raw file and the
                    // network path render the bills alike.
                    Assert.Equal(bills.Select(_pixels), jobs.Select(job => _pixels(PosPrinters.Rasters(job).Single())));
                }

                // The printer driver prints a page a bill.
                string queueFile = PosPrinters.AddQueue(printer);
                _posPrintClass driver = new _posPrintClass(_config(printer, 0), new SMLPOSControl._orderDeviceXMLConfig(), option);
                PosPrinters.NoMessageBox(() => driver._printSlipPeroid(_printSlipMode.ใบเสร็จรับเงิน, "POS0001", "POS0002", "", "", false));
                Assert.Equal(2, PosPrinters.PostScriptPages(queueFile).Length);
            }
            finally
            {
                PosPrinters.RemoveQueue(printer);
                TestDb.Drop(database);
            }
        }

        [Fact]
        public void EveryRegisteredFormatPrintsTheSaleAndTheFullInvoiceWritesTheTotalInWords()
        {
            string database = _database(PosPrinters.Database("t_pos_allformat"));
            string printer = "t_pos_allformat_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string queueFile = PosPrinters.AddQueue(printer);
            try
            {
                // For each format only the first item's name and amount are checked, and the
                // failure message includes the whole slip text to show what went wrong.
                foreach (int format in new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 1001, 1002, 1003, 1004, 1005, 1006 })
                {
                    _posSlipOption option = _option(format);
                    option._showTaxDetail = false;
                    _posPrintClass print = new _posPrintClass(_config(printer, 0), new SMLPOSControl._orderDeviceXMLConfig(), option);
                    PosPrinters.NoMessageBox(() => print._printSlip(_printSlipMode.ใบเสร็จรับเงิน, "POS0001", "", "", "ใบเสร็จรับเงิน", false, false, 0));
                    string slip = PosPrinters.PostScriptPages(queueFile).Single();
                    Assert.True(slip.Contains("Sugar") && slip.Contains("100.00"), "format " + format + ":\n" + slip);
                }

                _posPrintClass invoice = new _posPrintClass(_config(printer, 0), new SMLPOSControl._orderDeviceXMLConfig(), _option(0));
                // The full-invoice mode prints a reference-number line, even when it is empty, and
                // the total in Thai words.
                PosPrinters.NoMessageBox(() => invoice._printSlip(_printSlipMode.ใบกำกับภาษีอย่างเต็ม, "POS0001", "", "", "ใบกำกับภาษี", false, false, 0));
                string full = PosPrinters.PostScriptPages(queueFile).Single();
                PosPrinters.HasLines(full, "เลขที่:POS0001\nเลขที่อ้างอิง:\nวันที่:01-05-2567@10:00\n");
                // The receiver line ends with the cashier code C01.
                PosPrinters.HasLines(full, "รวมเงิน 130.00\nหนึ่งร้อยสามสิบบาทถ้วน\nผู้รับเงิน................................................................C01\n");
                // The change is not printed on the full invoice, although the sale gave 70 back.
                Assert.DoesNotContain(PosPrinters.Clean("เงินทอน"), full);
            }
            finally
            {
                PosPrinters.RemoveQueue(printer);
                TestDb.Drop(database);
            }
        }

        [Fact]
        public void EveryBillAsAFullInvoicePrintsWithoutAReferenceDocument()
        {
            string database = _database(PosPrinters.Database("t_pos_noref"));
            string printer = "t_pos_noref_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string queueFile = PosPrinters.AddQueue(printer);
            try
            {
                _posSlipOption option = _option(0);
                // With _pos_type_invoice set to 1, the receipt prints as a full invoice, and a
                // null reference argument must not stop it from printing the total.
                option._pos_type_invoice = 1;
                _posPrintClass print = new _posPrintClass(_config(printer, 0), new SMLPOSControl._orderDeviceXMLConfig(), option);
                PosPrinters.NoMessageBox(() => print._printSlip(_printSlipMode.ใบเสร็จรับเงิน, "POS0001", null, "", "ใบเสร็จรับเงิน", false, false, 0));
                PosPrinters.HasLines(PosPrinters.PostScriptPages(queueFile).Single(), "รวมเงิน 130.00\n");
            }
            finally
            {
                PosPrinters.RemoveQueue(printer);
                TestDb.Drop(database);
            }
        }

        [Fact]
        public void AReceiptCarriesItsDocumentGuidAsAnEan13BarcodeWhenItIsOne()
        {
            string database = _database(PosPrinters.Database("t_pos_barcode"));
            string printer = "t_pos_barcode_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                foreach (string guid in new[] { "590123412345", Guid.NewGuid().ToString() })
                {
                    // The update has no where clause, so it sets the GUID on every ic_trans row;
                    // the fixture holds only POS0001.
                    new _myFrameWork()._queryInsertOrUpdate(_myGlobal._databaseName, "update ic_trans set doc_no_guid = '" + guid + "'");
                    // Deleting the spool file first makes the single raster read below come from
                    // this print alone.
                    File.Delete(_rawPrinterSpool._fileName(printer));
                    _posPrintClass raw = new _posPrintClass(_config(printer, 1), new SMLPOSControl._orderDeviceXMLConfig(), _option(0));
                    PosPrinters.NoMessageBox(() => raw._printSlip(_printSlipMode.ใบเสร็จรับเงิน, "POS0001", "", "", "ใบเสร็จรับเงิน", false, false, 0));
                    bool[,] image = PosPrinters.Rasters(File.ReadAllBytes(_rawPrinterSpool._fileName(printer))).Single();
                    Bitmap bitmap = new Bitmap(image.GetLength(0), image.GetLength(1));
                    for (int y = 0; y < image.GetLength(1); y++)
                    {
                        for (int x = 0; x < image.GetLength(0); x++)
                        {
                            bitmap.SetPixel(x, y, image[x, y] ? Color.Black : Color.White);
                        }
                    }
                    // The dark pixels are redrawn as a black-and-white bitmap for ZXing. The 12
                    // digits 590123412345 get the EAN-13 check digit 7, since the weighted sum
                    // 5+27+0+3+2+9+4+3+2+9+4+15 = 83 leaves 10 − 3 = 7; a real GUID yields no
                    // readable barcode.
                    ZXing.Result read = new ZXing.BarcodeReader { Options = { TryHarder = true } }.Decode(bitmap);
                    // A GUID is no EAN-13: the slip is printed without a barcode.
                    Assert.Equal(guid.Length == 12 ? "5901234123457" : null, read == null ? null : read.Text);
                }
            }
            finally
            {
                // The spool file is deleted even if the last print failed.
                File.Delete(_rawPrinterSpool._fileName(printer));
                TestDb.Drop(database);
            }
        }

        static string _pixels(bool[,] image)
        {
            // The image becomes "width x height:" followed by one character per pixel, so xUnit
            // compares images by value and a mismatch shows the sizes.
            StringBuilder text = new StringBuilder(image.GetLength(0) + "x" + image.GetLength(1) + ":");
            foreach (bool dark in image)
            {
                text.Append(dark ? '1' : '0');
            }
            return text.ToString();
        }

        static int _indexOf(byte[] bytes, byte[] part)
        {
            for (int i = 0; i + part.Length <= bytes.Length; i++)
            {
                // The search is linear and returns the first position where the bytes match, or -1
                // when the part is absent, the case the network job check relies on.
                if (bytes.Skip(i).Take(part.Length).SequenceEqual(part))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
