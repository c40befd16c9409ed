/*
 * Defines a read-only grid over ic_resource rows, showing a check column, item code, name, unit,
 * warehouse, shelf, lot number, and formatted balance quantity and amount.
 */
using System ;
using System.Windows.Forms ;
using MyLib ;

namespace LordeRio
{
    public class StockLotBalanceAdjustGrid : _myGrid
    {
        public StockLotBalanceAdjustGrid()
        {
            this._isEdit = false;
            // The quantity and money columns get separate format strings, fetched with arguments 1
            // and 3, and these are passed to the two balance columns below.
            String _formatNumberQty = _g.g._getFormatNumberStr(1);
            String _formatNumberMoney = _g.g._getFormatNumberStr(3);
            _table_name = _g.d.ic_resource._table;
            this._addColumn("check", 11, 10, 10);
            this._addColumn(_g.d.ic_resource._ic_code, 1, 20, 20);
            this._addColumn(_g.d.ic_resource._ic_name, 1, 30, 30);
            this._addColumn(_g.d.ic_resource._ic_unit_code, 1, 10, 10);
            this._addColumn("wh_code", 1, 15, 15);
            this._addColumn("shelf_code", 1, 15, 15);
            this._addColumn(_g.d.ic_resource._lot_number, 1, 15, 15);
            this._addColumn(_g.d.ic_resource._balance_qty, 3, 10, 10, true, false, true, false, _formatNumberQty);
            this._addColumn(_g.d.ic_resource._balance_amount, 3, 10, 10, true, false, true, false, _formatNumberMoney);
            // Width-by-percent is switched on, and the widths are calculated only after every
            // column has been added.
            this._width_by_persent = true;
            this._calcPersentWidthToScatter();
        }
    }
}
