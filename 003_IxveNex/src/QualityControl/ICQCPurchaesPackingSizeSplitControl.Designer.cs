namespace IxveNex.QualityControl {
    partial class ICQCPurchaesPackingSizeSplitControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.icqcPurchaesPackingSizeSplitScreenTop1 = new IxveNex.QualityControl.ICQCPurchaesPackingSizeSplitScreenTop();
            this._myTabControl1 = new MyLib._myTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.icqcPurchaesPackingSizeSplitProductGrid1 = new IxveNex.QualityControl.ICQCPurchaesPackingSizeSplitProductGrid();
            this.icqcPurchaesPackingSizeSplitContainerGrid1 = new IxveNex.QualityControl.ICQCPurchaesPackingSizeSplitContainerGrid();
            this._myTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // icqcPurchaesPackingSizeSplitScreenTop1
            // 
            this.icqcPurchaesPackingSizeSplitScreenTop1._isChange = false;
            this.icqcPurchaesPackingSizeSplitScreenTop1.AutoSize = true;
            this.icqcPurchaesPackingSizeSplitScreenTop1.BackColor = System.Drawing.Color.Transparent;
            this.icqcPurchaesPackingSizeSplitScreenTop1.Dock = System.Windows.Forms.DockStyle.Top;
            this.icqcPurchaesPackingSizeSplitScreenTop1.Location = new System.Drawing.Point(0, 0);
            this.icqcPurchaesPackingSizeSplitScreenTop1.Name = "icqcPurchaesPackingSizeSplitScreenTop1";
            this.icqcPurchaesPackingSizeSplitScreenTop1.Size = new System.Drawing.Size(371, 42);
            this.icqcPurchaesPackingSizeSplitScreenTop1.TabIndex = 0;
            // 
            // _myTabControl1
            // 
            this._myTabControl1.Controls.Add(this.tabPage1);
            this._myTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myTabControl1.Font = new System.Drawing.Font("Tahoma", 9F);
            this._myTabControl1.Location = new System.Drawing.Point(0, 42);
            this._myTabControl1.Multiline = true;
            this._myTabControl1.Name = "_myTabControl1";
            this._myTabControl1.SelectedIndex = 0;
            this._myTabControl1.Size = new System.Drawing.Size(371, 280);
            this._myTabControl1.TabIndex = 1;
            this._myTabControl1.TableName = "";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.splitContainer1);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(363, 253);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.icqcPurchaesPackingSizeSplitProductGrid1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.icqcPurchaesPackingSizeSplitContainerGrid1);
            this.splitContainer1.Size = new System.Drawing.Size(357, 247);
            this.splitContainer1.SplitterDistance = 183;
            this.splitContainer1.TabIndex = 0;
            // 
            // icqcPurchaesPackingSizeSplitProductGrid1
            // 
            this.icqcPurchaesPackingSizeSplitProductGrid1._extraWordShow = true;
            this.icqcPurchaesPackingSizeSplitProductGrid1._selectRow = -1;
            this.icqcPurchaesPackingSizeSplitProductGrid1.AllowImportDataToGrid = true;
            this.icqcPurchaesPackingSizeSplitProductGrid1.BackColor = System.Drawing.SystemColors.Window;
            this.icqcPurchaesPackingSizeSplitProductGrid1.ColumnBackground = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(251)))), ((int)(((byte)(252)))));
            this.icqcPurchaesPackingSizeSplitProductGrid1.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.icqcPurchaesPackingSizeSplitProductGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.icqcPurchaesPackingSizeSplitProductGrid1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.icqcPurchaesPackingSizeSplitProductGrid1.Location = new System.Drawing.Point(0, 0);
            this.icqcPurchaesPackingSizeSplitProductGrid1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.icqcPurchaesPackingSizeSplitProductGrid1.Name = "icqcPurchaesPackingSizeSplitProductGrid1";
            this.icqcPurchaesPackingSizeSplitProductGrid1.Size = new System.Drawing.Size(183, 247);
            this.icqcPurchaesPackingSizeSplitProductGrid1.TabIndex = 0;
            this.icqcPurchaesPackingSizeSplitProductGrid1.TabStop = false;
            // 
            // icqcPurchaesPackingSizeSplitContainerGrid1
            // 
            this.icqcPurchaesPackingSizeSplitContainerGrid1._extraWordShow = true;
            this.icqcPurchaesPackingSizeSplitContainerGrid1._selectRow = -1;
            this.icqcPurchaesPackingSizeSplitContainerGrid1.AllowImportDataToGrid = true;
            this.icqcPurchaesPackingSizeSplitContainerGrid1.BackColor = System.Drawing.SystemColors.Window;
            this.icqcPurchaesPackingSizeSplitContainerGrid1.ColumnBackground = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(251)))), ((int)(((byte)(252)))));
            this.icqcPurchaesPackingSizeSplitContainerGrid1.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.icqcPurchaesPackingSizeSplitContainerGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.icqcPurchaesPackingSizeSplitContainerGrid1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.icqcPurchaesPackingSizeSplitContainerGrid1.Location = new System.Drawing.Point(0, 0);
            this.icqcPurchaesPackingSizeSplitContainerGrid1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.icqcPurchaesPackingSizeSplitContainerGrid1.Name = "icqcPurchaesPackingSizeSplitContainerGrid1";
            this.icqcPurchaesPackingSizeSplitContainerGrid1.Size = new System.Drawing.Size(170, 247);
            this.icqcPurchaesPackingSizeSplitContainerGrid1.TabIndex = 0;
            this.icqcPurchaesPackingSizeSplitContainerGrid1.TabStop = false;
            // 
            // ICQCPurchaesPackingSizeSplitControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._myTabControl1);
            this.Controls.Add(this.icqcPurchaesPackingSizeSplitScreenTop1);
            this.Name = "ICQCPurchaesPackingSizeSplitControl";
            this.Size = new System.Drawing.Size(371, 322);
            this._myTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public ICQCPurchaesPackingSizeSplitScreenTop icqcPurchaesPackingSizeSplitScreenTop1;
        private MyLib._myTabControl _myTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        public ICQCPurchaesPackingSizeSplitProductGrid icqcPurchaesPackingSizeSplitProductGrid1;
        public ICQCPurchaesPackingSizeSplitContainerGrid icqcPurchaesPackingSizeSplitContainerGrid1;
    }
}
