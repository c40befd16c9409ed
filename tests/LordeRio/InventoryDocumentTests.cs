/*
 * Runs the inventory document screens and their follow-up processing against a fresh database per
 * test, then checks the screens, the computed totals and the rows written. _session builds that
 * database and sets global user, branch, edition and company-profile values that the screens and
 * processes read, so it must run before any screen is created. Each database test closes its UI
 * with MessageBoxCloser or a timer, because the screens show boxes that would otherwise block the
 * test thread. The totals tests call _vatCalc directly and need no database.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using MyLib;
using Xunit;

namespace Tests.LordeRio
{
    /// <summary>
    /// 019's document screen as 016's asset sale uses it, its totals and follow-up process, and the
    /// lot stock adjustment from stock counts (SMLERPControl's screen with 019's process).
    /// </summary>
    public class InventoryDocumentTests
    {
        /// <summary>
        /// Runs a read query on the current program database and returns its first table.
        /// </summary>
        static DataTable _rows(string sql)
        {
            return new _myFrameWork()._queryShort(sql).Tables[0];
        }

        /// <summary>
        /// Runs a write statement and treats any non-empty return from _queryInsertOrUpdate as a
        /// failed statement.
        /// </summary>
        static void _exec(string sql)
        {
            Assert.Equal("", new _myFrameWork()._queryInsertOrUpdate(_myGlobal._databaseName, sql));
        }

        /// <summary>
        /// Creates the test database, then sets the globals the screens read: no main form, user
        /// CLERK, blank branch, account edition, 7 % VAT, two amount decimals and the automatic
        /// stock process on. Callers wrap the result in using so the database is dropped at the
        /// end.
        /// </summary>
        static InventoryDb _session(string prefix)
        {
            InventoryDb database = new InventoryDb(prefix);
            _myGlobal._mainForm = null;
            _myGlobal._userCode = "CLERK";
            _myGlobal._branchCode = "";
            _myGlobal._isVersionAccount = true;
            _g.g._companyProfile._vat_rate = 7M;
            _g.g._companyProfile._item_amount_decimal = 2;
            _g.g._companyProfile._disable_auto_stock_process = false;
            return database;
        }

        [Fact]
        public void AssetSaleIsNumberedSavedReloadedAndDeleted()
        {
            using (_session("t_inv_asset"))
            {
                // The working date drives the default document date and the year-month part of the
                // running number.
                _myGlobal._workingDate = new DateTime(2024, 5, 10);
                _exec("insert into ar_customer (code, name_1) values ('C001', 'ABC Co')");
                _exec("insert into as_asset (code, name_1) values ('A01', 'Truck'), ('A02', 'Forklift')");
                // Puts T001 in the sales VAT journal so it can be typed later as a tax number that
                // is already taken.
                _exec("insert into gl_journal_vat_sale (vat_number) values ('T001')");
                using (Form form = new Form())
                {
                    GARLANIA._saleAssets screen = new GARLANIA._saleAssets("ขายทรัพย์สิน");
                    screen.Dock = DockStyle.Fill;
                    form.Size = new System.Drawing.Size(1000, 700);
                    form.Controls.Add(screen);
                    // The form is shown so the screen runs as it would on a live window.
                    form.Show();
                    Assert.Equal(_g.g._transControlTypeEnum.ขายทรัพย์สิน, screen._transControlType);
                    global::LordeRio._icTransScreenTopControl top = screen._icTransScreenTop;
                    global::LordeRio._icTransItemGridControl grid = screen._icTransItemGrid;
                    // With nothing typed, the document date defaults to the working date.
                    Assert.Equal(new DateTime(2024, 5, 10), top._getDataDate(_g.d.ic_trans._doc_date));

                    // The format code typed in doc_no gives the running number of format AS and its tax number.
                    top._setDataStr(_g.d.ic_trans._doc_no, "AS");
                    // Typing a format code replaces it with that format's next number: May 2024
                    // and no earlier document give AS2405-0001, and the tax number and tax date
                    // follow it.
                    Assert.Equal("AS2405-0001", top._getDataStr(_g.d.ic_trans._doc_no));
                    Assert.Equal("AS", top._getDataStr(_g.d.ic_trans._doc_format_code));
                    Assert.Equal("AS2405-0001", top._getDataStr(_g.d.ic_trans._tax_doc_no));
                    Assert.Equal(new DateTime(2024, 5, 10), top._getDataDate(_g.d.ic_trans._tax_doc_date));
                    // A tax number that the sales VAT journal holds is refused (whatever its case).
                    using (MessageBoxCloser messages = new MessageBoxCloser())
                    {
                        // Typed in lower case against the stored T001, it is still caught, one
                        // message is shown and the field is cleared.
                        top._setDataStr(_g.d.ic_trans._tax_doc_no, "t001");
                        Assert.Equal(new[] { "เลขที่ใบกำกับภาษีซ้ำ" }, messages.Texts.ToArray());
                    }
                    Assert.Equal("", top._getDataStr(_g.d.ic_trans._tax_doc_no));
                    top._setDataStr(_g.d.ic_trans._tax_doc_no, "AS2405-0001");
                    top._setDataStr(_g.d.ic_trans._cust_code, "C001");
                    // Entering a customer code fills the code box's second text with the name from
                    // ar_customer.
                    Assert.Equal("ABC Co", ((_myTextBox)top._getControl(_g.d.ic_trans._cust_code))._textSecond);
                    top._setDataStr(_g.d.ic_trans._expire_day, "30");
                    // Thirty credit days from 10 May 2024 give 9 June 2024.
                    Assert.Equal(new DateTime(2024, 6, 9), top._getDataDate(_g.d.ic_trans._expire_date));

                    // Lines: the asset's name comes from as_asset; amount = qty x price less the discount.
                    int row = grid._addRow();
                    // Each cell is updated with recalculation on, so the name lookup and the line
                    // amount are done as each value is typed.
                    grid._cellUpdate(row, _g.d.ic_trans_detail._item_code, "A01", true);
                    grid._cellUpdate(row, _g.d.ic_trans_detail._price, 500M, true);
                    grid._cellUpdate(row, _g.d.ic_trans_detail._qty, 2M, true);
                    row = grid._addRow();
                    grid._cellUpdate(row, _g.d.ic_trans_detail._item_code, "A02", true);
                    grid._cellUpdate(row, _g.d.ic_trans_detail._price, 250M, true);
                    grid._cellUpdate(row, _g.d.ic_trans_detail._discount, "10%", true);
                    Assert.Equal("Truck", grid._cellGet(0, _g.d.ic_trans_detail._item_name));
                    Assert.Equal(1000M, grid._cellGet(0, _g.d.ic_trans_detail._sum_amount));
                    // The second line's qty was never set, yet 225 is 250 less 10 %, so the line
                    // is taken at a qty of 1.
                    Assert.Equal(225M, grid._cellGet(1, _g.d.ic_trans_detail._sum_amount));
                    // VAT added on top, a bill discount of 100 before VAT: 1125 + 7 % = 1203.75.
                    screen._icTransScreenBottom._setDataStr(_g.d.ic_trans._discount_word, "100");
                    Assert.Equal(1203.75M, screen._icTransScreenBottom._getDataNumber(_g.d.ic_trans._total_amount));

                    // An empty string means the save succeeded; the follow-up process runs on
                    // _processThreadLast, which is joined so the stock work is done before the
                    // tables are read.
                    Assert.Equal("", screen._saveDocument());
                    screen._processThreadLast.Join();
                    DataTable header = _rows("select * from ic_trans where doc_no = 'AS2405-0001'");
                    Assert.Equal(1, header.Rows.Count);
                    // The header's trans_flag is the one that the global mapping gives for the
                    // asset-sale type.
                    Assert.Equal(_g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขายทรัพย์สิน), Convert.ToInt32(header.Rows[0]["trans_flag"]));
                    Assert.Equal("C001", header.Rows[0]["cust_code"]);
                    Assert.Equal("AS2405-0001", header.Rows[0]["tax_doc_no"]);
                    // vat_type 0 is the VAT-added-on-top mode used so far, where 7 % of 1125 is
                    // 78.75.
                    Assert.Equal(0, Convert.ToInt32(header.Rows[0]["vat_type"]));
                    Assert.Equal(1225M, header.Rows[0]["total_value"]);
                    Assert.Equal(100M, header.Rows[0]["total_discount"]);
                    Assert.Equal(1125M, header.Rows[0]["total_before_vat"]);
                    Assert.Equal(78.75M, header.Rows[0]["total_vat_value"]);
                    Assert.Equal(1203.75M, header.Rows[0]["total_amount"]);
                    Assert.Equal(7M, header.Rows[0]["vat_rate"]);
                    Assert.Equal(new DateTime(2024, 6, 9), header.Rows[0]["expire_date"]);
                    DataTable lines = _rows("select * from ic_trans_detail where doc_no = 'AS2405-0001' order by line_number");
                    Assert.Equal(2, lines.Rows.Count);
                    Assert.Equal("A02", lines.Rows[1]["item_code"]);
                    Assert.Equal(225M, lines.Rows[1]["sum_amount"]);
                    // A calc_flag of -1 marks the sale line as stock going out, and each line
                    // carries the header's trans_flag.
                    Assert.Equal(-1, Convert.ToInt32(lines.Rows[1]["calc_flag"]));
                    Assert.Equal(header.Rows[0]["trans_flag"], lines.Rows[1]["trans_flag"]);
                    // The saved document appears in the screen's own document list.
                    Assert.Equal(1, screen._myManageData1._dataList._gridData._rowData.Count);

                    // The screen is empty again; the next document takes the next number.
                    Assert.Equal("", top._getDataStr(_g.d.ic_trans._doc_no));
                    top._setDataStr(_g.d.ic_trans._doc_no, "AS");
                    Assert.Equal("AS2405-0002", top._getDataStr(_g.d.ic_trans._doc_no));

                    // Reloaded for edit, changed and saved again: still one document.
                    Assert.True(screen._loadDocument("AS2405-0001"));
                    Assert.Equal("C001", top._getDataStr(_g.d.ic_trans._cust_code));
                    Assert.Equal("ABC Co", ((_myTextBox)top._getControl(_g.d.ic_trans._cust_code))._textSecond);
                    Assert.Equal(2, grid._rowData.Count);
                    Assert.Equal(1203.75M, screen._icTransScreenBottom._getDataNumber(_g.d.ic_trans._total_amount));
                    // Switching the combo to 1 makes the VAT included: the total stays 1125, of
                    // which 1125 x 7 / 107 = 73.598 is VAT, rounded to 73.60.
                    top._setComboBox(_g.d.ic_trans._vat_type, 1);
                    // The user changes before the second save, so the header must keep its creator
                    // and record the new user as last editor.
                    _myGlobal._userCode = "EDITOR";
                    Assert.Equal(1125M, screen._icTransScreenBottom._getDataNumber(_g.d.ic_trans._total_amount));
                    Assert.Equal("", screen._saveDocument());
                    screen._processThreadLast.Join();
                    header = _rows("select vat_type, total_vat_value, total_amount, creator_code, last_editor_code from ic_trans where doc_no = 'AS2405-0001'");
                    Assert.Equal(1, header.Rows.Count);
                    Assert.Equal("CLERK", header.Rows[0]["creator_code"]);
                    Assert.Equal("EDITOR", header.Rows[0]["last_editor_code"]);
                    Assert.Equal(1, Convert.ToInt32(header.Rows[0]["vat_type"]));
                    Assert.Equal(73.60M, header.Rows[0]["total_vat_value"]);
                    Assert.Equal(1125M, header.Rows[0]["total_amount"]);
                    // Saving the edit replaces the two lines rather than adding two more.
                    Assert.Equal(2, _rows("select * from ic_trans_detail where doc_no = 'AS2405-0001'").Rows.Count);

                    Assert.True(screen._loadDocument("AS2405-0001"));
                    // Deleting a loaded document removes its header and lines and drops it from
                    // the screen's list.
                    Assert.Equal("", screen._deleteDocument());
                    screen._processThreadLast.Join();
                    Assert.Equal(0, _rows("select * from ic_trans where doc_no = 'AS2405-0001'").Rows.Count);
                    Assert.Equal(0, _rows("select * from ic_trans_detail where doc_no = 'AS2405-0001'").Rows.Count);
                    Assert.Equal(0, screen._myManageData1._dataList._gridData._rowData.Count);
                }
            }
        }

        [Fact]
        public void TotalsAddIncludeOrExemptTheVat()
        {
            // VAT added on top, with 600 subject to VAT, 400 exempt and a bill discount of 100
            // that is spread 60/40 over them: 540 taxed, 360 exempt, VAT 37.80, total 540 + 37.80
            // + 360 = 937.80.
            global::LordeRio.icTransProcessResult added = new global::LordeRio._icTransProcess(2, 1, 1, _g.g._vatTypeEnum.แยกนอก, false)._vatCalc(600M, 400M, "100", 7M, 0M, 0M);
            Assert.Equal(new decimal[] { 1000M, 100M, 540M, 37.80M, 577.80M, 360M, 937.80M }, new decimal[] { added.total_value, added.total_discount, added.total_before_vat, added.total_vat_value, added.total_after_vat, added.total_except_vat, added.total_amount });
            // VAT included: 107 holds a base of 100 and VAT of 7, and the total stays 107.
            global::LordeRio.icTransProcessResult included = new global::LordeRio._icTransProcess(2, 0, 0, _g.g._vatTypeEnum.รวมใน, false)._vatCalc(107M, 0M, "", 7M, 0M, 0M);
            Assert.Equal(new decimal[] { 100M, 7M, 107M, 107M }, new decimal[] { included.total_before_vat, included.total_vat_value, included.total_after_vat, included.total_amount });
            // Exempt: a 10 % discount on 1000 gives 900, and no VAT is charged.
            global::LordeRio.icTransProcessResult exempt = new global::LordeRio._icTransProcess(2, 1, 1, _g.g._vatTypeEnum.ยกเว้นภาษี, false)._vatCalc(1000M, 0M, "10%", 7M, 0M, 0M);
            Assert.Equal(new decimal[] { 100M, 0M, 900M }, new decimal[] { exempt.total_discount, exempt.total_vat_value, exempt.total_amount });
        }

        [Fact]
        public void ServiceChargeKeepsTheVatOfAnExclusiveDocument()
        {
            // VAT sum 100 plus service charge 50, less a discount of 120 before VAT: base 30, VAT 2.10.
            global::LordeRio.icTransProcessResult result = new global::LordeRio._icTransProcess(2, 1, 0, _g.g._vatTypeEnum.แยกนอก, false)._vatCalc(100M, 0M, "120", 7M, 0M, 50M);
            // The service charge is taxed with the lines in a VAT-added document, so the base of
            // 30 and VAT of 2.10 come from 150 less 120.
            Assert.Equal(new decimal[] { 30M, 2.10M }, new decimal[] { result.total_before_vat, result.total_vat_value });
        }

        [Fact]
        public void FollowUpProcessRecountsStockAndCost()
        {
            using (_session("t_inv_process"))
            {
                // unit_cost holds the unit code, which the lot test expects to see again as
                // unit_code on its adjustment lines.
                _exec("insert into ic_inventory (code, name_1, unit_cost) values ('X', 'Sugar', 'KG')");
                // A purchase of 10 worth 500 coming in (calc_flag 1) and a sale of 4 going out
                // (calc_flag -1), both still unprocessed.
                _exec("insert into ic_trans_detail (doc_no, doc_date, doc_date_calc, trans_flag, item_code, qty, stand_value, divide_value, calc_flag, sum_amount_exclude_vat, last_status) values "
                    + "('P1', '2024-05-01', '2024-05-01', 12, 'X', 10, 1, 1, 1, 500, 0), ('S1', '2024-05-02', '2024-05-02', 44, 'X', 4, 1, 1, -1, 0, 0)");
                ArrayList items = new ArrayList() { "X" };
                new global::LordeRio._processThread(_g.g._transControlTypeEnum.ซื้อ_ซื้อสินค้า, items, "'P1'")._run();
                DataTable item = _rows("select balance_qty, average_cost from ic_inventory where code = 'X'");
                // _run recounts the balance as 10 in less 4 out, while the average cost is still
                // 0.
                Assert.Equal(6M, item.Rows[0]["balance_qty"]);
                Assert.Equal(0M, item.Rows[0]["average_cost"]);

                _g.g._companyProfile._disable_auto_stock_process = true;
                // With the automatic stock process turned off in the company profile,
                // _runProcessNow leaves the cost at 0.
                new global::LordeRio._processThread(_g.g._transControlTypeEnum.ซื้อ_ซื้อสินค้า, items, "'P1'")._runProcessNow();
                Assert.Equal(0M, _rows("select average_cost from ic_inventory where code = 'X'").Rows[0][0]);
                _g.g._companyProfile._disable_auto_stock_process = false;
                new global::LordeRio._processThread(_g.g._transControlTypeEnum.ซื้อ_ซื้อสินค้า, items, "'P1'")._runProcessNow();
                // Turned back on, the cost is 500 / 10 = 50, and the sale's cost is 4 x 50 = 200.
                Assert.Equal(50M, _rows("select average_cost from ic_inventory where code = 'X'").Rows[0][0]);
                Assert.Equal(200M, _rows("select sum_of_cost from ic_trans_detail where doc_no = 'S1'").Rows[0][0]);
            }
        }

        /// <summary>
        /// Runs once in the account edition and once without it, because the two editions write the
        /// shortfall differently.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LotAutoAdjustWritesTheAdjustmentsOfACount(bool accountEdition)
        {
            using (_session(accountEdition ? "t_inv_lot_acc" : "t_inv_lot"))
            {
                _myGlobal._isVersionAccount = accountEdition;
                _myGlobal._workingDate = new DateTime(2024, 5, 31);
                _exec("insert into ic_inventory (code, name_1, unit_cost) values ('A', 'Sugar', 'KG')");
                // Book: lot L1 7 and lot L2 3; the count on 1 May finds 10 of L1 and no L2.
                _exec("insert into ic_trans_detail (doc_no, doc_date, doc_date_calc, trans_flag, item_code, wh_code, shelf_code, lot_number_1, qty, stand_value, divide_value, calc_flag, last_status) values "
                    + "('P1', '2024-04-01', '2024-04-01', 12, 'A', 'WH01', 'SH01', 'L1', 7, 1, 1, 1, 0), ('P1', '2024-04-01', '2024-04-01', 12, 'A', 'WH01', 'SH01', 'L2', 3, 1, 1, 1, 0), "
                    + "('P2', '2024-04-02', '2024-04-02', 12, 'B', 'WH01', 'SH01', '', 5, 1, 1, 1, 0), "
                    + "('SC001', '2024-05-01', '2024-05-01', 76, 'A', 'WH01', 'SH01', 'L1', 10, 1, 1, 0, 0)");
                // The header of the stock count, with the same trans_flag 76 as its line, so the
                // screen can list it as a count document.
                _exec("insert into ic_trans (doc_no, doc_date, doc_time, trans_flag, last_status) values ('SC001', '2024-05-01', '10:00', 76, 0)");
                using (Form form = new Form())
                using (MessageBoxCloser messages = new MessageBoxCloser())
                {
                    global::LordeRio._stockAutoAdjustLotControl screen = new global::LordeRio._stockAutoAdjustLotControl();
                    global::LordeRio.StockLotAdjustConditionControl condition = new global::LordeRio.StockLotAdjustConditionControl();
                    screen._conditionScreen = condition;
                    screen._balanceGrid = new global::LordeRio.StockLotBalanceAdjustGrid();
                    screen.Dock = DockStyle.Fill;
                    form.Size = new System.Drawing.Size(1000, 700);
                    form.Controls.Add(screen);
                    form.Show();
                    // The format code fills its format; the date picks the count documents.
                    condition._setDataStr(_g.d.ic_resource._doc_format_code, "IA");
                    // The format code fills in its number format; with a working date of 31 May
                    // 2024 it gives the number IA2405-0001 checked below.
                    Assert.Equal("@YYMM-####", condition._getDataStr(_g.d.ic_resource._doc_format));
                    condition._setDataStr(_g.d.ic_resource._doc_format_code_adjust_down, "IS");
                    screen._loadButton.PerformClick();
                    // The load finds the single count SC001 and three balance rows on the counted
                    // shelf.
                    Assert.Equal(1, screen._docGrid._rowData.Count);
                    Assert.Equal(3, screen._balanceGrid._rowData.Count);
                    screen._docGrid._cellUpdate(0, "check", 1, true);
                    // Ticking the count makes _docNoPack give its number quoted, ready to use in
                    // an SQL list.
                    Assert.Equal("'SC001'", screen._docNoPack());
                    // B has stock on the counted shelf but the count left it out.
                    string notCounted = null;
                    // The list of items not counted is closed from a timer, which ticks inside
                    // that window's own message loop; the click does not return until the list is
                    // closed.
                    Timer timer = new Timer() { Interval = 50 };
                    timer.Tick += delegate
                    {
                        foreach (Form open in Application.OpenForms)
                        {
                            SMLERPControl._stockAutoAdjustProductNotFoundForm list = open as SMLERPControl._stockAutoAdjustProductNotFoundForm;
                            if (list != null && list.Visible && notCounted == null)
                            {
                                // Records the row count, the first code and its balance as
                                // "count:code:qty", then closes the list.
                                notCounted = list._resultGrid._rowData.Count + ":" + list._resultGrid._cellGet(0, _g.d.ic_resource._ic_code) + ":" + ((decimal)list._resultGrid._cellGet(0, _g.d.ic_resource._balance_qty)).ToString("0.##");
                                list.Close();
                                break;
                            }
                        }
                    };
                    timer.Start();
                    screen._productNotFoundButton.PerformClick();
                    timer.Stop();
                    Assert.Equal("1:B:5", notCounted);
                    // The success message of the process is among the texts that the message-box
                    // closer collected.
                    screen._processButton.PerformClick();
                    Assert.Contains("ประมวลผลสำเร็จ", messages.Texts);

                    DataTable up = _rows("select item_code, unit_code, lot_number_1, qty, calc_flag, trans_flag from ic_trans_detail where doc_no = 'IA2405-0001' order by lot_number_1");
                    DataTable down = _rows("select item_code, unit_code, lot_number_1, qty, calc_flag, trans_flag from ic_trans_detail where doc_no = '-IA2405-0001'");
                    // The upward adjustment document is always written with trans_flag 66.
                    Assert.Equal(1, _rows("select * from ic_trans where doc_no = 'IA2405-0001' and trans_flag = 66").Rows.Count);
                    if (accountEdition)
                    {
                        // The shortfall goes on a downward document of its own.
                        Assert.Equal(1, up.Rows.Count);
                        Assert.Equal(1, down.Rows.Count);
                        Assert.Equal(1, _rows("select * from ic_trans where doc_no = '-IA2405-0001' and trans_flag = 68").Rows.Count);
                        // In the account edition, lot L2's missing 3 goes out on its own document,
                        // whose number has a leading minus sign and whose trans_flag is 68.
                        Assert.Equal(new object[] { "A", "KG", "L2", 3M, -1, 68 }, down.Rows[0].ItemArray);
                    }
                    else
                    {
                        Assert.Equal(2, up.Rows.Count);
                        Assert.Equal(0, down.Rows.Count);
                        // Without the account edition, the L2 shortfall is a second line of the
                        // same document, going out with calc_flag -1.
                        Assert.Equal(new object[] { "A", "KG", "L2", 3M, -1, 66 }, up.Rows[1].ItemArray);
                    }
                    // Lot L1 rises by 10 counted less 7 on the books = 3, going in with calc_flag
                    // 1.
                    Assert.Equal(new object[] { "A", "KG", "L1", 3M, 1, 66 }, up.Rows[0].ItemArray);
                    // Each adjustment document gets a row in ap_ar_trans_detail that points back
                    // to the count, so there are two rows in the account edition and one without
                    // it.
                    Assert.Equal(accountEdition ? 2 : 1, _rows("select * from ap_ar_trans_detail where billing_no = 'SC001'").Rows.Count);
                    // used_status 1 marks the count as already used, and a single log row records
                    // the process.
                    Assert.Equal(1, Convert.ToInt32(_rows("select used_status from ic_trans where doc_no = 'SC001'").Rows[0][0]));
                    Assert.Equal(1, _rows("select * from logs").Rows.Count);
                    // The stock now holds what was counted.
                    Assert.Equal(10M, _rows("select balance_qty from ic_inventory where code = 'A'").Rows[0][0]);
                }
            }
        }
    }
}
