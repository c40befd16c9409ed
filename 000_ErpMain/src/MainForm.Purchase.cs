using System.Windows.Forms;

namespace ErpMain
{
    public partial class MainForm
    {
        /// <summary>Purchase: the suppliers (010's host of the supplier screen) and the suppliers connected to a database of their own.</summary>
        partial void _addMenuPurchase(ToolStripMenuItem menu)
        {
            this._addScreen(menu, MyLib._myGlobal._resource("เจ้าหนี้"), () => new BELSATEC.SupplierApHost());
            this._addScreen(menu, MyLib._myGlobal._resource("เจ้าหนี้ที่เชื่อมต่อ"), () => new BELSATEC.ap_supplier_connected());
        }
    }
}
