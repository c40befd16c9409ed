using System.Windows.Forms;

namespace ErpMain
{
    public partial class MainForm
    {
        /// <summary>Cash and bank: the opening balances of cash (602) and of bank accounts (604).</summary>
        partial void _addMenuCashBank(ToolStripMenuItem menu)
        {
            this._addScreen(menu, MyLib._myGlobal._resource("เงินสดยกมา"), () => new IXDATRO._cb_cash_balance());
            this._addScreen(menu, MyLib._myGlobal._resource("เงินฝากธนาคารยกมา"), () => new IXDATRO._cb_bank_balance());
        }
    }
}
