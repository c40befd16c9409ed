/*
 * Lists the item, warehouse and shelf combinations that have a non-zero quantity up to a date in a
 * warehouse and shelf that the given stock-count documents counted, but that those documents do
 * not contain themselves. The constructor stores the condition screen, the quoted document list
 * and the date, builds the result grid and a close button, and then calls _loadData at once, so
 * the dialog opens already filled. _loadData turns the quoted list into a string array, builds a
 * single SQL statement, and binds the date and then that array twice.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MyLib;

namespace SMLERPControl
{
    /// <summary>
    /// The items that have a stock balance at the date in the warehouses and shelves counted by
    /// the stock-count documents, but that none of those documents counted: the auto-adjust does
    /// not touch them.
    /// </summary>
    public class _stockAutoAdjustProductNotFoundForm : Form
    {
        /// <summary>Item, name, warehouse, shelf and balance of each item not counted.</summary>
        public MyLib._myGrid _resultGrid;
        protected MyLib._myScreen _conditionScreen;
        protected string _docNoPack;
        protected DateTime _dateEnd;

        public _stockAutoAdjustProductNotFoundForm(MyLib._myScreen conditionScreen, string docNoPack, DateTime dateEnd)
        {
            this._conditionScreen = conditionScreen;
            // A null list becomes "", so _loadData always has a string to pass to _unpackCodes.
            this._docNoPack = docNoPack ?? "";
            this._dateEnd = dateEnd;

            _resultGrid = new MyLib._myGrid();
            _resultGrid.Dock = DockStyle.Fill;
            _resultGrid._isEdit = false;
            _resultGrid._addRowEnabled = false;
            _resultGrid._width_by_persent = true;
            _resultGrid._table_name = _g.d.ic_resource._table;
            _resultGrid._addColumn(_g.d.ic_resource._ic_code, 1, 0, 20, false, false, true, false, "", "", "", "รหัสสินค้า");
            _resultGrid._addColumn(_g.d.ic_resource._ic_name, 1, 0, 35, false, false, true, false, "", "", "", "ชื่อสินค้า");
            // wh_code and shelf_code are the same names as the aliases in the query of _loadData.
            _resultGrid._addColumn("wh_code", 1, 0, 15, false, false, true, false, "", "", "", "คลัง");
            _resultGrid._addColumn("shelf_code", 1, 0, 15, false, false, true, false, "", "", "", "ที่เก็บ");
            _resultGrid._addColumn(_g.d.ic_resource._balance_qty, 3, 0, 15, false, false, true, false, "#,##0.00", "", "", "คงเหลือ");
            _resultGrid._calcPersentWidthToScatter();

            Button _close = new Button();
            _close.Text = _myGlobal._resource("ปิด");
            _close.Dock = DockStyle.Right;
            _close.Width = 100;
            _close.Click += delegate { this.Close(); };
            Panel _bottom = new Panel();
            _bottom.Dock = DockStyle.Bottom;
            // Mono leaves a button's Thai text undrawn while the button is lower than its text.
            _bottom.Height = Math.Max(32, TextRenderer.MeasureText(_close.Text, _close.Font).Height + 20);
            _bottom.Padding = new Padding(4);
            _bottom.Controls.Add(_close);

            this.Controls.Add(_resultGrid);
            this.Controls.Add(_bottom);
            this.Text = _myGlobal._resource("สินค้าที่ไม่ได้ตรวจนับ");
            this.Size = new Size(720, 480);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            // The rows are read here, before the caller's ShowDialog, so the grid is never shown
            // empty while it waits for the query.
            this._loadData();
        }

        /// <summary>Reads the items not counted into _resultGrid.</summary>
        public void _loadData()
        {
            string[] _docNo = _queryParameter._unpackCodes(_docNoPack);
            string _detail = _g.d.ic_trans_detail._table + ".";
            // Per row: calc_flag × qty × unit ratio, where the ratio is stand_value/divide_value,
            // or 1 when divide_value is null or 0. For example, calc_flag 1, qty 2, stand_value 12
            // and divide_value 1 add 24; the same row with calc_flag -1 subtracts 24.
            string _qty = "sum(" + _detail + _g.d.ic_trans_detail._calc_flag + "*" + _detail + _g.d.ic_trans_detail._qty + "*(case when coalesce(" + _detail + _g.d.ic_trans_detail._divide_value + ",0)=0 then 1 else " + _detail + _g.d.ic_trans_detail._stand_value + "/" + _detail + _g.d.ic_trans_detail._divide_value + " end))";
            // Correlated subquery over the detail rows (alias c) of the ticked count documents. It
            // is used twice, and each use appends its own matching conditions.
            string _counted = "select 1 from " + _g.d.ic_trans_detail._table + " as c where c." + _g.d.ic_trans_detail._doc_no + "=any(?) and c." + _g.d.ic_trans_detail._trans_flag + "=" + _stockAutoAdjustControl._stockCountTransFlag;
            // The exists clause keeps only warehouse and shelf pairs that some count row covers,
            // while not exists drops items counted in that same pair. having drops zero totals.
            // The left join keeps items with no ic_inventory row, whose name is then null, and max
            // gives one name per group.
            string _query = "select " + _detail + _g.d.ic_trans_detail._item_code + " as ic_code,max(" + _g.d.ic_inventory._table + "." + _g.d.ic_inventory._name_1 + ") as ic_name,"
                + _detail + _g.d.ic_trans_detail._wh_code + " as wh_code," + _detail + _g.d.ic_trans_detail._shelf_code + " as shelf_code," + _qty + " as balance_qty"
                + " from " + _g.d.ic_trans_detail._table + " left join " + _g.d.ic_inventory._table + " on " + _g.d.ic_inventory._table + "." + _g.d.ic_inventory._code + "=" + _detail + _g.d.ic_trans_detail._item_code
                + " where " + _detail + _g.d.ic_trans_detail._last_status + "=0 and " + _g._icInfoFlag._allFlagQty + " and " + _detail + _g.d.ic_trans_detail._doc_date_calc + "<=?"
                + " and exists (" + _counted + " and c." + _g.d.ic_trans_detail._wh_code + "=" + _detail + _g.d.ic_trans_detail._wh_code + " and c." + _g.d.ic_trans_detail._shelf_code + "=" + _detail + _g.d.ic_trans_detail._shelf_code + ")"
                + " and not exists (" + _counted + " and c." + _g.d.ic_trans_detail._item_code + "=" + _detail + _g.d.ic_trans_detail._item_code + " and c." + _g.d.ic_trans_detail._wh_code + "=" + _detail + _g.d.ic_trans_detail._wh_code + " and c." + _g.d.ic_trans_detail._shelf_code + "=" + _detail + _g.d.ic_trans_detail._shelf_code + ")"
                + " group by " + _detail + _g.d.ic_trans_detail._item_code + "," + _detail + _g.d.ic_trans_detail._wh_code + "," + _detail + _g.d.ic_trans_detail._shelf_code
                + " having " + _qty + "<>0 order by ic_code,wh_code,shelf_code";
            // The parameter order follows the placeholders: doc_date_calc <= ? first, then the
            // any(?) of exists and then the any(?) of not exists. .Date drops the time of day.
            DataSet _data = _queryParameter._query(_myGlobal._databaseName, _query, _dateEnd.Date, _docNo, _docNo);
            // When there is no result table, the grid is cleared so that no earlier rows stay on
            // screen.
            if (_data.Tables.Count > 0)
            {
                _resultGrid._loadFromDataTable(_data.Tables[0]);
            }
            else
            {
                _resultGrid._clear();
            }
        }
    }
}
