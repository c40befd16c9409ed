/*
 * Shows a grid of per-unit price formulas for one item: a unit code column, ten price columns and
 * a sale-type combo column. Its host supplies the unit type, item code, item name and default unit
 * code through four events. Pressing F4 opens a modal unit picker, and the picked code is written
 * back into the selected row's unit column. An insert check decides from the price columns whether
 * a row counts for insertion.
 */
using System;
using System.Windows.Forms;


using MyLib;
using SMLERPControl;
using SMLERPControl._ic;

namespace LordeRio
{
    public class _icPriceFormulaGrid : _myGrid
    {
        public _icTransItemGridSelectUnitForm _icTransItemGridSelectUnit = new _icTransItemGridSelectUnitForm();
        /// <summary>
        /// Combo entries for the sale-type column; a stored selection is used as an index into this
        /// array.
        /// </summary>
        object[] _sale_type = new object[] { "ไม่เลือก", "ขายสด", "ขายเชื่อ" };

        public event GetUnitTypeEventHandler GetUnitType;
        public event GetItemDescEventHandler GetItemDesc;
        public event GetItemCodeEventHandler GetItemCode;
        public event GetUnitCodeEventHandler GetUnitCode;

        public _icPriceFormulaGrid() : base()
        {
            _width_by_persent = true;

            _table_name = _g.d.ic_inventory_price_formula._table;
            _addColumn(_g.d.ic_inventory_price_formula._unit_code, 1, 0, 10, false, false); //0
            _addColumn(_g.d.ic_inventory_price_formula._price_0, 1, 0, 10, true, false); //1
            _addColumn(_g.d.ic_inventory_price_formula._price_1, 1, 0, 10, true, false); //2
            _addColumn(_g.d.ic_inventory_price_formula._price_2, 1, 0, 10, true, false); //3
            _addColumn(_g.d.ic_inventory_price_formula._price_3, 1, 0, 10, true, false); //4
            _addColumn(_g.d.ic_inventory_price_formula._price_4, 1, 0, 10, true, false); //5
            _addColumn(_g.d.ic_inventory_price_formula._price_5, 1, 0, 10, true, false); //6
            _addColumn(_g.d.ic_inventory_price_formula._price_6, 1, 0, 10, true, false); //7
            _addColumn(_g.d.ic_inventory_price_formula._price_7, 1, 0, 10, true, false); //8
            _addColumn(_g.d.ic_inventory_price_formula._price_8, 1, 0, 10, true, false); //9
            _addColumn(_g.d.ic_inventory_price_formula._price_9, 1, 0, 10, true, false); //10
            _addColumn(_g.d.ic_inventory_price_formula._sale_type, 10, 0, 10, true, false); //11

            this._columnExtraWord(_g.d.ic_inventory_price_formula._unit_code, "(F4)");
            // Handlers are wired only at run time, so the designer can build the grid without
            // raising these events.
            if (this.DesignMode == false)
            {
                this._cellComboBoxGet += new CellComboBoxItemGetDisplay(_icPriceFormulaGrid__cellComboBoxGet);
                this._cellComboBoxItem += new CellComboBoxItemEventHandler(_icPriceFormulaGrid__cellComboBoxItem);

                this._icTransItemGridSelectUnit._selectUnitCode += new _icTransItemGridSelectUnitForm._selectUnitCodeEventHandler(_icTransItemGridSelectUnit__selectUnitCode);
                this._afterAddRow += new AfterAddRowEventHandler(_icPriceFormulaGrid__afterAddRow);
                this._queryForInsertCheck += new QueryForInsertCheckEventHandler(_icPriceFormulaGrid__queryForInsertCheck);
            }
            // Run after all columns are added, because widths are set as percentages.
            this._calcPersentWidthToScatter();

            this.Invalidate();
        }

        /// <summary>
        /// For the SINGHA OEM, a row counts only when price_1 is non-blank; otherwise only a
        /// non-blank price_0 counts.
        /// </summary>
        bool _icPriceFormulaGrid__queryForInsertCheck(_myGrid sender, int row)
        {
            if (MyLib._myGlobal._OEMVersion.Equals("SINGHA"))
            {
                if (this._cellGet(row, _g.d.ic_inventory_price_formula._price_1).ToString().Trim().Length == 0 && this._cellGet(row, _g.d.ic_inventory_price_formula._price_1).ToString().Trim().Length == 0)
                {
                    return false;
                }
                return true;
            }
            else
            {
                return this._cellGet(row, _g.d.ic_inventory_price_formula._price_0).ToString().Trim().Length > 0;
            }
        }

        /// <summary>
        /// Pre-fills the unit code of a new row from the host's GetUnitCode handler; with no
        /// handler the cell is left as it was.
        /// </summary>
        void _icPriceFormulaGrid__afterAddRow(object sender, int row)
        {
            if (this.GetUnitCode != null)
            {
                string unit_code = this.GetUnitCode(this);
                this._cellUpdate(_selectRow, _g.d.ic_inventory_price_formula._unit_code, unit_code, false);
            }
        }

        /// <summary>
        /// Callback from the unit picker. Only mode 1 is applied, and the row bound check skips the
        /// write when the selected row no longer exists.
        /// </summary>
        void _icTransItemGridSelectUnit__selectUnitCode(int mode, string unitCode)
        {
            if (mode == 1 && _selectRow < this._rowData.Count)
            {
                this._cellUpdate(_selectRow, _g.d.ic_inventory_price_formula._unit_code, unitCode, false);
            }
        }

        object[] _icPriceFormulaGrid__cellComboBoxItem(object sender, int row, int column)
        {
            return _sale_type;
        }

        /// <summary>
        /// A select value of -1 falls back to index 0, so an unset cell shows the first entry.
        /// </summary>
        string _icPriceFormulaGrid__cellComboBoxGet(object sender, int row, int column, string columnName, int select)
        {
            return _sale_type[select == -1 ? 0 : select].ToString();
        }

        /// <summary>
        /// F4 matches the "(F4)" hint on the unit column; returning true stops the base grid from
        /// handling the key too.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F4)
            {
                this._selectUnitCode();

                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Gathers item details from the host handlers; any missing handler leaves its default, so
        /// with no GetUnitType handler the type stays 0.
        /// </summary>
        void _selectUnitCode()
        {
            int getUnitType = 0;
            string itemName = "";
            string itemCode = "";

            if (this.GetUnitType != null)
                getUnitType = this.GetUnitType(this);
            if (this.GetItemDesc != null)
                itemName = this.GetItemDesc(this);
            if (this.GetItemCode != null)
                itemCode = this.GetItemCode(this);
            // A unit type of 0 shows a message and returns without opening the picker.
            if (getUnitType == 0)
            {
                MessageBox.Show(itemName + " : สินค้านี้มีหน่วยนับเดียว");
                return;
            }


            // The current unit code is passed to the picker as its last code.
            string oldUnitCode = this._cellGet(_selectRow, _g.d.ic_inventory_price_formula._unit_code).ToString();

            _icTransItemGridSelectUnit._itemCode = itemCode;
            _icTransItemGridSelectUnit._lastCode = oldUnitCode;
            _icTransItemGridSelectUnit.Text = itemName;
            // Modal call; the chosen unit arrives through the _selectUnitCode handler wired in the
            // constructor, not as a return value.
            _icTransItemGridSelectUnit.ShowDialog();
        }
    }
}
