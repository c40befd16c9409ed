/*
 * Loads one journal summary document, with its close-account and journal records, into a composite
 * screen, saves it back, and writes an audit row to the logs database. loadToScreen fetches five
 * result sets in one batched query keyed by document number, fills each screen part, and records
 * the old number, date, total debit, creator, create time and a JSON snapshot. saveData validates
 * the screen, builds a single batch that on update first deletes the old summary rows and then
 * inserts fresh ones, and runs it. Only after a successful batch does it write the log, which
 * reads the fields captured at load, and clear the screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using MyLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VELRETEC.JournalSummary
{
    public partial class JournalSummaryControl : _ManageTransData
    {
        /// <summary>
        /// Document number as loaded; it keys the deletes on update and is written as old_doc_no in
        /// the log, and stays empty for a new document.
        /// </summary>
        private string oldDocNo = "";
        private decimal oldAmount = 0M;
        /// <summary>
        /// A default DateTime here means no create time was known, and saveData then writes null
        /// instead of a timestamp.
        /// </summary>
        private DateTime createDateTime;
        private string oldDocDate = "";
        private JournalSummaryScreenControl journalSummaryScreenControl;
        /// <summary>
        /// JSON snapshot of the screen taken in loadToScreen, bound as data_old when an update is
        /// logged.
        /// </summary>
        private JObject _oldJsonLogs;
        /// <summary>
        /// Creator of the loaded document, written back on update so the creator column keeps its
        /// original value instead of the current user.
        /// </summary>
        private string lastCreaterCode = "";

        public JournalSummaryControl()
        {
            InitializeComponent();
        }

        protected override string getViewFormat()
        {
            return "screen_gl_summary";
        }

        protected override _myGlobal._referFieldType[] referFieldList()
        {
            var _referFieldList = new List<_myGlobal._referFieldType>();
            // The document number is the only refer field, with data type code 1 as given.
            _referFieldList.Add(new _myGlobal._referFieldType { _fieldName = _g.d.gl_journal_summary._doc_no, _fieldDataType = 1 });

            return _referFieldList.ToArray();
        }

        #region ล้างหน้าจอ

        protected override void clearScreen()
        {
            this.journalSummaryScreenControl._clearScreeen();
            this.lastCreaterCode = "";
            this.createDateTime = new DateTime();
            oldDocNo = "";
            this.oldDocDate = "";
            this.oldAmount = 0M;
        }

        #endregion

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; for example O'Neil
        /// becomes O''Neil, and null becomes an empty string.
        /// </summary>
        private static string _sqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #region LOGS Manage

        /// <summary>
        /// Builds an object with keys screentop, screenmore and screendetail; screenmore is null
        /// when the bottom screen does not exist.
        /// </summary>
        public JObject _getLogsJsonStr()
        {
            JObject screenTopJson = this.journalSummaryScreenControl.journalSummaryScreenTop._getJson(false);
            JObject screenBottomJson = this.journalSummaryScreenControl.journalSummaryScreenBottom == null ? null : this.journalSummaryScreenControl.journalSummaryScreenBottom._getJson(false);
            JArray detailJson = this.journalSummaryScreenControl.journalSummaryDetailGrid._getJson("details");

            JObject _joResult = new JObject();
            _joResult.Add("screentop", screenTopJson);
            _joResult.Add("screenmore", screenBottomJson);
            _joResult.Add("screendetail", detailJson);
            return _joResult;
        }

        /// <summary>
        /// The number of byte values bound here must match the question marks that _createFullLogs
        /// appends for the same mode: none for delete, new and old JSON for update, new JSON only
        /// otherwise.
        /// </summary>
        void _writeFullLogs(int mode)
        {
            JObject json = this._getLogsJsonStr();
            UTF8Encoding _utf8 = new UTF8Encoding();

            byte[] _oldJsonByte = null;
            if (this._oldJsonLogs != null)
            {
                _oldJsonByte = _utf8.GetBytes(this._oldJsonLogs.ToString());
            }
            byte[] jsonForLogsBy = _utf8.GetBytes(json.ToString());

            String sqlFull = this._createFullLogs(mode);
            _myFrameWork _myFW = new _myFrameWork();
            object[] _dataLogsFile = null;
            // Delete leaves _dataLogsFile null and takes the plain insert path below, so no
            // parameters are bound.
            if (mode != _g.g._transFlagGlobal._delete)
            {
                if (mode == _g.g._transFlagGlobal._update)
                {
                    _dataLogsFile = new object[] { jsonForLogsBy, _oldJsonByte };
                }
                else
                {
                    _dataLogsFile = new object[] { jsonForLogsBy };
                }
            }

            String queryFullLogsResult;
            if (mode == _g.g._transFlagGlobal._delete)
            {
                queryFullLogsResult = _myFW._queryInsertOrUpdate(_myGlobal._logsDatabaseName, sqlFull);
            }
            else
            {
                queryFullLogsResult = _myFW._queryByteData(_myGlobal._logsDatabaseName, sqlFull, _dataLogsFile);
            }

            // A non-empty return is treated as the error text of the failed log insert.
            if (queryFullLogsResult.Length > 0)
            {
                MessageBox.Show(queryFullLogsResult, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        String _createFullLogs(int mode)
        {
            // On delete the number, date and amount come from the fields captured at load;
            // otherwise from the screen, whose _getDataStrQuery result goes into the SQL as is
            // while the delete branch adds its own quotes.
            String _findNewCode = mode == _g.g._transFlagGlobal._delete ? "'" + _sqlText(this.oldDocNo) + "'" : this.journalSummaryScreenControl.journalSummaryScreenTop._getDataStrQuery(_g.d.gl_journal_summary._doc_no);
            String newDocDate = mode == _g.g._transFlagGlobal._delete ? "'" + _sqlText(this.oldDocDate) + "'" : this.journalSummaryScreenControl.journalSummaryScreenTop._getDataStrQuery(_g.d.gl_journal_summary._doc_date);
            decimal newAmount = mode == _g.g._transFlagGlobal._delete ? this.oldAmount : this.journalSummaryScreenControl.journalSummaryScreenBottom._getDataNumber(_g.d.gl_journal_summary._total_debit);
            String _jsonField = "", _jsonQuest = "";
            String newCustCode = "";
            String oldCustCode = "";

            // Update adds ",data_new,data_old" with ",?,?", insert adds ",data_new" with ",?", and
            // delete adds no JSON columns.
            switch (mode)
            {
                case _g.g._transFlagGlobal._delete:
                    break;
                case _g.g._transFlagGlobal._update:
                    _jsonField = ",data_new,data_old";
                    _jsonQuest = ",?,?";
                    break;
                default:
                    _jsonField = ",data_new";
                    _jsonQuest = ",?";
                    break;
            }
            _jsonField = _jsonField == null ? "" : _jsonField;
            _jsonQuest = _jsonQuest == null ? "" : _jsonQuest;

            // The mode is stored as function_code, trans_flag and trans_type are fixed at 0, both
            // customer codes are empty, old_doc_date is null when no date was loaded, and the
            // timestamp uses a fixed en-US format.
            String sql = "insert into erp_logs(doc_no,computer_name,menu_name,function_code,user_code,date_time,doc_date,old_doc_date,old_doc_no,trans_flag,trans_type,old_doc_amount,doc_amount,old_cust_code, cust_code" + _jsonField + ") values (" + _findNewCode + ", '" + SystemInformation.ComputerName + "','MENU_GL_SUMMARY', " + mode + ", '" + _myGlobal._userCode + "' ,'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US")) + "', " + newDocDate + "," + (this.oldDocDate.Equals("") ? "null" : "'" + _sqlText(this.oldDocDate) + "'") + ", '" + _sqlText(this.oldDocNo) + "',0,0," + this.oldAmount + "," + newAmount + ",'" + oldCustCode + "','" + newCustCode + "'" + _jsonQuest + ")";
            return sql;
        }

        #endregion

        protected override bool loadToScreen(GridRowData rowData, String whereString, bool forEdit)
        {
            // The grid row key is the table name and column joined by a dot.
            this.oldDocNo = rowData[_g.d.gl_journal_summary._table + "." + _g.d.gl_journal_summary._doc_no].ToString();
            String _docNoQuery = _sqlText(this.oldDocNo);
            StringBuilder _queryString = new StringBuilder();
            _queryString.Append(_myGlobal._xmlHeader + "<node>");

            
            #region SummaryList 
            // The five queries below must keep this order, because the result sets are read back
            // by index 0 to 4.
            _queryString.Append(_myUtil._convertTextToXmlForQuery("SELECT * FROM " + _g.d.gl_journal_summary._table + " WHERE " + _g.d.gl_journal_summary._doc_no + "='" + _docNoQuery + "'"));
            #endregion

            #region Summary Grid
            _queryString.Append(_myUtil._convertTextToXmlForQuery("SELECT * FROM " + _g.d.gl_journal_summary_detail._table + " WHERE " + _g.d.gl_journal_summary_detail._doc_no + "='" + _docNoQuery + "'")); 
            #endregion

            #region Product Balance List
            // A correlated subquery adds each close-account row's account name from the chart of
            // accounts under the account-name column.
            _queryString.Append(_myUtil._convertTextToXmlForQuery("SELECT *, (select "+_g.d.gl_chart_of_account._name_1+" from " + _g.d.gl_chart_of_account._table + " where " + _g.d.gl_summary_close_account_detaiil._table+"."+_g.d.gl_summary_close_account_detaiil._account_code+"=" + _g.d.gl_chart_of_account._table + "." + _g.d.gl_chart_of_account._code + " ) as "+_g.d.gl_summary_close_account_detaiil._account_name+" FROM " + _g.d.gl_summary_close_account_detaiil._table + " WHERE " + _g.d.gl_summary_close_account_detaiil._doc_no + "='" + _docNoQuery + "'"));
            #endregion

            #region Journal List
            _queryString.Append(_myUtil._convertTextToXmlForQuery("SELECT * FROM " + _g.d.gl_journal._table + " WHERE " + _g.d.gl_journal._doc_no + "='" + _docNoQuery + "'"));
            #endregion

            #region Journal Grid
            // Journal detail lines come back ordered by line number so the grid shows them in
            // entry order.
            _queryString.Append(_myUtil._convertTextToXmlForQuery("SELECT * FROM " + _g.d.gl_journal_detail._table + " WHERE " + _g.d.gl_journal_detail._doc_no + "='" + _docNoQuery + "' order by " + _g.d.gl_journal_detail._line_number));
            #endregion
            _queryString.Append("</node>");
            ArrayList _getData = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, _queryString.ToString());

            if (_getData.Count > 0)
            {
                DataTable _dtMaster = ((DataSet)_getData[0]).Tables[0];

                //แสดงข้อมูล Summary
                this.journalSummaryScreenControl.journalSummaryScreenTop._loadData(_dtMaster);
                // Index 1 is the summary detail, 2 the close-account rows, 3 the journal header
                // and 4 the journal detail; the master row in index 0 feeds the top, close-account
                // top and bottom screens.
                this.journalSummaryScreenControl.journalSummaryDetailGrid._loadFromDataTable(((DataSet)_getData[1]).Tables[0]);

                //แสดงข้อมูล CloseAccount
                this.journalSummaryScreenControl._closeAccountScreenTop._loadData(_dtMaster);
                this.journalSummaryScreenControl.productFinalBalanceGrid._loadFromDataTable(((DataSet)_getData[2]).Tables[0]);

                //แสดงข้อมูล Journal
                this.journalSummaryScreenControl.journalSummaryScreenBottom._loadData(_dtMaster);
                this.journalSummaryScreenControl._glCloseAccountControl._journalScreen._loadData(((DataSet)_getData[3]).Tables[0]);
                this.journalSummaryScreenControl._glCloseAccountControl._glDetail._glDetailGrid._loadFromDataTable(((DataSet)_getData[4]).Tables[0]);

                // These values from the master row are kept for a later update and for the log's
                // old columns.
                lastCreaterCode = _dtMaster.Rows[0][_g.d.gl_journal_summary._creator_code].ToString();

                this.oldDocDate = _dtMaster.Rows[0][_g.d.gl_journal_summary._doc_date].ToString();
                this.oldAmount = _myGlobal._decimalPhase(_dtMaster.Rows[0][_g.d.gl_journal_summary._total_debit].ToString());

                // Taken after every screen part is filled, so the snapshot reflects the document
                // as loaded.
                this._oldJsonLogs = this._getLogsJsonStr();

                //createDateTime
                string _tempCreateDateTime = _dtMaster.Rows[0][_g.d.gl_journal_summary._create_datetime].ToString();
                // An empty create time leaves createDateTime at its default, which saveData writes
                // as null.
                if (_tempCreateDateTime.Length > 0)
                {
                    createDateTime = _myGlobal._convertDateFromQuery(_tempCreateDateTime);
                }
                return true;
            }

            return false;
        }

        protected override void saveData()
        {
            // An empty field or debit and credit totals that differ stop the save.
            string _checkResult = this.journalSummaryScreenControl.check();
            if (_checkResult.Length > 0)
            {
                MessageBox.Show(_checkResult, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            StringBuilder _queryString = new StringBuilder(_myGlobal._xmlHeader + "<node>");
            // Each returned list holds the column list at index 0 and the matching value list at
            // index 1, as the master insert below uses them.
            ArrayList _queryMasterInsert = journalSummaryScreenControl.journalSummaryScreenTop._createQueryForDatabase();
            ArrayList _queryAccInsert = this.journalSummaryScreenControl._closeAccountScreenTop._createQueryForDatabase();
            ArrayList _queryBottonInsert = this.journalSummaryScreenControl.journalSummaryScreenBottom._createQueryForDatabase();
            String crud = "";
            String crud2 = "";

            #region Control Data OldDocno by Update and Insert
            // On update the summary header, summary detail and close-account detail rows for the
            // old number are deleted in the same batch, so the inserts below recreate them rather
            // than duplicating them.
            if (this._mode == _g.g._transFlagGlobal._update)
            {
                String _docNoQuery = _sqlText(this.oldDocNo);
                _queryString.Append(_myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.gl_journal_summary._table + " WHERE " + _g.d.gl_journal_summary._doc_no + " ='" + _docNoQuery + "'"));
                _queryString.Append(_myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.gl_journal_summary_detail._table + " WHERE " + _g.d.gl_journal_summary_detail._doc_no + " ='" + _docNoQuery + "'"));
                _queryString.Append(_myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.gl_summary_close_account_detaiil._table + " WHERE " + _g.d.gl_summary_close_account_detaiil._doc_no + " ='" + _docNoQuery + "'"));
                // Update keeps the stored creator and create time and sets the last editor to the
                // current user with the database time from now().
                crud = "," + _g.d.gl_journal_summary._creator_code + "," + _g.d.gl_journal_summary._create_datetime + "," + _g.d.gl_journal_summary._last_editor_code + "," + _g.d.gl_journal_summary._lastedit_datetime;
                // createDateTime is written in a fixed yyyy-MM-dd HH:mm:ss format; if the
                // document had no create time it is written as null.
                crud2 = ",'" + _sqlText(lastCreaterCode) + "', " + (this.createDateTime == new DateTime() ? "null" : "'" + _myGlobal._convertDateTimeToQuery(this.createDateTime) + "'") + " ,'" + _myGlobal._userCode + "', now()";
            }
            else
            {
                // A new document records the current user as creator with the database time.
                crud = "," + _g.d.gl_journal_summary._creator_code + "," + _g.d.gl_journal_summary._create_datetime;
                crud2 = ",'" + _myGlobal._userCode + "', now()";
            }
            #endregion

            #region  Query Master
            // Columns and values are concatenated in the same order (top, close-account top, audit
            // columns, bottom), so each part must keep its two lists aligned.
            _queryString.Append(_myUtil._convertTextToXmlForQuery("INSERT INTO " + _g.d.gl_journal_summary._table +"("+ _queryMasterInsert[0] + "," + _queryAccInsert[0] + crud + ","+ _queryBottonInsert[0]+ ") VALUES (" + _queryMasterInsert[1] + "," + _queryAccInsert[1] + crud2 + "," + _queryBottonInsert[1]+ ") "));
            #endregion

            #region  Query SummaryGrid
            // Every row is marked as changed before the insert text is built, because on update
            // all old detail rows have just been deleted.
            this.journalSummaryScreenControl.journalSummaryDetailGrid._updateRowIsChangeAll(true);
            // The document number and date from the top screen are prefixed to each detail row,
            // with the trailing commas joining them to the grid's own columns.
            _queryString.Append(this.journalSummaryScreenControl.journalSummaryDetailGrid._createQueryForInsert(_g.d.gl_journal_summary_detail._table, _g.d.gl_journal_summary_detail._doc_no + "," + _g.d.gl_journal_summary_detail._doc_date + ",", this.journalSummaryScreenControl.journalSummaryScreenTop._getDataStrQuery(_g.d.gl_journal_summary_detail._doc_no) + "," + this.journalSummaryScreenControl.journalSummaryScreenTop._getDataStrQuery(_g.d.gl_journal_summary_detail._doc_date) + ",", false, true));
            #endregion

            #region  Query PostList
            this.journalSummaryScreenControl.productFinalBalanceGrid._updateRowIsChangeAll(true);
            // The close-account rows get only the document number, read from the top screen
            // through the summary detail's doc_no field name.
            _queryString.Append(this.journalSummaryScreenControl.productFinalBalanceGrid._createQueryForInsert(_g.d.gl_summary_close_account_detaiil._table, _g.d.gl_summary_close_account_detaiil._doc_no + ",", this.journalSummaryScreenControl.journalSummaryScreenTop._getDataStrQuery(_g.d.gl_journal_summary_detail._doc_no) + ",", false, true));
            _queryString.Append(this.journalSummaryScreenControl._glCloseAccountControl.CreateQueryInsert(true));
            #endregion
            _queryString.Append("</node>");

            //Querynow
            String _queryList = new _myFrameWork()._queryList(_myGlobal._databaseName, _queryString.ToString());

            // An empty result means the whole batch succeeded; any text is shown as the error and
            // the screen is left as it is.
            if (_queryList.Length == 0)
            {
                _myGlobal._displayWarning(1, null);

                // The log runs only after a successful save, followed by the insert or update
                // hook, clearing the screen and focusing its first field.
                this._writeFullLogs(this._mode);

                if (this._mode == _g.g._transFlagGlobal._insert)
                {
                    this._afterInsertData();
                }
                else
                {
                    this._afterUpdateData();
                }
                this.clearScreen();
                this.journalSummaryScreenControl.journalSummaryScreenTop._focusFirst();
            }
            else
            {
                MessageBox.Show(_queryList, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }
    }
}
