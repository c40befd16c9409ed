using System;
using System.Windows.Forms;

namespace ErpMain
{
    public partial class MainForm
    {
        /// <summary>
        /// Inventory: the asset sale document (016 GARLANIA on LordeRio's document screen) and the
        /// lot stock adjustment from stock-count documents (LordeRio on SMLERPControl).
        /// </summary>
        partial void _addMenuInventory(ToolStripMenuItem menu)
        {
            this._addScreen(menu, MyLib._myGlobal._resource("ขายทรัพย์สิน"), () => new GARLANIA._saleAssets(MyLib._myGlobal._resource("ขายทรัพย์สิน")));
            this._addScreen(menu, MyLib._myGlobal._resource("ปรับปรุงสต๊อกตาม Lot จากการตรวจนับ"), () =>
            {
                LordeRio._stockAutoAdjustLotControl _control = new LordeRio._stockAutoAdjustLotControl();
                _control._conditionScreen = new LordeRio.StockLotAdjustConditionControl();
                _control._balanceGrid = new LordeRio.StockLotBalanceAdjustGrid();
                return _control;
            });
        }
    }
}
