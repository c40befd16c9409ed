using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyLib
{
    /// <summary>
    /// List and edit host for a screen that does its own saving: the list (_dataList) with New
    /// and Close buttons on the left, the caller's screen (added to _form2) on the right. A picked
    /// row is handed to _loadDataToScreen, New to _newDataClick, Close to _closeScreen; the list's
    /// Delete raises _dataList._deleteData.
    /// </summary>
    public class _myManageData : UserControl
    {
        public _myDataList _dataList;
        /// <summary>List side.</summary>
        public Panel _form1;
        /// <summary>Edit side: the caller adds its screen here.</summary>
        public Panel _form2;
        public event NewDataEvent _newDataClick;
        public event LoadDataToScreen _loadDataToScreen;
        public event CloseScreenEvent _closeScreen;
        /// <summary>Menu code and id of the screen (the keys of its permissions).</summary>
        public string _mainMenuCode = "";
        public string _mainMenuId = "";

        int __mode = 1;
        bool __autoSize = false;
        int __autoSizeHeight = 0;

        public _myManageData()
        {
            _dataList = new _myDataList();
            _dataList.Dock = DockStyle.Fill;
            _dataList._gridData._mouseClick += new MouseClickHandler(_gridData__mouseClick);
            _dataList._enterKeyPress += new SearchEnterKeyPressEventHandler(_dataList__enterKeyPress);
            ToolStrip _toolStrip = new ToolStrip();
            _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _toolStrip.Dock = DockStyle.Top;
            _toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("เพิ่มข้อมูล"), null, delegate
            {
                __mode = 1;
                if (_newDataClick != null)
                {
                    _newDataClick();
                }
            }));
            _toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("ปิดหน้าจอ"), null, delegate
            {
                if (_closeScreen != null)
                {
                    _closeScreen();
                }
            }));
            _form1 = new Panel();
            _form1.Dock = DockStyle.Left;
            _form1.Width = 320;
            _form1.Controls.Add(_dataList);
            _form1.Controls.Add(_toolStrip);
            _form2 = new Panel();
            _form2.Dock = DockStyle.Fill;
            this.Controls.Add(_form2);
            this.Controls.Add(new Splitter() { Dock = DockStyle.Left });
            this.Controls.Add(_form1);
            this.Size = new Size(800, 600);
        }

        /// <summary>1 while a new record is entered, 2 after a row was loaded for edit.</summary>
        public int _mode
        {
            get { return __mode; }
        }

        /// <summary>The edit side scrolls when it is lower than _autoSizeHeight.</summary>
        public bool _autoSize
        {
            set { __autoSize = value; _applyAutoSize(); }
        }

        public int _autoSizeHeight
        {
            set { __autoSizeHeight = value; _applyAutoSize(); }
        }

        void _applyAutoSize()
        {
            _form2.AutoScroll = __autoSize;
            _form2.AutoScrollMinSize = (__autoSize) ? new Size(0, __autoSizeHeight) : Size.Empty;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _dataList._refreshData();
        }

        void _load(int row)
        {
            if (row < 0 || row >= _dataList._gridData._rowData.Count || _loadDataToScreen == null)
            {
                return;
            }
            GridRowData _row = _dataList._rowData(row);
            bool _forEdit = _dataList._canEditRow(_row);
            if (_loadDataToScreen(_row, _dataList._whereString(_row), _forEdit))
            {
                __mode = 2;
            }
        }

        void _gridData__mouseClick(object sender, GridCellEventArgs e)
        {
            if (!_dataList._isSelectColumn(e._column))
            {
                _load(e._row);
            }
        }

        void _dataList__enterKeyPress(_myGrid sender, int row)
        {
            _load(row);
        }
    }
}
