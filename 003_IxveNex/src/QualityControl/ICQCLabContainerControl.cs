/*
 * A Windows Forms user control that keeps a grid of lab containers, one row per container, each
 * with a container number and a pack size. The host supplies the lab number and a status list
 * through two events, and the toolbar buttons use them to filter lab container rows. One button
 * replaces the grid with every matching row from the database; another lets the user tick rows in
 * a search dialog and appends those. After either load, the after-selected event tells the host,
 * which can read the rows back as objects or as a summed pack size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MyLib;
using QUAVETRAAPInfo;
namespace IxveNex.QualityControl
{
    public class ICQCLabContainerControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private MyLib._myTabControl _myTabControl1;
        private System.Windows.Forms.TabPage tab_container;
        public ICQCLabContainerGrid icqcLabContainerGrid1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private MyLib.ToolStripMyButton _getAllContainerButton;
        private MyLib.ToolStripMyButton _getSomeContainerButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private MyLib.ToolStripMyButton _clearContainerButton;

        public ICQCLabContainerControl()
        {
            InitializeComponent();
        }

        #region Delegate Event
        public delegate string GetLabNoDelegateEvent();
        public event GetLabNoDelegateEvent GetLabNoEventArgs;
        /// <summary>
        /// Returns the host's lab number, or an empty string when no handler is attached.
        /// </summary>
        private string getLabNo()
        {
            if (GetLabNoEventArgs != null)
            {
                return GetLabNoEventArgs();
            }
            return "";
        }
        /// <summary>
        /// Builds one QCLabContainer per grid row, using the row index as LineNumber, so line
        /// numbers start at zero and follow the grid's current order. The casts expect each cell to
        /// hold an int and a decimal, and a cell holding anything else throws.
        /// </summary>
        public List<QCLabContainer> getLabContainers()
        {
            List<QCLabContainer> _temp = new List<QCLabContainer>();

            for (int __row = 0; __row < this.icqcLabContainerGrid1._rowData.Count; __row++)
            {
                int __containerNo = (int)this.icqcLabContainerGrid1._cellGet(__row, _g.d.ic_qc_lab_container._container_no);
                decimal __containerPackSize = (decimal)this.icqcLabContainerGrid1._cellGet(__row, _g.d.ic_qc_lab_container._container_pack_size);
                _temp.Add(new QCLabContainer()
                {
                    LineNumber = __row,
                    ContainerNo = __containerNo,
                    ContainerPackSize = __containerPackSize
                });
            }
            return _temp;
        }

        public delegate string _containerStatusFilterDelegate();
        public event _containerStatusFilterDelegate _containerStatusFilterEvent;
        /// <summary>
        /// Builds the clause appended after the lab-number condition. With no handler the list is
        /// "0", giving " AND lab_status in (0)", and a handler returning "1,2" gives " AND
        /// lab_status in (1,2)". The handler's text is inserted unquoted, so it must be a valid SQL
        /// value list.
        /// </summary>
        private string _filterLabContainerStatus()
        {
            string _statusFilter = "0";
            if (this._containerStatusFilterEvent != null)
            {
                _statusFilter = this._containerStatusFilterEvent();
            }
            return " AND lab_status in (" + _statusFilter + ")";
        }

        #endregion
        #region Event
        private void _getAllContainerButton_Click(object sender, EventArgs e)
        {
            string _docNo = this.getLabNo();
            // Clears first, so this button replaces the grid, unlike the select button, which
            // appends.
            this.icqcLabContainerGrid1._clear();

            StringBuilder __queryBuilder = new StringBuilder();
            // Doubles single quotes in the lab number so it stays inside its literal, and a null
            // lab number becomes empty. Ordering by line number keeps the grid in stored order.
            __queryBuilder.Append("SELECT " + _g.d.ic_qc_lab_container._container_no + "," + _g.d.ic_qc_lab_container._container_pack_size +
                " FROM " + _g.d.ic_qc_lab_container._table +
                " WHERE " + _g.d.ic_qc_lab_container._lab_no + "='" + (_docNo ?? "").Replace("'", "''") + "' " + this._filterLabContainerStatus() +
                " ORDER BY " + _g.d.ic_qc_lab_container._line_number);
            DataSet __queryShort = new _myFrameWork()._queryShort(__queryBuilder.ToString());

            // The grid is loaded and the host notified only when the query returned a table.
            if (__queryShort.Tables.Count > 0)
            {
                this.icqcLabContainerGrid1._loadFromDataTable(__queryShort.Tables[0]);
                // Process
                this.processAfterSelecteContainer();
            }
        }
        /// <summary>
        /// Raised after containers are loaded or picked, so the host can recompute from the grid.
        /// </summary>
        public event _afterSelectedContainer _afterSelectedContainerEventArgs;
        public delegate void _afterSelectedContainer();
        private void _getSomeContainerButton_Click(object sender, EventArgs e)
        {
            string _docNo = this.getLabNo();

            _searchDataFull __searchContainerForm = new _searchDataFull();
            __searchContainerForm.BottomPanel = true;
            // Refresh runs on Load, which ShowDialog triggers after the view format and extra
            // filter below are set, so the list opens already filtered.
            __searchContainerForm.Load += delegate (object s, EventArgs e2)
            {
                __searchContainerForm._dataList._refreshData();
            };
            __searchContainerForm._dataList._loadViewFormat("ic_qc_lab_container", MyLib._myGlobal._userSearchScreenGroup, true);
            // Same lab and status filter as the load-all query, without the leading WHERE.
            __searchContainerForm._dataList._extraWhere = _g.d.ic_qc_lab_container._lab_no + "='" + (_docNo ?? "").Replace("'", "''") + "' " + this._filterLabContainerStatus();
            // Event
            __searchContainerForm.processAction += () =>
            {
                __searchContainerForm.Close();
                for (int __row = 0; __row < __searchContainerForm._dataList._gridData._rowData.Count; __row++)
                {
                    // Column 0 holds the tick mark, and only rows whose value reads "1" are
                    // copied.
                    if (__searchContainerForm._dataList._gridData._cellGet(__row, 0).ToString().Equals("1") == true)
                    {
                        // The search grid's columns carry the table-name prefix, unlike the
                        // control's own grid.
                        int __containerNo = (int)__searchContainerForm._dataList._gridData._cellGet(__row, _g.d.ic_qc_lab_container._table + "." + _g.d.ic_qc_lab_container._container_no);
                        decimal __containerPackSize = (decimal)__searchContainerForm._dataList._gridData._cellGet(__row, _g.d.ic_qc_lab_container._table + "." + _g.d.ic_qc_lab_container._container_pack_size);
                        // Rows are appended without clearing or duplicate checks, so picking a
                        // container already present adds a second row.
                        int __newRow = this.icqcLabContainerGrid1._addRow();
                        this.icqcLabContainerGrid1._cellUpdate(__newRow, _g.d.ic_qc_lab_container._container_no, __containerNo, true);
                        this.icqcLabContainerGrid1._cellUpdate(__newRow, _g.d.ic_qc_lab_container._container_pack_size, __containerPackSize, true);
                    }
                }
                // Process
                this.processAfterSelecteContainer();
            };
            __searchContainerForm.StartPosition = FormStartPosition.CenterScreen;
            __searchContainerForm.ShowDialog(this);
        }
        /// <summary>
        /// Sums the pack size of every grid row, so rows of 2.5 and 10 give 12.5, and an empty grid
        /// gives 0.
        /// </summary>
        public decimal _selectedContainerTotalQty()
        {
            decimal __totalSelectedContainerQty = 0;

            for (int __row = 0; __row < this.icqcLabContainerGrid1._rowData.Count; __row++)
            {
                decimal __containerPackSize = (decimal)this.icqcLabContainerGrid1._cellGet(__row, _g.d.ic_qc_lab_container._container_pack_size);
                __totalSelectedContainerQty += __containerPackSize;
            }
            return __totalSelectedContainerQty;
        }
        private void processAfterSelecteContainer()
        {
            if (this._afterSelectedContainerEventArgs != null)
            {
                this._afterSelectedContainerEventArgs();
            }
        }
        /// <summary>
        /// Does not raise the after-selected event, so any totals the host computed earlier stay
        /// until the next load.
        /// </summary>
        private void _clearContainerButton_Click(object sender, EventArgs e)
        {
            this.icqcLabContainerGrid1._clear();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout, with the grid filling the tab below the toolbar. The three buttons are
        /// wired to their click handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ICQCLabContainerControl));
            this._myTabControl1 = new MyLib._myTabControl();
            this.tab_container = new System.Windows.Forms.TabPage();
            this.icqcLabContainerGrid1 = new ICQCLabContainerGrid();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._getAllContainerButton = new MyLib.ToolStripMyButton();
            this._getSomeContainerButton = new MyLib.ToolStripMyButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._clearContainerButton = new MyLib.ToolStripMyButton();
            this._myTabControl1.SuspendLayout();
            this.tab_container.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _myTabControl1
            // 
            this._myTabControl1.Controls.Add(this.tab_container);
            this._myTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myTabControl1.Font = new System.Drawing.Font("Tahoma", 9F);
            this._myTabControl1.Location = new System.Drawing.Point(0, 0);
            this._myTabControl1.Multiline = true;
            this._myTabControl1.Name = "_myTabControl1";
            this._myTabControl1.SelectedIndex = 0;
            this._myTabControl1.Size = new System.Drawing.Size(509, 615);
            this._myTabControl1.TabIndex = 2;
            this._myTabControl1.TableName = "";
            // 
            // tab_container
            // 
            this.tab_container.Controls.Add(this.icqcLabContainerGrid1);
            this.tab_container.Controls.Add(this.toolStrip1);
            this.tab_container.Location = new System.Drawing.Point(4, 23);
            this.tab_container.Name = "tab_container";
            this.tab_container.Padding = new System.Windows.Forms.Padding(3);
            this.tab_container.Size = new System.Drawing.Size(501, 588);
            this.tab_container.TabIndex = 0;
            this.tab_container.Text = "Container";
            this.tab_container.UseVisualStyleBackColor = true;
            // 
            // icqcLabContainerGrid1
            // 
            this.icqcLabContainerGrid1._extraWordShow = true;
            this.icqcLabContainerGrid1._selectRow = -1;
            this.icqcLabContainerGrid1.AddRow = false;
            this.icqcLabContainerGrid1.AllowImportDataToGrid = true;
            this.icqcLabContainerGrid1.BackColor = System.Drawing.SystemColors.Window;
            this.icqcLabContainerGrid1.ColumnBackground = System.Drawing.Color.FromArgb(250, 251, 252);
            this.icqcLabContainerGrid1.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(214, 217, 227);
            this.icqcLabContainerGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.icqcLabContainerGrid1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.icqcLabContainerGrid1.Location = new System.Drawing.Point(3, 28);
            this.icqcLabContainerGrid1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.icqcLabContainerGrid1.Name = "icqcLabContainerGrid1";
            this.icqcLabContainerGrid1.Size = new System.Drawing.Size(495, 557);
            this.icqcLabContainerGrid1.TabIndex = 0;
            this.icqcLabContainerGrid1.TabStop = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._getAllContainerButton,
            this._getSomeContainerButton,
            this.toolStripSeparator1,
            this._clearContainerButton});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(495, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // _getAllContainerButton
            // 
            this._getAllContainerButton.Image = ((System.Drawing.Image)(resources.GetObject("_getAllContainerButton.Image")));
            this._getAllContainerButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._getAllContainerButton.Name = "_getAllContainerButton";
            this._getAllContainerButton.Padding = new System.Windows.Forms.Padding(1);
            this._getAllContainerButton.ResourceName = "เรียกรายการ Container ทั้งหมด";
            this._getAllContainerButton.Size = new System.Drawing.Size(174, 22);
            this._getAllContainerButton.Text = "เรียกรายการ Container ทั้งหมด";
            this._getAllContainerButton.Click += new System.EventHandler(this._getAllContainerButton_Click);
            // 
            // _getSomeContainerButton
            // 
            this._getSomeContainerButton.Image = ((System.Drawing.Image)(resources.GetObject("_getSomeContainerButton.Image")));
            this._getSomeContainerButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._getSomeContainerButton.Name = "_getSomeContainerButton";
            this._getSomeContainerButton.Padding = new System.Windows.Forms.Padding(1);
            this._getSomeContainerButton.ResourceName = "เลือก Container";
            this._getSomeContainerButton.Size = new System.Drawing.Size(106, 22);
            this._getSomeContainerButton.Text = "เลือก Container";
            this._getSomeContainerButton.Click += new System.EventHandler(this._getSomeContainerButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // _clearContainerButton
            // 
            this._clearContainerButton.Image = ((System.Drawing.Image)(resources.GetObject("_clearContainerButton.Image")));
            this._clearContainerButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._clearContainerButton.Name = "_clearContainerButton";
            this._clearContainerButton.Padding = new System.Windows.Forms.Padding(1);
            this._clearContainerButton.ResourceName = "ล้างรายการ";
            this._clearContainerButton.Size = new System.Drawing.Size(78, 22);
            this._clearContainerButton.Text = "ล้างรายการ";
            this._clearContainerButton.Click += new System.EventHandler(this._clearContainerButton_Click);
            // 
            // ICQCLabContainerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._myTabControl1);
            this.Name = "ICQCLabContainerControl";
            this.Size = new System.Drawing.Size(509, 615);
            this._myTabControl1.ResumeLayout(false);
            this.tab_container.ResumeLayout(false);
            this.tab_container.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
