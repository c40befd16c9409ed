/*
 * Holds plain data classes for menu groups, menu entries and list items that carry a menu ID and
 * tag, plus a form base class that toggles full-screen mode on F11 or Ctrl+F11. Every string field
 * starts as an empty string rather than null.
 */
using System.Windows.Forms;

namespace FenvoLia
{
    /// <summary>
    /// A list item that also carries its menu ID and tag next to its displayed text.
    /// </summary>
    public class _myListView : ListViewItem
    {
        public string _menuID = "";
        public string _tag = "";
    }

    public class _myMenuGroupClass
    {
        public string _name = "";
    }

    public class _myMenuClass
    {
        public string _groupID = "";
        public string _menuID = "";
        public string _menuName = "";
        public string _tag = "";
    }

    public class _cloneForm : Form
    {
        /// <summary>
        /// Runs before focused controls see the key, so returning true consumes it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F11)
            {

                // TopMost doubles as the full-screen flag, so pressing F11 flips between a sizable
                // normal window and a borderless maximized top-most one.
                if (TopMost == true)
                {
                    WindowState = FormWindowState.Normal;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    TopMost = false;
                    return true;
                }
                else
                {
                    WindowState = FormWindowState.Maximized;
                    FormBorderStyle = FormBorderStyle.None;
                    TopMost = true;
                    return true;
                }
            }

            // Ctrl+F11 performs the same toggle as plain F11.
            if (keyData == (Keys.F11 | Keys.Control))
            {

                if (TopMost == true)
                {
                    WindowState = FormWindowState.Normal;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    TopMost = false;
                    return true;
                }
                else
                {
                    WindowState = FormWindowState.Maximized;
                    FormBorderStyle = FormBorderStyle.None;
                    TopMost = true;
                    return true;
                }
            }

            // Any other key passes through to normal handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
