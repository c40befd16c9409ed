/*
 * Keeps the item lines of a document in an editable grid and keeps each line's amount in step with
 * its quantity, price and discount. A change to a cell raises _alterCellUpdate: a new item code
 * fills the line from the asset or inventory master through _itemChanged, while a new quantity,
 * price or discount goes straight to _calcRow. The search button opens a lookup window chosen by
 * the column and reuses it while the same screen is asked for. Because a pick arrives later
 * through the window's events, the row and column being searched are kept in fields until
 * _searchPicked writes the picked code back. _countByItem and _sumAmount read the finished lines
 * for the document's totals.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MyLib;

namespace LordeRio
{
    /// <summary>
    /// Item lines of a document (ic_trans_detail): item, name, warehouse, shelf, unit, quantity,
    /// price, discount word and amount. An item code typed or picked fills the name, unit and tax
    /// type from the master (as_asset for asset documents, ic_inventory for the others); a new
    /// quantity, price or discount works the amount out again.
    /// </summary>
    public class _icTransItemGridControl : MyLib._myGrid
    {
        /// <summary>A price found for an item: _price the sale price (0 when none), _price1 and _stand_price the first and the standard price of its price formula, _type where _price came from.</summary>
        public struct _priceStruct
        {
            public decimal _price;
            public decimal _price1;
            public decimal _stand_price;
            /// <summary>0 no price, 1 the price list (ic_inventory_price), 2 the price formula.</summary>
            public int _type;
        }

        /// <summary>
        /// Starts as ว่าง; only ขายทรัพย์สิน makes _isAsset true, which switches both the item
        /// query and the item lookup to the asset master.
        /// </summary>
        _g.g._transControlTypeEnum __icTransControlType = _g.g._transControlTypeEnum.ว่าง;
        MyLib._searchDataFull _searchItem;
        string _searchItemScreen = "";
        /// <summary>
        /// -1 means no lookup is open; set in the search-button handler and read when the pick
        /// comes back.
        /// </summary>
        int _searchRow = -1;
        int _searchColumn = -1;

        public _icTransItemGridControl()
        {
            string _formatQty = _g.g._getFormatNumberStr(1);
            string _formatMoney = _g.g._getFormatNumberStr(3);
            this._table_name = _g.d.ic_trans_detail._table;
            // Widths given to _addColumn are percentages; the visible widths add up to
            // 14+26+8+8+8+9+10+7+10 = 100.
            this._width_by_persent = true;
            this._addColumn(_g.d.ic_trans_detail._item_code, 1, 25, 14, true, false, true, true, "", "", "", "รหัส");
            this._addColumn(_g.d.ic_trans_detail._item_name, 1, 255, 26, true, false, true, false, "", "", "", "ชื่อ");
            this._addColumn(_g.d.ic_trans_detail._wh_code, 1, 25, 8, true, false, true, true, "", "", "", "คลัง");
            this._addColumn(_g.d.ic_trans_detail._shelf_code, 1, 25, 8, true, false, true, true, "", "", "", "ที่เก็บ");
            this._addColumn(_g.d.ic_trans_detail._unit_code, 1, 25, 8, true, false, true, false, "", "", "", "หน่วยนับ");
            this._addColumn(_g.d.ic_trans_detail._qty, 3, 0, 9, true, false, true, false, _formatQty, "", "", "จำนวน");
            this._addColumn(_g.d.ic_trans_detail._price, 3, 0, 10, true, false, true, false, _formatMoney, "", "", "ราคา");
            this._addColumn(_g.d.ic_trans_detail._discount, 1, 25, 7, true, false, true, false, "", "", "", "ส่วนลด");
            this._addColumn(_g.d.ic_trans_detail._sum_amount, 3, 0, 10, false, false, true, false, _formatMoney, "", "", "จำนวนเงิน");
            // Width-0 columns are hidden but hold values per line; tax_type is what _sumAmount
            // splits the amounts by, and discount_amount is written by _calcRow.
            this._addColumn(_g.d.ic_trans_detail._discount_amount, 3, 0, 0, false, true, true, false);
            this._addColumn(_g.d.ic_trans_detail._tax_type, 2, 0, 0, false, true, true, false);
            this._addColumn(_g.d.ic_trans_detail._item_type, 2, 0, 0, false, true, true, false);
            this._addColumn(_g.d.ic_trans_detail._stand_value, 3, 0, 0, false, true, true, false);
            this._addColumn(_g.d.ic_trans_detail._divide_value, 3, 0, 0, false, true, true, false);
            // Called after every column is added, so the percentages are scattered over the full
            // set.
            this._calcPersentWidthToScatter();
            this._alterCellUpdate += new AfterCellUpdateEventHandler(_icTransItemGridControl__alterCellUpdate);
            this._clickSearchButton += new SearchEventHandler(_icTransItemGridControl__clickSearchButton);
        }

        /// <summary>Document type of the lines: it decides where the items come from.</summary>
        public _g.g._transControlTypeEnum _icTransControlType
        {
            get { return __icTransControlType; }
            set { __icTransControlType = value; }
        }

        bool _isAsset
        {
            get { return __icTransControlType == _g.g._transControlTypeEnum.ขายทรัพย์สิน; }
        }

        /// <summary>Number of lines that hold an item code.</summary>
        public int _countByItem()
        {
            int _count = 0;
            for (int _row = 0; _row < this._rowData.Count; _row++)
            {
                if (this._cellGet(_row, _g.d.ic_trans_detail._item_code).ToString().Trim().Length > 0)
                {
                    _count++;
                }
            }
            return _count;
        }

        /// <summary>Sum of the amounts of the lines with an item of a tax type (0 taxed, 1 exempt).</summary>
        public decimal _sumAmount(int taxType)
        {
            decimal _sum = 0M;
            for (int _row = 0; _row < this._rowData.Count; _row++)
            {
                // Lines without an item code are skipped even if they hold an amount. Example:
                // taxed lines of 100 and 50 and an exempt line of 30 give _sumAmount(0) = 150 and
                // _sumAmount(1) = 30.
                if (this._cellGet(_row, _g.d.ic_trans_detail._item_code).ToString().Trim().Length > 0 && (int)this._cellGet(_row, _g.d.ic_trans_detail._tax_type) == taxType)
                {
                    _sum += (decimal)this._cellGet(_row, _g.d.ic_trans_detail._sum_amount);
                }
            }
            return _sum;
        }

        void _icTransItemGridControl__alterCellUpdate(object sender, int row, int column)
        {
            // The handler dispatches on the column's name, so cells of any other column change
            // nothing else.
            string _name = this._columnList[column]._name;
            if (_name.Equals(_g.d.ic_trans_detail._item_code))
            {
                _itemChanged(row);
            }
            else if (_name.Equals(_g.d.ic_trans_detail._qty) || _name.Equals(_g.d.ic_trans_detail._price) || _name.Equals(_g.d.ic_trans_detail._discount))
            {
                _calcRow(row);
            }
        }

        /// <summary>
        /// Fills a line from the master of its item code: name, unit, tax type and item type, a
        /// quantity of 1 when none; an unknown code keeps what was typed.
        /// </summary>
        void _itemChanged(int row)
        {
            string _itemCode = this._cellGet(row, _g.d.ic_trans_detail._item_code).ToString().Trim();
            // A cleared code leaves the rest of the line as it was.
            if (_itemCode.Length == 0)
            {
                return;
            }
            // The asset query returns an empty unit and zero tax and item types, so both queries
            // give four columns that are read by position below.
            DataSet _data = (_isAsset)
                ? _queryParameter._query(_myGlobal._databaseName, "select " + _g.d.as_asset._name_1 + ",'' as unit_code,0 as tax_type,0 as item_type from " + _g.d.as_asset._table + " where upper(" + _g.d.as_asset._code + ")=upper(?)", _itemCode)
                : _queryParameter._query(_myGlobal._databaseName, "select " + _g.d.ic_inventory._name_1 + "," + _g.d.ic_inventory._unit_cost + " as unit_code," + _g.d.ic_inventory._tax_type + "," + _g.d.ic_inventory._item_type + " from " + _g.d.ic_inventory._table + " where upper(" + _g.d.ic_inventory._code + ")=upper(?)", _itemCode);
            // An unknown code returns here, keeping the typed code with the line's old name and
            // unit.
            if (_data.Tables.Count == 0 || _data.Tables[0].Rows.Count == 0)
            {
                return;
            }
            DataRow _item = _data.Tables[0].Rows[0];
            // These updates pass false, unlike the write-back of a lookup pick, which passes true.
            this._cellUpdate(row, _g.d.ic_trans_detail._item_name, _item[0].ToString(), false);
            this._cellUpdate(row, _g.d.ic_trans_detail._unit_code, _item[1].ToString(), false);
            this._cellUpdate(row, _g.d.ic_trans_detail._tax_type, _myGlobal._intPhase(_item[2].ToString()), false);
            this._cellUpdate(row, _g.d.ic_trans_detail._item_type, _myGlobal._intPhase(_item[3].ToString()), false);
            // A new line whose quantity is still 0 gets 1, so the amount that follows comes out as
            // the price rather than 0.
            if ((decimal)this._cellGet(row, _g.d.ic_trans_detail._qty) == 0M)
            {
                this._cellUpdate(row, _g.d.ic_trans_detail._qty, 1M, false);
            }
            _calcRow(row);
        }

        /// <summary>Amount of a line: quantity times price less the discount word (10%, 50, 5%+10).</summary>
        void _calcRow(int row)
        {
            decimal _qty = (decimal)this._cellGet(row, _g.d.ic_trans_detail._qty);
            decimal _price = (decimal)this._cellGet(row, _g.d.ic_trans_detail._price);
            string _discount = this._cellGet(row, _g.d.ic_trans_detail._discount).ToString();
            int _decimal = _g.g._companyProfile._item_amount_decimal;
            // The gross amount is rounded to the company's item decimals before the discount.
            // Example: quantity 3 at 12.50 with 2 decimals gives 37.50.
            decimal _amount = _myGlobal._round(_qty * _price, _decimal);
            decimal _sum = _myGlobal._calcAfterDiscount(_discount, _amount, _decimal, _qty, false);
            // The discount amount is whatever the discount took off. If 37.50 comes back as 33.75,
            // the hidden column gets 3.75 and the amount column gets 33.75.
            this._cellUpdate(row, _g.d.ic_trans_detail._discount_amount, _amount - _sum, false);
            this._cellUpdate(row, _g.d.ic_trans_detail._sum_amount, _sum, false);
            // Runs after both cells are written, so the totals read this line's new amount.
            this._calcTotal(true);
        }

        void _icTransItemGridControl__clickSearchButton(object sender, GridCellEventArgs e)
        {
            string _screen;
            string _where = "";
            if (e._columnName.Equals(_g.d.ic_trans_detail._item_code))
            {
                _screen = (_isAsset) ? "search_as_asset" : _g.g._search_screen_ic_inventory;
            }
            else if (e._columnName.Equals(_g.d.ic_trans_detail._wh_code))
            {
                _screen = _g.g._search_master_ic_warehouse;
            }
            else if (e._columnName.Equals(_g.d.ic_trans_detail._shelf_code))
            {
                _screen = _g.g._search_master_ic_shelf;
                // Shelves are limited to the warehouse typed on the same row. The code is passed
                // through _convertStrToQuery because it is put inside a quoted filter.
                _where = _g.d.ic_shelf._table + "." + _g.d.ic_shelf._whcode + "='" + _myGlobal._convertStrToQuery(this._cellGet(e._row, _g.d.ic_trans_detail._wh_code).ToString()) + "'";
            }
            else
            {
                // Columns other than item, warehouse and shelf open no lookup.
                return;
            }
            // A window is kept while the same screen is asked for; a change of column type
            // disposes it and builds a new one. Its pick handlers are therefore attached once per
            // window, not once per click.
            if (_searchItem == null || _searchItem.IsDisposed || !_searchItemScreen.Equals(_screen))
            {
                if (_searchItem != null && !_searchItem.IsDisposed)
                {
                    _searchItem.Dispose();
                }
                _searchItem = new MyLib._searchDataFull();
                _searchItemScreen = _screen;
                _searchItem._name = _screen;
                _searchItem._dataList._loadViewFormat(_screen, _myGlobal._userSearchScreenGroup, false);
                // A mouse click and the Enter key in the list both end in _searchPicked with the
                // list's row.
                _searchItem._dataList._gridData._mouseClick += delegate (object s, GridCellEventArgs c) { _searchPicked(c._row); };
                _searchItem._searchEnterKeyPress += delegate (MyLib._myGrid s, int r) { _searchPicked(r); };
            }
            // The pick comes back later through the window's events, so the target cell is
            // remembered here.
            _searchRow = e._row;
            _searchColumn = e._column;
            _myGlobal._startSearchBox(this, this._inputTextBox, "", _searchItem, false, false, _where);
        }

        void _searchPicked(int row)
        {
            MyLib._myGrid _list = _searchItem._dataList._gridData;
            string _table = _list._table_name;
            // The code is read from the list's own table's code column, so the same step serves
            // the item, asset, warehouse and shelf screens.
            string _code = _list._cellGet(row, _table + ".code").ToString();
            _searchItem.Close();
            // The remembered row is checked against the current row count, since lines may have
            // been removed while the window was open.
            if (_searchRow >= 0 && _searchRow < this._rowData.Count && _searchColumn >= 0)
            {
                // The code is written as if typed, so an item code goes on to fill the line
                // through _itemChanged.
                this._cellUpdate(_searchRow, _searchColumn, _code, true);
            }
        }
    }
}
