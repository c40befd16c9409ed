/*
 * A header screen for the packing-size document, with a doc-number box and a read-only doc date.
 * Searching from the doc-number box opens a maximized purchase-document search dialog. The dialog
 * is built on first use and reused afterwards. A mouse click or Enter on a result closes the
 * dialog, fills both fields from that row, and raises SelectedPurchaseDocumentEventArgs with the
 * chosen doc number.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxveNex.QualityControl
{
    public class ICQCPurchaesPackingSizeSplitScreenTop : MyLib._myScreen
    {
        MyLib._myTextBox searchTextbox;
        MyLib._searchDataFull searchData;

        public ICQCPurchaesPackingSizeSplitScreenTop()
        {
            this._table_name = _g.d.ic_qc_purchase_packing_size._table;
            this._addTextBox(0, 0, 1, 1, _g.d.ic_qc_purchase_packing_size._doc_no, 1, 10, 1, true, false);
            this._addDateBox(1, 0, 1, 1, _g.d.ic_qc_purchase_packing_size._doc_date, 1, true);
            // The date cannot be typed, so it changes only through searchDataSelected.
            this._enabedControl(_g.d.ic_qc_purchase_packing_size._doc_date, false);
            this._textBoxSearch += ICQCPurchaesPackingSizeSplitScreenTop__textBoxSearch;
        }

        void ICQCPurchaesPackingSizeSplitScreenTop__textBoxSearch(object sender)
        {
            // Setup runs only on the first search. Later searches reuse the same form, filter and
            // handlers, so the handlers are never attached twice.
            if (this.searchData == null)
            {


                this.searchData = new MyLib._searchDataFull();

                this.searchData.Load += (s, e) =>
                {
                    // Reloads the result list when the search form loads.
                    this.searchData._dataList._refreshData();
                };
                this.searchData._dataList._loadViewFormat(_g.g._search_screen_purchase, MyLib._myGlobal._userSearchScreenGroup,false);
                this.searchData._dataList._gridData._addColumn(_g.d.ic_trans._table + "." + _g.d.ic_trans._trans_flag, 2, 0, 0,false,true);
                // Keeps only documents whose trans_flag is one of the three listed transaction
                // types. A document must also have at least one detail line whose item has
                // qc_product = 1 and total_qty > 0, and which has no ic_qc_lab row matching on
                // doc, item, lot and line number.
                this.searchData._dataList._extraWhere =  _g.d.ic_trans._trans_flag  + " in (" 
                                                            + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ซื้อ_ไม่แยกสต๊อก).ToString() + "," 
                                                            + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.คืนสินค้าและบริการ).ToString() + ","
                                                            + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ซื้อ_ยังไม่บันทึกของเข้า).ToString()  +")" +
                    @"  and exists (
    select doc_no, trans_flag, item_code, item_name, qty, unit_code from(
        select doc_no, trans_flag, item_code, item_name, qty, unit_code
        from ic_trans_detail
        join ic_inventory on ic_inventory.code = ic_trans_detail.item_code
        where trans_flag in (12, 310, 60)  and ic_inventory.qc_product = 1 and total_qty > 0 
        and not exists(
            select doc_no from ic_qc_lab where ic_qc_lab.doc_ref = ic_trans_detail.doc_no and ic_qc_lab.item_code = ic_trans_detail.item_code
            and ic_trans_detail.lot_number_1 = ic_qc_lab.lot_number
            AND ic_trans_detail.line_number = ic_qc_lab.doc_line_number 
        )
    ) as d where d.doc_no = ic_trans.doc_no and d.trans_flag = ic_trans.trans_flag	) ";
                // A click and an Enter press lead to the same result: the dialog closes, then the
                // row is selected.
                this.searchData._dataList._gridData._mouseClick += this._gridData__mouseClick;
                this.searchData._searchEnterKeyPress += SearchData__searchEnterKeyPress;
                this.searchData.WindowState = FormWindowState.Maximized;
            }
            this.searchData.ShowDialog(this);
        }
        void SearchData__searchEnterKeyPress(MyLib._myGrid sender, int row)
        {
            this.searchData.Close();

            this.searchDataSelected(row);


        }
        void _gridData__mouseClick(object sender, MyLib.GridCellEventArgs e)
        {
            this.searchData.Close();

            this.searchDataSelected(e._row);
        }

        public delegate void SelectedPurchaseDocument(string docNo);

        [Browsable(true),Category("MyEvent")]
        public event SelectedPurchaseDocument SelectedPurchaseDocumentEventArgs;

        public void searchDataSelected(int row)
        {
            // The cells are read by table-qualified column names. The casts expect a string doc
            // number and a DateTime date in that row.
            string docNo = (string)this.searchData._dataList._gridData._cellGet(row, _g.d.ic_trans._table + "." + _g.d.ic_trans._doc_no);
            DateTime docDate = (DateTime)this.searchData._dataList._gridData._cellGet(row, _g.d.ic_trans._table + "." + _g.d.ic_trans._doc_date);
           
            this._setDataStr(_g.d.ic_qc_purchase_packing_size._doc_no, docNo);
            this._setDataDate(_g.d.ic_qc_purchase_packing_size._doc_date, docDate);

            this.DisplaySearchData(docNo);
        }

        /// <summary>
        /// Only raises the event and leaves the screen fields untouched. With no subscriber,
        /// nothing happens.
        /// </summary>
        public void DisplaySearchData(string docNo)
        {
            if (this.SelectedPurchaseDocumentEventArgs != null)
            {
                this.SelectedPurchaseDocumentEventArgs(docNo);
            }
        }
    }
}
