/*
 * Seeds a source database with a login user, four customers, one item and nine January documents
 * with journals, and a target that holds only an older copy of customer C01. Each test then runs
 * the transfer command, or a transfer process built by hand, and checks what reached the target.
 * Transfer builds the command line and captures standard error, so a failed run shows its messages
 * in the assertion. Exec, Query and Scalar all go through the program's own framework calls
 * against either database by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Xunit;

namespace Tests.Part021
{
    /// <summary>
    /// The verb "transfer" of the start (ErpMain.TransferCommand) moving a customer, a product and
    /// documents with their journals from database A to database B.
    /// </summary>
    public class TransferTests : IDisposable
    {
        // Named per test process, since every helper's test run on this machine runs these too.
        static readonly string A = "t_nr_a_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
        static readonly string B = "t_nr_b_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
        /// <summary>
        /// Nine trans flags; the constructor gives each one a full document with a journal in the
        /// source, and the option-zero test expects one entry per flag in the target.
        /// </summary>
        static readonly int[] _journalFlags = new int[] { 44, 110, 300, 301, 310, 311, 315, 316, 317 };

        public TransferTests()
        {
            // B is created before A because TestDb.Create leaves the last created name in the
            // program's static database name, so the source ends as the current database.
            TestDb.Create(B);
            TestDb.Create(A);
            // The transfer command logs in as ADMIN with pw; the wrong-password test depends on
            // this row to have its login refused.
            Exec(A, "insert into sml_user_list (user_code, user_name, user_password) values ('ADMIN', 'admin', 'pw')");
            // Four source customers against one in the target: option 0 should end with four
            // there, option 1 adds the three missing ones, and option 2 only rewrites C01.
            Exec(A, "insert into ar_customer (code, name_1, status) values ('C01', 'Cust1', 0), ('C02', 'Cust2', 0), ('C05', 'Cust5', 0), ('C07', 'Cust7', 0)");
            Exec(A, "insert into ar_customer_detail (ar_code, branch_type, branch_code) values ('C01', 0, '00000')");
            Exec(A, "insert into ic_inventory (code, name_1, unit_standard, item_type) values ('A001', 'Item1', 'PCS', 0)");
            Exec(A, "insert into ic_unit_use (ic_code, code, stand_value, divide_value) values ('A001', 'PCS', 1, 1)");
            // A sale invoice (44), an AR deposit (110), petty cash issue and return (300, 301) and
            // the goods receipts and their notes (310, 311, 315, 316, 317), each with its journal.
            foreach (int transFlag in _journalFlags)
            {
                // Each document number is D followed by its flag, such as D44, all in format SI
                // and dated inside the transfer's January range.
                _document(transFlag, "D" + transFlag.ToString(), "SI");
            }
            // The target already has C01 under the name Old, which shows whether a run replaced or
            // kept an existing row.
            Exec(B, "insert into ar_customer (code, name_1, status) values ('C01', 'Old', 0)");
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so both databases are dropped here and rebuilt
        /// by the constructor for the next one.
        /// </summary>
        public void Dispose()
        {
            TestDb.Drop(A);
            TestDb.Drop(B);
        }

        /// <summary>
        /// Writes one complete document into the source: a header of 200 before VAT, 14 VAT at rate
        /// 7 and 214 in total, two detail lines of 100, one AP/AR detail row, a journal of 214 on
        /// each side and two journal lines debiting 1100 and crediting 4100.
        /// </summary>
        static void _document(int transFlag, string docNo, string format)
        {
            Exec(A, "insert into ic_trans (doc_no, trans_flag, trans_type, doc_date, doc_time, doc_format_code, cust_code, last_status, vat_type, vat_rate, total_value, total_before_vat, total_vat_value, total_amount) values ('" + docNo + "', " + transFlag + ", 2, '2024-01-15', '10:00', '" + format + "', 'C01', 0, 0, 7, 200, 200, 14, 214)");
            Exec(A, "insert into ic_trans_detail (doc_no, trans_flag, doc_date, item_code, unit_code, qty, price, sum_amount, stand_value, divide_value, line_number, last_status) values ('" + docNo + "', " + transFlag + ", '2024-01-15', 'A001', 'PCS', 1, 100, 100, 1, 1, 0, 0), ('" + docNo + "', " + transFlag + ", '2024-01-15', 'A001', 'PCS', 1, 100, 100, 1, 1, 1, 0)");
            Exec(A, "insert into ap_ar_trans_detail (doc_no, trans_flag, doc_date, cust_code) values ('" + docNo + "', " + transFlag + ", '2024-01-15', 'C01')");
            Exec(A, "insert into gl_journal (doc_no, trans_flag, doc_date, doc_format_code, debit, credit) values ('" + docNo + "', " + transFlag + ", '2024-01-15', '" + format + "', 214, 214)");
            Exec(A, "insert into gl_journal_detail (doc_no, trans_flag, doc_date, account_code, debit, credit, line_number) values ('" + docNo + "', " + transFlag + ", '2024-01-15', '1100', 214, 0, 0), ('" + docNo + "', " + transFlag + ", '2024-01-15', '4100', 0, 214, 1)");
        }

        /// <summary>
        /// The framework reports failure as text, so any non-empty answer fails the test and shows
        /// the database message.
        /// </summary>
        static void Exec(string database, string sql)
        {
            Assert.Equal("", new global::MyLib._myFrameWork()._queryInsertOrUpdate(database, sql));
        }

        /// <summary>
        /// Returns the first table of the result, which is enough because every caller sends a
        /// single select.
        /// </summary>
        static DataTable Query(string database, string sql)
        {
            return new global::MyLib._myFrameWork()._query(database, sql).Tables[0];
        }

        /// <summary>
        /// Gives null when no row comes back; a SQL null in the first cell becomes an empty string
        /// through DBNull's ToString.
        /// </summary>
        static string Scalar(string database, string sql)
        {
            DataTable table = Query(database, sql);
            return (table.Rows.Count == 0) ? null : table.Rows[0][0].ToString();
        }

        /// <summary>
        /// Builds the arguments in the order verb, source, target, option, first and last document
        /// date, user and password, then any extra switches; Transfer(0, null, "--doc-t") passes
        /// nine arguments ending in --doc-t. When errors is null, a non-zero result fails the test
        /// with the captured standard error as its message.
        /// </summary>
        static int Transfer(int option, string errors = null, params string[] extra)
        {
            string[] args = new string[] { "transfer", A, B, option.ToString(), "2024-01-01", "2024-01-31", "ADMIN", "pw" };
            if (extra.Length > 0)
            {
                string[] all = new string[args.Length + extra.Length];
                args.CopyTo(all, 0);
                extra.CopyTo(all, args.Length);
                args = all;
            }
            // Standard error is put back in finally, so a throwing run or a failed assertion does
            // not leave later tests writing into this StringWriter.
            TextWriter error = Console.Error;
            StringWriter capture = new StringWriter();
            Console.SetError(capture);
            try
            {
                int result = global::ErpMain.TransferCommand.Run(args);
                if (errors == null)
                {
                    Assert.True(result == 0, capture.ToString());
                }
                return result;
            }
            finally
            {
                Console.SetError(error);
            }
        }

        [Fact]
        public void OptionZeroReplacesAndAddsEverything()
        {
            Transfer(0);
            // Running twice shows that a second replace over rows already in the target leaves the
            // same counts, such as two detail lines for D44 and not four.
            Transfer(0);

            Assert.Equal("Cust1", Scalar(B, "select name_1 from ar_customer where code = 'C01'"));
            Assert.Equal("4", Scalar(B, "select count(*) from ar_customer"));
            Assert.Equal("00000", Scalar(B, "select branch_code from ar_customer_detail where ar_code = 'C01'"));
            Assert.Equal("Item1", Scalar(B, "select name_1 from ic_inventory where code = 'A001'"));
            Assert.Equal("1", Scalar(B, "select count(*) from ic_unit_use where ic_code = 'A001'"));
            Assert.Equal("214", Scalar(B, "select total_amount::int from ic_trans where doc_no = 'D44' and trans_flag = 44"));
            Assert.Equal("2", Scalar(B, "select count(*) from ic_trans_detail where doc_no = 'D44' and trans_flag = 44"));
            // Each entry reads flag:journals:journal lines, so 44:1:2 means D44 arrived with its
            // one journal and both of its lines.
            Assert.Equal("44:1:2 110:1:2 300:1:2 301:1:2 310:1:2 311:1:2 315:1:2 316:1:2 317:1:2",
                Scalar(B, "select string_agg(trans_flag || ':' || (select count(*) from gl_journal j where j.doc_no = t.doc_no and j.trans_flag = t.trans_flag) || ':' || (select count(*) from gl_journal_detail j where j.doc_no = t.doc_no and j.trans_flag = t.trans_flag), ' ' order by trans_flag) from ic_trans t"));
            Assert.Equal("1", Scalar(B, "select count(*) from ap_ar_trans_detail where doc_no = 'D110'"));
        }

        [Fact]
        public void OptionOneAddsOnlyWhatTheTargetLacks()
        {
            // The same item and unit cost 50 in the source and 45 in the target; option 1 must
            // leave 45 as the only row.
            Exec(A, "insert into ic_inventory_price_formula (ic_code, unit_code, price_1) values ('A001', 'PCS', '50')");
            Exec(B, "insert into ic_inventory_price_formula (ic_code, unit_code, price_1) values ('A001', 'PCS', '45')");
            Transfer(1);

            // C01 already exists in the target, so it keeps Old; C02 is missing there and arrives.
            Assert.Equal("Old", Scalar(B, "select name_1 from ar_customer where code = 'C01'"));
            Assert.Equal("Cust2", Scalar(B, "select name_1 from ar_customer where code = 'C02'"));
            Assert.Equal("2", Scalar(B, "select count(*) from ic_trans_detail where doc_no = 'D44'"));
            Assert.Equal("45", Scalar(B, "select string_agg(price_1, ',') from ic_inventory_price_formula"));
        }

        [Fact]
        public void OptionTwoReplacesOnlyWhatTheTargetHas()
        {
            // The target has only C01 and no documents, so option 2 rewrites C01 and adds nothing,
            // leaving the counts at 1 and 0.
            Transfer(2);

            Assert.Equal("Cust1", Scalar(B, "select name_1 from ar_customer where code = 'C01'"));
            Assert.Equal("1", Scalar(B, "select count(*) from ar_customer"));
            Assert.Equal("0", Scalar(B, "select count(*) from ic_trans"));
        }

        [Fact]
        public void CodeRangesKeepEveryRange()
        {
            // Two ranges in one switch: C01 to C02 takes C01 and C02, C05 to C06 takes C05 because
            // there is no C06, and C07 falls outside both.
            Transfer(0, null, "--codes", "C01:C02,C05:C06");

            Assert.Equal("C01,C02,C05", Scalar(B, "select string_agg(code, ',' order by code) from ar_customer"));
        }

        [Fact]
        public void SqlErrorOfTheTargetIsReported()
        {
            // Without name_1 the target rejects the customer write, so the command must return 1
            // and print the database error naming the column.
            Exec(B, "alter table ar_customer drop column name_1");
            TextWriter error = Console.Error;
            StringWriter capture = new StringWriter();
            Console.SetError(capture);
            int result;
            try
            {
                // Run is called directly rather than through Transfer, which would fail the test
                // on the non-zero result.
                result = global::ErpMain.TransferCommand.Run(new string[] { "transfer", A, B, "0", "2024-01-01", "2024-01-31", "ADMIN", "pw" });
            }
            finally
            {
                Console.SetError(error);
            }
            Assert.Equal(1, result);
            Assert.Contains("Error Transfer : ", capture.ToString());
            Assert.Contains("name_1", capture.ToString());
            // With the column gone only the row can be checked: C01 must still be in the target,
            // mapped to Old or gone so that a failure reads clearly.
            Assert.Equal("Old", Query(B, "select * from ar_customer where code = 'C01'").Rows.Count == 1 ? "Old" : "gone");
        }

        [Fact]
        public void WrongPasswordStopsBeforeAnyRowMoves()
        {
            TextWriter error = Console.Error;
            StringWriter capture = new StringWriter();
            Console.SetError(capture);
            try
            {
                Assert.Equal(1, global::ErpMain.TransferCommand.Run(new string[] { "transfer", A, B, "0", "2024-01-01", "2024-01-31", "ADMIN", "bad" }));
            }
            finally
            {
                Console.SetError(error);
            }
            Assert.Contains("login refused", capture.ToString());
            // The target still holds only its own customer, so nothing was written before the
            // login was refused.
            Assert.Equal("1", Scalar(B, "select count(*) from ar_customer"));
        }

        [Fact]
        public void DocTKeepsOnlySalesOfFormatsMarkedT()
        {
            // ST is the only format marked T; the constructor's documents use SI, which has no
            // format row here.
            Exec(A, "insert into erp_doc_format (code, name_1, screen_code, format, form_code_5) values ('ST', 'Sale T', 'SI', '@YYMM-####', 'T')");
            _document(44, "T44", "ST");
            // With --doc-t only T44 of the sales reaches the target; the later run without the
            // switch then adds D44 beside it.
            Transfer(0, null, "--doc-t");
            Assert.Equal("T44", Scalar(B, "select string_agg(doc_no, ',' order by doc_no) from ic_trans where trans_flag = 44"));
            Transfer(0);
            Assert.Equal("D44,T44", Scalar(B, "select string_agg(doc_no, ',' order by doc_no) from ic_trans where trans_flag = 44"));
        }

        [Fact]
        public void DocTKeepsTheJournalsOfDocumentsBehindAPageOfOtherFormats()
        {
            Exec(A, "insert into erp_doc_format (code, name_1, screen_code, format, form_code_5) values ('ST', 'Sale T', 'SI', '@YYMM-####', 'T')");
            foreach (int transFlag in new int[] { 40, 110, 300, 310 })
            {
                // A whole page (100) of documents of another format sorts before the T document.
                Exec(A, "insert into ic_trans (doc_no, trans_flag, doc_date, doc_format_code, cust_code, last_status) select 'A' || n, " + transFlag + ", '2024-01-15', 'SI', 'C01', 0 from generate_series(100, 199) n");
                _document(transFlag, "T" + transFlag.ToString(), "ST");
            }
            Transfer(0, null, "--doc-t");
            // Exactly one entry per flag with one journal each: only the four T documents arrive,
            // the D documents of format SI stay behind, and none loses its journal because of the
            // page of A documents sorted before it.
            Assert.Equal("40:1 110:1 300:1 310:1", Scalar(B, "select string_agg(trans_flag || ':' || (select count(*) from gl_journal j where j.doc_no = t.doc_no and j.trans_flag = t.trans_flag), ' ' order by trans_flag) from ic_trans t"));
        }

        [Fact]
        public void BankTransfersInAndOutSharingANumberKeepTheirOwnLines()
        {
            _document(420, "BT1", "SI");
            _document(422, "BT1", "SI");
            Exec(A, "delete from ic_trans_detail where doc_no = 'BT1' and trans_flag = 422 and line_number = 1");
            Transfer(0);
            Assert.Equal("420:2 422:1", Scalar(B, "select string_agg(trans_flag || ':' || lines, ' ' order by trans_flag) from (select trans_flag, count(*) as lines from ic_trans_detail where doc_no = 'BT1' group by trans_flag) as d"));
        }

        [Fact]
        public void EveryDocumentFamilyAndMasterTableMoves()
        {
            int[] icFlags = new int[] { 6, 8, 10, 11, 12, 14, 16, 36, 40, 46, 48, 52, 56, 58, 60, 70, 72, 87, 89, 91, 93, 97, 99, 101, 103, 250, 252, 254, 260, 262, 264, 405, 406, 410, 411, 412, 413, 416, 418, 420, 422, 451, 452, 453, 456, 461, 462 };
            foreach (int transFlag in icFlags)
            {
                _document(transFlag, "D" + transFlag.ToString(), "SI");
            }
            foreach (int transFlag in new int[] { 19, 213, 235, 239 })
            {
                // Holds the first three values of each insert, for example 'P19', 19, '2024-01-15'
                // for number, flag and date.
                string docNo = "'P" + transFlag.ToString() + "', " + transFlag.ToString() + ", '2024-01-15'";
                Exec(A, "insert into ap_ar_trans (doc_no, trans_flag, doc_date, doc_format_code, cust_code, last_status) values (" + docNo + ", 'SI', 'C01', 0)");
                Exec(A, "insert into ap_ar_trans_detail (doc_no, trans_flag, doc_date, billing_no) values (" + docNo + ", 'D44')");
                Exec(A, "insert into gl_journal (doc_no, trans_flag, doc_date, doc_format_code, debit, credit) values (" + docNo + ", 'SI', 100, 100)");
            }
            foreach (string table in new string[] { "gl_journal_vat_buy", "gl_journal_vat_sale", "cb_trans", "cb_trans_detail", "gl_wht_list", "gl_wht_list_detail", "ic_trans_shipment" })
            {
                // Copies the number and flag of every source document into each of these tables,
                // one row per document and table.
                Exec(A, "insert into " + table + " (doc_no, trans_flag) select doc_no, trans_flag from ic_trans union all select doc_no, trans_flag from ap_ar_trans");
            }
            Exec(A, "insert into erp_doc_format (code, name_1, screen_code, format, form_code_5) values ('JV', 'Journal', 'JV', '@YYMM-####', 'T')");
            // A journal of flag 0 with no document behind it; it counts in the gl_journal
            // comparison below, because flag 0 is not excluded there.
            Exec(A, "insert into gl_journal (doc_no, trans_flag, doc_date, doc_format_code, debit, credit) values ('JV001', 0, '2024-01-15', 'JV', 100, 100)");
            List<string> masterTables = new List<string>();
            // Finds every concrete subclass of MasterDataTransactionBase in the program's assembly
            // and gives its table one row keyed X1, so a new master table joins this test without
            // editing it.
            foreach (Type type in typeof(global::NorreRel.MasterData.Bank).Assembly.GetTypes())
            {
                if (type.IsAbstract == false && type.IsSubclassOf(typeof(global::NorreRel.Transaction.MasterDataTransactionBase)))
                {
                    global::NorreRel.Transaction.MasterDataTransactionBase master = (global::NorreRel.Transaction.MasterDataTransactionBase)Activator.CreateInstance(type);
                    masterTables.Add(master.TableName());
                    Exec(A, "insert into " + master.TableName() + " (" + master.PrimaryKey() + ") values ('X1')");
                }
            }

            Exec(A, "insert into ic_promotion_formula (code) values ('PR1')");
            // Two condition rows with the same code; both must arrive, as the assertion on 2 below
            // checks.
            Exec(A, "insert into ic_promotion_formula_condition (code) values ('PR1'), ('PR1')");

            Transfer(0);

            Assert.Equal("2", Scalar(B, "select count(*) from ic_promotion_formula_condition where code = 'PR1'"));
            Assert.Equal("0", Scalar(B, "select count(*) from ic_inventory_purchase_price"));
            masterTables.AddRange(new string[] { "ic_trans", "ap_ar_trans" });
            foreach (string table in masterTables)
            {
                // The table name is on both sides, so a mismatch names the failing table.
                Assert.Equal(table + ":" + Scalar(A, "select count(*) from " + table), table + ":" + Scalar(B, "select count(*) from " + table));
            }
            // Orders, their approvals and payment notices carry no journal.
            string withJournal = " where trans_flag not in (6, 8, 36, 52, 213, 235)";
            // Journals of every other flag, the flag-0 journal included, must match the source
            // count for count.
            Assert.Equal(Scalar(A, "select count(*) from gl_journal" + withJournal), Scalar(B, "select count(*) from gl_journal" + withJournal));
            Assert.Equal(Scalar(A, "select count(*) from gl_journal_detail" + withJournal), Scalar(B, "select count(*) from gl_journal_detail" + withJournal));
            // The other debts and notes of AP and AR bring their payment and its lines.
            string otherDebts = " where trans_flag in (87, 89, 91, 99, 101, 103)";
            // Each of the six flags got one cb_trans and one cb_trans_detail row from the copy
            // loop, so the target must show 6:6.
            Assert.Equal("6:6", Scalar(B, "select (select count(*) from cb_trans" + otherDebts + ") || ':' || (select count(*) from cb_trans_detail" + otherDebts + ")"));
        }

        [Fact]
        public void SaleOfFormatRBecomesTWithVatIncludedAndRaisedPrices()
        {
            // Format RS is marked R, the case this test expects SaleRDataProcess to convert to T.
            Exec(A, "insert into erp_doc_format (code, name_1, screen_code, format, form_code_5) values ('RS', 'Sale R', 'SI', '@YYMM-####', 'R')");
            // One sale of two items at 100, 200 before VAT with vat_type 0 and rate 7, and a VAT
            // sale row of base 200 and VAT 14.
            Exec(A, "insert into ic_trans (doc_no, trans_flag, doc_date, doc_format_code, cust_code, last_status, vat_type, vat_rate, tax_doc_no) values ('R0001', 44, '2024-01-20', 'RS', 'C01', 0, 0, 7, 'R0001')");
            Exec(A, "insert into ic_trans_detail (doc_no, trans_flag, doc_date, item_code, qty, price, sum_amount, stand_value, divide_value, line_number, last_status) values ('R0001', 44, '2024-01-20', 'A001', 2, 100, 200, 1, 1, 0, 0)");
            Exec(A, "insert into gl_journal_vat_sale (doc_no, trans_flag, doc_date, vat_number, base_caltax_amount, amount) values ('R0001', 44, '2024-01-20', 'R0001', 200, 14)");
            // The process is driven directly instead of through the command, so the test can add a
            // data process with its own price setting.
            global::NorreRel.DataTransfer.FENBETOConnection from = new global::NorreRel.DataTransfer.FENBETOConnection("", "ERP", "", "ADMIN", "pw", A);
            global::NorreRel.DataTransfer.FENBETOConnection to = new global::NorreRel.DataTransfer.FENBETOConnection("", "ERP", "", "ADMIN", "pw", B);
            global::MyLib._myGlobal._mainDatabase = A;
            global::NorreRel.DataTransfer.FENBETODataTransferConnection connection = new global::NorreRel.DataTransfer.FENBETODataTransferConnection() { FromConnection = from, ToConnection = to };
            Assert.True(connection.Login());
            global::NorreRel.DataTransfer.TransferProcess process = new global::NorreRel.DataTransfer.TransferProcess(from, to, new global::NorreRel.DataTransfer.TransferOption() { transferOption = 0, fromDate = "2024-01-01", toDate = "2024-01-31" });
            // Only this data process is added, with a price rise of 10%.
            process.AddDataProcess(new global::NorreRel.DataTransfer.SaleRDataProcess() { AdjustSalePricePercent = "10%" });
            string errors = "";
            // Collects every error message of the process; the test expects none.
            process.processMessageError += (message) => errors += message;
            process.Start();
            connection.LogOut();

            Assert.Equal("", errors);
            // 200 raised by 10% is 220, now with VAT included (vat_type 1): 220 × 7 / 107 = 14.39
            // VAT. The number R0001 becomes T0001 in both doc_no and tax_doc_no.
            Assert.Equal("T0001:1:T0001:220.00:14.39", Scalar(B, "select doc_no || ':' || vat_type || ':' || tax_doc_no || ':' || round(total_amount, 2) || ':' || round(total_vat_value, 2) from ic_trans where trans_flag = 44"));
            // The price 100 becomes 110, so the two items sum to 220.
            Assert.Equal("T0001:110.00:220.00", Scalar(B, "select doc_no || ':' || round(price, 2) || ':' || round(sum_amount, 2) from ic_trans_detail where trans_flag = 44"));
            // The VAT sale row takes the new number and the included split: base 220 − 14.39 =
            // 205.61.
            Assert.Equal("T0001:T0001:205.61:14.39", Scalar(B, "select doc_no || ':' || vat_number || ':' || round(base_caltax_amount, 2) || ':' || round(amount, 2) from gl_journal_vat_sale"));
        }
    }
}
