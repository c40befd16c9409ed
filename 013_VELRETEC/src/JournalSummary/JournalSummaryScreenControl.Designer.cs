namespace VELRETEC.JournalSummary {
    partial class JournalSummaryScreenControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._myPanel = new MyLib._myPanel();
            this._myTabControl1 = new MyLib._myTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this._myPanel2 = new MyLib._myPanel();
            this.journalSummaryDetailGrid = new VELRETEC.JournalSummary.JournalSummaryDetailGrid();
            this.journalSummaryScreenBottom = new VELRETEC.JournalSummary.JournalSummaryScreenBottom();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabProductFinalBalance = new System.Windows.Forms.TabPage();
            this._myPanel1 = new MyLib._myPanel();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.productFinalBalanceGrid = new VELRETEC.AccountCloseWizard.ProductFinalBalanceGrid();
            this._myFlowLayoutPanel1 = new MyLib._myFlowLayoutPanel();
            this._processCloseAccountButton = new MyLib.VistaButton();
            this._closeAccountScreenTop = new VELRETEC.AccountCloseWizard._closeAccountScreenTop();
            this.tabGLCloseAccount = new System.Windows.Forms.TabPage();
            this._myPanel3 = new MyLib._myPanel();
            this._glCloseAccountControl = new TalviTor._glControl();
            this.journalSummaryScreenTop = new VELRETEC.JournalSummary.JournalSummaryScreenTop();
            this._myPanel.SuspendLayout();
            this._myTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this._myPanel2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabProductFinalBalance.SuspendLayout();
            this._myPanel1.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this._myFlowLayoutPanel1.SuspendLayout();
            this.tabGLCloseAccount.SuspendLayout();
            this._myPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _myPanel
            // 
            this._myPanel._switchTabAuto = false;
            this._myPanel.BeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._myPanel.Controls.Add(this._myTabControl1);
            this._myPanel.Controls.Add(this.journalSummaryScreenTop);
            this._myPanel.CornerPicture = null;
            this._myPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myPanel.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._myPanel.Location = new System.Drawing.Point(0, 0);
            this._myPanel.Name = "_myPanel";
            this._myPanel.Size = new System.Drawing.Size(975, 602);
            this._myPanel.TabIndex = 1;
            // 
            // _myTabControl1
            // 
            this._myTabControl1.Controls.Add(this.tabPage1);
            this._myTabControl1.Controls.Add(this.tabPage2);
            this._myTabControl1.Controls.Add(this.tabGLCloseAccount);
            this._myTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myTabControl1.FixedName = true;
            this._myTabControl1.Font = new System.Drawing.Font("Tahoma", 9F);
            this._myTabControl1.Location = new System.Drawing.Point(0, 224);
            this._myTabControl1.Multiline = true;
            this._myTabControl1.Name = "_myTabControl1";
            this._myTabControl1.SelectedIndex = 0;
            this._myTabControl1.Size = new System.Drawing.Size(975, 378);
            this._myTabControl1.TabIndex = 2;
            this._myTabControl1.TableName = "";
            // 
            // tabPage1
            // 
            this.tabPage1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPage1.Controls.Add(this._myPanel2);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(967, 351);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "รายละเอียด";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // _myPanel2
            // 
            this._myPanel2._switchTabAuto = false;
            this._myPanel2.BeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._myPanel2.Controls.Add(this.journalSummaryDetailGrid);
            this._myPanel2.Controls.Add(this.journalSummaryScreenBottom);
            this._myPanel2.CornerPicture = null;
            this._myPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myPanel2.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._myPanel2.Location = new System.Drawing.Point(3, 3);
            this._myPanel2.Name = "_myPanel2";
            this._myPanel2.Size = new System.Drawing.Size(959, 343);
            this._myPanel2.TabIndex = 4;
            // 
            // journalSummaryDetailGrid
            // 
            this.journalSummaryDetailGrid._extraWordShow = true;
            this.journalSummaryDetailGrid._selectRow = -1;
            this.journalSummaryDetailGrid.AllowImportDataToGrid = true;
            this.journalSummaryDetailGrid.BackColor = System.Drawing.SystemColors.Window;
            this.journalSummaryDetailGrid.ColumnBackground = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(251)))), ((int)(((byte)(252)))));
            this.journalSummaryDetailGrid.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.journalSummaryDetailGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.journalSummaryDetailGrid.Font = new System.Drawing.Font("Tahoma", 9F);
            this.journalSummaryDetailGrid.Location = new System.Drawing.Point(0, 0);
            this.journalSummaryDetailGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.journalSummaryDetailGrid.Name = "journalSummaryDetailGrid";
            this.journalSummaryDetailGrid.ShowTotal = true;
            this.journalSummaryDetailGrid.Size = new System.Drawing.Size(959, 319);
            this.journalSummaryDetailGrid.TabIndex = 1;
            this.journalSummaryDetailGrid.TabStop = false;
            // 
            // journalSummaryScreenBottom
            // 
            this.journalSummaryScreenBottom._isChange = false;
            this.journalSummaryScreenBottom.BackColor = System.Drawing.Color.Transparent;
            this.journalSummaryScreenBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.journalSummaryScreenBottom.Location = new System.Drawing.Point(0, 319);
            this.journalSummaryScreenBottom.Name = "journalSummaryScreenBottom";
            this.journalSummaryScreenBottom.Size = new System.Drawing.Size(959, 24);
            this.journalSummaryScreenBottom.TabIndex = 3;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tabControl1);
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(967, 351);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "การประมวลผล";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl1.Controls.Add(this.tabProductFinalBalance);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(967, 351);
            this.tabControl1.TabIndex = 1;
            // 
            // tabProductFinalBalance
            // 
            this.tabProductFinalBalance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabProductFinalBalance.Controls.Add(this._myPanel1);
            this.tabProductFinalBalance.Location = new System.Drawing.Point(4, 4);
            this.tabProductFinalBalance.Name = "tabProductFinalBalance";
            this.tabProductFinalBalance.Padding = new System.Windows.Forms.Padding(3);
            this.tabProductFinalBalance.Size = new System.Drawing.Size(959, 324);
            this.tabProductFinalBalance.TabIndex = 1;
            this.tabProductFinalBalance.Text = "ปิดบัญชีหายอดยกไป";
            this.tabProductFinalBalance.UseVisualStyleBackColor = true;
            // 
            // _myPanel1
            // 
            this._myPanel1._switchTabAuto = false;
            this._myPanel1.BeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._myPanel1.Controls.Add(this.tabControl2);
            this._myPanel1.Controls.Add(this._myFlowLayoutPanel1);
            this._myPanel1.Controls.Add(this._closeAccountScreenTop);
            this._myPanel1.CornerPicture = null;
            this._myPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myPanel1.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._myPanel1.Location = new System.Drawing.Point(3, 3);
            this._myPanel1.Name = "_myPanel1";
            this._myPanel1.Size = new System.Drawing.Size(951, 316);
            this._myPanel1.TabIndex = 3;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage5);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 159);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(951, 127);
            this.tabControl2.TabIndex = 2;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.productFinalBalanceGrid);
            this.tabPage5.Location = new System.Drawing.Point(4, 23);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(943, 100);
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
            this.productFinalBalanceGrid.ColumnBackground = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(251)))), ((int)(((byte)(252)))));
            this.productFinalBalanceGrid.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.productFinalBalanceGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.productFinalBalanceGrid.Font = new System.Drawing.Font("Tahoma", 9F);
            this.productFinalBalanceGrid.Location = new System.Drawing.Point(3, 3);
            this.productFinalBalanceGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.productFinalBalanceGrid.Name = "productFinalBalanceGrid";
            this.productFinalBalanceGrid.ShowTotal = true;
            this.productFinalBalanceGrid.Size = new System.Drawing.Size(937, 94);
            this.productFinalBalanceGrid.TabIndex = 0;
            this.productFinalBalanceGrid.TabStop = false;
            // 
            // _myFlowLayoutPanel1
            // 
            this._myFlowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this._myFlowLayoutPanel1.Controls.Add(this._processCloseAccountButton);
            this._myFlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._myFlowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._myFlowLayoutPanel1.Location = new System.Drawing.Point(0, 286);
            this._myFlowLayoutPanel1.Name = "_myFlowLayoutPanel1";
            this._myFlowLayoutPanel1.Size = new System.Drawing.Size(951, 30);
            this._myFlowLayoutPanel1.TabIndex = 1;
            // 
            // _processCloseAccountButton
            // 
            this._processCloseAccountButton._drawNewMethod = false;
            this._processCloseAccountButton.BackColor = System.Drawing.Color.Transparent;
            this._processCloseAccountButton.ButtonText = "ประมวลผล";
            this._processCloseAccountButton.Location = new System.Drawing.Point(848, 3);
            this._processCloseAccountButton.Name = "_processCloseAccountButton";
            this._processCloseAccountButton.Size = new System.Drawing.Size(100, 24);
            this._processCloseAccountButton.TabIndex = 0;
            this._processCloseAccountButton.Text = "ประมวลผล";
            this._processCloseAccountButton.UseVisualStyleBackColor = false;
            this._processCloseAccountButton.Click += new System.EventHandler(this._processCloseAccountButton_Click);
            // 
            // _closeAccountScreenTop
            // 
            this._closeAccountScreenTop._isChange = false;
            this._closeAccountScreenTop.AutoSize = true;
            this._closeAccountScreenTop.BackColor = System.Drawing.Color.Transparent;
            this._closeAccountScreenTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._closeAccountScreenTop.Location = new System.Drawing.Point(0, 0);
            this._closeAccountScreenTop.Name = "_closeAccountScreenTop";
            this._closeAccountScreenTop.Size = new System.Drawing.Size(951, 159);
            this._closeAccountScreenTop.TabIndex = 1;
            // 
            // tabGLCloseAccount
            // 
            this.tabGLCloseAccount.Controls.Add(this._myPanel3);
            this.tabGLCloseAccount.Location = new System.Drawing.Point(4, 23);
            this.tabGLCloseAccount.Name = "tabGLCloseAccount";
            this.tabGLCloseAccount.Size = new System.Drawing.Size(967, 369);
            this.tabGLCloseAccount.TabIndex = 2;
            this.tabGLCloseAccount.Text = "ข้อมูลรายวันปิดยอด";
            this.tabGLCloseAccount.UseVisualStyleBackColor = true;
            // 
            // _myPanel3
            // 
            this._myPanel3._switchTabAuto = false;
            this._myPanel3.BeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._myPanel3.Controls.Add(this._glCloseAccountControl);
            this._myPanel3.CornerPicture = null;
            this._myPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myPanel3.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._myPanel3.Location = new System.Drawing.Point(0, 0);
            this._myPanel3.Name = "_myPanel3";
            this._myPanel3.Size = new System.Drawing.Size(967, 369);
            this._myPanel3.TabIndex = 1;
            // 
            // _glCloseAccountControl
            // 
            this._glCloseAccountControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._glCloseAccountControl.Location = new System.Drawing.Point(0, 0);
            this._glCloseAccountControl.Name = "_glCloseAccountControl";
            this._glCloseAccountControl.Size = new System.Drawing.Size(967, 369);
            this._glCloseAccountControl.TabIndex = 0;
            // 
            // journalSummaryScreenTop
            // 
            this.journalSummaryScreenTop._isChange = false;
            this.journalSummaryScreenTop.AutoSize = true;
            this.journalSummaryScreenTop.BackColor = System.Drawing.Color.Transparent;
            this.journalSummaryScreenTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.journalSummaryScreenTop.Location = new System.Drawing.Point(0, 0);
            this.journalSummaryScreenTop.Name = "journalSummaryScreenTop";
            this.journalSummaryScreenTop.Size = new System.Drawing.Size(975, 224);
            this.journalSummaryScreenTop.TabIndex = 0;
            // 
            // JournalSummaryScreenControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._myPanel);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.Name = "JournalSummaryScreenControl";
            this.Size = new System.Drawing.Size(975, 602);
            this._myPanel.ResumeLayout(false);
            this._myPanel.PerformLayout();
            this._myTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this._myPanel2.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabProductFinalBalance.ResumeLayout(false);
            this._myPanel1.ResumeLayout(false);
            this._myPanel1.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this._myFlowLayoutPanel1.ResumeLayout(false);
            this.tabGLCloseAccount.ResumeLayout(false);
            this._myPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public MyLib._myPanel _myPanel;
        public JournalSummaryScreenTop journalSummaryScreenTop;
        public JournalSummaryDetailGrid journalSummaryDetailGrid;
        private MyLib._myTabControl _myTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        public JournalSummaryScreenBottom journalSummaryScreenBottom;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabProductFinalBalance;
        private MyLib._myPanel _myPanel1;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage5;
        private MyLib._myFlowLayoutPanel _myFlowLayoutPanel1;
        private MyLib.VistaButton _processCloseAccountButton;
        private MyLib._myPanel _myPanel2;
        private MyLib._myPanel _myPanel3;
        public VELRETEC.AccountCloseWizard.ProductFinalBalanceGrid productFinalBalanceGrid;
        public VELRETEC.AccountCloseWizard._closeAccountScreenTop _closeAccountScreenTop;
        public TalviTor._glControl _glCloseAccountControl;
        private System.Windows.Forms.TabPage tabGLCloseAccount;
    }
}
