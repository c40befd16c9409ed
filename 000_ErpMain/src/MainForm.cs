using System;
using System.Drawing;
using System.Windows.Forms;

namespace ErpMain
{
    /// <summary>
    /// Main window: a menu of every screen of every part; a screen (a UserControl) opens in a tab,
    /// a Form is shown over the window. Each part adds its entries in its own file
    /// (MainForm.&lt;Area&gt;.cs) by implementing the partial method of its menu area with
    /// _addScreen calls. An area without entries is not shown.
    /// </summary>
    public partial class MainForm : Form
    {
        private MenuStrip _menu = new MenuStrip();
        private MyLib._myTabControl _tabs = new MyLib._myTabControl();
        private StatusStrip _status = new StatusStrip();

        partial void _addMenuMasterData(ToolStripMenuItem menu);
        partial void _addMenuGeneralLedger(ToolStripMenuItem menu);
        partial void _addMenuCashBank(ToolStripMenuItem menu);
        partial void _addMenuInventory(ToolStripMenuItem menu);
        partial void _addMenuPurchase(ToolStripMenuItem menu);
        partial void _addMenuSales(ToolStripMenuItem menu);
        partial void _addMenuQualityControl(ToolStripMenuItem menu);
        partial void _addMenuReports(ToolStripMenuItem menu);

        public MainForm()
        {
            this.Text = MyLib._myGlobal._resource("ระบบบริหารธุรกิจ") + " - " + ((MyLib._myGlobal._ltdName.Length > 0) ? MyLib._myGlobal._ltdName + " - " : "") + MyLib._myGlobal._databaseName;
            this.WindowState = FormWindowState.Maximized;
            // Without a window manager (plain Xvfb) Maximized does nothing: the window takes the screen.
            this.StartPosition = FormStartPosition.Manual;
            this.Bounds = Screen.PrimaryScreen.WorkingArea;
            this._tabs.Dock = DockStyle.Fill;
            this._tabs.FixedName = true;
            this._status.Items.Add(new ToolStripStatusLabel(((MyLib._myGlobal._ltdName.Length > 0) ? MyLib._myGlobal._ltdName + " | " : "") + Program._connectionText()));
            this.Controls.Add(this._tabs);
            this.Controls.Add(this._menu);
            this.Controls.Add(this._status);
            this.MainMenuStrip = this._menu;
            this._buildMenu();
        }

        void _buildMenu()
        {
            ToolStripMenuItem system = new ToolStripMenuItem(MyLib._myGlobal._resource("ระบบ"));
            system.DropDownItems.Add(MyLib._myGlobal._resource("ปิดหน้าจอ"), null, (s, e) => this._closeScreen(this._tabs.SelectedTab));
            system.DropDownItems.Add(MyLib._myGlobal._resource("ออกจากโปรแกรม"), null, (s, e) => this.Close());
            this._menu.Items.Add(system);

            this._addArea("ข้อมูลหลัก", _menuItem => this._addMenuMasterData(_menuItem));
            this._addArea("บัญชีแยกประเภท", _menuItem => this._addMenuGeneralLedger(_menuItem));
            this._addArea("เงินสด/ธนาคาร", _menuItem => this._addMenuCashBank(_menuItem));
            this._addArea("สินค้าคงคลัง", _menuItem => this._addMenuInventory(_menuItem));
            this._addArea("ซื้อ", _menuItem => this._addMenuPurchase(_menuItem));
            this._addArea("ขาย", _menuItem => this._addMenuSales(_menuItem));
            this._addArea("ควบคุมคุณภาพ", _menuItem => this._addMenuQualityControl(_menuItem));
            this._addArea("รายงาน", _menuItem => this._addMenuReports(_menuItem));
        }

        void _addArea(string text, Action<ToolStripMenuItem> addEntries)
        {
            ToolStripMenuItem area = new ToolStripMenuItem(MyLib._myGlobal._resource(text));
            addEntries(area);
            if (area.DropDownItems.Count > 0)
            {
                this._menu.Items.Add(area);
            }
        }

        /// <summary>
        /// Adds a menu entry that opens what create makes: a UserControl in a new tab, a Form over
        /// the main window.
        /// </summary>
        public ToolStripMenuItem _addScreen(ToolStripMenuItem parent, string text, Func<Control> create)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Click += (s, e) => this._openScreen(text, create);
            parent.DropDownItems.Add(item);
            return item;
        }

        /// <summary>Opens a screen as a menu entry does; the control, or null when it could not be made.</summary>
        public Control _openScreen(string text, Func<Control> create)
        {
            Control control;
            try
            {
                control = create();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(text + ": " + ex);
                MessageBox.Show(this, ex.Message, text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            if (control == null)
            {
                return null;
            }
            Form form = control as Form;
            if (form != null)
            {
                if (form.StartPosition == FormStartPosition.WindowsDefaultLocation)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                }
                form.Show(this);
                return form;
            }
            TabPage page = new TabPage(text);
            page.Name = text;
            // The page is in the tabs, at its size, before the screen goes in (Mono lays a tall
            // scrolling screen out wrongly in a page of no size).
            this._tabs.TabPages.Add(page);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            // A screen that closes itself (this.Dispose()) takes its tab with it.
            control.Disposed += (s, e) =>
            {
                if (page.IsDisposed == false && this._tabs.TabPages.Contains(page))
                {
                    this._tabs.Focus();
                    this._tabs.TabPages.Remove(page);
                    page.Dispose();
                }
            };
            this._tabs.SelectedTab = page;
            return control;
        }

        void _closeScreen(TabPage page)
        {
            if (page != null)
            {
                // Mono ends the program when the last page goes while a box in it has the focus
                // (the tabs, entered on the way, read a selected page that is no longer there).
                this._tabs.Focus();
                this._tabs.TabPages.Remove(page);
                page.Dispose();
            }
        }
    }
}
