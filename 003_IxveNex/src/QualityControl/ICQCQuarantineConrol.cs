/*
 * Quarantine screen built on _ManageTransData, whose overrides give the base screen its view
 * format, list filter, key field, and its load, clear, delete, save and print steps. A header
 * control and a lab-container grid are linked through three events wired in the constructor: the
 * grid reads the lab number from the header, and the header's quantity follows the containers the
 * user selects. A save replaces the document rows in one batch. Only when that batch succeeds does
 * it write the stock transfer to the status 0 warehouse, open the label print and start the lab
 * status recalculation on a background thread. A delete also starts that recalculation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using MyLib;

namespace IxveNex.QualityControl
{
    /// <summary>
    /// Quarantine screen: QC documents that put containers of a lab (passed or rejected ones,
    /// lab_status 1 or 2) back into quarantine. The list shows the status 0 documents; a save
    /// writes the document with status 0 and its containers, moves the goods to the quarantine
    /// warehouse, prints the labels and updates the lab statuses.
    /// </summary>
    public class ICQCQuarantineConrol : _ManageTransData
    {
        QCDetailScreenTopControl qcDetailScreenTopControl1;
        ICQCLabContainerControl icqcLabContainerControl1;
        /// <summary>
        /// Passed to the transfer written after each save. A load failure is only logged to stderr,
        /// so the screen still opens.
        /// </summary>
        _ic_qc_config _qcConfig;

        public ICQCQuarantineConrol()
        {
            // false leaves out the status combo box, because this screen always saves status 0
            // itself.
            this.qcDetailScreenTopControl1 = new QCDetailScreenTopControl(false);
            this.qcDetailScreenTopControl1.Dock = DockStyle.Top;
            this.qcDetailScreenTopControl1.AutoSize = true;
            this.icqcLabContainerControl1 = new ICQCLabContainerControl();
            this.icqcLabContainerControl1.Dock = DockStyle.Fill;
            // The Fill grid is added before the Top header because WinForms docks the last-added
            // control first. The header therefore takes its height and the grid fills the rest.
            this._mainPanel.Controls.Add(this.icqcLabContainerControl1);
            this._mainPanel.Controls.Add(this.qcDetailScreenTopControl1);
            this.Name = "ICQCQuarantineConrol";
            try
            {
                this._qcConfig = new _ic_qc_config();
                this._qcConfig.LoadConfig();
            }
            catch (Exception __ex)
            {
                Console.Error.WriteLine("ICQCQuarantineConrol: " + __ex.Message);
            }
            // The grid's status filter is answered with the list text "1, 2", so only passed or
            // rejected containers are offered.
            this.icqcLabContainerControl1._containerStatusFilterEvent += () => "1, 2";
            // After each selection the header quantity becomes the selected containers' total. The
            // grid reads the lab number from the header, so a lab has to be entered before
            // containers mean anything.
            this.icqcLabContainerControl1._afterSelectedContainerEventArgs += () => this.qcDetailScreenTopControl1.setQtyLab(this.icqcLabContainerControl1._selectedContainerTotalQty());
            this.icqcLabContainerControl1.GetLabNoEventArgs += () => this.qcDetailScreenTopControl1._getDataStr(_g.d.ic_quality_control._lab_no);
        }

        protected override string getViewFormat()
        {
            return "screen_qc_manage";
        }

        /// <summary>
        /// Example result: the status field "=0 AND " the trans_flag field "=0 ", with a trailing
        /// space. deleteData reuses this text as part of its header delete.
        /// </summary>
        protected override string DataListExtraWhere()
        {
            return _g.d.ic_quality_control._ic_qc_status + "=0 AND " + _g.d.ic_quality_control._trans_flag + "=0 ";
        }

        protected override _myGlobal._referFieldType[] referFieldList()
        {
            return new _myGlobal._referFieldType[] { new _myGlobal._referFieldType() { _fieldName = _g.d.ic_quality_control._doc_no, _fieldDataType = 1 } };
        }

        protected override void printData()
        {
            // Uses the doc_no still on screen. saveData calls this before clearScreen for that
            // reason.
            Form __form = new OBVIVIA._icQualityLabelPrint(this.qcDetailScreenTopControl1._getDataStr(_g.d.ic_quality_control._doc_no).Trim(), "");
            __form.StartPosition = FormStartPosition.CenterScreen;
            __form.ShowDialog();
        }

        protected override bool loadToScreen(GridRowData rowData, string whereString, bool forEdit)
        {
            this.clearScreen();
            string __docNo = rowData[_g.d.ic_quality_control._table + "." + _g.d.ic_quality_control._doc_no].ToString();
            // whereString comes from the base screen and is appended as it stands. The item name
            // is looked up from ic_inventory under the ic_name column alias.
            System.Data.DataSet __headerData = new _myFrameWork()._query(_myGlobal._databaseName, "select *, (select name_1 from ic_inventory where ic_inventory.code = ic_quality_control.ic_code) as " + _g.d.ic_quality_control._ic_name + " from " + _g.d.ic_quality_control._table + whereString);
            System.Data.DataSet __detailData = _queryParameter._query(_myGlobal._databaseName, "select * from " + _g.d.ic_quality_control_detail._table + " where " + _g.d.ic_quality_control_detail._doc_no + "=?", __docNo);
            // Only the detail table's existence is checked, so a document without detail rows
            // still loads. On false the screen stays cleared.
            if (__headerData.Tables.Count > 0 && __detailData.Tables.Count > 0 && __headerData.Tables[0].Rows.Count > 0)
            {
                System.Data.DataTable __header = __headerData.Tables[0];
                this.qcDetailScreenTopControl1._loadData(__header);
                // Kept so that an edit save (mode 2) deletes the rows of the number as loaded,
                // even if the user changed the number.
                this._oldDocNo = this.qcDetailScreenTopControl1._getDataStr(_g.d.ic_quality_control._doc_no);
                this.qcDetailScreenTopControl1._setDataStr(_g.d.ic_quality_control._ic_name, __header.Rows[0][_g.d.ic_quality_control._ic_name].ToString());
                this.icqcLabContainerControl1.icqcLabContainerGrid1._loadFromDataTable(__detailData.Tables[0]);
                return true;
            }
            return false;
        }

        protected override void clearScreen()
        {
            this.qcDetailScreenTopControl1._clear();
            this.icqcLabContainerControl1.icqcLabContainerGrid1._clear();
        }

        protected override void deleteData(GridRowData[] rowDatas)
        {
            _queryParameter __batch = new _queryParameter();
            foreach (GridRowData __row in rowDatas)
            {
                string __docNo = __row[_g.d.ic_quality_control._table + "." + _g.d.ic_quality_control._doc_no].ToString();
                // The header delete repeats the list filter, so a header is removed only while its
                // status and trans_flag are both 0.
                __batch._add("delete from " + _g.d.ic_quality_control._table + " where " + _g.d.ic_quality_control._doc_no + "=? and " + this.DataListExtraWhere(), __docNo);
                __batch._add("delete from " + _g.d.ic_quality_control_detail._table + " where " + _g.d.ic_quality_control_detail._doc_no + "=?", __docNo);
            }
            // All selected documents go in one batch. An empty result means success.
            string __result = __batch._run(_myGlobal._databaseName);
            if (__result.Length == 0)
            {
                _myGlobal._displayWarning(0, null);
                this._dataList._refreshData();
                // Containers and labs fall back to the status of their latest remaining document,
                // or 0 when none is left.
                new Thread(new ProcessLabStatus()._process) { IsBackground = true }.Start();
            }
            else
            {
                MessageBox.Show(__result, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void saveData()
        {
            // A non-empty text lists the missing required fields, and the save stops before
            // anything is written.
            string __empty = this.qcDetailScreenTopControl1._checkEmtryField();
            if (__empty.Length > 0)
            {
                MessageBox.Show(__empty, _g.g._productName);
                return;
            }
            _queryParameter __batch = new _queryParameter();
            // Element 0 is the header's column list and element 1 the matching values, as the
            // insert below uses them.
            ArrayList __fields = this.qcDetailScreenTopControl1._createQueryForDatabase();
            // Mode 2 is an edit: the old header and details are deleted in the same batch before
            // the inserts, so an edit fully replaces the document.
            if (this._mode == 2)
            {
                __batch._add("delete from " + _g.d.ic_quality_control._table + " where doc_no=?", this._oldDocNo);
                __batch._add("delete from " + _g.d.ic_quality_control_detail._table + " where doc_no=?", this._oldDocNo);
            }
            // Status and trans_flag are written as literal 0 whatever the header holds, which
            // keeps the document inside the list filter.
            __batch._add("insert into " + _g.d.ic_quality_control._table + " (" + __fields[0] + "," + _g.d.ic_quality_control._ic_qc_status + "," + _g.d.ic_quality_control._trans_flag + ") values (" + __fields[1] + ", 0, 0)");
            this.icqcLabContainerControl1.icqcLabContainerGrid1._updateRowIsChangeAll(true);
            string __docNo = this.qcDetailScreenTopControl1._getDataStr(_g.d.ic_quality_control._doc_no);
            DateTime __docDate = this.qcDetailScreenTopControl1._getDataDate(_g.d.ic_quality_control._doc_date);
            // The grid writes its cells as SQL text; the document number and date go as values.
            foreach (string __insert in _myFrameWork._splitBatch(this.icqcLabContainerControl1.icqcLabContainerGrid1._createQueryForInsert(_g.d.ic_quality_control_detail._table,
                _g.d.ic_quality_control_detail._doc_no + "," + _g.d.ic_quality_control_detail._doc_date + ",", "?, ?, ", false, true)))
            {
                __batch._add(__insert, __docNo, __docDate);
            }
            // On failure nothing after this runs: no transfer, no print, no status update, and the
            // screen keeps its data.
            string __result = __batch._run(_myGlobal._databaseName);
            if (__result.Length > 0)
            {
                MessageBox.Show(__result);
                return;
            }
            MessageBox.Show("Success");
            // Target status 0. The header picks the source warehouse from the lab's current
            // status. A failed transfer shows its own error but does not stop the steps below.
            this.qcDetailScreenTopControl1.CreateTransferDoc(0, this._qcConfig);
            this.printData();
            // Runs on a background thread and is not awaited, so the screen continues at once.
            new Thread(new ProcessLabStatus()._process) { IsBackground = true }.Start();
            if (this._mode == 1)
            {
                this._afterInsertData();
            }
            else
            {
                this._afterUpdateData();
            }
            // Clearing also resets the header's cached lab status and unit factors for the next
            // document.
            this.clearScreen();
            this.qcDetailScreenTopControl1._focusFirst();
        }
    }
}
