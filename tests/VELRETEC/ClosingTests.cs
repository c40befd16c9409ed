/*
 * Tests the year-end close of the general ledger. A small 2024 ledger with one income entry and
 * one expense entry is closed into retained earnings, first through the journal summary screen and
 * then through the older close-account wizard. Each run is saved, reloaded, edited and checked row
 * by row in the database. Tests at the process level cover stock closing, the netting of an
 * account closed twice, and opening balances. Every test gets its own database from the
 * constructor and loses it in Dispose. MessageBoxCloser collects the texts of message boxes, and
 * an empty list is taken to mean a save raised no complaint.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using global::VELRETEC.JournalSummary;
using Xunit;

namespace Tests.VELRETEC
{
    /// <summary>The closing-accounts document (J1): process, save, reload; unbalanced totals.</summary>
    public class ClosingTests : IDisposable
    {
        /// <summary>
        /// Name of this test's own database; xUnit builds a new instance for each test, so every
        /// test starts from the same ledger.
        /// </summary>
        string _db;

        public ClosingTests()
        {
            _db = Tests.TestDb.Create(GlData.Name("t_gl_close"));
            // The logs database is pointed at the test database so that the erp_logs rows written
            // by a save can be counted here.
            global::MyLib._myGlobal._logsDatabaseName = _db;
            GlData.Periods(_db);
            GlData.Account(_db, "1100", "เงินสด", 0, 0);
            GlData.Account(_db, "3300", "กำไรสะสม", 2, 1);
            GlData.Account(_db, "4100", "รายได้", 3, 1);
            GlData.Account(_db, "5100", "ค่าใช้จ่าย", 4, 0);
            // Worked ledger for 2024: income account 4100 is credited 1,000 against cash, and
            // expense account 5100 is debited 600 against cash. A close therefore debits 4100 by
            // 1,000, credits 5100 by 600 and credits the 400 profit to 3300.
            GlData.Line(_db, "JV1", "2024-03-05", "1100", 1000, 0);
            GlData.Line(_db, "JV1", "2024-03-05", "4100", 0, 1000);
            GlData.Line(_db, "JV2", "2024-04-05", "5100", 600, 0);
            GlData.Line(_db, "JV2", "2024-04-05", "1100", 0, 600);
        }

        public void Dispose()
        {
            // The logs database name is a static shared with later tests, so it is set back to erp
            // before the test database is dropped.
            global::MyLib._myGlobal._logsDatabaseName = "erp";
            Tests.TestDb.Drop(_db);
        }

        /// <summary>The closing screen shown on the form, its summary worked out for 2024.</summary>
        static JournalSummaryScreenControl _fill(Form form, JournalSummaryControl control)
        {
            // The control is put on a shown form and pending window messages are run before its
            // inner screen fields are read and set.
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            JournalSummaryScreenControl screen = Screen.Field<JournalSummaryScreenControl>(control, "journalSummaryScreenControl");
            // The document date, the book and the range all fall in 2024; the document number is
            // given only as the format code SJV, which the screen turns into a numbered document.
            screen.journalSummaryScreenTop._setDataDate(_g.d.gl_journal_summary._doc_date, new DateTime(2024, 12, 31));
            screen.journalSummaryScreenTop._setDataStr(_g.d.gl_journal_summary._book_code, "JV");
            screen.journalSummaryScreenTop._setDataDate(_g.d.gl_journal_summary._from_date, new DateTime(2024, 1, 1));
            screen.journalSummaryScreenTop._setDataDate(_g.d.gl_journal_summary._to_date, new DateTime(2024, 12, 31));
            screen.journalSummaryScreenTop._setDataStr(_g.d.gl_journal_summary._doc_no, "SJV");
            global::VELRETEC.AccountCloseWizard._closeAccountScreenTop top = Screen.Field<global::VELRETEC.AccountCloseWizard._closeAccountScreenTop>(screen, "_closeAccountScreenTop");
            // Closing condition 1 is type 1, with accounts 4100 and 5100 listed with a comma and
            // closed into 3300.
            top._setComboBox("close_account_type_1", 1);
            top._setDataStr("close_from_account_1", "4100,5100");
            top._setDataStr("close_to_account_1", "3300");
            // Screen.Call runs process by name, which builds the closing journal into the screen's
            // journal grid.
            Screen.Call(screen, "process");
            return screen;
        }

        [Fact]
        public void AClosingSummaryClosesIncomeAndExpenseIntoRetainedEarningsAndReloads()
        {
            using (Form form = new Form())
            using (MessageBoxCloser boxes = new MessageBoxCloser())
            {
                JournalSummaryControl control = new JournalSummaryControl();
                JournalSummaryScreenControl screen = _fill(form, control);
                string docNo = screen.journalSummaryScreenTop._getDataStr(_g.d.gl_journal_summary._doc_no);
                // The format code came back as a numbered document, with 2412 matching the year
                // and month of the document date.
                Assert.Equal("SJV2412-0001", docNo);

                global::MyLib._myGrid journal = screen._glCloseAccountControl._glDetail._glDetailGrid;
                Assert.Equal(3, journal._rowData.Count);
                // Three journal rows in the order 3300, 4100, 5100, each written as code, debit
                // and credit, as the worked ledger gives.
                Assert.Equal("3300 0 400|4100 1000 0|5100 0 600", _lines(journal));

                // saveData is called by name; an empty box list afterwards shows that it passed
                // its checks.
                Screen.Call(control, "saveData");
                Assert.Empty(boxes.Texts);
                Assert.Equal(1L, Convert.ToInt64(GlData.Query("select count(*) from gl_journal_summary").Rows[0][0]));
                DataTable header = GlData.Query("select journal_type, debit, credit, doc_format_code, period_number, account_year from gl_journal where doc_no = '" + docNo + "'");
                Assert.Equal(1, header.Rows.Count);
                // The closing journal is saved with journal type 2, and both of its totals are
                // 1,000: 4100's debit of 1,000 on one side, and 400 plus 600 on the other.
                Assert.Equal(2, Convert.ToInt32(header.Rows[0]["journal_type"]));
                Assert.Equal(1000m, Convert.ToDecimal(header.Rows[0]["debit"]));
                Assert.Equal(1000m, Convert.ToDecimal(header.Rows[0]["credit"]));
                Assert.Equal("SJV", header.Rows[0]["doc_format_code"].ToString());
                // A document date of 31 December falls in period number 12 of the periods set up
                // in the constructor.
                Assert.Equal(12, Convert.ToInt32(header.Rows[0]["period_number"]));
                Assert.Equal(3L, Convert.ToInt64(GlData.Query("select count(*) from gl_journal_detail where doc_no = '" + docNo + "'").Rows[0][0]));
                DataTable log = GlData.Query("select function_code, menu_name from erp_logs");
                Assert.Equal(1, log.Rows.Count);
                // The first save logs function code 1; the edit below adds code 2.
                Assert.Equal("1", log.Rows[0]["function_code"].ToString());

                // The save cleared the screen; loading the document from the list brings it back.
                Assert.Equal(0, journal._rowData.Count);
                // The list row is keyed by the table name and the doc_no field name joined with a
                // dot; loadToScreen returns true here once the saved document is shown again.
                global::MyLib.GridRowData row = new global::MyLib.GridRowData();
                row[_g.d.gl_journal_summary._table + "." + _g.d.gl_journal_summary._doc_no] = docNo;
                Assert.True((bool)Screen.Call(control, "loadToScreen", row, "", true));
                Assert.Equal("3300 0 400|4100 1000 0|5100 0 600", _lines(journal));
                Assert.Equal(docNo, screen.journalSummaryScreenTop._getDataStr(_g.d.gl_journal_summary._doc_no));
                // The closing conditions are stored with the document and come back on load, not
                // only the journal lines.
                Assert.Equal("4100,5100", Screen.Field<global::VELRETEC.AccountCloseWizard._closeAccountScreenTop>(screen, "_closeAccountScreenTop")._getDataStr("close_from_account_1"));

                // Saving the loaded document again replaces it (an edit), and logs the edit.
                typeof(global::MyLib._ManageTransData).GetField("_mode", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(control, 2);
                // With the mode set to 2 the next save runs as an edit; the changed remark shows
                // that the stored row was replaced.
                screen.journalSummaryScreenTop._setDataStr(_g.d.gl_journal_summary._remark, "แก้ไข");
                Screen.Call(control, "saveData");
                Assert.Empty(boxes.Texts);
                DataTable summary = GlData.Query("select remark, creator_code, create_datetime, last_editor_code from gl_journal_summary");
                Assert.Equal(1, summary.Rows.Count);
                Assert.Equal("แก้ไข", summary.Rows[0]["remark"].ToString());
                // Only the year is checked because the create time comes from the first save in
                // this run; the Thai-culture test checks the exact value.
                Assert.Equal(DateTime.Now.Year, Convert.ToDateTime(summary.Rows[0]["create_datetime"]).Year);
                // Still one header and three detail rows, so the edit replaces the journal instead
                // of adding a second one.
                Assert.Equal(1L, Convert.ToInt64(GlData.Query("select count(*) from gl_journal where doc_no = '" + docNo + "'").Rows[0][0]));
                Assert.Equal(3L, Convert.ToInt64(GlData.Query("select count(*) from gl_journal_detail where doc_no = '" + docNo + "'").Rows[0][0]));
                // Ordering by roworder gives the log rows in the order they were written: the add,
                // then the edit.
                Assert.Equal("1,2", string.Join(",", GlData.Query("select function_code from erp_logs order by roworder").Rows.Cast<DataRow>().Select(r => r[0].ToString())));
            }
        }

        [Fact]
        public void AnUnbalancedSummaryIsNotSaved()
        {
            using (Form form = new Form())
            using (MessageBoxCloser boxes = new MessageBoxCloser())
            {
                JournalSummaryControl control = new JournalSummaryControl();
                JournalSummaryScreenControl screen = _fill(form, control);
                // Adding 5 to the adjusting debit of the first summary row leaves total debits 5
                // above total credits, so the save has to refuse.
                screen.journalSummaryDetailGrid._cellUpdate(0, _g.d.gl_journal_summary_detail._adjust_debit, 5m, true);
                Screen.Call(control, "saveData");
                Assert.Single(boxes.Texts);
                // The single box text begins with Fail, and check() returns the unbalanced-totals
                // message directly.
                Assert.StartsWith("Fail", boxes.Texts[0]);
                Assert.Equal("ยอด เดบิต เครดิต ไม่เท่ากัน", screen.check());
                // Neither a summary row nor a type 2 journal is in the database, so nothing of the
                // refused save remains.
                Assert.Equal(0L, Convert.ToInt64(GlData.Query("select count(*) from gl_journal_summary").Rows[0][0]));
                Assert.Equal(0L, Convert.ToInt64(GlData.Query("select count(*) from gl_journal where journal_type = 2").Rows[0][0]));
            }
        }

        [Fact]
        public void TheOldWizardReadsItsConditionsAndSavesBothJournals()
        {
            using (Form form = new Form())
            using (MessageBoxCloser boxes = new MessageBoxCloser())
            {
                // The older wizard has a separate document screen and condition screen, and each
                // is reached by its field name.
                global::VELRETEC.AccountCloseWizard.JournalCloseAccountControl control = new global::VELRETEC.AccountCloseWizard.JournalCloseAccountControl();
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();
                global::MyLib._myScreen doc = Screen.Field<global::MyLib._myScreen>(control, "closeAccountDocScreenTop1");
                doc._setDataDate(_g.d.gl_journal_summary._doc_date, new DateTime(2024, 12, 31));
                doc._setDataStr(_g.d.gl_journal_summary._book_code, "JV");
                doc._setDataStr(_g.d.gl_journal_summary._doc_no, "SJV");
                // docNo is read after SJV is set, so it holds whatever number the screen made of
                // the format code.
                string docNo = doc._getDataStr(_g.d.gl_journal_summary._doc_no);
                global::MyLib._myScreen top = Screen.Field<global::MyLib._myScreen>(control, "_closeAccountScreenTop1");
                // This screen takes its range in process_from_date and process_to_date instead of
                // from_date and to_date.
                top._setDataDate(_g.d.gl_journal_summary._process_from_date, new DateTime(2024, 1, 1));
                top._setDataDate(_g.d.gl_journal_summary._process_to_date, new DateTime(2024, 12, 31));
                top._setComboBox("close_account_type_1", 1);
                top._setDataStr("close_from_account_1", "4100,5100");
                top._setDataStr("close_to_account_1", "3300");
                Screen.Call(control, "process");
                // The save button's click handler is called directly, with a null sender.
                Screen.Call(control, "_saveButton_Click", null, EventArgs.Empty);
                Assert.Empty(boxes.Texts);
                Assert.Equal(1L, Convert.ToInt64(GlData.Query("select count(*) from gl_journal_summary").Rows[0][0]));
                // Ordering by doc_no puts the closing journal before the one whose number has -0
                // appended.
                DataTable journals = GlData.Query("select doc_no, journal_type, doc_date, debit, credit from gl_journal order by doc_no");
                Assert.Equal(2, journals.Rows.Count);
                Assert.Equal(docNo, journals.Rows[0]["doc_no"].ToString());
                Assert.Equal(2, Convert.ToInt32(journals.Rows[0]["journal_type"]));
                Assert.Equal(1000m, Convert.ToDecimal(journals.Rows[0]["debit"]));
                // The second journal, docNo followed by -0, is type 3 and is dated 1 January 2025,
                // the day after the range ends.
                Assert.Equal(docNo + "-0", journals.Rows[1]["doc_no"].ToString());
                Assert.Equal(3, Convert.ToInt32(journals.Rows[1]["journal_type"]));
                Assert.Equal(new DateTime(2025, 1, 1), Convert.ToDateTime(journals.Rows[1]["doc_date"]));
                // PostgreSQL's trim_scale drops trailing zeros, so the query text matches the 0.##
                // form that _lines uses.
                Assert.Equal("3300 0 400|4100 1000 0|5100 0 600", string.Join("|", GlData.Query("select account_code || ' ' || trim_scale(debit) || ' ' || trim_scale(credit) from gl_journal_detail where doc_no = '" + docNo + "' order by account_code").Rows.Cast<DataRow>().Select(r => r[0].ToString())));
            }
        }

        [Fact]
        public void AnEditSavedUnderTheThaiCultureKeepsTheCreateTime()
        {
            using (Form form = new Form())
            using (MessageBoxCloser boxes = new MessageBoxCloser())
            {
                JournalSummaryControl control = new JournalSummaryControl();
                JournalSummaryScreenControl screen = _fill(form, control);
                // The list row is built before saving because the save clears the screen, and the
                // document number with it.
                global::MyLib.GridRowData row = new global::MyLib.GridRowData();
                row[_g.d.gl_journal_summary._table + "." + _g.d.gl_journal_summary._doc_no] = screen.journalSummaryScreenTop._getDataStr(_g.d.gl_journal_summary._doc_no);
                Screen.Call(control, "saveData");
                // A fixed create time is written straight into the table, so the check after the
                // edit does not depend on the clock.
                GlData.Exec(_db, "update gl_journal_summary set create_datetime = '2024-12-31 10:20:30'");
                Screen.Call(control, "loadToScreen", row, "", true);
                typeof(global::MyLib._ManageTransData).GetField("_mode", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(control, 2);
                System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // th-TH uses the Thai Buddhist calendar by default, in which 2024 is 2567; the
                // edit must not pass the stored create time through that calendar.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
                try
                {
                    Screen.Call(control, "saveData");
                }
                finally
                {
                    // The culture is restored in finally, so later tests run under the original
                    // culture even if the save throws.
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
                Assert.Empty(boxes.Texts);
                // The exact second comes back, so the edit kept the create time as it was stored.
                Assert.Equal(new DateTime(2024, 12, 31, 10, 20, 30), Convert.ToDateTime(GlData.Query("select create_datetime from gl_journal_summary").Rows[0][0]));
            }
        }

        /// <summary>The closing journal of CloseAccountProcess for 2024, one condition after another.</summary>
        static string _closingJournal(decimal stock, params global::VELRETEC.AccountCloseWizard.CloseAccountCondition[] conditions)
        {
            // Account 1150 is the only product balance passed in, and it carries the counted stock
            // figure the test gives.
            global::VELRETEC.AccountCloseWizard.CloseAccountProcess process = new global::VELRETEC.AccountCloseWizard.CloseAccountProcess(new global::VELRETEC.AccountCloseWizard.TrialBalanceDataManager(), new DateTime(2024, 1, 1), new DateTime(2024, 12, 31), conditions.ToList(), new System.Collections.Generic.List<global::VELRETEC.AccountCloseWizard.ProductBalanceAccountCode> { new global::VELRETEC.AccountCloseWizard.ProductBalanceAccountCode { AccountCode = "1150", BalanceAmount = stock } });
            process.Process();
            // Each result line is written as code, debit and credit with 0.##, and the lines are
            // joined with | in the order the process returns them.
            return string.Join("|", process.CloseAccountResult.Select(j => j.AccountCode + " " + j.Debit.ToString("0.##") + " " + j.Credit.ToString("0.##")));
        }

        [Fact]
        public void StockIsClosedDownToTheInventoryFigureAgainstTheTarget()
        {
            // Stock booked at 1,200, counted at 1,000: 200 comes off the stock account, and the
            // target takes it on the debit side, whatever the target's own balance mode.
            GlData.Account(_db, "1150", "สินค้าคงเหลือ", 0, 0);
            GlData.Account(_db, "5000", "ต้นทุนขาย", 4, 0);
            // Moving 1,200 from cash into stock leaves 1150 with a debit balance of 1,200 against
            // a counted 1,000, so 200 has to be credited off.
            GlData.Line(_db, "JV3", "2024-05-05", "1150", 1200, 0);
            GlData.Line(_db, "JV3", "2024-05-05", "1100", 0, 1200);
            // The range 1150:1150 covers only account 1150; the type 2 condition names only a
            // target and works from the product balance.
            global::VELRETEC.AccountCloseWizard.CloseAccountCondition byRange = new global::VELRETEC.AccountCloseWizard.CloseAccountCondition { CloseAccountType = 1, CloseAccountCode = "1150:1150", CloseToAccount = "5000" };
            global::VELRETEC.AccountCloseWizard.CloseAccountCondition byStock = new global::VELRETEC.AccountCloseWizard.CloseAccountCondition { CloseAccountType = 2, CloseToAccount = "3300" };
            Assert.Equal("1150 0 200|5000 200 0", _closingJournal(1000m, byRange));
            Assert.Equal("1150 0 200|3300 200 0", _closingJournal(1000m, byStock));
            // A stock condition after a range that already closed the stock into the same target
            // adds nothing more.
            byRange.CloseToAccount = "3300";
            // Both conditions now close 1150 into 3300, and the result holds a single 200 rather
            // than 400.
            Assert.Equal("1150 0 200|3300 200 0", _closingJournal(1000m, byRange, byStock));
        }

        [Fact]
        public void AnAccountClosedTwiceIntoOneTargetKeepsItsDebitSide()
        {
            global::VELRETEC.AccountCloseWizard.CloseAccount close = new global::VELRETEC.AccountCloseWizard.CloseAccount();
            // A debit of 100 and then a credit of 30 for 5100 are netted on one detail: 100 − 30 =
            // 70 on the debit side, with credit 0.
            close.addDetailStruct("5100", 0, 100m, 0m);
            close.addDetailStruct("5100", 0, 0m, 30m);
            Assert.Equal(70m, close.closeAccountDetail[0]._debit);
            Assert.Equal(0m, close.closeAccountDetail[0]._credit);
        }

        [Fact]
        public void OpeningEntriesDatedOnTheStartDateAreInTheOpeningBalance()
        {
            // These entries are dated 1 January, the first day of the range being read.
            GlData.Line(_db, "OB1", "2024-01-01", "1100", 5000, 0, 1);
            GlData.Line(_db, "OB1", "2024-01-01", "3300", 0, 5000, 1);
            global::VELRETEC.AccountCloseWizard.TrialBalanceData cash = new global::VELRETEC.AccountCloseWizard.TrialBalanceDataManager().GetData(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)).Find(x => x.AccountCode == "1100");
            // For cash, OB1 gives an opening balance of 5,000; the range adds 1,000 in less 600
            // out, which is 400 net on the debit side; the next balance is 5,000 + 400 = 5,400.
            Assert.Equal(5000m, cash.BalanceDebit);
            Assert.Equal(400m, cash.DebitAmount);
            Assert.Equal(5400m, cash.NextDebitAmount);
        }

        [Fact]
        public void TheOldWizardClosesStockToTheInventoryFigureOnceWhenRunTwice()
        {
            // The same stock setup as the process test above, this time entered through the old
            // wizard's grids.
            GlData.Account(_db, "1150", "สินค้าคงเหลือ", 0, 0);
            GlData.Line(_db, "JV3", "2024-05-05", "1150", 1200, 0);
            GlData.Line(_db, "JV3", "2024-05-05", "1100", 0, 1200);
            using (Form form = new Form())
            using (MessageBoxCloser boxes = new MessageBoxCloser())
            {
                global::VELRETEC.AccountCloseWizard.JournalCloseAccountControl control = new global::VELRETEC.AccountCloseWizard.JournalCloseAccountControl();
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();
                global::MyLib._myScreen top = Screen.Field<global::MyLib._myScreen>(control, "_closeAccountScreenTop1");
                top._setDataDate(_g.d.gl_journal_summary._process_from_date, new DateTime(2024, 1, 1));
                top._setDataDate(_g.d.gl_journal_summary._process_to_date, new DateTime(2024, 12, 31));
                // Type 2 closes stock, so only the target account is entered and no source
                // accounts are given.
                top._setComboBox("close_account_type_1", 2);
                top._setDataStr("close_to_account_1", "3300");
                // The stock grid holds the counted figure for each account, here 1,000 for account
                // 1150.
                global::MyLib._myGrid stock = Screen.Field<global::MyLib._myGrid>(control, "productFinalBalanceGrid");
                int row = stock._addRow();
                stock._cellUpdate(row, "account_code", "1150", true);
                stock._cellUpdate(row, "amount", 1000m, true);
                Screen.Call(control, "process");
                // A second run of process has to rebuild the journal instead of adding to it,
                // leaving one 200 line on each side.
                Screen.Call(control, "process");
                Assert.Equal("1150 0 200|3300 200 0", _lines(Screen.Field<TalviTor._glControl>(control, "_glCloseAccountControl")._glDetail._glDetailGrid));
            }
        }

        static string _lines(global::MyLib._myGrid grid)
        {
            System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
            // Reads account code, debit and credit from each grid row; the casts need the cells to
            // hold decimals, and 0.## prints 1000.00 as 1000 and 0 as 0.
            for (int row = 0; row < grid._rowData.Count; row++)
            {
                lines.Add(grid._cellGet(row, "account_code") + " " + ((decimal)grid._cellGet(row, "debit")).ToString("0.##") + " " + ((decimal)grid._cellGet(row, "credit")).ToString("0.##"));
            }
            // Rows are joined with | in grid order, the same form that _closingJournal and the
            // trim_scale query produce.
            return string.Join("|", lines.ToArray());
        }
    }
}
