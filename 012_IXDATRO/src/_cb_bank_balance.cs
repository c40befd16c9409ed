/*
 * Manages bank balance records stored in ic_trans under trans flag 604, on top of the
 * _ManageTransData list-and-edit frame. Delete and load filter by DataListExtraWhere, and save
 * writes the same flag, so these paths work on rows with that flag. loadToScreen remembers the
 * document number and creator details of the chosen row; saveData uses them in edit mode, where it
 * deletes the old row and inserts the screen's values in one batch. Each command is wrapped as XML
 * inside a node element and sent through _myFrameWork; an empty reply means success and any other
 * text is shown as the error.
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
    public partial class _cb_bank_balance : MyLib._ManageTransData
    {
        /// <summary>
        /// Public and static so BankBalanceScreenTop filters its running numbers by the same flag;
        /// changing it changes which rows list, delete, load and save touch.
        /// </summary>
        public static int transFlag = 604;
        /// <summary>
        /// Compared with erp_doc_format screen codes by the document number lookup in
        /// BankBalanceScreenTop.
        /// </summary>
        public static string ScreenCode = "BBL";
        public _cb_bank_balance()
        {
            InitializeComponent();
        }
        protected override string getViewFormat() { return "screen_cb_cash_payin"; }
        /// <summary>
        /// Only doc_no, with field data type 1, is given as the refer field.
        /// </summary>
        protected override _myGlobal._referFieldType[] referFieldList()
        {
            List<_myGlobal._referFieldType> _refer = new List<_myGlobal._referFieldType>();
            _refer.Add(new _myGlobal._referFieldType { _fieldName = _g.d.ic_trans._doc_no, _fieldDataType = 1 });
            return _refer.ToArray();
        }
        protected override void clearScreen()
        {
            this.bankBalanceScreenTop1._clear();
        }

        /// <summary>
        /// Gives the trans flag field name, an equals sign and 604; it is appended with AND to the
        /// delete, load and edit-mode delete statements.
        /// </summary>
        protected override string DataListExtraWhere()
        {
            return _g.d.ic_trans._trans_flag + "=" + transFlag;
        }
        /// <summary>
        /// Puts one delete per selected row into a single batch, each matched on document number
        /// and trans flag; single quotes in the number are doubled, so O'1 becomes 'O''1'. An empty
        /// reply counts as success: a notice is shown and the list reloads; otherwise the reply
        /// text appears in a message box.
        /// </summary>
        protected override void deleteData(MyLib.GridRowData[] rowDatas)
        {
            MyLib._myFrameWork _myFrameWork = new _myFrameWork();
            StringBuilder _sqlCommand = new StringBuilder();
            _sqlCommand.Append(MyLib._myGlobal._xmlHeader + "<node>");

            for (int row = 0; row < rowDatas.Length; row++)
            {
                MyLib.GridRowData _rowData = rowDatas[row];
                // Grid rows key their values as table.field, so the number is read under the
                // ic_trans table name joined to doc_no.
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
        /// Stores the row's number in _oldDocNo first, so a later edit-mode save deletes the row
        /// that was loaded. When a data set comes back, its first table fills the screen and the
        /// creator code and create time of its first row are kept; a create time that is not a
        /// DateTime, such as a database null, becomes an empty string. Returns true once the query
        /// runs, even with no data set, and false on any exception, including an empty table.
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
                    this.bankBalanceScreenTop1._loadData(_ictransDatatable);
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

        protected override void saveData()
        {
            // A non-empty message from the field check stops the save before anything is sent.
            string _error = this.bankBalanceScreenTop1._checkEmtryField();
            if (_error.Length != 0)
            {
                MessageBox.Show(_error, "ผิดพลาด", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            StringBuilder _saveSqlCommand = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
            // Index 0 holds the screen's column list and index 1 its value list; the insert below
            // extends both with creator fields and the trans flag.
            ArrayList _queryForDatabase = this.bankBalanceScreenTop1._createQueryForDatabase();

            string _createCommand = "";
            string _createData = "";
            // Edit mode: the old row, found by _oldDocNo and the flag, is deleted ahead of the
            // insert in the same batch. The insert keeps the original creator and create time and
            // adds the current user as last editor with now(). With creator A01, no create time
            // and user U9, the values gain ,'A01', null ,'U9', now().
            if (_mode == 2)
            {
                _saveSqlCommand.Append(_myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.ic_trans._table + " WHERE " + _g.d.ic_trans._doc_no + " ='" + _oldDocNo.Replace("'", "''") + "'  AND " + this.DataListExtraWhere()));
                _createCommand = "," + _g.d.ic_trans._creator_code + "," + _g.d.ic_trans._create_datetime + "," + _g.d.ic_trans._last_editor_code + "," + _g.d.ic_trans._lastedit_datetime;
                _createData = ",'" + _lastCreaterCode.Replace("'", "''") + "', " + (_createDateTime.Length == 0 ? "null" : "'" + _createDateTime.Replace("'", "''") + "'") + " ,'" + MyLib._myGlobal._userCode.Replace("'", "''") + "', now()";
            }
            else
            {
                // New record: the current user becomes creator and now() the create time.
                _createCommand = "," + _g.d.ic_trans._creator_code + "," + _g.d.ic_trans._create_datetime;
                _createData = ",'" + MyLib._myGlobal._userCode.Replace("'", "''") + "', now()";
            }
            // Head

            _saveSqlCommand.Append(MyLib._myUtil._convertTextToXmlForQuery("INSERT INTO " + _g.d.ic_trans._table + "(" + _queryForDatabase[0] + _createCommand + "," + _g.d.ic_trans._trans_flag + ") VALUES (" + _queryForDatabase[1] + _createData + "," + transFlag + ") "));

            _saveSqlCommand.Append("</node>");
            _myFrameWork _myFW = new _myFrameWork();
            string _getData = _myFW._queryList(_myGlobal._databaseName, _saveSqlCommand.ToString());
            if (_getData.Length == 0)
            {
                // After success the hook follows the mode, 1 for insert and any other value for
                // update, then the screen is cleared and the first field focused.
                _myGlobal._displayWarning(1, null);
                if (_mode == 1)
                    this._afterInsertData();
                else
                    this._afterUpdateData();

                this.clearScreen();
                this.bankBalanceScreenTop1._focusFirst();
            }
            else
            {
                MessageBox.Show(_getData, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
