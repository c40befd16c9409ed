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
    public class StockAndDocumentTests
    {
        const string Db = "t_nr_stock";

        public StockAndDocumentTests()
        {
            TestDb.Create(Db);
            Exec("insert into ic_inventory (code, name_1, unit_standard, item_type) values ('A001', 'Item1', 'PCS', 0), ('B001', 'Item2', 'PCS', 0)");
        }

        static void Exec(string sql)
        {
            Assert.Equal("", new global::MyLib._myFrameWork()._queryInsertOrUpdate(Db, sql));
        }

        static string Scalar(string sql)
        {
            DataTable table = new global::MyLib._myFrameWork()._query(Db, sql).Tables[0];
            return (table.Rows.Count == 0) ? null : table.Rows[0][0].ToString();
        }

        static void Line(string docNo, int transFlag, string date, string time, string item, string wh, string shelf, decimal qty, int calcFlag, string refDocNo = "", int refRow = 0, decimal stand = 1, decimal price = 100)
        {
            Exec("insert into ic_trans_detail (doc_no, trans_flag, doc_date, doc_time, doc_date_calc, doc_time_calc, item_code, unit_code, wh_code, shelf_code, qty, price, sum_amount, stand_value, divide_value, calc_flag, ref_doc_no, ref_row, line_number, last_status) values ('"
                + docNo + "', " + transFlag + ", '" + date + "', '" + time + "', '" + date + "', '" + time + "', '" + item + "', 'PCS', '" + wh + "', '" + shelf + "', " + qty + ", " + price + ", " + (qty * price) + ", " + stand + ", 1, " + calcFlag + ", '" + refDocNo + "', " + refRow + ", 0, 0)");
        }

        static void Header(string docNo, int transFlag, string date, string time)
        {
            Exec("insert into ic_trans (doc_no, trans_flag, doc_date, doc_time, last_status, used_status, doc_success) values ('" + docNo + "', " + transFlag + ", '" + date + "', '" + time + "', 0, 0, 0)");
        }

        [Fact]
        public void StockProcessAfterSaveCountsBalanceAndClosesTheOrder()
        {
            int orderFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบสั่งซื้อ);
            int purchaseFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบซื้อสินค้าและบริการ);
            Header("PO001", orderFlag, "2024-03-01", "09:00");
            Line("PO001", orderFlag, "2024-03-01", "09:00", "A001", "WH01", "SH01", 10, 0);
            Header("PU001", purchaseFlag, "2024-03-02", "09:00");
            Line("PU001", purchaseFlag, "2024-03-02", "09:00", "A001", "WH01", "SH01", 10, 1, "PO001", 0);
            Header("SI001", 44, "2024-03-03", "09:00");
            Line("SI001", 44, "2024-03-03", "09:00", "A001", "WH01", "SH01", 3, -1);

            new SMLStockProcess(_g.g._transControlTypeEnum.ใบซื้อสินค้าและบริการ, new ArrayList() { "A001" }, "'PU001'")._run();

            Assert.Equal(7M, decimal.Parse(Scalar("select balance_qty from ic_inventory where code = 'A001'")));
            Assert.Equal("1", Scalar("select used_status from ic_trans where doc_no = 'PO001'"));
            Assert.Equal("1", Scalar("select doc_success from ic_trans where doc_no = 'PO001'"));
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
            Line("PU001", purchaseFlag, "2024-03-02", "09:00", "A001", "WH01", "SH01", 4, 1, "PO001", 0);

            new SMLStockProcess(_g.g._transControlTypeEnum.ใบซื้อสินค้าและบริการ, new ArrayList() { "A001" }, "'PU001'")._run();

            Assert.Equal("1", Scalar("select used_status from ic_trans where doc_no = 'PO001'"));
            Assert.Equal("0", Scalar("select doc_success from ic_trans where doc_no = 'PO001'"));
            Assert.Equal(4M, decimal.Parse(Scalar("select balance_qty from ic_inventory where code = 'A001'")));
        }

        [Fact]
        public void StockCountDifferenceGivesShortageAndSurplus()
        {
            Line("PU001", 12, "2024-03-09", "09:00", "A001", "W1", "S1", 10, 1);
            Line("PU002", 12, "2024-03-10", "10:31", "A001", "W1", "S1", 5, 1);
            Header("SC001", 54, "2024-03-10", "10:30");
            Line("SC001", 54, "2024-03-10", "10:30", "A001", "W1", "S1", 8, 0);
            Line("SC001", 54, "2024-03-10", "10:30", "B001", "W1", "S1", 5, 0);

            StockDiffProcess process = new StockDiffProcess(1, "'SC001'");
            process.Process();

            List<_stkBalanceInfo> result = process.ProcessDiffResult;
            Assert.Equal(2, result.Count);
            _stkBalanceInfo shortage = result.Find(x => x.item_code == "A001");
            Assert.Equal(2M, shortage.qty);
            Assert.Equal(-1, shortage.processFlag);
            Assert.Equal("W1", shortage.wh_code);
            _stkBalanceInfo surplus = result.Find(x => x.item_code == "B001");
            Assert.Equal(5M, surplus.qty);
            Assert.Equal(1, surplus.processFlag);
        }

        [Fact]
        public void ReferencedDocumentGivesItsOpenQuantity()
        {
            Line("SO001", 36, "2024-03-01", "09:00", "A001", "WH01", "SH01", 10, 0, "", 0, 12);
            Line("SI001", 44, "2024-03-02", "09:00", "A001", "WH01", "SH01", 60, -1, "SO001", 0);

            global::NorreRel.DocRefProcess._docReferenceProcess process = new global::NorreRel.DocRefProcess._docReferenceProcess(_g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ);
            process.AddDocRef(new global::NorreRel.DocRefProcess.DocRef() { DocNo = "SO001" });
            global::NorreRel.DocRefProcess.DocRefProcessResponse response = process.ProcessDocRef();

            Assert.True(response.FoundDocRef);
            Assert.Single(response.ReferenceData.details);
            Assert.Equal(5M, response.ReferenceData.details[0].qty);
            Assert.Equal(500M, response.ReferenceData.details[0].sum_amount);
            Assert.Equal("SH01", response.ReferenceData.details[0].shelf_code);

            process.OriginalQuantity = true;
            Assert.Equal(10M, process.ProcessDocRef().ReferenceData.details[0].qty);

            global::NorreRel.DocRefProcess._docReferenceProcess missing = new global::NorreRel.DocRefProcess._docReferenceProcess(_g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ);
            missing.AddDocRef(new global::NorreRel.DocRefProcess.DocRef() { DocNo = "SO999" });
            Assert.False(missing.ProcessDocRef().FoundDocRef);
        }

        [Fact]
        public void CreditCardRateAndMovementComeFromTheDatabase()
        {
            Exec("insert into erp_credit_type (code, name_1, charge_rate) values ('VISA', 'Visa', '3%')");
            Exec("insert into cb_trans_detail (doc_no, trans_flag, doc_date, doc_type, trans_number, amount, line_number) values ('CC001', 44, '2024-03-01', 3, '4111', 1000, 0), ('CC001', 44, '2024-03-01', 3, '5500', 200, 1)");

            Assert.Equal("3%", global::NorreRel.CashBankProcess._creditCardChargeProcess.GetCreditChargingRate(new global::MyLib._myFrameWork(), Db, "VISA"));
            Assert.Equal("", global::NorreRel.CashBankProcess._creditCardChargeProcess.GetCreditChargingRate(new global::MyLib._myFrameWork(), Db, "AMEX"));

            global::NorreRel.DataComponent.ICreditCardRepository repository = new global::NorreRel.DataComponent.CreditCardRepository();
            DataTable movement = repository.findCreditCardMovement("4111", "CC001");
            Assert.Single(movement.Rows);
            Assert.Equal(1000M, decimal.Parse(movement.Rows[0]["amount"].ToString()));
            Assert.Empty(repository.findCreditCardMovement("4111", "CC002").Rows);
        }
    }
}
