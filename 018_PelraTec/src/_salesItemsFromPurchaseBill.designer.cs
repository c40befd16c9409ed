using NorreRel.Transaction;
namespace PelraTec
{
    partial class _salesItemsFromPurchaseBill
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
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this._myGroupBox2 = new MyLib._myGroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._myGroupBox1 = new MyLib._myGroupBox();
            this._importButton = new MyLib.VistaButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._closeButton = new MyLib.ToolStripMyButton();
            this._unselectAll = new MyLib.VistaButton();
            this._selectAll = new MyLib.VistaButton();
            this._myPanel1 = new MyLib._myPanel();
            this.saleFromPurchaseConditionScreen = new SaleFromPurchaseConditionScreen();
            this.gridSaleProduct1 = new GridSaleProduct(3);
            this.saleFromPurchaseSaveScreen = new SaleFromPurchaseSaveScreen();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this._myGroupBox2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this._myGroupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this._myPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 25);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this._myGroupBox2);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this._myPanel1);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainer2.Size = new System.Drawing.Size(826, 458);
            this.splitContainer2.SplitterDistance = 101;
            this.splitContainer2.TabIndex = 4;
            // 
            // _myGroupBox2
            // 
            this._myGroupBox2.Controls.Add(this.saleFromPurchaseConditionScreen);
            this._myGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myGroupBox2.Location = new System.Drawing.Point(0, 0);
            this._myGroupBox2.Name = "_myGroupBox2";
            this._myGroupBox2.ResourceName = "";
            this._myGroupBox2.Size = new System.Drawing.Size(826, 101);
            this._myGroupBox2.TabIndex = 1;
            this._myGroupBox2.TabStop = false;
            this._myGroupBox2.Text = "สร้างรายการขาย จากบิลซื้อ";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gridSaleProduct1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._myGroupBox1);
            this.splitContainer1.Size = new System.Drawing.Size(826, 353);
            this.splitContainer1.SplitterDistance = 207;
            this.splitContainer1.TabIndex = 3;
            // 
            // _myGroupBox1
            // 
            this._myGroupBox1.Controls.Add(this.saleFromPurchaseSaveScreen);
            this._myGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myGroupBox1.Location = new System.Drawing.Point(0, 0);
            this._myGroupBox1.Name = "_myGroupBox1";
            this._myGroupBox1.ResourceName = "";
            this._myGroupBox1.Size = new System.Drawing.Size(826, 142);
            this._myGroupBox1.TabIndex = 6;
            this._myGroupBox1.TabStop = false;
            this._myGroupBox1.Text = "บันทึกไปยัง";
            // 
            // _importButton
            // 
            this._importButton._drawNewMethod = false;
            this._importButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._importButton.BackColor = System.Drawing.Color.Transparent;
            this._importButton.ButtonText = "บันทึก";
            this._importButton.Location = new System.Drawing.Point(726, 4);
            this._importButton.Name = "_importButton";
            this._importButton.Size = new System.Drawing.Size(94, 27);
            this._importButton.TabIndex = 0;
            this._importButton.Text = "Import";
            this._importButton.UseVisualStyleBackColor = false;
            this._importButton.Click += new System.EventHandler(this._importButton_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._closeButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(826, 25);
            this.toolStrip1.TabIndex = 5;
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
            // _unselectAll
            // 
            this._unselectAll._drawNewMethod = false;
            this._unselectAll.BackColor = System.Drawing.Color.Transparent;
            this._unselectAll.ButtonText = "un select all";
            this._unselectAll.Location = new System.Drawing.Point(106, 5);
            this._unselectAll.Name = "_unselectAll";
            this._unselectAll.Size = new System.Drawing.Size(94, 27);
            this._unselectAll.TabIndex = 1;
            this._unselectAll.Text = "Import";
            this._unselectAll.UseVisualStyleBackColor = false;
            this._unselectAll.Click += new System.EventHandler(this._unselectAll_Click);
            // 
            // _selectAll
            // 
            this._selectAll._drawNewMethod = false;
            this._selectAll.BackColor = System.Drawing.Color.Transparent;
            this._selectAll.ButtonText = "select all";
            this._selectAll.Location = new System.Drawing.Point(6, 5);
            this._selectAll.Name = "_selectAll";
            this._selectAll.Size = new System.Drawing.Size(94, 27);
            this._selectAll.TabIndex = 2;
            this._selectAll.Text = "Import";
            this._selectAll.UseVisualStyleBackColor = false;
            this._selectAll.Click += new System.EventHandler(this._selectAll_Click);
            // 
            // _myPanel1
            // 
            this._myPanel1._switchTabAuto = false;
            this._myPanel1.BeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._myPanel1.Controls.Add(this._unselectAll);
            this._myPanel1.Controls.Add(this._selectAll);
            this._myPanel1.Controls.Add(this._importButton);
            this._myPanel1.CornerPicture = null;
            this._myPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._myPanel1.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._myPanel1.Location = new System.Drawing.Point(0, 317);
            this._myPanel1.Name = "_myPanel1";
            this._myPanel1.Size = new System.Drawing.Size(826, 36);
            this._myPanel1.TabIndex = 1;
            // 
            // saleFromPurchaseConditionScreen
            // 
            this.saleFromPurchaseConditionScreen._isChange = false;
            this.saleFromPurchaseConditionScreen.BackColor = System.Drawing.Color.Transparent;
            this.saleFromPurchaseConditionScreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saleFromPurchaseConditionScreen.Location = new System.Drawing.Point(3, 16);
            this.saleFromPurchaseConditionScreen.Name = "saleFromPurchaseConditionScreen";
            this.saleFromPurchaseConditionScreen.Size = new System.Drawing.Size(820, 82);
            this.saleFromPurchaseConditionScreen.TabIndex = 0;
            // 
            // gridSaleProduct1
            // 
            this.gridSaleProduct1._extraWordShow = true;
            this.gridSaleProduct1._selectRow = -1;
            this.gridSaleProduct1.AllowImportDataToGrid = true;
            this.gridSaleProduct1.BackColor = System.Drawing.SystemColors.Window;
            this.gridSaleProduct1.ColumnBackground = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(251)))), ((int)(((byte)(252)))));
            this.gridSaleProduct1.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.gridSaleProduct1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSaleProduct1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.gridSaleProduct1.IsEdit = false;
            this.gridSaleProduct1.Location = new System.Drawing.Point(0, 0);
            this.gridSaleProduct1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gridSaleProduct1.Name = "gridSaleProduct1";
            this.gridSaleProduct1.Size = new System.Drawing.Size(826, 207);
            this.gridSaleProduct1.TabIndex = 1;
            this.gridSaleProduct1.TabStop = false;
            // 
            // saleFromPurchaseSaveScreen
            // 
            this.saleFromPurchaseSaveScreen._isChange = false;
            this.saleFromPurchaseSaveScreen.BackColor = System.Drawing.Color.Transparent;
            this.saleFromPurchaseSaveScreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saleFromPurchaseSaveScreen.Location = new System.Drawing.Point(3, 16);
            this.saleFromPurchaseSaveScreen.Name = "saleFromPurchaseSaveScreen";
            this.saleFromPurchaseSaveScreen.Size = new System.Drawing.Size(820, 123);
            this.saleFromPurchaseSaveScreen.TabIndex = 6;
            // 
            // _salesItemsFromPurchaseBill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.toolStrip1);
            this.Name = "_salesItemsFromPurchaseBill";
            this.Size = new System.Drawing.Size(826, 483);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this._myGroupBox2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this._myGroupBox1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this._myPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer2;
        private MyLib._myGroupBox _myGroupBox2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private GridSaleProduct gridSaleProduct1;
        private MyLib._myGroupBox _myGroupBox1;
        private MyLib.VistaButton _importButton;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private MyLib.ToolStripMyButton _closeButton;
        private SaleFromPurchaseSaveScreen saleFromPurchaseSaveScreen;
        private SaleFromPurchaseConditionScreen saleFromPurchaseConditionScreen;
        private MyLib._myPanel _myPanel1;
        private MyLib.VistaButton _unselectAll;
        private MyLib.VistaButton _selectAll;
  
    }
}
