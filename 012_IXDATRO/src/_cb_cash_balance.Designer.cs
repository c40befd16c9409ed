namespace IXDATRO
{
    partial class _cb_cash_balance
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cashBalanceScreenTop1 = new IXDATRO.CashBalanceScreenTop();
            this._mainPanel.SuspendLayout();
            this._form1.SuspendLayout();
            this._form2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainPanel
            // 
            this._mainPanel.Controls.Add(this.cashBalanceScreenTop1);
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
            // cashBalanceScreenTop1
            // 
            this.cashBalanceScreenTop1._isChange = false;
            this.cashBalanceScreenTop1.AutoSize = true;
            this.cashBalanceScreenTop1.BackColor = System.Drawing.Color.Transparent;
            this.cashBalanceScreenTop1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cashBalanceScreenTop1.Location = new System.Drawing.Point(0, 0);
            this.cashBalanceScreenTop1.Name = "cashBalanceScreenTop1";
            this.cashBalanceScreenTop1.Size = new System.Drawing.Size(664, 727);
            this.cashBalanceScreenTop1.TabIndex = 0;
            // 
            // _cb_cash_balance
            // 
            this.Name = "_cb_cash_balance";
            this._mainPanel.ResumeLayout(false);
            this._mainPanel.PerformLayout();
            this._form1.ResumeLayout(false);
            this._form1.PerformLayout();
            this._form2.ResumeLayout(false);
            this._form2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CashBalanceScreenTop cashBalanceScreenTop1;
    }
}
