/*
 * Runs two xUnit tests of the supplier screens on a throwaway database whose name carries the
 * process id. The first builds the main window, finds its menu strip and tab control, opens
 * screens from the drop-down items of one menu entry, and checks that each way of closing the
 * supplier host disposes it and removes its tab. The second places the connected-supplier screen
 * on a plain form. It seeds two suppliers, picks one through the modal search list, and checks the
 * warning on an unknown code, the name lookup and the saved row.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using MyLib;
using Xunit;

namespace Tests.BELSATEC
{
    /// <summary>010's supplier screens, in a shown window.</summary>
    public class SupplierTests : IDisposable
    {
        /// <summary>
        /// The process id keeps test runs in separate processes off each other's database.
        /// </summary>
        static readonly string Db = "t_sy_ap_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString();

        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so each test's
        /// Create starts from a dropped database.
        /// </summary>
        public void Dispose()
        {
            TestDb.Drop(Db);
        }

        const string Code = "ap_code";

        [Fact]
        public void SupplierScreensOpenFromThePurchaseMenuAndTheHostClosesWithItsScreen()
        {
            TestDb.Create(Db);
            _myGlobal._mainForm = null;
            using (global::ErpMain.MainForm mainForm = new global::ErpMain.MainForm())
            {
                mainForm.Show();
                MenuStrip menu = null;
                TabControl tabs = null;
                // Each loop keeps the last matching control, so a missing menu strip or tab
                // control surfaces as a null dereference below.
                foreach (Control control in mainForm.Controls)
                {
                    menu = (control is MenuStrip) ? (MenuStrip)control : menu;
                    tabs = (control is TabControl) ? (TabControl)control : tabs;
                }
                ToolStripMenuItem area = null;
                foreach (ToolStripItem item in menu.Items)
                {
                    area = (item.Text == "ซื้อ") ? (ToolStripMenuItem)item : area;
                }
                // Item 1 opens the connected-supplier screen; item 0, clicked below, opens the
                // supplier host.
                area.DropDownItems[1].PerformClick();
                Assert.IsType<global::BELSATEC.ap_supplier_connected>(tabs.SelectedTab.Controls[0]);

                // The host closes (and its tab goes) by the screen's close button and by the list's Close.
                area.DropDownItems[0].PerformClick();
                // The connected-supplier tab stays open, so the host's tab is the second; closing
                // the host brings the count back to 1.
                Assert.Equal(2, tabs.TabPages.Count);
                global::BELSATEC.SupplierApHost host = (global::BELSATEC.SupplierApHost)tabs.SelectedTab.Controls[0];
                Tests.IXDATRO.CashBankBalanceTests._find<global::SMLERPControl.supplier.SupplierApScreen>(host)._closeButton.PerformClick();
                Assert.True(host.IsDisposed);
                Assert.Equal(1, tabs.TabPages.Count);
                area.DropDownItems[0].PerformClick();
                host = (global::BELSATEC.SupplierApHost)tabs.SelectedTab.Controls[0];
                Tests.IXDATRO.CashBankBalanceTests._button(host, "ปิดหน้าจอ").PerformClick();
                Assert.True(host.IsDisposed);
                Assert.Equal(1, tabs.TabPages.Count);
            }
        }

        [Fact]
        public void ConnectedSupplierShowsItsNameWarnsOnUnknownCodesAndSaves()
        {
            TestDb.Create(Db);
            _myGlobal._mainForm = null;
            _myFrameWork frameWork = new _myFrameWork();
            frameWork._queryInsertOrUpdate(_myGlobal._databaseName, "insert into ap_supplier (code, name_1) values ('V001', 'Acme Co'), ('V002', 'Beta Ltd')");
            frameWork._queryInsertOrUpdate(_myGlobal._databaseName, "insert into ap_supplier_detail (ap_code, credit_day) values ('V001', 30)");
            using (Form form = new Form())
            using (Tests.VELRETEC.MessageBoxCloser boxes = new Tests.VELRETEC.MessageBoxCloser())
            using (Timer pick = new Timer())
            {
                global::BELSATEC.ap_supplier_connected screen = new global::BELSATEC.ap_supplier_connected();
                screen.Dock = DockStyle.Fill;
                form.Size = new System.Drawing.Size(900, 600);
                form.Controls.Add(screen);
                form.Show();
                _myTextBox codeBox = (_myTextBox)screen._inputScreen._getControl(Code);

                // The search button opens the supplier list (modal); the second row is picked.
                _g._searchApDialog dialog = null;
                // The timer polls every 100 ms until a visible search dialog has rows, then clicks
                // row 1, the second supplier (V002), and stops.
                pick.Interval = 100;
                pick.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open is _g._searchApDialog && open.Visible && ((_g._searchApDialog)open)._dataList._gridData._rowData.Count > 0)
                        {
                            dialog = (_g._searchApDialog)open;
                            pick.Stop();
                            Tests.IXDATRO.CashBankBalanceTests._clickRow(dialog._dataList._gridData, 1, 0);
                            return;
                        }
                    }
                };
                pick.Start();
                // OnClick is protected, so reflection raises the button's Click. The dialog is
                // modal, so this call returns only after the timer's pick closes it.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tests.IXDATRO.CashBankBalanceTests._find<Button>(codeBox), new object[] { EventArgs.Empty });
                Assert.NotNull(dialog);
                // A picked row hides the dialog rather than disposing it, so it is disposed at the
                // end of the test.
                Assert.False(dialog.Visible);
                Assert.Equal("V002", screen._inputScreen._getDataStr(Code));
                Assert.Equal("Beta Ltd", codeBox._textSecond);

                // A typed code that no supplier has is refused with a warning and cleared.
                screen._inputScreen._setDataStr(Code, "zzz");
                // The closer records every message box, and exactly one has appeared by this
                // point.
                Assert.Single(boxes.Texts);
                Assert.Contains("เตือน", boxes.Texts[0]);
                Assert.Equal("", screen._inputScreen._getDataStr(Code));

                // A typed code (any case) shows the supplier's name; the row is saved.
                screen._inputScreen._setDataStr(Code, "v001");
                Assert.Equal("Acme Co", codeBox._textSecond);
                screen._inputScreen._setDataStr(Code, "V001");
                screen._inputScreen._setDataStr("ap_database_name", "acme_erp");
                screen._inputScreen._setDataStr("ap_web_service", "acme");
                screen._inputScreen._setDataDate("start_date", new DateTime(2024, 2, 1));
                Tests.IXDATRO.CashBankBalanceTests._button(screen, "บันทึก").PerformClick();
                DataTable saved = frameWork._queryShort("select ap_code, ap_database_name, ap_web_service, start_date from ap_supplier_connected").Tables[0];
                Assert.Equal(1, saved.Rows.Count);
                Assert.Equal("V001", saved.Rows[0]["ap_code"]);
                Assert.Equal("acme_erp", saved.Rows[0]["ap_database_name"]);
                Assert.Equal("acme", saved.Rows[0]["ap_web_service"]);
                Assert.Equal(new DateTime(2024, 2, 1), saved.Rows[0]["start_date"]);
                // The count is still one, so saving raised no message box.
                Assert.Single(boxes.Texts);
                dialog.Dispose();
            }
        }
    }
}
