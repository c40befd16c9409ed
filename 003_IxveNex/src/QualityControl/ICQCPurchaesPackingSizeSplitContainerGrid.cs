/*
 * Shows the containers of one selected product in a three-column grid: container number, packing
 * size and unit code. The grid cannot add rows itself, so its rows come only from
 * DisplayContainer, which rebuilds them from the product's Containers list.
 */
using MyLib;

namespace IxveNex.QualityControl {
    public class ICQCPurchaesPackingSizeSplitContainerGrid : _myGrid {
        /// <summary>
        /// Index of the product row whose containers are shown; -1 until DisplayContainer is first
        /// called.
        /// </summary>
        public int _docRow = -1;

        public ICQCPurchaesPackingSizeSplitContainerGrid() {
            base._table_name = _g.d.ic_qc_purchase_packing_size_container._table;
            this._addRowEnabled = false;

            // Packing sizes are displayed with the format string returned for argument 1.
            string _formatNumber = _g.g._getFormatNumberStr(1);

            this._addColumn(_g.d.ic_qc_purchase_packing_size_container._container_no, 2, 40, 40, false, false);
            this._addColumn(_g.d.ic_qc_purchase_packing_size_container._packing_size, 3, 60, 60, true, false, true, false, _formatNumber);
            this._addColumn(_g.d.ic_qc_purchase_packing_size_container._unit_code, 1, 60, 60, true, false, true, true);

            this._calcPersentWidthToScatter();
        }

        public void DisplayContainer(int docRow, _purchaseProductPackingSize productPackingSize) {
            this._docRow = docRow;
            // Existing rows are cleared first, so the grid shows only the given product's
            // containers; an empty Containers list leaves it blank.
            this._clear();

            foreach (_productContainer container in productPackingSize.Containers) {
                int _row = this._addRow();
                this._cellUpdate(_row, _g.d.ic_qc_purchase_packing_size_container._container_no, container.No, false);
                this._cellUpdate(_row, _g.d.ic_qc_purchase_packing_size_container._packing_size, container.Weight, false);
                this._cellUpdate(_row, _g.d.ic_qc_purchase_packing_size_container._unit_code, container.unitCode, false);
            }
            // Repaints once after all rows are filled, since each cell update passed false.
            this.Invalidate();
        }
    }
}
