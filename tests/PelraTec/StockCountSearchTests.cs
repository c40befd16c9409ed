/*
 * Checks that Escape closes the stock-count search window as a cancelled modal dialog and gives
 * its owner form back. ShowDialog blocks until the window closes, so the key is sent from a timer
 * tick inside the dialog's message loop, through Form's non-public ProcessCmdKey by reflection. A
 * test database named after the process id is created first and dropped in the finally block.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests.PelraTec
{
    /// <summary>The stock-count pick window of 018 (a modal search window of MyLib).</summary>
    public class StockCountSearchTests
    {
        [Fact]
        public void EscapeInThePickWindowGivesTheScreenBack()
        {
            string db = TestDb.Create("t_po_search_" + System.Diagnostics.Process.GetCurrentProcess().Id);
            try
            {
                using (Form owner = new Form())
                using (global::PelraTec._searchStockCountForm search = new global::PelraTec._searchStockCountForm())
                {
                    owner.Show();
                    Timer timer = new Timer() { Interval = 200 };
                    timer.Tick += delegate
                    {
                        // Stopping the timer first keeps the key from being sent a second time.
                        timer.Stop();
                        Message message = new Message();
                        typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(search, new object[] { message, Keys.Escape });
                    };
                    timer.Start();
                    Assert.Equal(DialogResult.Cancel, search.ShowDialog(owner));
                    Assert.True(owner.Enabled);
                }
            }
            finally
            {
                TestDb.Drop(db);
            }
        }
    }
}
