/*
 * Shows the purchase items received for packing-size QC, one grid row per item and lot.
 * AddProductReceive is the only way rows get in, because users cannot add rows. It copies the
 * fields of a _purchaseProductPackingSize into visible cells and keeps the object itself in the
 * "package_data" cell. Editing the packing-size cell raises AfterPackageSizeUpdatedEventArgs with
 * the row. UpdateProductConatinerWeight changes one container's weight inside the stored object.
 * GetQuerySaveContainer then reads the cells and the stored objects to build one header INSERT per
 * row and one INSERT per container.
 */
using System;
using System.ComponentModel;
using System.Text;
using MyLib;

namespace IxveNex.QualityControl
{

    public class ICQCPurchaesPackingSizeSplitProductGrid : _myGrid
    {
        public ICQCPurchaesPackingSizeSplitProductGrid()
        {
            // The same number format is used for both the container-count and packing-size
            // columns.
            string number_format = _g.g._getFormatNumberStr(1);
            this._table_name = _g.d.ic_qc_purchase_packing_size_item._table;
            this._addRowEnabled = false;
            this._isEdit = true;
            this._addColumn(_g.d.ic_qc_purchase_packing_size_item._item_code, 1, 30, 30, false, false);
            this._addColumn(_g.d.ic_qc_purchase_packing_size_item._lot_number, 1, 30, 30, false, false);
            this._addColumn(_g.d.ic_qc_purchase_packing_size_item._total_container, 2, 20, 20, false, false, true, false, number_format);
            this._addColumn(_g.d.ic_qc_purchase_packing_size_item._same_size, 11, 20, 20);
            this._addColumn(_g.d.ic_qc_purchase_packing_size_item._packing_size, 3, 20, 20, true, false, true, false, number_format);
            this._addColumn(_g.d.ic_qc_purchase_packing_size_item._unit_code, 1, 30, 30, true, false, true,true);
            // This column carries the whole product object, so the container list travels with its
            // row. UpdateProductConatinerWeight and GetQuerySaveContainer cast the cell back to
            // _purchaseProductPackingSize.
            this._addColumn("package_data", 12, 10, 10,false,true);
            // Every cell edit goes through the handler below, which forwards only packing-size
            // edits.
            this._alterCellUpdate += ReceiveSplitProductGrid__alterCellUpdate;
            this._calcPersentWidthToScatter();
            this.Invalidate();
        }

        public void AddProductReceive(_purchaseProductPackingSize product)
        {
            int row = this._addRow();

            this._cellUpdate(row, _g.d.ic_qc_purchase_packing_size_item._item_code, product.ItemCode, false);
            this._cellUpdate(row, _g.d.ic_qc_purchase_packing_size_item._lot_number, product.LotNumber, false);
            this._cellUpdate(row, _g.d.ic_qc_purchase_packing_size_item._total_container, product.NumOfContainer, false);
            // The bool is stored as 1 or 0, which GetQuerySaveContainer parses back with _intPhase
            // into the same_size value.
            this._cellUpdate(row, _g.d.ic_qc_purchase_packing_size_item._same_size, (product.SameSize == true ? 1 : 0), false);
            this._cellUpdate(row, _g.d.ic_qc_purchase_packing_size_item._packing_size, product.Weight, false);
            this._cellUpdate(row, _g.d.ic_qc_purchase_packing_size_item._unit_code, product.UnitCode, false);
            // The object is stored, not copied by this code. Later weight changes through
            // UpdateProductConatinerWeight act on this same instance.
            this._cellUpdate(row, "package_data", product, false);

        }

        void ReceiveSplitProductGrid__alterCellUpdate(object sender, int row, int column)
        {
            // The column index is looked up by name on every edit. Edits in any other column are
            // ignored.
            int weightColumn = this._findColumnByName(_g.d.ic_qc_purchase_packing_size_item._packing_size);
            if (column == weightColumn)
            {
                // With no subscriber attached, a packing-size edit does nothing beyond the cell
                // change.
                if (this.AfterPackageSizeUpdatedEventArgs != null)
                {
                    this.AfterPackageSizeUpdatedEventArgs(row);
                }
            }
        }

        public delegate void AfterPackingSizeUpdated(int row);

        [Browsable(true)]
        [Category("QCEvent")]
        public event AfterPackingSizeUpdated AfterPackageSizeUpdatedEventArgs;

        public void UpdateProductConatinerWeight(int docRow, int row, decimal weight)
        {
            // docRow selects the grid row and row indexes that product's Containers list, so it
            // must be below Containers.Count. The cast fails if the cell does not hold a
            // _purchaseProductPackingSize.
            _purchaseProductPackingSize product = (_purchaseProductPackingSize)this._cellGet(docRow, "package_data");
            product.Containers[row].Weight = weight;

            this._cellUpdate(docRow, "package_data", product, false);

        }

