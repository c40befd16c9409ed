/*
 * Edits one sheet of a financial statement in a WinForms control. The sheet is a list of rows, and
 * each row is either a single text item or a list of column cells; it is shown both as a grid and
 * as an outline tree. Grid events and toolbar buttons change `_contentSheet.contents`, and after
 * each change the tree is rebuilt from it. Changes the grid cannot mirror by itself reload the
 * whole grid through `loadSetting`. Clicks in the grid or the tree go through `SelectObject`,
 * which raises `onSelectedObject` with the matching content object so a host can edit it. The host
 * pushes display text back with `UpdateGridData`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MyLib;

namespace VELRETEC.StatementDesign
{
    public class _statementSheetDesign : UserControl
    {

        /// <summary>
        /// Copied into the sheet's `sheetNumber` each time `ContentSheet` is read.
        /// </summary>
        public int SheetID { get; set; }

        public contentSheet ContentSheet
        {
            get
            {
                // The number is stamped on every read, so a sheet read after `SheetID` changes
                // carries the new value.
                _contentSheet.sheetNumber = SheetID;
                return _contentSheet;
            }
           
        }

        /// <summary>
        /// The model that every handler edits. `LoadContent(contentSheet)` replaces this instance,
        /// so from then on the object passed in is the one that gets changed.
        /// </summary>
        private contentSheet _contentSheet = new contentSheet();

        public delegate void ClearSelectedObjecdt();
        /// <summary>
        /// Raised through `clearSelectedObject` when the host should drop its selection, for
        /// example after cells or rows are removed or before a drag selection is rebuilt.
        /// </summary>
        public event ClearSelectedObjecdt _clearSelectedObjectEventArgs;

        /// <summary>
        /// Carries the grid position, the content object at that position, and whether it joins an
        /// existing selection (Ctrl held, or several cells in drag mode).
        /// </summary>
        public delegate void SelectedObject(object sender, _myGridCell cell, _financialContent content, bool appendMode);
        public event SelectedObject onSelectedObject;


        /// <summary>
        /// Wires grid clicks, header clicks, cell edits, row additions and tree selection to this
        /// control, so grid and tree actions both reach the same model.
        /// </summary>
        public _statementSheetDesign()
        {
            InitializeComponent();
            _gridDetailData._alterCellUpdate += new AfterCellUpdateEventHandler(_gridDetailData__alterCellUpdate);
            _gridDetailData._afterAddRow += new AfterAddRowEventHandler(_gridDetailData__afterAddRow);
            _gridDetailData._mouseClick += new MouseClickHandler(_gridDetailData__mouseClick);
            _gridDetailData._mouseClickHeader += new MouseClickHandler(_gridDetailData__mouseClickHeader);
            _gridDetailData.showSelectedCellHighlight = true;
            _gridDetailData.highlightColor = Color.LightSkyBlue;
            _gridDetailData._showMenuInsertAndDeleteRow = false;
            _outineTree.onSelectedNodeEventArgs += new StatementOutlineTree._selectedNodeDelegate(_outineTree_onSelectedNodeEventArgs);
        }

        /// <summary>
        /// Copies edited grid text into the row's cell at that column. If the grid has more columns
        /// than the row has cells, the row is first padded with empty contents so the index exists.
        /// Example: grid with 4 columns and a 2-cell row gets 2 new cells, then cell [column] is
        /// set. Rows whose cell list is null are not written to. Rows past the end of contents are
        /// ignored.
        /// </summary>
        void _gridDetailData__alterCellUpdate(object sender, int row, int column)
        {
            if (this._contentSheet.contents.Count > row)
            {
                string _value= _gridDetailData._cellGet(row, column).ToString();
                if(_contentSheet.contents[row].coluums!=null && _gridDetailData._columnList.Count > _contentSheet.contents[row].coluums.Count)
                {
                    int _loop= _gridDetailData._columnList.Count - _contentSheet.contents[row].coluums.Count;
                    for (int i = 0; i <_loop; i++)
                    {
                        _contentSheet.contents[row].coluums.Add(new _financialContent());
                    }
                }
                if (_contentSheet.contents[row].coluums != null)
                {
                    this._contentSheet.contents[row].coluums[column].text = _value;
                }
                
                displayTree();
            }
            
        }

        /// <summary>
        /// Mirrors a grid row addition: the new last row is appended, and any other row is inserted
        /// at the same index, keeping contents in step with grid rows.
        /// </summary>
        void _gridDetailData__afterAddRow(object sender, int row)
        {
            if (row == (int)_gridDetailData._rowData.Count - 1)
            {
                this._contentSheet.contents.Add(_gridDetailData.newContent());
            }
            else
            {
                this._contentSheet.contents.Insert(row, _gridDetailData.newContent());
            }
            displayTree();
        }

        /// <summary>
        /// Re-enables only the remove-row button, and only for a row that exists in the grid data.
        /// </summary>
        void _gridDetailData__afterSelectRow(object sender, int row)
        {
            disableSelectedGridButtonAll();
            if (row < _gridDetailData._rowData.Count)
            {
                _removeRowButton.Enabled = true;
            }
        }

        /// <summary>
        /// A click first disables the context buttons; what was clicked decides which ones come
        /// back. Holding Ctrl turns on append mode. Clicks below the last content row select
        /// nothing.
        /// </summary>
        void _gridDetailData__mouseClick(object sender, GridCellEventArgs e)
        {
            disableSelectedGridButtonAll();
            bool _append = false;
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                _append = true;
            }
            if (e._row < _contentSheet.contents.Count)
            {
                
                // In drag mode every selected grid cell is sent to the host; without Ctrl the
                // previous selection is cleared first.
                if (_gridDetailData.IsDragMode)
                {
                    if (!_append)
                    {
                        clearSelectedObject();
                    }
                    foreach (_myGridCell _cell in _gridDetailData.selectedCell)
                    {
                        SelectObject(_cell._row, _cell._column, true);
                    }
                }
                else
                {
                    SelectObject(e._row, e._column); ;
                    _removeRowButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The column to remove is read later from the grid's `_selectColumn`.
        /// </summary>
        private void _gridDetailData__mouseClickHeader(object sender, GridCellEventArgs e)
        {
            _removeColumnButton.Enabled = true;
        }

        /// <summary>
        /// The tree selects through the same path as the grid; a column of -1 selects the whole
        /// row.
        /// </summary>
        void _outineTree_onSelectedNodeEventArgs(int row, int col)
        {
            SelectObject(row, col);
        }


        /// <summary>
        /// Picks the content for a position. The whole row is chosen when `col` is -1 or the row
        /// has no cells; a cell is chosen when `col` is inside the row's cell list. A negative row,
        /// or no subscriber, does nothing.
        /// </summary>
        private void SelectObject(int row, int col, bool append = false)
        {
            
            if (row >= 0 && this.onSelectedObject != null)
            {
                _financialContent children = null;
                if ((col == -1) || (_contentSheet.contents[row].coluums == null || _contentSheet.contents[row].coluums.Count == 0))
                {
                    children = _contentSheet.contents[row];
                }
                else
                {
                    if (_contentSheet.contents[row].coluums.Count > col)
                    {
                        children = _contentSheet.contents[row].coluums[col];
                    }
                    else if (_contentSheet.contents[row].coluums.Count == col && col <= _gridDetailData._columnList.Count - 1)
                    {
                        _insertCellButton.Enabled = true;
                    }
                }
                if (children != null)
                {
                    this.onSelectedObject(this, new _myGridCell() { _row = row, _column = col }, children, append);
                    _removeCellButton.Enabled = true;
                }
            }

        }

        /// <summary>
        /// Rebuilds the whole outline tree from contents; called after each change to the model.
        /// </summary>
        private void displayTree()
        {
            this._outineTree.LoadFinanceStatementDoc(_contentSheet.contents);
        }

        /// <summary>
        /// These four buttons depend on the current click, so handlers turn them off before
        /// deciding which to turn back on.
        /// </summary>
        private void disableSelectedGridButtonAll()
        {
            _insertCellButton.Enabled = false;
            _removeCellButton.Enabled = false;
            _removeColumnButton.Enabled = false;
            _removeRowButton.Enabled = false;
        }

        private void _removeCellButton_Click(object sender, EventArgs e)
        {
            // The cells are taken from the last to the first, so a removal does not move the
            // cells and rows still to be removed.
            List<_myGridCell> _cells = _gridDetailData.selectedCell;
            _cells.Reverse();
            bool _rowRemoved = false;
            foreach (_myGridCell _cell in _cells)
            {
                int col = _cell._column;
                int row = _cell._row;
                if (row < _contentSheet.contents.Count)
                {
                    // A cell inside the row's list is removed from that row. Otherwise, column 0
                    // on a row without cells removes the whole row.
                    if (col != -1 && _contentSheet.contents[row].coluums != null && _contentSheet.contents[row].coluums.Count != 0 && _contentSheet.contents[row].coluums.Count > col)
                    {
                        _contentSheet.contents[row].coluums.RemoveAt(col);
                        clearSelectedObject();
                        displayTree();
                    }
                    else if (col == 0)
                    {
                        _contentSheet.contents.RemoveAt(row);
                        _rowRemoved = true;
                        clearSelectedObject();
                        displayTree();
                    }
                }
                // The grid cell is blanked for every selected cell, whether or not anything was
                // removed from the model.
                _gridDetailData._cellUpdate(row, col, "", false);
            }
            // A removed row is taken out of the grid too, so grid rows and contents stay in step.
            if (_rowRemoved)
            {
                loadSetting();
            }
            _gridDetailData.Invalidate();
            _removeCellButton.Enabled = false;

        }

        /// <summary>
        /// Raises the event only when the host has subscribed.
        /// </summary>
        public void clearSelectedObject()
        {
            if (_clearSelectedObjectEventArgs != null)
            {
                _clearSelectedObjectEventArgs();
            }
        }

        /// <summary>
        /// Adds a cell only when the selected column equals the row's cell count, that is, right
        /// after its last cell. Example: a 2-cell row with column 2 selected gains a third cell.
        /// Any other column leaves the row as it is, and the grid is not reloaded here.
        /// </summary>
        private void _insertCellButton_Click(object sender, EventArgs e)
        {
            int _currentRow = _gridDetailData.SelectRow;
            int _currentCol = _gridDetailData._selectColumn;
            if (_currentRow < _contentSheet.contents.Count && _currentCol < _gridDetailData._columnList.Count)
            {
                if (_contentSheet.contents[_currentRow].coluums.Count == _currentCol)
                {
                    _contentSheet.contents[_currentRow].coluums.Add(new _financialContent());
                }
            }
            _insertCellButton.Enabled = false;
        }

        private void _addRowButton_Click(object sender, EventArgs e)
        {
            // Only the grid is changed here; contents follow through the `_afterAddRow` handler.
            _gridDetailData._addRow();
        }


        private void _addColumnButton_Click(object sender, EventArgs e)
        {
            // Only the grid gains a column. Rows gain cells later, when a cell in the new column
            // is edited.
            _gridDetailData._addDataColumn();
        }

        private void insertRow()
        {
            
        }

        private void insertColumn()
        {

        }

        /// <summary>
        /// Inserts an empty content before the selected row, then reloads the grid so grid rows
        /// match contents again.
        /// </summary>
        private void _insertRowButton_Click(object sender, EventArgs e)
        {
            if (_gridDetailData._selectRow >= 0 && _gridDetailData._selectRow < _gridDetailData._rowData.Count)
            {
                _contentSheet.contents.Insert(_gridDetailData._selectRow, new _financialContent());
                loadSetting();
            }
            disableSelectedGridButtonAll();
        }

        /// <summary>
        /// Reloads grid and tree from the current sheet; used after changes the grid cannot mirror
        /// by itself.
        /// </summary>
        public void loadSetting()
        {
            LoadContent(_contentSheet);
        }

        /// <summary>
        /// Inserts an empty cell at the selected column in each row that is long enough, then
        /// reloads.
        /// </summary>
        private void _insertColumnButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < _contentSheet.contents.Count; i++)
            {
                // Only rows that reach the selected column get a new cell there. Example: with
                // column 1 selected, a 3-cell row becomes 4 cells and a 1-cell row is left as it
                // is, as is a text row without cells.
                if (_contentSheet.contents[i].coluums != null && _contentSheet.contents[i].coluums.Count > _gridDetailData._selectColumn)
                {
                    _contentSheet.contents[i].coluums.Insert(_gridDetailData._selectColumn, new _financialContent());
                }
            }
            loadSetting();
            disableSelectedGridButtonAll();
        }

        private void _removeRowButton_Click(object sender, EventArgs e)
        {
            // The row is removed only when the user answers Yes; the default button is No.
            if (System.Windows.Forms.MessageBox.Show("", "ยืนยัน", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                if (_gridDetailData._selectRow < _gridDetailData._rowData.Count)
                {
                    _contentSheet.contents.RemoveAt(_gridDetailData._selectRow);
                    loadSetting();
                }
            }
            disableSelectedGridButtonAll();
        }

        private void _removeColumnButton_Click(object sender, EventArgs e)
        {
            // Removes the selected column index from every row that has a cell there; shorter rows
            // and text rows are left as they are.
            if (_gridDetailData._selectColumn < _gridDetailData._columnList.Count)
            {
                if (System.Windows.Forms.MessageBox.Show("ต้องการจะลบใช่หรือไม่", "ยืนยัน", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    for (int i = 0; i < _contentSheet.contents.Count; i++)
                    {
                        _financialContent _content = _contentSheet.contents[i];
                        if (_content.coluums != null && _content.coluums.Count > _gridDetailData._selectColumn)
                        {
                            _contentSheet.contents[i].coluums.RemoveAt(_gridDetailData._selectColumn);
                        }
                    }
                    loadSetting();
                }
            }
            disableSelectedGridButtonAll();
        }

        /// <summary>
        /// Replaces the model, then rebuilds grid and tree from it.
        /// </summary>
        public void LoadContent(contentSheet sheet)
        {
            this._contentSheet = sheet;
            _gridDetailData.LoadFinanceDesignSheet(this._contentSheet);
            displayTree();
        }

        /// <summary>
        /// Appends to the existing contents rather than replacing them. The grid's column count is
        /// the largest cell count among the new rows. Example: rows with 0, 3 and 2 cells give 3
        /// columns. The tree is not rebuilt here.
        /// </summary>
        public void LoadContent(_financialContent[] contents)
        {
            this._contentSheet.contents.AddRange(contents);
            int _loop = 0;
            foreach(_financialContent content in contents)
            {
                if(content.coluums!=null && content.coluums.Count > _loop)
                {
                    _loop = content.coluums.Count;
                }
            }
            _gridDetailData.LoadFinanceDoc(_loop, contents);
        }

        /// <summary>
        /// Each clipboard line becomes a row. A line without tabs becomes a text row; a
        /// tab-separated line becomes a row of cells with width "*". Example: "A\tB" gives a row of
        /// two cells.
        /// </summary>
        private void _pasteClipboardButton_Click(object sender, EventArgs e)
        {
            try
            {
                string _sentenceGrid = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString();
                System.IO.StreamReader reader = new System.IO.StreamReader(new System.IO.MemoryStream(System.Text.ASCIIEncoding.UTF8.GetBytes(_sentenceGrid)));
                string _sentenceLine = null;
                while ((_sentenceLine = reader.ReadLine()) != null)
                {
                    string[] _column = _sentenceLine.Split('\t');
                    if (_column.Length == 1)
                    {
                        _contentSheet.contents.Add(new _financialContent() { text = _column[0] });
                    }
                    else
                    {
                        List<_financialContent> _childrens= new List<_financialContent>();
                        foreach (string _child in _column)
                        {
                            _childrens.Add(new _financialContent() { text = _child, width="*" });
                        }
                        _contentSheet.contents.Add(new _financialContent(){coluums=_childrens});
                    }
                }
            }
            catch
            {
            }

            _gridDetailData.LoadFinanceDesignSheet(this._contentSheet);
        }

        /// <summary>
        /// Changes only the grid's display text for the cell; `_contentSheet` is not touched.
        /// Content whose text form is empty leaves the cell as it was, and positions outside the
        /// sheet or the grid's columns are ignored.
        /// </summary>
        public void UpdateGridData(_myGridCell cell, _financialContent content)
        {
            if (cell._row < _contentSheet.contents.Count && cell._column < _gridDetailData._columnList.Count)
            {
                if (content.ToString() != "")
                {
                    _gridDetailData._cellUpdate(cell._row, cell._column, content.ToString(), false);
                    _gridDetailData.Invalidate();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this._gridDetailData = new VELRETEC.StatementDesign._gridDetailData();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this._addRowButton = new System.Windows.Forms.ToolStripButton();
            this._insertRowButton = new System.Windows.Forms.ToolStripButton();
            this._addColumnButton = new MyLib.ToolStripMyButton();
            this._insertColumnButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._removeRowButton = new System.Windows.Forms.ToolStripButton();
            this._removeColumnButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._moveRowUpButton = new MyLib.ToolStripMyButton();
            this._moveRowDownButton = new MyLib.ToolStripMyButton();
            this._removeCellButton = new System.Windows.Forms.ToolStripButton();
            this._insertCellButton = new System.Windows.Forms.ToolStripButton();
            this._pasteClipboardButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this._outineTree = new VELRETEC.StatementDesign.StatementOutlineTree();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(882, 771);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this._gridDetailData);
            this.tabPage1.Controls.Add(this.toolStrip3);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(874, 744);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Table";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // _gridDetailData
            // 
            this._gridDetailData._extraWordShow = true;
            this._gridDetailData._selectRow = -1;
            this._gridDetailData.AllowImportDataToGrid = true;
            this._gridDetailData.BackColor = System.Drawing.SystemColors.Window;
            this._gridDetailData.ColumnBackground = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(251)))), ((int)(((byte)(252)))));
            this._gridDetailData.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this._gridDetailData.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gridDetailData.Font = new System.Drawing.Font("Tahoma", 9F);
            this._gridDetailData.IsEdit = false;
            this._gridDetailData.Location = new System.Drawing.Point(35, 3);
            this._gridDetailData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._gridDetailData.Name = "_gridDetailData";
            this._gridDetailData.Size = new System.Drawing.Size(836, 738);
            this._gridDetailData.TabIndex = 0;
            this._gridDetailData.TabStop = false;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addRowButton,
            this._insertRowButton,
            this._addColumnButton,
            this._insertColumnButton,
            this.toolStripSeparator2,
            this._removeRowButton,
            this._removeColumnButton,
            this.toolStripSeparator1,
            this._moveRowUpButton,
            this._moveRowDownButton,
            this._removeCellButton,
            this._insertCellButton,
            this._pasteClipboardButton});
            this.toolStrip3.Location = new System.Drawing.Point(3, 3);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(32, 738);
            this.toolStrip3.TabIndex = 0;
            // 
            // _addRowButton
            // 
            this._addRowButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._addRowButton.Image = global::VELRETEC.Properties.Resources.row_add_after;
            this._addRowButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._addRowButton.Name = "_addRowButton";
            this._addRowButton.Size = new System.Drawing.Size(29, 20);
            this._addRowButton.Text = "เพิ่มแถว";
            this._addRowButton.Click += new System.EventHandler(this._addRowButton_Click);
            // 
            // _insertRowButton
            // 
            this._insertRowButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._insertRowButton.Image = global::VELRETEC.Properties.Resources.row_add;
            this._insertRowButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._insertRowButton.Name = "_insertRowButton";
            this._insertRowButton.Size = new System.Drawing.Size(29, 20);
            this._insertRowButton.Text = "toolStripButton1";
            this._insertRowButton.Click += new System.EventHandler(this._insertRowButton_Click);
            // 
            // _addColumnButton
            // 
            this._addColumnButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._addColumnButton.Image = global::VELRETEC.Properties.Resources.column_add_after;
            this._addColumnButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._addColumnButton.Name = "_addColumnButton";
            this._addColumnButton.Padding = new System.Windows.Forms.Padding(1);
            this._addColumnButton.ResourceName = "";
            this._addColumnButton.Size = new System.Drawing.Size(29, 22);
            this._addColumnButton.Text = "เพิ่มคอลัมน์";
            this._addColumnButton.Click += new System.EventHandler(this._addColumnButton_Click);
            // 
            // _insertColumnButton
            // 
            this._insertColumnButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._insertColumnButton.Image = global::VELRETEC.Properties.Resources.column_add;
            this._insertColumnButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._insertColumnButton.Name = "_insertColumnButton";
            this._insertColumnButton.Size = new System.Drawing.Size(29, 20);
            this._insertColumnButton.Text = "toolStripButton2";
            this._insertColumnButton.Click += new System.EventHandler(this._insertColumnButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(29, 6);
            // 
            // _removeRowButton
            // 
            this._removeRowButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._removeRowButton.Enabled = false;
            this._removeRowButton.Image = global::VELRETEC.Properties.Resources.row_delete;
            this._removeRowButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._removeRowButton.Name = "_removeRowButton";
            this._removeRowButton.Size = new System.Drawing.Size(29, 20);
            this._removeRowButton.Text = "Remove Row";
            this._removeRowButton.Click += new System.EventHandler(this._removeRowButton_Click);
            // 
            // _removeColumnButton
            // 
            this._removeColumnButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._removeColumnButton.Enabled = false;
            this._removeColumnButton.Image = global::VELRETEC.Properties.Resources.column_delete;
            this._removeColumnButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._removeColumnButton.Name = "_removeColumnButton";
            this._removeColumnButton.Size = new System.Drawing.Size(29, 20);
            this._removeColumnButton.Text = "Remove Column";
            this._removeColumnButton.Click += new System.EventHandler(this._removeColumnButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(29, 6);
            // 
            // _moveRowUpButton
            // 
            this._moveRowUpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._moveRowUpButton.Image = global::VELRETEC.Properties.Resources.arrow_up_blue;
            this._moveRowUpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._moveRowUpButton.Name = "_moveRowUpButton";
            this._moveRowUpButton.Padding = new System.Windows.Forms.Padding(1);
            this._moveRowUpButton.ResourceName = "";
            this._moveRowUpButton.Size = new System.Drawing.Size(29, 22);
            this._moveRowUpButton.Text = "toolStripMyButton3";
            // 
            // _moveRowDownButton
            // 
            this._moveRowDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._moveRowDownButton.Image = global::VELRETEC.Properties.Resources.arrow_down_blue;
            this._moveRowDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._moveRowDownButton.Name = "_moveRowDownButton";
            this._moveRowDownButton.Padding = new System.Windows.Forms.Padding(1);
            this._moveRowDownButton.ResourceName = "";
            this._moveRowDownButton.Size = new System.Drawing.Size(29, 22);
            this._moveRowDownButton.Text = "toolStripMyButton5";
            // 
            // _removeCellButton
            // 
            this._removeCellButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._removeCellButton.Enabled = false;
            this._removeCellButton.Image = global::VELRETEC.Properties.Resources.tables_delete;
            this._removeCellButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._removeCellButton.Name = "_removeCellButton";
            this._removeCellButton.Size = new System.Drawing.Size(29, 20);
            this._removeCellButton.Text = "Remove Cell";
            this._removeCellButton.Click += new System.EventHandler(this._removeCellButton_Click);
            // 
            // _insertCellButton
            // 
            this._insertCellButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._insertCellButton.Enabled = false;
            this._insertCellButton.Image = global::VELRETEC.Properties.Resources.table_sql_add;
            this._insertCellButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._insertCellButton.Name = "_insertCellButton";
            this._insertCellButton.Size = new System.Drawing.Size(29, 20);
            this._insertCellButton.Text = "Insert Cell";
            this._insertCellButton.Click += new System.EventHandler(this._insertCellButton_Click);
            // 
            // _pasteClipboardButton
            // 
            this._pasteClipboardButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._pasteClipboardButton.Image = global::VELRETEC.Properties.Resources.clipboard;
            this._pasteClipboardButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._pasteClipboardButton.Name = "_pasteClipboardButton";
            this._pasteClipboardButton.Size = new System.Drawing.Size(29, 20);
            this._pasteClipboardButton.Text = "Paste Clipboard";
            this._pasteClipboardButton.Click += new System.EventHandler(this._pasteClipboardButton_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this._outineTree);
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(874, 744);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Outline";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // _outineTree
            // 
            this._outineTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._outineTree.Location = new System.Drawing.Point(3, 3);
            this._outineTree.Name = "_outineTree";
            this._outineTree.Size = new System.Drawing.Size(868, 738);
            this._outineTree.TabIndex = 0;
            // 
            // _statementSheetDesign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.Name = "_statementSheetDesign";
            this.Size = new System.Drawing.Size(882, 771);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private _gridDetailData _gridDetailData;
        private ToolStrip toolStrip3;
        private ToolStripButton _addRowButton;
        private ToolStripButton _insertRowButton;
        private ToolStripMyButton _addColumnButton;
        private ToolStripButton _insertColumnButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton _removeRowButton;
        private ToolStripButton _removeColumnButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMyButton _moveRowUpButton;
        private ToolStripMyButton _moveRowDownButton;
        private ToolStripButton _removeCellButton;
        private ToolStripButton _insertCellButton;
        private ToolStripButton _pasteClipboardButton;
        private TabPage tabPage2;
        private StatementOutlineTree _outineTree;


    }
}
