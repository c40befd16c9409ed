/*
 * Sets up a grid over the price adjustment detail table for showing item prices. Each column is
 * one field of that table, and a row of top headers groups the price columns into labeled bands.
 * The constructor adds the columns first and the top headers after them, because each header finds
 * its two bounding columns by name. _isEdit is set to false before any column is added.
 */
using System.Windows.Forms;
using MyLib;

namespace LordeRio._icPriceManage
{
    public class _gridIcPriceList : _myGrid
    {
        /// <summary>
        /// Starts by resetting the inherited grid state and the top header list. This keeps columns
        /// or headers that _myGrid may already hold from mixing with the ones added below.
        /// </summary>
        public _gridIcPriceList()
        {
            _clear();
            _columnListTop.Clear();
            // Turns on the top header row. Without it, the _addColumnTop calls further down would
            // have no band to show in.
            _columnTopActive = true;
           
            // Together with the fixed numbers passed as the last width-like argument of each
            // _addColumn, this decides how columns are sized.
            _width_by_persent = false;
            
            _isEdit = false;
            // Every column name below comes from the same ic_price_adjust_detail definition, so
            // the grid's table and its columns stay matched.
            _table_name = _g.d.ic_price_adjust_detail._table;
            // Five item identity columns come first: code, name, unit, price mode and sale type.
            // Only these omit the trailing false argument.
            _addColumn(_g.d.ic_price_adjust_detail._ic_code, 1, 10, 70);
            _addColumn(_g.d.ic_price_adjust_detail._ic_name, 1, 10, 150);
            _addColumn(_g.d.ic_price_adjust_detail._unit_code, 2, 10, 60);
            _addColumn(_g.d.ic_price_adjust_detail._price_mode, 2, 10, 80);
            _addColumn(_g.d.ic_price_adjust_detail._sale_type, 1, 10, 80);

            // Current prices: the standard price with and without VAT, then four pairs of barcode
            // price and barcode member price. That makes ten columns.
            _addColumn(_g.d.ic_price_adjust_detail._price_exclude_vat, 3, 10, 80, false);
            _addColumn(_g.d.ic_price_adjust_detail._price_include_vat, 3, 10, 80, false);
            _addColumn(_g.d.ic_price_adjust_detail._barcode_price_1, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._barcode_member_price_1, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._barcode_price_2, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._barcode_member_price_2, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._barcode_price_3, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._barcode_member_price_3, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._barcode_price_4, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._barcode_member_price_4, 3, 10, 70, false);

            // Ten current formula price columns, numbered 0 to 9, added in order so that _price_0
            // and _price_9 bound the block.
            _addColumn(_g.d.ic_price_adjust_detail._price_0, 3, 10, 50, false);
            _addColumn(_g.d.ic_price_adjust_detail._price_1, 3, 10, 50, false);
            _addColumn(_g.d.ic_price_adjust_detail._price_2, 3, 10, 50, false);
            _addColumn(_g.d.ic_price_adjust_detail._price_3, 3, 10, 50, false);
            _addColumn(_g.d.ic_price_adjust_detail._price_4, 3, 10, 50, false);
            _addColumn(_g.d.ic_price_adjust_detail._price_5, 3, 10, 50, false);
            _addColumn(_g.d.ic_price_adjust_detail._price_6, 3, 10, 50, false);
            _addColumn(_g.d.ic_price_adjust_detail._price_7, 3, 10, 50, false);
            _addColumn(_g.d.ic_price_adjust_detail._price_8, 3, 10, 50, false);
            _addColumn(_g.d.ic_price_adjust_detail._price_9, 3, 10, 50, false);

            // The new price columns repeat the layout of the twenty current price columns above,
            // in the same order, with wider formula columns.
            _addColumn(_g.d.ic_price_adjust_detail._new_price_exclude_vat, 3, 10, 80, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_price_include_vat, 3, 10, 80, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_barcode_price_1, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_barcode_member_price_1, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_barcode_price_2, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_barcode_member_price_2, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_barcode_price_3, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_barcode_member_price_3, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_barcode_price_4, 3, 10, 70, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_barcode_member_price_4, 3, 10, 70, false);

            _addColumn(_g.d.ic_price_adjust_detail._new_price_0, 3, 10, 60, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_price_1, 3, 10, 60, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_price_2, 3, 10, 60, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_price_3, 3, 10, 60, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_price_4, 3, 10, 60, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_price_5, 3, 10, 60, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_price_6, 3, 10, 60, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_price_7, 3, 10, 60, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_price_8, 3, 10, 60, false);
            _addColumn(_g.d.ic_price_adjust_detail._new_price_9, 3, 10, 60, false);

            // Top headers must come after all _addColumn calls, since _findColumnByName can only
            // find columns that are already in the grid. Each header takes a first and a last
            // column.
            _addColumnTop(_g.d.ic_price_adjust_detail._price_standard, _findColumnByName(_g.d.ic_price_adjust_detail._price_exclude_vat), _findColumnByName(_g.d.ic_price_adjust_detail._price_include_vat));
            _addColumnTop(_g.d.ic_price_adjust_detail._price_group_1, _findColumnByName(_g.d.ic_price_adjust_detail._barcode_price_1), _findColumnByName(_g.d.ic_price_adjust_detail._barcode_member_price_1));
            _addColumnTop(_g.d.ic_price_adjust_detail._price_group_2, _findColumnByName(_g.d.ic_price_adjust_detail._barcode_price_2), _findColumnByName(_g.d.ic_price_adjust_detail._barcode_member_price_2));
            _addColumnTop(_g.d.ic_price_adjust_detail._price_group_3, _findColumnByName(_g.d.ic_price_adjust_detail._barcode_price_3), _findColumnByName(_g.d.ic_price_adjust_detail._barcode_member_price_3));
            _addColumnTop(_g.d.ic_price_adjust_detail._price_group_4, _findColumnByName(_g.d.ic_price_adjust_detail._barcode_price_4), _findColumnByName(_g.d.ic_price_adjust_detail._barcode_member_price_4));
            // The formula header is bounded by _price_0 and _price_9, which enclose the ten
            // current formula columns in the order they were added.
            _addColumnTop(_g.d.ic_price_adjust_detail._price_formula, _findColumnByName(_g.d.ic_price_adjust_detail._price_0), _findColumnByName(_g.d.ic_price_adjust_detail._price_9));
            // A single header covers all twenty new price columns, running from
            // _new_price_exclude_vat to _new_price_9. The current prices, by contrast, are split
            // into five smaller headers plus the formula header.
            _addColumnTop(_g.d.ic_price_adjust_detail._new_price, _findColumnByName(_g.d.ic_price_adjust_detail._new_price_exclude_vat), _findColumnByName(_g.d.ic_price_adjust_detail._new_price_9));
        }
    }
}
