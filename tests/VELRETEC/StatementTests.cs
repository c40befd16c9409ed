using System;
using System.Collections.Generic;
using System.Linq;
using global::SMLReport._report;
using global::VELRETEC.StatementDesign;
using Newtonsoft.Json;
using Xunit;

namespace Tests.VELRETEC
{
    /// <summary>The designed financial statement (J4) and its account-range sums (J19).</summary>
    public class StatementTests : IDisposable
    {
        string _db;
        const string Design = "{\"conditionMode\":1,\"conditions\":[{\"fromDate\":\"2024-01-01\",\"toDate\":\"2024-12-31\"}],\"fontName\":\"Tahoma\",\"fontSize\":10,\"Sheet1\":{\"contents\":[{\"text\":\"As of &end_date&\"},{\"coluums\":[{\"text\":\"Cash\",\"width\":\"*\"},{\"width\":\"*\",\"dataType\":1,\"formula\":{\"accountrange\":\"1101\",\"period\":1,\"AmountType\":0}}]}]}}";

        public StatementTests()
        {
            _db = Tests.TestDb.Create(GlData.Name("t_gl_statement"));
            GlData.Periods(_db);
            GlData.Account(_db, "1101", "เงินสด", 0, 0);
            GlData.Account(_db, "4100", "รายได้", 3, 1);
            GlData.Line(_db, "JV1", "2024-02-01", "1101", 1000, 0);
            GlData.Line(_db, "JV1", "2024-02-01", "4100", 0, 1000);
            GlData.Line(_db, "JV2", "2024-03-01", "1101", 0, 200);
            GlData.Line(_db, "JV2", "2024-03-01", "4100", 200, 0);
        }

        public void Dispose()
        {
            Tests.TestDb.Drop(_db);
        }

        static List<string> _texts(_glFinanceReport report)
        {
            List<string> texts = new List<string>();
            foreach (_pageListType page in report._pageList)
            {
                foreach (_objectListType row in page._objectList)
                {
                    foreach (_columnListType column in row._columnList)
                    {
                        foreach (_cellListType cell in column._cellList)
                        {
                            if (cell._text.Length > 0)
                            {
                                texts.Add(cell._text);
                            }
                        }
                    }
                }
            }
            Console.WriteLine(string.Join(" | ", texts.ToArray()));
            return texts;
        }

        [Fact]
        public void AStatementSumsItsAccountRangeFromTheJournal()
        {
            using (_glFinanceReport report = new _glFinanceReport())
            {
                report.Build(JsonConvert.DeserializeObject<_financialDoc>(Design));
                Assert.Equal(new[] { "As of 31/12/2567", "Cash", "800.00" }, _texts(report).ToArray());
            }
        }

        [Fact]
        public void WithAClosingSummaryInTheRangeTheSummaryGivesTheAmounts()
        {
            GlData.Exec(_db, "insert into gl_journal_summary (doc_no, doc_date) values ('SJV1', '2024-12-31')",
                "insert into gl_journal_summary_detail (doc_no, doc_date, account_code, account_name, balance_mode, debit_amount, credit_amount, total_debit) values ('SJV1', '2024-12-31', '1101', 'เงินสด', 0, 1500, 300, 1200)");
            using (_glFinanceReport report = new _glFinanceReport())
            {
                report.Build(JsonConvert.DeserializeObject<_financialDoc>(Design));
                Assert.Equal(new[] { "As of 31/12/2567", "Cash", "1,200.00" }, _texts(report).ToArray());
            }
        }

        [Fact]
        public void AHeadingNamesTheMonthInThai()
        {
            using (_glFinanceReport report = new _glFinanceReport())
            {
                report.Build(JsonConvert.DeserializeObject<_financialDoc>(Design.Replace("As of &end_date&", "ณ วันที่ &end_date_thai_full& (&end_month_year&)")));
                Assert.Equal("ณ วันที่ 31 ธันวาคม 2567 (ธ.ค. 2567)", _texts(report)[0]);
            }
        }

        [Fact]
        public void ACellFormulaOfAccountSumsIsWorkedOutWithANegativeSumBracketed()
        {
            GlData.Account(_db, "1102", "ลูกหนี้", 0, 0);
            GlData.Line(_db, "JV3", "2024-04-01", "1102", 0, 300);
            GlData.Line(_db, "JV3", "2024-04-01", "4100", 300, 0);
            // 1101 sums to 800 and 1102 to -300: "800-(-300)*2".
            string design = Design.Replace("{\"accountrange\":\"1101\",", "{\"cellrange\":\"[@1101]-[@1102]*2\",");
            using (_glFinanceReport report = new _glFinanceReport())
            {
                report.Build(JsonConvert.DeserializeObject<_financialDoc>(design));
                Assert.Equal(new[] { "As of 31/12/2567", "Cash", "1,400.00" }, _texts(report).ToArray());
            }
        }

        [Fact]
        public void AnAccountRangeCoversTheAccountsBetweenItsEndsInChartOrder()
        {
            ChartOfAccountColletion accounts = new ChartOfAccountColletion();
            decimal[] amounts = { 1, 2, 3, 4 };
            string[] codes = { "1100", "1101", "1102", "1200" };
            for (int i = 0; i < codes.Length; i++)
            {
                accounts.Add(new ChartOfAccountData() { accountcode = codes[i], amount_p_1 = amounts[i] });
            }
            Assert.Equal(6m, accounts._sumRange("1100:1102", 1, AccountAmountType.PeriodAmount));
            Assert.Equal(10m, accounts._sumRange("1100:1102,1200", 1, AccountAmountType.PeriodAmount));
        }
    }
}
