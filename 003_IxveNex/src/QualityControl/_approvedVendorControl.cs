/*
 * Hosts the approved vendor screen inside a list-and-detail transaction manager and implements its
 * load, clear, save and delete hooks against the approved vendor list table. Loading runs one
 * query that also pulls item, supplier and manufacturer names through subqueries, fills the
 * screen, and records the loaded document number in _oldDocNo. Saving builds an XML batch of SQL:
 * in edit mode (_mode 2) it first deletes the row under that remembered number, then inserts the
 * screen's current values, so an edited document number replaces the old row. Deleting batches one
 * delete per selected grid row and refreshes the list on success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using MyLib;

namespace IxveNex.QualityControl
{
    public class _approvedVendorControl : MyLib._ManageTransData
    {
        ApprovedVendorScreenTop approvedVendorScreenTop1;
        public _approvedVendorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only doc_no, with data type 1, is returned as the field that identifies a record.
        /// </summary>
        protected override MyLib._myGlobal._referFieldType[] referFieldList()
        {
            List<_myGlobal._referFieldType> _temp = new List<_myGlobal._referFieldType>();

            _myGlobal._referFieldType _place;

            _place = new _myGlobal._referFieldType();
            _place._fieldName = _g.d.qc_approved_vendor_list._doc_no;
            _place._fieldDataType = 1;
            _temp.Add(_place);

            return _temp.ToArray();
        }

        /// <summary>
        /// whereString is appended straight after the table name, so it must begin with its own
        /// space and where clause. Returns false and leaves the screen untouched when no row comes
        /// back.
        /// </summary>
        protected override bool loadToScreen(MyLib.GridRowData rowData, string whereString, bool forEdit)
        {
            string _query = "select *  " +
                ", (select name_1 from ic_inventory where ic_inventory.code = qc_approved_vendor_list.item_code) as item_name " +
                ", (select name_1 from ap_supplier where ap_supplier.code = qc_approved_vendor_list.supplier_code) as supplier_name " +
                " , (select name_1 from manufacturer_list where manufacturer_list.code = qc_approved_vendor_list.manufacturer_code) as mfn_name " +
                " from " + _g.d.qc_approved_vendor_list._table +
                whereString;
            DataSet _ds = new _myFrameWork()._queryShort(_query);
            // Both the table count and the row count are checked before reading Rows[0] below.
            if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
            {
                approvedVendorScreenTop1._loadData(_ds.Tables[0]);

                // The number is read back from the screen after loading, and saveData uses it in
                // edit mode to delete the old row.
                _oldDocNo = this.approvedVendorScreenTop1._getDataStr(_g.d.qc_approved_vendor_list._doc_no);

                string icCode = _ds.Tables[0].Rows[0]["item_code"].ToString();
                string icName = _ds.Tables[0].Rows[0]["item_name"].ToString();
                string supCode = _ds.Tables[0].Rows[0]["supplier_code"].ToString();
                string supName = _ds.Tables[0].Rows[0]["supplier_name"].ToString();
                string mfnCode = _ds.Tables[0].Rows[0]["manufacturer_code"].ToString();
                string mfnName = _ds.Tables[0].Rows[0]["mfn_name"].ToString();

                // Each code is set together with its looked-up name from the subquery columns,
                // which _loadData alone does not handle.
                this.approvedVendorScreenTop1._setDataStr(_g.d.qc_approved_vendor_list._item_code,icCode, icName, true);
                this.approvedVendorScreenTop1._setDataStr(_g.d.qc_approved_vendor_list._supplier_code, supCode, supName, true);
                this.approvedVendorScreenTop1._setDataStr(_g.d.qc_approved_vendor_list._manufacturer_code,mfnCode, mfnName, true);
                return true;
            }
            return false;
        }

        protected override void clearScreen()
        {
            approvedVendorScreenTop1._clear();
        }

        protected override string getViewFormat()
        {
            return "screen_vendor_approved_list";
        }

        protected override void deleteData(MyLib.GridRowData[] rowDatas)
        {
            MyLib._myFrameWork _myFrameWork = new _myFrameWork();

            StringBuilder _sb = new StringBuilder();
            _sb.Append(MyLib._myGlobal._xmlHeader + "<node>");
            foreach (GridRowData _rowData in rowDatas)
            {
                // Grid values are keyed as table name, a dot, then field name, and quotes in the
                // number are doubled before it is embedded in the SQL.
                string _doc_no = _rowData[_g.d.qc_approved_vendor_list._table + "." + _g.d.qc_approved_vendor_list._doc_no].ToString();

                _sb.Append(string.Format(MyLib._myUtil._convertTextToXmlForQuery("delete from {0} {1}"),
                    _g.d.qc_approved_vendor_list._table,
                    " where " + _g.d.qc_approved_vendor_list._doc_no + "='" + _doc_no.Replace("'", "''") + "'")
                    );
            }
            _sb.Append("</node>");
            // All deletes go in one batch call. An empty result means success, and any returned
            // text is shown as the error.
            string _result = _myFrameWork._queryList(_myGlobal._databaseName, _sb.ToString());
            if (_result.Length == 0)
            {
                MyLib._myGlobal._displayWarning(0, null);
                _dataList._refreshData();
            }
            else
            {
                MessageBox.Show(_result, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void saveData()
        {
            StringBuilder _sb = new StringBuilder();
            _sb.Append(MyLib._myGlobal._xmlHeader + "<node>");

            // Index 0 holds the column list and index 1 the matching values, and both are used in
            // the INSERT below.
            ArrayList _dataQuery = approvedVendorScreenTop1._createQueryForDatabase();

            // ถ้าเป็นการ Edit ให้ Remove ก่อน
            if (_mode == 2)
            {
                // A null _oldDocNo becomes an empty string, so the delete then targets doc_no =
                // ''.
                string _oldDocNoValue = (_oldDocNo == null) ? "" : _oldDocNo.Replace("'", "''");
                _sb.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.qc_approved_vendor_list._table + " where doc_no = '" + _oldDocNoValue + "' "));
            }

            _sb.Append(MyLib._myUtil._convertTextToXmlForQuery("INSERT INTO " + _g.d.qc_approved_vendor_list._table + "(" + _dataQuery[0] + ") VALUES (" + _dataQuery[1] + ") "));

            _sb.Append("</node>");

            MyLib._myFrameWork _myFrameWork = new _myFrameWork();
            string _result = _myFrameWork._queryList(MyLib._myGlobal._databaseName, _sb.ToString());
            if (_result.Length > 0)
            {
                MessageBox.Show(_result);
            }
            else
            {
                MessageBox.Show("Success");

                // Mode 1 takes the insert notification, and any other mode reaching here takes the
                // update one.
                if (_mode == 1)
                {
                    this._afterInsertData();
                }
                else
                {
                    this._afterUpdateData();
                }

                // The screen is cleared only on success. On failure the entered values stay on the
                // screen so the user can retry.
                clearScreen();
                approvedVendorScreenTop1._focusFirst();
            }

        }

        private void InitializeComponent()
        {
            this.approvedVendorScreenTop1 = new ApprovedVendorScreenTop();
            this._mainPanel.SuspendLayout();
            this._form1.SuspendLayout();
            this._form2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainPanel
            // 
            this._mainPanel.Controls.Add(this.approvedVendorScreenTop1);
            this._mainPanel.Size = new System.Drawing.Size(633, 690);
            // 
            // _dataList
            // 
            this._dataList.Size = new System.Drawing.Size(80, 715);
            // 
            // _form1
            // 
            this._form1.ClientSize = new System.Drawing.Size(80, 715);
            // 
            // _form2
            // 
            this._form2.ClientSize = new System.Drawing.Size(633, 715);
            // 
            // _dock
            // 
            this._dock.Size = new System.Drawing.Size(716, 734);
            // 
            // approvedVendorScreenTop1
            // 
            this.approvedVendorScreenTop1._isChange = false;
            this.approvedVendorScreenTop1.AutoSize = true;
            this.approvedVendorScreenTop1.BackColor = System.Drawing.Color.Transparent;
            this.approvedVendorScreenTop1.Dock = System.Windows.Forms.DockStyle.Top;
            this.approvedVendorScreenTop1.Location = new System.Drawing.Point(3, 3);
            this.approvedVendorScreenTop1.Name = "approvedVendorScreenTop1";
            this.approvedVendorScreenTop1.Size = new System.Drawing.Size(627, 111);
            this.approvedVendorScreenTop1.TabIndex = 0;
            // 
            // _approvedVendorControl
            // 
            this.Name = "_approvedVendorControl";
            this.Size = new System.Drawing.Size(716, 734);
            this._mainPanel.ResumeLayout(false);
            this._mainPanel.PerformLayout();
            this._form1.ResumeLayout(false);
            this._form1.PerformLayout();
            this._form2.ResumeLayout(false);
            this._form2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
