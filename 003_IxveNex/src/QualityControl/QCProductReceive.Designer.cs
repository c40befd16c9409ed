namespace IxveNex.QualityControl {
    partial class QCProductReceive {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._saveButton = new MyLib.ToolStripMyButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._closeButton = new MyLib.ToolStripMyButton();
            this.productReceiveScreenTop = new IxveNex.QualityControl.ProductReceiveScreenTop();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.icqcPurchaesPackingSizeSplitContainerGrid1 = new IxveNex.QualityControl.ICQCLabContainerGrid();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this._selectAllContainer = new MyLib.ToolStripMyButton();
            this._selectSomeContainer = new MyLib.ToolStripMyButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._resetButton = new MyLib.ToolStripMyButton();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._saveButton,
            this.toolStripSeparator1,
            this._closeButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1077, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // _saveButton
            // 
            this._saveButton.Image = global::IxveNex.Properties.Resources.disk_blue;
            this._saveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._saveButton.Name = "_saveButton";
            this._saveButton.Padding = new System.Windows.Forms.Padding(1);
            this._saveButton.ResourceName = "บันทึกข้อมูล";
            this._saveButton.Size = new System.Drawing.Size(83, 22);
            this._saveButton.Text = "บันทึกข้อมูล";
            this._saveButton.Click += new System.EventHandler(this._saveButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // _closeButton
            // 
            this._closeButton.Image = global::IxveNex.Properties.Resources.error;
            this._closeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._closeButton.Name = "_closeButton";
            this._closeButton.Padding = new System.Windows.Forms.Padding(1);
            this._closeButton.ResourceName = "ปิดหน้าจอ";
            this._closeButton.Size = new System.Drawing.Size(74, 22);
            this._closeButton.Text = "ปิดหน้าจอ";
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
            // 
            // productReceiveScreenTop
            // 
            this.productReceiveScreenTop._isChange = false;
            this.productReceiveScreenTop.AutoSize = true;
            this.productReceiveScreenTop.BackColor = System.Drawing.Color.Transparent;
            this.productReceiveScreenTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.productReceiveScreenTop.Location = new System.Drawing.Point(0, 25);
            this.productReceiveScreenTop.Name = "productReceiveScreenTop";
            this.productReceiveScreenTop.Size = new System.Drawing.Size(1077, 359);
            this.productReceiveScreenTop.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 384);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1077, 549);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.icqcPurchaesPackingSizeSplitContainerGrid1);
            this.tabPage1.Controls.Add(this.toolStrip2);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1069, 522);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Container";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // icqcPurchaesPackingSizeSplitContainerGrid1
            // 
            this.icqcPurchaesPackingSizeSplitContainerGrid1._extraWordShow = true;
            this.icqcPurchaesPackingSizeSplitContainerGrid1._selectRow = -1;
            this.icqcPurchaesPackingSizeSplitContainerGrid1.AddRow = false;
            this.icqcPurchaesPackingSizeSplitContainerGrid1.AllowImportDataToGrid = true;
            this.icqcPurchaesPackingSizeSplitContainerGrid1.BackColor = System.Drawing.SystemColors.Window;
            this.icqcPurchaesPackingSizeSplitContainerGrid1.ColumnBackground = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(251)))), ((int)(((byte)(252)))));
            this.icqcPurchaesPackingSizeSplitContainerGrid1.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.icqcPurchaesPackingSizeSplitContainerGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.icqcPurchaesPackingSizeSplitContainerGrid1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.icqcPurchaesPackingSizeSplitContainerGrid1.Location = new System.Drawing.Point(3, 28);
            this.icqcPurchaesPackingSizeSplitContainerGrid1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.icqcPurchaesPackingSizeSplitContainerGrid1.Name = "icqcPurchaesPackingSizeSplitContainerGrid1";
            this.icqcPurchaesPackingSizeSplitContainerGrid1.Size = new System.Drawing.Size(1063, 491);
            this.icqcPurchaesPackingSizeSplitContainerGrid1.TabIndex = 1;
            this.icqcPurchaesPackingSizeSplitContainerGrid1.TabStop = false;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._selectAllContainer,
            this._selectSomeContainer,
            this.toolStripSeparator2,
            this._resetButton});
            this.toolStrip2.Location = new System.Drawing.Point(3, 3);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(1063, 25);
            this.toolStrip2.TabIndex = 0;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // _selectAllContainer
            // 
            this._selectAllContainer.Image = global::IxveNex.Properties.Resources.edit;
            this._selectAllContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._selectAllContainer.Name = "_selectAllContainer";
            this._selectAllContainer.Padding = new System.Windows.Forms.Padding(1);
            this._selectAllContainer.ResourceName = "เลือกทั้งหมด";
            this._selectAllContainer.Size = new System.Drawing.Size(84, 22);
            this._selectAllContainer.Text = "เลือกทั้งหมด";
            this._selectAllContainer.Click += new System.EventHandler(this._selectAllContainer_Click);
            // 
            // _selectSomeContainer
            // 
            this._selectSomeContainer.Image = global::IxveNex.Properties.Resources.edit;
            this._selectSomeContainer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._selectSomeContainer.Name = "_selectSomeContainer";
            this._selectSomeContainer.Padding = new System.Windows.Forms.Padding(1);
            this._selectSomeContainer.ResourceName = "เลือกบางรายการ";
            this._selectSomeContainer.Size = new System.Drawing.Size(101, 22);
            this._selectSomeContainer.Text = "เลือกบางรายการ";
            this._selectSomeContainer.Click += new System.EventHandler(this._selectSomeContainer_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // _resetButton
            // 
            this._resetButton.Image = global::IxveNex.Properties.Resources.exchange;
            this._resetButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._resetButton.Name = "_resetButton";
            this._resetButton.Padding = new System.Windows.Forms.Padding(1);
            this._resetButton.ResourceName = "ล้างรายการ";
            this._resetButton.Size = new System.Drawing.Size(78, 22);
            this._resetButton.Text = "ล้างรายการ";
            this._resetButton.Click += new System.EventHandler(this._resetButton_Click);
            // 
            // QCProductReceive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.productReceiveScreenTop);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "QCProductReceive";
            this.Size = new System.Drawing.Size(1077, 933);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ToolStrip toolStrip1;
        private MyLib.ToolStripMyButton _closeButton;
        private MyLib.ToolStripMyButton _saveButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private ProductReceiveScreenTop productReceiveScreenTop;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private MyLib.ToolStripMyButton _selectAllContainer;
        private MyLib.ToolStripMyButton _selectSomeContainer;
        private ICQCLabContainerGrid icqcPurchaesPackingSizeSplitContainerGrid1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private MyLib.ToolStripMyButton _resetButton;
    }
}
