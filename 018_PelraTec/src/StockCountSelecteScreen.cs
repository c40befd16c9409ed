/*
 * Lets the user pick a stock-count document by number, limited to documents dated within a chosen
 * range. The two date boxes start at today and are reset to today after a clear. Searching the
 * document number box opens a dialog filtered to that range. Its selection is copied into the box
 * only when the dialog returns Yes.
 */
using System;
using System.Windows.Forms;
using MyLib;

namespace PelraTec
{
    public class StockCountSelecteScreen : _myScreen
    {
        public StockCountSelecteScreen()
        {
            this._maxColumn = 2;
            this._table_name = _g.d.ic_resource._table;

            this._addDateBox(0, 0, 1, 1, _g.d.ic_resource._date_begin, 1, true);
            this._addDateBox(0, 1, 1, 1, _g.d.ic_resource._date_end, 1, true);
            this._addTextBox(1, 0, 1, 2, _g.d.ic_resource._doc_no, 2, 255, 1, true, false);

            this._textBoxSearch += new TextBoxSearchHandler(StockCountSelecteScreen__textBoxSearch);
            this._afterClear += new AfterClearHandler(StockCountSelecteScreen__afterClear);

            this._setDataDate(_g.d.ic_resource._date_begin, DateTime.Now);
            this._setDataDate(_g.d.ic_resource._date_end, DateTime.Now);
        }

        /// <summary>
        /// Restores today in both dates after a clear, so the range is never left empty for the
        /// next search.
        /// </summary>
        void StockCountSelecteScreen__afterClear(object sender)
        {
            this._setDataDate(_g.d.ic_resource._date_begin, DateTime.Now);
            this._setDataDate(_g.d.ic_resource._date_end, DateTime.Now);
        }

        void StockCountSelecteScreen__textBoxSearch(object sender)
        {
            MyLib._myTextBox __myTextBox = (MyLib._myTextBox)sender;
            if (__myTextBox._name.Equals(_g.d.ic_resource._doc_no))
            {

                // The filter compares ic_trans.doc_date with the two dates as read when the search
                // starts, and BETWEEN includes both end dates. A changed range therefore takes
                // effect only on the next search.
                String whereDateTime = " ic_trans.doc_date between " + this._getDataStrQuery(_g.d.ic_resource._date_begin) + " and " + this._getDataStrQuery(_g.d.ic_resource._date_end) + " ";
                _searchStockCountForm __searchStockCount = new _searchStockCountForm();
                // The title shows both dates as dd/MM/yyyy, so the user sees which range the list
                // covers.
                __searchStockCount.Text = String.Format("เอกสารจากวันที่ {0} ถึงวันที่ {1}", this._getDataDate(_g.d.ic_resource._date_begin).ToString("dd/MM/yyyy"), this._getDataDate(_g.d.ic_resource._date_end).ToString("dd/MM/yyyy"));
                __searchStockCount.applyFilter(whereDateTime);
                // Any result other than Yes leaves the document number box unchanged.
                if (__searchStockCount.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                {
                    string docNo = __searchStockCount._selectList();
                    this._setDataStr(_g.d.ic_resource._doc_no, docNo);
                }
            }
        }
    }
}
