/*
 * Checks that every entry under the main form's ledger menu area opens a screen. The constructor
 * creates a test database for this process, reloads the account periods and inserts one
 * gl_design_report row, so the designed-statement submenu has exactly one entry. The test clicks
 * each of the 13 entries in turn, pumping messages after each click. It then expects 13 tabs and
 * no closed dialog whose text mentions an exception.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests.VELRETEC
{
    /// <summary>Every entry of the start's general-ledger menu opens its screen.</summary>
    public class MenuTests : IDisposable
    {
        string _db;

        public MenuTests()
        {
            _db = Tests.TestDb.Create(GlData.Name("t_gl_menu"));
            GlData.Periods(_db);
            // The code BS1 and name1 of this row make up the "BS1 งบดุล" entry text that the test
            // expects in the submenu.
            GlData.Exec(_db, "insert into gl_design_report (code, name1, name2, data) values ('BS1', 'งบดุล', '', '{\"conditionMode\":1,\"conditions\":[{\"fromDate\":\"2024-01-01\",\"toDate\":\"2024-12-31\"}],\"Sheet1\":{\"contents\":[{\"text\":\"As of &end_date&\"}]}}')");
        }

        public void Dispose()
        {
            Tests.TestDb.Drop(_db);
        }

        [Fact]
        public void EachGeneralLedgerEntryOpensItsScreen()
        {
            // With true, every modal form is cancelled, so a screen that opens a dialog cannot
            // block the loop, and the dialog text is kept for the final check.
            using (global::ErpMain.MainForm mainForm = new global::ErpMain.MainForm())
            using (MessageBoxCloser dialogs = new MessageBoxCloser(true))
            {
                mainForm.Show();
                Application.DoEvents();
                MenuStrip menu = mainForm.Controls.OfType<MenuStrip>().Single();
                ToolStripMenuItem area = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "บัญชีแยกประเภท");
                ToolStripMenuItem[] entries = area.DropDownItems.OfType<ToolStripMenuItem>().ToArray();
                // The same 13 is asserted as the tab count at the end, so every entry is expected
                // to add exactly one tab.
                Assert.Equal(13, entries.Length);
                TabControl tabs = mainForm.Controls.OfType<TabControl>().Single();
                foreach (ToolStripMenuItem entry in entries)
                {
                    if (entry.DropDownItems.Count > 0)
                    {
                        // The designed statements: one entry per gl_design_report row.
                        Screen.Call(mainForm, "_addStatementEntries", entry);
                        Application.DoEvents();
                        ToolStripMenuItem statement = entry.DropDownItems.OfType<ToolStripMenuItem>().Single();
                        Assert.Equal("BS1 งบดุล", statement.Text);
                        statement.PerformClick();
                    }
                    else
                    {
                        entry.PerformClick();
                    }
                    // Twenty rounds of DoEvents and a 10 ms sleep give each screen about 200 ms to
                    // load, which is long enough for the closer's 100 ms timer to tick.
                    for (int i = 0; i < 20; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                }
                // Only dialog texts that contain "Exception" fail the test; other dialogs the
                // closer shut are allowed.
                Assert.Empty(dialogs.Texts.Where(t => t.IndexOf("Exception", StringComparison.OrdinalIgnoreCase) != -1));
                Assert.Equal(13, tabs.TabPages.Count);
            }
        }
    }
}
