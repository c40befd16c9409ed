/*
 * Manages cash balance records in ic_trans under trans flag 602 within the _ManageTransData frame.
 * Deleting and loading add the flag filter from DataListExtraWhere, and saving writes the flag
 * into each inserted row. A load records the document number, creator code and create time that an
 * edit-mode save later needs, because an edit is sent as a delete of the old row followed by a
 * fresh insert. Commands go out as XML-wrapped batches through _myFrameWork, where an empty reply
 * means success and other text is the error shown to the user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using MyLib;

namespace IXDATRO
{
    public partial class _cb_cash_balance : MyLib._ManageTransData
    {
        /// <summary>
        /// Read by CashBalanceScreenTop for running numbers, so the flag used for numbering and for
        /// stored rows stays the same.
        /// </summary>
        public static int transFlag = 602;
        public _cb_cash_balance()
        {
            InitializeComponent();
        }
        protected override string getViewFormat() { return "screen_cb_cash_payin"; }

        protected override string DataListExtraWhere()
        {
            // Produces the trans flag field name, '=', and 602, used after AND in each delete and
            // select below.
            return _g.d.ic_trans._trans_flag + "=" + transFlag;
        }
        /// <summary>
        /// Each selected grid row adds its own delete to one batch, matched on doc_no and the flag,
        /// with single quotes doubled. On an empty reply a notice is shown and the list refreshes;
        /// any other reply is displayed and the list is left as it was.
        /// </summary>
        protected override void deleteData(MyLib.GridRowData[] rowDatas)
        {
            MyLib._myFrameWork _myFrameWork = new _myFrameWork();
            StringBuilder _sqlCommand = new StringBuilder();
            _sqlCommand.Append(MyLib._myGlobal._xmlHeader + "<node>");

            for (int row = 0; row < rowDatas.Length; row++)
            {
                MyLib.GridRowData _rowData = rowDatas[row];
                // The value is read under the key built from the table name, a dot and doc_no.
                string _docNo = ((Dictionary<string, object>)_rowData)[_g.d.ic_trans._table + "." + _g.d.ic_trans._doc_no].ToString();
                _sqlCommand.AppendFormat(_myUtil._convertTextToXmlForQuery(@"delete from {0} {1}"), _g.d.ic_trans._table, " where " + _g.d.ic_trans._doc_no + @"='" + _docNo.Replace("'", "''") + "' AND " + DataListExtraWhere());
            }
            _sqlCommand.Append("</node>");
            string _getData = _myFrameWork._queryList(_myGlobal._databaseName, _sqlCommand.ToString());
            if (_getData.Length == 0)
            {
                _myGlobal._displayWarning(0, null);
                this._dataList._refreshData();
            }
            else
            {
                MessageBox.Show(_getData, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The number goes into _oldDocNo before the select, so a save in edit mode deletes exactly
        /// this row. The first table of the reply fills the screen, and creator code and create
        /// time come from its first row; a non-DateTime create time is kept as an empty string so
        /// the save can write null. Any exception, such as an empty table, returns false; otherwise
        /// it returns true, even when no data set came back.
        /// </summary>
        protected override bool loadToScreen(MyLib.GridRowData rowData, string whereString, bool forEdit)
        {
            try
            {
                _oldDocNo = ((Dictionary<string, object>)rowData)[_g.d.ic_trans._table + "." + _g.d.ic_trans._doc_no].ToString();

                StringBuilder _sqlCommand = new StringBuilder();
                _sqlCommand.Append(MyLib._myGlobal._xmlHeader + "<node>");
                _sqlCommand.Append(MyLib._myUtil._convertTextToXmlForQuery("SELECT * FROM " + _g.d.ic_trans._table + " WHERE " + _g.d.ic_trans._doc_no + " = '" + _oldDocNo.Replace("'", "''") + "'  AND " + this.DataListExtraWhere()));
                _sqlCommand.Append("</node>");

                _myFrameWork _myFC = new _myFrameWork();
                ArrayList _getData = _myFC._queryListGetData(_myGlobal._databaseName, _sqlCommand.ToString());
                if (_getData.Count > 0)
                {
                    DataTable _ictransDatatable = ((DataSet)_getData[0]).Tables[0];
                    this.cashBalanceScreenTop1._loadData(_ictransDatatable);
                    _lastCreaterCode = _ictransDatatable.Rows[0][_g.d.ic_trans._creator_code].ToString();
                    _createDateTime = (_ictransDatatable.Rows[0][_g.d.ic_trans._create_datetime] is DateTime) ? MyLib._myGlobal._convertDateTimeToQuery((DateTime)_ictransDatatable.Rows[0][_g.d.ic_trans._create_datetime]) : "";
                }
                return true;
            }// try
            catch (Exception)
            {

            }
            return false;
        }

        protected override _myGlobal._referFieldType[] referFieldList()
        {
            List<_myGlobal._referFieldType> _refer = new List<_myGlobal._referFieldType>();
            // doc_no with data type 1 is the only refer field.
            _refer.Add(new _myGlobal._referFieldType { _fieldName = _g.d.ic_trans._doc_no, _fieldDataType = 1 });
            return _refer.ToArray();
        }

        protected override void clearScreen()
        {
            this.cashBalanceScreenTop1._clear();
        }

        /// <summary>
        /// A message from _checkEmtryField aborts the save. The screen supplies columns at index 0
        /// and values at index 1 of _createQueryForDatabase; the insert appends creator fields and
        /// the flag to both lists in the same order.
        /// </summary>
        protected override void saveData()
        {
            string _error = this.cashBalanceScreenTop1._checkEmtryField();
            if (_error.Length != 0)
            {
                MessageBox.Show(_error, "ผิดพลาด", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            StringBuilder _saveSqlCommand = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");

            ArrayList _queryForDatabase = this.cashBalanceScreenTop1._createQueryForDatabase();

            string _createCommand = "";
            string _createData = "";
            // In edit mode the delete of the loaded row is placed before the insert in the same
            // batch, so the edited record replaces the old row. The original creator code and
            // create time are carried over, null when none was kept, and the current user and
            // now() fill the last editor fields.
            if (_mode == 2)
            {
                _saveSqlCommand.Append(_myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.ic_trans._table + " WHERE " + _g.d.ic_trans._doc_no + " ='" + _oldDocNo.Replace("'", "''") + "'  AND " + this.DataListExtraWhere()));
                _createCommand = "," + _g.d.ic_trans._creator_code + "," + _g.d.ic_trans._create_datetime + "," + _g.d.ic_trans._last_editor_code + "," + _g.d.ic_trans._lastedit_datetime;
                _createData = ",'" + _lastCreaterCode.Replace("'", "''") + "', " + (_createDateTime.Length == 0 ? "null" : "'" + _createDateTime.Replace("'", "''") + "'") + " ,'" + MyLib._myGlobal._userCode.Replace("'", "''") + "', now()";
            }
            else
            {
                // For a new record the current user and now() fill the creator and create time
                // fields.
                _createCommand = "," + _g.d.ic_trans._creator_code + "," + _g.d.ic_trans._create_datetime;
                _createData = ",'" + MyLib._myGlobal._userCode.Replace("'", "''") + "', now()";
            }
            // Head

            _saveSqlCommand.Append(MyLib._myUtil._convertTextToXmlForQuery("INSERT INTO " + _g.d.ic_trans._table + "(" + _queryForDatabase[0] + _createCommand + "," + _g.d.ic_trans._trans_flag + ") VALUES (" + _queryForDatabase[1] + _createData + "," + transFlag + ") "));

            _saveSqlCommand.Append("</node>");
            _myFrameWork _myFW = new _myFrameWork();
            string _getData = _myFW._queryList(_myGlobal._databaseName, _saveSqlCommand.ToString());
            // Success shows a notice, calls the insert hook when the mode is 1 and the update hook
            // otherwise, then clears the screen and focuses its first field; any other reply is
            // shown as an error.
            if (_getData.Length == 0)
            {
                _myGlobal._displayWarning(1, null);
                if (_mode == 1)
                    this._afterInsertData();
                else
                    this._afterUpdateData();

                this.clearScreen();
                this.cashBalanceScreenTop1._focusFirst();
            }
            else
            {
                MessageBox.Show(_getData, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
