using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MyLib;

namespace PelraTec
{
    /// <summary>
    /// Picks stock-count documents (ic_trans rows of the counted-stock flag) within the condition
    /// that applyFilter gives (the date range of StockCountSelecteScreen). The user ticks one or
    /// more rows and presses the button, or presses Enter on one row; the window then closes with
    /// DialogResult.Yes and _selectList gives the chosen numbers joined by commas ("SC001,SC002").
    /// </summary>
    public class _searchStockCountForm : _searchDataFull
    {
        List<string> _chosenDocNo = new List<string>();
        string _docNoColumn = _g.d.ic_trans._table + "." + _g.d.ic_trans._doc_no;

        public _searchStockCountForm()
        {
            this._dataList._loadViewFormat(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.คลัง_ปรับปรุง_ขาด_เกิน), _myGlobal._userSearchScreenGroup, true);
            this._dataList._extraWhere2 = _g.d.ic_trans._table + "." + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.คลัง_ปรับปรุง_ขาด_เกิน);
            this.StartPosition = FormStartPosition.CenterParent;
            this.BottomPanel = true;
            this.processAction += new Action(_searchStockCountForm_processAction);
            this._searchEnterKeyPress += new SearchEnterKeyPressEventHandler(_searchStockCountForm__searchEnterKeyPress);
        }

        /// <summary>SQL condition on ic_trans that the listed documents must meet.</summary>
        public void applyFilter(string where)
        {
            this._dataList._extraWhere = where;
        }

        /// <summary>The chosen document numbers, joined by commas.</summary>
        public string _selectList()
        {
            return string.Join(",", this._chosenDocNo.ToArray());
        }

        void _searchStockCountForm_processAction()
        {
            // The ticked rows (kept across pages), else the current row.
            this._chosenDocNo.Clear();
            _myGrid _selected = this._dataList._selectedGrid;
            for (int _row = 0; _row < _selected._rowData.Count; _row++)
            {
                this._chosenDocNo.Add(_selected._cellGet(_row, this._docNoColumn).ToString());
            }
            if (this._chosenDocNo.Count == 0 && this._dataList._gridData._selectRow >= 0 && this._dataList._gridData._selectRow < this._dataList._gridData._rowData.Count)
            {
                this._chosenDocNo.Add(this._dataList._gridData._cellGet(this._dataList._gridData._selectRow, this._docNoColumn).ToString());
            }
            if (this._chosenDocNo.Count > 0)
            {
                this.DialogResult = DialogResult.Yes;
            }
        }

        void _searchStockCountForm__searchEnterKeyPress(_myGrid sender, int row)
        {
            this._chosenDocNo.Clear();
            this._chosenDocNo.Add(sender._cellGet(row, this._docNoColumn).ToString());
            this.DialogResult = DialogResult.Yes;
        }
    }
}
