using System.Windows.Forms;

namespace ErpMain
{
    public partial class MainForm
    {
        /// <summary>
        /// Master data: the customer connection master of 011 QUAVETRA.
        /// </summary>
        partial void _addMenuMasterData(ToolStripMenuItem menu)
        {
            this._addScreen(menu, MyLib._myGlobal._resource("ลูกหนี้ที่เชื่อมต่อ"), () => new QUAVETRA.ar_customer_connected()).Name = "ar_customer_connected";
        }
    }
}
