/*
 * Builds a grid over the ic_trans_detail table with nine columns: a check column, the item code,
 * name and unit, the quantity, a print-quantity column, the lot number and the manufacture and
 * expiry dates. Users cannot add rows.
 */
namespace LordeRio
{
    class _icTransLabelPrintGrid : MyLib._myGrid
    {
        public _icTransLabelPrintGrid()
        {
            this._table_name = _g.d.ic_trans_detail._table;
            // Rows can only be added from code, not typed in by the user.
            this._addRowEnabled = false;

            string _formatNumber = _g.g._getFormatNumberStr(1);
            string _formatNumberQty = _g.g._getFormatNumberStr(2);
            string _formatNumberSumAmount = _g.g._getFormatNumberStr(3);

            this._addColumn("check", 11, 10, 10);  //0
            this._addColumn(_g.d.ic_trans_detail._item_code, 1, 15, 15);
            this._addColumn(_g.d.ic_trans_detail._item_name, 1, 15, 15);
            this._addColumn(_g.d.ic_trans_detail._unit_code, 1, 15, 15);
            this._addColumn(_g.d.ic_trans_detail._qty, 3, 15, 15, true, false, true, false,  _formatNumber);
            // This column has a fixed "#,###,###.00" format rather than a fetched one, so 1500
            // shows as "1,500.00".
            this._addColumn(_g.d.ic_trans_detail._start_qty, 2, 15, 15, true, false, true, false, "#,###,###.00", "", "", "print_qty");
            this._addColumn(_g.d.ic_trans_detail._lot_number_1, 1, 15, 15, true, false, true, false);
            this._addColumn(_g.d.ic_trans_detail._mfd_date, 4, 15, 15, true, false, true, false);
            this._addColumn(_g.d.ic_trans_detail._date_expire, 4, 15, 15, true, false, true, false);
            // This runs after the last column is added, so it covers all nine columns.
            this._calcPersentWidthToScatter();
        }
    }
}
