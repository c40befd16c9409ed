using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VELRETEC.StatementDesign
{
    /// <summary>
    /// Picks the accounts of a statement cell's account range from the chart (in chart order).
    /// _selectList gives the ticked accounts in the range form the formula reads: a run of
    /// neighbouring ticked accounts as "first:last", a single one as its code, comma separated
    /// (for example "1100:1199,1300").
    /// </summary>
    public class SelecteAccountRangeEditorForm : Form
    {
        ChartOfAccountData[] _accounts;
        CheckedListBox _accountList;

        public SelecteAccountRangeEditorForm(ChartOfAccountData[] accounts)
        {
            this._accounts = accounts ?? new ChartOfAccountData[0];
            this._accountList = new CheckedListBox();
            this._accountList.Dock = DockStyle.Fill;
            this._accountList.CheckOnClick = true;
            foreach (ChartOfAccountData __account in this._accounts)
            {
                this._accountList.Items.Add(__account.accountcode + " " + __account.accountName);
            }
            Button __ok = new Button();
            __ok.Text = MyLib._myGlobal._resource("ตกลง");
            __ok.DialogResult = DialogResult.OK;
            Button __cancel = new Button();
            __cancel.Text = MyLib._myGlobal._resource("ยกเลิก");
            __cancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(this._accountList);
            VELRETEC._dialogButtons._add(this, __ok, __cancel);
            this.Text = MyLib._myGlobal._resource("เลือกผังบัญชี");
            this.StartPosition = FormStartPosition.CenterParent;
            this.Size = new Size(420, 520);
        }

        /// <summary>Ticks the account at the given position of the chart.</summary>
        public void _select(int index, bool value)
        {
            this._accountList.SetItemChecked(index, value);
        }

        public string _selectList()
        {
            List<string> __ranges = new List<string>();
            int __index = 0;
            while (__index < this._accounts.Length)
            {
                if (!this._accountList.GetItemChecked(__index))
                {
                    __index++;
                    continue;
                }
                int __last = __index;
                while (__last + 1 < this._accounts.Length && this._accountList.GetItemChecked(__last + 1))
                {
                    __last++;
                }
                __ranges.Add((__last == __index) ? this._accounts[__index].accountcode : this._accounts[__index].accountcode + ":" + this._accounts[__last].accountcode);
                __index = __last + 1;
            }
            return string.Join(",", __ranges.ToArray());
        }
    }
}