        private static string _escapeQuote(string value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal, for example
            // it's becomes it''s. Null is returned unchanged.
            return (value == null) ? value : value.Replace("'", "''");
        }

        public string GetQuerySaveContainer(string docNo, DateTime docDate)
        {
            StringBuilder queryString = new StringBuilder();

            // Each grid row yields one ic_qc_purchase_packing_size_item INSERT, followed by one
            // ic_qc_purchase_packing_size_container INSERT per container in its stored object.
            for (int i = 0; i < this._rowData.Count; i++)
            {
                string itemCode = this._cellGet(i, _g.d.ic_qc_purchase_packing_size_item._item_code).ToString();
                string lotNumber = this._cellGet(i, _g.d.ic_qc_purchase_packing_size_item._lot_number).ToString();
                int totalContainer = _myGlobal._intPhase(this._cellGet(i, _g.d.ic_qc_purchase_packing_size_item._total_container).ToString());
                int sameSize =  _myGlobal._intPhase(this._cellGet(i, _g.d.ic_qc_purchase_packing_size_item._same_size).ToString());
                decimal weight = _myGlobal._decimalPhase(this._cellGet(i, _g.d.ic_qc_purchase_packing_size_item._packing_size).ToString());
                string unitCode = this._cellGet(i, _g.d.ic_qc_purchase_packing_size_item._unit_code).ToString();

                string qNameString = _g.d.ic_qc_purchase_packing_size_item._doc_no + "," +
                    _g.d.ic_qc_purchase_packing_size_item._doc_date + "," +
                    _g.d.ic_qc_purchase_packing_size_item._item_code + "," +
                    _g.d.ic_qc_purchase_packing_size_item._lot_number + "," +
                    _g.d.ic_qc_purchase_packing_size_item._total_container + "," +
                    _g.d.ic_qc_purchase_packing_size_item._same_size + "," +
                    _g.d.ic_qc_purchase_packing_size_item._packing_size + "," +
                    _g.d.ic_qc_purchase_packing_size_item._line_number + "," + 
                    _g.d.ic_qc_purchase_packing_size_item._unit_code;

                // Text values are escaped and quoted, while the numbers go in unquoted.
                // line_number is the grid row index, so the first row is saved as 0, the second as
                // 1.
                string qString = string.Format("INSERT INTO " +
                    _g.d.ic_qc_purchase_packing_size_item._table + "(" + qNameString +
                    ") VALUES ('{0}', '{1}', '{2}', '{3}', {4}, {5}, {6}, {7}, '{8}');",
                    _escapeQuote(docNo), _myGlobal._convertDateToQuery(docDate), _escapeQuote(itemCode), _escapeQuote(lotNumber), totalContainer,
                    sameSize, weight, i, _escapeQuote(unitCode));

                // Each statement is wrapped separately and appended. The returned string has no
                // XML header or <node> element, unlike the batches ICQCRejectControl builds.
                queryString.Append(_myUtil._convertTextToXmlForQuery(qString));

                _purchaseProductPackingSize product = (_purchaseProductPackingSize)this._cellGet(i, "package_data");

                // Container line_number is j, the container's position in the list, and it
                // restarts at 0 for every item row. container_no comes from the container's own
                // No, and the weight comes from the object, not from a grid cell.
                for (int j = 0; j < product.Containers.Count; j++)
                {
                    string qString2 = string.Format("INSERT INTO " +
                        _g.d.ic_qc_purchase_packing_size_container._table + " (" +
                        _g.d.ic_qc_purchase_packing_size_container._doc_no + "," +
                        _g.d.ic_qc_purchase_packing_size_container._doc_date + "," +
                        _g.d.ic_qc_purchase_packing_size_container._item_code + "," +
                        _g.d.ic_qc_purchase_packing_size_container._lot_number + "," +
                        _g.d.ic_qc_purchase_packing_size_container._container_no + "," +
                        _g.d.ic_qc_purchase_packing_size_container._packing_size + "," +
                        _g.d.ic_qc_purchase_packing_size_container._line_number + "," +
                        _g.d.ic_qc_purchase_packing_size_container._unit_code + 
                        ") VALUES('{0}', '{1}', '{2}', '{3}', {4}, {5}, {6}, '{7}')",
                        _escapeQuote(docNo), _myGlobal._convertDateToQuery(docDate), _escapeQuote(itemCode),
                        _escapeQuote(lotNumber), product.Containers[j].No, product.Containers[j].Weight, j, _escapeQuote(product.Containers[j].unitCode));

                    queryString.Append(_myUtil._convertTextToXmlForQuery(qString2));
                }

            }

            // A grid with no rows returns an empty string.
            return queryString.ToString();
        }
    }
}
