/*
 * Gives each test a fresh database holding account periods, an SI template, one customer, one item
 * and one sale of 1000 plus 70 VAT. Dispose drops that database. The tests post the sale through
 * the process screen control or through the postgl command verb, then read gl_journal and
 * gl_journal_detail back. Between them they show that a second posting adds nothing, that compound
 * mode merges item lines of one account, that an unknown department does not block posting, and
 * that a closed period does.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Tests.VELRETEC
{
    /// <summary>Posting documents to the GL (J14 screen, J16 library) on a sale.</summary>
    public class PostingTests : IDisposable
    {
        /// <summary>
        /// Holds the name of this test's database. It is created in the constructor and dropped in
        /// Dispose, and because xUnit builds a new instance for each test, no two tests share data.
        /// </summary>
        string _db;

        public PostingTests()
        {
            _db = Tests.TestDb.Create(GlData.Name("t_gl_post"));
            GlData.Periods(_db);
            GlData.Exec(_db,
                "update erp_doc_format set gl_book = 'JV', gl_description = 'ขาย &DOC_NO& &CUST_NAME&' where code = 'SI'",
                "insert into erp_doc_format_gl (doc_code, line_number, condition_number, account_code_debit, account_code_credit, condition_case, account_name) values ('SI', 1, 1, '&ACCAR&,1130', '', 'total_amount', 'ลูกหนี้')",
                "insert into erp_doc_format_gl (doc_code, line_number, condition_number, account_code_debit, account_code_credit, condition_case, account_name) values ('SI', 2, 2, '', '&ACC3&,4100', '', 'ขาย &ITEM_CODE&')",
                "insert into erp_doc_format_gl (doc_code, line_number, condition_number, account_code_debit, account_code_credit, condition_case, account_name) values ('SI', 3, 3, '', '2150', 'total_vat_value', 'ภาษีขาย')",
                "insert into ar_customer (code, name_1) values ('C01', 'ลูกค้าหนึ่ง')",
                "insert into ic_inventory (code, name_1, item_type, account_code_3) values ('P01', 'สินค้าหนึ่ง', 0, '4110')",
                "insert into ic_trans (doc_no, doc_date, doc_time, doc_format_code, trans_type, trans_flag, cust_code, vat_type, total_value, total_before_vat, total_vat_value, total_amount) values ('SI-001', '2024-01-10', '09:00', 'SI', 2, 44, 'C01', 0, 1000, 1000, 70, 1070)",
                "insert into ic_trans_detail (doc_no, doc_date, doc_time, trans_type, trans_flag, item_code, qty, price, sum_amount, sum_amount_exclude_vat, line_number) values ('SI-001', '2024-01-10', '09:00', 2, 44, 'P01', 1, 1000, 1070, 1000, 0)");
            // Puts on file the three account codes the posting is expected to reach, so each
            // detail line can take its name from here.
            GlData.Account(_db, "1130", "ลูกหนี้การค้า", 0, 0);
            GlData.Account(_db, "4110", "ขายสินค้า", 3, 1);
            GlData.Account(_db, "2150", "ภาษีขาย", 1, 1);
        }

        public void Dispose()
        {
            Tests.TestDb.Drop(_db);
        }

        /// <summary>
        /// The January 2024 range covers the sale dated 2024-01-10. The using block disposes the
        /// control after each run.
        /// </summary>
        static void _post()
        {
            using (global::VELRETEC._transProcessUserControl control = new global::VELRETEC._transProcessUserControl())
            {
                control.setProcessDoc("SI");
                control.setProcessDate("2024-01-01", "2024-01-31", "", "");
                control._process();
            }
        }

        [Fact]
        public void ASaleIsPostedOnceWithItsCustomerItemAndVatAccounts()
        {
            // The sale is posted twice. A single journal row afterwards shows that the second run
            // skipped the document already posted.
            _post();
            _post();
            DataTable journal = GlData.Query("select doc_no, trans_flag, book_code, debit, credit, description, period_number, account_year from gl_journal");
            Assert.Equal(1, journal.Rows.Count);
            Assert.Equal("SI-001", journal.Rows[0]["doc_no"].ToString());
            Assert.Equal(44, Convert.ToInt32(journal.Rows[0]["trans_flag"]));
            Assert.Equal("JV", journal.Rows[0]["book_code"].ToString());
            // The header's debit and credit both equal the 1070 total, so the entry balances.
            Assert.Equal(1070m, Convert.ToDecimal(journal.Rows[0]["debit"]));
            Assert.Equal(1070m, Convert.ToDecimal(journal.Rows[0]["credit"]));
            Assert.Equal("ขาย SI-001 ลูกค้าหนึ่ง", journal.Rows[0]["description"].ToString());
            // Sorting by side and then by code puts the 1130 debit first, then the credits 2150
            // and 4110.
            DataTable lines = GlData.Query("select account_code, account_name, debit, credit, debit_or_credit from gl_journal_detail order by debit_or_credit, account_code");
            Assert.Equal(3, lines.Rows.Count);
            Assert.Equal("1130", lines.Rows[0]["account_code"].ToString());
            Assert.Equal(1070m, Convert.ToDecimal(lines.Rows[0]["debit"]));
            Assert.Equal("2150", lines.Rows[1]["account_code"].ToString());
            Assert.Equal(70m, Convert.ToDecimal(lines.Rows[1]["credit"]));
            Assert.Equal("4110", lines.Rows[2]["account_code"].ToString());
            // The name comes from the chart entry for 4110, not from the template's "ขาย
            // &ITEM_CODE&".
            Assert.Equal("ขายสินค้า", lines.Rows[2]["account_name"].ToString());
            Assert.Equal(1000m, Convert.ToDecimal(lines.Rows[2]["credit"]));
        }

        [Fact]
        public void WithCompoundLinesThreeItemLinesOfOneAccountBecomeOneLine()
        {
            // The item total is split into three lines of 500, 300 and 200 (1000 before VAT), all
            // for P01 and so all for account 4110.
            GlData.Exec(_db, "update ic_trans_detail set sum_amount = 535, sum_amount_exclude_vat = 500 where doc_no = 'SI-001'",
                "insert into ic_trans_detail (doc_no, doc_date, doc_time, trans_type, trans_flag, item_code, qty, price, sum_amount, sum_amount_exclude_vat, line_number) values ('SI-001', '2024-01-10', '09:00', 2, 44, 'P01', 1, 300, 321, 300, 1)",
                "insert into ic_trans_detail (doc_no, doc_date, doc_time, trans_type, trans_flag, item_code, qty, price, sum_amount, sum_amount_exclude_vat, line_number) values ('SI-001', '2024-01-10', '09:00', 2, 44, 'P01', 1, 200, 214, 200, 2)");
            // This is shared global state that turns on compound lines. It is reset in finally so
            // that other tests post in the default mode.
            _g.g._companyProfile._gl_trans_type = 1;
            try
            {
                _post();
            }
            finally
            {
                _g.g._companyProfile._gl_trans_type = 0;
            }
            // trim_scale drops trailing zeros so amounts print as 1070 and not 1070.00. The three
            // item lines show up as one 4110 credit of 1000.
            Assert.Equal("1130 1070 0|2150 0 70|4110 0 1000", string.Join("|", GlData.Query("select account_code || ' ' || trim_scale(debit) || ' ' || trim_scale(credit) from gl_journal_detail where doc_no = 'SI-001' order by account_code").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray()));
        }

        [Fact]
        public void TheVerbPostglPostsTheSameJournal()
        {
            // The command writes its progress to the console, so output is captured here and
            // restored in finally even if Run throws.
            System.IO.StringWriter output = new System.IO.StringWriter();
            System.IO.TextWriter console = Console.Out;
            Console.SetOut(output);
            int result;
            try
            {
                // The arguments are the verb, the database, the document code and the date range.
                result = global::ErpMain.GeneralLedgerCommand.Run(new string[] { "postgl", _db, "SI", "2024-01-01", "2024-01-31" });
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal(0, result);
            Assert.Contains("Save (1/1) Records", output.ToString());
            Assert.Equal("1130 1070 0|2150 0 70|4110 0 1000", string.Join("|", System.Linq.Enumerable.Select(GlData.Query("select account_code || ' ' || trim_scale(debit) || ' ' || trim_scale(credit) from gl_journal_detail where doc_no = 'SI-001' order by account_code").Rows.Cast<DataRow>(), r => r[0].ToString())));
        }

        [Fact]
        public void ADocumentWithADepartmentNotOnFileIsStillPosted()
        {
            // No department D99 is set up, so the code refers to nothing on file.
            GlData.Exec(_db, "update ic_trans set department_code = 'D99' where doc_no = 'SI-001'");
            _post();
            Assert.Equal(1L, Convert.ToInt64(GlData.Query("select count(*) from gl_journal where doc_no = 'SI-001'").Rows[0][0]));
        }

        [Fact]
        public void ADocumentInAClosedPeriodIsNotPosted()
        {
            // Status 1 marks period 1 of 2024 closed. _accountPeriodGet is called right after so
            // that the posting sees the new status.
            GlData.Exec(_db, "update erp_account_period set status = 1 where period_year = 2024 and period_number = 1");
            _g.g._accountPeriodGet();
            _post();
            // Nothing reaches gl_journal, not even a header row, when the document's date falls in
            // the closed period.
            Assert.Equal(0L, Convert.ToInt64(GlData.Query("select count(*) from gl_journal").Rows[0][0]));
        }
    }
}
