/*
 * Builds a product sale grid whose columns depend on a screen version, and keeps each row's sum
 * amount in step with its price through a cell-update handler that the constructor picks.
 * _increasePrice raises every row's price by a percentage. _findRowDetail looks up all item codes
 * in one batched query and fills each row's name, item type, unit code, unit factors and formula
 * price. GetItemDetailRow reads a row back into an InventoryTransactionDetail. It unboxes cells
 * straight to decimal or int, so those cells must hold exactly those types.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using MyLib;
using NorreRel.Transaction;

namespace PelraTec
{
    /// <summary>
    /// Grid of sale lines backed by the ic_resource table, with editing turned off at the grid
    /// level in the constructor.
    /// </summary>
    public class GridSaleProduct : _myGrid
    {
        public GridSaleProduct(int screen_version)
        {
            // Column widths are taken as percentages and spread by _calcPersentWidthToScatter,
            // which runs only after every column, including the version 3 extras, has been added.
            this.WidthByPersent = true;
            base._isEdit = false;
            base._table_name = _g.d.ic_resource._table;

            this._addColumn("check", 11, 5, 5);
            this._addColumn(_g.d.ic_resource._ic_code, 1, 10, 10);
            this._addColumn(_g.d.ic_resource._ic_name, 1, 50, 40);
            this._addColumn(_g.d.ic_trans_detail._barcode, 1, 50, 10);
            this._addColumn(_g.d.ic_resource._unit_code, 1, 20, 20);
            this._addColumn(_g.d.ic_resource._warehouse, 1, 20, 20);
            this._addColumn(_g.d.ic_resource._location, 1, 20, 20);
            this._addColumn(_g.d.ic_resource._qty, 3, 10, 10, false, false, true, false, "#,###,###.00");
            this._addColumn(_g.d.ic_resource._price, 3, 10, 10, false, false, true, false, "#,###,###.00");
            // Version 3 adds the discount and tab group status columns; the handler choice below
            // uses the same version test, so the status-reading handler is attached only when its
            // column exists.
            if (screen_version == 3)
            {
                this._addColumn(_g.d.ic_resource._discount, 1, 20, 20);
                this._addColumn(_g.d.ic_resource._tab_group_status, 2, 20, 20, true, true);
            }
            this._addColumn(_g.d.ic_resource._sum_amount, 3, 10, 10, false, false, true, false, "#,###,###.00");
            // These trailing columns are filled by _findRowDetail, and stand value, divide value
            // and item type are read back by GetItemDetailRow.
            this._addColumn(_g.d.ic_trans_detail._stand_value, 2, 20, 20, true, true);
            this._addColumn(_g.d.ic_trans_detail._divide_value, 2, 20, 20, true, true);
            this._addColumn(_g.d.ic_trans_detail._item_type, 2, 20, 20, true, true);
            this._addColumn(_g.d.ic_trans_detail._tax_type, 2, 20, 20, true, true);
            base._calcPersentWidthToScatter();
            if (screen_version != 3)
            {
                base._alterCellUpdate += new AfterCellUpdateEventHandler(GridSaleProduct__alterCellUpdate);
            }
            else
            {
                base._alterCellUpdate += new AfterCellUpdateEventHandler(GridSaleProduct__alterCellUpdate2);
            }
        }

        /// <summary>
        /// Recomputes the row's sum only when the price column changed; a quantity edit leaves the
        /// sum as it was. Example: qty 3 and price 12.50 give a sum of 37.50. Both cells are
        /// unboxed as decimal, so a cell holding another type throws InvalidCastException.
        /// </summary>
        void GridSaleProduct__alterCellUpdate(object sender, int row, int column)
        {
            if (column == this._findColumnByName(_g.d.ic_resource._price))
            {
                decimal _qty = (decimal)this._cellGet(row, _g.d.ic_resource._qty);
                decimal _price = (decimal)this._cellGet(row, _g.d.ic_resource._price);
                decimal _sum_amount = _qty * _price;
                this._cellUpdate(row, _g.d.ic_resource._sum_amount, _sum_amount, true);
            }
        }

        /// <summary>
        /// Same price times quantity update as the handler above, but applied only while the row's
        /// tab group status cell reads as the text "0"; any other status leaves the sum untouched.
        /// </summary>
        void GridSaleProduct__alterCellUpdate2(object sender, int row, int column)
        {
            if (this._cellGet(row, _g.d.ic_resource._tab_group_status).ToString() == "0")
            {
                if (column == this._findColumnByName(_g.d.ic_resource._price))
                {
                    decimal _qty = (decimal)this._cellGet(row, _g.d.ic_resource._qty);
                    decimal _price = (decimal)this._cellGet(row, _g.d.ic_resource._price);
                    decimal _sum_amount = _qty * _price;
                    this._cellUpdate(row, _g.d.ic_resource._sum_amount, _sum_amount, true);
                }
            }
        }

        /// <summary>
        /// เพิ่มราคาทั้ง ตาราง
        /// </summary>
        /// <param name="_increasePrice"></param>
        public void _increasePrice(decimal _increasePrice)
        {
            // A zero or negative percentage changes nothing. Each call compounds on the current
            // prices: 10 applied twice to 200 gives 220, then 242.
            if (_increasePrice > 0)
            {
                if (this._rowData.Count > 0)
                {
                    for (int __row = 0; __row < this._rowData.Count; __row++)
                    {
                        // The new price is written with the same true flag the sum handlers use,
                        // so the row follows the same update path as an edited price.
                        decimal __price = (decimal)this._cellGet(__row, _g.d.ic_resource._price);
                        decimal __priceResult = (__price * _increasePrice / 100M) + __price;
                        this._cellUpdate(__row, _g.d.ic_resource._price, __priceResult, true);
                    }
                }
            }
        }

        /// <summary>
        /// หา Column รายละเอียด ว่าใช้ค่าอะไรบ้าง
        /// </summary>
        public void _findRowDetail()
        {
            // Both lists hold codes already quote-escaped and wrapped in single quotes, ready to
            // join into SQL IN lists. For example, O'Brien becomes 'O''Brien'. IndexOf over a
            // ToArray copy keeps each code only once.
            System.Collections.Generic.List<string> _items_ic_code = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> _items_unit_code = new System.Collections.Generic.List<string>();
            // With no rows, no query is built and the grid is left unchanged.
            if (this._rowData.Count > 0)
            {
                for (int _row = 0; _row < this._rowData.Count; _row++)
                {
                    string _ic_code = this._cellGet(_row, _g.d.ic_resource._ic_code).ToString().Replace("'", "''");
                    string _unit_code = this._cellGet(_row, _g.d.ic_resource._unit_code).ToString().Replace("'", "''");
                    if (Array.IndexOf<string>(_items_ic_code.ToArray(), "'" + _ic_code + "'") == -1)
                    {
                        _items_ic_code.Add("'" + _ic_code + "'");
                    }
                    if (Array.IndexOf<string>(_items_unit_code.ToArray(), "'" + _unit_code + "'") == -1)
                    {
                        _items_unit_code.Add("'" + _unit_code + "'");
                    }
                }

                MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
                StringBuilder __query = new StringBuilder();
                // The three selects are wrapped in one node element and sent as a single batch.
                // The results are read by position at 132 to 134, so the order of these appends
                // must stay the same as the order of those reads.
                __query.Append(MyLib._myGlobal._xmlHeader + "<node>");
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery("select " + _g.d.ic_unit_use._stand_value + "," + _g.d.ic_unit_use._divide_value + "," + _g.d.ic_unit_use._ic_code + "," + _g.d.ic_unit_use._code + " from " + _g.d.ic_unit_use._table + " where " + _g.d.ic_unit_use._ic_code + " in (" + string.Join(",", _items_ic_code.ToArray()) + ") "));
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery("select " + _g.d.ic_inventory._code + ", " + _g.d.ic_inventory._name_1 + ", " + _g.d.ic_inventory._cost_type + ", " + _g.d.ic_inventory._ic_serial_no + ", " + _g.d.ic_inventory._unit_type + ", " + _g.d.ic_inventory._item_type + ", " + _g.d.ic_inventory._unit_cost + " from " + _g.d.ic_inventory._table + " where " + _g.d.ic_inventory._code + " in (" + string.Join(",", _items_ic_code.ToArray()) + ") "));
                // The price formula rows are filtered to the same item codes and ordered by item,
                // unit, sale type and tax type.
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery("SELECT " + _g.d.ic_inventory_price_formula._ic_code + "," + _g.d.ic_inventory_price_formula._unit_code + "," + _g.d.ic_inventory_price_formula._sale_type + "," + _g.d.ic_inventory_price_formula._tax_type + "," + _g.d.ic_inventory_price_formula._price_0 + "," + _g.d.ic_inventory_price_formula._price_1 + "," + _g.d.ic_inventory_price_formula._price_2 + "," + _g.d.ic_inventory_price_formula._price_3 + "," + _g.d.ic_inventory_price_formula._price_4 + "," + _g.d.ic_inventory_price_formula._price_5 + "," + _g.d.ic_inventory_price_formula._price_6 + "," + _g.d.ic_inventory_price_formula._price_7 + "," + _g.d.ic_inventory_price_formula._price_8 + "," + _g.d.ic_inventory_price_formula._price_9 + " FROM " + _g.d.ic_inventory_price_formula._table + " WHERE " + _g.d.ic_inventory_price_formula._ic_code + " in (" + string.Join(",", _items_ic_code.ToArray()) + ") order by ic_code, unit_code, sale_type, tax_type"));
                __query.Append("</node>");
                string _q_function = __query.ToString();

                ArrayList _resultData = _myFrameWork._queryListGetData(MyLib._myGlobal._databaseName, _q_function);
                // When the result list is empty, no rows are filled.
                if (_resultData.Count > 0)
                {
                    DataTable __q_unit_use = ((DataSet)_resultData[0]).Tables[0];
                    DataTable __q_inventory = ((DataSet)_resultData[1]).Tables[0];
                    DataTable __q_inventory_price = ((DataSet)_resultData[2]).Tables[0];
                    for (int __row = 0; __row < this._rowData.Count; __row++)
                    {
                        // The code is read again here without escaping; the quote doubling happens
                        // inside each Select filter instead.
                        string __ic_code = this._cellGet(__row, _g.d.ic_resource._ic_code).ToString();
                        string __unit_code = "";
                        // An empty table yields null rather than a Select call, and both null and
                        // an empty match skip the inventory fill.
                        DataRow[] __find = (__q_inventory.Rows.Count == 0) ? null : __q_inventory.Select(" code = '" + __ic_code.Replace("'", "''") + "' ");
                        if (__find != null && __find.Length > 0)
                        {
                            this._cellUpdate(__row, _g.d.ic_resource._ic_name, __find[0][_g.d.ic_inventory._name_1].ToString(), false);
                            // The unit code used for the unit and price lookups below is taken
                            // from this inventory row's _unit_cost field. It stays empty when the
                            // item is not found.
                            __unit_code = __find[0][_g.d.ic_inventory._unit_cost].ToString();
                            this._cellUpdate(__row, _g.d.ic_trans_detail._item_type, MyLib._myGlobal._intPhase(__find[0][_g.d.ic_inventory._item_type].ToString()), false);
                            this._cellUpdate(__row, _g.d.ic_trans_detail._unit_code, __unit_code, false);
                        }
                        // Matches on both item code and the unit code found above; the first
                        // matching row supplies the factors.
                        __find = (__q_unit_use.Rows.Count == 0) ? null : __q_unit_use.Select(" ic_code= '" + __ic_code.Replace("'", "''") + "' AND code = '" + __unit_code.Replace("'", "''") + "' ");
                        if (__find != null && __find.Length > 0)
                        {
                            // The parsed values are cast to int and stored as int, which is the
                            // type GetItemDetailRow unboxes them as.
                            int __stand_value = (int)MyLib._myGlobal._intPhase(__find[0][_g.d.ic_unit_use._stand_value].ToString());
                            int __divide_value = (int)MyLib._myGlobal._intPhase(__find[0][_g.d.ic_unit_use._divide_value].ToString());
                            this._cellUpdate(__row, _g.d.ic_trans_detail._stand_value, __stand_value, false);
                            this._cellUpdate(__row, _g.d.ic_trans_detail._divide_value, __divide_value, false);
                        }
                        else
                        {
                            // Without a unit-use match, both factors default to 1, so the unit is
                            // treated as one standard unit.
                            this._cellUpdate(__row, _g.d.ic_trans_detail._stand_value, (int)1, false);
                            this._cellUpdate(__row, _g.d.ic_trans_detail._divide_value, (int)1, false);
                        }

                        // Only the first formula row for this item and unit is used.
                        DataRow[] __find2 = (__q_inventory_price.Rows.Count == 0) ? null : __q_inventory_price.Select(" ic_code= '" + __ic_code.Replace("'", "''") + "' AND unit_code = '" + __unit_code.Replace("'", "''") + "' ");
                        if (__find2 != null && __find2.Length > 0)
                        {
                            decimal __qty = (decimal)this._cellGet(__row, _g.d.ic_resource._qty);
                            string __price_0_formula = __find2[0][_g.d.ic_inventory_price_formula._price_0].ToString();
                            // The price-0 formula is the default, so a level outside 1 to 9 keeps
                            // it.
                            string __price_formula = __price_0_formula;
                            switch (this.priceLevel())
                            {
                                case 1: __price_formula = __find2[0][_g.d.ic_inventory_price_formula._price_1].ToString(); break;
                                case 2: __price_formula = __find2[0][_g.d.ic_inventory_price_formula._price_2].ToString(); break;
                                case 3: __price_formula = __find2[0][_g.d.ic_inventory_price_formula._price_3].ToString(); break;
                                case 4: __price_formula = __find2[0][_g.d.ic_inventory_price_formula._price_4].ToString(); break;
                                case 5: __price_formula = __find2[0][_g.d.ic_inventory_price_formula._price_5].ToString(); break;
                                case 6: __price_formula = __find2[0][_g.d.ic_inventory_price_formula._price_6].ToString(); break;
                                case 7: __price_formula = __find2[0][_g.d.ic_inventory_price_formula._price_7].ToString(); break;
                                case 8: __price_formula = __find2[0][_g.d.ic_inventory_price_formula._price_8].ToString(); break;
                                case 9: __price_formula = __find2[0][_g.d.ic_inventory_price_formula._price_9].ToString(); break;
                            }
                            // The quantity, the price-0 text parsed as a decimal, and the chosen
                            // level's formula text go to _calcFormulaPrice; only its _newPrice is
                            // written back, and it goes through the same price update flag as the
                            // other price writes.
                            _calcDiscountResultStruct __result = _g.g._calcFormulaPrice(__qty, MyLib._myGlobal._decimalPhase(__price_0_formula), __price_formula);
                            this._cellUpdate(__row, _g.d.ic_resource._price, __result._newPrice, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a constant 1, so the switch above always takes the price-1 formula.
        /// </summary>
        int priceLevel()
        {
            return 1;
        }

        /// <summary>
        /// Returns null when the row's item code is empty, so callers must check before use.
        /// </summary>
        public InventoryTransactionDetail GetItemDetailRow(int row)
        {
            string __item_code = this._cellGet(row, _g.d.ic_resource._ic_code).ToString();
            if(__item_code.Length>0)
            {
                InventoryTransactionDetail __temp = new InventoryTransactionDetail();
                __temp.item_code = __item_code;
                __temp.item_name = this._cellGet(row, _g.d.ic_resource._ic_name).ToString();
                __temp.unit_code = this._cellGet(row, _g.d.ic_resource._unit_code).ToString();
                __temp.wh_code = this._cellGet(row, _g.d.ic_resource._warehouse).ToString();
                __temp.shelf_code = this._cellGet(row, _g.d.ic_resource._location).ToString();
                // qty, price and sum_amount must be boxed decimals, or the unboxing casts throw.
                __temp.qty = (decimal)this._cellGet(row, _g.d.ic_resource._qty);
                __temp.price = (decimal)this._cellGet(row, _g.d.ic_resource._price);
                __temp.sum_amount = (decimal)this._cellGet(row, _g.d.ic_resource._sum_amount);
                // The factors are unboxed as int first and then widened, because _findRowDetail
                // stores them as int; unboxing them directly to decimal would throw.
                __temp.stand_value = (decimal)(int)this._cellGet(row, _g.d.ic_trans_detail._stand_value);
                __temp.divide_value = (decimal)(int)this._cellGet(row, _g.d.ic_trans_detail._divide_value);
                __temp.item_type = (int)this._cellGet(row, _g.d.ic_trans_detail._item_type);
                __temp.barcode = this._cellGet(row, _g.d.ic_trans_detail._barcode).ToString();
                __temp.tax_type = (int)this._cellGet(row, _g.d.ic_trans_detail._tax_type);
                return __temp;
            }
            return null;
        }
    }
}
