/*
 * Runs database-backed library jobs on a database created fresh for each test. The constructor
 * seeds items A001 and B001, and Dispose drops the database. Header and Line write ic_trans and
 * ic_trans_detail rows as plain SQL, and some tests write lines with no header at all. Each test
 * then runs one library process and reads the outcome back through Scalar or the returned objects.
 * xUnit runs the tests of one class one after another, so the shared name is never created twice
 * at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using NorreRel;
using Xunit;

namespace Tests.Part021
{
    /// <summary>
    /// The library jobs of part 021 that read and write the database: the stock process after a
    /// save, the stock-count difference, open quantities of referenced documents, the credit card
    /// lookups.
    /// </summary>
    public class StockAndDocumentTests : IDisposable
    {
        /// <summary>
        /// The name is the same for every test in this class; only the process id keeps it apart
        /// from other runs.
        /// </summary>
        static readonly string Db = "t_nr_stock_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString();

        public StockAndDocumentTests()
        {
            TestDb.Create(Db);
            // Both items use the unit PCS that Line writes on every row.
            Exec("insert into ic_inventory (code, name_1, unit_standard, item_type) values ('A001', 'Item1', 'PCS', 0), ('B001', 'Item2', 'PCS', 0)");
        }

        public void Dispose()
        {
            TestDb.Drop(Db);
        }

        static void Exec(string sql)
        {
            // Any non-empty result is error text, and the assert fails the test with it.
            Assert.Equal("", new global::MyLib._myFrameWork()._queryInsertOrUpdate(Db, sql));
        }

        static string Scalar(string sql)
        {
            DataTable table = new global::MyLib._myFrameWork()._query(Db, sql).Tables[0];
            // The result is null when there are no rows, otherwise the first cell as text. Callers
            // parse it as a decimal or compare it with "1" and "0".
            return (table.Rows.Count == 0) ? null : table.Rows[0][0].ToString();
        }

        static void Line(string docNo, int transFlag, string date, string time, string item, string wh, string shelf, decimal qty, int calcFlag, string refDocNo = "", int refRow = 0, decimal stand = 1, decimal price = 100)
        {
            // The calc date and time copy the document's own date and time. sum_amount is qty ×
            // price, divide_value is 1 and line_number is 0 on every line. A referencing line with
            // refRow 0 therefore points at the first line of the referenced document.
            Exec("insert into ic_trans_detail (doc_no, trans_flag, doc_date, doc_time, doc_date_calc, doc_time_calc, item_code, unit_code, wh_code, shelf_code, qty, price, sum_amount, stand_value, divide_value, calc_flag, ref_doc_no, ref_row, line_number, last_status) values ('"
                + docNo + "', " + transFlag + ", '" + date + "', '" + time + "', '" + date + "', '" + time + "', '" + item + "', 'PCS', '" + wh + "', '" + shelf + "', " + qty + ", " + price + ", " + (qty * price) + ", " + stand + ", 1, " + calcFlag + ", '" + refDocNo + "', " + refRow + ", 0, 0)");
        }

        static void Header(string docNo, int transFlag, string date, string time)
        {
            // Statuses start at 0, so any 1 read later was set by the process under test.
            Exec("insert into ic_trans (doc_no, trans_flag, doc_date, doc_time, last_status, used_status, doc_success) values ('" + docNo + "', " + transFlag + ", '" + date + "', '" + time + "', 0, 0, 0)");
        }

        [Fact]
        public void StockProcessAfterSaveCountsBalanceAndClosesTheOrder()
        {
            int orderFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบสั่งซื้อ);
            int purchaseFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบซื้อสินค้าและบริการ);
            Header("PO001", orderFlag, "2024-03-01", "09:00");
            // The order line has calc_flag 0, so it does not move stock; the purchase has 1 and
            // the sale −1.
            Line("PO001", orderFlag, "2024-03-01", "09:00", "A001", "WH01", "SH01", 10, 0);
            Header("PU001", purchaseFlag, "2024-03-02", "09:00");
            // This purchase line refers to row 0 of PO001, the order line above.
            Line("PU001", purchaseFlag, "2024-03-02", "09:00", "A001", "WH01", "SH01", 10, 1, "PO001", 0);
            Header("SI001", 44, "2024-03-03", "09:00");
            Line("SI001", 44, "2024-03-03", "09:00", "A001", "WH01", "SH01", 3, -1);

            // The document list is given as quoted SQL text, and only item A001 is reprocessed.
            new SMLStockProcess(_g.g._transControlTypeEnum.ใบซื้อสินค้าและบริการ, new ArrayList() { "A001" }, "'PU001'")._run();

            // The balance is 10 purchased − 3 sold = 7; the order's 10 adds nothing.
            Assert.Equal(7M, decimal.Parse(Scalar("select balance_qty from ic_inventory where code = 'A001'")));
            Assert.Equal("1", Scalar("select used_status from ic_trans where doc_no = 'PO001'"));
            Assert.Equal("1", Scalar("select doc_success from ic_trans where doc_no = 'PO001'"));
            // accrued_in_qty is 0 once all 10 ordered have been received.
            Assert.Equal(0M, decimal.Parse(Scalar("select accrued_in_qty from ic_inventory where code = 'A001'")));
        }

        [Fact]
        public void PartlyReceivedOrderStaysOpen()
        {
            int orderFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบสั่งซื้อ);
            int purchaseFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบซื้อสินค้าและบริการ);
            Header("PO001", orderFlag, "2024-03-01", "09:00");
            Line("PO001", orderFlag, "2024-03-01", "09:00", "A001", "WH01", "SH01", 10, 0);
            Header("PU001", purchaseFlag, "2024-03-02", "09:00");
            // Only 4 of the 10 ordered are received.
            Line("PU001", purchaseFlag, "2024-03-02", "09:00", "A001", "WH01", "SH01", 4, 1, "PO001", 0);

            new SMLStockProcess(_g.g._transControlTypeEnum.ใบซื้อสินค้าและบริการ, new ArrayList() { "A001" }, "'PU001'")._run();

            Assert.Equal("1", Scalar("select used_status from ic_trans where doc_no = 'PO001'"));
            // The order is marked used but not done, since 6 are still open.
            Assert.Equal("0", Scalar("select doc_success from ic_trans where doc_no = 'PO001'"));
            // The balance is the 4 received, with no sale.
            Assert.Equal(4M, decimal.Parse(Scalar("select balance_qty from ic_inventory where code = 'A001'")));
        }

        [Fact]
        public void StockCountDifferenceGivesShortageAndSurplus()
        {
            // The purchases have lines only, with no header. The first, 10 at 09:00 on 9 March,
            // comes before the count.
            Line("PU001", 12, "2024-03-09", "09:00", "A001", "W1", "S1", 10, 1);
            // This purchase is at 10:31, one minute after the 10:30 count, so the count ignores
            // it.
            Line("PU002", 12, "2024-03-10", "10:31", "A001", "W1", "S1", 5, 1);
            Header("SC001", 54, "2024-03-10", "10:30");
            // A001 had 10 at count time and is counted at 8, a shortage of 2.
            Line("SC001", 54, "2024-03-10", "10:30", "A001", "W1", "S1", 8, 0);
            // B001 has no stock before the count, so counting 5 gives a surplus of 5.
            Line("SC001", 54, "2024-03-10", "10:30", "B001", "W1", "S1", 5, 0);

            StockDiffProcess process = new StockDiffProcess(1, "'SC001'");
            process.Process();

            List<_stkBalanceInfo> result = process.ProcessDiffResult;
            Assert.Equal(2, result.Count);
            _stkBalanceInfo shortage = result.Find(x => x.item_code == "A001");
            Assert.Equal(2M, shortage.qty);
            // A shortage is flagged −1 and a surplus 1.
            Assert.Equal(-1, shortage.processFlag);
            Assert.Equal("W1", shortage.wh_code);
            _stkBalanceInfo surplus = result.Find(x => x.item_code == "B001");
            Assert.Equal(5M, surplus.qty);
            Assert.Equal(1, surplus.processFlag);
        }

        [Fact]
        public void ReferencedDocumentGivesItsOpenQuantity()
        {
            // The order line has qty 10 and stand value 12 at a price of 100.
            Line("SO001", 36, "2024-03-01", "09:00", "A001", "WH01", "SH01", 10, 0, "", 0, 12);
            // The invoice takes 60 at stand value 1, which is 60 / 12 = 5 of the order's units,
            // leaving 5 open.
            Line("SI001", 44, "2024-03-02", "09:00", "A001", "WH01", "SH01", 60, -1, "SO001", 0);
            // Second warehouse and shelf are set on the order only, to show they come through the
            // reference.
            Exec("update ic_trans_detail set wh_code_2 = 'WH02', shelf_code_2 = 'SH02' where doc_no = 'SO001'");

            global::NorreRel.DocRefProcess._docReferenceProcess process = new global::NorreRel.DocRefProcess._docReferenceProcess(_g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ);
            process.AddDocRef(new global::NorreRel.DocRefProcess.DocRef() { DocNo = "SO001" });
            global::NorreRel.DocRefProcess.DocRefProcessResponse response = process.ProcessDocRef();

            Assert.True(response.FoundDocRef);
            Assert.Single(response.ReferenceData.details);
            Assert.Equal(5M, response.ReferenceData.details[0].qty);
            // The open 5 at price 100 gives a sum_amount of 500.
            Assert.Equal(500M, response.ReferenceData.details[0].sum_amount);
            Assert.Equal("SH01", response.ReferenceData.details[0].shelf_code);
            Assert.Equal("WH02/SH02", response.ReferenceData.details[0].wh_code_2 + "/" + response.ReferenceData.details[0].shelf_code_2);

            process.OriginalQuantity = true;
            // With OriginalQuantity set, the order's full 10 comes back, without the invoiced part
            // taken off.
            Assert.Equal(10M, process.ProcessDocRef().ReferenceData.details[0].qty);

            global::NorreRel.DocRefProcess._docReferenceProcess missing = new global::NorreRel.DocRefProcess._docReferenceProcess(_g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ);
            missing.AddDocRef(new global::NorreRel.DocRefProcess.DocRef() { DocNo = "SO999" });
            // A document number that does not exist gives FoundDocRef false instead of an error.
            Assert.False(missing.ProcessDocRef().FoundDocRef);
        }

        [Fact]
        public void CreditCardRateAndMovementComeFromTheDatabase()
        {
            // The rate is stored as text in the same "3%" form that _creditCardChargeProcess
            // takes.
            Exec("insert into erp_credit_type (code, name_1, charge_rate) values ('VISA', 'Visa', '3%')");
            Exec("insert into cb_trans_detail (doc_no, trans_flag, doc_date, doc_type, trans_number, amount, line_number) values ('CC001', 44, '2024-03-01', 3, '4111', 1000, 0), ('CC001', 44, '2024-03-01', 3, '5500', 200, 1)");

            Assert.Equal("3%", global::NorreRel.CashBankProcess._creditCardChargeProcess.GetCreditChargingRate(new global::MyLib._myFrameWork(), Db, "VISA"));
            // An unknown card type gives an empty rate, which the charge process treats as no
            // charge.
            Assert.Equal("", global::NorreRel.CashBankProcess._creditCardChargeProcess.GetCreditChargingRate(new global::MyLib._myFrameWork(), Db, "AMEX"));

            global::NorreRel.DataComponent.ICreditCardRepository repository = new global::NorreRel.DataComponent.CreditCardRepository();
            // Only the row with both trans_number 4111 and doc_no CC001 matches; the 5500 row is
            // left out.
            DataTable movement = repository.findCreditCardMovement("4111", "CC001");
            Assert.Single(movement.Rows);
            Assert.Equal(1000M, decimal.Parse(movement.Rows[0]["amount"].ToString()));
            Assert.Empty(repository.findCreditCardMovement("4111", "CC002").Rows);
        }

        [Fact]
        public void NewInvoiceSavesHeaderLinesAndVat()
        {
            // vat_type 0 puts VAT on top of the prices; with Calc this gives the totals checked
            // below.
            global::NorreRel.Transaction.InventoryTransaction trans = new global::NorreRel.Transaction.InventoryTransaction() { doc_date = new DateTime(2024, 5, 2), doc_time = "14:05", trans_flag = 44, cust_code = "C01", vat_rate = 7, vat_type = 0, doc_format_code = "SI" };
            trans.details = new List<global::NorreRel.Transaction.InventoryTransactionDetail>();
            trans.details.Add(new global::NorreRel.Transaction.InventoryTransactionDetail() { item_code = "A001", qty = 2, price = 100, sum_amount = 200, stand_value = 1, divide_value = 1, calc_flag = -1, trans_flag = 44 });
            // tax_type 1 keeps this 50 line out of the VAT base.
            trans.details.Add(new global::NorreRel.Transaction.InventoryTransactionDetail() { item_code = "B001", qty = 1, price = 50, sum_amount = 50, stand_value = 1, divide_value = 1, calc_flag = -1, tax_type = 1, trans_flag = 44 });
            trans.setDocNo("SI2405-0001", true);
            // Calc must run before the VAT line is built, since that line copies total_before_vat
            // and total_vat_value.
            trans.Calc();
            trans.vatSales = new List<global::NorreRel.Transaction.VatSale>();
            trans.vatSales.Add(new global::NorreRel.Transaction.VatSale() { doc_no = trans.doc_no, vat_number = trans.doc_no, doc_date = trans.doc_date, trans_flag = 44, base_caltax_amount = trans.total_before_vat, amount = trans.total_vat_value, tax_rate = 7, vat_effective_period = 5, vat_effective_year = 2567 });

            // Insert returns statements, which are wrapped in one node with the XML header and run
            // by _queryList; an empty reply means success.
            string error = new global::MyLib._myFrameWork()._queryList(Db, global::MyLib._myGlobal._xmlHeader + "<node>" + ((global::NorreRel.Transaction.TransactionBase)trans).Insert(false) + "</node>");

            Assert.Equal("", error);
            // 250 = 200 + 50, VAT = 7% of the taxed 200 = 14, and the total is 250 + 14 = 264.
            Assert.Equal("SI2405-0001:250.00:200.00:14.00:50.00:264.00:14:05", Scalar("select doc_no || ':' || round(total_value, 2) || ':' || round(total_before_vat, 2) || ':' || round(total_vat_value, 2) || ':' || round(total_except_vat, 2) || ':' || round(total_amount, 2) || ':' || doc_time from ic_trans"));
            Assert.Equal("2", Scalar("select count(*) from ic_trans_detail where doc_no = 'SI2405-0001' and trans_flag = 44"));
            Assert.Equal("SI2405-0001:200.00:14.00:2567", Scalar("select vat_number || ':' || round(base_caltax_amount, 2) || ':' || round(amount, 2) || ':' || vat_effective_year from gl_journal_vat_sale"));
        }

        [Fact]
        public void PointBalanceIsEarnedLessUsedOnLiveDocuments()
        {
            Exec("insert into ar_customer (code, name_1) values ('M01', 'Member'), ('M02', 'Other')");
            // POS3 has last_status 1, so its 100 points must not count.
            Exec("insert into ic_trans (doc_no, trans_flag, doc_date, cust_code, last_status, sum_point) values ('POS1', 44, '2024-03-01', 'M01', 0, 10), ('POS2', 44, '2024-03-02', 'M01', 0, 5), ('POS3', 44, '2024-03-03', 'M01', 1, 100), ('POS4', 44, '2024-03-03', 'M02', 0, 7)");
            // M01 spends 3 points on POS2.
            Exec("insert into cb_trans (doc_no, trans_flag, doc_date, ap_ar_code, point_qty) values ('POS2', 44, '2024-03-02', 'M01', 3)");

            // M01 earns 10 + 5 on live documents and spends 3, so the balance is 10 + 5 − 3 = 12.
            // An unknown code gives 0.
            Assert.Equal(12M, new _posProcess()._pointBalance("M01", true));
            Assert.Equal(0M, new _posProcess()._pointBalance("NONE", true));
            // With empty filters, the query writes point_balance for every customer, so M02 gets
            // its 7.
            Assert.Equal("", new global::MyLib._myFrameWork()._queryInsertOrUpdate(Db, _posProcess._processPointBalanceQuery("", "", "", true)));
            Assert.Equal("7.00", Scalar("select round(point_balance, 2) from ar_customer where code = 'M02'"));
        }

        [Fact]
        public void JournalSumsPerAccountFollowTheCondition()
        {
            // OB1 fails the condition on both its date and its journal_type 1. That leaves account
            // 1100 with debit 500 and credit 200, and 4100 with credit 500.
            Exec("insert into gl_journal_detail (doc_no, trans_flag, doc_date, account_code, debit, credit, journal_type) values ('JV1', 0, '2024-01-10', '1100', 500, 0, 0), ('JV1', 0, '2024-01-10', '4100', 0, 500, 0), ('JV2', 0, '2024-02-10', '1100', 0, 200, 0), ('OB1', 0, '2023-12-31', '1100', 1000, 0, 1)");

            // The condition text goes into the query as it stands, and the ordering is appended
            // after it.
            string query = new _glProcess().processDataGLQueryCreate("doc_date>='2024-01-01' and journal_type<>1 ") + " order by account_code";
            DataTable sums = new global::MyLib._myFrameWork()._query(Db, query).Tables[0];

            Assert.Equal(2, sums.Rows.Count);
            // Ordering by account code puts 1100 first; the amounts are compared as whole numbers.
            Assert.Equal("1100:500:200", sums.Rows[0]["account_code"] + ":" + decimal.Parse(sums.Rows[0]["debit"].ToString()).ToString("0") + ":" + decimal.Parse(sums.Rows[0]["credit"].ToString()).ToString("0"));
        }
    }
}
