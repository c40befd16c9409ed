/*
 * Builds designed financial statements with _glFinanceReport from deserialized _financialDoc JSON
 * and checks the texts of the cells it lays out. The constructor seeds cash 1101 and revenue 4100
 * with two journals, so cash comes to 800 for 2024. Most tests start from the Design string: a
 * heading row, then a row with a label and a number cell that sums account range 1101. Other tests
 * cover closing summaries, Thai date headings and cell formulas, and round-trip a statement
 * through the designer screen and the main menu. The last test covers account-range sums on a
 * plain chart collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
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
        /// <summary>
        /// The conditions span 2024, and the heading has the &amp;end_date&amp; placeholder. The
        /// number cell is an accountrange formula over 1101 with period 1 and AmountType 0.
        /// </summary>
        const string Design = "{\"conditionMode\":1,\"conditions\":[{\"fromDate\":\"2024-01-01\",\"toDate\":\"2024-12-31\"}],\"fontName\":\"Tahoma\",\"fontSize\":10,\"Sheet1\":{\"contents\":[{\"text\":\"As of &end_date&\"},{\"coluums\":[{\"text\":\"Cash\",\"width\":\"*\"},{\"width\":\"*\",\"dataType\":1,\"formula\":{\"accountrange\":\"1101\",\"period\":1,\"AmountType\":0}}]}]}}";

        public StatementTests()
        {
            _db = Tests.TestDb.Create(GlData.Name("t_gl_statement"));
            GlData.Periods(_db);
            GlData.Account(_db, "1101", "เงินสด", 0, 0);
            GlData.Account(_db, "4100", "รายได้", 3, 1);
            // Cash is debited 1,000 in February and credited 200 in March, which nets to 800 for
            // the year.
            GlData.Line(_db, "JV1", "2024-02-01", "1101", 1000, 0);
            GlData.Line(_db, "JV1", "2024-02-01", "4100", 0, 1000);
            GlData.Line(_db, "JV2", "2024-03-01", "1101", 0, 200);
            GlData.Line(_db, "JV2", "2024-03-01", "4100", 200, 0);
        }

        public void Dispose()
        {
            Tests.TestDb.Drop(_db);
        }

        /// <summary>
        /// Walks pages, then objects, then columns, then cells, and collects every non-empty cell
        /// text in layout order; the printed line helps when an assertion fails.
        /// </summary>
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
                // The end date, 31/12/2024, is printed with year 2567, which is 2024 + 543.
                Assert.Equal(new[] { "As of 31/12/2567", "Cash", "800.00" }, _texts(report).ToArray());
            }
        }

        [Fact]
        public void WithAClosingSummaryInTheRangeTheSummaryGivesTheAmounts()
        {
            // The summary dated 2024-12-31 holds total_debit 1,200 (1,500 - 300) for 1101, and the
            // statement is expected to show that in place of the journal's 800.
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
                // The Thai placeholders are expected to give the full date and the short month
                // with year.
                report.Build(JsonConvert.DeserializeObject<_financialDoc>(Design.Replace("As of &end_date&", "ณ วันที่ &end_date_thai_full& (&end_month_year&)")));
                Assert.Equal("ณ วันที่ 31 ธันวาคม 2567 (ธ.ค. 2567)", _texts(report)[0]);
            }
        }

        [Fact]
        public void ACellFormulaOfAccountSumsIsWorkedOutWithANegativeSumBracketed()
        {
            GlData.Account(_db, "1102", "ลูกหนี้", 0, 0);
            // Account 1102 gets only a 300 credit, so it sums to -300.
            GlData.Line(_db, "JV3", "2024-04-01", "1102", 0, 300);
            GlData.Line(_db, "JV3", "2024-04-01", "4100", 300, 0);
            // 1101 sums to 800 and 1102 to -300: "800-(-300)*2".
            string design = Design.Replace("{\"accountrange\":\"1101\",", "{\"cellrange\":\"[@1101]-[@1102]*2\",");
            using (_glFinanceReport report = new _glFinanceReport())
            {
                report.Build(JsonConvert.DeserializeObject<_financialDoc>(design));
                // Worked result: 800 - (-300) * 2 = 800 + 600 = 1,400, so the negative sum is
                // subtracted, not joined as "--300".
                Assert.Equal(new[] { "As of 31/12/2567", "Cash", "1,400.00" }, _texts(report).ToArray());
            }
        }

        /// <summary>A statement of one sheet whose rows are single cells: numbers, or a cell formula where the text starts with "=".</summary>
        static string _cells(params string[] cells)
        {
            // A text starting with "=" becomes a number cell whose cellrange is the rest of the
            // text; any other text becomes a plain text cell.
            return "{\"conditionMode\":1,\"conditions\":[{\"fromDate\":\"2024-01-01\",\"toDate\":\"2024-12-31\"}],\"fontName\":\"Tahoma\",\"fontSize\":10,\"Sheet1\":{\"contents\":["
                + string.Join(",", cells.Select(c => c.StartsWith("=") ? "{\"coluums\":[{\"dataType\":1,\"formula\":{\"cellrange\":\"" + c.Substring(1) + "\"}}]}" : "{\"coluums\":[{\"text\":\"" + c + "\"}]}").ToArray()) + "]}}";
        }

        [Fact]
        public void ARangeInACellFormulaWithArithmeticAddsEveryCellOfTheRange()
        {
            using (_glFinanceReport report = new _glFinanceReport())
            {
                report.Build(JsonConvert.DeserializeObject<_financialDoc>(_cells("100", "200", "300", "=[A1:A3]*2")));
                // [A1:A3] adds 100 + 200 + 300 = 600, and *2 gives 1,200.
                Assert.Equal(new[] { "100", "200", "300", "1,200.00" }, _texts(report).ToArray());
            }
        }

        [Fact]
        public void ACellWhoseRangeTakesInTheCellItselfAddsTheOtherCells()
        {
            using (MessageBoxCloser messages = new MessageBoxCloser())
            using (_glFinanceReport report = new _glFinanceReport())
            {
                // The third cell sits inside its own range A1:A3, yet the result is just 100 +
                // 200, and no message box is expected.
                report.Build(JsonConvert.DeserializeObject<_financialDoc>(_cells("100", "200", "=[A1:A3]")));
                Assert.Equal(new[] { "100", "200", "300.00" }, _texts(report).ToArray());
                Assert.Empty(messages.Texts);
            }
        }

        [Fact]
        public void ACellRangeTakesOnlyTheRowsAndSheetsThereAre()
        {
            _financialDoc doc = JsonConvert.DeserializeObject<_financialDoc>(_cells("100", "200", "300"));
            // Asking for rows 1 to 9 of column A on sheet 1 returns only the three rows there are;
            // sheet 2 does not exist and gives nothing.
            Assert.Equal(new[] { "100", "200", "300" }, doc.getCellRange(1, "A", 1, "A", 9).Select(c => c.text).ToArray());
            Assert.Empty(doc.getCellRange(2, "A", 1, "A", 3));
        }

        static _statementDesignScreen _openDesigner(global::ErpMain.MainForm mainForm, string code)
        {
            ToolStripMenuItem area = mainForm.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "บัญชีแยกประเภท");
            area.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "ออกแบบงบการเงิน (แผ่นงาน)").PerformClick();
            // The menu click is expected to open the designer on the selected tab, as that tab's
            // first control.
            _statementDesignScreen designer = (_statementDesignScreen)mainForm.Controls.OfType<TabControl>().Single().SelectedTab.Controls[0];
            Screen.Field<global::MyLib._myScreen>(designer, "_saveScreen")._setDataStr(_g.d.gl_design_report._code, code);
            return designer;
        }

        /// <summary>Picks a cell of the designer's sheet and edits its content as the property grid does.</summary>
        static void _editCell(_statementDesignScreen designer, int row, Action<_financialContent> edit)
        {
            // Selecting the cell in the first column of the row is expected to put its content
            // into the designer's property grid.
            Screen.Call(Screen.Field<_statementSheetDesign>(designer, "_sheet"), "SelectObject", row, 0, false);
            PropertyGrid properties = Screen.Field<PropertyGrid>(designer, "_propertyGrid");
            edit((_financialContent)properties.SelectedObject);
            // Calling the protected change handler runs the designer's response to an edit, as if
            // a user had changed a property.
            Screen.Call(properties, "OnPropertyValueChanged", new PropertyValueChangedEventArgs(null, null));
        }

        [Fact]
        public void AStatementDesignedInTheDesignerIsListedShowsTheLedgerAndReopens()
        {
            using (global::ErpMain.MainForm mainForm = new global::ErpMain.MainForm())
            using (new MessageBoxCloser())
            using (Timer dates = new Timer() { Interval = 100 })
            {
                mainForm.Show();
                _statementDesignScreen designer = _openDesigner(mainForm, "BS2");
                global::MyLib._myScreen names = Screen.Field<global::MyLib._myScreen>(designer, "_saveScreen");
                names._setDataStr(_g.d.gl_design_report._name1, "งบทดสอบ");
                names._setDataStr(_g.d.gl_design_report._name2, "test");
                _statementSheetDesign sheet = Screen.Field<_statementSheetDesign>(designer, "_sheet");
                Screen.Call(sheet, "_addRowButton_Click", null, EventArgs.Empty);
                Screen.Call(sheet, "_addRowButton_Click", null, EventArgs.Empty);
                // Line 1: the cash account picked in the account-range editor; line 2: twice line 1.
                _editCell(designer, 0, cell =>
                {
                    using (SelecteAccountRangeEditorForm picker = new SelecteAccountRangeEditorForm(cell.formula.GetAccountList()))
                    {
                        // The first account in the picker is expected to be 1101, since the
                        // reopened grid shows "P1:1101".
                        picker._select(0, true);
                        cell.formula.accountrange = picker._selectList();
                    }
                    cell.formula.period = 1;
                    cell.dataType = ContentDataType.Number;
                });
                _editCell(designer, 1, cell =>
                {
                    cell.formula.cellrange = "[A1]*2";
                    cell.dataType = ContentDataType.Number;
                });
                Screen.Call(designer, "_save");

                ToolStripMenuItem statements = mainForm.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "บัญชีแยกประเภท").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "งบการเงินตามแบบ");
                // The submenu is rebuilt from gl_design_report, so the statement just saved
                // appears as its only entry.
                Screen.Call(mainForm, "_addStatementEntries", statements);
                ToolStripMenuItem entry = statements.DropDownItems.OfType<ToolStripMenuItem>().Single();
                Assert.Equal("BS2 งบทดสอบ", entry.Text);
                // The report asks for its date: 31/12/2024.
                dates.Tick += (s, e) =>
                {
                    _statementReportConditionForm form = Application.OpenForms.OfType<_statementReportConditionForm>().FirstOrDefault();
                    if (form != null)
                    {
                        form._statementReportConditionScreen._setDataDate(_g.d.resource_report._to_date, new DateTime(2024, 12, 31));
                        form.DialogResult = DialogResult.OK;
                    }
                };
                dates.Start();
                entry.PerformClick();
                TabControl tabs = mainForm.Controls.OfType<TabControl>().Single();
                Assert.Equal(new[] { "800.00", "1,600.00" }, _texts((_glFinanceReport)tabs.SelectedTab.Controls[0]).ToArray());

                global::MyLib._myGrid grid = Screen.Field<global::MyLib._myGrid>(Screen.Field<_statementSheetDesign>(_openDesigner(mainForm, "BS2"), "_sheet"), "_gridDetailData");
                Assert.Equal("P1:1101|[A1]*2", grid._cellGet(0, 0) + "|" + grid._cellGet(1, 0));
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
            // The range 1100:1102 takes 1100, 1101 and 1102: 1 + 2 + 3 = 6. Adding ",1200" adds 4,
            // which gives 10.
            Assert.Equal(6m, accounts._sumRange("1100:1102", 1, AccountAmountType.PeriodAmount));
            Assert.Equal(10m, accounts._sumRange("1100:1102,1200", 1, AccountAmountType.PeriodAmount));
        }
    }
}
