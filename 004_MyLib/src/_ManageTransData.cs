using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace MyLib
{
    /// <summary>
    /// Document screen base: the list of the documents (_dataList, view template getViewFormat,
    /// filter DataListExtraWhere) on the left (_form1), the document (the subclass's screen in
    /// _mainPanel) under a tool bar on the right (_form2). The subclass does the work in its
    /// overrides: a picked row goes to loadToScreen, New to clearScreen, Save to saveData, the
    /// list's Delete to deleteData, Print to printData. _mode is 1 for a new document and 2
    /// for one loaded for edit.
    /// </summary>
    public class _ManageTransData : UserControl
    {
        /// <summary>The whole screen: _form1, a splitter and _form2.</summary>
        protected Panel _dock;
        /// <summary>List side.</summary>
        protected Panel _form1;
        /// <summary>Document side: the tool bar and _mainPanel.</summary>
        protected Panel _form2;
        /// <summary>Holds the subclass's screen.</summary>
        protected Panel _mainPanel;
        public _myDataList _dataList;
        /// <summary>1 new document, 2 a document loaded for edit.</summary>
        protected int _mode = 1;
        /// <summary>Number of the loaded document (set by loadToScreen), the key of an edit.</summary>
        protected string _oldDocNo = "";
        /// <summary>Creator and creation time of the loaded document, kept through an edit.</summary>
        protected string _lastCreaterCode = "";
        protected string _createDateTime = "";

        ToolStrip _toolStrip;
        ToolStripButton _buttonPrint;
        bool _started = false;

        public _ManageTransData()
        {
            _dataList = new _myDataList();
            _dataList.Dock = DockStyle.Fill;
            _dataList._gridData._mouseClick += new MouseClickHandler(_gridData__mouseClick);
            _dataList._enterKeyPress += new SearchEnterKeyPressEventHandler(_dataList__enterKeyPress);
            _dataList._deleteRowData += new Action<GridRowData[]>(_dataList__deleteRowData);

            _form1 = new Panel();
            _form1.Dock = DockStyle.Left;
            _form1.Width = 320;
            _form1.Controls.Add(_dataList);

            _mainPanel = new Panel();
            _mainPanel.Dock = DockStyle.Fill;
            _mainPanel.AutoScroll = true;
            _toolStrip = new ToolStrip();
            _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _toolStrip.Dock = DockStyle.Top;
            _toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("เอกสารใหม่"), null, delegate { _newData(); }));
            _toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("บันทึก"), null, delegate { saveData(); }));
            _buttonPrint = new ToolStripButton(_myGlobal._resource("พิมพ์"), null, delegate { printData(); });
            // Print is offered only by screens that print.
            _buttonPrint.Visible = this.GetType().GetMethod("printData", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(_ManageTransData);
            _toolStrip.Items.Add(_buttonPrint);
            _form2 = new Panel();
            _form2.Dock = DockStyle.Fill;
            _form2.Controls.Add(_mainPanel);
            _form2.Controls.Add(_toolStrip);

            _dock = new Panel();
            _dock.Dock = DockStyle.Fill;
            _dock.Controls.Add(_form2);
            _dock.Controls.Add(new Splitter() { Dock = DockStyle.Left });
            _dock.Controls.Add(_form1);
            this.Controls.Add(_dock);
            this.Size = new Size(800, 600);
        }

        /// <summary>Screen code of the list's view template.</summary>
        protected virtual string getViewFormat()
        {
            return "";
        }

        /// <summary>SQL condition of the documents that the list shows.</summary>
        protected virtual string DataListExtraWhere()
        {
            return "";
        }

        /// <summary>Fields that name a document in the where clause handed to loadToScreen.</summary>
        protected virtual _myGlobal._referFieldType[] referFieldList()
        {
            return new _myGlobal._referFieldType[0];
        }

        /// <summary>
        /// Shows a document of the list; whereString (" where doc_no='..'") names it by the refer
        /// fields. False when it could not be loaded.
        /// </summary>
        protected virtual bool loadToScreen(GridRowData rowData, string whereString, bool forEdit)
        {
            return false;
        }

        /// <summary>Deletes the documents of the chosen list rows.</summary>
        protected virtual void deleteData(GridRowData[] rowDatas)
        {
        }

        /// <summary>Saves the document on screen (insert for _mode 1, replace for _mode 2).</summary>
        protected virtual void saveData()
        {
        }

        /// <summary>Empties the document screen.</summary>
        protected virtual void clearScreen()
        {
        }

        /// <summary>Prints the document on screen.</summary>
        protected virtual void printData()
        {
        }

        /// <summary>A new document was saved: the list is read again and a new document starts.</summary>
        protected void _afterInsertData()
        {
            _dataList._refreshData();
            _mode = 1;
            _oldDocNo = "";
        }

        /// <summary>An edited document was saved: the list is read again and a new document starts.</summary>
        protected void _afterUpdateData()
        {
            _dataList._refreshData();
            _mode = 1;
            _oldDocNo = "";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!_started && !this.DesignMode)
            {
                _started = true;
                _dataList._loadViewFormat(getViewFormat(), _myGlobal._userSearchScreenGroup, true);
                _dataList._referFieldClear();
                foreach (_myGlobal._referFieldType _field in referFieldList())
                {
                    _dataList._referFieldAdd(_field._fieldName, _field._fieldDataType);
                }
                _dataList._extraWhere = DataListExtraWhere();
                _dataList._refreshData();
                // The designers give the list side only a narrow strip.
                _form1.Width = Math.Max(_form1.Width, Math.Max(400, this.Width * 2 / 5));
                _newData();
            }
        }

        void _newData()
        {
            clearScreen();
            _mode = 1;
            _oldDocNo = "";
            _lastCreaterCode = "";
            _createDateTime = "";
        }

        void _load(int row)
        {
            if (row < 0 || row >= _dataList._gridData._rowData.Count)
            {
                return;
            }
            GridRowData _row = _dataList._rowData(row);
            if (loadToScreen(_row, _dataList._whereString(_row), true))
            {
                _mode = 2;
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

        void _dataList__deleteRowData(GridRowData[] rows)
        {
            deleteData(rows);
        }
    }
}
