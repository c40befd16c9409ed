namespace IXDATRO
{
    partial class _cb_bank_balance
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bankBalanceScreenTop1 = new IXDATRO.BankBalanceScreenTop();
            this._mainPanel.SuspendLayout();
            this._form1.SuspendLayout();
            this._form2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainPanel
            // 
            this._mainPanel.Controls.Add(this.bankBalanceScreenTop1);
            this._mainPanel.Size = new System.Drawing.Size(664, 727);
            // 
            // _dataList
            // 
            this._dataList.Size = new System.Drawing.Size(80, 752);
            // 
            // _form1
            // 
            this._form1.ClientSize = new System.Drawing.Size(80, 752);
            // 
            // _form2
            // 
            this._form2.ClientSize = new System.Drawing.Size(664, 752);
            // 
            // _dock
            // 
            this._dock.Size = new System.Drawing.Size(747, 771);
            // 
            // bankBalanceScreenTop1
            // 
            this.bankBalanceScreenTop1._isChange = false;
            this.bankBalanceScreenTop1.BackColor = System.Drawing.Color.Transparent;
            this.bankBalanceScreenTop1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bankBalanceScreenTop1.Location = new System.Drawing.Point(0, 0);
            this.bankBalanceScreenTop1.Name = "bankBalanceScreenTop1";
            this.bankBalanceScreenTop1.Size = new System.Drawing.Size(664, 727);
            this.bankBalanceScreenTop1.TabIndex = 0;
            // 
            // _cb_bank_balance
            // 
            this.Name = "_cb_bank_balance";
            this._mainPanel.ResumeLayout(false);
            this._form1.ResumeLayout(false);
            this._form1.PerformLayout();
            this._form2.ResumeLayout(false);
            this._form2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private BankBalanceScreenTop bankBalanceScreenTop1;
    }
}
