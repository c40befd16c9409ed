namespace VELRETEC.AccountCloseWizard
{
    partial class JournalCloseAccountControl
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabProductFinalBalance = new System.Windows.Forms.TabPage();
            this._myPanel1 = new MyLib._myPanel();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.productFinalBalanceGrid = new ProductFinalBalanceGrid();
            this._myFlowLayoutPanel1 = new MyLib._myFlowLayoutPanel();
            this._processButton = new MyLib.VistaButton();
            this._closeAccountScreenTop1 = new _closeAccountScreenTop();
            this.tabCloseAccount = new System.Windows.Forms.TabPage();
            this.closeAccountGrid = new CloseAccountGrid();
            this.closeAccountDocScreenTop1 = new CloseAccountDocScreenTop();
            this.tabGLCloseAccount = new System.Windows.Forms.TabPage();
            this._glCloseAccountControl = new TalviTor._glControl();
            this.tabGLBalance = new System.Windows.Forms.TabPage();
            this._glBalanceNextControl = new TalviTor._glControl();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._closeButton = new System.Windows.Forms.ToolStripButton();
            this._saveButton = new MyLib.VistaButton();
            this._myFlowLayoutPanel2 = new MyLib._myFlowLayoutPanel();
            this.tabControl1.SuspendLayout();
            this.tabProductFinalBalance.SuspendLayout();
            this._myPanel1.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this._myFlowLayoutPanel1.SuspendLayout();
            this.tabCloseAccount.SuspendLayout();
            this.tabGLCloseAccount.SuspendLayout();
            this.tabGLBalance.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this._myFlowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl1.Controls.Add(this.tabProductFinalBalance);
            this.tabControl1.Controls.Add(this.tabCloseAccount);
            this.tabControl1.Controls.Add(this.tabGLCloseAccount);
            this.tabControl1.Controls.Add(this.tabGLBalance);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(900, 547);
            this.tabControl1.TabIndex = 0;
            // 
            // tabProductFinalBalance
            // 
            this.tabProductFinalBalance.Controls.Add(this._myPanel1);
            this.tabProductFinalBalance.Location = new System.Drawing.Point(4, 4);
            this.tabProductFinalBalance.Name = "tabProductFinalBalance";
            this.tabProductFinalBalance.Padding = new System.Windows.Forms.Padding(3);
            this.tabProductFinalBalance.Size = new System.Drawing.Size(892, 520);
            this.tabProductFinalBalance.TabIndex = 1;
            this.tabProductFinalBalance.Text = "ปิดบัญชีหายอดยกไป";
            this.tabProductFinalBalance.UseVisualStyleBackColor = true;
            // 
            // _myPanel1
            // 
            this._myPanel1._switchTabAuto = false;
            this._myPanel1.BeginColor = System.Drawing.Color.FromArgb(245, 255, 255);
            this._myPanel1.Controls.Add(this.tabControl2);
            this._myPanel1.Controls.Add(this._myFlowLayoutPanel1);
            this._myPanel1.Controls.Add(this._closeAccountScreenTop1);
            this._myPanel1.CornerPicture = null;
            this._myPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myPanel1.EndColor = System.Drawing.Color.FromArgb(220, 255, 255);
            this._myPanel1.Location = new System.Drawing.Point(3, 3);
            this._myPanel1.Name = "_myPanel1";
            this._myPanel1.Size = new System.Drawing.Size(886, 514);
            this._myPanel1.TabIndex = 3;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage5);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 159);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(886, 321);
            this.tabControl2.TabIndex = 2;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.productFinalBalanceGrid);
            this.tabPage5.Location = new System.Drawing.Point(4, 23);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(878, 294);
            this.tabPage5.TabIndex = 0;
            this.tabPage5.Text = "สินค้าปลายงวด";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // productFinalBalanceGrid
            // 
            this.productFinalBalanceGrid._extraWordShow = true;
            this.productFinalBalanceGrid._selectRow = -1;
            this.productFinalBalanceGrid.AllowImportDataToGrid = true;
            this.productFinalBalanceGrid.BackColor = System.Drawing.SystemColors.Window;
            this.productFinalBalanceGrid.ColumnBackground = System.Drawing.Color.FromArgb(250, 251, 252);
            this.productFinalBalanceGrid.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(214, 217, 227);
            this.productFinalBalanceGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.productFinalBalanceGrid.Font = new System.Drawing.Font("Tahoma", 9F);
            this.productFinalBalanceGrid.Location = new System.Drawing.Point(3, 3);
            this.productFinalBalanceGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.productFinalBalanceGrid.Name = "productFinalBalanceGrid";
            this.productFinalBalanceGrid.ShowTotal = true;
            this.productFinalBalanceGrid.Size = new System.Drawing.Size(872, 288);
            this.productFinalBalanceGrid.TabIndex = 0;
            this.productFinalBalanceGrid.TabStop = false;
            // 
            // _myFlowLayoutPanel1
            // 
            this._myFlowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this._myFlowLayoutPanel1.Controls.Add(this._processButton);
            this._myFlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._myFlowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._myFlowLayoutPanel1.Location = new System.Drawing.Point(0, 480);
            this._myFlowLayoutPanel1.Name = "_myFlowLayoutPanel1";
            this._myFlowLayoutPanel1.Size = new System.Drawing.Size(886, 34);
            this._myFlowLayoutPanel1.TabIndex = 1;
            // 
            // _processButton
            // 
            this._processButton._drawNewMethod = false;
            this._processButton.BackColor = System.Drawing.Color.Transparent;
            this._processButton.ButtonText = "ประมวลผล";
            this._processButton.Location = new System.Drawing.Point(783, 3);
            this._processButton.Name = "_processButton";
            this._processButton.Size = new System.Drawing.Size(100, 28);
            this._processButton.TabIndex = 0;
            this._processButton.Text = "ประมวลผล";
            this._processButton.UseVisualStyleBackColor = false;
            this._processButton.Click += new System.EventHandler(this._processButton_Click_2);
            // 
            // _closeAccountScreenTop1
            // 
            this._closeAccountScreenTop1._isChange = false;
            this._closeAccountScreenTop1.AutoSize = true;
            this._closeAccountScreenTop1.BackColor = System.Drawing.Color.Transparent;
            this._closeAccountScreenTop1.Dock = System.Windows.Forms.DockStyle.Top;
            this._closeAccountScreenTop1.Location = new System.Drawing.Point(0, 0);
            this._closeAccountScreenTop1.Name = "_closeAccountScreenTop1";
            this._closeAccountScreenTop1.Size = new System.Drawing.Size(886, 159);
            this._closeAccountScreenTop1.TabIndex = 1;
            // 
            // tabCloseAccount
            // 
            this.tabCloseAccount.Controls.Add(this.closeAccountGrid);
            this.tabCloseAccount.Controls.Add(this.closeAccountDocScreenTop1);
            this.tabCloseAccount.Controls.Add(this._myFlowLayoutPanel2);
            this.tabCloseAccount.Location = new System.Drawing.Point(4, 4);
            this.tabCloseAccount.Name = "tabCloseAccount";
            this.tabCloseAccount.Size = new System.Drawing.Size(892, 520);
            this.tabCloseAccount.TabIndex = 4;
            this.tabCloseAccount.Text = "รายการปิดบัญชี";
            this.tabCloseAccount.UseVisualStyleBackColor = true;
            // 
            // closeAccountGrid
            // 
            this.closeAccountGrid._extraWordShow = true;
            this.closeAccountGrid._selectRow = -1;
            this.closeAccountGrid.AllowImportDataToGrid = true;
            this.closeAccountGrid.BackColor = System.Drawing.SystemColors.Window;
            this.closeAccountGrid.ColumnBackground = System.Drawing.Color.FromArgb(250, 251, 252);
            this.closeAccountGrid.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(214, 217, 227);
            this.closeAccountGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.closeAccountGrid.Font = new System.Drawing.Font("Tahoma", 9F);
            this.closeAccountGrid.IsEdit = false;
            this.closeAccountGrid.Location = new System.Drawing.Point(0, 134);
            this.closeAccountGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.closeAccountGrid.Name = "closeAccountGrid";
            this.closeAccountGrid.ShowTotal = true;
            this.closeAccountGrid.Size = new System.Drawing.Size(892, 352);
            this.closeAccountGrid.TabIndex = 0;
            this.closeAccountGrid.TabStop = false;
            // 
            // closeAccountDocScreenTop1
            // 
            this.closeAccountDocScreenTop1._isChange = false;
            this.closeAccountDocScreenTop1.AutoSize = true;
            this.closeAccountDocScreenTop1.BackColor = System.Drawing.Color.Transparent;
            this.closeAccountDocScreenTop1.Dock = System.Windows.Forms.DockStyle.Top;
            this.closeAccountDocScreenTop1.Location = new System.Drawing.Point(0, 0);
            this.closeAccountDocScreenTop1.Name = "closeAccountDocScreenTop1";
            this.closeAccountDocScreenTop1.Size = new System.Drawing.Size(892, 134);
            this.closeAccountDocScreenTop1.TabIndex = 3;
            // 
            // tabGLCloseAccount
            // 
            this.tabGLCloseAccount.Controls.Add(this._glCloseAccountControl);
            this.tabGLCloseAccount.Location = new System.Drawing.Point(4, 4);
            this.tabGLCloseAccount.Name = "tabGLCloseAccount";
            this.tabGLCloseAccount.Size = new System.Drawing.Size(892, 520);
            this.tabGLCloseAccount.TabIndex = 2;
            this.tabGLCloseAccount.Text = "ข้อมูลรายวันปิดยอด";
            this.tabGLCloseAccount.UseVisualStyleBackColor = true;
            // 
            // _glCloseAccountControl
            // 
            this._glCloseAccountControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._glCloseAccountControl.Location = new System.Drawing.Point(0, 0);
            this._glCloseAccountControl.Name = "_glCloseAccountControl";
            this._glCloseAccountControl.Size = new System.Drawing.Size(892, 520);
            this._glCloseAccountControl.TabIndex = 0;
            // 
            // tabGLBalance
            // 
            this.tabGLBalance.Controls.Add(this._glBalanceNextControl);
            this.tabGLBalance.Location = new System.Drawing.Point(4, 4);
            this.tabGLBalance.Name = "tabGLBalance";
            this.tabGLBalance.Size = new System.Drawing.Size(892, 520);
            this.tabGLBalance.TabIndex = 3;
            this.tabGLBalance.Text = "รายการยกไป";
            this.tabGLBalance.UseVisualStyleBackColor = true;
            // 
            // _glBalanceNextControl
            // 
            this._glBalanceNextControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._glBalanceNextControl.Location = new System.Drawing.Point(0, 0);
            this._glBalanceNextControl.Name = "_glBalanceNextControl";
            this._glBalanceNextControl.Size = new System.Drawing.Size(892, 520);
            this._glBalanceNextControl.TabIndex = 0;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 572);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(900, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._closeButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(900, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // _closeButton
            // 
            this._closeButton.Image = global::VELRETEC.Properties.Resources.error;
            this._closeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(53, 22);
            this._closeButton.Text = "ปิดจอ";
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
            // 
            // _saveButton
            // 
            this._saveButton._drawNewMethod = false;
            this._saveButton.BackColor = System.Drawing.Color.Transparent;
            this._saveButton.ButtonText = "บันทึก";
            this._saveButton.Location = new System.Drawing.Point(789, 3);
            this._saveButton.Name = "_saveButton";
            this._saveButton.Size = new System.Drawing.Size(100, 28);
            this._saveButton.TabIndex = 0;
            this._saveButton.Text = "บันทึก";
            this._saveButton.UseVisualStyleBackColor = false;
            this._saveButton.Click += new System.EventHandler(this._saveButton_Click);
            // 
            // _myFlowLayoutPanel2
            // 
            this._myFlowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this._myFlowLayoutPanel2.Controls.Add(this._saveButton);
            this._myFlowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._myFlowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._myFlowLayoutPanel2.Location = new System.Drawing.Point(0, 486);
            this._myFlowLayoutPanel2.Name = "_myFlowLayoutPanel2";
            this._myFlowLayoutPanel2.Size = new System.Drawing.Size(892, 34);
            this._myFlowLayoutPanel2.TabIndex = 2;
            // 
            // JournalCloseAccountControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "JournalCloseAccountControl";
            this.Size = new System.Drawing.Size(900, 594);
            this.tabControl1.ResumeLayout(false);
            this.tabProductFinalBalance.ResumeLayout(false);
            this._myPanel1.ResumeLayout(false);
            this._myPanel1.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this._myFlowLayoutPanel1.ResumeLayout(false);
            this.tabCloseAccount.ResumeLayout(false);
            this.tabCloseAccount.PerformLayout();
            this.tabGLCloseAccount.ResumeLayout(false);
            this.tabGLBalance.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this._myFlowLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabProductFinalBalance;
        private System.Windows.Forms.TabPage tabGLCloseAccount;
        private System.Windows.Forms.TabPage tabGLBalance;
        private _closeAccountScreenTop _closeAccountScreenTop1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton _closeButton;
        private ProductFinalBalanceGrid productFinalBalanceGrid;
        private TalviTor._glControl _glCloseAccountControl;
        private TalviTor._glControl _glBalanceNextControl;
        private System.Windows.Forms.TabPage tabCloseAccount;
        private CloseAccountGrid closeAccountGrid;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage5;
        private MyLib._myPanel _myPanel1;
        private MyLib._myFlowLayoutPanel _myFlowLayoutPanel1;
        private MyLib.VistaButton _processButton;
        private CloseAccountDocScreenTop closeAccountDocScreenTop1;
        private MyLib._myFlowLayoutPanel _myFlowLayoutPanel2;
        private MyLib.VistaButton _saveButton;
    }
}
