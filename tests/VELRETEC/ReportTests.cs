/*
 * Builds the general-ledger reports over a few journal rows and checks the tab-separated lines
 * they export. Each test writes accounts and journal lines through GlData. _build then puts the
 * from and to dates on a condition form, stores that form in the report's private condition field
 * by reflection, and hands over to _export. _export builds the report into a temporary text file
 * and returns its lines. Some reports format amounts as "1.000,00" and others as "1,000.00", so
 * each assertion uses its report's own form. Each test instance gets its own database, which
 * Dispose drops.
 */
using System;
using System.IO;
using System.Windows.Forms;
using global::SMLReport._report;
using Xunit;

namespace Tests.VELRETEC
{
    /// <summary>The GL reports (J6-J11) built on a small ledger and written out as text.</summary>
    public class ReportTests : IDisposable
    {
        string _db;

        public ReportTests()
        {
            _db = Tests.TestDb.Create(GlData.Name("t_gl_report"));
            GlData.Periods(_db);
        }

        public void Dispose()
        {
            Tests.TestDb.Drop(_db);
        }

        /// <summary>Sets the report's condition form, builds the report to a text file, returns its lines.</summary>
        static string[] _build(_viewReport report, string conditionField, _conditionForm condition, DateTime from, DateTime to)
        {
            // The dates go on the condition form's screen before the form is attached, so the
            // report builds with them as set.
            condition._screen._setDataDate(_g.d.resource_report._from_date, from);
            condition._screen._setDataDate(_g.d.resource_report._to_date, to);
            Type type = report.GetType();
            System.Reflection.FieldInfo field = null;
            // Type.GetField with NonPublic does not return private fields declared on a base
            // class, so the loop walks up BaseType until one declaring type has the field.
            while (field == null && type != null)
            {
                field = type.GetField(conditionField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                type = type.BaseType;
            }
            // The report keeps the prepared form in its condition field, in place of the one it
            // would otherwise hold.
            field.SetValue(report, condition);
            return _export(report);
        }

        static string[] _export(_viewReport report)
        {
            // A GUID in the file name keeps tests that export at the same time from sharing a
            // file.
            string file = Path.Combine(Path.GetTempPath(), "t_gl_report_" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                report._view1._exportFileName = file;
                report._view1._buildReport(_reportType._export);
                // The load thread's success flag is checked before the file is read.
                Assert.True(report._view1._loadDataByThreadSuccess);
                string[] lines = File.ReadAllLines(file);
                Console.WriteLine(report.GetType().Name + ":\n" + string.Join("\n", lines));
                return lines;
            }
            finally
            {
                // The temporary file is deleted even when an assertion above fails; File.Delete
                // does not throw when the file does not exist.
                File.Delete(file);
            }
        }

        [Fact]
        public void DailyJournalListsEachEntryWithItsDebitAndCreditLines()
        {
            GlData.Account(_db, "1100", "เงินสด", 0, 0);
            GlData.Account(_db, "4100", "รายได้", 3, 1);
            // The header is balanced at 100/100, and the two lines below give account 1100 the
            // debit and account 4100 the credit.
            GlData.Exec(_db, "insert into gl_journal (doc_no, doc_date, book_code, debit, credit) values ('JV001', '2024-03-05', 'JV', 100, 100)");
            GlData.Line(_db, "JV001", "2024-03-05", "1100", 100, 0);
            GlData.Line(_db, "JV001", "2024-03-05", "4100", 0, 100);
            string[] lines = _build(new global::VELRETEC._report._report_journal_daily_lao._report_daily_journal_lao(), "_condition", new global::VELRETEC._report._report_journal_daily_lao._report_daily_journal_lao_condition("บัญชีประจำวันทั่วไป"), new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
            Assert.Contains(lines, l => l.Contains("JV001") && l.Contains("1100") && l.Contains("100,00"));
            Assert.Contains(lines, l => l.Contains("4100") && l.Contains("100,00"));
        }

        [Fact]
        public void DailyJournalOfARangeWithOnlyAnEmptyJournalStillBuilds()
        {
            // A journal header of type 3 with no detail lines is the only journal in March, so the
            // report has no entry lines to show.
            GlData.Exec(_db, "insert into gl_journal (doc_no, doc_date, book_code, journal_type) values ('SJV1-0', '2024-03-05', 'JV', 3)");
            string[] lines = _build(new global::VELRETEC._report._report_journal_daily_lao._report_daily_journal_lao(), "_condition", new global::VELRETEC._report._report_journal_daily_lao._report_daily_journal_lao_condition("บัญชีประจำวันทั่วไป"), new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
            // With nothing posted, the report still ends on its totals row, with zero debit and
            // zero credit.
            Assert.Contains(lines, l => l.EndsWith("รวมยอด\t0,00\t0,00"));
        }

        [Fact]
        public void BalanceSheetBeforeAuditShowsOpeningPeriodAndClosingPerAccount()
        {
            GlData.Account(_db, "1100", "เงินสด", 0, 0);
            GlData.Account(_db, "4100", "รายได้", 3, 1);
            // Account 1100 gets 500 in January, before the period, then 200 debit and 50 credit in
            // February, which is the reported period.
            GlData.Line(_db, "JV1", "2024-01-15", "1100", 500, 0);
            GlData.Line(_db, "JV1", "2024-01-15", "4100", 0, 500);
            GlData.Line(_db, "JV2", "2024-02-10", "1100", 200, 0);
            GlData.Line(_db, "JV2", "2024-02-10", "4100", 0, 200);
            GlData.Line(_db, "JV3", "2024-02-11", "1100", 0, 50);
            GlData.Line(_db, "JV3", "2024-02-11", "4100", 50, 0);
            string[] lines = _build(new global::VELRETEC._report._report_lao_balance_sheet._report_lao_balance_sheet(), "_condition", new global::VELRETEC._report._report_lao_balance_sheet.report_lao_balance_sheet_condition("งบดุลก่อนตรวจสอบ"), new DateTime(2024, 2, 1), new DateTime(2024, 2, 29));
            // Worked for 1100: opening debit 500 and credit 0, period debit 200 and credit 50,
            // closing debit 650 (500 + 200 - 50) and closing credit 0.
            Assert.Contains(lines, l => l.Contains("1100") && l.Contains("500,00\t0,00\t200,00\t50,00\t650,00\t0,00"));
        }

        [Fact]
        public void AGlReportShowsAndPrintsItsPage()
        {
            GlData.Account(_db, "1100", "เงินสด", 0, 0);
            GlData.Line(_db, "JV1", "2024-01-15", "1100", 500, 0);
            global::VELRETEC._report._report_lao_balance_sheet._report_lao_balance_sheet report = new global::VELRETEC._report._report_lao_balance_sheet._report_lao_balance_sheet();
            global::VELRETEC._report._report_lao_balance_sheet.report_lao_balance_sheet_condition condition = new global::VELRETEC._report._report_lao_balance_sheet.report_lao_balance_sheet_condition("งบดุลก่อนตรวจสอบ");
            condition._screen._setDataDate(_g.d.resource_report._from_date, new DateTime(2024, 1, 1));
            condition._screen._setDataDate(_g.d.resource_report._to_date, new DateTime(2024, 1, 31));
            // GetField without a base-type walk finds the field here only because it is declared
            // on this exact class.
            typeof(global::VELRETEC._report._report_lao_balance_sheet._report_lao_balance_sheet).GetField("_condition", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(report, condition);
            // Building for the screen fills _pageList in place of writing a file.
            report._view1._buildReport(_reportType.Screen);
            Assert.Equal(1, report._view1._pageList.Count);
            // PreviewPrintController renders each printed page to an image instead of a printer,
            // and GetPreviewPageInfo returns one entry per page.
            System.Drawing.Printing.PreviewPrintController controller = new System.Drawing.Printing.PreviewPrintController();
            report._view1._print(controller);
            Assert.Single(controller.GetPreviewPageInfo());
        }
        [Fact]
        public void BalanceSheetAfterAdjustmentsFoldsIncomeAndExpenseInto339()
        {
            GlData.Account(_db, "1100", "เงินสด", 0, 0);
            GlData.Account(_db, "4100", "รายได้", 3, 1);
            GlData.Line(_db, "JV2", "2024-02-10", "1100", 300, 0);
            GlData.Line(_db, "JV2", "2024-02-10", "4100", 0, 300);
            string[] lines = _build(new global::VELRETEC._report._report_balancesheet_asset_lao._report_balancesheet_asset_lao(), "_condition", new global::VELRETEC._report._report_lao_balance_sheet.report_lao_balance_sheet_condition("งบดุลหลังปรับปรุง"), new DateTime(2024, 2, 1), new DateTime(2024, 2, 29));
            // Row 339 carries the 300 of revenue as period credit and closing credit, with zero in
            // the opening columns.
            Assert.Contains(lines, l => l.Contains("\t339\t") && l.Contains("0,00\t0,00\t0,00\t300,00\t0,00\t300,00"));
            // Cash mirrors row 339: period debit 300 and closing debit 300. Matching "\t1100\t"
            // with tabs on both sides keeps the code from matching inside an amount.
            Assert.Contains(lines, l => l.Contains("\t1100\t") && l.Contains("0,00\t0,00\t300,00\t0,00\t300,00\t0,00"));
        }

        [Fact]
        public void IncomeAndExpenseStatementEndsWithTheNetResult()
        {
            GlData.Account(_db, "1100", "เงินสด", 0, 0);
            GlData.Account(_db, "4100", "รายได้", 3, 1);
            GlData.Account(_db, "5100", "ค่าใช้จ่าย", 4, 0);
            GlData.Line(_db, "JV1", "2024-03-05", "1100", 1000, 0);
            GlData.Line(_db, "JV1", "2024-03-05", "4100", 0, 1000);
            GlData.Line(_db, "JV2", "2024-03-06", "5100", 600, 0);
            GlData.Line(_db, "JV2", "2024-03-06", "1100", 0, 600);
            string[] lines = _build(new global::VELRETEC._report._report_balancesheet_profit_and_lost_lao._report_balancesheet_profit_and_lost_lao(), "_condition", new global::VELRETEC._report._report_lao_balance_sheet.report_lao_balance_sheet_condition("งบรายรับรายจ่าย"), new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
            // The asset account 1100 is left out of the income-and-expense statement.
            Assert.DoesNotContain(lines, l => l.Contains("\t1100\t"));
            // Revenue ends with a credit of 1.000,00 in this report's number format.
            Assert.Contains(lines, l => l.Contains("\t4100\t") && l.EndsWith("0,00\t1.000,00"));
            Assert.Contains(lines, l => l.Contains("\t5100\t") && l.EndsWith("600,00\t0,00"));
            // The statement's last amount is the net result: 1,000 revenue less 600 expense gives
            // 400,00.
            Assert.Contains(lines, l => l.EndsWith("\t400,00"));
        }

        [Fact]
        public void TwelveMonthIncomeStatementPutsEachMonthInItsColumn()
        {
            GlData.Account(_db, "1100", "เงินสด", 0, 0);
            GlData.Account(_db, "4100", "ขายสินค้า", 3, 1);
            GlData.Account(_db, "5100", "ต้นทุนขาย", 4, 0, 1);
            GlData.Line(_db, "JV1", "2024-01-10", "1100", 1000, 0);
            GlData.Line(_db, "JV1", "2024-01-10", "4100", 0, 1000);
            GlData.Line(_db, "JV2", "2024-01-11", "5100", 600, 0);
            GlData.Line(_db, "JV2", "2024-01-11", "1100", 0, 600);
            // The range covers all of 2024, one column per month.
            string[] lines = _build(new global::VELRETEC._report._profit_and_lost_sum_year._report_profit_and_lost_sum_year(), "_condition", new global::VELRETEC._report._profit_and_lost_sum_year._report_profit_and_lost_sum_year_condition_form("งบกำไรขาดทุน"), new DateTime(2024, 1, 1), new DateTime(2024, 12, 31));
            // The exact line is the name, twelve monthly columns (only January holds 1,000.00),
            // and then the year total.
            Assert.Contains("ขายสินค้า\t1,000.00\t0.00\t0.00\t0.00\t0.00\t0.00\t0.00\t0.00\t0.00\t0.00\t0.00\t0.00\t1,000.00", lines);
            Assert.Contains(lines, l => l.StartsWith("ต้นทุนขาย\t600.00\t0.00") && l.EndsWith("\t600.00"));
            // Gross profit is 1,000 sales less 600 cost, all of it in January.
            Assert.Contains(lines, l => l.StartsWith("กำไรขั้นต้น\t400.00\t0.00") && l.EndsWith("\t400.00"));
            Assert.Contains(lines, l => l.StartsWith("กำไร(ขาดทุน)สุทธิ\t400.00\t0.00") && l.EndsWith("\t400.00"));
        }

        [Fact]
        public void PurchaseVatReportListsTheMonthsLines()
        {
            // One purchase VAT row falls in March 2024 (TX-9) and the other in April 2024 (TX-10).
            GlData.Exec(_db, "insert into gl_journal_vat_buy (doc_no, doc_date, vat_doc_no, vat_date, ap_name, tax_no, vat_effective_year, vat_effective_period, vat_type, vat_base_amount, vat_amount, vat_calc, trans_flag) values ('PU-001', '2024-03-04', 'TX-9', '2024-03-04', 'ผู้ขายหนึ่ง', '0105500000001', 2024, 3, 0, 1000, 70, 1, 12)",
                "insert into gl_journal_vat_buy (doc_no, doc_date, vat_doc_no, vat_date, ap_name, vat_effective_year, vat_effective_period, vat_type, vat_base_amount, vat_amount, vat_calc, trans_flag) values ('PU-002', '2024-04-04', 'TX-10', '2024-04-04', 'ผู้ขายสอง', 2024, 4, 0, 500, 35, 1, 12)");
            global::VELRETEC._report._tax._reportVatBuy report = new global::VELRETEC._report._tax._reportVatBuy();
            global::VELRETEC._tax._vatConditionForm condition = new global::VELRETEC._tax._vatConditionForm(global::VELRETEC._tax._vatConditionType.ภาษีซื้อ, "รายงานภาษีซื้อ");
            // Combo index 2 together with year 2024 is expected to pick March, because the
            // assertions below want TX-9 and not TX-10.
            condition._conditionScreenTop._setComboBox(_g.d.resource_report_vat._vat_month, 2);
            condition._conditionScreenTop._setDataStr(_g.d.resource_report_vat._vat_year, "2024");
            condition._conditionScreenTop._setComboBox(_g.d.resource_report_vat._report_vat_type, 0);
            // This report keeps its condition in _form_condition and has no from and to dates, so
            // it is set up here and exported directly, without _build.
            typeof(global::VELRETEC._report._tax._reportVatBuy).GetField("_form_condition", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(report, condition);
            string[] lines = _export(report);
            Assert.Contains(lines, l => l.Contains("TX-9") && l.Contains("1,000.00") && l.Contains("70.00"));
            Assert.DoesNotContain(lines, l => l.Contains("TX-10"));
        }
    }
}
