/*
 * Drives the three screens that raise sale invoices: from a supplier's bill with prices marked up,
 * from stock-count shortages, and from a connected shop's POS sales. Each screen is hosted in a
 * shown form, its panels are filled, and its buttons are pressed through reflection. The test then
 * reads back the ic_trans, ic_trans_detail and gl_journal_vat_sale rows. Answering runs each press
 * while a timer answers message boxes with Yes and collects their texts. SaveInvoice is also
 * called directly, and a renamed VAT table shows that a failed write leaves no invoice behind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using MyLib;
using NorreRel.MasterData;
using NorreRel.Transaction;
using PelraTec;
using Xunit;

namespace Tests.PelraTec
{
    /// <summary>
    /// Part 018: sale tax invoices raised from a supplier's bill, from the shortages of a stock
    /// count and from a connected shop's POS sales, in shown windows as the start opens them, and
    /// the invoice save that the three share.
    /// </summary>
    public class SaleInvoiceTests
    {
        /// <summary>
        /// Database name shared by every test; the constructor creates it before each one.
        /// </summary>
        const string Db = "t_pt_sale";
        /// <summary>
        /// Second database, created and dropped only by the POS test and reached through the
        /// connected-customer row.
        /// </summary>
        const string ShopDb = "t_pt_shop";

        /// <summary>
        /// xUnit builds a new instance for every test, so this setup runs before each one. It
        /// creates Db and sets the user and branch that saved rows carry (creator_code CLERK is
        /// asserted later). It loads the company profile and adds customer C01, which has branch
        /// detail 00003, and C02, which has no detail row.
        /// </summary>
        public SaleInvoiceTests()
        {
            TestDb.Create(Db);
            _myGlobal._userCode = "CLERK";
            _myGlobal._branchCode = "00000";
            _g.g._companyProfileLoad(false);
            Exec(Db, "insert into ar_customer (code, name_1) values ('C01', 'Customer One'), ('C02', 'No Detail')");
            Exec(Db, "insert into ar_customer_detail (ar_code, branch_type, branch_code) values ('C01', 1, '00003')");
        }

        static void Exec(string db, string sql)
        {
            // _queryInsertOrUpdate gives an empty string on success, so any error text it returns
            // fails the test and shows in the failure message.
            Assert.Equal("", new _myFrameWork()._queryInsertOrUpdate(db, sql));
        }

        static DataTable Rows(string sql)
        {
            // Always reads Db, and only its first result table.
            return new _myFrameWork()._query(Db, sql).Tables[0];
        }

        static T Field<T>(object owner, string name)
        {
            // Reads a field by name whether it is public or not; with a wrong name GetField
            // returns null and the call throws NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Runs action (a click) and, while it waits in a dialog, answers every message box with
        /// Yes and hands any other modal window to dialog. The texts of the message boxes, in order.
        /// </summary>
        static List<string> Answering(Action action, Action<Form> dialog = null)
        {
            List<string> messages = new List<string>();
            HashSet<Form> done = new HashSet<Form>();
            // A WinForms timer ticks on the UI thread, so it keeps firing inside the modal loop
            // that the clicked code's dialog runs; that is what lets it answer from inside action.
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += delegate
            {
                // OpenForms is copied first because answering a form can close it, and the
                // collection must not change while it is being enumerated.
                List<Form> open = new List<Form>();
                foreach (Form form in Application.OpenForms)
                {
                    open.Add(form);
                }
                foreach (Form form in open)
                {
                    // A form stays open until its modal loop notices DialogResult, so later ticks
                    // would see it again; done limits each form to one answer.
                    if (!form.Visible || !form.Modal || done.Contains(form))
                    {
                        continue;
                    }
                    done.Add(form);
                    // A message box is recognised by its non-public msgbox_text field; any modal
                    // form without that field is treated as some other dialog.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text != null)
                    {
                        messages.Add((string)text.GetValue(form));
                        // Setting DialogResult on a modal form closes it, so the clicked code
                        // carries on as if Yes had been pressed.
                        form.DialogResult = DialogResult.Yes;
                    }
                    else if (dialog != null)
                    {
                        // The callback runs inside the tick and must close the window itself, as
                        // the pick-list callback does with OK; without a callback, the window is
                        // marked done and left open.
                        dialog(form);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopped in finally so that a failing click does not leave the timer answering
                // windows during later tests.
                timer.Stop();
                timer.Dispose();
            }
            return messages;
        }

        static void Click(Control owner, string buttonField)
        {
            // Finds the button through the owner's field of that name and presses it with
            // PerformClick.
            Field<Button>(owner, buttonField).PerformClick();
        }

        /// <summary>The button of the search window's bottom panel.</summary>
        static Button OkButton(Control root)
        {
            foreach (Control child in root.Controls)
            {
                // Searches depth-first: a child Button whose text is the resource text for ตกลง is
                // returned; otherwise that child's own children are searched. Gives null when
                // nothing matches.
                Button button = (child as Button != null && child.Text == _myGlobal._resource("ตกลง")) ? (Button)child : OkButton(child);
                if (button != null)
                {
                    return button;
                }
            }
            return null;
        }

        static Form Show(Control screen)
        {
            Form form = new Form();
            form.Size = new System.Drawing.Size(1000, 800);
            // The screen fills a shown 1000 by 800 window, so it is laid out and its controls have
            // handles before the test fills them.
            screen.Dock = DockStyle.Fill;
            form.Controls.Add(screen);
            form.Show();
            return form;
        }

        [Fact]
        public void PurchaseBillOf25LinesGivesInvoicesOf20And5WithRaisedPrices()
        {
            // The source bill is stored under the flag the program gives this control type, not a
            // fixed number.
            int sourceFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขาย_ใบส่งสินค้า_เงินสด);
            Exec(Db, "insert into ap_supplier (code, name_1) values ('V01', 'Supplier')");
            Exec(Db, "insert into ic_trans (doc_no, doc_date, trans_flag, cust_code, total_amount) values ('DO001', '2024-05-02', " + sourceFlag + ", 'V01', 5000)");
            // Adds 25 lines, each qty 2 at price 100 with discount 5; the number of lines decides
            // how the invoices are split.
            for (int line = 0; line < 25; line++)
            {
                Exec(Db, "insert into ic_trans_detail (doc_no, doc_date, trans_flag, line_number, item_code, unit_code, wh_code, shelf_code, qty, price, sum_amount, stand_value, divide_value, discount) values ('DO001', '2024-05-02', "
                    + sourceFlag + ", " + line + ", 'A" + line.ToString("000") + "', 'PCS', 'W1', 'S1', 2, 100, 200, 1, 1, '5')");
            }

            _salesItemsFromPurchaseBill screen = new _salesItemsFromPurchaseBill();
            using (Form form = Show(screen))
            {
                SaleFromPurchaseConditionScreen condition = Field<SaleFromPurchaseConditionScreen>(screen, "saleFromPurchaseConditionScreen");
                SaleFromPurchaseSaveScreen save = Field<SaleFromPurchaseSaveScreen>(screen, "saleFromPurchaseSaveScreen");
                GridSaleProduct grid = Field<GridSaleProduct>(screen, "gridSaleProduct1");
                // Setting the supplier and bill number loads the 25 lines into the grid with price
                // 100 raised to 103, so each line is 2 x 103 = 206; the bill's date is also copied
                // into the condition panel.
                condition._setDataStr(_g.d.ic_trans._ap_code, "V01");
                condition._setDataStr(_g.d.ic_trans._doc_no, "DO001");
                Assert.Equal(25, grid._rowData.Count);
                Assert.Equal(103M, grid._cellGet(0, _g.d.ic_resource._price));
                Assert.Equal(206M, grid._cellGet(0, _g.d.ic_resource._sum_amount));
                Assert.Equal(new DateTime(2024, 5, 2), condition._getDataDate(_g.d.ic_trans._doc_date));

                // The save panel gets the first number, the format and the customer; the next
                // invoice continues from that number, giving SI2405-0001 and then SI2405-0002.
                save._setDataDate(_g.d.ic_trans._doc_date, new DateTime(2024, 5, 10));
                save._setDataStr(_g.d.ic_trans._doc_no, "SI2405-0001");
                save._setDataStr(_g.d.ic_trans._doc_format_code, "SI");
                save._setDataStr(_g.d.ic_trans._doc_no_guid, "@YYMM-####");
                save._setDataStr(_g.d.ic_trans._ar_code, "C01");
                List<string> messages = Answering(() => Click(screen, "_importButton"));

                // The import asks for confirmation once, reports Success once, and then empties
                // the grid.
                Assert.Equal(new string[] { "ต้องการนำเข้าข้อมูลที่ได้เลือกไว้หรือไม่", "Success" }, messages.ToArray());
                Assert.Equal(0, grid._rowData.Count);
            }

            // Rows with trans_flag 44 are the saved invoices, the flag SaveInvoice writes as its
            // own test asserts; the lines column counts each invoice's detail rows.
            DataTable invoices = Rows("select doc_no, tax_doc_no, cust_code, doc_ref, doc_ref_date, branch_code, total_before_vat, total_vat_value, total_amount, (select count(*) from ic_trans_detail d where d.doc_no = ic_trans.doc_no) as lines from ic_trans where trans_flag = 44 order by doc_no");
            Assert.Equal(2, invoices.Rows.Count);
            Assert.Equal("SI2405-0001", invoices.Rows[0]["doc_no"]);
            Assert.Equal("SI2405-0002", invoices.Rows[1]["doc_no"]);
            // The 25 lines split into 20 and 5: the first invoice is 20 x 206 = 4120 with 7% VAT
            // of 288.40, and the second is 5 x 206 = 1030.
            Assert.Equal(20L, invoices.Rows[0]["lines"]);
            Assert.Equal(5L, invoices.Rows[1]["lines"]);
            // Each invoice refers back to the bill DO001 and the bill's date, and is made out to
            // customer C01 from the save panel.
            Assert.Equal("DO001", invoices.Rows[1]["doc_ref"]);
            Assert.Equal(new DateTime(2024, 5, 2), invoices.Rows[1]["doc_ref_date"]);
            Assert.Equal("C01", invoices.Rows[1]["cust_code"]);
            Assert.Equal(4120M, invoices.Rows[0]["total_before_vat"]);
            Assert.Equal(288.40M, invoices.Rows[0]["total_vat_value"]);
            Assert.Equal(1030M, invoices.Rows[1]["total_before_vat"]);
            // The markup drops the source discount: the line amount is qty x raised price.
            DataTable lines = Rows("select distinct price, sum_amount, wh_code, shelf_code, calc_flag from ic_trans_detail where trans_flag = 44");
            Assert.Equal(1, lines.Rows.Count);
            Assert.Equal(103M, lines.Rows[0]["price"]);
            Assert.Equal(206M, lines.Rows[0]["sum_amount"]);
            Assert.Equal("W1", lines.Rows[0]["wh_code"]);
            // The VAT rows take the customer name from ar_customer and branch 00003 from its
            // ar_customer_detail row; 1030 x 7% = 72.10.
            DataTable vat = Rows("select vat_number, base_caltax_amount, amount, ar_name, branch_code from gl_journal_vat_sale order by vat_number");
            Assert.Equal(2, vat.Rows.Count);
            Assert.Equal("SI2405-0002", vat.Rows[1]["vat_number"]);
            Assert.Equal(1030M, vat.Rows[1]["base_caltax_amount"]);
            Assert.Equal(72.10M, vat.Rows[1]["amount"]);
            Assert.Equal("Customer One", vat.Rows[1]["ar_name"]);
            Assert.Equal("00003", vat.Rows[1]["branch_code"]);
        }

        [Fact]
        public void StockCountWithTwoShortagesGivesOneInvoice()
        {
            int countFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.คลัง_ปรับปรุง_ขาด_เกิน);
            Exec(Db, "insert into ic_inventory (code, name_1, unit_cost, item_type) values ('A001', 'Item A', 'PCS', 0), ('B001', 'Item B', 'PCS', 0)");
            Exec(Db, "insert into ic_inventory_price_formula (ic_code, unit_code, price_0, price_1) values ('A001', 'PCS', '60', '50'), ('B001', 'PCS', '40', '30')");
            // PU001 puts 10 of A001 and 5 of B001 on W1/S1 the day before the count, and SC001
            // counts 8 and 4, so the shortages are 2 and 1.
            Exec(Db, "insert into ic_trans_detail (doc_no, trans_flag, doc_date, doc_time, doc_date_calc, doc_time_calc, item_code, unit_code, wh_code, shelf_code, qty, stand_value, divide_value, calc_flag, last_status) values "
                + "('PU001', 12, '2024-03-09', '09:00', '2024-03-09', '09:00', 'A001', 'PCS', 'W1', 'S1', 10, 1, 1, 1, 0), "
                + "('PU001', 12, '2024-03-09', '09:00', '2024-03-09', '09:00', 'B001', 'PCS', 'W1', 'S1', 5, 1, 1, 1, 0), "
                + "('SC001', " + countFlag + ", '2024-03-10', '10:30', '2024-03-10', '10:30', 'A001', 'PCS', 'W1', 'S1', 8, 1, 1, 0, 0), "
                + "('SC001', " + countFlag + ", '2024-03-10', '10:30', '2024-03-10', '10:30', 'B001', 'PCS', 'W1', 'S1', 4, 1, 1, 0, 0)");
            // SC000 lies outside the date range set below and PU001 has a different flag, so the
            // pick list should hold only SC001.
            Exec(Db, "insert into ic_trans (doc_no, trans_flag, doc_date, doc_time, last_status) values ('SC001', " + countFlag + ", '2024-03-10', '10:30', 0), ('SC000', " + countFlag + ", '2024-02-01', '10:30', 0), ('PU001', 12, '2024-03-09', '09:00', 0)");

            _saleImportFromStockCountDiff screen = new _saleImportFromStockCountDiff();
            using (Form form = Show(screen))
            {
                StockCountSelecteScreen condition = Field<StockCountSelecteScreen>(screen, "stockCountSelecteScreen1");
                SaleFromStockCountSaveScreen save = Field<SaleFromStockCountSaveScreen>(screen, "saleFromStockCountSaveScreen1");
                GridSaleProduct grid = Field<GridSaleProduct>(screen, "gridProductStockDiff1");
                condition._setDataDate(_g.d.ic_resource._date_begin, new DateTime(2024, 3, 1));
                condition._setDataDate(_g.d.ic_resource._date_end, new DateTime(2024, 3, 31));

                // The pick list holds the counts of the date range only; the ticked one comes back.
                List<string> listed = new List<string>();
                // The button inside the doc-number box is clicked through the protected OnClick,
                // and the callback answers the search window it opens.
                _myTextBox docNoBox = (_myTextBox)condition._getControl(_g.d.ic_resource._doc_no);
                Answering(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tests.IXDATRO.CashBankBalanceTests._find<Button>(docNoBox), new object[] { EventArgs.Empty }), dialog =>
                {
                    _searchStockCountForm search = (_searchStockCountForm)dialog;
                    for (int row = 0; row < search._dataList._gridData._rowData.Count; row++)
                    {
                        listed.Add(search._dataList._gridData._cellGet(row, "ic_trans.doc_no").ToString());
                    }
                    // Row 0 is ticked before OK is pressed, so its number is written back to the
                    // box.
                    search._dataList._gridData._cellUpdate(0, 0, 1, true);
                    OkButton(search).PerformClick();
                });
                Assert.Equal(new string[] { "SC001" }, listed.ToArray());
                Assert.Equal("SC001", condition._getDataStr(_g.d.ic_resource._doc_no));

                // Processing fills one grid row per short item: A001 with qty 2 at price_1 of 50
                // (not price_0 of 60), for 100.
                Click(screen, "_processDiffStockCountButton");
                Assert.Equal(2, grid._rowData.Count);
                Assert.Equal(2M, grid._cellGet(0, _g.d.ic_resource._qty));
                Assert.Equal(50M, grid._cellGet(0, _g.d.ic_resource._price));
                Assert.Equal(100M, grid._cellGet(0, _g.d.ic_resource._sum_amount));

                save._setDataDate(_g.d.ic_trans._doc_date, new DateTime(2024, 3, 11));
                save._setDataStr(_g.d.ic_trans._ar_code, "C01");
                // Here the group field takes SI and the format field takes the number pattern.
                save._setDataStr(_g.d.ic_trans._doc_group, "SI");
                save._setDataStr(_g.d.ic_trans._doc_format_code, "@YYMM-####");
                // Two lines a bill: the two shortages fill one bill exactly.
                save._setDataNumber("จำนวนต่อ 1 บิลขาย", 2);
                List<string> messages = Answering(() => Click(screen, "_saveSaleButton"));
                // Only the last message, the outcome, is checked.
                Assert.Equal("Success", messages[messages.Count - 1]);
            }

            DataTable invoices = Rows("select doc_no, doc_ref, cust_code from ic_trans where trans_flag = 44");
            Assert.Equal(1, invoices.Rows.Count);
            Assert.Equal("SC001", invoices.Rows[0]["doc_ref"]);
            DataTable lines = Rows("select item_code, qty, price, sum_amount, wh_code, shelf_code from ic_trans_detail where trans_flag = 44 order by item_code");
            Assert.Equal(2, lines.Rows.Count);
            // A001 is 2 x 50 and B001 is 1 x 30 = 30, both on shelf S1 as on the counted lines.
            Assert.Equal(2M, lines.Rows[0]["qty"]);
            Assert.Equal(50M, lines.Rows[0]["price"]);
            Assert.Equal("S1", lines.Rows[0]["shelf_code"]);
            Assert.Equal(1M, lines.Rows[1]["qty"]);
            Assert.Equal(30M, lines.Rows[1]["sum_amount"]);
        }

        [Fact]
        public void ConnectedShopPosSalesAreSummedIntoAnInvoice()
        {
            TestDb.Create(ShopDb);
            Exec(ShopDb, "insert into ic_inventory (code, name_1, unit_cost) values ('A001', 'Item A', 'PCS')");
            // Only POS1 and POS2 lie inside the range set below with last_status 0: POS3 has
            // status 1 and POS4 is dated after the range. POS1's 2 BOX at stand_value 12 count as
            // 24 PCS, plus 3 PCS from POS2, giving the 27 asserted later.
            Exec(ShopDb, "insert into ic_trans_detail (doc_no, trans_flag, doc_date, item_code, unit_code, qty, stand_value, divide_value, last_status) values "
                + "('POS1', 44, '2024-05-01', 'A001', 'BOX', 2, 12, 1, 0), ('POS2', 44, '2024-05-01', 'A001', 'PCS', 3, 1, 1, 0), "
                + "('POS3', 44, '2024-05-01', 'A001', 'PCS', 4, 1, 1, 1), ('POS4', 44, '2024-05-03', 'A001', 'PCS', 5, 1, 1, 0)");
            _myGlobal._databaseName = Db;
            // Connects C01 to the shop database by name; the screen takes ar_database_name from
            // this row, as checked after the pick.
            Exec(Db, "insert into ar_customer_connected (ar_code, ar_webservice_name, ar_provider_code, ar_database_name) values ('C01', 'shop.example', 'shop', '" + ShopDb + "')");
            Exec(Db, "insert into ic_inventory (code, name_1, unit_cost) values ('A001', 'Item A', 'PCS')");
            // A price_1 of 10 per PCS prices the summed 27 at 270.
            Exec(Db, "insert into ic_inventory_price_formula (ic_code, unit_code, price_0, price_1) values ('A001', 'PCS', '12', '10')");

            _saleImportFromPOSSaleReport screen = new _saleImportFromPOSSaleReport();
            using (Form form = Show(screen))
            {
                SalePosReportConditionScreen condition = Field<SalePosReportConditionScreen>(screen, "salePosReportConditionScreen1");
                // The POS screen reuses the stock-count save panel type.
                SaleFromStockCountSaveScreen save = Field<SaleFromStockCountSaveScreen>(screen, "saleFromStockCountSaveScreen1");
                GridSaleProduct grid = Field<GridSaleProduct>(screen, "gridSaleProduct1");
                condition._setDataDate(_g.d.ic_resource._date_begin, new DateTime(2024, 5, 1));
                condition._setDataDate(_g.d.ic_resource._date_end, new DateTime(2024, 5, 2));
                // The connected customer is picked in its search list, as the mouse does it: the
                // list closes itself in the click.
                _myTextBox arCodeBox = (_myTextBox)condition._getControl(_g.d.ic_resource._ar_code);
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tests.IXDATRO.CashBankBalanceTests._find<Button>(arCodeBox), new object[] { EventArgs.Empty });
                _searchDataFull search = null;
                foreach (Form open in Application.OpenForms)
                {
                    // Keeps the last visible search window found in OpenForms; if none is open,
                    // search stays null and the next line throws.
                    search = (open is _searchDataFull && open.Visible) ? (_searchDataFull)open : search;
                }
                DataGridView rows = Tests.IXDATRO.CashBankBalanceTests._find<DataGridView>(search._dataList._gridData);
                System.Drawing.Rectangle cell = rows.GetCellDisplayRectangle(0, 0, false);
                // A left click two pixels inside cell (0, 0) picks the first row, C01.
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rows, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + 2, 0) });
                // DoEvents lets the search window finish closing before Visible is checked.
                Application.DoEvents();
                Assert.False(search.Visible);
                Assert.Equal("C01", condition._getDataStr(_g.d.ic_resource._ar_code));
                Assert.Equal(ShopDb, condition.customerConnected.ar_database_name);

                // Processing sums the shop's sales into one grid row and copies the customer into
                // the save panel.
                Click(screen, "_processButton");
                Assert.Equal(1, grid._rowData.Count);
                Assert.Equal(27M, grid._cellGet(0, _g.d.ic_resource._qty));
                Assert.Equal(270M, grid._cellGet(0, _g.d.ic_resource._sum_amount));
                Assert.Equal("C01", save._getDataStr(_g.d.ic_trans._ar_code));

                save._setDataDate(_g.d.ic_trans._doc_date, new DateTime(2024, 5, 3));
                save._setDataStr(_g.d.ic_trans._doc_group, "SI");
                save._setDataStr(_g.d.ic_trans._doc_format_code, "@YYMM-####");
                save._setDataStr(_g.d.ic_trans._wh_from, "W1");
                save._setDataStr(_g.d.ic_trans._location_from, "S1");
                List<string> messages = Answering(() => Click(screen, "_saveSaleInvoiceButton"));
                Assert.Equal("Success", messages[messages.Count - 1]);
            }

            DataTable invoices = Rows("select doc_no, cust_code, remark from ic_trans where trans_flag = 44");
            Assert.Equal(1, invoices.Rows.Count);
            Assert.Equal("C01", invoices.Rows[0]["cust_code"]);
            Assert.StartsWith("ยอดขายจากวันที่ ", invoices.Rows[0]["remark"].ToString());
            DataTable lines = Rows("select item_code, unit_code, qty, price, wh_code, shelf_code from ic_trans_detail where trans_flag = 44");
            Assert.Equal(1, lines.Rows.Count);
            Assert.Equal(27M, lines.Rows[0]["qty"]);
            // The line is in PCS even though POS1 sold in BOX, and its warehouse and shelf come
            // from the save panel.
            Assert.Equal("PCS", lines.Rows[0]["unit_code"]);
            Assert.Equal("W1", lines.Rows[0]["wh_code"]);
            Assert.Equal("S1", lines.Rows[0]["shelf_code"]);
            // Runs only when every assertion passed; a failure skips it and leaves ShopDb in
            // place.
            TestDb.Drop(ShopDb);
        }

        static SaleInvoiceDoc Invoice(string custCode, decimal qty, decimal price)
        {
            // Every invoice built here has group SI, format @YYMM-#### and a 14:05 time in the
            // same month, so numbers come out as SI2405-#### and doc_time as 14:05.
            SaleInvoiceDoc invoice = new SaleInvoiceDoc("SI", "@YYMM-####", new DateTime(2024, 5, 2, 14, 5, 0), custCode);
            invoice._customer = new ARCustomer();
            // Rows[0] throws if the customer code has no row.
            invoice._customer.LoadFromDataRow(Rows("select * from ar_customer where code = '" + custCode + "'").Rows[0]);
            DataTable detail = Rows("select * from ar_customer_detail where ar_code = '" + custCode + "'");
            // The detail is optional; without it _customerDetail is left unset, as for C02.
            if (detail.Rows.Count > 0)
            {
                invoice._customerDetail = new ARCustomerDetail();
                invoice._customerDetail.LoadFromDataRow(detail.Rows[0]);
            }
            // A single line whose sum_amount is qty x price.
            invoice.addDetailItem(new InventoryTransactionDetail() { item_code = "A001", unit_code = "PCS", qty = qty, price = price, sum_amount = qty * price, stand_value = 1, divide_value = 1 });
            return invoice;
        }

        [Fact]
        public void SaveInvoiceNumbersAndTotalsTheInvoiceAndItsVatRecord()
        {
            // SaveInvoice returns an empty string on success.
            Assert.Equal("", Invoice("C01", 2, 100).SaveInvoice());
            // A customer without a detail row is saved as well (branch fields left empty).
            Assert.Equal("", Invoice("C02", 1, 50).SaveInvoice());

            DataTable invoices = Rows("select doc_no, tax_doc_no, doc_time, doc_format_code, total_before_vat, total_vat_value, total_amount, creator_code from ic_trans order by doc_no");
            Assert.Equal(2, invoices.Rows.Count);
            Assert.Equal("SI2405-0001", invoices.Rows[0]["doc_no"]);
            Assert.Equal("SI2405-0001", invoices.Rows[0]["tax_doc_no"]);
            Assert.Equal("SI2405-0002", invoices.Rows[1]["doc_no"]);
            Assert.Equal("14:05", invoices.Rows[0]["doc_time"]);
            // 2 x 100 = 200 before VAT, 7% of that is 14, and the total is 214; tax_doc_no repeats
            // doc_no.
            Assert.Equal(200M, invoices.Rows[0]["total_before_vat"]);
            Assert.Equal(14M, invoices.Rows[0]["total_vat_value"]);
            Assert.Equal(214M, invoices.Rows[0]["total_amount"]);
            Assert.Equal("CLERK", invoices.Rows[0]["creator_code"]);
            DataTable line = Rows("select line_number, calc_flag, trans_flag, cust_code, doc_date from ic_trans_detail where doc_no = 'SI2405-0001'");
            Assert.Equal(0, line.Rows[0]["line_number"]);
            // The saved line has line_number 0, calc_flag -1 and trans_flag 44, and carries the
            // customer code.
            Assert.Equal(-1, line.Rows[0]["calc_flag"]);
            Assert.Equal(44, line.Rows[0]["trans_flag"]);
            Assert.Equal("C01", line.Rows[0]["cust_code"]);
            DataTable vat = Rows("select vat_number, vat_effective_period, vat_effective_year, base_caltax_amount, amount, tax_rate, branch_type, branch_code, ar_name from gl_journal_vat_sale order by vat_number");
            Assert.Equal("SI2405-0001", vat.Rows[0]["vat_number"]);
            // The period is the month of the doc date, and the year is written 543 above the doc
            // date's year.
            Assert.Equal(5, vat.Rows[0]["vat_effective_period"]);
            Assert.Equal(2567, vat.Rows[0]["vat_effective_year"]);
            Assert.Equal(200M, vat.Rows[0]["base_caltax_amount"]);
            Assert.Equal(14M, vat.Rows[0]["amount"]);
            Assert.Equal(1, vat.Rows[0]["branch_type"]);
            Assert.Equal("No Detail", vat.Rows[1]["ar_name"]);
            // C02 has no detail row, so its branch code is stored as an empty string, not null.
            Assert.Equal("", vat.Rows[1]["branch_code"]);
        }

        [Fact]
        public void FailedSaveIsReportedNotSuccess()
        {
            Exec(Db, "insert into ic_inventory (code, name_1, unit_cost) values ('A001', 'Item A', 'PCS')");
            Exec(Db, "insert into ic_trans_detail (doc_no, trans_flag, doc_date, doc_time, doc_date_calc, doc_time_calc, item_code, unit_code, wh_code, shelf_code, qty, stand_value, divide_value, calc_flag, last_status) values "
                + "('PU001', 12, '2024-03-09', '09:00', '2024-03-09', '09:00', 'A001', 'PCS', 'W1', 'S1', 10, 1, 1, 1, 0), "
                + "('SC001', 76, '2024-03-10', '10:30', '2024-03-10', '10:30', 'A001', 'PCS', 'W1', 'S1', 8, 1, 1, 0, 0)");
            Exec(Db, "insert into ic_trans (doc_no, trans_flag, doc_date, doc_time, last_status) values ('SC001', 76, '2024-03-10', '10:30', 0)");
            // The VAT record cannot be written, so the whole invoice batch fails.
            Exec(Db, "alter table gl_journal_vat_sale rename to gl_journal_vat_sale_gone");

            _saleImportFromStockCountDiff screen = new _saleImportFromStockCountDiff();
            using (Form form = Show(screen))
            {
                StockCountSelecteScreen condition = Field<StockCountSelecteScreen>(screen, "stockCountSelecteScreen1");
                SaleFromStockCountSaveScreen save = Field<SaleFromStockCountSaveScreen>(screen, "saleFromStockCountSaveScreen1");
                // The count is chosen by number directly, with no date range or pick list.
                condition._setDataStr(_g.d.ic_resource._doc_no, "SC001");
                Click(screen, "_processDiffStockCountButton");
                save._setDataDate(_g.d.ic_trans._doc_date, new DateTime(2024, 3, 11));
                save._setDataStr(_g.d.ic_trans._ar_code, "C01");
                save._setDataStr(_g.d.ic_trans._doc_group, "SI");
                save._setDataStr(_g.d.ic_trans._doc_format_code, "@YYMM-####");
                List<string> messages = Answering(() => Click(screen, "_saveSaleButton"));

                // No Success is shown, and the last message names the missing table, taken from
                // the error of the failed VAT write.
                Assert.DoesNotContain("Success", messages);
                Assert.Contains("gl_journal_vat_sale", messages[messages.Count - 1]);
            }
            // No invoice row remains, so the failed VAT write takes the invoice header with it.
            Assert.Equal(0, Rows("select * from ic_trans where trans_flag = 44").Rows.Count);
        }
    }
}
