/*
 * Runs the _g global library against a real database that schema.sql builds, with the seed rows it
 * inserts. GlobalDatabase is an xUnit class fixture, so the database is created once for the class
 * and dropped after it. The _g.g calls take no database name, so the constructor sets
 * _myGlobal._databaseName to the fixture database before every test. Each test writes rows through
 * _run, calls a _g.g method that reads them, and checks the result. Tests that change seed rows
 * put them back in finally and reload the cached copy, so later tests in the shared database still
 * see the defaults.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using MyLib;
using Xunit;

namespace Tests.Global
{
    public class GlobalDatabase : IDisposable
    {
        /// <summary>
        /// The fixture and the tests share this name, so both work on the same database.
        /// </summary>
        public const string Name = "t_glob_global";

        public GlobalDatabase()
        {
            // Throws when schema.sql does not load on the empty database.
            TestDb.Create(Name);
        }

        public void Dispose()
        {
            TestDb.Drop(Name);
        }
    }

    /// <summary>The global library _g on the database that schema.sql makes.</summary>
    public class GlobalTests : IClassFixture<GlobalDatabase>
    {
        const string _db = GlobalDatabase.Name;

        public GlobalTests()
        {
            _myGlobal._databaseName = _db;
        }

        /// <summary>
        /// The tests treat an empty returned string as success, which is why each setup statement
        /// is wrapped in Assert.Equal("", ...).
        /// </summary>
        static string _run(string sql)
        {
            return new _myFrameWork()._queryInsertOrUpdate(_db, sql);
        }

        [Fact]
        public void SchemaHasTheSeedRows()
        {
            // Nine format rows are expected across the nine listed screen codes.
            DataTable formats = new _myFrameWork()._query(_db, "select code from erp_doc_format where screen_code in ('SI','CAB','CSC','IA','IS','SJV','QCR','QCLAB','QCVDA')").Tables[0];
            Assert.Equal(9, formats.Rows.Count);
            // Each scalar subquery fills one column of a single row, and the counts are compared
            // as strings so the numeric type the provider returns does not matter.
            DataTable counts = new _myFrameWork()._query(_db, "select (select count(*) from erp_company_profile), (select count(*) from erp_option), (select count(*) from erp_account_period where period_year = 2024)").Tables[0];
            Assert.Equal("1", counts.Rows[0][0].ToString());
            Assert.Equal("1", counts.Rows[0][1].ToString());
            Assert.Equal("12", counts.Rows[0][2].ToString());
        }

        [Fact]
        public void CompanyProfileIsReadFromTheDatabase()
        {
            try
            {
                // Every column is set to a non-default value, so each property read below can only
                // come from the database.
                Assert.Equal("", _run("update erp_company_profile set vat_rate = 10, branch_status = 1, multi_currency = 1, item_amount_decimal = 3, active_sync_branch_code = 'B01', sync_start_date = '2024-02-01'"));
                _g.g._companyProfileLoad(false);
                Assert.Equal("บริษัท ตัวอย่าง จำกัด", _g.g._companyProfile._company_name_1);
                Assert.Equal(10M, _g.g._companyProfile._vat_rate);
                Assert.Equal(1, _g.g._companyProfile._branchStatus);
                Assert.True(_g.g._companyProfile._multi_currency);
                // _activeSync stays false even though a sync branch code is set, because the
                // update sets no active flag.
                Assert.False(_g.g._companyProfile._activeSync);
                Assert.Equal("B01", _g.g._companyProfile._activeSyncBranchCode);
                Assert.Equal("2024-02-01", _g.g._companyProfile._sync_start_date);
                Assert.Equal("m03", _g.g._getFormatNumberStr(3));
            }
            finally
            {
                // The seed values are restored and the profile is reloaded, because
                // _companyProfile is cached and other tests read it.
                _run("update erp_company_profile set vat_rate = 7, branch_status = 0, multi_currency = 0, item_amount_decimal = 2, active_sync_branch_code = '', sync_start_date = null");
                _g.g._companyProfileLoad(false);
            }
        }

        [Fact]
        public void TransFlagGivesTheNumbersTheSqlUses()
        {
            // DataTransfer: sale 44, purchase order 6, debtor receipt 239 (ARPaymentDataProcess),
            // cheque received passed 411, petty cash issue 300.
            Assert.Equal(44, _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบขายสินค้า));
            Assert.Equal(44, _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_Invoice));
            Assert.Equal(6, _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ซื้อ_ใบสั่งซื้อ));
            Assert.Equal(239, _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_Receive));
            Assert.Equal(411, _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เช็ครับผ่าน));
            Assert.Equal(300, _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เงินสดย่อยเบิก));
            // The QC receipt lists must give the flags its subquery reads: trans_flag in (12, 310, 60).
            int[] qc = new int[]
            {
                _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ซื้อ_ไม่แยกสต๊อก),
                _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.คืนสินค้าและบริการ),
                _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ซื้อ_ยังไม่บันทึกของเข้า)
            };
            // The three flags are sorted because only the set {12, 60, 310} must match the SQL,
            // not which type gives which number.
            Assert.Equal(new int[] { 12, 60, 310 }, qc.OrderBy(flag => flag).ToArray());
            // A type that no SQL numbers keeps its own value, distinct from the numbered ones.
            int own = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบฝาก);
            // An unnumbered type's flag equals its own enum value, so _transFlagByNumber can map
            // it back to that type.
            Assert.Equal((int)_g.g._transControlTypeEnum.ใบฝาก, own);
            Assert.Equal(_g.g._transControlTypeEnum.ใบฝาก, _g.g._transFlagGlobal._transFlagByNumber(own));
            Assert.Equal(44, _g.g._transFlagGlobal._transFlag(_g.g._transFlagGlobal._transFlagByNumber(44)));
            // An unknown number falls back to ว่าง instead of throwing.
            Assert.Equal(_g.g._transControlTypeEnum.ว่าง, _g.g._transFlagGlobal._transFlagByNumber(99999));
            // The lower-case screen code "si" still resolves to the sale type with flag 44.
            Assert.Equal(44, _g.g._transFlagGlobal._transFlag(_g.g._transFlagGlobal._transFlagByScreenCode("si")));
            Assert.Equal(_g.g._transControlTypeEnum.ว่าง, _g.g._transFlagGlobal._transFlagByScreenCode("XX"));
        }

        [Fact]
        public void DocumentNumberFollowsTheHighestOfItsForm()
        {
            // The table is emptied so the rows below are the only ones that decide the next
            // number.
            Assert.Equal("", _run("delete from ic_trans"));
            Assert.Equal("", _run("insert into ic_trans (doc_no, trans_flag, tax_doc_no) values "
                + "('SI2401-0001', 44, 'TX2401-0005'), ('SI2401-0007', 44, ''), ('SI2401-ABCD', 44, ''), ('SI2402-0100', 44, ''), ('SI2401-00099', 44, ''), ('CAB2401-0003', 602, ''), ('CAB2401-0009', 604, '')"));
            // For SI and January 2024, SI2401-ABCD is not numeric, SI2401-00099 has five digits
            // instead of four, and SI2402-0100 is in another month, so the highest matching number
            // is 0007 and the next is 0008.
            Assert.Equal("SI2401-0008", _g.g._getAutoRun(_g.g._autoRunType.formatRunningNumber, "SI", "2024-01-15", "@YYMM-####", _g.g._transControlTypeEnum.ใบขายสินค้า, _g.g._transControlTypeEnum.ใบขาย, "ic_trans", ""));
            // March 2024 has no rows, so numbering starts at 0001.
            Assert.Equal("SI2403-0001", _g.g._getAutoRun(_g.g._autoRunType.เลขที่เอกสาร, "SI", "2024-03-02", "@YYMM-####", _g.g._transControlTypeEnum.ใบขายสินค้า, _g.g._transControlTypeEnum.ว่าง));
            // Where the month has no rows, the last argument "50" gives 0050.
            Assert.Equal("SI2403-0050", _g.g._getAutoRun(_g.g._autoRunType.formatRunningNumber, "SI", "2024-03-02", "@YYMM-####", _g.g._transControlTypeEnum.ใบขายสินค้า, _g.g._transControlTypeEnum.ใบขาย, "ic_trans", "50"));
            // The tax number is taken from tax_doc_no, where TX2401-0005 is the highest, giving
            // 0006.
            Assert.Equal("TX2401-0006", _g.g._getAutoRun(_g.g._autoRunType.formatRunningTaxNumber, "SI", "2024-01-15", "TXYYMM-####", _g.g._transControlTypeEnum.ใบขายสินค้า, _g.g._transControlTypeEnum.ใบขาย, "ic_trans"));

            // The format of CAB comes from erp_doc_format (@YYMM-####); extraWhere keeps one series.
            _g.SMLAutoRunning cash = new _g.SMLAutoRunning("ic_trans", "doc_no", "CAB");
            // With extraWhere only the trans_flag 602 row counts (CAB2401-0003 → 0004); without it
            // the 604 row CAB2401-0009 also counts and gives 0010.
            cash.extraWhere = " trans_flag = 602";
            Assert.Equal("CAB2401-0004", cash.Next(new DateTime(2024, 1, 20)));
            Assert.Equal("CAB2401-0010", new _g.SMLAutoRunning("ic_trans", "doc_no", "CAB").Next(new DateTime(2024, 1, 20)));
            // The table holds no lab rows, so format @-YYYY-### with code QC gives QC, a
            // four-digit year and a three-digit 001.
            Assert.Equal("QC-2024-001", new _g.SMLAutoRunning("ic_qc_lab", "lab_no", "QC", "@-YYYY-###", new DateTime(2024, 5, 1)).Next());
        }

        [Fact]
        public void AccountPeriodsComeFromTheTable()
        {
            try
            {
                // Only February 2024 gets status 1, so a read-back of the status shows it comes
                // from the table and not from defaults.
                Assert.Equal("", _run("update erp_account_period set status = 1 where period_year = 2024 and period_number = 2"));
                _g.g._accountPeriodGet();
                // The time of day is ignored; 15 March still falls in period 3.
                _g.g._accountPeriodClass march = _g.g._accountPeriodClassFind(new DateTime(2024, 3, 15, 10, 30, 0));
                Assert.Equal(2024, march._year);
                Assert.Equal(3, march._number);
                Assert.Equal(0, march._status);
                // The leap day 29 February 2024 falls in period 2 and carries its status 1.
                Assert.Equal(1, _g.g._accountPeriodClassFind(new DateTime(2024, 2, 29))._status);
                Assert.Equal(12, _g.g._accountPeriodFind(new DateTime(2024, 12, 31)));
                // A date outside every loaded period gives null from the class lookup and 0 from
                // the number lookup.
                Assert.Null(_g.g._accountPeriodClassFind(new DateTime(1999, 1, 1)));
                Assert.Equal(0, _g.g._accountPeriodFind(new DateTime(1999, 1, 1)));
            }
            finally
            {
                // Every status is reset and the periods are reloaded, so the cached list matches
                // the seed again.
                _run("update erp_account_period set status = 0");
                _g.g._accountPeriodGet();
            }
        }

        [Fact]
        public void StockBalanceCountsLiveStockLines()
        {
            Assert.Equal("", _run("delete from ic_trans_detail; delete from ic_trans; delete from ic_inventory"));
            // The doubled quote stores the code C'X, which exercises quoting in the repacked item
            // list.
            Assert.Equal("", _run("insert into ic_inventory (code, name_1) values ('A', 'a'), ('B', 'b'), ('C''X', 'c')"));
            Assert.Equal("", _run("insert into ic_trans (doc_no, trans_flag, doc_success) values ('PO1', 6, 0), ('PO2', 6, 1)"));
            // For item A, P1 adds 10 × 12 / 1 = 120 and S1 takes off 3. S2 has last_status 1, so
            // it is left out, giving 117. PO1 sits on an order with doc_success 0, which gives
            // accrued 4; PO2's order is done. The average cost is 1200 / 120 = 10.
            Assert.Equal("", _run("insert into ic_trans_detail (doc_no, item_code, trans_flag, calc_flag, qty, stand_value, divide_value, last_status, sum_amount_exclude_vat) values "
                + "('P1', 'A', 12, 1, 10, 12, 1, 0, 1200), ('S1', 'A', 44, -1, 3, 1, 1, 0, 0), ('S2', 'A', 44, -1, 5, 1, 1, 1, 0), ('PO1', 'A', 6, 1, 4, 1, 1, 0, 0), ('PO2', 'A', 6, 1, 9, 1, 1, 0, 0), ('P2', 'C''X', 12, 1, 2, 1, 0, 0, 50)"));
            VelreTecobal._smlFrameWork process = new VelreTecobal._smlFrameWork();
            // The list repeats A and holds a quote, so the repack is expected to drop the
            // duplicate and double the quote.
            ArrayList items = new ArrayList(new string[] { "A", "C'X", "A" });
            string pack = _g.g._getItemRepack(items);
            Assert.Equal("'A','C''X'", pack);
            Assert.Equal("", process._process_stock_balance(_db, pack, "44"));
            Assert.Equal("", process._process_stock_cost(_db, pack, 0, "", ""));
            // Ordering by code puts the rows as A, B, C'X for the index reads below.
            DataTable rows = new _myFrameWork()._query(_db, "select code, balance_qty, accrued_in_qty, average_cost from ic_inventory order by code").Tables[0];
            // A: 10 boxes of 12 in, 3 out (the cancelled line does not count); 4 on an open order.
            Assert.Equal(117M, _myGlobal._decimalPhase(rows.Rows[0]["balance_qty"].ToString()));
            Assert.Equal(4M, _myGlobal._decimalPhase(rows.Rows[0]["accrued_in_qty"].ToString()));
            Assert.Equal(10M, _myGlobal._decimalPhase(rows.Rows[0]["average_cost"].ToString()));
            // B has no lines, so its balance is 0; C'X gives 2 even with divide_value 0.
            Assert.Equal(0M, _myGlobal._decimalPhase(rows.Rows[1]["balance_qty"].ToString()));
            Assert.Equal(2M, _myGlobal._decimalPhase(rows.Rows[2]["balance_qty"].ToString()));
            // S1's cost is its 3 units at the average cost of 10.
            Assert.Equal("30.00", new _myFrameWork()._query(_db, "select sum_of_cost from ic_trans_detail where doc_no = 'S1'").Tables[0].Rows[0][0].ToString());
        }
    }
}
