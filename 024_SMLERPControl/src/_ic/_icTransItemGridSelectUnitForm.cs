using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MyLib;

namespace SMLERPControl._ic
{
    /// <summary>
    /// Picks one of the units of an item (ic_unit_use of _itemCode, with its name and ratio); the
    /// unit in use (_lastCode) is the current row. A click or the OK button raises _selectUnitCode
    /// with mode 1 and the unit code, and closes the window; Escape closes it without a pick.
    /// </summary>
    public class _icTransItemGridSelectUnitForm : Form
    {
        public delegate void _selectUnitCodeEventHandler(int mode, string unitCode);
        public event _selectUnitCodeEventHandler _selectUnitCode;

        /// <summary>Item whose units are listed.</summary>
        public string _itemCode = "";
        /// <summary>Unit in use, selected when the list opens.</summary>
        public string _lastCode = "";
        /// <summary>Code, name, stand_value and divide_value of each unit of the item.</summary>
        public MyLib._myGrid _unitGrid;

        public _icTransItemGridSelectUnitForm()
        {
            _unitGrid = new MyLib._myGrid();
            _unitGrid.Dock = DockStyle.Fill;
            _unitGrid._isEdit = false;
            _unitGrid._addRowEnabled = false;
            _unitGrid._width_by_persent = true;
            _unitGrid._table_name = _g.d.ic_unit_use._table;
            _unitGrid._addColumn(_g.d.ic_unit_use._code, 1, 0, 25, false, false, true, false, "", "", "", "หน่วยนับ");
            _unitGrid._addColumn(_g.d.ic_unit._name_1, 1, 0, 35, false, false, true, false, "", "", "", "ชื่อหน่วยนับ");
            _unitGrid._addColumn(_g.d.ic_unit_use._stand_value, 3, 0, 20, false, false, true, false, "#,##0.####", "", "", "ตัวตั้ง");
            _unitGrid._addColumn(_g.d.ic_unit_use._divide_value, 3, 0, 20, false, false, true, false, "#,##0.####", "", "", "ตัวหาร");
            _unitGrid._calcPersentWidthToScatter();
            _unitGrid._mouseClick += delegate (object sender, GridCellEventArgs e) { _pick(e._row); };

            Button _ok = new Button();
            _ok.Text = _myGlobal._resource("ตกลง");
            _ok.Dock = DockStyle.Right;
            _ok.Width = 100;
            _ok.Click += delegate { _pick(_unitGrid._selectRow); };
            Panel _bottom = new Panel();
            _bottom.Dock = DockStyle.Bottom;
            // Mono leaves a button's Thai text undrawn while the button is lower than its text.
            _bottom.Height = Math.Max(32, TextRenderer.MeasureText(_ok.Text, _ok.Font).Height + 20);
            _bottom.Padding = new Padding(4);
            _bottom.Controls.Add(_ok);

            this.Controls.Add(_unitGrid);
            this.Controls.Add(_bottom);
            this.Size = new Size(480, 320);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
        }

        /// <summary>Reads the units of _itemCode; the row of _lastCode becomes the current one.</summary>
        public void _loadUnit()
        {
            DataSet _data = _queryParameter._query(_myGlobal._databaseName,
                "select " + _g.d.ic_unit_use._table + "." + _g.d.ic_unit_use._code + "," + _g.d.ic_unit._table + "." + _g.d.ic_unit._name_1 + ","
                + _g.d.ic_unit_use._table + "." + _g.d.ic_unit_use._stand_value + "," + _g.d.ic_unit_use._table + "." + _g.d.ic_unit_use._divide_value
                + " from " + _g.d.ic_unit_use._table + " left join " + _g.d.ic_unit._table + " on " + _g.d.ic_unit._table + "." + _g.d.ic_unit._code + "=" + _g.d.ic_unit_use._table + "." + _g.d.ic_unit_use._code
                + " where " + _g.d.ic_unit_use._table + "." + _g.d.ic_unit_use._ic_code + "=? order by " + _g.d.ic_unit_use._table + "." + _g.d.ic_unit_use._stand_value + "/(case when " + _g.d.ic_unit_use._table + "." + _g.d.ic_unit_use._divide_value + "=0 then 1 else " + _g.d.ic_unit_use._table + "." + _g.d.ic_unit_use._divide_value + " end)," + _g.d.ic_unit_use._table + "." + _g.d.ic_unit_use._code,
                _itemCode ?? "");
            if (_data.Tables.Count > 0)
            {
                _unitGrid._loadFromDataTable(_data.Tables[0]);
            }
            else
            {
                _unitGrid._clear();
            }
            int _row = _unitGrid._findData(0, _lastCode ?? "");
            if (_unitGrid._rowData.Count > 0)
            {
                _unitGrid._selectRow = (_row == -1) ? 0 : _row;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _loadUnit();
            _unitGrid.Focus();
        }

        void _pick(int row)
        {
            if (row < 0 || row >= _unitGrid._rowData.Count)
            {
                return;
            }
            string _unitCode = _unitGrid._cellGet(row, 0).ToString();
            this.Close();
            if (_selectUnitCode != null)
            {
                _selectUnitCode(1, _unitCode);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            if (keyData == Keys.Enter)
            {
                _pick(_unitGrid._selectRow);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
