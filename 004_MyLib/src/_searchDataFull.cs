using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyLib
{
    /// <summary>
    /// Search window: a list (_dataList, loaded by the caller with _loadViewFormat) that reads its
    /// rows each time the window is shown. The caller picks a row through
    /// _dataList._gridData._mouseClick or _searchEnterKeyPress; BottomPanel adds a button that
    /// raises processAction (for lists with a tick column).
    /// </summary>
    public class _searchDataFull : Form
    {
        public _myDataList _dataList;
        /// <summary>Name the caller gives the window (the screen code it loaded).</summary>
        public string _name = "";
        /// <summary>Enter was pressed on a row of the list.</summary>
        public event SearchEnterKeyPressEventHandler _searchEnterKeyPress;
        /// <summary>The button of the bottom panel was pressed.</summary>
        public event Action processAction;

        Panel _bottomPanel;

        public _searchDataFull()
        {
            _dataList = new _myDataList();
            _dataList.Dock = DockStyle.Fill;
            _dataList._enterKeyPress += new SearchEnterKeyPressEventHandler(_dataList__enterKeyPress);

            Button _processButton = new Button();
            _processButton.Text = _myGlobal._resource("ตกลง");
            _processButton.Dock = DockStyle.Right;
            _processButton.Width = 100;
            _processButton.Click += delegate
            {
                if (processAction != null)
                {
                    processAction();
                }
            };
            _bottomPanel = new Panel();
            _bottomPanel.Dock = DockStyle.Bottom;
            _bottomPanel.Height = 32;
            _bottomPanel.Padding = new Padding(4);
            _bottomPanel.Visible = false;
            _bottomPanel.Controls.Add(_processButton);

            // The list stays a direct child: callers reach this window as the list's Parent.
            this.Controls.Add(_dataList);
            this.Controls.Add(_bottomPanel);
            this.Font = _myGlobal._myFont;
            // Mono leaves a button's Thai text undrawn while the button is lower than its text.
            _bottomPanel.Height = Math.Max(32, TextRenderer.MeasureText(_processButton.Text, this.Font).Height + 16);
            this.Size = new Size(640, 420);
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.KeyPreview = true;
            this.MinimizeBox = false;
        }

        /// <summary>Shows the bottom panel with the button that raises processAction.</summary>
        public bool BottomPanel
        {
            set { _bottomPanel.Visible = value; }
        }

        /// <summary>Puts the cursor on the first row, or in the search box when there is none.</summary>
        public void _firstFocus()
        {
            if (_dataList._gridData._rowData.Count > 0)
            {
                _dataList._gridData.Focus();
                _dataList._gridData._selectRow = 0;
            }
            else
            {
                _dataList._focusSearch();
            }
        }

        void _dataList__enterKeyPress(_myGrid sender, int row)
        {
            if (_searchEnterKeyPress != null)
            {
                _searchEnterKeyPress(sender, row);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                _dataList._refreshData();
            }
            else if (this.Modal && this.DialogResult == DialogResult.None)
            {
                // Hidden while shown modally (Escape, a picked row): Mono would go on blocking
                // the owner under a window no one sees.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// A modeless window that its caller closes (Close() in a click of its list) is hidden at
        /// once and disposed after that click is done: the list's grid is still handling the
        /// mouse then, and Mono's grid fails on rows disposed under it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && !this.Modal && this.IsHandleCreated)
            {
                e.Cancel = true;
                this.Hide();
                this.BeginInvoke(new MethodInvoker(this.Dispose));
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // Hidden, not closed: a window shown beside a screen is used again.
                this.Hide();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    /// <summary>
    /// Search window of one screen code that hands the picked row back as code and name
    /// (the first two listed columns) through _afterSelectedSearch.
    /// </summary>
    public class _searchDataMasterForm : _searchDataFull
    {
        public delegate void afterSelectedSearch(string code, string name);
        public event afterSelectedSearch _afterSelectedSearch;

        /// <summary>
        /// The list of screenCode filtered by extraWhere; multiSelect puts a tick column first.
        /// </summary>
        public _searchDataMasterForm(string screenCode, string extraWhere, bool multiSelect)
        {
            this._name = screenCode;
            this._dataList._loadViewFormat(screenCode, _myGlobal._userSearchScreenGroup, multiSelect);
            this._dataList._extraWhere = extraWhere ?? "";
            this._dataList._gridData._mouseClick += new MouseClickHandler(_gridData__mouseClick);
            this._searchEnterKeyPress += new SearchEnterKeyPressEventHandler(_searchDataMasterForm__searchEnterKeyPress);
        }

        /// <summary>
        /// Opens the list (modal) under the box; searchByText starts it filtered by the text of
        /// the box.
        /// </summary>
        public void StartSearch(_myTextBox textBox, bool searchByText)
        {
            _myGlobal._startSearchBox(null, textBox, textBox._labelName, this, searchByText, false, null);
        }

        void _gridData__mouseClick(object sender, GridCellEventArgs e)
        {
            if (!this._dataList._isSelectColumn(e._column))
            {
                _selected(e._row);
            }
        }

        void _searchDataMasterForm__searchEnterKeyPress(_myGrid sender, int row)
        {
            _selected(row);
        }

        void _selected(int row)
        {
            string _code = this._dataList._columnText(row, 0);
            string _name = this._dataList._columnText(row, 1);
            this.Hide();
            if (_afterSelectedSearch != null)
            {
                _afterSelectedSearch(_code, _name);
            }
        }
    }
}
