/*
 * Tests how MainForm._openScreen places what a factory builds. A UserControl becomes the only page
 * of the form's TabControl, selected and titled with the given name, and disposing the screen
 * removes that page. A Form is opened as a window owned by the main form and adds no tab. The
 * second test shows the form, focuses a text box inside a screen, and checks that the first item
 * of the first menu still disposes that last screen.
 */
using System.Windows.Forms;
using Xunit;

namespace Tests.ErpMain
{
    public class MainFormTests
    {
        [Fact]
        public void ScreensOpenInTabsAndFormsOverTheWindow()
        {
            using (global::ErpMain.MainForm mainForm = new global::ErpMain.MainForm())
            {
                TabControl tabs = null;
                // The TabControl is found by scanning the form's top-level controls; if there is
                // none, tabs stays null and the asserts below throw.
                foreach (Control control in mainForm.Controls)
                {
                    if (control is TabControl)
                    {
                        tabs = (TabControl)control;
                    }
                }
                UserControl screen = (UserControl)mainForm._openScreen("screen", () => new UserControl());
                Assert.Equal(1, tabs.TabPages.Count);
                Assert.Same(screen, tabs.SelectedTab.Controls[0]);
                Assert.Equal("screen", tabs.SelectedTab.Text);

                // A screen that closes itself (this.Dispose()) takes its tab with it.
                screen.Dispose();
                Assert.Equal(0, tabs.TabPages.Count);

                Form form = (Form)mainForm._openScreen("form", () => new Form());
                Assert.Same(mainForm, form.Owner);
                Assert.Equal(0, tabs.TabPages.Count);
                form.Close();
            }
        }

        [Fact]
        public void TheSystemMenuClosesTheLastScreenWhileABoxInItHasTheFocus()
        {
            using (global::ErpMain.MainForm mainForm = new global::ErpMain.MainForm())
            {
                // The form is shown and events are pumped so the text box can really take focus,
                // since Focus does nothing on a control that is not visible.
                mainForm.Show();
                TextBox box = new TextBox();
                UserControl screen = (UserControl)mainForm._openScreen("screen", () =>
                {
                    UserControl control = new UserControl();
                    control.Controls.Add(box);
                    return control;
                });
                Application.DoEvents();
                box.Focus();
                Assert.True(box.Focused);
                ((ToolStripMenuItem)mainForm.MainMenuStrip.Items[0]).DropDownItems[0].PerformClick();
                Assert.True(screen.IsDisposed);
                mainForm.Close();
            }
        }
    }
}
