using System;
using System.Windows.Forms;

namespace ErpMain
{
    /// <summary>
    /// Main window: a menu of every screen of every part; each screen opens in a tab.
    /// </summary>
    public class MainForm : Form
    {
        private MenuStrip _menu = new MenuStrip();
        private TabControl _tabs = new TabControl();

        public MainForm()
        {
            this.Text = "ERP";
            this.WindowState = FormWindowState.Maximized;
            this._tabs.Dock = DockStyle.Fill;
            this.Controls.Add(this._tabs);
            this.Controls.Add(this._menu);
            this.MainMenuStrip = this._menu;
        }
    }
}
