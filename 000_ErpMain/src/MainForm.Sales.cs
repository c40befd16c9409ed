using System.Windows.Forms;

namespace ErpMain
{
    public partial class MainForm
    {
        /// <summary>
        /// Sales: the three screens of 018 that raise sale tax invoices from a supplier's bill, from
        /// the shortages of a stock count and from a connected shop's POS sales.
        /// </summary>
        partial void _addMenuSales(ToolStripMenuItem menu)
        {
            this._addScreen(menu, MyLib._myGlobal._resource("สร้างรายการขาย จากบิลซื้อ"), () => new PelraTec._salesItemsFromPurchaseBill());
            this._addScreen(menu, MyLib._myGlobal._resource("สร้างรายการขาย จากผลต่างการตรวจนับ"), () => new PelraTec._saleImportFromStockCountDiff());
            this._addScreen(menu, MyLib._myGlobal._resource("สร้างรายการขาย จากยอดขาย POS ร้านค้า"), () => new PelraTec._saleImportFromPOSSaleReport());
        }
    }
}
