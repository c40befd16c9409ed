using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using MyLib;

namespace IxveNex.QualityControl
{
    /// <summary>
    /// The labs (ic_qc_lab, list screen_qc_lab): a lab with its containers and their QC status;
    /// its retest date and the name of who identified it can be corrected, its labels printed
    /// again, and a lab that no QC document uses deleted.
    /// </summary>
    public class QCLabList : _ManageTransData
    {
        _myScreen _labScreen;
        ICQCLabContainerGrid _containerGrid;

        public QCLabList()
        {
            this._labScreen = new _myScreen();
            this._labScreen._table_name = _g.d.ic_qc_lab._table;
            this._labScreen._maxColumn = 1;
            this._labScreen.Dock = DockStyle.Top;
            this._labScreen.AutoSize = true;
            int __row = 0;
            this._labScreen._addTextBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._lab_no, 1, 25);
            this._labScreen._addDateBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._create_date, 1, true);
            this._labScreen._addTextBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._doc_ref, 1, 25);
            this._labScreen._addDateBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._doc_ref_date, 1, true);
            this._labScreen._addTextBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._item_code, 1, 25);
            this._labScreen._addTextBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._item_name, 1, 100);
            this._labScreen._addTextBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._lot_number, 1, 50);
            this._labScreen._addTextBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._mfn_name, 1, 100);
            this._labScreen._addDateBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._mfd_date, 1, true);
            this._labScreen._addDateBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._expire_date, 1, true);
            this._labScreen._addNumberBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._qty, 1, 2, true);
            this._labScreen._addTextBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._unit_code, 1, 25);
            this._labScreen._addNumberBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._container_qty, 1, 0, true);
            this._labScreen._addNumberBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._container_weight, 1, 2, true);
            this._labScreen._addComboBox(__row++, 0, _g.d.ic_qc_lab._lab_status, true, new string[] { _g.d.ic_quality_control._ic_qc_quarantine, _g.d.ic_quality_control._ic_qc_pass, _g.d.ic_quality_control._ic_qc_reject, _g.d.ic_quality_control._ic_qc_inprocess }, false);
            this._labScreen._addTextBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._ref_lab_no, 1, 25);
            // What can be corrected.
            this._labScreen._addDateBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._retest_date, 1, true);
            this._labScreen._addTextBox(__row++, 0, 1, 0, _g.d.ic_qc_lab._identify_by, 1, 100);
            foreach (string __field in new string[] { _g.d.ic_qc_lab._lab_no, _g.d.ic_qc_lab._create_date, _g.d.ic_qc_lab._doc_ref, _g.d.ic_qc_lab._doc_ref_date, _g.d.ic_qc_lab._item_code,
                _g.d.ic_qc_lab._item_name, _g.d.ic_qc_lab._lot_number, _g.d.ic_qc_lab._mfn_name, _g.d.ic_qc_lab._mfd_date, _g.d.ic_qc_lab._expire_date, _g.d.ic_qc_lab._qty,
                _g.d.ic_qc_lab._unit_code, _g.d.ic_qc_lab._container_qty, _g.d.ic_qc_lab._container_weight, _g.d.ic_qc_lab._lab_status, _g.d.ic_qc_lab._ref_lab_no })
            {
                this._labScreen._enabedControl(__field, false);
            }
            this._containerGrid = new ICQCLabContainerGrid();
            this._containerGrid.Dock = DockStyle.Fill;
            this._mainPanel.Controls.Add(this._containerGrid);
            this._mainPanel.Controls.Add(this._labScreen);
            this.Name = "QCLabList";
        }

        protected override string getViewFormat()
        {
            return "screen_qc_lab";
        }

        protected override _myGlobal._referFieldType[] referFieldList()
        {
            return new _myGlobal._referFieldType[] { new _myGlobal._referFieldType() { _fieldName = _g.d.ic_qc_lab._lab_no, _fieldDataType = 1 } };
        }

        protected override void clearScreen()
        {
            this._labScreen._clear();
            this._containerGrid._clear();
        }

        protected override bool loadToScreen(GridRowData rowData, string whereString, bool forEdit)
        {
            this.clearScreen();
            string __labNo = rowData[_g.d.ic_qc_lab._table + "." + _g.d.ic_qc_lab._lab_no].ToString();
            DataSet __lab = _queryParameter._query(_myGlobal._databaseName, "select * from ic_qc_lab where lab_no = ?", __labNo);
            if (__lab.Tables.Count == 0 || __lab.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            this._labScreen._loadData(__lab.Tables[0]);
            this._oldDocNo = __labNo;
            DataSet __containers = _queryParameter._query(_myGlobal._databaseName, "select container_no, container_pack_size from ic_qc_lab_container where lab_no = ? order by line_number, container_no", __labNo);
            if (__containers.Tables.Count > 0)
            {
                this._containerGrid._loadFromDataTable(__containers.Tables[0]);
            }
            return true;
        }

        protected override void saveData()
        {
            if (this._mode != 2 || this._oldDocNo.Length == 0)
            {
                MessageBox.Show(_myGlobal._resource("เลือก Lab จากรายการ"), _g.g._productName);
                return;
            }
            _queryParameter __batch = new _queryParameter();
            __batch._add("update ic_qc_lab set retest_date = ?, identify_by = ? where lab_no = ?",
                this._labScreen._getDataDate(_g.d.ic_qc_lab._retest_date), this._labScreen._getDataStr(_g.d.ic_qc_lab._identify_by), this._oldDocNo);
            string __result = __batch._run(_myGlobal._databaseName);
            if (__result.Length > 0)
            {
                MessageBox.Show(__result);
                return;
            }
            MessageBox.Show("Success");
            this._afterUpdateData();
            this.clearScreen();
        }

        /// <summary>Deletes the labs no QC document names, with their containers.</summary>
        protected override void deleteData(GridRowData[] rowDatas)
        {
            StringBuilder __used = new StringBuilder();
            foreach (GridRowData __row in rowDatas)
            {
                string __labNo = __row[_g.d.ic_qc_lab._table + "." + _g.d.ic_qc_lab._lab_no].ToString();
                DataSet __documents = _queryParameter._query(_myGlobal._databaseName, "select doc_no from ic_quality_control where lab_no = ? or lab_retest = ? limit 1", __labNo, __labNo);
                if (__documents.Tables.Count == 0 || __documents.Tables[0].Rows.Count > 0)
                {
                    __used.Append(" " + __labNo);
                    continue;
                }
                _queryParameter __batch = new _queryParameter();
                __batch._add("delete from ic_qc_lab_container where lab_no = ?", __labNo);
                __batch._add("delete from ic_qc_lab where lab_no = ?", __labNo);
                string __result = __batch._run(_myGlobal._databaseName);
                if (__result.Length > 0)
                {
                    MessageBox.Show(__result, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            if (__used.Length > 0)
            {
                MessageBox.Show(_myGlobal._resource("Lab ที่มีเอกสารตรวจสอบคุณภาพ ลบไม่ได้") + ":" + __used.ToString(), _g.g._productName);
            }
            this._dataList._refreshData();
        }

        /// <summary>The lab's labels again, one per container.</summary>
        protected override void printData()
        {
            if (this._labScreen._getDataStr(_g.d.ic_qc_lab._lab_no).Length == 0)
            {
                return;
            }
            OBVIVIA._icQualityLabelPrint __print = new OBVIVIA._icQualityLabelPrint("", "IQC");
            __print.StartPosition = FormStartPosition.CenterScreen;
            decimal __weight = (this._containerGrid._rowData.Count > 0) ? _myGlobal._decimalPhase(this._containerGrid._cellGet(0, _g.d.ic_qc_lab_container._container_pack_size).ToString()) : this._labScreen._getDataNumber(_g.d.ic_qc_lab._container_weight);
            __print.AddLabPrint(this._labScreen._getDataStr(_g.d.ic_qc_lab._lab_no), this._labScreen._getDataDate(_g.d.ic_qc_lab._create_date), this._labScreen._getDataDate(_g.d.ic_qc_lab._doc_ref_date),
                this._labScreen._getDataStr(_g.d.ic_qc_lab._doc_ref), this._labScreen._getDataStr(_g.d.ic_qc_lab._item_code), this._labScreen._getDataStr(_g.d.ic_qc_lab._item_name),
                this._labScreen._getDataStr(_g.d.ic_qc_lab._lot_number), this._labScreen._getDataStr(_g.d.ic_qc_lab._mfn_name), this._labScreen._getDataDate(_g.d.ic_qc_lab._mfd_date),
                this._labScreen._getDataDate(_g.d.ic_qc_lab._expire_date), this._labScreen._getDataDate(_g.d.ic_qc_lab._retest_date), this._containerGrid._rowData.Count, __weight,
                this._labScreen._getDataStr(_g.d.ic_qc_lab._identify_by), "", "");
            __print.ShowDialog();
        }
    }
}
