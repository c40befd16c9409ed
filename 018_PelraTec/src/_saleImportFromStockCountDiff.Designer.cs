namespace PelraTec
{
    partial class _saleImportFromStockCountDiff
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._myGroupBox1 = new MyLib._myGroupBox();
            this._myFlowLayoutPanel1 = new MyLib._myFlowLayoutPanel();
            this._processDiffStockCountButton = new MyLib.VistaButton();
            this.stockCountSelecteScreen1 = new PelraTec.StockCountSelecteScreen();
            this._myGroupBox2 = new MyLib._myGroupBox();
            this._myFlowLayoutPanel2 = new MyLib._myFlowLayoutPanel();
            this._saveSaleButton = new MyLib.VistaButton();
            this.saleFromStockCountSaveScreen1 = new PelraTec.SaleFromStockCountSaveScreen();
            this._myPanel1 = new MyLib._myPanel();
            this._closeButton = new System.Windows.Forms.ToolStrip();
            this.toolStripMyButton1 = new MyLib.ToolStripMyButton();
            this.gridProductStockDiff1 = new PelraTec.GridSaleProduct(2);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this._myGroupBox1.SuspendLayout();
            this._myFlowLayoutPanel1.SuspendLayout();
            this._myGroupBox2.SuspendLayout();
            this._myFlowLayoutPanel2.SuspendLayout();
            this._myPanel1.SuspendLayout();
            this._closeButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._myGroupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._myGroupBox2);
            this.splitContainer1.Size = new System.Drawing.Size(1000, 126);
            this.splitContainer1.SplitterDistance = 500;
            this.splitContainer1.TabIndex = 15;
            // 
            // _myGroupBox1
            // 
            this._myGroupBox1.Controls.Add(this._myFlowLayoutPanel1);
            this._myGroupBox1.Controls.Add(this.stockCountSelecteScreen1);
            this._myGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myGroupBox1.Location = new System.Drawing.Point(0, 0);
            this._myGroupBox1.Name = "_myGroupBox1";
            this._myGroupBox1.ResourceName = "";
            this._myGroupBox1.Size = new System.Drawing.Size(500, 126);
            this._myGroupBox1.TabIndex = 6;
            this._myGroupBox1.TabStop = false;
            this._myGroupBox1.Text = "การตรวจนับ";
            // 
            // _myFlowLayoutPanel1
            // 
            this._myFlowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this._myFlowLayoutPanel1.Controls.Add(this._processDiffStockCountButton);
            this._myFlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._myFlowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._myFlowLayoutPanel1.Location = new System.Drawing.Point(3, 90);
            this._myFlowLayoutPanel1.Name = "_myFlowLayoutPanel1";
            this._myFlowLayoutPanel1.Size = new System.Drawing.Size(494, 33);
            this._myFlowLayoutPanel1.TabIndex = 12;
            // 
            // _processDiffStockCountButton
            // 
            this._processDiffStockCountButton._drawNewMethod = false;
            this._processDiffStockCountButton.BackColor = System.Drawing.Color.Transparent;
            this._processDiffStockCountButton.ButtonText = "ประมวลผลการตรวจนับ";
            this._processDiffStockCountButton.Location = new System.Drawing.Point(357, 3);
            this._processDiffStockCountButton.Name = "_processDiffStockCountButton";
            this._processDiffStockCountButton.Size = new System.Drawing.Size(134, 27);
            this._processDiffStockCountButton.TabIndex = 3;
            this._processDiffStockCountButton.Text = "vistaButton1";
            this._processDiffStockCountButton.UseVisualStyleBackColor = false;
            this._processDiffStockCountButton.Click += new System.EventHandler(this._processDiffStockCountButton_Click);
            // 
            // stockCountSelecteScreen1
            // 
            this.stockCountSelecteScreen1._isChange = false;
            this.stockCountSelecteScreen1.BackColor = System.Drawing.Color.Transparent;
            this.stockCountSelecteScreen1.Dock = System.Windows.Forms.DockStyle.Top;
            this.stockCountSelecteScreen1.Location = new System.Drawing.Point(3, 18);
            this.stockCountSelecteScreen1.Name = "stockCountSelecteScreen1";
            this.stockCountSelecteScreen1.Size = new System.Drawing.Size(494, 88);
            this.stockCountSelecteScreen1.TabIndex = 11;
            // 
            // _myGroupBox2
            // 
            this._myGroupBox2.Controls.Add(this._myFlowLayoutPanel2);
            this._myGroupBox2.Controls.Add(this.saleFromStockCountSaveScreen1);
            this._myGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myGroupBox2.Location = new System.Drawing.Point(0, 0);
            this._myGroupBox2.Name = "_myGroupBox2";
            this._myGroupBox2.ResourceName = "";
            this._myGroupBox2.Size = new System.Drawing.Size(496, 126);
            this._myGroupBox2.TabIndex = 7;
            this._myGroupBox2.TabStop = false;
            this._myGroupBox2.Text = "การสร้างรายการขาย";
            // 
            // _myFlowLayoutPanel2
            // 
            this._myFlowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this._myFlowLayoutPanel2.Controls.Add(this._saveSaleButton);
            this._myFlowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._myFlowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._myFlowLayoutPanel2.Location = new System.Drawing.Point(3, 90);
            this._myFlowLayoutPanel2.Name = "_myFlowLayoutPanel2";
            this._myFlowLayoutPanel2.Size = new System.Drawing.Size(490, 33);
            this._myFlowLayoutPanel2.TabIndex = 16;
            // 
            // _saveSaleButton
            // 
            this._saveSaleButton._drawNewMethod = false;
            this._saveSaleButton.BackColor = System.Drawing.Color.Transparent;
            this._saveSaleButton.ButtonText = "สร้างเอกสารขาย";
            this._saveSaleButton.Location = new System.Drawing.Point(375, 3);
            this._saveSaleButton.Name = "_saveSaleButton";
            this._saveSaleButton.Size = new System.Drawing.Size(112, 27);
            this._saveSaleButton.TabIndex = 4;
            this._saveSaleButton.Text = "vistaButton2";
            this._saveSaleButton.UseVisualStyleBackColor = false;
            this._saveSaleButton.Click += new System.EventHandler(this._saveSaleButton_Click);
            // 
            // saleFromStockCountSaveScreen1
            // 
            this.saleFromStockCountSaveScreen1._isChange = false;
            this.saleFromStockCountSaveScreen1.BackColor = System.Drawing.Color.Transparent;
            this.saleFromStockCountSaveScreen1.Dock = System.Windows.Forms.DockStyle.Top;
            this.saleFromStockCountSaveScreen1.Location = new System.Drawing.Point(3, 18);
            this.saleFromStockCountSaveScreen1.Name = "saleFromStockCountSaveScreen1";
            this.saleFromStockCountSaveScreen1.ScreenMode = PelraTec.ScreenMode.SaleImportFromStockDiff;
            this.saleFromStockCountSaveScreen1.Size = new System.Drawing.Size(490, 88);
            this.saleFromStockCountSaveScreen1.TabIndex = 15;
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
            this._myPanel1.Size = new System.Drawing.Size(1000, 129);
            this._myPanel1.TabIndex = 17;
            // 
            // _closeButton
            // 
            this._closeButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMyButton1});
            this._closeButton.Location = new System.Drawing.Point(0, 0);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(1000, 25);
            this._closeButton.TabIndex = 18;
            this._closeButton.Text = "toolStrip1";
            // 
            // toolStripMyButton1
            // 
            this.toolStripMyButton1.Image = global::PelraTec.Properties.Resources.error;
            this.toolStripMyButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMyButton1.Name = "toolStripMyButton1";
            this.toolStripMyButton1.Padding = new System.Windows.Forms.Padding(1);
            this.toolStripMyButton1.ResourceName = "ปิดจอ";
            this.toolStripMyButton1.Size = new System.Drawing.Size(55, 22);
            this.toolStripMyButton1.Text = "ปิดจอ";
            this.toolStripMyButton1.Click += new System.EventHandler(this.toolStripMyButton1_Click);
            // 
            // gridProductStockDiff1
            // 
            this.gridProductStockDiff1._extraWordShow = true;
            this.gridProductStockDiff1._selectRow = -1;
            this.gridProductStockDiff1.AllowImportDataToGrid = true;
            this.gridProductStockDiff1.BackColor = System.Drawing.SystemColors.Window;
            this.gridProductStockDiff1.ColumnBackground = System.Drawing.Color.FromArgb(250, 251, 252);
            this.gridProductStockDiff1.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(214, 217, 227);
            this.gridProductStockDiff1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridProductStockDiff1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.gridProductStockDiff1.IsEdit = false;
            this.gridProductStockDiff1.Location = new System.Drawing.Point(0, 154);
            this.gridProductStockDiff1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gridProductStockDiff1.Name = "gridProductStockDiff1";
            this.gridProductStockDiff1.Size = new System.Drawing.Size(1000, 646);
            this.gridProductStockDiff1.TabIndex = 16;
            this.gridProductStockDiff1.TabStop = false;
            // 
            // _saleImportFromStockCountDiff
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridProductStockDiff1);
            this.Controls.Add(this._myPanel1);
            this.Controls.Add(this._closeButton);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.Name = "_saleImportFromStockCountDiff";
            this.Size = new System.Drawing.Size(1000, 800);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this._myGroupBox1.ResumeLayout(false);
            this._myFlowLayoutPanel1.ResumeLayout(false);
            this._myGroupBox2.ResumeLayout(false);
            this._myFlowLayoutPanel2.ResumeLayout(false);
            this._myPanel1.ResumeLayout(false);
            this._closeButton.ResumeLayout(false);
            this._closeButton.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MyLib.VistaButton _processDiffStockCountButton;
        private MyLib.VistaButton _saveSaleButton;
        private MyLib._myGroupBox _myGroupBox1;
        private MyLib._myGroupBox _myGroupBox2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private StockCountSelecteScreen stockCountSelecteScreen1;
        private SaleFromStockCountSaveScreen saleFromStockCountSaveScreen1;
        private MyLib._myFlowLayoutPanel _myFlowLayoutPanel1;
        private MyLib._myFlowLayoutPanel _myFlowLayoutPanel2;
        private GridSaleProduct gridProductStockDiff1;
        private MyLib._myPanel _myPanel1;
        private System.Windows.Forms.ToolStrip _closeButton;
        private MyLib.ToolStripMyButton toolStripMyButton1;
    }
}
