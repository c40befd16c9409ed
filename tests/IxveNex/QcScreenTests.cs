/*
 * Drives the quality control screens end to end on a shared database. Base empties the QC, stock
 * and master tables and inserts one purchase receipt PU001, with its item, unit, supplier, maker,
 * warehouses, document formats and the QC settings row. Lab adds lab LAB-0001 and its four
 * containers in a chosen status. Each test builds a screen, hosts it in a shown form so it loads,
 * sets fields and calls its handlers, and answers dialogs through Save or Dialogs.Run. It then
 * checks database rows, printed label text and grid contents. Labels go to printer names suffixed
 * with the process id, and Printed reads and deletes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IxveNex.QualityControl;
using MyLib;
using Xunit;

namespace Tests.IxveNex
{
    public class QcScreenDatabase : QcDatabase
    {
        /// <summary>
        /// The database name passed to the base is the one the screens are pointed at through the
        /// test class constructor.
        /// </summary>
        public QcScreenDatabase() : base("t_qc_screens")
        {
        }

        /// <summary>Receipt PU001 (purchase, flag 12) of 100 KG of RM01 lot L1 in 4 containers, the document formats and the QC settings.</summary>
        public void Base()
        {
            // Every table a test writes or reads is emptied first, including the settings and
            // document formats. Each test therefore starts from the same rows whatever the
            // previous test left.
            string[] tables = { "ic_trans", "ic_trans_detail", "ic_qc_lab", "ic_qc_lab_container", "ic_quality_control", "ic_quality_control_detail", "ic_qc_purchase_packing_size",
                "ic_qc_purchase_packing_size_item", "ic_qc_purchase_packing_size_container", "qc_approved_vendor_list", "ic_qc_config", "erp_doc_format", "ic_inventory", "ic_unit_use",
                "ap_supplier", "manufacturer_list", "ic_warehouse", "ar_customer", "ar_customer_connected" };
            this.Sql(tables.Select(t => "delete from " + t).ToArray());
            // RM01 is marked as a QC product with 90 retest days. The receipt line is 100 KG with
            // total_qty 4, which the packing screen offers as 4 containers. The receive screen's
            // expected retest date 2024-05-01 is 90 days after the lot's manufacture date
            // 2024-02-01. The '@-####' formats give numbers of the shape the assertions expect,
            // such as TRP-0001 and QCVDA-0002. All four warehouses belong to branch B01, which the
            // settings test reads back.
            this.Sql("insert into ap_supplier (code, name_1) values ('AP01', 'Supplier One')",
                "insert into manufacturer_list (code, name_1) values ('MF01', 'Maker One')",
                "insert into ic_inventory (code, name_1, qc_product, qc_product_retest_day) values ('RM01', 'Raw Material 1', 1, 90)",
                "insert into ic_unit_use (ic_code, code, stand_value, divide_value) values ('RM01', 'KG', 1, 1)",
                "insert into ic_trans (doc_no, doc_date, trans_flag, cust_code) values ('PU001', '2024-03-01', 12, 'AP01')",
                "insert into ic_trans_detail (doc_no, doc_date, trans_flag, line_number, item_code, item_name, lot_number_1, mfn_name, mfd_date, date_expire, qty, total_qty, unit_code, stand_value, divide_value) values "
                + "('PU001', '2024-03-01', 12, 1, 'RM01', 'Raw Material 1', 'L1', 'MF01', '2024-02-01', '2025-02-01', 100, 4, 'KG', 1, 1)",
                "insert into erp_doc_format (code, format, screen_code) values ('LAB', '@-####', 'QCLAB'), ('QCP', '@-####', 'QC'), ('QCR', '@-####', 'QCR'), ('QCVDA', '@-####', 'QCVDA'), "
                + "('TRQ', '@-####', 'TR'), ('TRP', '@-####', 'TR'), ('TRJ', '@-####', 'TR'), ('TRI', '@-####', 'TR')",
                "insert into ic_warehouse (code, branch_code) values ('WH-Q', 'B01'), ('WH-P', 'B01'), ('WH-R', 'B01'), ('WH-I', 'B01')",
                "insert into ic_qc_config (transfer_quarantine_doc_format_code, quarantine_warehouse_code, quarantine_location_code, transfer_pass_doc_format_code, pass_warehouse_code, pass_location_code, "
                + "transfer_reject_doc_format_code, reject_warehouse_code, reject_location_code, transfer_inprocess_doc_format_code, inprocess_warehouse_code, inprocess_location_code) values "
                + "('TRQ', 'WH-Q', 'L-Q', 'TRP', 'WH-P', 'L-P', 'TRJ', 'WH-R', 'L-R', 'TRI', 'WH-I', 'L-I')");
        }

        /// <summary>Lab LAB-0001 of PU001 with 4 containers of 25 KG in the given lab status.</summary>
        public void Lab(int status)
        {
            this.Sql("insert into ic_qc_lab (lab_no, create_date, doc_ref, doc_ref_date, cust_code, item_code, item_name, lot_number, mfn_name, mfd_date, expire_date, retest_date, qty, unit_code, container_qty, container_weight, ref_doc_type, doc_line_number, lab_status) values "
                + "('LAB-0001', '2024-03-02', 'PU001', '2024-03-01', 'AP01', 'RM01', 'Raw Material 1', 'L1', 'MF01', '2024-02-01', '2025-02-01', '2024-06-01', 100, 'KG', 4, 25, 12, 1, " + status + ")",
                "insert into ic_qc_lab_container (lab_no, line_number, container_no, container_pack_size, lab_status) select 'LAB-0001', n - 1, n, 25, " + status + " from generate_series(1, 4) as n");
        }
    }

    /// <summary>The quality control screens of 003 (J1-J11), run as the start's menu opens them.</summary>
    public class QcScreenTests : IClassFixture<QcScreenDatabase>
    {
        /// <summary>
        /// This is the class fixture, shared by every test in this class.
        /// </summary>
        readonly QcScreenDatabase _db;

        public QcScreenTests(QcScreenDatabase db)
        {
            _db = db;
            _db.Base();
            // A new class instance is created per test, so Base resets the rows before each one.
            // _myGlobal._databaseName is set to the fixture's name before any screen is built.
            _myGlobal._databaseName = _db.Name;
        }

        /// <summary>Shows a screen in a window, as a menu entry does, so that it loads its list.</summary>
        static Form Host(Control screen)
        {
            // The size gives the docked screen room to lay out its controls.
            Form form = new Form { Size = new System.Drawing.Size(1000, 700) };
            screen.Dock = DockStyle.Fill;
            form.Controls.Add(screen);
            form.Show();
            // Showing the form creates the controls and raises their load events. DoEvents then
            // handles the queued window messages so the screen's list is filled before the test
            // reads it.
            Application.DoEvents();
            return form;
        }

        /// <summary>Answers the dialogs of a save: message boxes are read and closed, the label dialog prints on a test printer.</summary>
        static List<string> Save(Action save, string printer, List<int> printed)
        {
            List<string> seen = new List<string>();
            Dialogs.Run(save, seen, form =>
            {
                OBVIVIA._icQualityLabelPrint labels = form as OBVIVIA._icQualityLabelPrint;
                if (labels != null)
                {
                    // printed collects the value _print returns. The tests expect 4 for a
                    // four-container lab document and 1 for the general and retest documents.
                    printed.Add(labels._print(Printer(printer)));
                }
                return false;
            });
            return seen;
        }

        /// <summary>A printer of this test process (other test runs print to their own).</summary>
        static string Printer(string name)
        {
            // With process id 1234, 't_qc_pass' becomes 't_qc_pass_1234', so parallel runs do not
            // read each other's spool files.
            return name + "_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
        }

        static string Printed(string printer)
        {
            string file = _rawPrinterSpool._fileName(Printer(printer));
            string text = File.Exists(file) ? File.ReadAllText(file) : "";
            File.Delete(file);
            // The spool file is deleted after reading, so the next read sees only newer labels.
            // Tests call this even when they ignore the text, just to clear it. A missing file
            // gives an empty string, and File.Delete does nothing for a missing file.
            return text;
        }

        static void WaitFor(Func<bool> condition)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            // Polls every 100 ms for at most 10 seconds and pumps messages each time, so work
            // posted to the UI thread can run. It returns without throwing, whether or not the
            // condition became true.
            while (!condition() && DateTime.Now < until)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
        }

        [Fact]
        public void ContainersAreGeneratedForAPurchasedLotAndSaved()
        {
            ICQCPurchaesPackingSizeSplit screen = new ICQCPurchaesPackingSizeSplit();
            using (Form form = Host(screen))
            {
                ICQCPurchaesPackingSizeSplitControl control = Qc.Get<ICQCPurchaesPackingSizeSplitControl>(screen, "icqcPurchaesPackingSizeSplitControl1");
                ICQCPurchaesPackingSizeSplitScreenTop top = control.icqcPurchaesPackingSizeSplitScreenTop1;
                // The purchase search lists PU001 (its flag 12 is one of the QC receipt types) and picks it.
                List<string> listed = new List<string>();
                // The purchase search is opened on the document number box. The callback reads the
                // doc_no of every listed row and picks the first, so the list must hold exactly
                // PU001 for the selection to be that receipt.
                Dialogs.Run(() => Qc.Call(top, "ICQCPurchaesPackingSizeSplitScreenTop__textBoxSearch", top._getControl(_g.d.ic_qc_purchase_packing_size._doc_no)), null, search =>
                {
                    _searchDataFull list = (_searchDataFull)search;
                    for (int row = 0; row < list._dataList._gridData._rowData.Count; row++)
                    {
                        listed.Add(list._dataList._gridData._cellGet(row, "ic_trans.doc_no").ToString());
                    }
                    top.searchDataSelected(0);
                    return false;
                });
                Assert.Equal(new[] { "PU001" }, listed);
                // Picking it again does not add its lines twice.
                top.DisplaySearchData("PU001");
                // Picking the receipt copies its document date, 1 March.
                Assert.Equal(new DateTime(2024, 3, 1), top._getDataDate(_g.d.ic_qc_purchase_packing_size._doc_date));
                ICQCPurchaesPackingSizeSplitProductGrid items = control.icqcPurchaesPackingSizeSplitProductGrid1;
                Assert.Equal(1, items._rowData.Count);
                // The one receipt line offers 4 containers, taken from the receipt's total_qty.
                Assert.Equal(4, items._cellGet(0, _g.d.ic_qc_purchase_packing_size_item._total_container));
                items._cellUpdate(0, _g.d.ic_qc_purchase_packing_size_item._unit_code, "KG", false);
                // Setting the unit and then a packing size of 25 on the line fills the container
                // grid with one row per container, 4 in all.
                items._cellUpdate(0, _g.d.ic_qc_purchase_packing_size_item._packing_size, 25M, true);
                ICQCPurchaesPackingSizeSplitContainerGrid containers = control.icqcPurchaesPackingSizeSplitContainerGrid1;
                Assert.Equal(4, containers._rowData.Count);

                List<string> seen = new List<string>();
                Dialogs.Run(() => Qc.Call(screen, "saveData"), seen);
                Assert.Equal(new[] { "Success" }, seen);
                Assert.Equal(new[] { "PU001|RM01|L1|4|1|25|0|KG" }, _db.Rows("select doc_no, item_code, lot_number, total_container::int, same_size::int, packing_size::int, line_number, unit_code from ic_qc_purchase_packing_size_item"));
                // The containers are numbered 1–4, each 25 KG.
                Assert.Equal(new[] { "1|25|KG", "2|25|KG", "3|25|KG", "4|25|KG" }, _db.Rows("select container_no, packing_size::int, unit_code from ic_qc_purchase_packing_size_container order by container_no"));
            }
        }

        [Fact]
        public void AReceiptLotGoesToTheLabWithItsContainersAndLabels()
        {
            _db.Sql("insert into ic_qc_purchase_packing_size_container (doc_no, doc_date, item_code, lot_number, container_no, packing_size, line_number, unit_code) select 'PU001', '2024-03-01', 'RM01', 'L1', n, 25, n - 1, 'KG' from generate_series(1, 4) as n");
            QCProductReceive screen = new QCProductReceive();
            using (Form form = Host(screen))
            {
                ProductReceiveScreenTop top = Qc.Get<ProductReceiveScreenTop>(screen, "productReceiveScreenTop");
                top._setDataStr(_g.d.ic_qc_lab._doc_ref, "PU001");
                // Entering the receipt number fills the supplier from PU001's cust_code.
                Assert.Equal("AP01", top._getDataStr(_g.d.ic_qc_lab._cust_code));
                top._setDataStr(_g.d.ic_qc_lab._lot_number, "L1");
                top._setDataStr(_g.d.ic_qc_lab._item_code, "RM01");
                Assert.Equal(4M, top._getDataNumber(_g.d.ic_qc_lab._container_qty));
                Assert.Equal(25M, top._getDataNumber(_g.d.ic_qc_lab._container_weight));
                // Lot and item select the receipt line. The container count and weight come from
                // the four 25 KG containers, and the retest date is 90 days after the 2024-02-01
                // manufacture date.
                Assert.Equal(new DateTime(2024, 5, 1), top._getDataDate(_g.d.ic_qc_lab._retest_date));
                top._setDataStr(_g.d.ic_qc_lab._lab_no, "LAB-0001");
                Qc.Call(screen, "_selectAllContainer_Click", null, EventArgs.Empty);
                // Selecting all containers gives a quantity of 4 × 25 = 100.
                Assert.Equal(100M, top._getDataNumber(_g.d.ic_qc_lab._qty));

                List<int> printed = new List<int>();
                List<string> seen = Save(screen._saveData, "t_qc_intake", printed);
                Assert.Equal("บันทึกสำเร็จ", seen[0]);
                Assert.Equal(new[] { 4 }, printed);
                string labels = Printed("t_qc_intake");
                // One label per container: four spool lines start with 'PRINT 1,1', one carries
                // the item code and name, and one is marked QUARANTINE 4/4.
                Assert.Equal(4, labels.Split('\n').Count(line => line.StartsWith("PRINT 1,1")));
                Assert.Contains("\"RM01 Raw Material 1\"", labels);
                Assert.Contains("QUARANTINE  4/4", labels);
                // The receipt's flag and line are kept with the lab, the containers in their order.
                Assert.Equal(new[] { "LAB-0001|PU001|RM01|L1|100|12|1|2024-05-01" }, _db.Rows("select lab_no, doc_ref, item_code, lot_number, qty::int, ref_doc_type, doc_line_number, retest_date from ic_qc_lab"));
                // Container lines are stored 0–3 in container order.
                Assert.Equal(new[] { "0|1|25", "1|2|25", "2|3|25", "3|4|25" }, _db.Rows("select line_number, container_no, container_pack_size::int from ic_qc_lab_container where lab_no = 'LAB-0001' order by line_number"));

                // Its containers are in a lab now, and the line is no more offered.
                top._setDataStr(_g.d.ic_qc_lab._doc_ref, "PU001");
                Qc.Call(screen, "_selectAllContainer_Click", null, EventArgs.Empty);
                Assert.Equal(0M, top._getDataNumber(_g.d.ic_qc_lab._qty));
                top._setDataStr(_g.d.ic_qc_lab._lot_number, "L1");
                top._setDataStr(_g.d.ic_qc_lab._item_code, "RM01");
                // Every container of the line now belongs to LAB-0001, so selecting all gives 0
                // and the lot offers 0 containers.
                Assert.Equal(0M, top._getDataNumber(_g.d.ic_qc_lab._container_qty));
            }
        }

        /// <summary>Saves a QC document of lab LAB-0001 with all its containers of the status the screen offers.</summary>
        List<string> SaveLabDocument(_ManageTransData screen, QCDetailScreenTopControl top, string docNo, string printer, List<int> printed)
        {
            top._setDataStr(_g.d.ic_quality_control._doc_no, docNo);
            top._setDataStr(_g.d.ic_quality_control._lab_no, "LAB-0001");
            // Typing the lab number fills the item and unit from LAB-0001.
            Assert.Equal("RM01", top._getDataStr(_g.d.ic_quality_control._ic_code));
            Assert.Equal("KG", top._getDataStr(_g.d.ic_quality_control._unit_code));
            ICQCLabContainerControl containers = Qc.Get<ICQCLabContainerControl>(screen, "icqcLabContainerControl1");
            // The all-containers button loads the lab's containers that this screen accepts. The
            // caller must have inserted the lab with Lab in a status the screen offers, or the
            // count of four and the total of 4 × 25 = 100 fail.
            Qc.Call(containers, "_getAllContainerButton_Click", null, EventArgs.Empty);
            Assert.Equal(4, containers.icqcLabContainerGrid1._rowData.Count);
            Assert.Equal(100M, top._getDataNumber(_g.d.ic_quality_control._qty));
            // The save runs with its dialogs answered by Save, and the message texts are returned
            // in order.
            return Save(() => Qc.Call(screen, "saveData"), printer, printed);
        }

        [Fact]
        public void AQcDocumentPassesALabAndMovesItsGoods()
        {
            // Lab(0) leaves the lab in quarantine, the status the pass screen offers.
            _db.Lab(0);
            ICQCPassControl screen = new ICQCPassControl();
            using (Form form = Host(screen))
            {
                QCDetailScreenPassControl top = Qc.Get<QCDetailScreenPassControl>(screen, "qcDetailScreenTopControl1");
                List<int> printed = new List<int>();
                List<string> seen = SaveLabDocument(screen, top, "QCP-0001", "t_qc_pass", printed);
                // Two messages appear in order: the save result, then the label printing prompt
                // naming the new document number.
                Assert.Equal(new[] { "Success", "พิมพ์ฉลากตรวจสอบคุณภาพ QCP-0001" }, seen);
                Assert.Equal(new[] { 4 }, printed);
                Assert.Contains("RELEASED  2/4", Printed("t_qc_pass"));
                // The pass document is stored with ic_qc_status 1, trans_flag 0 and the full 100
                // KG.
                Assert.Equal(new[] { "QCP-0001|LAB-0001|1|0|100" }, _db.Rows("select doc_no, lab_no, ic_qc_status, trans_flag, qty::int from ic_quality_control"));
                Assert.Equal(new[] { "1|25", "2|25", "3|25", "4|25" }, _db.Rows("select container_no, container_pack_size::int from ic_quality_control_detail where doc_no = 'QCP-0001' order by container_no"));
                // The goods go from quarantine to the pass warehouse.
                Assert.Equal(new[] { "TRP-0001|72|QCP-0001|WH-Q|L-Q|WH-P|L-P" }, _db.Rows("select doc_no, trans_flag, doc_ref, wh_from, location_from, wh_to, location_to from ic_trans where trans_flag = 72"));
                // The transfer line carries the lot L1 and the whole 100 KG from WH-Q to WH-P.
                Assert.Equal(new[] { "RM01|100|KG|L1|WH-Q|WH-P" }, _db.Rows("select item_code, qty::int, unit_code, lot_number_1, wh_code, wh_code_2 from ic_trans_detail where trans_flag = 72"));
                // The lab row is polled until it reads 1, the passed status, before the containers
                // are checked for the same value.
                WaitFor(() => _db.Rows("select lab_status from ic_qc_lab where lab_no = 'LAB-0001'")[0] == "1");
                Assert.Equal(new[] { "1", "1", "1", "1" }, _db.Rows("select lab_status from ic_qc_lab_container where lab_no = 'LAB-0001'"));
                screen._dataList._refreshData();
                // After a refresh, the screen's list shows the one document just saved.
                Assert.Equal(1, screen._dataList._gridData._rowData.Count);

                // Deleting it takes its containers too.
                GridRowData row = new GridRowData();
                // Only the doc_no key is filled in the row passed to the delete.
                row["ic_quality_control.doc_no"] = "QCP-0001";
                Dialogs.Run(() => Qc.Call(screen, "deleteData", (object)new GridRowData[] { row }));
                Assert.Empty(_db.Rows("select doc_no from ic_quality_control union all select doc_no from ic_quality_control_detail"));
            }
        }

        [Fact]
        public void AQcDocumentRejectsALab()
        {
            // Lab(1) leaves the lab and its containers passed, the status the reject screen
            // offers.
            _db.Lab(1);
            ICQCRejectControl screen = new ICQCRejectControl();
            using (Form form = Host(screen))
            {
                QCDetailScreenRejectControl top = Qc.Get<QCDetailScreenRejectControl>(screen, "qcDetailScreenTopControl1");
                List<int> printed = new List<int>();
                Assert.Equal(new[] { "Success", "พิมพ์ฉลากตรวจสอบคุณภาพ QCJ-0001" }, SaveLabDocument(screen, top, "QCJ-0001", "t_qc_reject", printed));
                Assert.Equal(new[] { 4 }, printed);
                Assert.Contains("REJECTED  1/4", Printed("t_qc_reject"));
                // The reject document is stored with ic_qc_status 2.
                Assert.Equal(new[] { "QCJ-0001|2|0" }, _db.Rows("select doc_no, ic_qc_status, trans_flag from ic_quality_control"));
                // The lab was passed: its goods leave the pass warehouse for the reject one.
                Assert.Equal(new[] { "TRJ-0001|WH-P|WH-R" }, _db.Rows("select doc_no, wh_from, wh_to from ic_trans where trans_flag = 72"));
                screen._dataList._refreshData();
                Assert.Equal(1, screen._dataList._gridData._rowData.Count);
                // The lab row is polled until it reads 2, the rejected status.
                WaitFor(() => _db.Rows("select lab_status from ic_qc_lab where lab_no = 'LAB-0001'")[0] == "2");
            }
        }

        /// <summary>Picks the first row of the search window a box opened beside the screen.</summary>
        static void PickFromSearch(string screenCode)
        {
            // The most recently opened visible search form is used. Last throws if no visible
            // search form is open.
            _searchDataFull search = Application.OpenForms.OfType<_searchDataFull>().Last(f => f.Visible);
            // The screen code labels the assertion, so a failure names which search came up empty.
            Assert.True(search._dataList._gridData._rowData.Count > 0, screenCode);
            // The grid's private _mouseClick handler is read through reflection and invoked with
            // row 0, the way the grid raises its row click.
            MouseClickHandler click = (MouseClickHandler)typeof(_myGrid).GetField("_mouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(search._dataList._gridData);
            click(search._dataList._gridData, new GridCellEventArgs { _row = 0 });
        }

        [Fact]
        public void ARetestMakesANewLabOfThePassedContainers()
        {
            _db.Lab(1);
            // An existing retest document QCR-0001 with flag 4002 makes the next number QCR-0002.
            // Its lab LAB-0000 has no row.
            _db.Sql("insert into ic_quality_control (doc_no, doc_date, lab_no, trans_flag) values ('QCR-0001', '2024-03-01', 'LAB-0000', 4002)");
            QCRetest screen = new QCRetest();
            using (Form form = Host(screen))
            {
                RetestScreenTop top = Qc.Get<RetestScreenTop>(screen, "retestScreenTop1");
                // The document number follows the retest documents already written.
                Qc.Call(top, "QCDetailScreenTopControl__textBoxSearch", top._getControl(_g.d.ic_quality_control._doc_no));
                PickFromSearch("QCR");
                Assert.Equal("QCR-0002", top._getDataStr(_g.d.ic_quality_control._doc_no));
                top._setDataStr(_g.d.ic_quality_control._lab_no, "LAB-0001");
                Assert.Equal("KG", top._getDataStr(_g.d.ic_qc_lab._unit_code));
                // The default retest date is today plus the item's 90 retest days. Only the date
                // part is compared.
                Assert.Equal(DateTime.Today.AddDays(90), top._getDataDate(_g.d.ic_quality_control._lab_retest_date).Date);
                top._setDataStr(_g.d.ic_quality_control._lab_retest, "LAB-0002");
                ICQCLabContainerControl containers = Qc.Get<ICQCLabContainerControl>(screen, "icqcLabContainerControl1");
                Qc.Call(containers, "_getAllContainerButton_Click", null, EventArgs.Empty);
                Assert.Equal(100M, top._getDataNumber(_g.d.ic_quality_control._qty));

                List<int> printed = new List<int>();
                Assert.Equal("Success", Save(() => Qc.Call(screen, "saveData"), "t_qc_retest", printed)[0]);
                // A retest prints one label, which names the new lab.
                Assert.Equal(new[] { 1 }, printed);
                Assert.Contains("Lab No. LAB-0002", Printed("t_qc_retest"));
                Assert.Equal(new[] { "QCR-0002|LAB-0001|LAB-0002|4002|100" }, _db.Rows("select doc_no, lab_no, lab_retest, trans_flag, qty::int from ic_quality_control where doc_no = 'QCR-0002'"));
                Assert.Equal(4, _db.Rows("select container_no from ic_quality_control_detail where doc_no = 'QCR-0002'").Count);
                Assert.Equal(new[] { "LAB-0002|LAB-0001|RM01|L1|100|0" }, _db.Rows("select lab_no, ref_lab_no, item_code, lot_number, qty::int, lab_status from ic_qc_lab where lab_no = 'LAB-0002'"));
                Assert.Equal(new[] { "0|1", "1|2", "2|3", "3|4" }, _db.Rows("select line_number, container_no from ic_qc_lab_container where lab_no = 'LAB-0002' order by line_number"));
                // The goods go from the pass warehouse to the one of goods under test.
                Assert.Equal(new[] { "TRI-0001|WH-P|WH-I|RM01|100|KG" }, _db.Rows("select t.doc_no, t.wh_from, t.wh_to, d.item_code, d.qty::int, d.unit_code from ic_trans as t join ic_trans_detail as d on d.doc_no = t.doc_no and d.trans_flag = t.trans_flag where t.trans_flag = 72"));

                GridRowData row = new GridRowData();
                row["ic_quality_control.doc_no"] = "QCR-0002";
                // Saved again after an edit, it replaces only itself, not another kind of record under its number.
                _db.Sql("insert into ic_quality_control (doc_no, doc_date, trans_flag) values ('QCR-0002', '2024-03-01', 0)");
                // Loading restricts to flag 4002, so the flag-0 row sharing the number QCR-0002 is
                // not the one loaded. _mode is then set to 2 before the second save.
                Assert.True((bool)Qc.Call(screen, "loadToScreen", row, " where doc_no = 'QCR-0002' and trans_flag = 4002", true));
                Qc.Set(screen, "_mode", 2);
                Assert.Equal("Success", Save(() => Qc.Call(screen, "saveData"), "t_qc_retest", printed)[0]);
                // Both rows remain after the second save: the flag-0 row is untouched and the 4002
                // row is written again.
                Assert.Equal(new[] { "0", "4002" }, _db.Rows("select trans_flag from ic_quality_control where doc_no = 'QCR-0002' order by trans_flag"));
                // Its lab was written by the first save.
                Assert.Equal(new[] { "1" }, _db.Rows("select count(*) from ic_qc_lab where lab_no = 'LAB-0002'"));
                // The extra flag-0 row is removed and the spool is cleared, so the delete below
                // works on the retest document alone.
                _db.Sql("delete from ic_quality_control where trans_flag = 0");
                Printed("t_qc_retest");

                List<string> seen = new List<string>();
                Dialogs.Run(() => Qc.Call(screen, "deleteData", (object)new GridRowData[] { row }), seen);
                Assert.Equal(new[] { "Success" }, seen);
                // Deleting removes the document and all its detail rows.
                Assert.Empty(_db.Rows("select doc_no from ic_quality_control where doc_no = 'QCR-0002' union all select doc_no from ic_quality_control_detail"));
            }
        }

        [Fact]
        public void TheGeneralQcDocumentKeepsItsStatusAndMovesTheGoods()
        {
            // Lab(0) leaves the lab in quarantine, so the status chosen below decides where the
            // goods go.
            _db.Lab(0);
            ICQualityControl screen = new ICQualityControl();
            using (Form form = Host(screen))
            {
                QCDetailScreenControl detail = Qc.Get<QCDetailScreenControl>(screen, "qcDetailScreenControl1");
                QCDetailScreenTopControl top = detail.qcDetailScreenTopControl1;
                top._setDataStr(_g.d.ic_quality_control._doc_no, "QC-0001");
                top._setDataStr(_g.d.ic_quality_control._lab_no, "LAB-0001");
                // Status combo entry 2 is stored as ic_qc_status 2 and sends the goods from
                // quarantine WH-Q to the reject warehouse WH-R.
                top._setComboBox(_g.d.ic_quality_control._ic_qc_status, 2);
                // This screen gets its quantity through setQtyLab rather than from a container
                // grid.
                top.setQtyLab(100M);
                List<int> printed = new List<int>();
                // The save method here is SaveData with a capital S, as this screen names it.
                List<string> seen = Save(() => Qc.Call(screen, "SaveData"), "t_qc_general", printed);
                Assert.Equal(new[] { "Success", "พิมพ์ฉลากตรวจสอบคุณภาพ QC-0001" }, seen);
                Assert.Equal(new[] { 1 }, printed);
                Assert.Equal(new[] { "QC-0001|2|0|RM01" }, _db.Rows("select doc_no, ic_qc_status, trans_flag, ic_code from ic_quality_control"));
                Assert.Equal(new[] { "WH-Q|WH-R" }, _db.Rows("select wh_from, wh_to from ic_trans where trans_flag = 72"));
                // The spool is cleared, so labels printed here are not read by a later test in the
                // same process.
                Printed("t_qc_general");
            }
        }

        [Fact]
        public void QuarantineTakesRejectedContainersBack()
        {
            // Lab(2) leaves the lab rejected, the status the quarantine screen takes back.
            _db.Lab(2);
            ICQCQuarantineConrol screen = new ICQCQuarantineConrol();
            using (Form form = Host(screen))
            {
                QCDetailScreenTopControl top = Qc.Get<QCDetailScreenTopControl>(screen, "qcDetailScreenTopControl1");
                List<int> printed = new List<int>();
                Assert.Equal("Success", SaveLabDocument(screen, top, "QCQ-0001", "t_qc_quarantine", printed)[0]);
                Printed("t_qc_quarantine");
                Assert.Equal(new[] { "QCQ-0001|0|0" }, _db.Rows("select doc_no, ic_qc_status, trans_flag from ic_quality_control"));
                // The goods go back from WH-R to WH-Q.
                Assert.Equal(new[] { "WH-R|WH-Q" }, _db.Rows("select wh_from, wh_to from ic_trans where trans_flag = 72"));
                // The containers are polled until all four read 0 again.
                WaitFor(() => _db.Rows("select lab_status from ic_qc_lab_container where lab_status = 0").Count == 4);
                screen._dataList._refreshData();
                Assert.Equal(1, screen._dataList._gridData._rowData.Count);
            }
        }

        [Fact]
        public void TheLabListShowsALabAndKeepsItsRetestDate()
        {
            _db.Lab(1);
            QCLabList screen = new QCLabList();
            using (Form form = Host(screen))
            {
                Assert.Equal(1, screen._dataList._gridData._rowData.Count);
                // Loading list row 0 fills the lab fields and its container grid.
                Qc.Call(screen, "_load", 0);
                _myScreen lab = Qc.Get<_myScreen>(screen, "_labScreen");
                Assert.Equal("RM01", lab._getDataStr(_g.d.ic_qc_lab._item_code));
                Assert.Equal(4, Qc.Get<ICQCLabContainerGrid>(screen, "_containerGrid")._rowData.Count);
                lab._setDataDate(_g.d.ic_qc_lab._retest_date, new DateTime(2024, 9, 1));
                Dialogs.Run(() => Qc.Call(screen, "saveData"));
                // The edited retest date is the only change saved to the lab.
                Assert.Equal(new[] { "2024-09-01" }, _db.Rows("select retest_date from ic_qc_lab"));
                // A lab that a QC document uses stays.
                _db.Sql("insert into ic_quality_control (doc_no, lab_no) values ('QCP-0009', 'LAB-0001')");
                GridRowData row = new GridRowData();
                row["ic_qc_lab.lab_no"] = "LAB-0001";
                List<string> seen = new List<string>();
                Dialogs.Run(() => Qc.Call(screen, "deleteData", (object)new GridRowData[] { row }), seen);
                // A single message appears and the lab row remains, because QCP-0009 refers to it.
                Assert.Single(seen);
                Assert.Single(_db.Rows("select lab_no from ic_qc_lab"));
            }
        }

        [Fact]
        public void AnApprovedVendorIsNumberedSavedShownAndDeleted()
        {
            // An existing QCVDA-0001 makes the number typed as the bare code QCVDA become
            // QCVDA-0002. Its item X does not exist in ic_inventory.
            _db.Sql("insert into qc_approved_vendor_list (doc_date, doc_no, item_code) values ('2024-01-01', 'QCVDA-0001', 'X')");
            _approvedVendorControl screen = new _approvedVendorControl();
            using (Form form = Host(screen))
            {
                ApprovedVendorScreenTop top = Qc.Get<ApprovedVendorScreenTop>(screen, "approvedVendorScreenTop1");
                top._setDataDate(_g.d.qc_approved_vendor_list._doc_date, new DateTime(2024, 3, 1));
                top._setDataStr(_g.d.qc_approved_vendor_list._doc_no, "QCVDA");
                Assert.Equal("QCVDA-0002", top._getDataStr(_g.d.qc_approved_vendor_list._doc_no));
                top._setDataStr(_g.d.qc_approved_vendor_list._item_code, "RM01");
                top._setDataStr(_g.d.qc_approved_vendor_list._supplier_code, "AP01");
                top._setDataStr(_g.d.qc_approved_vendor_list._manufacturer_code, "MF01");
                List<string> seen = new List<string>();
                Dialogs.Run(() => Qc.Call(screen, "saveData"), seen);
                Assert.Equal(new[] { "Success" }, seen);
                // The saved row keeps the date, item, supplier and maker as entered.
                Assert.Equal(new[] { "QCVDA-0002|2024-03-01|RM01|AP01|MF01" }, _db.Rows("select doc_no, doc_date, item_code, supplier_code, manufacturer_code from qc_approved_vendor_list where doc_no = 'QCVDA-0002'"));
                screen._dataList._refreshData();
                Qc.Call(screen, "_load", 0);
                Assert.Equal("QCVDA-0002", top._getDataStr(_g.d.qc_approved_vendor_list._doc_no));
                // Reloading list row 0 brings back QCVDA-0002, and the maker box shows the name
                // read from manufacturer_list.
                Assert.Equal("Maker One", ((_myTextBox)top._getControl(_g.d.qc_approved_vendor_list._manufacturer_code))._textSecond);

                GridRowData row = new GridRowData();
                row["qc_approved_vendor_list.doc_no"] = "QCVDA-0002";
                seen.Clear();
                Dialogs.Run(() => Qc.Call(screen, "deleteData", (object)new GridRowData[] { row }), seen);
                // The document is deleted by its number only.
                Assert.Empty(_db.Rows("select doc_no from qc_approved_vendor_list where doc_no = 'QCVDA-0002'"));
            }
        }

        [Fact]
        public void AnApprovedVendorDeletedMeanwhileIsNotLoaded()
        {
            _db.Sql("insert into qc_approved_vendor_list (doc_date, doc_no, item_code) values ('2024-01-01', 'QCVDA-0001', 'X')");
            _approvedVendorControl screen = new _approvedVendorControl();
            using (Form form = Host(screen))
            {
                screen._dataList._refreshData();
                // The list is read while the row exists, then the row is deleted behind the
                // screen.
                _db.Sql("delete from qc_approved_vendor_list");
                Qc.Call(screen, "_load", 0);
                // Loading the vanished row leaves _mode at 1.
                Assert.Equal(1, Qc.Get<int>(screen, "_mode"));
            }
        }

        [Fact]
        public void AReceiptNumberWithoutAReceiptLoadsNothing()
        {
            QCProductReceive screen = new QCProductReceive();
            using (Form form = Host(screen))
            {
                // PU999 has no ic_trans row, so no transaction flag is picked and
                // transFlagSelected stays 0.
                screen.findProductReceive("PU999");
                Assert.Equal(0, Qc.Get<ProductReceiveScreenTop>(screen, "productReceiveScreenTop").transFlagSelected);
            }
        }

        [Fact]
        public void TheQcSettingsAreSavedAndReadWithTheWarehousesBranches()
        {
            _db.Sql("delete from ic_qc_config");
            _ic_qc_config empty = new _ic_qc_config();
            // With no settings row, loading leaves the branch null.
            empty.LoadConfig();
            Assert.Null(empty.quarantine_warehouse_barnchcode);
            using (_qcConfigScreen screen = new _qcConfigScreen())
            {
                _myScreen settings = Qc.Get<_myScreen>(screen, "_screen");
                settings._setDataStr("quarantine_warehouse_code", "WH-Q");
                settings._setDataStr("quarantine_location_code", "L-Q");
                settings._setDataStr("transfer_pass_doc_format_code", "TRP");
                settings._setDataStr("pass_warehouse_code", "WH-P");
                Assert.Equal("", screen._save());
                // Saving twice returns an empty string both times, and afterwards the table holds
                // a single row. The second save therefore changes that row instead of adding one.
                Assert.Equal("", screen._save());
            }
            _ic_qc_config config = new _ic_qc_config();
            config.LoadConfig();
            Assert.Equal("WH-Q", config.quarantine_warehouse_code);
            Assert.Equal("L-Q", config.quarantine_location_code);
            Assert.Equal("TRP", config.transfer_pass_doc_format_code);
            // The quarantine branch B01 comes from ic_warehouse for WH-Q, not from the settings
            // row.
            Assert.Equal("B01", config.quarantine_warehouse_barnchcode);
            // A warehouse left unset reads back as an empty string, not null.
            Assert.Equal("", config.reject_warehouse_code);
            Assert.Single(_db.Rows("select roworder from ic_qc_config"));
        }

        [Fact]
        public void TheMenuFactoryGivesEachScreenAndTheStartShowsThem()
        {
            // Each menu key is mapped to the control type _getObject must return for it.
            Dictionary<string, Type> screens = new Dictionary<string, Type>
            {
                { "menu_report_tallelin_ar_statement", typeof(global::IxveNex.report._reportARStatement) },
                { "tallelin_report_cheque_pay_by_date_by_status", typeof(global::IxveNex.report.report_chq_pay_by_status) },
                { "tallelin_report_cheque_received_by_date_by_status", typeof(global::IxveNex.report._report_chq_receive_by_status) },
                { "menu_tallelin_report_chqreceive_status_by_date", typeof(global::IxveNex.report._report_chq_receive_status_by_date) },
                { "menu_tallelin_report_chqreceive_status_by_date_only_hand", typeof(global::IxveNex.report._report_chq_receive_status_by_date_2) },
                { "menu_ic_qc_receive", typeof(QCProductReceive) },
                { "menu_ic_qc_control", typeof(ICQualityControl) },
                { "menu_ic_qc_control_quarantine", typeof(ICQCQuarantineConrol) },
                { "menu_ic_qc_control_pass", typeof(ICQCPassControl) },
                { "menu_ic_qc_control_reject", typeof(ICQCRejectControl) },
                { "menu_ic_qc_lab_list", typeof(QCLabList) },
                { "menu_ic_qc_retest", typeof(QCRetest) },
                { "tallelin_report_cheque_pay_status_by_date", typeof(global::IxveNex.report._report_chq_pay_status_by_date) },
                { "menu_tallelin_report_chq_receive_at_date", typeof(global::IxveNex.report._report_chq_receive_last_status_by_date) },
                { "menu_tallelin_report_chq_pay_at_date", typeof(global::IxveNex.report._report_chq_pay_last_status_by_date) },
                { "menu_report_product_sale_monthly", typeof(global::IxveNex.report.report_product_sale_monthly) },
                { "menu_qc_approved_vendor", typeof(_approvedVendorControl) },
                { "menu_tallelin_qc_purchase_packing_size_container_assign", typeof(ICQCPurchaesPackingSizeSplit) }
            };
            foreach (KeyValuePair<string, Type> screen in screens)
            {
                // Each control is disposed right after its type is checked.
                using (Control control = global::IxveNex._selectMenu._getObject(screen.Key, ""))
                {
                    Assert.IsType(screen.Value, control);
                }
            }
            // An unknown key returns null.
            Assert.Null(global::IxveNex._selectMenu._getObject("x", ""));
            List<string> seen = new List<string>();
            // The settings key returns no control. It shows a single dialog whose text starts with
            // the QC settings title.
            Dialogs.Run(() => Assert.Null(global::IxveNex._selectMenu._getObject("menu_tallelin_qc_config", "")), seen);
            Assert.StartsWith("กำหนดค่าระบบตรวจสอบคุณภาพ", Assert.Single(seen));

            // The start's menu has an entry for each, and one opens its screen in a tab.
            using (global::ErpMain.MainForm main = new global::ErpMain.MainForm())
            {
                MenuStrip menu = main.Controls.OfType<MenuStrip>().Single();
                // The entries searched are the second-level items under each top menu.
                List<ToolStripMenuItem> entries = menu.Items.OfType<ToolStripMenuItem>().SelectMany(area => area.DropDownItems.OfType<ToolStripMenuItem>()).ToList();
                // Besides every key above, the menu must also hold the settings entry and the
                // customer connection entry.
                foreach (string name in screens.Keys.Concat(new[] { "menu_tallelin_qc_config", "ar_customer_connected" }))
                {
                    Assert.Contains(entries, entry => entry.Name == name);
                }
                main.Show();
                entries.Single(entry => entry.Name == "menu_ic_qc_lab_list").PerformClick();
                TabControl tabs = main.Controls.OfType<TabControl>().Single();
                // Clicking the lab list entry opens the screen as the first control of the
                // selected tab.
                Assert.IsType<QCLabList>(tabs.SelectedTab.Controls[0]);
            }
        }

        [Fact]
        public void ACustomerConnectionIsKeptWithTheCustomerPicked()
        {
            // Only this test needs the customer row; Base clears ar_customer before each test.
            _db.Sql("insert into ar_customer (code, name_1) values ('C001', 'Customer One')");
            global::QUAVETRA.ar_customer_connected screen = new global::QUAVETRA.ar_customer_connected();
            using (Form form = Host(screen))
            {
                // The box's search is opened and the callback picks its first row, returning true.
                Dialogs.Run(() => Qc.Call(screen, "_inputScreen__textBoxSearch", screen._inputScreen._getControl(_g.d.ar_customer_connected._ar_code)), null, search =>
                {
                    PickFromSearch("search_ar_customer");
                    return true;
                });
                Assert.Equal("C001", screen._inputScreen._getDataStr(_g.d.ar_customer_connected._ar_code));
                // Picking the customer fills the code and shows its name beside it.
                Assert.Equal("Customer One", ((_myTextBox)screen._inputScreen._getControl(_g.d.ar_customer_connected._ar_code))._textSecond);
                screen._inputScreen._setDataStr(_g.d.ar_customer_connected._ar_webservice_name, "http://h/ws");
                screen._inputScreen._setDataStr(_g.d.ar_customer_connected._ar_provider_code, "P01");
                screen._inputScreen._setDataStr(_g.d.ar_customer_connected._ar_database_name, "db01");
                // An empty string from _saveRow is the success result, and the row is then checked
                // in the table.
                Assert.Equal("", Qc.Call(screen, "_saveRow"));
                Assert.Equal(new[] { "C001|http://h/ws|P01|db01" }, _db.Rows("select ar_code, ar_webservice_name, ar_provider_code, ar_database_name from ar_customer_connected"));
            }
        }
    }
}
