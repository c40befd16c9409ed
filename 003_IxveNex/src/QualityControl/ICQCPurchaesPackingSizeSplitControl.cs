/*
 * Links a document picker at the top to a product grid and a container grid, so picking a purchase
 * document loads its items awaiting QC packing sizes and edits in either grid stay in step. The
 * constructor hooks four handlers: document selection queries the database and adds one
 * _purchaseProductPackingSize per result row to the product grid; selecting a product row shows
 * that row's containers; editing a container pushes its packing size back to the product grid; and
 * changing a same-size product's packing size updates its data object and redisplays the
 * containers. Each product row carries its data object in a "package_data" cell, which both grids
 * work from.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MyLib;

namespace IxveNex.QualityControl {
    public partial class ICQCPurchaesPackingSizeSplitControl : UserControl {
        public ICQCPurchaesPackingSizeSplitControl() {
            InitializeComponent();
            // The handlers are attached only after InitializeComponent, because the child controls
            // they hang on are created there.
            this.icqcPurchaesPackingSizeSplitScreenTop1.SelectedPurchaseDocumentEventArgs += new ICQCPurchaesPackingSizeSplitScreenTop.SelectedPurchaseDocument(IcqcPurchaesPackingSizeSplitScreenTop1_SelectedPurchaseDocumentEventArgs);
            this.icqcPurchaesPackingSizeSplitProductGrid1.AfterPackageSizeUpdatedEventArgs += new ICQCPurchaesPackingSizeSplitProductGrid.AfterPackingSizeUpdated(IcqcPurchaesPackingSizeSplitProductGrid1_AfterPackageSizeUpdatedEventArgs);
            this.icqcPurchaesPackingSizeSplitProductGrid1._afterSelectRow += new AfterSelectRowEventHandler(IcqcPurchaesPackingSizeSplitProductGrid1__afterSelectRow);
            this.icqcPurchaesPackingSizeSplitContainerGrid1._alterCellUpdate += new AfterCellUpdateEventHandler(IcqcPurchaesPackingSizeSplitContainerGrid1__alterCellUpdate);
        }
        /// <summary>
        /// Clears the header and both grids; the event subscriptions stay in place, so the control
        /// can be reused for another document.
        /// </summary>
        public void ClearScreen() {
            this.icqcPurchaesPackingSizeSplitScreenTop1._clear();
            this.icqcPurchaesPackingSizeSplitProductGrid1._clear();
            this.icqcPurchaesPackingSizeSplitContainerGrid1._clear();
        }
        /// <summary>
        /// The column argument is not used, so an edit to any cell of a container row re-reads that
        /// row's packing size and sends it, with the container grid's _docRow and the container
        /// row, to the product grid.
        /// </summary>
        void IcqcPurchaesPackingSizeSplitContainerGrid1__alterCellUpdate(object sender, int row, int column) {
            decimal _weight = (decimal)this.icqcPurchaesPackingSizeSplitContainerGrid1._cellGet(row, _g.d.ic_qc_purchase_packing_size_container._packing_size);
            this.icqcPurchaesPackingSizeSplitProductGrid1.UpdateProductConatinerWeight(this.icqcPurchaesPackingSizeSplitContainerGrid1._docRow, row, _weight);
        }
        void IcqcPurchaesPackingSizeSplitProductGrid1__afterSelectRow(object sender, int row) {
            // Skips -1 (no selection) and any index at or past _rowData.Count; with three items
            // loaded, rows 0 to 2 show containers and row 3 does nothing.
            if (row != -1 && row < this.icqcPurchaesPackingSizeSplitProductGrid1._rowData.Count) {
                _purchaseProductPackingSize _packageData = (_purchaseProductPackingSize)this.icqcPurchaesPackingSizeSplitProductGrid1._cellGet(row, "package_data");
                this.icqcPurchaesPackingSizeSplitContainerGrid1.DisplayContainer(row, _packageData);
            }
        }
        /// <summary>
        /// Runs after a product row's packing size changes; it reads the size, same_size flag, unit
        /// and data object from that same row.
        /// </summary>
        void IcqcPurchaesPackingSizeSplitProductGrid1_AfterPackageSizeUpdatedEventArgs(int row) {
            decimal _pack_size = (decimal)this.icqcPurchaesPackingSizeSplitProductGrid1._cellGet(row, _g.d.ic_qc_purchase_packing_size_item._packing_size);
            bool _sameSize = this.icqcPurchaesPackingSizeSplitProductGrid1._cellGet(row, _g.d.ic_qc_purchase_packing_size_item._same_size).ToString().Equals("1");
            string _unitCode = this.icqcPurchaesPackingSizeSplitProductGrid1._cellGet(row, _g.d.ic_qc_purchase_packing_size_item._unit_code).ToString();
            _purchaseProductPackingSize _list = (_purchaseProductPackingSize)this.icqcPurchaesPackingSizeSplitProductGrid1._cellGet(row, "package_data");

            // When same_size is not "1", nothing is pushed to the containers, so they keep their
            // own sizes.
            if (_sameSize) { 
                _list.UpdateWeightSameSize(_pack_size, _unitCode);
                // refresh
                this.icqcPurchaesPackingSizeSplitContainerGrid1.DisplayContainer(row, _list); 
            }
        }
        void IcqcPurchaesPackingSizeSplitScreenTop1_SelectedPurchaseDocumentEventArgs(string docNo) {
            // Picks detail lines of trans_flag 12, 310 or 60 whose item has qc_product = 1 and
            // total_qty > 0. It leaves out lines already in ic_qc_lab (same doc, item, lot and
            // line number) and lines already in ic_qc_purchase_packing_size_item (same doc, item
            // and lot). total_qty comes back as the container count, and same_size is always 1.
            // Single quotes in docNo are doubled and null becomes an empty string.
            string _sqlGetDocDetail = " select doc_no, trans_flag, item_code, item_name, qty, unit_code, " + _g.d.ic_trans_detail._lot_number_1 + " as lot_number," +
                (_g.d.ic_trans_detail._mfn_name) + "," + _g.d.ic_trans_detail._mfd_date + "," + _g.d.ic_trans_detail._date_expire + "," + _g.d.ic_trans_detail._total_qty +" as "+ _g.d.ic_qc_purchase_packing_size_item._total_container +", 1 as same_size " +
                                       " from ( " +
                                       "       select doc_no, trans_flag, item_code, item_name, qty, unit_code, " + _g.d.ic_trans_detail._lot_number_1 + "," + _g.d.ic_trans_detail._mfn_name + "," + _g.d.ic_trans_detail._mfd_date + "," + _g.d.ic_trans_detail._date_expire + "," + _g.d.ic_trans_detail._total_qty +
                                       "       from ic_trans_detail " +
                                       "       join ic_inventory on ic_inventory.code = ic_trans_detail.item_code" +
                                       "       where trans_flag in (12, 310, 60) " +
                                       " and ic_inventory.qc_product = 1 and total_qty > 0 " +
                                       " and not exists( " +
                                       "           select doc_no from ic_qc_lab where ic_qc_lab.doc_ref = ic_trans_detail.doc_no and ic_qc_lab.item_code = ic_trans_detail.item_code " +
                                       "           and ic_trans_detail.lot_number_1 = ic_qc_lab.lot_number " +
                                       "            and ic_qc_lab.doc_line_number = ic_trans_detail.line_number \r\n        )" +
                                       " and not exists( \r\n select doc_no " +
                                       "             from ic_qc_purchase_packing_size_item  as qcpsi " +
                                       "             where qcpsi.doc_no = ic_trans_detail.doc_no and qcpsi.item_code = ic_trans_detail.item_code " +
                                       "             and qcpsi.lot_number = ic_trans_detail.lot_number_1 " +
                                       "     )	" +
                                       " ) as d where d.doc_no = '" + (docNo ?? "").Replace("'", "''") + "' ";
       DataSet _result = new _myFrameWork()._queryShort(_sqlGetDocDetail);
       // If the query returns no table, the grids keep whatever they showed before.
       if (_result.Tables.Count > 0) {
           // Empties both lists so the items and containers of the previous document are not
           // left on show, nor saved under this one.
           icqcPurchaesPackingSizeSplitProductGrid1._clear();
           icqcPurchaesPackingSizeSplitContainerGrid1._clear();
               foreach (DataRow _dr in _result.Tables[0].Rows) {
                   string _itemCode = _dr[_g.d.ic_qc_purchase_packing_size_item._item_code].ToString();
                   string _lotNumber = _dr[_g.d.ic_qc_purchase_packing_size_item._lot_number].ToString();
                   // The line's total_qty, returned under the total_container name, becomes
                   // NumOfContainer; for example, total_qty 4 gives 4.
                   int _numOfContainer = _myGlobal._intPhase(_dr[_g.d.ic_qc_purchase_packing_size_item._total_container].ToString());
                   string _unitCode = _dr["unit_code"].ToString();
                   // The query always returns 1 here, so every loaded item starts with same_size
                   // set.
                   bool _sameSize = _dr["same_size"].ToString().Equals("1");

                   _purchaseProductPackingSize _data = new _purchaseProductPackingSize();
                   _data.ItemCode = _itemCode;
                   _data.LotNumber = _lotNumber;
                   _data.NumOfContainer = _numOfContainer;
                   _data.SameSize = _sameSize;
                   _data.UnitCode = _unitCode;
                   // Called after all five fields are set, just before the object is added to the
                   // product grid.
                   _data.GenerateContainer();
                   this.icqcPurchaesPackingSizeSplitProductGrid1.AddProductReceive(_data);
               }
       }
        }
    }
}
