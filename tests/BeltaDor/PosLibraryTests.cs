/*
 * Tests the point of sale's product lookup, its sale line model and its two money hand-in screens,
 * each database test on a fresh database that it drops in finally. _products seeds items,
 * barcodes, dated barcode prices, a price-list row, a serial and a stock row. _scan then drives
 * _posSearchProduct._search with a fixed warehouse and shelf and the bill so far, inside
 * NoMessageBox so that any dialog fails the test. Results come back as the returned
 * _searchProductResult and also through events (sound, customer display, POS commands, stock
 * check), which the tests record in local lists or variables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using global::BeltaDor;
using global::MyLib;
using Xunit;

namespace Tests.Pos
{
    /// <summary>The point of sale's scan and product search, its line model and its money hand-in screens.</summary>
    public class PosLibraryTests
    {
        /// <summary>
        /// Sugar (A, barcode 8850000000001, 50 / member 47, a price of 45 for this week, 5% from 10),
        /// Salt (B, no barcode price, 32 in the price list), a phone with serials (S, SN1 in WH1/S1)
        /// and pork sold by weight (W, PLU 12345 at 50 a kilo); 5 Sugar in stock at WH1/S1.
        /// </summary>
        static void _products()
        {
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            // All the statements go in one call, joined by semicolons. The ic_trans_detail row
            // with qty 5 at WH1/S1 is the stock that the balance-check test reads back later.
            new _myFrameWork()._queryInsertOrUpdate(_myGlobal._databaseName,
                "insert into ic_inventory (code, name_1, unit_standard, ic_serial_no) values ('A', 'Sugar', 'PCS', ''), ('B', 'Salt', 'PCS', ''), ('S', 'Phone', 'PCS', '1'), ('W', 'Pork', 'KG', '');" +
                "insert into ic_inventory_barcode (barcode, ic_code, unit_code, price, price_2, price_member) values ('8850000000001', 'A', 'PCS', 50, 48, 47), ('8850000000003', 'S', 'PCS', 9000, 0, 0), ('12345', 'W', 'KG', 50, 0, 0);" +
                "insert into ic_inventory_barcode_price (barcode, line_number, discount_type, from_date, to_date, from_qty, price, discount_word) values " +
                "('8850000000001', 1, 4, date '" + today + "' - 1, date '" + today + "' + 6, 0, 45, ''), ('8850000000001', 2, 2, null, date '" + today + "' - 1, 0, 40, ''), ('8850000000001', 3, 5, null, null, 10, 0, '5%');" +
                "insert into ic_inventory_price (ic_code, unit_code, sale_price1) values ('B', 'PCS', 32);" +
                "insert into ic_trans_serial_number (doc_no, ic_code, serial_number, trans_flag, wh_code, shelf_code) values ('PO1', 'S', 'SN1', 12, 'WH1', 'S1');" +
                "insert into ic_trans_detail (doc_no, trans_flag, item_code, wh_code, shelf_code, qty, stand_value, divide_value, calc_flag, last_status) values ('PO1', 12, 'A', 'WH1', 'S1', 5, 1, 1, 1, 0)");
        }

        /// <summary>
        /// Every scan searches in WH1/S1 with "CASH" and the member code given. The lines list is
        /// the bill so far, which lets the search see lines already scanned.
        /// </summary>
        static _searchProductResult _scan(_posSearchProduct search, SMLPOSControl._posScreenConfig config, string command, string memberCode, bool balanceControl, List<_posClientItemClass> lines)
        {
            _searchProductResult result = null;
            // NoMessageBox takes an Action, so the result is passed out through the captured
            // local; a scan that shows a message box fails the assertion inside NoMessageBox
            // instead of blocking.
            PosPrinters.NoMessageBox(() => result = search._search(config, "WH1", "S1", "CASH", "", memberCode, false, 1, false, false, false, balanceControl, false, lines, command, "", false, "", "", 0, 0, 0, ""));
            return result;
        }

        [Fact]
        public void AScanFindsTheProductByBarcodeSerialOrCodeWithItsPrice()
        {
            // The name carries the process id, so parallel runs of the suite do not collide, and
            // the finally block drops the database even when an assertion fails.
            string database = TestDb.Create(PosPrinters.Database("t_pos_search"));
            try
            {
                _products();
                SMLPOSControl._posScreenConfig config = new SMLPOSControl._posScreenConfig();
                // The not-found sound is enabled with a file name that is only recorded through
                // playSoundEventargs, so the test can count how often a miss is reported.
                config._use_sound_on_not_found_barcode = 1;
                config._sound_on_not_found_barcode = "notfound.wav";
                _posSearchProduct search = new _posSearchProduct(new global::BeltaDor.service.POSProductService());
                List<string> sounds = new List<string>();
                List<string> display = new List<string>();
                search.playSoundEventargs += sound => sounds.Add(sound);
                search._writeCustomerDisplayEventArgs += (line1, line2, align1, align2, length) => display.Add(line1 + " " + line2);
                List<_posClientItemClass> lines = new List<_posClientItemClass>();

                // qty*barcode: the level price 50, the week's price 45 (the expired 40 is not taken).
                _searchProductResult result = _scan(search, config, "3*8850000000001", "", false, lines);
                Assert.True(result._nextProcess);
                _posClientItemClass line = result.productResult;
                // The asserted _price_type 4 is the same number as the discount_type of the price
                // line that applied.
                Assert.Equal(new object[] { "A", "Sugar", "PCS", 3M, 45M, 135M, 50M, 4, "" }, new object[] { line._itemCode, line._itemName, line._unitCode, line._qty, line._price, line._amount, line._priceDefault, line._price_type, line._discountWord });
                // The customer display receives one line per found product: the barcode followed
                // by quantity x price.
                Assert.Equal(new[] { "8850000000001 3x45.00" }, display);
                // Ten of them take the quantity discount.
                Assert.Equal("5%", _scan(search, config, "10*8850000000001", "", false, lines).productResult._discountWord);

                // A code that is no barcode is looked up as a serial, then as an item code (its
                // price from the price list); the not-found sound plays at the barcode miss.
                line = _scan(search, config, "b", "", false, lines).productResult;
                // Typed as lower-case "b", the code still resolves to item B, so the item-code
                // lookup ignores case. The price 32 comes from ic_inventory_price because B has no
                // barcode row.
                Assert.Equal(new object[] { "B", "Salt", 1M, 32M, 32M, 1 }, new object[] { search._lastItemCode, line._itemName, line._qty, line._price, line._amount, line._price_type });
                // One sound so far: the two Sugar scans hit a barcode, and only the "b" scan
                // missed one.
                Assert.Equal(new[] { "notfound.wav" }, sounds);
                // SN1 is not a barcode, so the serial lookup resolves it to item S, and the line
                // takes S's barcode and its price of 9000 from that barcode row.
                line = _scan(search, config, "SN1", "", false, lines).productResult;
                Assert.Equal(new object[] { "S", "8850000000003", "SN1", 9000M }, new object[] { line._itemCode, line._barCode, line._serialNumber, line._price });
                // A code that matches no barcode, serial or item code yields no product line
                // rather than an exception or a dialog.
                Assert.Null(_scan(search, config, "NOSUCH", "", false, lines).productResult);

                // A second scan of a line in the bill keeps that line's price.
                lines.Add(new _posClientItemClass { _barCode = "8850000000001", _itemCode = "A", _price = 44M, _qty = 1M });
                // With a line for the same barcode already in the bill at 44, a new scan takes 44
                // instead of the week's 45.
                Assert.Equal(44M, _scan(search, config, "8850000000001", "", false, lines).productResult._price);
            }
            finally
            {
                TestDb.Drop(database);
            }
        }

        [Fact]
        public void AScaleLabelBecomesQtyTimesCodeAndStockIsCheckedWhenAsked()
        {
            string database = TestDb.Create(PosPrinters.Database("t_pos_scale"));
            try
            {
                _products();
                SMLPOSControl._posScreenConfig config = new SMLPOSControl._posScreenConfig();
                // Positions are 1-based and inclusive. For "2012345012500": characters 1–2 are the
                // prefix "20", 3–7 the item code "12345" and 8–12 the price "01250", i.e. 12.50.
                // At 50 a kilo that is 12.50 / 50 = 0.25 kg.
                config._weight_scale_prefix = "20";
                config._weight_prefix_start = 1;
                config._weight_prefix_stop = 2;
                config._weight_ic_code_start = 3;
                config._weight_ic_code_stop = 7;
                config._weight_price_start = 8;
                config._weight_price_stop = 12;
                _posSearchProduct search = new _posSearchProduct(new global::BeltaDor.service.POSProductService());
                List<string> commands = new List<string>();
                search._sendPOSCommand += (source, serial, isPriceChange, refGuid, icCodeMain, qty, price, ratio, extra) => commands.Add(source);

                // 12.50 worth of pork at 50 a kilo.
                _searchProductResult result = _scan(search, config, "2012345012500", "", false, new List<_posClientItemClass>());
                // A scale label yields no product line here; the search answers with a POS command
                // instead.
                Assert.False(result._nextProcess);
                // The command re-enters the label as "0.25*12345" in the input textbox, so the
                // scan is repeated as an ordinary quantity-times-code entry.
                Assert.Equal(new[] { "append:textbox:input=0.25*12345@end:textbox:input" }, commands);

                // The host's stock check gets the stock per location and the quantity; a refusal
                // stops the scan.
                DataTable stock = null;
                decimal asked = 0;
                // The handler keeps the table and the quantity it is asked about, and allows the
                // sale only when the quantity is at most the first row's balance_qty.
                search._checkBalanceControlEventArgs += (mode, table, itemCode, barcode, qty, itemType) =>
                {
                    stock = table;
                    asked = qty;
                    return qty <= _myGlobal._decimalPhase(table.Rows[0]["balance_qty"].ToString());
                };
                // 5 against a stock of 5 passes, because the handler uses <=.
                Assert.True(_scan(search, config, "5*8850000000001", "", true, new List<_posClientItemClass>())._nextProcess);
                // The stock table has one row per location; the seeded data gives just WH1/S1 with
                // 5.
                Assert.Equal(new object[] { "WH1", "S1", 5M }, stock.Rows.Cast<DataRow>().Select(r => new object[] { r["wh_code"], r["shelf_code"], _myGlobal._decimalPhase(r["balance_qty"].ToString()) }).Single());
                result = _scan(search, config, "6*8850000000001", "", true, new List<_posClientItemClass>());
                Assert.Equal(6M, asked);
                // Asking for 6 against a stock of 5 is refused, so the scan stops and no line is
                // returned.
                Assert.False(result._nextProcess);
                Assert.Null(result.productResult);
            }
            finally
            {
                TestDb.Drop(database);
            }
        }

        [Fact]
        public void ALineSplitsItsVatAndKeepsItsQuantityThroughTheSaleProcess()
        {
            // The line is built in BOX units at 53.5, with the quantity 2 that the round trip
            // below reads back.
            _posClientItemClass line = new _posClientItemClass("A", "Sugar", "BOX", 12M, 1M, 53.5M, 2M, "");
            line._amount = 107M;
            line._vatRate = 7M;
            // The VAT is taken out of the amount: 107 × 7 / 107 = 7.00 VAT, which leaves 100.00
            // before VAT.
            Assert.Equal(7.00M, line._totalVatValue);
            Assert.Equal(100.00M, line._sumAmountExcludeVat);
            // With _taxType 1 the same line carries no VAT, and the whole 107 counts as the amount
            // excluding VAT.
            line._taxType = 1;
            Assert.Equal(0M, line._totalVatValue);
            Assert.Equal(107M, line._sumAmountExcludeVat);

            line.calcItemPromotionQtyBalance();
            // The expected 24 equals the constructor's 12 multiplied by the quantity 2.
            Assert.Equal(24M, line._promotion_qty_balance);

            // A round trip through GetProductItem and LoadFromProductItemProcess must keep the
            // item, unit, quantity, price, amount and tax type.
            _posClientItemClass back = _posClientItemClass.LoadFromProductItemProcess(line.GetProductItem());
            Assert.Equal(new object[] { "A", "BOX", 2M, 53.5M, 107M, 1 }, new object[] { back._itemCode, back._unitCode, back._qty, back._price, back._amount, back._taxType });
        }

        [Fact]
        public void TheMoneyHandInScreensLockWhatTheTerminalFillsAndSaveTheRest()
        {
            string database = TestDb.Create(PosPrinters.Database("t_pos_money"));
            try
            {
                // The terminal fills the locked fields (machine, date, time, document number,
                // cashier), so they must be disabled. The cashier types the open fields.
                string[] locked = { _g.d.POSCashierSettle._MACHINECODE, _g.d.POSCashierSettle._DocDate, _g.d.POSCashierSettle._doc_time, _g.d.POSCashierSettle._DocNo, _g.d.POSCashierSettle._CashierCode };
                string[] open = { _g.d.POSCashierSettle._cashier_password, _g.d.POSCashierSettle._CashAmount, _g.d.POSCashierSettle._manager_code, _g.d.POSCashierSettle._manager_password, _g.d.POSCashierSettle._remark };
                using (__moneyReceiveScreen screen = new __moneyReceiveScreen())
                using (_pos_save_money_receive_screen shortScreen = new _pos_save_money_receive_screen())
                {
                    Assert.All(locked, field => Assert.False(screen._getControl(field).Enabled, field));
                    Assert.All(open, field => Assert.True(screen._getControl(field).Enabled, field));
                    Assert.All(locked, field => Assert.False(shortScreen._getControl(field).Enabled, field));
                    // The short screen shares the locked fields but has no password fields at all,
                    // so _getControl returns null for them.
                    Assert.Null(shortScreen._getControl(_g.d.POSCashierSettle._cashier_password));
                    Assert.Null(shortScreen._getControl(_g.d.POSCashierSettle._manager_password));
                    Assert.NotNull(shortScreen._getControl(_g.d.POSCashierSettle._CashAmount));

                    screen._setDataStr(_g.d.POSCashierSettle._MACHINECODE, "M01");
                    screen._setDataDate(_g.d.POSCashierSettle._DocDate, new DateTime(2024, 5, 1));
                    screen._setDataStr(_g.d.POSCashierSettle._DocNo, "HI0001");
                    screen._setDataStr(_g.d.POSCashierSettle._CashierCode, "C01");
                    screen._setDataNumber(_g.d.POSCashierSettle._CashAmount, 1500.50M);
                    screen._setDataStr(_g.d.POSCashierSettle._remark, "shift 1");
                    // _createQueryForDatabase returns the column list at index 0 and the matching
                    // values at index 1, which the test joins into an insert; an empty string from
                    // _queryInsertOrUpdate means success.
                    System.Collections.ArrayList insert = screen._createQueryForDatabase();
                    Assert.Equal("", new _myFrameWork()._queryInsertOrUpdate(database, "insert into " + _g.d.POSCashierSettle._table + " (" + insert[0] + ") values (" + insert[1] + ")"));
                }
                // Only the columns the test set are read back, after the screens are disposed, to
                // show that the values were saved and the date kept its value.
                DataRow saved = new _myFrameWork()._query(database, "select machinecode, docdate, docno, cashiercode, cashamount, remark from poscashiersettle").Tables[0].Rows.Cast<DataRow>().Single();
                Assert.Equal(new object[] { "M01", new DateTime(2024, 5, 1), "HI0001", "C01", 1500.50M, "shift 1" }, saved.ItemArray);
            }
            finally
            {
                TestDb.Drop(database);
            }
        }
    }
}
