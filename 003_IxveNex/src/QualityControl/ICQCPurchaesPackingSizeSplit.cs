/*
 * Loads, saves and deletes purchase packing-size QC documents, each stored in three tables keyed
 * by doc_no: a header, one row per item and lot, and one row per container. loadToScreen sends all
 * three selects in one XML batch, puts the header on the screen-top control and rebuilds one
 * _purchaseProductPackingSize per item row, with its matching container rows, for the product
 * grid. It also records the loaded doc number in _oldDocNo. saveData relies on that value in edit
 * mode to delete the stored rows before inserting the header and the grid's container queries in
 * the same batch. deleteData removes all three tables' rows for every selected document in a
 * single request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MyLib;

namespace IxveNex.QualityControl {

    public class ICQCPurchaesPackingSizeSplit : _ManageTransData {
        /// <summary>
        /// Composite control holding the screen-top header editor and the product grid that this
        /// form reads from and writes to.
        /// </summary>
        private ICQCPurchaesPackingSizeSplitControl icqcPurchaesPackingSizeSplitControl1;
        public ICQCPurchaesPackingSizeSplit() {
            InitializeComponent();
        }

        protected override string getViewFormat() {
            return "ic_qc_purchase_packing_size";
        }

        protected override _myGlobal._referFieldType[] referFieldList() {
            List<_myGlobal._referFieldType> _tempList = new List<_myGlobal._referFieldType>();
            // Registers doc_no as a document-type refer field.
            _tempList.Add(new _myGlobal._referFieldType() { _fieldName = _g.d.ic_qc_purchase_packing_size._doc_no, _fieldDataType = _myGlobal._referFieldType.doctype });
            return _tempList.ToArray();
        }

        protected override void clearScreen() {
            this.icqcPurchaesPackingSizeSplitControl1.ClearScreen();
        }

        protected override bool loadToScreen(GridRowData rowData, string whereString, bool forEdit) {
            StringBuilder _queryForLoad = new StringBuilder();
            _queryForLoad.Append(_myGlobal._xmlHeader + "<node>");
            // The grid row is keyed by "table.column", so the doc number is read under its
            // qualified name.
            string _docNo = ((Dictionary<string, object>)rowData)["ic_qc_purchase_packing_size.doc_no"].ToString();
            // Single quotes are doubled so a doc number such as A'1 becomes A''1 and stays inside
            // the quoted SQL literal.
            string _docNoSql = _docNo.Replace("'", "''");
            string _queryData = "select * from " + _g.d.ic_qc_purchase_packing_size._table + "  where " + _g.d.ic_qc_purchase_packing_size._doc_no + "='" + _docNoSql + "'";
            string _queryPackingItem = "select * from " + _g.d.ic_qc_purchase_packing_size_item._table + " where " + _g.d.ic_qc_purchase_packing_size_item._doc_no + "='" + _docNoSql + "'";
            string _queryContainer = "select * from " + _g.d.ic_qc_purchase_packing_size_container._table + " where " + _g.d.ic_qc_purchase_packing_size_container._doc_no + "='" + _docNoSql + "'";

            _queryForLoad.Append(_myUtil._convertTextToXmlForQuery(_queryData));
            _queryForLoad.Append(_myUtil._convertTextToXmlForQuery(_queryPackingItem));
            _queryForLoad.Append(_myUtil._convertTextToXmlForQuery(_queryContainer));
            _queryForLoad.Append("</node>");

            // The result list holds one DataSet per query, in the order appended: header, items,
            // then containers.
            ArrayList _loadDataSet = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, _queryForLoad.ToString());
            if (_loadDataSet.Count > 0) {
                DataTable _dataTable = ((DataSet)_loadDataSet[0]).Tables[0];
                DataTable _packingItem = ((DataSet)_loadDataSet[1]).Tables[0];
                DataTable _itemContainer = ((DataSet)_loadDataSet[2]).Tables[0];

                this.icqcPurchaesPackingSizeSplitControl1.icqcPurchaesPackingSizeSplitScreenTop1._loadData(_dataTable);
                // Remembered so a later save in edit mode deletes the rows stored under this
                // number, even if the user changed doc_no on screen.
                _oldDocNo = _docNo;

                foreach (DataRow _row in _packingItem.Rows) {
                    string itemCode = _row[_g.d.ic_qc_purchase_packing_size_item._item_code].ToString();
                    string lotNumber = _row[_g.d.ic_qc_purchase_packing_size_item._lot_number].ToString();
                    // Only total_container, same_size and packing_size go through the global
                    // number parsers; the codes are kept as text.
                    int numOfContainer = _myGlobal._intPhase(_row[_g.d.ic_qc_purchase_packing_size_item._total_container].ToString());
                    int sameSize = _myGlobal._intPhase(_row[_g.d.ic_qc_purchase_packing_size_item._same_size].ToString());
                    decimal packingSize = _myGlobal._decimalPhase(_row[_g.d.ic_qc_purchase_packing_size_item._packing_size].ToString());
                    string unitCode = _row[_g.d.ic_qc_purchase_packing_size_item._unit_code].ToString();

                    // Container rows belong to an item by item code plus lot number within this
                    // document, so both must match.
                    string _filter = _g.d.ic_qc_purchase_packing_size_container._item_code + "='" + itemCode.Replace("'", "''") + "' " 
                        + "AND " + _g.d.ic_qc_purchase_packing_size_container._lot_number + "='" + lotNumber.Replace("'", "''") + "' ";

                    DataRow[] _containerRows = _itemContainer.Select(_filter);

                    _purchaseProductPackingSize _productPackingSize = new _purchaseProductPackingSize();
                    _productPackingSize.ItemCode = itemCode;
                    _productPackingSize.LotNumber = lotNumber;
                    // A stored same_size of 1 gives true; 0 or any other value gives false.
                    _productPackingSize.SameSize = sameSize.Equals(1);
                    _productPackingSize.NumOfContainer = numOfContainer;
                    _productPackingSize.Weight = packingSize;
                    _productPackingSize.UnitCode = unitCode;

                    // When no container row matches, the product is still added with an empty
                    // Containers list.
                    foreach (DataRow item in _containerRows) {
                        int _containerNo = _myGlobal._intPhase(item[_g.d.ic_qc_purchase_packing_size_container._container_no].ToString());
                        decimal _containerWeight = _myGlobal._decimalPhase(item[_g.d.ic_qc_purchase_packing_size_container._packing_size].ToString());
                        string _containerUnitCode = item[_g.d.ic_qc_purchase_packing_size_container._unit_code].ToString();
                        _productContainer _productContainer = new _productContainer();
                        _productContainer.No = _containerNo;
                        _productContainer.Weight = _containerWeight;
                        _productContainer.unitCode = _containerUnitCode;
                        _productPackingSize.Containers.Add(_productContainer);
                    }

                    this.icqcPurchaesPackingSizeSplitControl1.icqcPurchaesPackingSizeSplitProductGrid1.AddProductReceive(_productPackingSize);
                }
                return true;
            }
            // An empty result list means nothing was loaded and the caller is told so.
            return false;
        }

        protected override void deleteData(GridRowData[] rowDatas) {
            _myFrameWork _mw = new _myFrameWork();
            StringBuilder _queryString = new StringBuilder();
            _queryString.Append(_myGlobal._xmlHeader + "<node>");
            // Every selected document adds three deletes to one batch, so all selections travel in
            // a single request.
            foreach (GridRowData rowData in rowDatas) {
                string _docNo = ((Dictionary<string, object>)rowData)[_g.d.ic_qc_purchase_packing_size._table + "." + _g.d.ic_qc_purchase_packing_size._doc_no].ToString().Replace("'", "''");
                _queryString.AppendFormat(_myUtil._convertTextToXmlForQuery("delete from {0} {1}"), _g.d.ic_qc_purchase_packing_size._table, " where " + _g.d.ic_qc_purchase_packing_size._doc_no + "='" + _docNo + "'  ");
                _queryString.AppendFormat(_myUtil._convertTextToXmlForQuery("delete from {0} {1}"), _g.d.ic_qc_purchase_packing_size_item._table, " where " + _g.d.ic_qc_purchase_packing_size_item._doc_no + "='" + _docNo + "'  ");
                _queryString.AppendFormat(_myUtil._convertTextToXmlForQuery("delete from {0} {1}"), _g.d.ic_qc_purchase_packing_size_container._table, " where " + _g.d.ic_qc_purchase_packing_size_container._doc_no + "='" + _docNo + "'  ");
            }
            _queryString.Append("</node>");
            string _query = _mw._queryList(_myGlobal._databaseName, _queryString.ToString());
            // The framework returns an empty string on success and error text otherwise; only
            // success refreshes the list.
            if (_query.Length == 0) {
                _myGlobal._displayWarning(0, null);
                _dataList._refreshData();
            } else {
                MessageBox.Show(_query, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        protected override void saveData() {
            StringBuilder _queryString = new StringBuilder(_myGlobal._xmlHeader + "<node>");

            // Element 0 is used as the column list and element 1 as the matching value list for
            // the header INSERT.
            ArrayList _queryScreenTop = this.icqcPurchaesPackingSizeSplitControl1.icqcPurchaesPackingSizeSplitScreenTop1._createQueryForDatabase();

            // In edit mode the old rows are deleted first, in the same batch, so the insert below
            // replaces the document rather than duplicating it. If _oldDocNo is null, the deletes
            // target an empty doc_no.
            if (_mode == _g.g._transMode.แก้ไข) {
                string _oldDocNoSql = (_oldDocNo == null) ? "" : _oldDocNo.Replace("'", "''");
                _queryString.Append(_myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.ic_qc_purchase_packing_size._table + " where doc_no = '" + _oldDocNoSql + "' "));
                _queryString.Append(_myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.ic_qc_purchase_packing_size_item._table + " where doc_no = '" + _oldDocNoSql + "' "));
                _queryString.Append(_myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.ic_qc_purchase_packing_size_container._table + " where doc_no = '" + _oldDocNoSql + "' "));
            }
            _queryString.Append(_myUtil._convertTextToXmlForQuery("INSERT INTO " + _g.d.ic_qc_purchase_packing_size._table + "(" + _queryScreenTop[0] + ") VALUES (" + _queryScreenTop[1] + ") "));

            // Doc number and date are taken from the screen so every container query written by
            // the grid carries the header's key and date.
            string docNo = icqcPurchaesPackingSizeSplitControl1.icqcPurchaesPackingSizeSplitScreenTop1._getDataStr(_g.d.ic_qc_purchase_packing_size._doc_no);
            DateTime date = icqcPurchaesPackingSizeSplitControl1.icqcPurchaesPackingSizeSplitScreenTop1._getDataDate(_g.d.ic_qc_purchase_packing_size._doc_date);
            _queryString.Append(this.icqcPurchaesPackingSizeSplitControl1.icqcPurchaesPackingSizeSplitProductGrid1.GetQuerySaveContainer(docNo, date));

            _queryString.Append("</node>");

            // As in delete, an empty result means every statement in the batch ran without error.
            string result = new _myFrameWork()._queryList(_myGlobal._databaseName, _queryString.ToString());
            if (result.Length > 0) {
                MessageBox.Show(result);
            } else {
                MessageBox.Show("Success");
                // Printing and the base after-insert or after-update step run only on success,
                // before the screen is cleared for the next entry.
                printData();
                if (_mode == _g.g._transMode.เพิ่มข้อมูล) {
                    base._afterInsertData();
                } else {
                    base._afterUpdateData();
                }
                clearScreen();
                this.icqcPurchaesPackingSizeSplitControl1.icqcPurchaesPackingSizeSplitScreenTop1._focusFirst();
            }
        }

        /// <summary>
        /// Designer layout: the composite control is docked to fill the main panel, and the sizes
        /// of the base panels and forms are set around it.
        /// </summary>
        private void InitializeComponent() {
            this.icqcPurchaesPackingSizeSplitControl1 = new ICQCPurchaesPackingSizeSplitControl();
            this._mainPanel.SuspendLayout();
            this._form1.SuspendLayout();
            this._form2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainPanel
            // 
            this._mainPanel.Controls.Add(this.icqcPurchaesPackingSizeSplitControl1);
            this._mainPanel.Size = new Size(664, 727);
            // 
            // _dataList
            // 
            this._dataList.Size = new Size(80, 752);
            // 
            // _form1
            // 
            this._form1.ClientSize = new Size(80, 752);
            // 
            // _form2
            // 
            this._form2.ClientSize = new Size(664, 752);
            // 
            // _dock
            // 
            this._dock.Size = new Size(747, 771);
            // 
            // icqcPurchaesPackingSizeSplitControl1
            // 
            this.icqcPurchaesPackingSizeSplitControl1.Dock = DockStyle.Fill;
            this.icqcPurchaesPackingSizeSplitControl1.Location = new Point(3, 3);
            this.icqcPurchaesPackingSizeSplitControl1.Name = "icqcPurchaesPackingSizeSplitControl1";
            this.icqcPurchaesPackingSizeSplitControl1.Size = new Size(658, 721);
            this.icqcPurchaesPackingSizeSplitControl1.TabIndex = 1;
            // 
            // ICQCPurchaesPackingSizeSplit
            // 
            this.Name = "ICQCPurchaesPackingSizeSplit";
            this._mainPanel.ResumeLayout(false);
            this._form1.ResumeLayout(false);
            this._form1.PerformLayout();
            this._form2.ResumeLayout(false);
            this._form2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
