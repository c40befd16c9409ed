/*
 * Lays out the posting screen and runs a posting pass off the UI thread. The process button starts
 * _process on a background thread. _process requires at least one ticked format and both condition
 * dates, reloads the formats, then calls _processByDate. processWithData builds the journals,
 * saves them when asked, and lists their totals. All progress text goes through
 * _updateProcessMessage, which hands grid updates to the UI thread. A 500 ms timer watches
 * _threadWorking and gives the buttons back once the thread ends. _success, _glTransTemp and
 * _threadWorking are shared between the UI and the worker.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MyLib;

namespace VELRETEC
{
    /// <summary>
    /// The screen's layout and the run itself: the documents read by _processByDate are handed to
    /// _transProcess, which builds one journal per document and saves it (or only builds it when
    /// the run does not save); progress goes to the result grid and to processMessageEventArgs.
    /// </summary>
    public partial class _transProcessUserControl
    {
        /// <summary>
        /// Progress handlers of this type receive only the text, without the clear flag that
        /// _updateProcessMessage also takes.
        /// </summary>
        public delegate void _processMessageEvent(string message);

        /// <summary>
        /// WinForms docks the last-added control first, so toolStrip1 sits at the very top, panel1
        /// goes below it, and _panel fills the rest. Inside panel1 the condition screen is docked
        /// to the top and the button row to the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._conditionScreen = new MyLib._myScreen();
            this._panel = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._transTypeGrid = new MyLib._myGrid();
            this._resultGrid = new MyLib._myGrid();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._closeButton = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new MyLib._myPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._processButton = new System.Windows.Forms.Button();
            this._stopButton = new System.Windows.Forms.Button();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this._selectAllButton = new System.Windows.Forms.ToolStripButton();
            this._removeSelectAllButton = new System.Windows.Forms.ToolStripButton();
            this._timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            //
            // toolStrip1
            //
            this._closeButton.Text = MyLib._myGlobal._resource("ปิดหน้าจอ");
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
            this.toolStrip1.Items.Add(this._closeButton);
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Top;
            //
            // _conditionScreen and the buttons
            //
            this._conditionScreen.Dock = System.Windows.Forms.DockStyle.Top;
            this._conditionScreen.AutoSize = true;
            this._processButton.Text = MyLib._myGlobal._resource("ประมวลผล");
            this._processButton.AutoSize = true;
            this._processButton.Click += new System.EventHandler(this._processButton_Click);
            this._stopButton.Text = MyLib._myGlobal._resource("หยุด");
            this._stopButton.AutoSize = true;
            this._stopButton.Click += new System.EventHandler(this._stopButton_Click);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.Height = 36;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Controls.Add(this._stopButton);
            this.flowLayoutPanel1.Controls.Add(this._processButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Height = 110;
            this.panel1.Controls.Add(this._conditionScreen);
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            //
            // toolStrip2 over the document formats, results beside them
            //
            this._selectAllButton.Text = MyLib._myGlobal._resource("เลือกทั้งหมด");
            this._selectAllButton.Click += new System.EventHandler(this._selectAllButton_Click);
            this._removeSelectAllButton.Text = MyLib._myGlobal._resource("ยกเลิกทั้งหมด");
            this._removeSelectAllButton.Click += new System.EventHandler(this._removeSelectAllButton_Click);
            this.toolStrip2.Items.Add(this._selectAllButton);
            this.toolStrip2.Items.Add(this._removeSelectAllButton);
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Top;
            this._transTypeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._transTypeGrid._mouseClick += new MyLib.MouseClickHandler(this._transTypeGrid__mouseClick);
            this._resultGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._resultGrid._isEdit = false;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Panel1.Controls.Add(this._transTypeGrid);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip2);
            this.splitContainer1.Panel2.Controls.Add(this._resultGrid);
            this._panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel.Controls.Add(this.splitContainer1);
            //
            // _timer
            //
            this._timer.Interval = 500;
            this._timer.Tick += new System.EventHandler(this._timer_Tick);
            //
            // _transProcessUserControl
            //
            this.Controls.Add(this._panel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "_transProcessUserControl";
            this.Size = new System.Drawing.Size(900, 600);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>A click on the tick column of a document format ticks or unticks it.</summary>
        void _transTypeGrid__mouseClick(object sender, GridCellEventArgs e)
        {
            // Clicks on the header row, past the last row, or on any other column are ignored.
            if (e._row >= 0 && e._row < _transTypeGrid._rowData.Count && e._column == _transTypeGrid._findColumnByName(_checkFieldName))
            {
                // Any cell value other than 1 counts as unticked. So 1 becomes 0, and 0 or an
                // empty cell becomes 1.
                int __value = MyLib._myGlobal._intPhase(_transTypeGrid._cellGet(e._row, _checkFieldName).ToString());
                _transTypeGrid._cellUpdate(e._row, _checkFieldName, (__value == 1) ? 0 : 1, false);
                _transTypeGrid.Invalidate();
            }
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        /// <summary>Starts the run on its own thread; the timer gives the buttons back when it ends.</summary>
        private void _processButton_Click(object sender, EventArgs e)
        {
            // The results are cleared before the thread starts, so only this run's lines are
            // shown.
            _resultGrid._clear();
            _processButton.Enabled = false;
            _stopButton.Enabled = true;
            _threadWorking = new Thread(new ThreadStart(_process));
            // As a background thread, the run does not keep the application alive if it closes.
            _threadWorking.IsBackground = true;
            _threadWorking.Start();
            _timer.Enabled = true;
            _timer.Start();
        }

        private void _stopButton_Click(object sender, EventArgs e)
        {
            // Does nothing when no run was started or the run has already ended.
            if (_threadWorking != null && _threadWorking.IsAlive)
            {
                _threadWorking.Abort();
                _updateProcessMessage(MyLib._myGlobal._resource("หยุดการประมวลผล"), false);
            }
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Also releases the buttons when no thread was ever created.
            if (_threadWorking == null || _threadWorking.IsAlive == false)
            {
                _timer.Stop();
                _timer.Enabled = false;
                _processButton.Enabled = true;
                _stopButton.Enabled = false;
            }
        }

        /// <summary>
        /// Posts the documents of the ticked formats dated within the condition dates (and within
        /// the document-number range when one is given). Nothing is read when no format is ticked.
        /// </summary>
        public void _process()
        {
            // Reset first, so _success stays false after any early return or a run that does not
            // reach its last step.
            _success = false;
            bool __ticked = false;
            for (int __row = 0; __row < _transTypeGrid._rowData.Count; __row++)
            {
                // One ticked row is enough, and the whole grid is scanned either way.
                if (MyLib._myGlobal._intPhase(_transTypeGrid._cellGet(__row, _checkFieldName).ToString()) == 1)
                {
                    __ticked = true;
                }
            }
            if (__ticked == false)
            {
                _updateProcessMessage(MyLib._myGlobal._resource("ยังไม่ได้เลือกเอกสาร"), false);
                return;
            }
            string __dateBegin = _conditionScreen._getDataStr(_g.d.gl_resource._date_begin);
            string __dateEnd = _conditionScreen._getDataStr(_g.d.gl_resource._date_end);
            // Both dates must be filled. Their order is not checked here.
            if (__dateBegin.Length == 0 || __dateEnd.Length == 0)
            {
                _updateProcessMessage(MyLib._myGlobal._resource("ยังไม่ได้ป้อนวันที่"), false);
                return;
            }
            // The formats are read again on every run rather than once when the screen opens.
            _loadBeforeForProcess();
            _processByDate(__dateBegin, __dateEnd, _autoSaveData);
            _success = true;
        }

        /// <summary>The document formats that a run may post (rows of _queryDocFormat).</summary>
        void _loadBeforeForProcess()
        {
            DataSet __result = new MyLib._myFrameWork()._queryShort(_queryDocFormat);
            // A query that returns no table leaves an empty table instead of null.
            _docFormat = (__result.Tables.Count > 0) ? __result.Tables[0] : new DataTable();
        }

        /// <summary>
        /// Builds the journals of the documents in _icTrans / _icTransDetail (and the share tables)
        /// and, with isSave, writes them (each replacing the journal of the same document); the
        /// built journals stay in getGLTrans.
        /// </summary>
        void processWithData(bool isSave)
        {
            _transProcess __process = new _transProcess();
            __process.onProcessMessageEventArgs += TransprocessGLEntry_onProcessMessageEventArgs;
            // An empty _glTransTemp here means readers of the built journals see none, not the
            // journals of an earlier run.
            if (_icTrans == null || _icTrans.Rows.Count == 0)
            {
                _glTransTemp = new List<_glStruct>();
                _updateProcessMessage(MyLib._myGlobal._resource("ไม่พบเอกสาร"), false);
                return;
            }
            // With no detail table, an empty copy of the header table's columns is passed, so
            // phaseTransData still receives a table with no rows.
            DataTable __detail = (_icTransDetail == null) ? _icTrans.Clone() : _icTransDetail;
            __process.phaseTransData(_icTrans, __detail, _icTransDetailDepartment, _icTransDetailProject, _icTransDetailAllocate, _icTransDetailSite, _icTransDetailJobs);
            _glTransTemp = __process._processWithoutSave();
            if (isSave)
            {
                // Saving comes after _glTransTemp is filled, and the listing below reads only
                // those built journals.
                __process._process();
            }
            foreach (_glStruct __gl in _glTransTemp)
            {
                // Formats each total with two decimals, for example "IV001 : 1,250.00 / 1,250.00".
                _updateProcessMessage(__gl._docNo + " : " + __gl._sumDebit.ToString("#,##0.00") + " / " + __gl._sumCredit.ToString("#,##0.00"), false);
            }
        }

        /// <summary>Shows one line of progress in the result grid and passes it to processMessageEventArgs.</summary>
        void _updateProcessMessage(string message, bool clear)
        {
            // This handler runs on the caller's thread, which is the worker thread during a run.
            if (processMessageEventArgs != null)
            {
                processMessageEventArgs(message);
            }
            // From the worker thread the update is queued to the UI thread without waiting. Before
            // the grid has a handle, it is shown directly.
            if (_resultGrid.IsHandleCreated && _resultGrid.InvokeRequired)
            {
                _resultGrid.BeginInvoke(new Action(() => _showMessage(message, clear)));
            }
            else
            {
                _showMessage(message, clear);
            }
        }

        void _showMessage(string message, bool clear)
        {
            if (clear)
            {
                // A clear request empties the grid before the new line is added.
                _resultGrid._clear();
            }
            int __row = _resultGrid._addRow();
            _resultGrid._cellUpdate(__row, _resultFieldName, message, false);
        }
    }
}
