namespace PelraTec
{
    partial class _saleImportFromPOSSaleReport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._myPanel1 = new MyLib._myPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._myGroupBox1 = new MyLib._myGroupBox();
            this._myFlowLayoutPanel2 = new MyLib._myFlowLayoutPanel();
            this._processButton = new MyLib.VistaButton();
            this.salePosReportConditionScreen1 = new PelraTec.SalePosReportConditionScreen();
            this._myGroupBox2 = new MyLib._myGroupBox();
            this._myFlowLayoutPanel1 = new MyLib._myFlowLayoutPanel();
            this._saveSaleInvoiceButton = new MyLib.VistaButton();
            this.saleFromStockCountSaveScreen1 = new PelraTec.SaleFromStockCountSaveScreen();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._closeButton = new MyLib.ToolStripMyButton();
            this.gridSaleProduct1 = new PelraTec.GridSaleProduct(1);
            this._myPanel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this._myGroupBox1.SuspendLayout();
            this._myFlowLayoutPanel2.SuspendLayout();
            this._myGroupBox2.SuspendLayout();
            this._myFlowLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _myPanel1
            // 
            this._myPanel1._switchTabAuto = false;
            this._myPanel1.BeginColor = System.Drawing.Color.FromArgb(245, 255, 255);
            this._myPanel1.Controls.Add(this.splitContainer1);
            this._myPanel1.CornerPicture = null;
            this._myPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this._myPanel1.EndColor = System.Drawing.Color.FromArgb(220, 255, 255);
            this._myPanel1.Location = new System.Drawing.Point(0, 25);
            this._myPanel1.Name = "_myPanel1";
            this._myPanel1.Size = new System.Drawing.Size(933, 127);
            this._myPanel1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this._myGroupBox1);
            this.splitContainer1.Panel2.Controls.Add(this._myGroupBox2);
            this.splitContainer1.Size = new System.Drawing.Size(933, 127);
            this.splitContainer1.SplitterDistance = 465;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 0;
            // 
            // _myGroupBox1
            // 
            this._myGroupBox1.Controls.Add(this._myFlowLayoutPanel2);
            this._myGroupBox1.Controls.Add(this.salePosReportConditionScreen1);
            this._myGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myGroupBox1.Location = new System.Drawing.Point(0, 0);
            this._myGroupBox1.Name = "_myGroupBox1";
            this._myGroupBox1.ResourceName = "";
            this._myGroupBox1.Size = new System.Drawing.Size(465, 127);
            this._myGroupBox1.TabIndex = 4;
            this._myGroupBox1.TabStop = false;
            this._myGroupBox1.Text = "รายการขาย POS";
            // 
            // _myFlowLayoutPanel2
            // 
            this._myFlowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this._myFlowLayoutPanel2.Controls.Add(this._processButton);
            this._myFlowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this._myFlowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._myFlowLayoutPanel2.Location = new System.Drawing.Point(3, 65);
            this._myFlowLayoutPanel2.Name = "_myFlowLayoutPanel2";
            this._myFlowLayoutPanel2.Size = new System.Drawing.Size(459, 36);
            this._myFlowLayoutPanel2.TabIndex = 2;
            // 
            // _processButton
            // 
            this._processButton._drawNewMethod = false;
            this._processButton.BackColor = System.Drawing.Color.Transparent;
            this._processButton.ButtonText = "Process";
            this._processButton.Location = new System.Drawing.Point(339, 3);
            this._processButton.Name = "_processButton";
            this._processButton.Size = new System.Drawing.Size(117, 30);
            this._processButton.TabIndex = 0;
            this._processButton.Text = "vistaButton2";
            this._processButton.UseVisualStyleBackColor = false;
            this._processButton.Click += new System.EventHandler(this._processButton_Click);
            // 
            // salePosReportConditionScreen1
            // 
            this.salePosReportConditionScreen1._isChange = false;
            this.salePosReportConditionScreen1.BackColor = System.Drawing.Color.Transparent;
            this.salePosReportConditionScreen1.Dock = System.Windows.Forms.DockStyle.Top;
            this.salePosReportConditionScreen1.Location = new System.Drawing.Point(3, 18);
            this.salePosReportConditionScreen1.Name = "salePosReportConditionScreen1";
            this.salePosReportConditionScreen1.Size = new System.Drawing.Size(459, 47);
            this.salePosReportConditionScreen1.TabIndex = 3;
            // 
            // _myGroupBox2
            // 
            this._myGroupBox2.Controls.Add(this._myFlowLayoutPanel1);
            this._myGroupBox2.Controls.Add(this.saleFromStockCountSaveScreen1);
            this._myGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myGroupBox2.Location = new System.Drawing.Point(0, 0);
            this._myGroupBox2.Name = "_myGroupBox2";
            this._myGroupBox2.ResourceName = "";
            this._myGroupBox2.Size = new System.Drawing.Size(463, 127);
            this._myGroupBox2.TabIndex = 1;
            this._myGroupBox2.TabStop = false;
            this._myGroupBox2.Text = "บันทึกรายการขาย";
            // 
            // _myFlowLayoutPanel1
            // 
            this._myFlowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this._myFlowLayoutPanel1.Controls.Add(this._saveSaleInvoiceButton);
            this._myFlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this._myFlowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._myFlowLayoutPanel1.Location = new System.Drawing.Point(3, 87);
            this._myFlowLayoutPanel1.Name = "_myFlowLayoutPanel1";
            this._myFlowLayoutPanel1.Size = new System.Drawing.Size(457, 36);
            this._myFlowLayoutPanel1.TabIndex = 1;
            // 
            // _saveSaleInvoiceButton
            // 
            this._saveSaleInvoiceButton._drawNewMethod = false;
            this._saveSaleInvoiceButton.BackColor = System.Drawing.Color.Transparent;
            this._saveSaleInvoiceButton.ButtonText = "บันทึกรายการขาย";
            this._saveSaleInvoiceButton.Location = new System.Drawing.Point(337, 3);
            this._saveSaleInvoiceButton.Name = "_saveSaleInvoiceButton";
            this._saveSaleInvoiceButton.Size = new System.Drawing.Size(117, 30);
            this._saveSaleInvoiceButton.TabIndex = 0;
            this._saveSaleInvoiceButton.Text = "vistaButton1";
            this._saveSaleInvoiceButton.UseVisualStyleBackColor = false;
            this._saveSaleInvoiceButton.Click += new System.EventHandler(this._saveSaleInvoiceButton_Click);
            // 
            // saleFromStockCountSaveScreen1
            // 
            this.saleFromStockCountSaveScreen1._isChange = false;
            this.saleFromStockCountSaveScreen1.BackColor = System.Drawing.Color.Transparent;
            this.saleFromStockCountSaveScreen1.Dock = System.Windows.Forms.DockStyle.Top;
            this.saleFromStockCountSaveScreen1.Location = new System.Drawing.Point(3, 18);
            this.saleFromStockCountSaveScreen1.Name = "saleFromStockCountSaveScreen1";
            this.saleFromStockCountSaveScreen1.ScreenMode = PelraTec.ScreenMode.SaleImportFromPOSReport;
            this.saleFromStockCountSaveScreen1.Size = new System.Drawing.Size(457, 69);
            this.saleFromStockCountSaveScreen1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._closeButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(933, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // _closeButton
            // 
            this._closeButton.Image = global::PelraTec.Properties.Resources.error;
            this._closeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._closeButton.Name = "_closeButton";
            this._closeButton.Padding = new System.Windows.Forms.Padding(1);
            this._closeButton.ResourceName = "ปิดจอ";
            this._closeButton.Size = new System.Drawing.Size(55, 22);
            this._closeButton.Text = "ปิดจอ";
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
            // 
            // gridSaleProduct1
            // 
            this.gridSaleProduct1._extraWordShow = true;
            this.gridSaleProduct1._selectRow = -1;
            this.gridSaleProduct1.AllowImportDataToGrid = true;
            this.gridSaleProduct1.BackColor = System.Drawing.SystemColors.Window;
            this.gridSaleProduct1.ColumnBackground = System.Drawing.Color.FromArgb(250, 251, 252);
            this.gridSaleProduct1.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(214, 217, 227);
            this.gridSaleProduct1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSaleProduct1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.gridSaleProduct1.IsEdit = false;
            this.gridSaleProduct1.Location = new System.Drawing.Point(0, 152);
            this.gridSaleProduct1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gridSaleProduct1.Name = "gridSaleProduct1";
            this.gridSaleProduct1.Size = new System.Drawing.Size(933, 710);
            this.gridSaleProduct1.TabIndex = 1;
            this.gridSaleProduct1.TabStop = false;
            // 
            // _saleImportFromPOSSaleReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridSaleProduct1);
            this.Controls.Add(this._myPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.Name = "_saleImportFromPOSSaleReport";
            this.Size = new System.Drawing.Size(933, 862);
            this._myPanel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this._myGroupBox1.ResumeLayout(false);
            this._myFlowLayoutPanel2.ResumeLayout(false);
            this._myGroupBox2.ResumeLayout(false);
            this._myFlowLayoutPanel1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MyLib._myPanel _myPanel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private GridSaleProduct gridSaleProduct1;
        private SaleFromStockCountSaveScreen saleFromStockCountSaveScreen1;
        private MyLib._myFlowLayoutPanel _myFlowLayoutPanel1;
        private MyLib.VistaButton _saveSaleInvoiceButton;
        private MyLib._myFlowLayoutPanel _myFlowLayoutPanel2;
        private MyLib.VistaButton _processButton;
        private SalePosReportConditionScreen salePosReportConditionScreen1;
        private MyLib._myGroupBox _myGroupBox1;
        private MyLib._myGroupBox _myGroupBox2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private MyLib.ToolStripMyButton _closeButton;
    }
}
