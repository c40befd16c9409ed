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
        public QcScreenDatabase() : base("t_qc_screens")
        {
        }

        /// <summary>Receipt PU001 (purchase, flag 12) of 100 KG of RM01 lot L1 in 4 containers, the document formats and the QC settings.</summary>
        public void Base()
        {
            string[] tables = { "ic_trans", "ic_trans_detail", "ic_qc_lab", "ic_qc_lab_container", "ic_quality_control", "ic_quality_control_detail", "ic_qc_purchase_packing_size",
                "ic_qc_purchase_packing_size_item", "ic_qc_purchase_packing_size_container", "qc_approved_vendor_list", "ic_qc_config", "erp_doc_format", "ic_inventory", "ic_unit_use",
                "ap_supplier", "manufacturer_list", "ic_warehouse", "ar_customer", "ar_customer_connected" };
            this.Sql(tables.Select(t => "delete from " + t).ToArray());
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
        readonly QcScreenDatabase _db;

        public QcScreenTests(QcScreenDatabase db)
        {
            _db = db;
            _db.Base();
            _myGlobal._databaseName = _db.Name;
        }

        /// <summary>Shows a screen in a window, as a menu entry does, so that it loads its list.</summary>
        static Form Host(Control screen)
        {
            Form form = new Form { Size = new System.Drawing.Size(1000, 700) };
            screen.Dock = DockStyle.Fill;
            form.Controls.Add(screen);
            form.Show();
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
                    printed.Add(labels._print(printer));
                }
                return false;
            });
            return seen;
        }

        static string Printed(string printer)
        {
            string file = _rawPrinterSpool._fileName(printer);
            string text = File.Exists(file) ? File.ReadAllText(file) : "";
            File.Delete(file);
            return text;
        }

        static void WaitFor(Func<bool> condition)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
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
                Assert.Equal(new DateTime(2024, 3, 1), top._getDataDate(_g.d.ic_qc_purchase_packing_size._doc_date));
                ICQCPurchaesPackingSizeSplitProductGrid items = control.icqcPurchaesPackingSizeSplitProductGrid1;
                Assert.Equal(1, items._rowData.Count);
                Assert.Equal(4, items._cellGet(0, _g.d.ic_qc_purchase_packing_size_item._total_container));
                items._cellUpdate(0, _g.d.ic_qc_purchase_packing_size_item._unit_code, "KG", false);
                items._cellUpdate(0, _g.d.ic_qc_purchase_packing_size_item._packing_size, 25M, true);
                ICQCPurchaesPackingSizeSplitContainerGrid containers = control.icqcPurchaesPackingSizeSplitContainerGrid1;
                Assert.Equal(4, containers._rowData.Count);

                List<string> seen = new List<string>();
                Dialogs.Run(() => Qc.Call(screen, "saveData"), seen);
                Assert.Equal(new[] { "Success" }, seen);
                Assert.Equal(new[] { "PU001|RM01|L1|4|1|25|0|KG" }, _db.Rows("select doc_no, item_code, lot_number, total_container, same_size, packing_size, line_number, unit_code from ic_qc_purchase_packing_size_item"));
                Assert.Equal(new[] { "1|25|KG", "2|25|KG", "3|25|KG", "4|25|KG" }, _db.Rows("select container_no, packing_size, unit_code from ic_qc_purchase_packing_size_container order by container_no"));
            }
        }
    }
}
