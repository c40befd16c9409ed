/*
 * Runs a quality-control receiving screen that reads and writes its data through
 * productReceiveScreenTop and the container grid. When the top panel's doc_no field changes, the
 * document's header is loaded from ic_trans into that panel. The user then fills the grid either
 * with every container of the document's item and lot that no lab record has used yet, or with a
 * subset picked in a search dialog. After each fill, the grid's pack sizes are summed back into
 * the header qty. Saving needs a Yes confirmation and sends the header insert and all container
 * inserts in one batch, then prints a label from the header fields and clears the screen.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Collections;
using MyLib;
using System.Drawing.Text;
using OBVIVIA;


namespace IxveNex.QualityControl
{
    public partial class QCProductReceive : UserControl
    {
        public QCProductReceive()
        {
            this.InitializeComponent();
            // This must run after InitializeComponent, because the grid object only exists once
            // the designer code has created it.
            icqcPurchaesPackingSizeSplitContainerGrid1._isEdit = false;
      }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal: AB'C becomes
        /// AB''C, and null becomes an empty string rather than throwing.
        /// </summary>
        static string _escapeSql(string value)
        {
            return (value == null) ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Every field change in the top panel arrives here, but only a change to doc_no triggers a
        /// lookup; all other field names are ignored.
        /// </summary>
        void ProductReceiveScreenTop__textBoxChanged(object sender, string name)
        {
            
            if (name.Equals(_g.d.ic_trans._doc_no))
            {
                string _docNo = productReceiveScreenTop._getDataStr(name);
                findProductReceive(_docNo);                 
            }
        }

        /// <summary>
        /// Sends two queries in one XML batch and reads the results in the same order: index 0 is
        /// the ic_trans header and index 1 is the detail lines. Only the header is loaded into the
        /// top panel.
        /// </summary>
        public void findProductReceive(string docNo)
        {
            // The number is escaped once and reused in both WHERE clauses.
            string _docNoSql = _escapeSql(docNo);
            StringBuilder _strQuery = new StringBuilder((MyLib._myGlobal._xmlHeader) + "<node>");
            _strQuery.Append(MyLib._myUtil._convertTextToXmlForQuery("select " + _g.d.ic_trans._doc_no + "," + _g.d.ic_trans._doc_date + ","
            + _g.d.ic_trans._cust_code + ", (select name_1 from ap_supplier where ap_supplier.code = ic_trans.cust_code) as " + _g.d.ic_trans._cust_name + ","
            + _g.d.ic_trans._remark + "," + _g.d.ic_trans._trans_flag + " from " + _g.d.ic_trans._table + " where doc_no = '" + _docNoSql + "' and trans_flag in (12, 310, 60) "));

            // Detail lines are renamed to ic_qc_lab column names and limited to items whose
            // ic_inventory.qc_product is 1. retest_date is the manufacture date, or today if that
            // is null, plus the item's retest days, or 365 if those are null. For example, a line
            // with neither value gets today plus 365 days.
            _strQuery.Append(MyLib._myUtil._convertTextToXmlForQuery("select " + _g.d.ic_trans_detail._doc_no + " as " + _g.d.ic_qc_lab._doc_ref + "," + _g.d.ic_trans_detail._doc_date + " as " + _g.d.ic_qc_lab._doc_ref_date + "," + _g.d.ic_trans_detail._item_code + " as " + _g.d.ic_qc_lab._item_code + "," + _g.d.ic_trans_detail._item_name + " as " + _g.d.ic_qc_lab._item_name + "," + _g.d.ic_trans_detail._lot_number_1 + " as " + _g.d.ic_qc_lab._lot_number + "," + _g.d.ic_trans_detail._mfn_name + " as " + _g.d.ic_qc_lab._mfn_name + "," + _g.d.ic_trans_detail._mfd_date + " as " + _g.d.ic_qc_lab._mfd_date + "," + _g.d.ic_trans_detail._date_expire + " as " + _g.d.ic_qc_lab._expire_date + ", ic_inventory.qc_product_retest_day, (coalesce(mfd_date, date(now())) + coalesce( ic_inventory.qc_product_retest_day, 365)) as retest_date  from " + _g.d.ic_trans_detail._table + " join ic_inventory on ic_inventory.code = ic_trans_detail.item_code  where doc_no = '" + _docNoSql + "' and trans_flag in (12, 310, 60)  and ic_inventory.qc_product = 1 "));

            _strQuery.Append("</node>");

            ArrayList _getData = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, _strQuery.ToString());
            if (_getData.Count > 0)
            {
                DataTable _dt = ((DataSet)_getData[0]).Tables[0];
                DataTable _dtCon = ((DataSet)_getData[1]).Tables[0];

                // The header rows go into the top panel even when the table is empty.
                // transFlagSelected is set only when a row exists, and _saveData later writes it
                // as ref_doc_type.
                productReceiveScreenTop._loadData(_dt);
                if (_dt.Rows.Count > 0)
                    productReceiveScreenTop.transFlagSelected = _myGlobal._intPhase(_dt.Rows[0][_g.d.ic_trans._trans_flag].ToString());
            }
        }

        void _closeButton_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// Besides emptying both panels, this resets the lab create date to the current time, so
        /// the next record starts dated now.
        /// </summary>
        public void _clearScreen()
        {
            productReceiveScreenTop._clear();
            productReceiveScreenTop._setDataDate(_g.d.ic_qc_lab._create_date, DateTime.Now);
            icqcPurchaesPackingSizeSplitContainerGrid1._clear();
        }

        /// <summary>
        /// Checks first and stops before building any SQL if the top panel reports missing fields;
        /// the returned text is shown as the message.
        /// </summary>
        public void _saveData()
        {
            string _checkEmtry = productReceiveScreenTop._checkEmtryField();
            if (_checkEmtry.Length > 0)
            {
                System.Windows.Forms.MessageBox.Show(_checkEmtry.ToString(), _g.g._productName);
                return;
            }


            // The list holds the column list at index 0 and the matching value list at index 1, as
            // the INSERT below uses them.
            ArrayList _dataList = productReceiveScreenTop._createQueryForDatabase();

            string _labNo = productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._lab_no);

            StringBuilder _strQuery = new StringBuilder(_myGlobal._xmlHeader + "<node>");
            // The header row gets the panel's columns plus two values the panel keeps outside its
            // fields: the trans flag of the loaded document and the selected document line number.
            _strQuery.Append(MyLib._myUtil._convertTextToXmlForQuery("INSERT INTO " + _g.d.ic_qc_lab._table + "(" + _dataList[0].ToString() + "," + _g.d.ic_qc_lab._ref_doc_type + "," + _g.d.ic_qc_lab._doc_line_number + ")"
                + "  VALUES  (" + _dataList[1].ToString() + "," + productReceiveScreenTop.transFlagSelected + "," + productReceiveScreenTop.docLineNumberSelected + ")"));
            // Every grid row is flagged as changed immediately before the container inserts are
            // generated from the grid.
            icqcPurchaesPackingSizeSplitContainerGrid1._updateRowIsChangeAll(true);
            // Each container row is given the same escaped lab_no as the header insert, which ties
            // the containers to this lab record, and its line number in the grid.
            _strQuery.Append(icqcPurchaesPackingSizeSplitContainerGrid1._createQueryForInsert(_g.d.ic_qc_lab_container._table, _g.d.ic_qc_lab_container._lab_no + ",", "'" + _escapeSql(_labNo) + "'" + ",", true, true));

            _strQuery.Append("</node>");

            // An empty result string means the whole batch succeeded; any other text is shown as
            // the error.
            string _resultBool = new _myFrameWork()._queryList(_myGlobal._databaseName, _strQuery.ToString());
            if (_resultBool.Length == 0)
            {
                MessageBox.Show("บันทึกสำเร็จ");
                // Printing must come before _clearScreen, because _printFormData reads every label
                // value from the top panel fields that the clear wipes.
                _printFormData(_g.g._transFlagQcPassQty.ToString());
                _clearScreen();
            }
            else
            {
                MessageBox.Show(_resultBool, "error");
            }
        }

        /// <summary>
        /// Builds one lab label from the current header fields and shows the print form modally.
        /// The container quantity is turned into an integer through its string form before it is
        /// passed on.
        /// </summary>
        void _printFormData(string docTypeCode)
        {
            _icQualityLabelPrint _thisForm = new _icQualityLabelPrint("", "IQC");
            _thisForm.StartPosition = FormStartPosition.CenterScreen;

            DateTime _labDate = productReceiveScreenTop._getDataDate(_g.d.ic_qc_lab._create_date);
            DateTime _docDate = productReceiveScreenTop._getDataDate(_g.d.ic_qc_lab._doc_ref_date);
            string _docNo = productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._doc_ref);
            string _itemCode = productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._item_code);
            string _itemName = productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._item_name);
            string _lotNo = productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._lot_number);
            DateTime _mfgDate = productReceiveScreenTop._getDataDate(_g.d.ic_qc_lab._mfd_date);
            DateTime _expDate = productReceiveScreenTop._getDataDate(_g.d.ic_qc_lab._expire_date);
            string _mfn = productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._mfn_name);
            string _labNo = productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._lab_no);
            DateTime _retestDate = productReceiveScreenTop._getDataDate(_g.d.ic_qc_lab._retest_date);
            decimal _quarantineQty = productReceiveScreenTop._getDataNumber(_g.d.ic_qc_lab._container_qty);
            decimal _quarantineWeight = productReceiveScreenTop._getDataNumber(_g.d.ic_qc_lab._container_weight);
            string _manLogin = productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._identify_by);

            _thisForm.AddLabPrint(_labNo, _labDate, _docDate, _docNo, _itemCode, _itemName, _lotNo, _mfn, _mfgDate, _expDate, _retestDate, _myGlobal._intPhase(_quarantineQty.ToString()), _quarantineWeight, _manLogin, "", "");
            _thisForm.ShowDialog();
        }

        /// <summary>
        /// The confirmation defaults to No (Button2), so pressing Enter does not save.
        /// </summary>
        void _saveButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("ยืนยันการบันทึกข้อมูล", "ยืนยัน", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                _saveData();
            }
        }

        /// <summary>
        /// Replaces the grid's contents with all containers of the reference document, item and
        /// lot. The NOT EXISTS clause skips any container number already linked through
        /// ic_qc_lab_container to a lab record with the same doc_ref, item and lot. Rows are
        /// ordered by the packing list's line number, and the header qty is then recomputed.
        /// </summary>
        void _selectAllContainer_Click(object sender, EventArgs e)
        {
            string _refDoc = _escapeSql(productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._doc_ref));
            string _itemCode = _escapeSql(productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._item_code));
            string _lotNumber = _escapeSql(productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._lot_number));

            string _sqlStr = "SELECT " + _g.d.ic_qc_purchase_packing_size_container._container_no + " as " + _g.d.ic_qc_lab_container._container_no + ", " + _g.d.ic_qc_purchase_packing_size_container._packing_size 
                + " as " + _g.d.ic_qc_lab_container._container_pack_size + " FROM " + _g.d.ic_qc_purchase_packing_size_container._table + " WHERE " + _g.d.ic_qc_purchase_packing_size_container._doc_no 
                + "='" + _refDoc + "' "
                + " AND " + _g.d.ic_qc_purchase_packing_size_container._item_code + "='" + _itemCode + "' "
                + " AND " + _g.d.ic_qc_purchase_packing_size_container._lot_number + "='" + _lotNumber + "' "
                + " and not exists("
                + " select qcl.lab_no, qcl.doc_ref, qcl.item_code, qcl.lot_number, qclc.container_no"
                + " from ic_qc_lab as qcl "
                + " join ic_qc_lab_container as qclc on qcl.lab_no = qclc.lab_no"
                + " where qcl.doc_ref = '" + _refDoc + "'  "
                + "  and qcl.item_code = '" + _itemCode + "' "
                + "  and qcl.lot_number = '" + _lotNumber + "'"
                + " and qclc.container_no = ic_qc_purchase_packing_size_container.container_no "
                + ") "
                + " ORDER BY " + _g.d.ic_qc_purchase_packing_size_container._line_number;

                DataSet _result = new _myFrameWork()._queryShort(_sqlStr);
            if (_result.Tables.Count > 0)
            {
                icqcPurchaesPackingSizeSplitContainerGrid1._loadFromDataTable(_result.Tables[0]);
            }
            // This runs even when the query returns no table, so the qty always matches whatever
            // the grid holds.
            updateLabBalanceQty();
        }

        /// <summary>
        /// Opens a search dialog over ic_qc_purchase_packing_size_container, filtered the same way
        /// as Select All, so already-used containers are not offered. Ticked rows are appended to
        /// the grid, not replacing existing rows.
        /// </summary>
        void _selectSomeContainer_Click(object sender, EventArgs e)
        {
            string _refDoc = _escapeSql(productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._doc_ref));
            string _itemCode = _escapeSql(productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._item_code));
            string _lotNumber = _escapeSql(productReceiveScreenTop._getDataStr(_g.d.ic_qc_lab._lot_number));

            _searchDataFull __searchContainerForm = new _searchDataFull();
            __searchContainerForm.BottomPanel = true;
            // The refresh is deferred to the Load event, so it runs after _extraWhere below has
            // been set and the first list shown is already filtered.
            __searchContainerForm.Load += delegate
            {
                __searchContainerForm._dataList._refreshData();
            };
            __searchContainerForm._dataList._loadViewFormat("ic_qc_purchase_packing_size_container", _myGlobal._userSearchScreenGroup, true);

            __searchContainerForm._dataList._extraWhere = _g.d.ic_qc_purchase_packing_size_container._doc_no + "='" + _refDoc + "' "
                + " AND " + _g.d.ic_qc_purchase_packing_size_container._item_code + "='" + _itemCode + "' "
                + " AND " + _g.d.ic_qc_purchase_packing_size_container._lot_number + "='" + _lotNumber + "' "
                + " and not exists("
                + " select qcl.lab_no, qcl.doc_ref, qcl.item_code, qcl.lot_number, qclc.container_no"
                + " from ic_qc_lab as qcl "
                + " join ic_qc_lab_container as qclc on qcl.lab_no = qclc.lab_no"
                + " where qcl.doc_ref = '" + _refDoc + "'  "
                + "  and qcl.item_code = '" + _itemCode + "' "
                + "  and qcl.lot_number = '" + _lotNumber + "'"
                + " and qclc.container_no = ic_qc_purchase_packing_size_container.container_no "
                + ") ";

            // When the user confirms, the dialog is closed first and its grid is then read. A row
            // counts as chosen when column 0 holds "1". Its container number and pack size are
            // cast straight to int and decimal, and each is copied into a new row of this screen's
            // grid.
            __searchContainerForm.processAction += delegate()
            {
                __searchContainerForm.Close();
                for (int _row = 0; _row < __searchContainerForm._dataList._gridData._rowData.Count; _row++)
                {
                    if (__searchContainerForm._dataList._gridData._cellGet(_row, 0).ToString().Equals("1"))
                    {
                        int _containerNo = (int)__searchContainerForm._dataList._gridData._cellGet(_row, _g.d.ic_qc_purchase_packing_size_container._table + "." + _g.d.ic_qc_purchase_packing_size_container._container_no);
                        decimal _containerPacking = (decimal)__searchContainerForm._dataList._gridData._cellGet(_row, _g.d.ic_qc_purchase_packing_size_container._table + "." + _g.d.ic_qc_purchase_packing_size_container._packing_size);

                        int _newRow = icqcPurchaesPackingSizeSplitContainerGrid1._addRow();
                        icqcPurchaesPackingSizeSplitContainerGrid1._cellUpdate(_newRow, _g.d.ic_qc_lab_container._container_no, _containerNo, true);
                        icqcPurchaesPackingSizeSplitContainerGrid1._cellUpdate(_newRow, _g.d.ic_qc_lab_container._container_pack_size, _containerPacking, true);
                    }
                }
                updateLabBalanceQty();
            };
            __searchContainerForm.StartPosition = FormStartPosition.CenterScreen;
            __searchContainerForm.ShowDialog(this);
        }

        /// <summary>
        /// Sums the pack size of every grid row into the header qty field. For example, containers
        /// of 25 and 40 give 65, and an empty grid gives 0.
        /// </summary>
        void updateLabBalanceQty()
        {
            decimal _balanceQty = 0M;
            for (int _row = 0; _row < icqcPurchaesPackingSizeSplitContainerGrid1._rowData.Count; _row++)
            {
                decimal _containerPacking = (decimal)icqcPurchaesPackingSizeSplitContainerGrid1._cellGet(_row, _g.d.ic_qc_lab_container._container_pack_size);
                _balanceQty += _containerPacking;
            }
            productReceiveScreenTop._setDataNumber(_g.d.ic_qc_lab._qty, _balanceQty);
        }

        void _resetButton_Click(object sender, EventArgs e)
        {
            // Only the container grid is emptied; the header fields and the qty already written
            // there are left as they are.
            icqcPurchaesPackingSizeSplitContainerGrid1._clear();
        }
    }
}
