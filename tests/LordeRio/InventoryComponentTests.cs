/*
 * Tests that drive inventory components one by one without a hosting screen, plus the supplier
 * screen. Components that need a window are placed in a shown form. Each database test works in
 * its own InventoryDb. Key presses go through ProcessCmdKey by reflection. Modal windows are
 * inspected and closed from a WinForms Timer, whose ticks run on the UI thread while the modal
 * loop pumps messages. Grid clicks and button lookups reuse the helpers of CashBankBalanceTests.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using MyLib;
using Xunit;

namespace Tests.LordeRio
{
    /// <summary>
    /// 019's components that no screen of the first commit hosts, driven through their own
    /// classes (library calls), and SMLERPControl's supplier screen.
    /// </summary>
    public class InventoryComponentTests
    {
        /// <summary>
        /// An empty string back from _queryInsertOrUpdate counts as success.
        /// </summary>
        static void _exec(string sql)
        {
            Assert.Equal("", new _myFrameWork()._queryInsertOrUpdate(_myGlobal._databaseName, sql));
        }

        static DataTable _rows(string sql)
        {
            return new _myFrameWork()._queryShort(sql).Tables[0];
        }

        [Fact]
        public void PriceFormulaRowsWithoutAFirstPriceAreNotInsertedAndF4PicksAUnit()
        {
            using (new InventoryDb("t_inv_formula"))
            using (Form form = new Form())
            {
                _myGlobal._OEMVersion = "";
                // Item A001 has two units, PCS at 1/1 and BOX at 12/1.
                _exec("insert into ic_unit_use (ic_code, code, stand_value, divide_value) values ('A001', 'PCS', 1, 1), ('A001', 'BOX', 12, 1)");
                global::LordeRio._icPriceFormulaGrid grid = new global::LordeRio._icPriceFormulaGrid();
                grid.Dock = DockStyle.Fill;
                form.Controls.Add(grid);
                form.Show();
                int unitType = 0;
                // The grid gets the unit type, item code and item name through these events.
                // unitType is a captured local, so changing it later changes what the grid sees.
                grid.GetUnitType += delegate (object sender) { return unitType; };
                grid.GetItemCode += delegate (object sender) { return "A001"; };
                grid.GetItemDesc += delegate (object sender) { return "Sugar"; };
                int row = grid._addRow();
                grid._cellUpdate(row, _g.d.ic_inventory_price_formula._unit_code, "PCS", false);
                grid._cellUpdate(row, _g.d.ic_inventory_price_formula._price_0, "100", false);
                grid._cellUpdate(row, _g.d.ic_inventory_price_formula._sale_type, 2, false);
                row = grid._addRow();
                grid._cellUpdate(row, _g.d.ic_inventory_price_formula._unit_code, "BOX", false);
                grid._cellUpdate(row, _g.d.ic_inventory_price_formula._price_1, "90", false);
                // Only the PCS row is inserted, because the BOX row has no price_0. Prices that
                // were not set go in as empty strings, and sale_type goes in as the number 2.
                string query = grid._createQueryForInsert(_g.d.ic_inventory_price_formula._table, "ic_code,", "'A001',");
                Assert.Equal(1, _myFrameWork._splitBatch(query).Count);
                Assert.Equal("insert into ic_inventory_price_formula (ic_code,unit_code,price_0,price_1,price_2,price_3,price_4,price_5,price_6,price_7,price_8,price_9,sale_type) values ('A001','PCS','100','','','','','','','','','',2)", _myFrameWork._splitBatch(query)[0]);

                // F4 on a line: an item of one unit only says so; else the unit picked goes in the line.
                MethodInfo key = typeof(global::LordeRio._icPriceFormulaGrid).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
                grid._selectRow = 0;
                using (MessageBoxCloser messages = new MessageBoxCloser())
                {
                    // With unit type 0, F4 is handled (returns true) and only shows a message
                    // naming the item.
                    Assert.True((bool)key.Invoke(grid, new object[] { new Message(), Keys.F4 }));
                    Assert.Equal(new[] { "Sugar : สินค้านี้มีหน่วยนับเดียว" }, messages.Texts.ToArray());
                }
                unitType = 1;
                string[] listed = null;
                // Each tick runs while the unit picker is shown modally. The listed == null check
                // makes it record and click only once.
                Timer timer = new Timer() { Interval = 50 };
                timer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        SMLERPControl._ic._icTransItemGridSelectUnitForm picker = open as SMLERPControl._ic._icTransItemGridSelectUnitForm;
                        if (picker != null && picker.Visible && listed == null && picker._unitGrid._rowData.Count > 0)
                        {
                            // Records the picker's title, its two unit codes and the row selected
                            // when it opened.
                            listed = new string[] { picker.Text, picker._unitGrid._cellGet(0, 0).ToString(), picker._unitGrid._cellGet(1, 0).ToString(), picker._unitGrid._selectRow.ToString() };
                            Tests.IXDATRO.CashBankBalanceTests._clickRow(picker._unitGrid, 1, 0);
                            break;
                        }
                    }
                };
                timer.Start();
                key.Invoke(grid, new object[] { new Message(), Keys.F4 });
                timer.Stop();
                Assert.Equal(new[] { "Sugar", "PCS", "BOX", "0" }, listed);
                Assert.Equal("BOX", grid._cellGet(0, _g.d.ic_inventory_price_formula._unit_code));
            }
        }

        [Fact]
        public void PriceListToDateEndsTheDayBeforeTheNextFromDate()
        {
            // A bare grid is enough here; no database is used.
            _myGrid grid = new _myGrid();
            grid._addColumn(_g.d.ic_inventory_price._from_date, 4, 0, 10);
            grid._addColumn(_g.d.ic_inventory_price._to_date, 4, 0, 10);
            DateTime[] from = { new DateTime(2024, 1, 1), new DateTime(2024, 2, 1), new DateTime(2024, 3, 1) };
            foreach (DateTime date in from)
            {
                grid._cellUpdate(grid._addRow(), 0, date, false);
            }
            // Each row's to_date becomes the next row's from_date minus one day. So 2024-02-01
            // gives 2024-01-31, and 2024-03-01 gives 2024-02-29 because 2024 is a leap year.
            new global::LordeRio._tools()._priceDetailAutoDate(grid, _g.g._priceListType.ราคาขาย);
            Assert.Equal(new DateTime(2024, 1, 31), grid._cellGet(0, 1));
            Assert.Equal(new DateTime(2024, 2, 29), grid._cellGet(1, 1));
            // The last row has no next row, so its to_date keeps the default DateTime value.
            Assert.Equal(new DateTime(), grid._cellGet(2, 1));
        }

        [Fact]
        public void OptionChoiceIsCompleteWhenEveryLevelWithAMenuIsChosen()
        {
            // Both levels have a menu, so both must be chosen.
            global::LordeRio._itemSearchLevelMenuControl menu = new global::LordeRio._itemSearchLevelMenuControl() { _option = "Color", _option2 = "Size" };
            global::LordeRio.BarcodeSelectOption choice = new global::LordeRio.BarcodeSelectOption(menu);
            choice._setOption(1, "Red");
            Assert.False(choice.isCompleteOptions);
            choice._setOption(2, "L");
            Assert.True(choice.isCompleteOptions);
            // Clearing a chosen level makes the choice incomplete again.
            choice._setOption(2, "");
            Assert.False(choice.isCompleteOptions);
        }

        [Fact]
        public void ConditionScreensPresetAndPickFromTheDatabase()
        {
            using (new InventoryDb("t_inv_condition"))
            {
                _exec("insert into erp_bank (code, name_1) values ('KBANK', 'Kasikorn')");
                // The generic screen takes the first SI format and the first shelf.
                global::LordeRio._genConditionScreen condition = new global::LordeRio._genConditionScreen();
                // The values checked are the first SI format and the first shelf found in the test
                // database.
                Assert.Equal("SI", condition._getDataStr(_g.d.ic_resource._doc_format_code));
                Assert.Equal("@YYMM-####", condition._getDataStr(_g.d.ic_resource._doc_format));
                Assert.Equal("WH01", condition._getDataStr(_g.d.ic_resource._warehouse));
                Assert.Equal("SH01", condition._getDataStr(_g.d.ic_resource._location));

                // The cheque screen starts its receive dates in 2019; a bank picked in its list fills chq_bank.
                using (Form form = new Form())
                {
                    global::LordeRio._utils._conditionLoadChqScreen cheque = new global::LordeRio._utils._conditionLoadChqScreen();
                    cheque.Dock = DockStyle.Fill;
                    form.Controls.Add(cheque);
                    form.Show();
                    Assert.Equal(new DateTime(2019, 1, 1), cheque._getDataDate(global::LordeRio._utils._conditionLoadChqScreen._chq_receive_date_from));
                    _myTextBox bank = (_myTextBox)cheque._getControl(global::LordeRio._utils._conditionLoadChqScreen._chq_bank);
                    // The search button takes no focus, so its protected OnClick is invoked
                    // directly.
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tests.IXDATRO.CashBankBalanceTests._find<Button>(bank), new object[] { EventArgs.Empty });
                    _searchDataFull search = null;
                    // Keeps the last visible search window found.
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open is _searchDataFull && open.Visible)
                        {
                            search = (_searchDataFull)open;
                        }
                    }
                    Assert.NotNull(search);
                    Assert.Equal("KBANK", search._dataList._gridData._cellGet(0, "erp_bank.code"));
                    // Picking the bank row closes the search window and fills chq_bank.
                    Tests.IXDATRO.CashBankBalanceTests._clickRow(search._dataList._gridData, 0, 0);
                    Assert.Equal("KBANK", cheque._getDataStr(global::LordeRio._utils._conditionLoadChqScreen._chq_bank));
                    Assert.False(search.Visible);
                }
            }
        }

        [Fact]
        public void ProductTagsFillTheLabelFormPerPage()
        {
            using (new InventoryDb("t_inv_tag"))
            {
                // A one-label form whose text holds the item_code, qty and exp placeholders.
                _exec("insert into form_design (code, name_1, form_xml) values ('TAG', 'tag', '<form width=\"300\" height=\"100\"><label x=\"5\" y=\"5\" width=\"290\" height=\"40\">&amp;item_code&amp; &amp;qty&amp; &amp;exp&amp;</label></form>')");
                global::LordeRio.PrintProductTag tags = new global::LordeRio.PrintProductTag("erp_file", "TAG");
                // An empty list prints nothing (no window, no form read).
                tags.Print(true);
                tags.ProductTagList.Add(new global::LordeRio.ProductTag() { ProductCode = "A001", ProductName = "Sugar", Qty = 1234.5M, LotNumber = "L1", MfdDate = new DateTime(2024, 1, 2), ExpireDate = new DateTime(2025, 1, 2), UnitCode = "KG" });
                tags.ProductTagList.Add(new global::LordeRio.ProductTag() { ProductCode = "B002", ProductName = "Salt", Qty = 2M, LotNumber = "L2", MfdDate = new DateTime(2024, 2, 3), ExpireDate = new DateTime(2025, 3, 4), UnitCode = "KG" });
                string[] pages = null;
                int pageCount = 0;
                // The preview window of the label printer: its pages are asked for their texts.
                Timer timer = new Timer() { Interval = 50 };
                timer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        PrintPreviewDialog preview = open as PrintPreviewDialog;
                        if (preview != null && preview.Visible && pages == null)
                        {
                            object printer = _labelPrinter(preview.Document);
                            pageCount = (int)printer.GetType().GetField("PageCount").GetValue(printer);
                            MulticastDelegate ask = (MulticastDelegate)printer.GetType().GetField("GetDataVariableEvent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(printer);
                            // Asks the printer's private variable callback to fill a template for
                            // page 0 and for page 1. The page index chooses the tag, quantities
                            // get thousands separators and two decimals (1,234.50), and dates come
                            // out as yyyy-MM-dd.
                            pages = new string[] { (string)ask.DynamicInvoke("&item_code& &qty& &exp&", 0), (string)ask.DynamicInvoke("&item_name& &lotnumber& &unit_code& &mfd&", 1) };
                            // Closing the preview lets Print return.
                            preview.Close();
                            break;
                        }
                    }
                };
                timer.Start();
                tags.Print(true);
                timer.Stop();
                Assert.Equal(2, pageCount);
                Assert.Equal(new[] { "A001 1,234.50 2025-01-02", "Salt L2 KG 2024-02-03" }, pages);
            }
        }

        /// <summary>The label printer whose PrintPage handler draws a document's pages.</summary>
        static object _labelPrinter(PrintDocument document)
        {
            // Tries the private field print_page first and falls back to PrintPage, so either
            // field name works.
            MulticastDelegate handler = (MulticastDelegate)typeof(PrintDocument).GetField("print_page", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(document)
                ?? (MulticastDelegate)typeof(PrintDocument).GetField("PrintPage", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(document);
            foreach (Delegate part in handler.GetInvocationList())
            {
                // Scans every field of each handler's target for a _formDesignLabelPrint. If none
                // is found, null is returned.
                foreach (FieldInfo field in part.Target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object value = field.GetValue(part.Target);
                    if (value is SMLReport._formReport._formDesignLabelPrint)
                    {
                        return value;
                    }
                }
            }
            return null;
        }

        [Fact]
        public void SupplierScreenSavesLoadsAndDeletesASupplier()
        {
            using (new InventoryDb("t_inv_supplier"))
            {
                _myGlobal._mainForm = null;
                using (Form form = new Form())
                {
                    SMLERPControl.supplier.SupplierApScreen screen = new SMLERPControl.supplier.SupplierApScreen();
                    screen.Dock = DockStyle.Fill;
                    form.Controls.Add(screen);
                    form.Show();
                    screen._screen._setDataStr(_g.d.ap_supplier._code, "S01");
                    screen._screen._setDataStr(_g.d.ap_supplier._name_1, "Supply Co");
                    screen._screen._setDataNumber(_g.d.ap_supplier_detail._credit_day, 45M);
                    // _save returns an empty string on success.
                    Assert.Equal("", screen._save());
                    Assert.Equal(1, screen._myManageData1._dataList._gridData._rowData.Count);
                    // A second supplier under the same code is refused.
                    screen._screen._setDataStr(_g.d.ap_supplier._code, "S01");
                    // Saving a second supplier with code S01 returns an error text, and the table
                    // still holds one row.
                    Assert.NotEqual("", screen._save());
                    Assert.Equal(1, _rows("select * from ap_supplier").Rows.Count);

                    // Clicking the listed row loads the supplier, including the credit days from
                    // ap_supplier_detail.
                    Tests.IXDATRO.CashBankBalanceTests._clickRow(screen._myManageData1._dataList._gridData, 0, 0);
                    Assert.Equal("Supply Co", screen._screen._getDataStr(_g.d.ap_supplier._name_1));
                    Assert.Equal(45M, screen._screen._getDataNumber(_g.d.ap_supplier_detail._credit_day));
                    screen._screen._setDataStr(_g.d.ap_supplier._code, "S02");
                    // Saving the loaded supplier under S02 replaces it. The join still finds a
                    // single supplier with its detail, now under S02 with 45 credit days.
                    Assert.Equal("", screen._save());
                    DataTable saved = _rows("select ap_supplier.code, credit_day from ap_supplier join ap_supplier_detail on ap_supplier_detail.ap_code = ap_supplier.code");
                    Assert.Equal(1, saved.Rows.Count);
                    Assert.Equal("S02", saved.Rows[0]["code"]);
                    Assert.Equal(45M, saved.Rows[0]["credit_day"]);

                    // _load must succeed before _delete. The delete then removes both the supplier
                    // row and its detail row.
                    Assert.True(screen._load("S02"));
                    Assert.Equal("", screen._delete());
                    Assert.Equal(0, _rows("select * from ap_supplier").Rows.Count);
                    Assert.Equal(0, _rows("select * from ap_supplier_detail").Rows.Count);
                }
            }
        }
    }
}
