/*
 * Synchronises a branch database with a central one: it verifies this machine is an active branch,
 * adds sync columns and triggers, applies queued code renames, then repeats rounds until
 * _maxRounds is reached (0: without end). Each round runs modes 1, 2 and 3 over tables from
 * sync_table_list: 1 pulls queued changes into the branch, 2 pushes unsent branch rows, 3 does
 * both. The schema readers feed column lists to these transfers, _command builds rename updates
 * and _syncLog records failures centrally. _syncDataActive, a global flag chosen by _mode, is the
 * stop signal the transfer loops check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace LannoBex
{
    /// <summary>
    /// Holds the state of one sync worker. _mode chooses which table subset it serves (the
    /// always_sync value in every sync_table_list query), which global flag backs _syncDataActive
    /// and which global status text it writes. _tableList holds the tables of the step in progress.
    /// _start blocks the calling thread with sleeps and, when _maxRounds is 0, loops without
    /// returning.
    /// </summary>
    public class SyncRunner
    {
        /// <summary>
        /// 0 unless _startProcessAlwaysSync sets it to 1; it is private and no other member of this
        /// class writes it. _start pastes it into each sync_table_list query as the always_sync
        /// value. _syncDataActive and the status text branch on it, so a mode 0 worker and a mode 1
        /// worker each use their own flag and text.
        /// </summary>
        int _mode = 0;
        /// <summary>
        /// Table entries for the step in progress. The rollback step and each sync mode clear and
        /// refill it from sync_table_list, while the first-round setup appends to it without
        /// clearing. The per-table loop reads name, transfer type and both record limits from each
        /// entry and copies them into locals before working on the table.
        /// </summary>
        List<_syncTableListStruct> _tableList = new List<_syncTableListStruct>();
        /// <summary>Rounds after which _start returns (0: it runs until the process ends); set by the start's verb "sync".</summary>
        public int _maxRounds = 0;
        /// <summary>Rounds done since _start began (0 after a refused start).</summary>
        public int _roundCount = 0;

        #region _getFieldFromXml
        /// <summary>
        /// Builds the column list that one side of a pull may use for tableName. Each 'detail'
        /// element of the schema XML whose table_name matches case-insensitively is examined;
        /// columns of a listed type, other than guid and roworder, are kept only when selectField
        /// has a row with that field_name, whose default_value is taken along. A table not
        /// described in the XML gives an empty list, and XML that does not parse makes LoadXml
        /// throw.
        /// </summary>
        public static List<_syncFieldListStruct> _getFieldFromXml(string tableName, string getXml, System.Data.DataTable selectField)
        {
            List<_syncFieldListStruct> _fieldDetail = new List<_syncFieldListStruct>();
            System.Xml.XmlDocument myxml = new System.Xml.XmlDocument();
            myxml.LoadXml(getXml);
            // Normalize merges adjacent text nodes; the loop below reads only attributes of the
            // detail elements, so their order in the document is the order of the returned list.
            myxml.DocumentElement.Normalize();
            System.Xml.XmlNodeList nodeList = myxml.DocumentElement.GetElementsByTagName("detail");
            for (int loop = 0; loop < nodeList.Count; loop++)
            {
                System.Xml.XmlNode node = nodeList.Item(loop);

                //ต้องการ Data ต้องเป็น Element เท่านั้น
                if (node.NodeType == System.Xml.XmlNodeType.Element)
                {
                    System.Xml.XmlElement element = (System.Xml.XmlElement)node;

                    // The schema XML can describe several tables, so each detail element is
                    // matched against tableName, with case ignored on both sides; 'IC_Trans' in
                    // the XML matches 'ic_trans'.
                    if (tableName.ToLower().Equals(element.GetAttribute("table_name").ToLower()))
                    {
                        string type = element.GetAttribute("type").ToLower();
                        // Columns whose lower-cased type is not one of these 21 names, such as
                        // text, are dropped and therefore not transferred. Compared with
                        // _getfieldList, this list also accepts float, money and smallint.
                        if (type.Equals("varchar") == true ||
                            type.Equals("date") == true ||
                            type.Equals("int2") == true ||
                            type.Equals("int4") == true ||
                            type.Equals("int8") == true ||
                            type.Equals("char") == true ||
                            type.Equals("uuid") == true ||
                            type.Equals("bool") == true ||
                            type.Equals("numeric") == true ||
                            type.Equals("decimal") == true ||
                            type.Equals("bytea") == true ||
                            type.Equals("image") == true ||
                            type.Equals("float8") == true ||
                            type.Equals("timestamp") == true ||
                            type.Equals("int") == true ||
                            type.Equals("float") == true ||
                            type.Equals("money") == true ||
                            type.Equals("smalldatetime") == true ||
                            type.Equals("datetime") == true ||
                            type.Equals("smallint") == true ||
                            type.Equals("uniqueidentifier") == true
                            )
                        {
                            // The column name is lower-cased once here and then used unchanged as
                            // insert name, update name and select name, so the name comparisons
                            // made later in _start between the central and branch lists work on
                            // lower case.
                            string columnName = element.GetAttribute("column_name").ToLower();
                            // guid is left out because the callers append ',guid' to their selects
                            // and inserts themselves; roworder is not transferred at all.
                            if (columnName.Equals("guid") == false && columnName.Equals("roworder") == false)
                            {
                                // Only columns listed in sync_field_list pass. The DataTable
                                // filter looks the column up by field_name, so a column present in
                                // both schemas but missing from sync_field_list is not
                                // transferred. When several rows match, the first supplies the
                                // default.
                                System.Data.DataRow[] dr = selectField.Select("field_name='" + columnName + "'");
                                if (dr.Length > 0)
                                {
                                    _syncFieldListStruct _syncFieldListStruct = new _syncFieldListStruct();
                                    _syncFieldListStruct._fieldNameForInsertUpdate = columnName;
                                    // default_value stays text. Empty means the real value is
                                    // copied; a non-empty value replaces the value on every
                                    // transferred row, both in the select that _start builds and
                                    // again when the statements are written.
                                    _syncFieldListStruct._fieldDefaultValue = dr[0]["default_value"].ToString();
                                    if (type.Equals("bytea") == true || type.Equals("image") == true)
                                    {
                                        // Binary data travels as base64 text: a bytea column named
                                        // photo is selected as encode(photo,'base64') as photo, so
                                        // the result column keeps its name and the writers can
                                        // wrap the text in decode(...,'base64').
                                        _syncFieldListStruct._fieldNameForSelect = "encode(" + columnName + ",'base64') as " + columnName;
                                    }
                                    else
                                    {
                                        _syncFieldListStruct._fieldNameForSelect = columnName;
                                    }
                                    // The lower-cased type is what the writers in _start switch
                                    // on: text types are quoted, date types quoted or null,
                                    // binaries decoded from base64, and any other type written
                                    // bare.
                                    _syncFieldListStruct._fieldType = type;
                                    _fieldDetail.Add(_syncFieldListStruct);
                                }
                            }
                        }
                    }
                }
            }

            // List order follows the schema XML and becomes the column order of the select, insert
            // and update text built from it.
            return _fieldDetail;
        }
        #endregion

        #region syncLog
        /// <summary>
        /// Overload that stamps the log row with now(), the PostgreSQL clock function, for callers
        /// that do not pass the central database type.
        /// </summary>
        static void _syncLog(MyLib._myFrameWork datacenterFrameWork, string message)
        {
            _syncLog(datacenterFrameWork, message, MyLib._myGlobal._databaseType.PostgreSql);
        }
        /// <summary>
        /// Writes one row to sync_log in the _activeSyncDatabase database through the framework
        /// passed in, with the database's own clock and the profile's branch code. Only non-blank
        /// messages are written. The insert's result is not checked, so a failure to log goes
        /// unnoticed.
        /// </summary>
        static void _syncLog(MyLib._myFrameWork datacenterFrameWork, string message, MyLib._myGlobal._databaseType databaseType)
        {
            if (message.Trim().Length > 0)
            {
                // SQL Server has no now(); Sql2005 and Sql2008 get getdate(), and any other type,
                // PostgreSql included, keeps now().
                string dateType = "now()";
                if (databaseType == MyLib._myGlobal._databaseType.Sql2005 ||
                    databaseType == MyLib._myGlobal._databaseType.Sql2008)
                {
                    dateType = "getdate()";
                }
                // Single quotes, double quotes, carriage returns and line feeds each become a
                // space so the message sits inside one quoted SQL literal on one line; "can't
                // insert" is stored as "can t insert".
                datacenterFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase,
               "insert into " + _g.d.sync_log._table + "(" + _g.d.sync_log._date_time + "," + _g.d.sync_log._branch_code + "," + _g.d.sync_log._message + ")" +
               " values (" + dateType + ",'" + _g.g._companyProfile._activeSyncBranchCode + "','" + message.Replace("'", " ").Replace("\"", " ").Replace("\r", " ").Replace("\n", " ") + "')");
                // Each logged message is followed by a 10-second sleep on the calling thread, so
                // every failure path in _start that logs is slowed by 10 seconds.
                Thread.Sleep(10000);
            }
        }
        #endregion

        #region _syncDataActive
        /// <summary>
        /// Stop signal shared by the transfer loops in _start. Mode 0 reads and writes
        /// MyLib._myGlobal._syncDataActive, any other mode _syncDataAlwaysActive, so the two kinds
        /// of worker can be stopped separately, and code elsewhere that sets the matching global to
        /// false halts the loops at their next check. _start clears it on failures and around its
        /// pauses and sets it back to true before each sync mode.
        /// </summary>
        public bool _syncDataActive
        {
            get
            {
                if (this._mode == 0)
                {
                    return MyLib._myGlobal._syncDataActive;
                }
                else
                {
                    return MyLib._myGlobal._syncDataAlwaysActive;
                }
            }
            set
            {
                if (this._mode == 0)
                {
                    MyLib._myGlobal._syncDataActive = value;
                }
                else
                {
                    MyLib._myGlobal._syncDataAlwaysActive = value;
                }
            }
        }

        #endregion

        #region _command
        /// <summary>
        /// Returns one rename statement as XML query text for a _queryList batch, or an empty
        /// string when oldCode equals newCode. The comparison is ordinal, so renaming 'a01' to
        /// 'A01' does produce a statement. extraWhere must not be null; when non-empty it is
        /// appended as raw SQL after ' and '.
        /// </summary>
        public static string _command(string tableName, string fieldName, string oldCode, string newCode, string extraWhere)
        {
            string _oldCode = oldCode;
            string _newCode = newCode;
            System.Text.StringBuilder _query = new StringBuilder();
            // Example: table ic_trans, field cust_code, oldCode C01, newCode C02, extraWhere
            // "trans_flag in (44)" gives update ic_trans set cust_code='C02' where cust_code='C01'
            // and trans_flag in (44) before the XML conversion.
            if (_oldCode.Equals(_newCode) == false)
            {
                // Quotes in both codes are doubled, so a new code O'Hara is written 'O''Hara'. {0}
                // and {1} stay placeholders, {1} appearing twice so the field is named in both set
                // and where. The codes are already inside the text when string.Format runs, so
                // codes must not contain { or }, which string.Format would treat as placeholders.
                string __tempQuery = "update {0} set {1}='" + _newCode.Replace("'", "''") + "' where {1}='" + _oldCode.Replace("'", "''") + "'" + ((extraWhere.Length > 0) ? " and " + extraWhere : "");
                // The statement is converted for XML first and the table and field names are
                // filled in afterwards, so those two names do not pass through the XML conversion.
                _query.Append(string.Format(MyLib._myUtil._convertTextToXmlForQuery(__tempQuery), tableName, fieldName));
            }

            // An empty result adds nothing to the caller's <node> batch, which is how a rename of
            // a code to itself is skipped.
            return _query.ToString();
        }
        #endregion
        #region _startProcessAlwaysSync
        /// <summary>
        /// Runs _start over the always-sync tables: with _mode 1 the queries ask for always_sync =
        /// 1, and _syncDataActive and the status text use their always-sync globals. It blocks
        /// exactly as _start does.
        /// </summary>
        public void _startProcessAlwaysSync()
        {
            // Set before _start because _start reads _mode in its first sync_table_list query and
            // in every flag access.
            this._mode = 1;
            _start();
        }
        #endregion

        #region _getfieldList
        /// <summary>
        /// Reads the branch database's schema for _tableName through a fresh framework instance and
        /// returns the columns a push sends to the central copy. It does not consult
        /// sync_field_list, keeps guid, and drops send_success, is_sync_in and roworder. Columns of
        /// type float, money or smallint are not included, unlike in _getFieldFromXml.
        /// </summary>
        public List<_syncFieldListStruct> _getfieldList(string _tableName)
        {
            MyLib._myFrameWork __myframewok = new MyLib._myFrameWork();
            List<_syncFieldListStruct> __dataList = new List<_syncFieldListStruct>();
            // The schema comes from MyLib._myGlobal._databaseName, the same database that
            // datacenterFrameWork writes to in _start.
            string __getSchema = __myframewok._getSchemaTable(MyLib._myGlobal._databaseName, _tableName);
            System.Xml.XmlDocument myxml = new System.Xml.XmlDocument();
            myxml.LoadXml(__getSchema);
            myxml.DocumentElement.Normalize();
            System.Xml.XmlNodeList nodeList = myxml.DocumentElement.GetElementsByTagName("detail");
            for (int loop = 0; loop < nodeList.Count; loop++)
            {
                System.Xml.XmlNode node = nodeList.Item(loop);

                //ต้องการ Data ต้องเป็น Element เท่านั้น
                if (node.NodeType == System.Xml.XmlNodeType.Element)
                {
                    System.Xml.XmlElement element = (System.Xml.XmlElement)node;

                    // Same case-insensitive table match as _getFieldFromXml, because the schema
                    // XML can hold detail elements for other tables.
                    if (_tableName.ToLower().Equals(element.GetAttribute("table_name").ToLower()))
                    {
                        string __type = element.GetAttribute("type").ToLower();
                        if (__type.Equals("varchar") == true ||
                            __type.Equals("date") == true ||
                            __type.Equals("datetime") == true ||
                            __type.Equals("timestamp") == true ||
                            __type.Equals("smalldatetime") == true ||
                            __type.Equals("int") == true ||
                            __type.Equals("int2") == true ||
                            __type.Equals("int4") == true ||
                            __type.Equals("int8") == true ||
                            __type.Equals("char") == true ||
                            __type.Equals("uniqueidentifier") == true ||
                            __type.Equals("uuid") == true ||
                            __type.Equals("bool") == true ||
                            __type.Equals("numeric") == true ||
                            __type.Equals("decimal") == true ||
                                __type.Equals("bytea") == true ||
                                __type.Equals("image") == true ||
                                __type.Equals("float8") == true)
                        {
                            string __columnName = element.GetAttribute("column_name").ToLower();
                            // guid stays in the list, so the push select reads it and the central
                            // insert writes it; that shared guid is how later updates, deletes and
                            // queue entries find the row on both sides. send_success and
                            // is_sync_in are branch-only flags that _start adds.
                            if ((__columnName.Equals("send_success") == false) &&
                                (__columnName.Equals("is_sync_in") == false) && (__columnName.Equals("roworder") == false))
                            {
                                _syncFieldListStruct __syncFieldListStruct = new _syncFieldListStruct();

                                __syncFieldListStruct._fieldNameForInsertUpdate = __columnName;
                                if (__type.Equals("bytea") == true || __type.Equals("image") == true)
                                {
                                    // Same base64 wrapping as _getFieldFromXml, e.g. picture
                                    // becomes encode(picture,'base64') as picture. The push pass
                                    // reads values by position, so the alias does not shift any
                                    // index.
                                    __syncFieldListStruct._fieldNameForSelect = "encode(" + __columnName + ",'base64') as " + __columnName;
                                }
                                else
                                {
                                    __syncFieldListStruct._fieldNameForSelect = __columnName;
                                }
                                __syncFieldListStruct._fieldType = __type;
                                __dataList.Add(__syncFieldListStruct);
                            }
                        }
                    }
                }
            }

            // The list order is the column order of the push select and of the central insert,
            // which is what lets the push pass read row values by position.
            return __dataList;
        }
        #endregion

        #region _start
        /// <summary>
        /// Runs the whole sync worker on the calling thread: branch check, creation of guid_delete
        /// (and newid() on PostgreSQL), rollback of old documents, then rounds of quiet-window
        /// check, one-time setup, code renames and sync modes 1 to 3. It returns early when sync is
        /// off, no server is set, or the branch check fails; otherwise it returns when _roundCount
        /// reaches a positive _maxRounds, or when an exception escapes from code outside the try
        /// blocks.
        /// </summary>
        public void _start()
        {

            // The first action is a 10-second wait, so nothing touches either database until 10
            // seconds after the call.
            Thread.Sleep(10000);
            // The profile values used below (server, provider, database, branch code, access code,
            // start date, flags) come from this load; _start does not call the load again.
            _g.g._companyProfileLoad();
            // Sync needs _activeSync and a non-blank server; otherwise _start returns at once,
            // having created nothing and left _roundCount unchanged.
            if (_g.g._companyProfile._activeSync && _g.g._companyProfile._activeSyncServer.Trim().Length > 0)
            {
                // datacenterFrameWork works on the local branch database
                // (MyLib._myGlobal._databaseName) and centrelFrameWork on the central server named
                // in the profile, always with _activeSyncDatabase as the database. Each query
                // below uses one of the two.
                MyLib._myFrameWork datacenterFrameWork = new MyLib._myFrameWork();
                // The config file name is built as "SMLConfig" + _activeSyncProvider + ".xml". The
                // framework is constructed with PostgreSql, but the SQL choices below follow what
                // _setDataBaseCode returns on the next line.
                MyLib._myFrameWork centrelFrameWork = new MyLib._myFrameWork(_g.g._companyProfile._activeSyncServer, "SMLConfig" + _g.g._companyProfile._activeSyncProvider + ".xml", MyLib._myGlobal._databaseType.PostgreSql);
                // _centralDataType and _localDataType pick the SQL dialect per side: Sql2005 and
                // Sql2008 get SQL Server syntax (top, getdate(), smallint flags, T-SQL triggers),
                // any other value gets PostgreSQL syntax (limit, now(), boolean flags, plpgsql
                // triggers).
                MyLib._myGlobal._databaseType _centralDataType = centrelFrameWork._setDataBaseCode();
                MyLib._myGlobal._databaseType _localDataType = datacenterFrameWork._setDataBaseCode();
                // Turns true only when the branch row is active, its access code matches, and a
                // volume serial of this machine is found in branch_computer_name; while false,
                // _start returns right after the check.
                bool _foundBranchCode = false;
                // Milliseconds: the pause before the rename step and before each sync mode. It
                // stays 0 if the check below fails, and is raised to at least 1000 later.
                int _waitTime = 0;
                try
                {
                    #region ตรวจสอบว่า เป็น สาขาที่ส่งข้อมูล หรือไม่
                    //สาขาต้นทาง
                    if (_g.g._companyProfile._activeSyncDatabase.Trim().Length > 0)
                    {
                        // Reads active, access_code, branch_computer_name and wait_time for this
                        // branch; branch codes are compared in upper case on both sides, so a
                        // profile code 'br01' matches a stored 'BR01'.
                        string _queryProcess = "select " + MyLib._myGlobal._fieldAndComma(_g.d.sync_branch_list._active,
                        _g.d.sync_branch_list._access_code,
                            _g.d.sync_branch_list._branch_computer_name,
                             _g.d.sync_branch_list._wait_time
                            ) + " from " + _g.d.sync_branch_list._table +
                            " where " + MyLib._myGlobal._addUpper(_g.d.sync_branch_list._branch_code) + "='" + _g.g._companyProfile._activeSyncBranchCode.ToUpper() + "'";
                        // Only Rows[0] is read. When the branch has no row, indexing Rows[0]
                        // throws, the catch prints the message to standard error and the start is
                        // refused.
                        System.Data.DataTable _result = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase, _queryProcess).Tables[0];
                        // The cast binds before the multiplication, so a stored 2.5 becomes 2 and
                        // then 2000 ms; a value that parses to 0 is raised to 1000 ms further
                        // down.
                        _waitTime = (int)MyLib._myGlobal._decimalPhase(_result.Rows[0][_g.d.sync_branch_list._wait_time].ToString()) * 1000;
                        // active must truncate to exactly 1 (a stored 1.9 also counts), and
                        // access_code must equal the profile's _activeSyncAccessCode with case
                        // ignored.
                        if ((int)MyLib._myGlobal._decimalPhase(_result.Rows[0][_g.d.sync_branch_list._active].ToString()) == 1 &&
                            _result.Rows[0][_g.d.sync_branch_list._access_code].ToString().ToUpper().Equals(_g.g._companyProfile._activeSyncAccessCode.ToUpper()))
                        {
                            // branch_computer_name is lower-cased and searched as plain text, so
                            // it can hold one serial or several; a local serial only has to occur
                            // somewhere inside it.
                            string _tempBranchComputerName = _result.Rows[0][_g.d.sync_branch_list._branch_computer_name].ToString().ToLower();
                            MyLib._getInfoStatus _info_status = new MyLib._getInfoStatus();
                            // Drives are tried in the order GetLogicalDrives returns them, and the
                            // first match ends the search.
                            string[] _driveList = System.Environment.GetLogicalDrives();
                            for (int __loop = 0; __loop < _driveList.Length; __loop++)
                            {
                                // 'C:\' becomes 'C' before the serial lookup; the serial is
                                // trimmed and lower-cased to compare with the lower-cased stored
                                // text. Empty serials are skipped, since IndexOf of an empty
                                // string returns 0 and would otherwise count as a match.
                                string _vol = _info_status.GetVolumeSerial(_driveList[__loop].Replace(":\\", "")).Trim().ToLower();
                                if (_vol.Length > 0)
                                {
                                    if (_tempBranchComputerName.IndexOf(_vol) != -1)
                                    {
                                        _foundBranchCode = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    // Any exception in the check (no central connection, no branch row, a serial
                    // lookup error) is only printed to standard error, and the start proceeds to
                    // the refusal test below.
                    System.Console.Error.WriteLine("Active SyncDatabase มีข้อผิดพลาด :" + ex.Message.ToString());
                }

                // A refused start returns before any table, function or trigger is created on
                // either database.
                if (_foundBranchCode == false)
                {
                    return;
                }

                #region Add Primary Key at Receive Table

                // Creates guid_delete on the branch database, where the delete triggers added
                // later store the guid and table of each deleted row. It runs on every start and
                // its results are not checked, so an already existing table does not stop the
                // start.
                System.Text.StringBuilder _createNewID = new System.Text.StringBuilder();
                // SQL Server gets an IDENTITY roworder and a uniqueidentifier guid; any other
                // local type takes the PostgreSQL branch.
                if (_localDataType == MyLib._myGlobal._databaseType.Sql2005 || _localDataType == MyLib._myGlobal._databaseType.Sql2008)
                {

                    _createNewID = new System.Text.StringBuilder();
                    _createNewID.Append("CREATE TABLE guid_delete \r\n");
                    _createNewID.Append("( \r\n");
                    _createNewID.Append("roworder int IDENTITY(1,1) NOT NULL, \r\n");
                    _createNewID.Append("table_name character varying(100), \r\n");
                    _createNewID.Append("guid uniqueidentifier, \r\n");
                    _createNewID.Append("CONSTRAINT roworder_idx PRIMARY KEY (roworder) \r\n");
                    _createNewID.Append("); \r\n");


                    datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());
                }
                else
                {
                    _createNewID = new System.Text.StringBuilder();
                    // PostgreSQL first gets newid(), used as the default of the guid columns added
                    // to trans_type 2 and 3 tables. It hashes database name, user, current
                    // timestamp and random() with md5 and casts the 32 hex digits to uuid; CREATE
                    // OR REPLACE lets it run again on every start.
                    _createNewID.Append("CREATE OR REPLACE FUNCTION newid() \r\n");
                    _createNewID.Append("RETURNS uuid AS \r\n");
                    _createNewID.Append("$BODY$\r\n");
                    _createNewID.Append("SELECT CAST(md5(current_database()|| user ||current_timestamp ||random()) as uuid) \r\n");
                    _createNewID.Append("$BODY$ \r\n");
                    _createNewID.Append("LANGUAGE sql VOLATILE \r\n");
                    _createNewID.Append("COST 100; \r\n");
                    // Function definition and ownership change go to the database in one call; its
                    // result is not checked either.
                    _createNewID.Append("ALTER FUNCTION newid() OWNER TO postgres; \r\n");
                    datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                    _createNewID = new System.Text.StringBuilder();
                    // PostgreSQL form of guid_delete: serial roworder, uuid guid, no OIDs, owned
                    // by the postgres role like the function.
                    _createNewID.Append("CREATE TABLE guid_delete \r\n");
                    _createNewID.Append("( \r\n");
                    _createNewID.Append("roworder serial NOT NULL, \r\n");
                    _createNewID.Append("table_name character varying(100), \r\n");
                    _createNewID.Append("guid uuid, \r\n");
                    _createNewID.Append("CONSTRAINT roworder_idx PRIMARY KEY (roworder) \r\n");
                    _createNewID.Append(") \r\n");
                    _createNewID.Append("WITH ( \r\n");
                    _createNewID.Append("OIDS=FALSE \r\n");
                    _createNewID.Append("); \r\n");
                    _createNewID.Append("ALTER TABLE guid_delete OWNER TO postgres; \r\n");
                    datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                }
                #endregion

                // Floor of one second: a wait_time of 0, blank or negative still gives 1000 ms
                // pauses before the rename step and each sync mode.
                if (_waitTime < 1000)
                {
                    _waitTime = 1000;
                }

                // Makes the column and trigger setup run once per _start call. It turns true after
                // the first round that reaches the server, even when the setup query returned
                // nothing.
                bool _alreadyInit = false;

                //ย้อนช่อง ขนส่ง
                for (int _loopType = 1; _loopType <= 3; _loopType++)
                {
                    // The start date is pasted into the SQL as text, so it must be in a form the
                    // branch database can compare with doc_date.
                    if (_g.g._companyProfile._activeSync && _g.g._companyProfile._sync_start_date != "")
                    {
                        // always_sync equals _mode (0 or 1), so a normal worker and an always-sync
                        // worker each see only their own tables.
                        string _rollBack = "select table_name,trans_type, trans_command from sync_table_list where always_sync = " + this._mode.ToString() +
                            " and " + _g.d.sync_table_list._trans_type + "=" + _loopType.ToString();

                        System.Data.DataSet _qryrollBack = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase, _rollBack);
                        // When the result holds no table, _tableList is not cleared and the loop
                        // below works on the entries left from the previous type.
                        if (_qryrollBack.Tables.Count > 0)
                        {
                            System.Data.DataTable __rollBack = _qryrollBack.Tables[0];
                            this._tableList.Clear();
                            for (int _row = 0; _row < __rollBack.Rows.Count; _row++)
                            {
                                // Lower-casing lets the comparison with the fixed document table
                                // names below match however sync_table_list spells them.
                                string __tableName = __rollBack.Rows[_row]["table_name"].ToString().ToLower();

                                int __transType = (int)MyLib._myGlobal._decimalPhase(__rollBack.Rows[_row]["trans_type"].ToString());
                                string __transCommand = __rollBack.Rows[_row]["trans_command"].ToString().ToLower();
                                bool __found = false;
                                // Branch filter: trans_type 1 rows and rows with an empty
                                // trans_command apply to every branch; for trans_type 2 or 3 a
                                // non-empty trans_command is a comma list of branch codes.
                                // Example: 'b01,b02' with branch code 'B02' matches, while 'b01,
                                // b02' does not, because the items are not trimmed.
                                if (__transType == 1 || __transCommand.Length == 0)
                                {
                                    __found = true;
                                }
                                if (__transType > 1 && __transCommand.Length > 0)
                                {
                                    string[] __transCommandList = __transCommand.Split(',');
                                    if (Array.Exists(__transCommandList, s => s.Equals(_g.g._companyProfile._activeSyncBranchCode.ToLower())) == true)
                                    {
                                        __found = true;
                                    }
                                }

                                if (__found == true)
                                {
                                    // Only name and transfer type are set; the entry's record
                                    // limits keep the values the struct starts with.
                                    _syncTableListStruct _syncTableListStruct = new _syncTableListStruct();
                                    _syncTableListStruct._tableName = __tableName;
                                    _syncTableListStruct._transferType = __transType;
                                    this._tableList.Add(_syncTableListStruct);
                                }
                            }
                        }

                        // Only these ten document tables get the doc_date update; any other kept
                        // table is passed over.
                        for (int _loop = 0; _loop < this._tableList.Count; _loop++)
                        {
                            string __select_tableName = this._tableList[_loop]._tableName;

                            if (__select_tableName == "ic_trans" ||
                                 __select_tableName == "ic_trans_detail" ||
                                 __select_tableName == "cb_trans" ||
                                 __select_tableName == "cb_trans_detail" ||
                                 __select_tableName == "ap_ar_trans" ||
                                 __select_tableName == "ap_ar_trans_detail" ||
                                 __select_tableName == "gl_journal_vat_sale" ||
                                 __select_tableName == "gl_journal_vat_buy" ||
                                 __select_tableName == "gl_wht_list" ||
                                 __select_tableName == "gl_wht_list_detail"
                                )
                            {
                                // Rows on or after the start date stay unsent and are handled by
                                // the push passes, which apply the same date filter on PostgreSQL
                                // branches.
                                string __query = "update " + __select_tableName + " set send_success=true where doc_date <'" + _g.g._companyProfile._sync_start_date + "' and send_success=false ";
                                string __result = datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, __query);
                                // A non-empty result is treated as error text: it goes to the
                                // central sync_log and clears the flag, but this loop does not
                                // check the flag, so the remaining tables are still updated.
                                if (__result != "")
                                {
                                    _syncLog(centrelFrameWork, __result, _centralDataType);
                                    this._syncDataActive = false;
                                }
                            }
                        }
                    }
                }

                // One iteration is one round: quiet-window check, then, outside the window, setup
                // on the first round, code renames and sync modes 1 to 3, and finally the round
                // counter. A round spent in the quiet window also counts.
                while (true)
                {
                    // Turns false only when the current time is inside the branch's quiet window;
                    // the whole server section is then skipped for this round.
                    bool _queryServer = true;
                    // The quiet-window settings are read again every round, so a change on the
                    // central server takes effect without restarting.
                    string _queryProcess = "select " + _g.d.sync_branch_list._sync_time_active + "," + _g.d.sync_branch_list._start_sync_time + "," + _g.d.sync_branch_list._end_sync_time + " from " + _g.d.sync_branch_list._table + " where " + MyLib._myGlobal._addUpper(_g.d.sync_branch_list._branch_code) + "='" + _g.g._companyProfile._activeSyncBranchCode.ToUpper() + "'";
                    System.Data.DataSet __getSyncTime = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase, _queryProcess);
                    // The window applies only when a row exists and sync_time_active reads exactly
                    // "1" as text; a missing row or any other value leaves _queryServer true.
                    if (__getSyncTime.Tables.Count > 0 && __getSyncTime.Tables[0].Rows.Count > 0 && __getSyncTime.Tables[0].Rows[0][_g.d.sync_branch_list._sync_time_active].ToString().Equals("1"))
                    {
                        bool _timeAllow = false;

                        string __startTime = __getSyncTime.Tables[0].Rows[0][_g.d.sync_branch_list._start_sync_time].ToString();
                        string __endTime = __getSyncTime.Tables[0].Rows[0][_g.d.sync_branch_list._end_sync_time].ToString();

                        // Times are hour:minute text; "HH:mm:ss" also works because only the first
                        // two parts are read.
                        string[] __splitStart = __startTime.Split(':');
                        string[] __splitEnd = __endTime.Split(':');
                        // Only the start time is checked for a colon; the end time is indexed the
                        // same way, so it must hold at least two parts as well.
                        if (__splitStart.Length > 1)
                        {
                            DateTime __now = DateTime.Now;
                            // Both times are placed on today's date with seconds set to 0, and
                            // only the time of day is compared.
                            DateTime __startDate = new DateTime(__now.Year, __now.Month, __now.Day, MyLib._myGlobal._intPhase(__splitStart[0]), MyLib._myGlobal._intPhase(__splitStart[1]), 0);
                            DateTime __endDate = new DateTime(__now.Year, __now.Month, __now.Day, MyLib._myGlobal._intPhase(__splitEnd[0]), MyLib._myGlobal._intPhase(__splitEnd[1]), 0);
                            // Strictly inside the window: with start 12:00 and end 13:00, 12:30
                            // matches while exactly 12:00 or 13:00 do not. A window whose end is
                            // earlier than its start, such as 22:00 to 02:00, matches no time of
                            // day.
                            if (__now.TimeOfDay > __startDate.TimeOfDay && __now.TimeOfDay < __endDate.TimeOfDay)
                            {
                                _timeAllow = true;
                            }
                        }

                        // Inside the window the flag is cleared for 15 minutes (900000 ms), so
                        // code reading the same global sees false during the pause, then set back
                        // to true; this round skips the server section.
                        if (_timeAllow == true)
                        {
                            this._syncDataActive = false;
                            _queryServer = false;
                            Thread.Sleep(900000);
                            this._syncDataActive = true;
                        }
                    }

                    if (_queryServer == true)
                    {
                        // First-round setup: reads every sync_table_list row for this mode,
                        // applies the branch filter, appends the kept tables to _tableList, and
                        // adds the columns, indexes and triggers each transfer type needs. Results
                        // are not checked, so objects already created by an earlier start make
                        // their own statements fail while the rest still run.
                        if (_alreadyInit == false)
                        {
                            #region create Column
                            // No trans_type filter here, so all tables of this mode are prepared
                            // in the same pass.
                            System.Data.DataSet _qryTablelist = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase, "select table_name,trans_type,trans_command from sync_table_list where always_sync = " + this._mode.ToString());
                            if (_qryTablelist.Tables.Count > 0)
                            {
                                System.Data.DataTable __tableList = _qryTablelist.Tables[0];
                                for (int _row = 0; _row < __tableList.Rows.Count; _row++)
                                {
                                    string __tableName = __tableList.Rows[_row]["table_name"].ToString().ToLower();

                                    int __transType = (int)MyLib._myGlobal._decimalPhase(__tableList.Rows[_row]["trans_type"].ToString());
                                    string __transCommand = __tableList.Rows[_row]["trans_command"].ToString().ToLower();
                                    bool __found = false;
                                    if (__transType == 1 || __transCommand.Length == 0)
                                    {
                                        __found = true;
                                    }
                                    if (__transType > 1 && __transCommand.Length > 0)
                                    {
                                        string[] __transCommandList = __transCommand.Split(',');
                                        if (Array.Exists(__transCommandList, s => s.Equals(_g.g._companyProfile._activeSyncBranchCode.ToLower())) == true)
                                        {
                                            __found = true;
                                        }
                                    }

                                    if (__found == true)
                                    {
                                        //ตาราง เพิ่ม field
                                        _syncTableListStruct _syncTableListStruct = new _syncTableListStruct();
                                        _syncTableListStruct._tableName = __tableName;
                                        _syncTableListStruct._transferType = __transType;
                                        // Appended without clearing, so _tableList grows here;
                                        // each sync mode clears it before use.
                                        this._tableList.Add(_syncTableListStruct);


                                        // _alreadyInit is still false throughout this block, so
                                        // every kept table goes through the setup switch.
                                        if (_alreadyInit == false)
                                        {
                                            // Setup by transfer type: 1 gives the branch table a
                                            // guid column; 2 gives the central table branch_sync
                                            // and the branch table guid, send_success and delete
                                            // and update triggers; 3 adds is_sync_in on the branch
                                            // as well.
                                            switch (__transType)
                                            {
                                                case 1:
                                                    // Pulled tables need a guid on the branch so
                                                    // incoming rows can be matched and deleted by guid;
                                                    // on SQL Server the column defaults to
                                                    // NEWSEQUENTIALID().
                                                    if (_localDataType == MyLib._myGlobal._databaseType.Sql2005 || _localDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                    {
                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD guid UNIQUEIDENTIFIER default NEWSEQUENTIALID(); ");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("create nonclustered index " + __tableName + "_guid_idx on " + __tableName + " (guid asc);");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());
                                                    }
                                                    else
                                                    {
                                                        // On PostgreSQL the pulled table's guid has no
                                                        // default; its value arrives with each row the pull
                                                        // inserts.
                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD COLUMN guid uuid");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("CREATE INDEX " + __tableName + "_guid_idx  \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("USING btree \r\n");
                                                        _createNewID.Append("(guid); \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());
                                                    }
                                                    break;
                                                case 2:
                                                    // Pushed tables: the central copy gets branch_sync,
                                                    // which every pushed row fills with the branch code,
                                                    // plus an index on it.
                                                    if (_centralDataType == MyLib._myGlobal._databaseType.Sql2005 || _centralDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                    {
                                                        #region MsSql

                                                        _createNewID = new StringBuilder();
                                                        // branch_sync defaults to the empty string for
                                                        // central rows not written by a branch push.
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD branch_sync character varying(100) default ''; ");
                                                        centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, _createNewID.ToString());

                                                        _createNewID = new StringBuilder();
                                                        _createNewID.Append("create nonclustered index " + __tableName + "_branch_sync_idx on " + __tableName + " (branch_sync asc);");
                                                        centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, _createNewID.ToString());
                                                        #endregion
                                                    }
                                                    else
                                                    {
                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD COLUMN branch_sync varchar(100) DEFAULT ''::character varying");
                                                        centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("CREATE INDEX " + __tableName + "_branch_sync_idx  \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("USING btree \r\n");
                                                        _createNewID.Append("(branch_sync); \r\n");
                                                        centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, _createNewID.ToString());

                                                    }
                                                    // Branch side on SQL Server: guid and its index, a
                                                    // send_success smallint flag defaulting to 0, an
                                                    // after-delete trigger and an update trigger.
                                                    if (_localDataType == MyLib._myGlobal._databaseType.Sql2005 || _localDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                    {
                                                        _createNewID = new System.Text.StringBuilder();
                                                        // Sql2008 gets NEWID() and Sql2005 NEWSEQUENTIALID()
                                                        // as the guid default; either gives each new row its
                                                        // own guid.
                                                        if (_localDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                        {
                                                            _createNewID.Append("ALTER TABLE " + __tableName + " ADD guid uniqueidentifier default NEWID();");
                                                        }
                                                        else
                                                        {
                                                            _createNewID.Append("ALTER TABLE " + __tableName + " ADD guid uniqueidentifier default NEWSEQUENTIALID();");
                                                        }
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("create nonclustered index " + __tableName + "_guid_idx on " + __tableName + " (guid asc);");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        // send_success 0 marks a row as waiting to be
                                                        // pushed; the push selects coalesce(send_success,
                                                        // 0)=0, so null also counts as unsent.
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD send_success smallint default (0);");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        // The after-delete trigger copies the table name and
                                                        // the guid of each deleted row into guid_delete; the
                                                        // push later deletes those guids from the central
                                                        // copy.
                                                        _createNewID.Append("CREATE TRIGGER  " + __tableName + "_after_delete \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("AFTER DELETE \r\n");
                                                        _createNewID.Append("AS \r\n");
                                                        _createNewID.Append("begin \r\n");
                                                        _createNewID.Append("insert into guid_delete(table_name,guid) \r\n");
                                                        _createNewID.Append("select '" + __tableName + "', i.guid from deleted i \r\n");
                                                        _createNewID.Append("end \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        // Although named before_update, this is an AFTER
                                                        // UPDATE trigger. An update that names send_success
                                                        // returns at once, which lets the push mark rows
                                                        // sent; any other update sets send_success back to 0
                                                        // on the changed rows that are not already 0, so
                                                        // edited rows are pushed again.
                                                        _createNewID.Append("CREATE TRIGGER  " + __tableName + "_before_update \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("AFTER UPDATE \r\n");
                                                        _createNewID.Append("AS \r\n");
                                                        _createNewID.Append("begin \r\n");
                                                        _createNewID.Append("IF (UPDATE(send_success)) \r\n");
                                                        _createNewID.Append("BEGIN \r\n");
                                                        _createNewID.Append("RETURN \r\n");
                                                        _createNewID.Append("END \r\n");
                                                        // Changed rows are found by joining inserted on
                                                        // guid; the nested update itself names send_success,
                                                        // so if it fires this trigger again the
                                                        // UPDATE(send_success) test returns at once.
                                                        _createNewID.Append("UPDATE " + __tableName + " SET send_success = 0 WHERE EXISTS (select i.guid from inserted i WHERE i.guid = " + __tableName + ".guid ) and " + __tableName + ".send_success != 0 \r\n");
                                                        _createNewID.Append("END \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());


                                                    }
                                                    else
                                                    {
                                                        // PostgreSQL branch side: guid defaulting to the
                                                        // newid() created at start, a btree index,
                                                        // send_success boolean defaulting to false, and
                                                        // row-level delete and update triggers.
                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD COLUMN guid uuid DEFAULT newid()");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("CREATE INDEX " + __tableName + "_guid_idx  \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("USING btree \r\n");
                                                        _createNewID.Append("(guid); \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        // New rows start unsent (false), so each insert on
                                                        // the branch is queued for the push.
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD COLUMN send_success boolean DEFAULT false");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());


                                                        _createNewID = new System.Text.StringBuilder();
                                                        // Delete trigger function: stores the table name and
                                                        // OLD.guid in guid_delete. It returns NEW, which is
                                                        // null in a delete trigger; PostgreSQL ignores the
                                                        // return value of an AFTER trigger.
                                                        _createNewID.Append("CREATE OR REPLACE FUNCTION " + __tableName + "_after_delete() \r\n");
                                                        _createNewID.Append("RETURNS trigger AS \r\n");
                                                        _createNewID.Append("$BODY$ \r\n");
                                                        _createNewID.Append("BEGIN \r\n");
                                                        _createNewID.Append("insert into guid_delete (table_name,guid) values ('" + __tableName + "',OLD.guid); \r\n");
                                                        _createNewID.Append("RETURN NEW; \r\n");
                                                        _createNewID.Append("END; \r\n");
                                                        _createNewID.Append("$BODY$ \r\n");
                                                        _createNewID.Append("LANGUAGE plpgsql VOLATILE \r\n");
                                                        _createNewID.Append("COST 100; \r\n");
                                                        _createNewID.Append("ALTER FUNCTION " + __tableName + "_after_delete() OWNER TO postgres; \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());


                                                        _createNewID = new System.Text.StringBuilder();
                                                        // Fires once per deleted row, so deleting 50 rows
                                                        // adds 50 guid_delete entries.
                                                        _createNewID.Append("CREATE TRIGGER " + __tableName + "_after_delete_trigger \r\n");
                                                        _createNewID.Append("AFTER DELETE \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("FOR EACH ROW \r\n");
                                                        _createNewID.Append("EXECUTE PROCEDURE " + __tableName + "_after_delete(); \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());



                                                        _createNewID = new System.Text.StringBuilder();
                                                        // If the old row was sent (true) or null, the new
                                                        // row becomes unsent. A row already false keeps
                                                        // whatever the update writes, which is how the
                                                        // push's "set send_success=true" sticks, while a
                                                        // later edit of a sent row flips it back to false.
                                                        _createNewID.Append("CREATE OR REPLACE FUNCTION " + __tableName + "_before_update() \r\n");
                                                        _createNewID.Append("RETURNS trigger AS \r\n");
                                                        _createNewID.Append("$BODY$ \r\n");
                                                        _createNewID.Append("BEGIN \r\n");
                                                        _createNewID.Append("IF OLD.send_success=true or OLD.send_success is null then \r\n");
                                                        _createNewID.Append("NEW.send_success= false;  \r\n");
                                                        _createNewID.Append("END IF; \r\n");
                                                        _createNewID.Append("RETURN NEW; \r\n");
                                                        _createNewID.Append("END; \r\n");
                                                        _createNewID.Append("$BODY$ \r\n");
                                                        _createNewID.Append("LANGUAGE plpgsql VOLATILE \r\n");
                                                        _createNewID.Append("COST 100; \r\n");
                                                        _createNewID.Append("ALTER FUNCTION " + __tableName + "_before_update() OWNER TO postgres; \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        // BEFORE UPDATE so the function can change
                                                        // NEW.send_success before the row is stored; inserts
                                                        // are not covered and rely on the column default.
                                                        _createNewID.Append("CREATE TRIGGER " + __tableName + "_before_update_trigger \r\n");
                                                        _createNewID.Append("BEFORE UPDATE \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("FOR EACH ROW \r\n");
                                                        _createNewID.Append("EXECUTE PROCEDURE " + __tableName + "_before_update(); \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                    }
                                                    break;
                                                case 3:
                                                    // Both-way tables get the same central branch_sync
                                                    // column and index as trans_type 2.
                                                    if (_centralDataType == MyLib._myGlobal._databaseType.Sql2005 || _centralDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                    {
                                                        #region MsSql

                                                        _createNewID = new StringBuilder();
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD branch_sync character varying(100) default ''; ");
                                                        centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, _createNewID.ToString());

                                                        _createNewID = new StringBuilder();
                                                        _createNewID.Append("create nonclustered index " + __tableName + "_branch_sync_idx on " + __tableName + " (branch_sync asc);");
                                                        centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, _createNewID.ToString());


                                                        #endregion
                                                    }
                                                    else
                                                    {
                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD COLUMN branch_sync varchar(100) DEFAULT ''::character varying");
                                                        centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("CREATE INDEX " + __tableName + "_branch_sync_idx  \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("USING btree \r\n");
                                                        _createNewID.Append("(branch_sync); \r\n");
                                                        centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, _createNewID.ToString());


                                                    }
                                                    // SQL Server branch side for both-way tables:
                                                    // everything trans_type 2 gets plus an is_sync_in
                                                    // smallint flag. The triggers are identical to
                                                    // trans_type 2 and do not read is_sync_in.
                                                    if (_localDataType == MyLib._myGlobal._databaseType.Sql2005 || _localDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                    {
                                                        _createNewID = new System.Text.StringBuilder();
                                                        if (_localDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                        {
                                                            _createNewID.Append("ALTER TABLE " + __tableName + " ADD guid uniqueidentifier default NEWID();");
                                                        }
                                                        else
                                                        {
                                                            _createNewID.Append("ALTER TABLE " + __tableName + " ADD guid uniqueidentifier default NEWSEQUENTIALID();");
                                                        }
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("create nonclustered index " + __tableName + "_guid_idx on " + __tableName + " (guid asc);");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD send_success smallint default (0);");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        // is_sync_in defaults to 0; the pull writes 1 into
                                                        // it for rows coming from the central copy.
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD is_sync_in smallint default (0);");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());


                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("CREATE TRIGGER  " + __tableName + "_after_delete \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("AFTER DELETE \r\n");
                                                        _createNewID.Append("AS \r\n");
                                                        _createNewID.Append("begin \r\n");
                                                        _createNewID.Append("insert into guid_delete(table_name,guid) \r\n");
                                                        _createNewID.Append("select '" + __tableName + "', i.guid from deleted i \r\n");
                                                        _createNewID.Append("end \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("CREATE TRIGGER  " + __tableName + "_before_update \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("AFTER UPDATE \r\n");
                                                        _createNewID.Append("AS \r\n");
                                                        _createNewID.Append("begin \r\n");
                                                        _createNewID.Append("IF (UPDATE(send_success)) \r\n");
                                                        _createNewID.Append("BEGIN \r\n");
                                                        _createNewID.Append("RETURN \r\n");
                                                        _createNewID.Append("END \r\n");
                                                        _createNewID.Append("UPDATE " + __tableName + " SET send_success = 0 WHERE EXISTS (select i.guid from inserted i WHERE i.guid = " + __tableName + ".guid ) and " + __tableName + ".send_success != 0 \r\n");
                                                        _createNewID.Append("END \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());



                                                    }
                                                    else
                                                    {
                                                        // PostgreSQL branch side for both-way tables: guid,
                                                        // index, send_success and is_sync_in booleans
                                                        // defaulting to false, the delete trigger as before,
                                                        // and an insert-or-update trigger that uses
                                                        // is_sync_in to tell pulled rows from local edits.
                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD COLUMN guid uuid DEFAULT newid()");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("CREATE INDEX " + __tableName + "_guid_idx  \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("USING btree \r\n");
                                                        _createNewID.Append("(guid); \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD COLUMN send_success boolean DEFAULT false");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());

                                                        _createNewID = new System.Text.StringBuilder();
                                                        // A local insert that leaves is_sync_in at its
                                                        // default false is treated as local by the trigger
                                                        // and queued for pushing.
                                                        _createNewID.Append("ALTER TABLE " + __tableName + " ADD COLUMN is_sync_in boolean DEFAULT false");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());


                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("CREATE OR REPLACE FUNCTION " + __tableName + "_after_delete() \r\n");
                                                        _createNewID.Append("RETURNS trigger AS \r\n");
                                                        _createNewID.Append("$BODY$ \r\n");
                                                        _createNewID.Append("BEGIN \r\n");
                                                        _createNewID.Append("insert into guid_delete (table_name,guid) values ('" + __tableName + "',OLD.guid); \r\n");
                                                        _createNewID.Append("RETURN NEW; \r\n");
                                                        _createNewID.Append("END; \r\n");
                                                        _createNewID.Append("$BODY$ \r\n");
                                                        _createNewID.Append("LANGUAGE plpgsql VOLATILE \r\n");
                                                        _createNewID.Append("COST 100; \r\n");
                                                        _createNewID.Append("ALTER FUNCTION " + __tableName + "_after_delete() OWNER TO postgres; \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());


                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("CREATE TRIGGER " + __tableName + "_after_delete_trigger \r\n");
                                                        _createNewID.Append("AFTER DELETE \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("FOR EACH ROW \r\n");
                                                        _createNewID.Append("EXECUTE PROCEDURE " + __tableName + "_after_delete(); \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());



                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("CREATE OR REPLACE FUNCTION " + __tableName + "_before_update() \r\n");
                                                        _createNewID.Append("RETURNS trigger AS \r\n");
                                                        _createNewID.Append("$BODY$ \r\n");
                                                        _createNewID.Append("BEGIN \r\n");

                                                        // On INSERT a row written with is_sync_in true is
                                                        // stored as sent and any other new row as unsent;
                                                        // the pull inserts with is_sync_in true, so pulled
                                                        // rows are not pushed back.
                                                        _createNewID.Append("IF ( TG_OP = 'INSERT') THEN \r\n");

                                                        _createNewID.Append("IF (NEW.is_sync_in = false ) THEN \r\n");
                                                        _createNewID.Append("NEW.send_success = false; \r\n");
                                                        _createNewID.Append("ELSE \r\n");
                                                        _createNewID.Append("NEW.send_success = true; \r\n");
                                                        _createNewID.Append("END IF; \r\n");
                                                        _createNewID.Append("ELSE \r\n");

                                                        // On UPDATE is_sync_in true marks the row sent;
                                                        // otherwise a row that was sent or null becomes
                                                        // unsent, and a row already unsent keeps what the
                                                        // update writes.
                                                        _createNewID.Append("IF (NEW.is_sync_in = true ) THEN \r\n");
                                                        _createNewID.Append("NEW.send_success= true;  \r\n");
                                                        _createNewID.Append("ELSE \r\n");
                                                        _createNewID.Append("IF (OLD.send_success=true or OLD.send_success is null) THEN \r\n");
                                                        _createNewID.Append("NEW.send_success= false;  \r\n");
                                                        _createNewID.Append("END IF; \r\n");
                                                        _createNewID.Append("END IF; \r\n");
                                                        _createNewID.Append("END IF; \r\n");
                                                        // is_sync_in is cleared on each insert and update,
                                                        // so the marker lasts only for the statement that
                                                        // set it and a later local edit counts as local.
                                                        _createNewID.Append("NEW.is_sync_in= false;  \r\n");
                                                        _createNewID.Append("RETURN NEW; \r\n");
                                                        _createNewID.Append("END; \r\n");
                                                        _createNewID.Append("$BODY$ \r\n");
                                                        _createNewID.Append("LANGUAGE plpgsql VOLATILE \r\n");
                                                        _createNewID.Append("COST 100; \r\n");
                                                        _createNewID.Append("ALTER FUNCTION " + __tableName + "_before_update() OWNER TO postgres; \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());


                                                        _createNewID = new System.Text.StringBuilder();
                                                        _createNewID.Append("CREATE TRIGGER " + __tableName + "_before_update_trigger \r\n");
                                                        // Unlike trans_type 2 this trigger also fires BEFORE
                                                        // INSERT, which is what lets is_sync_in decide the
                                                        // new row's send_success.
                                                        _createNewID.Append("BEFORE INSERT OR UPDATE \r\n");
                                                        _createNewID.Append("ON " + __tableName + " \r\n");
                                                        _createNewID.Append("FOR EACH ROW \r\n");
                                                        _createNewID.Append("EXECUTE PROCEDURE " + __tableName + "_before_update(); \r\n");
                                                        datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, _createNewID.ToString());


                                                    }
                                                    break;
                                            }
                                        }

                                    }

                                }
                            }
                            #endregion
                        }

                        // Set even when the setup query returned no table, so setup is attempted
                        // once per _start.
                        _alreadyInit = true;

                        #region การเปลี่ยนแปลงรหัส
                        // Applies code renames queued centrally for this branch, in roworder
                        // order, before any data moves. Each queue row's updates run as one batch
                        // on the branch; the queue row is deleted centrally only after its batch
                        // succeeds, so a failed rename stays queued for the next round.
                        if (_g.g._companyProfile._activeSync)
                        {
                            // The flag stays false from here until the renames are done, and the
                            // thread first waits _waitTime.
                            this._syncDataActive = false;
                            Thread.Sleep(_waitTime);
                            try
                            {
                                // branch_code is matched in lower case here, unlike the upper-case
                                // match on sync_branch_list, so queue rows must hold the branch
                                // code in lower case.
                                string __changeCode = "select * from sync_change_code where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' order by roworder";
                                System.Data.DataSet __getcodeChange = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase, __changeCode);
                                if (__getcodeChange.Tables.Count > 0 && __getcodeChange.Tables[0].Rows.Count > 0)
                                {
                                    for (int __row1 = 0; __row1 < __getcodeChange.Tables[0].Rows.Count; __row1++)
                                    {
                                        // A change_mode other than exactly AR, AP or IC matches no
                                        // case and its queue row is left in place.
                                        string __change_mode = __getcodeChange.Tables[0].Rows[__row1][_g.d.sync_change_code._change_mode].ToString();
                                        string __oldCode = __getcodeChange.Tables[0].Rows[__row1][_g.d.sync_change_code._old_code].ToString();
                                        string __newCode = __getcodeChange.Tables[0].Rows[__row1][_g.d.sync_change_code._new_code].ToString();
                                        switch (__change_mode)
                                        {
                                            case "AR":
                                                {
                                                    #region _AR

                                                    // Sale, POS and receivable document kinds. The AP
                                                    // case renames the same cust_code columns under
                                                    // purchase and payable kinds, so this flag list is
                                                    // what keeps a customer rename off the other side's
                                                    // documents.
                                                    string[] m_trans_flag_allsale = new string[] {
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_Quotation).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_QuotationCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_QuotationConfirm).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_Reserve).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_ReserveCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_ReserveConfirm).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_Order).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_OrderCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_OrderConfirm).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_Deposit).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_DepositCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_DepositReturn).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_DepositReturnCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_Invoice).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_InvoiceCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_Return).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_ReturnCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_PriceIncrease).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_PriceIncreaseCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_PriceDecrease).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_PriceDecreaseCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_Pos).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Sale_PosCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_DebtBalance).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_DebtBalanceCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_DebtIncrease).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_DebtIncreaseCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_DebtDecrease).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_DebtDecreaseCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_Billing).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_BillingCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_Receive).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_ReceiveCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_ReceiveOther).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_ChequeReturn).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_ChequeReturnCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_AdvanceReceive).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_AdvanceReceiveCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_DepositReceive).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_DepositReceiveCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_AdvanceReturn).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_AdvanceReturnCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_OtherIncome).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ar_OtherIncomeCancel).ToString()
                                                    };

                                                    // The flag values joined with commas form the IN
                                                    // (...) list used by each rename below.
                                                    string __trans_flag = MyLib._myGlobal._fieldAndComma(m_trans_flag_allsale);

                                                    System.Text.StringBuilder __command_at_branch = new System.Text.StringBuilder();
                                                    // The batch is an XML document with one <node>
                                                    // holding the statements from _command; tables where
                                                    // old and new codes are equal contribute nothing.
                                                    __command_at_branch.Append(MyLib._myGlobal._xmlHeader + "<node>");

                                                    // cust_code is renamed on ic_trans, ic_trans_detail,
                                                    // ap_ar_trans and ap_ar_trans_detail, each limited
                                                    // to the flags above.
                                                    __command_at_branch.Append(_command(_g.d.ic_trans._table, _g.d.ic_trans._cust_code, __oldCode, __newCode, _g.d.ic_trans._trans_flag + " in (" + __trans_flag + ")"));
                                                    __command_at_branch.Append(_command(_g.d.ic_trans_detail._table, _g.d.ic_trans_detail._cust_code, __oldCode, __newCode, _g.d.ic_trans_detail._trans_flag + " in (" + __trans_flag + ")"));
                                                    __command_at_branch.Append(_command(_g.d.ap_ar_trans._table, _g.d.ap_ar_trans._cust_code, __oldCode, __newCode, _g.d.ap_ar_trans._trans_flag + " in (" + __trans_flag + ")"));
                                                    __command_at_branch.Append(_command(_g.d.ap_ar_trans_detail._table, _g.d.ap_ar_trans_detail._cust_code, __oldCode, __newCode, _g.d.ap_ar_trans_detail._trans_flag + " in (" + __trans_flag + ")"));

                                                    // The cb_trans tables hold the party code in
                                                    // ap_ar_code instead of cust_code.
                                                    __command_at_branch.Append(_command(_g.d.cb_trans._table, _g.d.cb_trans._ap_ar_code, __oldCode, __newCode, _g.d.cb_trans._trans_flag + " in (" + __trans_flag + ")"));
                                                    __command_at_branch.Append(_command(_g.d.cb_trans_detail._table, _g.d.cb_trans_detail._ap_ar_code, __oldCode, __newCode, _g.d.cb_trans_detail._trans_flag + " in (" + __trans_flag + ")"));

                                                    __command_at_branch.Append(_command(_g.d.ic_trans_serial_number._table, _g.d.ic_trans_serial_number._cust_code, __oldCode, __newCode, _g.d.ic_trans_serial_number._trans_flag + " in (" + __trans_flag + ")"));
                                                    __command_at_branch.Append(_command(_g.d.ic_trans_shipment._table, _g.d.ic_trans_shipment._cust_code, __oldCode, __newCode, _g.d.ic_trans_shipment._trans_flag + " in (" + __trans_flag + ")"));

                                                    // Transport labels have no trans_flag; ar_ap_type=1
                                                    // here and 0 in the AP case keeps each rename on its
                                                    // own side.
                                                    __command_at_branch.Append(_command(_g.d.ap_ar_transport_label._table, _g.d.ap_ar_transport_label._cust_code, __oldCode, __newCode, _g.d.ap_ar_transport_label._ar_ap_type + "=1"));

                                                    __command_at_branch.Append("</node>");
                                                    // All nine updates go to the branch in one
                                                    // _queryList call; the code treats an empty result
                                                    // as success.
                                                    string __result1 = datacenterFrameWork._queryList(MyLib._myGlobal._databaseName, __command_at_branch.ToString());
                                                    if (__result1.Length == 0)
                                                    {
                                                        // Deletes every queue row of this mode and branch
                                                        // with the same old code, so duplicates are removed
                                                        // by the first success; they are still processed in
                                                        // this loop because all rows were read beforehand.
                                                        string __query = "delete from sync_change_code where change_mode = 'AR' and  branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and " + _g.d.sync_change_code._old_code + "='" + __oldCode.Replace("'", "''") + "' ";
                                                        string __result2 = centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, __query);
                                                        if (__result2.Length != 0)
                                                        {
                                                            // A failed delete leaves the queue row, so the
                                                            // rename is repeated next round; the flag cleared
                                                            // here is set back to true when this step ends.
                                                            _syncLog(centrelFrameWork, __result2, _centralDataType);
                                                            this._syncDataActive = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        _syncLog(centrelFrameWork, __result1, _centralDataType);
                                                        this._syncDataActive = false;
                                                    }
                                                }
                                                #endregion
                                                break;
                                            case "AP":
                                                {
                                                    #region _AP

                                                    // Purchase and payable document kinds; the same
                                                    // tables as the AR case get the rename under these
                                                    // flags.
                                                    string[] m_trans_flag_allbuy = new string[] {
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_Request).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_RequestConfirm).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_RequestCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_Order).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_OrderConfirm).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_OrderCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_Deposit).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_DepositCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_DepositReturn).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_DepositReturnCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_Invoice).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_InvoiceConfirm).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_InvoiceCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_Return).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_ReturnCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_PriceIncrease).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_PriceIncreaseCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_PriceDecrease).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_PriceDecreaseCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_Expense).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_ExpenseCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_Import).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_ImportCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_CreditCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Purchase_Credit).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_DebtBalance).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_DebtBalanceCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_DebtIncrease).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_DebtIncreaseCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_DebtDecrease).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_DebtDecreaseCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_Billing).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_BillingCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_Payment).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_PaymentCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_PaymentOther).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_ChequeReturn).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_ChequeReturnCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_AdvancePayment).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_AdvancePaymentCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_DepositPayment).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_DepositPaymentCancel).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_AdvanceReturn).ToString(),
                                                        _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.Ap_AdvanceReturnCancel).ToString()
                                                    };

                                                    // Joined into the IN (...) list exactly as in the AR
                                                    // case.
                                                    String __trans_flag = MyLib._myGlobal._fieldAndComma(m_trans_flag_allbuy);
                                                    System.Text.StringBuilder __command_at_branch = new System.Text.StringBuilder();
                                                    __command_at_branch.Append(MyLib._myGlobal._xmlHeader + "<node>");

                                                    __command_at_branch.Append(_command(_g.d.ic_trans._table, _g.d.ic_trans._cust_code, __oldCode, __newCode, _g.d.ic_trans._trans_flag + " in (" + __trans_flag + ")"));
                                                    __command_at_branch.Append(_command(_g.d.ic_trans_detail._table, _g.d.ic_trans_detail._cust_code, __oldCode, __newCode, _g.d.ic_trans_detail._trans_flag + " in (" + __trans_flag + ")"));
                                                    __command_at_branch.Append(_command(_g.d.ap_ar_trans._table, _g.d.ap_ar_trans._cust_code, __oldCode, __newCode, _g.d.ap_ar_trans._trans_flag + " in (" + __trans_flag + ")"));
                                                    __command_at_branch.Append(_command(_g.d.ap_ar_trans_detail._table, _g.d.ap_ar_trans_detail._cust_code, __oldCode, __newCode, _g.d.ap_ar_trans_detail._trans_flag + " in (" + __trans_flag + ")"));

                                                    __command_at_branch.Append(_command(_g.d.cb_trans._table, _g.d.cb_trans._ap_ar_code, __oldCode, __newCode, _g.d.cb_trans._trans_flag + " in (" + __trans_flag + ")"));
                                                    __command_at_branch.Append(_command(_g.d.cb_trans_detail._table, _g.d.cb_trans_detail._ap_ar_code, __oldCode, __newCode, _g.d.cb_trans_detail._trans_flag + " in (" + __trans_flag + ")"));

                                                    __command_at_branch.Append(_command(_g.d.ic_trans_serial_number._table, _g.d.ic_trans_serial_number._cust_code, __oldCode, __newCode, _g.d.ic_trans_serial_number._trans_flag + " in (" + __trans_flag + ")"));
                                                    __command_at_branch.Append(_command(_g.d.ic_trans_shipment._table, _g.d.ic_trans_shipment._cust_code, __oldCode, __newCode, _g.d.ic_trans_shipment._trans_flag + " in (" + __trans_flag + ")"));

                                                    // ar_ap_type=0 keeps this rename to the labels of
                                                    // the side opposite to the AR case.
                                                    __command_at_branch.Append(_command(_g.d.ap_ar_transport_label._table, _g.d.ap_ar_transport_label._cust_code, __oldCode, __newCode, _g.d.ap_ar_transport_label._ar_ap_type + "=0"));

                                                    __command_at_branch.Append("</node>");
                                                    string __result1 = datacenterFrameWork._queryList(MyLib._myGlobal._databaseName, __command_at_branch.ToString());
                                                    if (__result1.Length == 0)
                                                    {
                                                        // Same removal rule as the AR case: every AP queue
                                                        // row of this branch with this old code.
                                                        string __query = "delete from sync_change_code where change_mode = 'AP' and  branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and " + _g.d.sync_change_code._old_code + "='" + __oldCode.Replace("'", "''") + "' ";
                                                        string __result2 = centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, __query);
                                                        if (__result2.Length != 0)
                                                        {
                                                            _syncLog(centrelFrameWork, __result2, _centralDataType);
                                                            this._syncDataActive = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        _syncLog(centrelFrameWork, __result1, _centralDataType);
                                                        this._syncDataActive = false;
                                                    }
                                                }
                                                #endregion
                                                break;
                                            case "IC":
                                                {
                                                    #region _IC
                                                    // Item codes are renamed on ic_trans_detail,
                                                    // ic_trans_detail_lot and ic_trans_serial_number
                                                    // (column ic_code) with no flag filter, so every row
                                                    // holding the old item code changes.
                                                    System.Text.StringBuilder __command_at_branch = new System.Text.StringBuilder();
                                                    __command_at_branch.Append(MyLib._myGlobal._xmlHeader + "<node>");
                                                    __command_at_branch.Append(_command(_g.d.ic_trans_detail._table, _g.d.ic_trans_detail._item_code, __oldCode, __newCode, ""));
                                                    __command_at_branch.Append(_command(_g.d.ic_trans_detail_lot._table, _g.d.ic_trans_detail_lot._item_code, __oldCode, __newCode, ""));
                                                    __command_at_branch.Append(_command(_g.d.ic_trans_serial_number._table, _g.d.ic_trans_serial_number._ic_code, __oldCode, __newCode, ""));
                                                    __command_at_branch.Append("</node>");
                                                    string __result1 = datacenterFrameWork._queryList(MyLib._myGlobal._databaseName, __command_at_branch.ToString());
                                                    if (__result1.Length == 0)
                                                    {
                                                        // Same removal rule as the other cases: every IC
                                                        // queue row of this branch with this old code.
                                                        string __query = "delete from sync_change_code where change_mode = 'IC' and  branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and " + _g.d.sync_change_code._old_code + "='" + __oldCode.Replace("'", "''") + "' ";
                                                        string __result2 = centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, __query);
                                                        if (__result2.Length != 0)
                                                        {
                                                            _syncLog(centrelFrameWork, __result2, _centralDataType);
                                                            this._syncDataActive = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        _syncLog(centrelFrameWork, __result1, _centralDataType);
                                                        this._syncDataActive = false;
                                                    }
                                                }
                                                #endregion
                                                break;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception here is only written to the console; queue rows not
                                // yet handled wait for the next round.
                                System.Console.WriteLine(ex.Message.ToString());
                            }
                            // Set back to true whatever happened above, so a failure during the
                            // renames does not stop the sync modes that follow.
                            this._syncDataActive = true;
                        }
                        #endregion

                        // Mode 1 pulls, 2 pushes and 3 does both, in that order each round. Before
                        // each mode the flag is cleared for _waitTime and then set true, which
                        // also restarts work after a failure in the previous mode.
                        for (int _syncMode = 1; _syncMode <= 3; _syncMode++)
                        {
                            this._syncDataActive = false;
                            Thread.Sleep(_waitTime);
                            this._syncDataActive = true;

                            // Names the table in progress so the catch at the end of the mode can
                            // put it in the log.
                            string _startchanged_tablename = "";
                            try
                            {
                                if (_g.g._companyProfile._activeSync)
                                {
                                    // Each mode writes an access row with the lower-cased branch
                                    // code and the central server's clock, whether or not any
                                    // table has work; the result is not checked.
                                    centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, "insert into " + _g.d.sync_access_log._table + "(" + _g.d.sync_access_log._branch_code + "," + _g.d.sync_access_log._date_time + ") values('" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "', " + ((_centralDataType == MyLib._myGlobal._databaseType.Sql2008 ||
                                        _centralDataType == MyLib._myGlobal._databaseType.Sql2005) ? "getdate()" : "now()") + ")");

                                    // Only tables of this mode's trans_type, so each table is
                                    // handled by the one mode equal to its type.
                                    string _qroxyTablelist = "select table_name,trans_type, trans_command from sync_table_list where always_sync = " + this._mode.ToString() +
                                        " and " + _g.d.sync_table_list._trans_type + "=" + _syncMode.ToString();
                                    System.Data.DataSet _qryTablelist = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase, _qroxyTablelist);
                                    if (_qryTablelist.Tables.Count > 0)
                                    {
                                        System.Data.DataTable __tableList = _qryTablelist.Tables[0];
                                        // Cleared and refilled per mode with the same branch
                                        // filter as setup and rollback.
                                        this._tableList.Clear();
                                        for (int _row = 0; _row < __tableList.Rows.Count; _row++)
                                        {
                                            string __tableName = __tableList.Rows[_row]["table_name"].ToString().ToLower();

                                            int __transType = (int)MyLib._myGlobal._decimalPhase(__tableList.Rows[_row]["trans_type"].ToString());
                                            string __transCommand = __tableList.Rows[_row]["trans_command"].ToString().ToLower();
                                            bool __found = false;
                                            if (__transType == 1 || __transCommand.Length == 0)
                                            {
                                                __found = true;
                                            }
                                            if (__transType > 1 && __transCommand.Length > 0)
                                            {
                                                string[] __transCommandList = __transCommand.Split(',');
                                                if (Array.Exists(__transCommandList, s => s.Equals(_g.g._companyProfile._activeSyncBranchCode.ToLower())) == true)
                                                {
                                                    __found = true;
                                                }
                                            }

                                            if (__found == true)
                                            {
                                                _syncTableListStruct _syncTableListStruct = new _syncTableListStruct();
                                                _syncTableListStruct._tableName = __tableName;
                                                _syncTableListStruct._transferType = __transType;
                                                this._tableList.Add(_syncTableListStruct);
                                            }
                                        }

                                        // Already true from the setup above; assigning it again
                                        // changes nothing.
                                        _alreadyInit = true;
                                        // The table loop stops as soon as the flag is false, so a
                                        // failure on one table skips the rest of this mode until
                                        // the next mode resets the flag.
                                        for (int _loop = 0; _loop < this._tableList.Count && this._syncDataActive == true; _loop++)
                                        {
                                            string __tableName = this._tableList[_loop]._tableName;
                                            // Limits start from the table entry; a binary column
                                            // lowers them to 10 rows per batch for this table
                                            // only, because the next table reloads them.
                                            int _limitSendRecord = this._tableList[_loop]._limitSendRecord;
                                            int _limitReceiveRecord = this._tableList[_loop]._limitReceiveRecord;

                                            _startchanged_tablename = __tableName;
                                            // Push and both-way tables first report how many
                                            // branch rows are waiting, in sync_receive_data on the
                                            // central server.
                                            switch (this._tableList[_loop]._transferType)
                                            {
                                                case 2:
                                                case 3:
                                                    {
                                                        System.Data.DataTable _CountRow = null;
                                                        if (_localDataType == MyLib._myGlobal._databaseType.Sql2005 ||
                                                            _localDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                        {
                                                            // SQL Server counts rows whose send_success is 0 or
                                                            // null.
                                                            _CountRow = datacenterFrameWork._query(MyLib._myGlobal._databaseName, "select count(*)  from " + __tableName + " where coalesce(send_success, 0)=0 ").Tables[0];
                                                        }
                                                        else
                                                        {
                                                            // On PostgreSQL with a start date set, the ten
                                                            // document tables count only unsent rows dated on or
                                                            // after it, matching what the rollback left unsent;
                                                            // other tables count every unsent row.
                                                            if (_g.g._companyProfile._sync_start_date != "")
                                                            {
                                                                if (__tableName == "ic_trans" ||
                                                                    __tableName == "ic_trans_detail" ||
                                                                    __tableName == "cb_trans" ||
                                                                    __tableName == "cb_trans_detail" ||
                                                                    __tableName == "ap_ar_trans" ||
                                                                    __tableName == "ap_ar_trans_detail" ||
                                                                    __tableName == "gl_journal_vat_sale" ||
                                                                    __tableName == "gl_journal_vat_buy" ||
                                                                    __tableName == "gl_wht_list" ||
                                                                    __tableName == "gl_wht_list_detail")
                                                                {
                                                                    string __query1 = "select count(*) from " + __tableName + " where send_success=false and doc_date >='" + _g.g._companyProfile._sync_start_date + "'";
                                                                    _CountRow = datacenterFrameWork._query(MyLib._myGlobal._databaseName, __query1).Tables[0];
                                                                }
                                                                else
                                                                {
                                                                    string __query1 = "select count(*) from " + __tableName + " where send_success=false ";
                                                                    _CountRow = datacenterFrameWork._query(MyLib._myGlobal._databaseName, __query1).Tables[0];
                                                                }
                                                            }
                                                            else
                                                            {
                                                                string __query1 = "select count(*) from " + __tableName + " where send_success=false ";
                                                                _CountRow = datacenterFrameWork._query(MyLib._myGlobal._databaseName, __query1).Tables[0];
                                                            }
                                                        }

                                                        if (_CountRow != null)
                                                        {
                                                            // The count is read as decimal and truncated to int.
                                                            int __countNo = (int)MyLib._myGlobal._decimalPhase(_CountRow.Rows[0][0].ToString());
                                                            System.Text.StringBuilder __commandList = new System.Text.StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
                                                            // First inserts each missing (branch, table) pair
                                                            // from the cross product of sync_branch_list and
                                                            // sync_table_list, so the update that follows finds
                                                            // its row; with 3 branches and 10 tables that is up
                                                            // to 30 rows. Then this branch's sync_count for the
                                                            // table is set.
                                                            __commandList.Append(MyLib._myUtil._convertTextToXmlForQuery("insert into sync_receive_data (branch_code ,table_name) select branch_code, table_name  from (select sync_branch_list.branch_code, sync_table_list.table_name from sync_branch_list, sync_table_list ) as temp  where not exists (select * from sync_receive_data where sync_receive_data.branch_code = temp.branch_code and sync_receive_data.table_name = temp.table_name) "));
                                                            __commandList.Append(MyLib._myUtil._convertTextToXmlForQuery("update sync_receive_data set " + _g.d.sync_receive_data._sync_count + "=" + __countNo.ToString() + " where " + _g.d.sync_receive_data._branch_code + "='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and " + _g.d.sync_receive_data._table_name + "='" + __tableName + "'"));
                                                            __commandList.Append("</node>");
                                                            // The batch result is not checked, so a failed count
                                                            // report does not stop the transfer.
                                                            centrelFrameWork._queryList(_g.g._companyProfile._activeSyncDatabase, __commandList.ToString());
                                                        }
                                                        break;
                                                    }
                                            }

                                            // A one-entry list, so the switch below runs once for
                                            // the current table.
                                            List<_syncTableListStruct> _tableListTemp = new List<_syncTableListStruct>();
                                            _syncTableListStruct _syncTableListStruct = new _syncTableListStruct();
                                            _syncTableListStruct._tableName = __tableName;
                                            _syncTableListStruct._transferType = this._tableList[_loop]._transferType;
                                            _tableListTemp.Add(_syncTableListStruct);

                                            for (int _loop1 = 0; _loop1 < _tableListTemp.Count; _loop1++)
                                            {
                                                // Status text shows the table in progress; mode 0
                                                // and always-sync workers write separate globals.
                                                if (this._mode == 0)
                                                {
                                                    MyLib._myGlobal._syncStatusText = "Synchronize : " + _tableListTemp[_loop1]._tableName;
                                                }
                                                else
                                                {
                                                    MyLib._myGlobal._syncAlwaysStatusText = "Synchronize : " + _tableListTemp[_loop1]._tableName;
                                                }
                                                _startchanged_tablename = _tableListTemp[_loop1]._tableName;
                                                switch (_tableListTemp[_loop1]._transferType)
                                                {
                                                    // Pull: honour a pending truncate request, then, if
                                                    // sync_send_data holds entries for this branch and
                                                    // table, apply queued deletes (command_mode 2) and
                                                    // upserts (command_mode 1) in batches until none
                                                    // remain or the flag drops.
                                                    case 1:
                                                        {
                                                            #region Radio Source ขนส่งไป DB Branch
                                                            try
                                                            {
                                                                // A row in sync_send_data_truncate_table for this
                                                                // branch and table asks the branch to empty its copy
                                                                // before receiving.
                                                                System.Data.DataSet _truncateRow = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase,
                                                                    "select * from sync_send_data_truncate_table where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' "
                                                                    );
                                                                // Taken only when the first returned row names
                                                                // exactly this table.
                                                                if (_truncateRow.Tables.Count > 0 && _truncateRow.Tables[0].Rows.Count > 0 && _truncateRow.Tables[0].Rows[0]["table_name"].ToString().Equals(_tableListTemp[_loop1]._tableName) == true)
                                                                {
                                                                    // For _versionType.MiniPOS only rows with
                                                                    // is_lock_record=1 are deleted; any other version
                                                                    // truncates the whole table.
                                                                    switch (MyLib._myGlobal._isVersionEnum)
                                                                    {
                                                                        case MyLib._myGlobal._versionType.MiniPOS:
                                                                            {
                                                                                string _tempQuery = datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, "delete from " + _tableListTemp[_loop1]._tableName + " where is_lock_record=1");
                                                                                if (_tempQuery.Length == 0)
                                                                                {
                                                                                    // The request is removed only after the local delete
                                                                                    // succeeds, so a failed delete is tried again next
                                                                                    // round.
                                                                                    if (centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, "delete from sync_send_data_truncate_table where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' ").Length != 0)
                                                                                    {
                                                                                        _syncLog(centrelFrameWork, _tempQuery, _centralDataType);
                                                                                        this._syncDataActive = false;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    // This path logs through the two-argument overload,
                                                                                    // so the row is stamped with now() whatever the
                                                                                    // central type.
                                                                                    _syncLog(centrelFrameWork, _tempQuery);
                                                                                    this._syncDataActive = false;
                                                                                }
                                                                            }
                                                                            break;
                                                                        default:
                                                                            {
                                                                                // truncate empties the table in one statement;
                                                                                // pull-only tables have no delete trigger from the
                                                                                // setup, so nothing reaches guid_delete.
                                                                                string _tempQuery1 = datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, "truncate table " + _tableListTemp[_loop1]._tableName);
                                                                                if (_tempQuery1.Length == 0)
                                                                                {
                                                                                    // The request row is removed after a successful
                                                                                    // truncate; if that removal fails the truncate is
                                                                                    // repeated next round.
                                                                                    _tempQuery1 = centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, "delete from sync_send_data_truncate_table where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' ");
                                                                                    if (_tempQuery1.Length != 0)
                                                                                    {
                                                                                        _syncLog(centrelFrameWork, _tempQuery1, _centralDataType);
                                                                                        this._syncDataActive = false;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    _syncLog(centrelFrameWork, _tempQuery1, _centralDataType);
                                                                                    this._syncDataActive = false;
                                                                                }
                                                                            }
                                                                            break;
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            // Exceptions in the truncate step are swallowed and
                                                            // the pull goes on. The count of queued entries for
                                                            // this branch and table decides whether anything
                                                            // else is read; at 0 the pull ends here.
                                                            System.Data.DataSet _CountRow = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase,
                                                                "select  count(*) as xcount from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "'"
                                                                );
                                                            if (_CountRow.Tables.Count > 0)
                                                            {
                                                                System.Data.DataTable __countTable = _CountRow.Tables[0];
                                                                int __count = 0;
                                                                if (__countTable.Rows.Count > 0)
                                                                {
                                                                    __count = (int)MyLib._myGlobal._decimalPhase(__countTable.Rows[0][0].ToString());
                                                                }
                                                                __countTable.Dispose();
                                                                __countTable = null;
                                                                if (__count > 0)
                                                                {
                                                                    System.Data.DataTable __fieldList = null;
                                                                    System.Data.DataTable __fieldList1 = null;
                                                                    try
                                                                    {
                                                                        // The table's sync_field_list rows give the columns
                                                                        // allowed through and their defaults; the same query
                                                                        // is run twice, and the pull proceeds only if both
                                                                        // loads succeed.
                                                                        __fieldList = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase,
                                                                            "select  field_name,default_value from sync_field_list where table_name='" + _tableListTemp[_loop1]._tableName + "'").Tables[0];
                                                                        __fieldList1 = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase,
                                                                            "select  field_name,default_value from sync_field_list where table_name='" + _tableListTemp[_loop1]._tableName + "'").Tables[0];

                                                                    }
                                                                    catch
                                                                    {
                                                                    }


                                                                    if (__fieldList != null && __fieldList1 != null)
                                                                    {
                                                                        // Central (C) and branch (S) column lists come from
                                                                        // each side's own schema, both filtered by
                                                                        // sync_field_list; a column must exist on both sides
                                                                        // to survive the two loops below.
                                                                        string _getXmlC = centrelFrameWork._getSchemaTable(_g.g._companyProfile._activeSyncDatabase, _tableListTemp[_loop1]._tableName);
                                                                        List<_syncFieldListStruct> _fieldDetailC = _getFieldFromXml(_tableListTemp[_loop1]._tableName, _getXmlC, __fieldList);
                                                                        string _getXmlS = datacenterFrameWork._getSchemaTable(MyLib._myGlobal._databaseName, _tableListTemp[_loop1]._tableName);
                                                                        List<_syncFieldListStruct> _fieldDetailS = _getFieldFromXml(_tableListTemp[_loop1]._tableName, _getXmlS, __fieldList);

                                                                        // Any binary column in the central list lowers both
                                                                        // limits to 10 rows per batch.
                                                                        for (int _looptemp = 0; _looptemp < _fieldDetailC.Count; _looptemp++)
                                                                        {
                                                                            if (_fieldDetailC[_looptemp]._fieldType.Equals("bytea") ||
                                                                                _fieldDetailC[_looptemp]._fieldType.Equals("image"))
                                                                            {
                                                                                _limitReceiveRecord = 10;
                                                                                _limitSendRecord = 10;
                                                                                break;
                                                                            }
                                                                        }

                                                                        //หา Field ที่เหมือนกัน
                                                                        for (int _detailLoop = 0; _detailLoop < _fieldDetailC.Count;)
                                                                        {
                                                                            bool _found = false;
                                                                            for (int _loop11 = 0; _loop11 < _fieldDetailS.Count && _found == false; _loop11++)
                                                                            {
                                                                                if (_fieldDetailC[_detailLoop]._fieldNameForInsertUpdate.Equals(_fieldDetailS[_loop11]._fieldNameForInsertUpdate))
                                                                                {
                                                                                    _found = true;
                                                                                    break;
                                                                                }
                                                                            }

                                                                            // The index moves on only when the item is kept,
                                                                            // because RemoveAt shifts the next item into the
                                                                            // current index. Example: C=[a,b,c] and S=[a,c]
                                                                            // leave C=[a,c].
                                                                            if (_found == false)
                                                                            {
                                                                                _fieldDetailC.RemoveAt(_detailLoop);
                                                                            }
                                                                            else
                                                                            {
                                                                                _detailLoop++;
                                                                            }
                                                                        }

                                                                        //ลบ Field ที่ โรงงาน ไม่มี ออก
                                                                        for (int _detailLoop = 0; _detailLoop < _fieldDetailS.Count;)
                                                                        {
                                                                            bool _found = false;
                                                                            for (int _loop11 = 0; _loop11 < _fieldDetailC.Count && _found == false; _loop11++)
                                                                            {
                                                                                if (_fieldDetailS[_detailLoop]._fieldNameForInsertUpdate.Equals(_fieldDetailC[_loop11]._fieldNameForInsertUpdate))
                                                                                {
                                                                                    _found = true;
                                                                                    break;
                                                                                }
                                                                            }
                                                                            if (_found == false)
                                                                            {
                                                                                // Drops branch columns missing centrally; after both
                                                                                // loops C and S hold the same names, each in its own
                                                                                // schema order, and only S is used from here on.
                                                                                _fieldDetailS.RemoveAt(_detailLoop);
                                                                            }
                                                                            else
                                                                            {
                                                                                _detailLoop++;
                                                                            }
                                                                        }

                                                                        //สร้าง query select
                                                                        System.Text.StringBuilder _columnNameSelectInsert = new System.Text.StringBuilder();
                                                                        System.Text.StringBuilder _columnNameSelect = new StringBuilder();
                                                                        System.Text.StringBuilder _columnNameSelectDefault = new StringBuilder();
                                                                        // Three parallel comma lists from S: insert names,
                                                                        // select expressions, and select expressions where a
                                                                        // default replaces the column. Example: varchar
                                                                        // branch_code with default B01 gives 'B01' as
                                                                        // branch_code, an int qty with default 0 gives 0 as
                                                                        // qty, and a field without default keeps its select
                                                                        // expression.
                                                                        for (int _loop11 = 0; _loop11 < _fieldDetailS.Count; _loop11++)
                                                                        {
                                                                            if (_columnNameSelectInsert.Length > 0)
                                                                            {
                                                                                _columnNameSelectInsert.Append(",");
                                                                                _columnNameSelect.Append(",");
                                                                                _columnNameSelectDefault.Append(",");
                                                                            }
                                                                            _columnNameSelectInsert.Append(_fieldDetailS[_loop11]._fieldNameForInsertUpdate.ToString());
                                                                            _columnNameSelect.Append(_fieldDetailS[_loop11]._fieldNameForSelect.ToString());
                                                                            // Only varchar, date, char and uuid defaults are
                                                                            // quoted here; others, including uniqueidentifier
                                                                            // and timestamp, are pasted bare.
                                                                            _columnNameSelectDefault.Append((_fieldDetailS[_loop11]._fieldDefaultValue.Length > 0) ? ((_fieldDetailS[_loop11]._fieldType.Equals("varchar") == true
                                                                                || _fieldDetailS[_loop11]._fieldType.Equals("date") == true
                                                                                || _fieldDetailS[_loop11]._fieldType.Equals("char") == true
                                                                                || _fieldDetailS[_loop11]._fieldType.Equals("uuid") == true) ? "'" : "")
                                                                                + _fieldDetailS[_loop11]._fieldDefaultValue +
                                                                                ((_fieldDetailS[_loop11]._fieldType.Equals("varchar") == true
                                                                                || _fieldDetailS[_loop11]._fieldType.Equals("date") == true
                                                                                || _fieldDetailS[_loop11]._fieldType.Equals("char") == true
                                                                                || _fieldDetailS[_loop11]._fieldType.Equals("uuid") == true) ? "'" : "") +
                                                                                " as " + _fieldDetailS[_loop11]._fieldNameForSelect
                                                                                : _fieldDetailS[_loop11]._fieldNameForSelect.ToString());

                                                                        }

                                                                        // Outer loop: drain queued deletes, then apply one
                                                                        // batch of queued upserts. The break on an empty
                                                                        // upsert batch leaves this loop, so the pull ends
                                                                        // when no command_mode 1 entries remain.
                                                                        while (this._syncDataActive)
                                                                        {
                                                                            #region Send ProssesQuery
                                                                            // Delete pass: takes up to _limitReceiveRecord
                                                                            // distinct guids queued with command_mode 2 for this
                                                                            // branch and table, removes them from the branch
                                                                            // copy, and repeats until none remain.
                                                                            while (this._syncDataActive)
                                                                            {
                                                                                System.Data.DataTable _selectTable = null;
                                                                                try
                                                                                {
                                                                                    string __select = "";
                                                                                    // _findDatabaseType is called before every select,
                                                                                    // while the dialect choice below uses
                                                                                    // _centralDataType from the start.
                                                                                    centrelFrameWork._findDatabaseType();
                                                                                    if (_centralDataType == MyLib._myGlobal._databaseType.Sql2005 ||
                                                                                        _centralDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                                                    {
                                                                                        // SQL Server limits with top n and PostgreSQL with
                                                                                        // limit n, using the same n.
                                                                                        __select = "select distinct top " + _limitReceiveRecord.ToString() + " guid from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' and command_mode=2 ";
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        __select = "select  distinct guid from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' and command_mode=2 limit " + _limitReceiveRecord.ToString();
                                                                                    }
                                                                                    _selectTable = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase,
                                                                                        __select).Tables[0];
                                                                                }
                                                                                catch
                                                                                {
                                                                                    // A failed select clears the flag, ending every loop
                                                                                    // for this table and the rest of the mode.
                                                                                    this._syncDataActive = false;
                                                                                }

                                                                                if (_selectTable != null)
                                                                                {
                                                                                    // No entries left ends the delete pass and moves on
                                                                                    // to the upsert pass.
                                                                                    if (_selectTable.Rows.Count == 0)
                                                                                        break;
                                                                                    else
                                                                                    {
                                                                                        // ทำการ Select Object ที่จะส่ง
                                                                                        System.Text.StringBuilder _guidList = new System.Text.StringBuilder();


                                                                                        for (int _loop11 = 0; _loop11 < _selectTable.Rows.Count; _loop11++)
                                                                                        {
                                                                                            if (_loop11 != 0)
                                                                                                _guidList.Append(",");
                                                                                            // Each guid is quoted into the IN list, giving
                                                                                            // 'g1','g2',...
                                                                                            _guidList.Append("'" + _selectTable.Rows[_loop11][0].ToString() + "'");
                                                                                        }

                                                                                        // The branch rows go first; pull-only tables get no
                                                                                        // delete trigger from the setup, so these deletes
                                                                                        // are not queued for pushing.
                                                                                        string _result = datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName,
                                                                                            "delete from " + _tableListTemp[_loop1]._tableName + " where guid in (" + _guidList.ToString() + ")");
                                                                                        if (_result.Length == 0)
                                                                                        {
                                                                                            // Queue entries are removed only after the branch
                                                                                            // delete succeeds, matched by branch, command_mode
                                                                                            // and guid, so a failure leaves them for a retry.
                                                                                            _result = centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, "delete from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and command_mode=2 and guid in  (" + _guidList.ToString() + ")");
                                                                                            if (_result.Length != 0)
                                                                                            {
                                                                                                _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                                this._syncDataActive = false;
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                            this._syncDataActive = false;
                                                                                        }
                                                                                        _selectTable.Dispose();
                                                                                        _selectTable = null;
                                                                                    }
                                                                                }//r!=null
                                                                            }

                                                                            #endregion

                                                                            #region Send Update
                                                                            {
                                                                                // Upsert pass: one batch of up to
                                                                                // _limitReceiveRecord distinct guids queued with
                                                                                // command_mode 1.
                                                                                System.Data.DataTable _selectTable = null;
                                                                                try
                                                                                {
                                                                                    string __select = "";
                                                                                    centrelFrameWork._findDatabaseType();
                                                                                    if (_centralDataType == MyLib._myGlobal._databaseType.Sql2005 ||
                                                                                        _centralDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                                                    {
                                                                                        __select = "select  distinct top " + _limitReceiveRecord.ToString() + " guid from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' and command_mode=1 ";
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        __select = "select  distinct guid from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' and command_mode=1 " +
                                                                                            " limit " + _limitReceiveRecord.ToString();
                                                                                    }
                                                                                    _selectTable = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase,
                                                                                        __select).Tables[0];
                                                                                }
                                                                                catch
                                                                                {
                                                                                }
                                                                                if (_selectTable != null)
                                                                                {
                                                                                    // An empty batch breaks out of the outer while,
                                                                                    // ending the pull for this table.
                                                                                    if (_selectTable.Rows.Count == 0)
                                                                                        break;
                                                                                    else
                                                                                    {
                                                                                        // ทำการ Select Object ที่จะส่ง
                                                                                        System.Text.StringBuilder _guidList = new System.Text.StringBuilder();
                                                                                        for (int _loop11 = 0; _loop11 < _selectTable.Rows.Count; _loop11++)
                                                                                        {
                                                                                            if (_loop11 != 0)
                                                                                                _guidList.Append(",");
                                                                                            _guidList.Append("'" + _selectTable.Rows[_loop11][0].ToString() + "'");
                                                                                        }

                                                                                        System.Data.DataTable __dataRecordSelect = null;
                                                                                        try
                                                                                        {
                                                                                            // Source rows come from the central copy through the
                                                                                            // default-substituting select, so configured
                                                                                            // defaults replace central values before anything is
                                                                                            // written.
                                                                                            __dataRecordSelect = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase, "select " + _columnNameSelectDefault.ToString() + ",guid from " +
                                                                                            _tableListTemp[_loop1]._tableName + " where guid in (" + _guidList.ToString() + ")").Tables[0];
                                                                                        }

                                                                                        catch
                                                                                        {
                                                                                        }

                                                                                        if (__dataRecordSelect != null)
                                                                                        {
                                                                                            System.Data.DataTable __dataRecord = null;
                                                                                            try
                                                                                            {
                                                                                                // The same guids are read from the branch only to
                                                                                                // decide, row by row, between update and insert.
                                                                                                __dataRecord = datacenterFrameWork._query(MyLib._myGlobal._databaseName, "select " + _columnNameSelect.ToString() + ",guid from " +
                                                                                                _tableListTemp[_loop1]._tableName + " where guid in (" + _guidList.ToString() + ")").Tables[0];
                                                                                            }
                                                                                            catch
                                                                                            {
                                                                                            }

                                                                                            if (__dataRecord != null)
                                                                                            {
                                                                                                System.Text.StringBuilder __commandList = new System.Text.StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
                                                                                                // Statements are built from the central result, so a
                                                                                                // queued guid no longer present centrally produces
                                                                                                // no statement, yet its queue entry is deleted with
                                                                                                // the batch.
                                                                                                for (int __rowRecord = 0; __rowRecord < __dataRecordSelect.Rows.Count; __rowRecord++)
                                                                                                {
                                                                                                    System.Text.StringBuilder __queryCommand = new StringBuilder();
                                                                                                    string __guid = __dataRecordSelect.Rows[__rowRecord]["guid"].ToString();
                                                                                                    // A guid already on the branch gets an update of
                                                                                                    // every shared column; otherwise the row is inserted
                                                                                                    // with the guid last.
                                                                                                    if (__dataRecord.Rows.Count > 0 && __dataRecord.Select("guid='" + __guid + "'").Length > 0)
                                                                                                    {
                                                                                                        __queryCommand.Append("update " + _tableListTemp[_loop1]._tableName + " set ");
                                                                                                        for (int _columnRecord = 0; _columnRecord < _fieldDetailS.Count; _columnRecord++)
                                                                                                        {
                                                                                                            if (_columnRecord != 0)
                                                                                                            {
                                                                                                                __queryCommand.Append(",");
                                                                                                            }
                                                                                                            __queryCommand.Append(_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate + "=");
                                                                                                            // Formatting by the branch type, repeated in the
                                                                                                            // insert branch below. Examples: varchar O'Hara is
                                                                                                            // written 'O''Hara', an empty date null, an empty
                                                                                                            // int 0, and a bytea value arrives as base64 and is
                                                                                                            // written decode('...','base64').
                                                                                                            switch (_fieldDetailS[_columnRecord]._fieldType.ToLower())
                                                                                                            {
                                                                                                                case "bytea":
                                                                                                                case "image":
                                                                                                                    {
                                                                                                                        string temp = __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString();
                                                                                                                        __queryCommand.Append("decode('" + temp + "','base64')");
                                                                                                                        break;
                                                                                                                    }

                                                                                                                case "varchar":
                                                                                                                case "char":
                                                                                                                case "uniqueidentifier":
                                                                                                                case "uuid":
                                                                                                                    // A non-empty default replaces the row value and is
                                                                                                                    // pasted as stored, without doubling quotes.
                                                                                                                    string _write = (_fieldDetailS[_columnRecord]._fieldDefaultValue.Length > 0) ? _fieldDetailS[_columnRecord]._fieldDefaultValue :
                                                                                                                        __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                                    __queryCommand.Append("'" + _write + "'");
                                                                                                                    break;
                                                                                                                case "date":
                                                                                                                case "datetime":
                                                                                                                case "timestamp":
                                                                                                                case "smalldatetime":
                                                                                                                    {
                                                                                                                        string _write1 = (_fieldDetailS[_columnRecord]._fieldDefaultValue.Length > 0) ? _fieldDetailS[_columnRecord]._fieldDefaultValue :
                                                                                                                        __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                                        // Empty dates become null rather than an empty
                                                                                                                        // quoted string.
                                                                                                                        __queryCommand.Append((_write1.Length == 0) ? "null" : "'" + _write1 + "'");
                                                                                                                        break;
                                                                                                                    }
                                                                                                                default:
                                                                                                                    string _write2 = (_fieldDetailS[_columnRecord]._fieldDefaultValue.Length > 0) ? _fieldDetailS[_columnRecord]._fieldDefaultValue :
                                                                                                                        __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                                    // Numeric and boolean values are written bare, with
                                                                                                                    // an empty value written as 0; the text is what the
                                                                                                                    // row value's ToString gives, so a boolean arrives
                                                                                                                    // as True or False.
                                                                                                                    __queryCommand.Append((_write2.Length == 0) ? "0" : _write2.ToString());
                                                                                                                    break;
                                                                                                            }
                                                                                                        }
                                                                                                        // The guid identifies the row on both sides, so it
                                                                                                        // is matched, not set.
                                                                                                        __queryCommand.Append(" where guid='" + __guid + "'");
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // Insert columns come from _columnNameSelectInsert
                                                                                                        // with guid last, the order in which the value loop
                                                                                                        // walks S.
                                                                                                        __queryCommand.Append("insert into " + _tableListTemp[_loop1]._tableName + " (" + _columnNameSelectInsert.ToString() + ",guid) values (");
                                                                                                        for (int _columnRecord = 0; _columnRecord < _fieldDetailS.Count; _columnRecord++)
                                                                                                        {
                                                                                                            if (_columnRecord != 0)
                                                                                                            {
                                                                                                                __queryCommand.Append(",");
                                                                                                            }
                                                                                                            switch (_fieldDetailS[_columnRecord]._fieldType.ToLower())
                                                                                                            {
                                                                                                                case "bytea":
                                                                                                                case "image":
                                                                                                                    {
                                                                                                                        string temp = __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString();
                                                                                                                        __queryCommand.Append("decode('" + temp + "','base64')");
                                                                                                                        break;
                                                                                                                    }
                                                                                                                case "varchar":
                                                                                                                case "char":
                                                                                                                case "uniqueidentifier":
                                                                                                                case "uuid":
                                                                                                                    string _write = (_fieldDetailS[_columnRecord]._fieldDefaultValue.Length > 0) ? _fieldDetailS[_columnRecord]._fieldDefaultValue :
                                                                                                                        __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                                    __queryCommand.Append("'" + _write + "'");
                                                                                                                    break;
                                                                                                                case "date":
                                                                                                                case "datetime":
                                                                                                                case "timestamp":
                                                                                                                case "smalldatetime":
                                                                                                                    {
                                                                                                                        string _write1 = (_fieldDetailS[_columnRecord]._fieldDefaultValue.Length > 0) ? _fieldDetailS[_columnRecord]._fieldDefaultValue :
                                                                                                                        __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                                        __queryCommand.Append((_write1.Length == 0) ? "null" : "'" + _write1 + "'");
                                                                                                                        break;
                                                                                                                    }
                                                                                                                default:
                                                                                                                    string _write2 = (_fieldDetailS[_columnRecord]._fieldDefaultValue.Length > 0) ? _fieldDetailS[_columnRecord]._fieldDefaultValue :
                                                                                                                        __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                                    __queryCommand.Append((_write2.Length == 0) ? "0" : _write2.ToString());
                                                                                                                    break;
                                                                                                            }
                                                                                                        }
                                                                                                        // The central guid is inserted unchanged, so later
                                                                                                        // queue entries for this row find it on the branch.
                                                                                                        __queryCommand.Append(",'" + __guid + "')");
                                                                                                    }

                                                                                                    // Each statement is converted for XML and appended;
                                                                                                    // the whole batch goes to the branch in one
                                                                                                    // _queryList call.
                                                                                                    __commandList.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryCommand.ToString()));
                                                                                                }
                                                                                                __commandList.Append("</node>");

                                                                                                string _result = datacenterFrameWork._queryList(MyLib._myGlobal._databaseName, __commandList.ToString());
                                                                                                if (_result.Length == 0)
                                                                                                {
                                                                                                    //ลบที่ ต้นทาง
                                                                                                    _result = centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, "delete from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and command_mode=1 and guid in  (" + _guidList.ToString() + ")");
                                                                                                    if (_result.Length != 0)
                                                                                                    {
                                                                                                        _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                                        this._syncDataActive = false;
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                                    this._syncDataActive = false;
                                                                                                }
                                                                                                __dataRecord.Dispose();
                                                                                                __dataRecord = null;
                                                                                            }
                                                                                        }
                                                                                        _selectTable.Dispose();
                                                                                        _selectTable = null;
                                                                                        __dataRecordSelect.Dispose();
                                                                                        __dataRecordSelect = null;
                                                                                    }
                                                                                }//r!=null
                                                                            }
                                                                            #endregion
                                                                        }

                                                                    }
                                                                    // Field lists are released once the pull for this
                                                                    // table ends.
                                                                    __fieldList.Dispose();
                                                                    __fieldList = null;
                                                                    __fieldList1.Dispose();
                                                                    __fieldList1 = null;
                                                                }
                                                            }
                                                            // The count result is released whether or not the
                                                            // pull ran.
                                                            _CountRow.Dispose();
                                                            _CountRow = null;
                                                            #endregion
                                                        }
                                                        break;


                                                    // Push: send branch deletes recorded in guid_delete,
                                                    // honour a reset request, then send unsent branch
                                                    // rows in batches, each batch replacing the central
                                                    // rows that share its guids.
                                                    case 2:
                                                        {
                                                            // Columns come from the branch schema alone, not
                                                            // from sync_field_list, so every supported column,
                                                            // guid included, is pushed.
                                                            List<_syncFieldListStruct> __receiveDataList = this._getfieldList(_tableListTemp[_loop1]._tableName);
                                                            try
                                                            {
                                                                System.Data.DataTable __selectTable1 = null;
                                                                try
                                                                {
                                                                    // At most _limitSendRecord deleted guids per round;
                                                                    // the rest wait for later rounds.
                                                                    __selectTable1 = datacenterFrameWork._queryShort("select guid from guid_delete where table_name='" + _tableListTemp[_loop1]._tableName + "' limit " + _limitSendRecord.ToString()).Tables[0];
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // A failed read is logged and __selectTable1 stays
                                                                    // null, which skips the delete, reset and batch
                                                                    // steps for this table.
                                                                    _syncLog(centrelFrameWork, ex.ToString() + ":select guid from guid_delete where table_name='" + _tableListTemp[_loop1]._tableName + "'", _centralDataType);
                                                                }
                                                                if (__selectTable1 != null)
                                                                {
                                                                    System.Text.StringBuilder _guidList = new System.Text.StringBuilder();
                                                                    for (int _loop11 = 0; _loop11 < __selectTable1.Rows.Count; _loop11++)
                                                                    {
                                                                        if (_guidList.Length > 0)
                                                                        {
                                                                            _guidList.Append(",");
                                                                        }
                                                                        _guidList.Append("'" + __selectTable1.Rows[_loop11][0].ToString() + "'");
                                                                    }
                                                                    __selectTable1.Dispose();
                                                                    __selectTable1 = null;

                                                                    // Nothing to send when guid_delete held no entries
                                                                    // for the table.
                                                                    if (_guidList.Length > 0)
                                                                    {
                                                                        // Deletes the guids from the central copy;
                                                                        // __tableName is the same name as the temp entry's.
                                                                        string _result = centrelFrameWork._queryInsertOrUpdate(
                                                                            _g.g._companyProfile._activeSyncDatabase,
                                                                            "delete from " + __tableName + " where guid in (" + _guidList.ToString() + ")"
                                                                            );
                                                                        if (_result.Length == 0)
                                                                        {
                                                                            // guid_delete entries are removed only after the
                                                                            // central delete succeeds; they are matched by guid
                                                                            // alone and the result is not checked.
                                                                            datacenterFrameWork._queryInsertOrUpdate(
                                                                            MyLib._myGlobal._databaseName,
                                                                            "delete from guid_delete where guid in (" + _guidList.ToString() + ")"
                                                                            );
                                                                        }
                                                                    }

                                                                    // A sync_reset_receive_data row for this branch and
                                                                    // table asks the branch to mark every row unsent so
                                                                    // the whole table is pushed again.
                                                                    System.Data.DataSet __resetReceiveCmd = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase, "select * from sync_reset_receive_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' ");
                                                                    if (__resetReceiveCmd.Tables.Count > 0 && __resetReceiveCmd.Tables[0].Rows.Count > 0 && __resetReceiveCmd.Tables[0].Rows[0]["table_name"].ToString().Equals(_tableListTemp[_loop1]._tableName) == true)
                                                                    {
                                                                        string _send_sucess = "false";
                                                                        // SQL Server flags are smallint, so unsent is 0;
                                                                        // PostgreSQL uses false.
                                                                        if (_localDataType == MyLib._myGlobal._databaseType.Sql2005 ||
                                                                            _localDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                                        {
                                                                            _send_sucess = "0";
                                                                        }
                                                                        else
                                                                        {
                                                                            _send_sucess = "false";
                                                                        }

                                                                        // Rows are reset in roworder ranges of 5000 from the
                                                                        // table's minimum to its maximum. Example: roworder
                                                                        // 1 to 12000 gives 1–5001, 5001–10001 and
                                                                        // 10001–15001; 'between' includes both ends, so
                                                                        // boundary rows are set twice to the same value.
                                                                        string __queryGetNo = "select min(roworder) as row_min, max(roworder) as row_max  from " + _tableListTemp[_loop1]._tableName;
                                                                        System.Data.DataSet __r2 = datacenterFrameWork._queryShort(__queryGetNo);
                                                                        if (__r2.Tables.Count > 0)
                                                                        {
                                                                            string _result = "";
                                                                            int _orderLoop = 0;
                                                                            // _i is the maximum roworder and _orderLoop starts
                                                                            // at the minimum.
                                                                            int _i = MyLib._myGlobal._intPhase(__r2.Tables[0].Rows[0][1].ToString());
                                                                            _orderLoop = MyLib._myGlobal._intPhase(__r2.Tables[0].Rows[0][0].ToString());
                                                                            while (_i >= _orderLoop)
                                                                            {
                                                                                _result = datacenterFrameWork._queryInsertOrUpdate(
                                                                            MyLib._myGlobal._databaseName,
                                                                            "update " + _tableListTemp[_loop1]._tableName + " set send_success=" + _send_sucess + " where roworder between " + _orderLoop.ToString() + " and " + (_orderLoop + 5000).ToString());
                                                                                // The first failing range stops the loop, and the
                                                                                // request then stays for a retry.
                                                                                if (_result.Length > 0)
                                                                                {
                                                                                    break;
                                                                                }
                                                                                _orderLoop += 5000;
                                                                            }
                                                                            // _result is empty only if every range succeeded or
                                                                            // none ran, and only then is the reset request
                                                                            // deleted.
                                                                            if (_result.Length == 0)
                                                                            {
                                                                                centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase,
                                                                                    "delete from sync_reset_receive_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' "
                                                                                    );
                                                                            }
                                                                        }

                                                                    }

                                                                    // Two parallel lists: select expressions with
                                                                    // binaries as base64, and plain names for the
                                                                    // central insert.
                                                                    System.Text.StringBuilder _columnNameSelectForGet = new System.Text.StringBuilder();
                                                                    System.Text.StringBuilder _columnName = new System.Text.StringBuilder();
                                                                    for (int _loop11 = 0; _loop11 < __receiveDataList.Count; _loop11++)
                                                                    {
                                                                        if (_columnName.Length > 0)
                                                                        {
                                                                            _columnName.Append(",");
                                                                            _columnNameSelectForGet.Append(",");
                                                                        }
                                                                        _columnName.Append(__receiveDataList[_loop11]._fieldNameForSelect);
                                                                        _columnNameSelectForGet.Append(__receiveDataList[_loop11]._fieldNameForInsertUpdate);
                                                                    }

                                                                    // Batch loop: runs until a select returns no unsent
                                                                    // rows or the flag is cleared.
                                                                    while (this._syncDataActive)
                                                                    {

                                                                        System.Data.DataTable __selectTable = null;
                                                                        string _send_sucess = "true";
                                                                        string __query = "";
                                                                        try
                                                                        {
                                                                            string _haveWhere = "";
                                                                            if (_localDataType == MyLib._myGlobal._databaseType.Sql2005 ||
                                                                                _localDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                                            {
                                                                                // SQL Server: top n rows whose send_success is 0 or
                                                                                // null, marked 1 after sending.
                                                                                __query =
                                                                                 "select top " + _limitSendRecord.ToString() + " " + _columnName.ToString() + " from " + _tableListTemp[_loop1]._tableName + " where coalesce(send_success, 0)=0 ";
                                                                                __selectTable = datacenterFrameWork._query(MyLib._myGlobal._databaseName, __query).Tables[0];
                                                                                _send_sucess = "1";
                                                                            }
                                                                            else
                                                                            {
                                                                                _haveWhere = "";
                                                                                // PostgreSQL: with a start date set and a doc_date
                                                                                // column in the list, rows dated before it are not
                                                                                // pushed, matching the rollback that marked them
                                                                                // sent.
                                                                                if (_g.g._companyProfile._sync_start_date != "")
                                                                                {
                                                                                    if (__receiveDataList.Exists(x => x._fieldNameForSelect == "doc_date"))
                                                                                    {
                                                                                        _haveWhere = " and doc_date >='" + _g.g._companyProfile._sync_start_date + "'";
                                                                                    }
                                                                                }

                                                                                __query =
                                                                                 "select " + _columnName.ToString() + " from " + _tableListTemp[_loop1]._tableName + " where send_success=false " + _haveWhere + " limit " + _limitSendRecord.ToString();
                                                                                __selectTable = datacenterFrameWork._query(MyLib._myGlobal._databaseName, __query).Tables[0];
                                                                                _send_sucess = "true";
                                                                            }
                                                                        }
                                                                        catch (Exception ex)
                                                                        {
                                                                            // The failing query and table are logged, and
                                                                            // clearing the flag ends this loop and the rest of
                                                                            // the mode.
                                                                            _syncLog(centrelFrameWork, ex.ToString() + ":\n" + __query + "\n Failed to Get Data From " + _tableListTemp[_loop1]._tableName, _centralDataType);
                                                                            this._syncDataActive = false;
                                                                        }
                                                                        if (__selectTable != null)
                                                                        {
                                                                            // No unsent rows left ends the push for this table.
                                                                            if (__selectTable.Rows.Count == 0)
                                                                                break;
                                                                            else
                                                                            {
                                                                                System.Text.StringBuilder __commandList = new System.Text.StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
                                                                                System.Text.StringBuilder __guidList = new System.Text.StringBuilder();
                                                                                System.Text.StringBuilder __allInsertQuery = new System.Text.StringBuilder();
                                                                                for (int _loop11 = 0; _loop11 < __selectTable.Rows.Count; _loop11++)
                                                                                {
                                                                                    if (_loop11 != 0)
                                                                                    {
                                                                                        __guidList.Append(",");
                                                                                    }
                                                                                    // The guid is read by name while other values are
                                                                                    // read by position below; position works because the
                                                                                    // select list was built from __receiveDataList in
                                                                                    // the same order.
                                                                                    __guidList.Append("'" + __selectTable.Rows[_loop11]["guid"].ToString() + "'");
                                                                                    System.Text.StringBuilder _records = new StringBuilder();
                                                                                    for (int _loop12 = 0; _loop12 < __receiveDataList.Count; _loop12++)
                                                                                    {
                                                                                        if (_loop12 != 0)
                                                                                        {
                                                                                            _records.Append(",");
                                                                                        }
                                                                                        // Same formatting as the pull but without defaults:
                                                                                        // text quoted with quotes doubled, empty dates null,
                                                                                        // empty numbers 0, binaries decoded from base64.
                                                                                        switch (__receiveDataList[_loop12]._fieldType.ToLower())
                                                                                        {
                                                                                            case "bytea":
                                                                                            case "image":
                                                                                                {
                                                                                                    string temp = __selectTable.Rows[_loop11][_loop12].ToString();
                                                                                                    _records.Append("decode('" + temp + "','base64')");
                                                                                                    break;
                                                                                                }
                                                                                            case "varchar":
                                                                                            case "char":
                                                                                            case "uniqueidentifier":
                                                                                            case "uuid":
                                                                                                string _write = (__selectTable.Rows[_loop11][_loop12].ToString()).Replace("'", "''");
                                                                                                _records.Append("'" + _write + "'");
                                                                                                break;
                                                                                            case "date":
                                                                                            case "datetime":
                                                                                            case "timestamp":
                                                                                            case "smalldatetime":
                                                                                                string _write1 = (__selectTable.Rows[_loop11][_loop12].ToString()).Replace("'", "''");
                                                                                                _records.Append((_write1.Length == 0) ? "null" : "'" + _write1 + "'");
                                                                                                break;
                                                                                            default:
                                                                                                string _write2 = (__selectTable.Rows[_loop11][_loop12].ToString()).Replace("'", "''");
                                                                                                _records.Append((_write2.Length == 0) ? "0" : _write2.ToString());
                                                                                                break;
                                                                                        }
                                                                                    }

                                                                                    //ทำการเพิ่มข้อมูล เป็น insert Line
                                                                                    __allInsertQuery.Append(MyLib._myUtil._convertTextToXmlForQuery("insert into " + _tableListTemp[_loop1]._tableName + " (branch_sync," + _columnNameSelectForGet.ToString() + ") values ('" + _g.g._companyProfile._activeSyncBranchCode + "'," + _records.ToString() + ")"));
                                                                                }
                                                                                // The batch first deletes the central rows with
                                                                                // these guids, then inserts each branch row with
                                                                                // branch_sync set to the branch code in its stored
                                                                                // case; delete then insert replaces changed rows and
                                                                                // adds new ones in one pass.
                                                                                __commandList.Append(MyLib._myUtil._convertTextToXmlForQuery("delete from " + _tableListTemp[_loop1]._tableName + " where guid in (" + __guidList.ToString() + ")"));
                                                                                __commandList.Append(__allInsertQuery.ToString());
                                                                                __commandList.Append("</node>");

                                                                                // The whole batch goes to the central database in
                                                                                // one _queryList call; empty text counts as success.
                                                                                string _result = centrelFrameWork._queryList(_g.g._companyProfile._activeSyncDatabase, __commandList.ToString());
                                                                                if (_result.Length == 0)
                                                                                {
                                                                                    // With _use_point_center on and the table being
                                                                                    // ic_trans, the point balance query is run centrally
                                                                                    // after each successful batch; its result is not
                                                                                    // checked.
                                                                                    if (_g.g._companyProfile._use_point_center && _tableListTemp[_loop1]._tableName == _g.d.ic_trans._table)
                                                                                    {
                                                                                        string __queryPoint = NorreRel._posProcess._processPointBalanceQuery("", "", "", true);
                                                                                        centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, __queryPoint);
                                                                                    }


                                                                                    // Rows are marked sent only after the central batch
                                                                                    // succeeds. On PostgreSQL the update trigger keeps
                                                                                    // true because the old value was false; on SQL
                                                                                    // Server the trigger returns early because
                                                                                    // send_success is named.
                                                                                    _result = datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, "update " + _tableListTemp[_loop1]._tableName + " set send_success=" + _send_sucess + " where guid in  (" + __guidList.ToString() + ")");
                                                                                    if (_result.Length != 0)
                                                                                    {
                                                                                        _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                        this._syncDataActive = false;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    // A failed central batch leaves the rows unsent, so
                                                                                    // they are selected again once the flag is restored.
                                                                                    _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                    this._syncDataActive = false;
                                                                                }
                                                                                __selectTable.Dispose();
                                                                                __selectTable = null;
                                                                            }
                                                                        }//r!=null
                                                                    }//while (this._syncDataActive)
                                                                }
                                                            }//try
                                                            catch (Exception ex)
                                                            {
                                                                // Any exception in the push, not only in the
                                                                // guid_delete read the message names, ends up in the
                                                                // central sync_log.
                                                                _syncLog(centrelFrameWork, ex.ToString() + ":select guid from guid_delete where table_name='" + _tableListTemp[_loop1]._tableName + "'", _centralDataType);
                                                            }
                                                        }
                                                        break;

                                                    // Both-way tables: first the pull steps of
                                                    // trans_type 1 without the truncate request, then
                                                    // branch deletes from guid_delete, a reset request,
                                                    // and a push that updates or inserts on the central
                                                    // copy.
                                                    case 3:
                                                        {
                                                            // Same queued-entry count as the pull-only case; at
                                                            // 0 the flow goes straight to the push part below.
                                                            System.Data.DataSet _CountRow = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase,
                                                                "select  count(*) as xcount from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "'"
                                                                );
                                                            if (_CountRow.Tables.Count > 0)
                                                            {
                                                                System.Data.DataTable __countTable = _CountRow.Tables[0];
                                                                int __count = 0;
                                                                if (__countTable.Rows.Count > 0)
                                                                {
                                                                    __count = (int)MyLib._myGlobal._decimalPhase(__countTable.Rows[0][0].ToString());
                                                                }
                                                                __countTable.Dispose();
                                                                __countTable = null;
                                                                if (__count > 0)
                                                                {
                                                                    System.Data.DataTable __fieldList = null;
                                                                    System.Data.DataTable __fieldList1 = null;
                                                                    try
                                                                    {
                                                                        __fieldList = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase,
                                                                            "select  field_name,default_value from sync_field_list where table_name='" + _tableListTemp[_loop1]._tableName + "'").Tables[0];
                                                                        __fieldList1 = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase,
                                                                             "select  field_name,default_value from sync_field_list where table_name='" + _tableListTemp[_loop1]._tableName + "'").Tables[0];

                                                                    }
                                                                    catch
                                                                    {
                                                                    }


                                                                    if (__fieldList != null && __fieldList1 != null)
                                                                    {
                                                                        // Column lists, binary limit, intersection and the
                                                                        // three column strings work exactly as in the
                                                                        // pull-only case.
                                                                        string _getXmlC = centrelFrameWork._getSchemaTable(_g.g._companyProfile._activeSyncDatabase, _tableListTemp[_loop1]._tableName);
                                                                        List<_syncFieldListStruct> _fieldDetailC = _getFieldFromXml(_tableListTemp[_loop1]._tableName, _getXmlC, __fieldList);
                                                                        string _getXmlS = datacenterFrameWork._getSchemaTable(MyLib._myGlobal._databaseName, _tableListTemp[_loop1]._tableName);
                                                                        List<_syncFieldListStruct> _fieldDetailS = _getFieldFromXml(_tableListTemp[_loop1]._tableName, _getXmlS, __fieldList);

                                                                        for (int _looptemp = 0; _looptemp < _fieldDetailC.Count; _looptemp++)
                                                                        {
                                                                            if (_fieldDetailC[_looptemp]._fieldType.Equals("bytea") ||
                                                                                _fieldDetailC[_looptemp]._fieldType.Equals("image"))
                                                                            {
                                                                                _limitReceiveRecord = 10;
                                                                                _limitSendRecord = 10;
                                                                                break;
                                                                            }
                                                                        }

                                                                        //หา Field ที่เหมือนกัน
                                                                        for (int _detailLoop = 0; _detailLoop < _fieldDetailC.Count;)
                                                                        {
                                                                            bool _found = false;
                                                                            for (int _loop11 = 0; _loop11 < _fieldDetailS.Count && _found == false; _loop11++)
                                                                            {
                                                                                if (_fieldDetailC[_detailLoop]._fieldNameForInsertUpdate.Equals(_fieldDetailS[_loop11]._fieldNameForInsertUpdate))
                                                                                {
                                                                                    _found = true;
                                                                                    break;
                                                                                }
                                                                            }

                                                                            if (_found == false)
                                                                            {
                                                                                _fieldDetailC.RemoveAt(_detailLoop);
                                                                            }
                                                                            else
                                                                            {
                                                                                _detailLoop++;
                                                                            }
                                                                        }

                                                                        //ลบ Field ที่ โรงงาน ไม่มี ออก
                                                                        for (int _detailLoop = 0; _detailLoop < _fieldDetailS.Count;)
                                                                        {
                                                                            bool _found = false;
                                                                            for (int _loop11 = 0; _loop11 < _fieldDetailC.Count && _found == false; _loop11++)
                                                                            {
                                                                                if (_fieldDetailS[_detailLoop]._fieldNameForInsertUpdate.Equals(_fieldDetailC[_loop11]._fieldNameForInsertUpdate))
                                                                                {
                                                                                    _found = true;
                                                                                    break;
                                                                                }
                                                                            }
                                                                            if (_found == false)
                                                                            {
                                                                                _fieldDetailS.RemoveAt(_detailLoop);
                                                                            }
                                                                            else
                                                                            {
                                                                                _detailLoop++;
                                                                            }
                                                                        }

                                                                        //สร้าง query select
                                                                        System.Text.StringBuilder _columnNameSelectInsert = new System.Text.StringBuilder();
                                                                        System.Text.StringBuilder _columnNameSelect = new StringBuilder();
                                                                        System.Text.StringBuilder _columnNameSelectDefault = new StringBuilder();
                                                                        for (int _loop11 = 0; _loop11 < _fieldDetailS.Count; _loop11++)
                                                                        {
                                                                            if (_columnNameSelectInsert.Length > 0)
                                                                            {
                                                                                _columnNameSelectInsert.Append(",");
                                                                                _columnNameSelect.Append(",");
                                                                                _columnNameSelectDefault.Append(",");
                                                                            }
                                                                            _columnNameSelectInsert.Append(_fieldDetailS[_loop11]._fieldNameForInsertUpdate.ToString());
                                                                            _columnNameSelect.Append(_fieldDetailS[_loop11]._fieldNameForSelect.ToString());
                                                                            _columnNameSelectDefault.Append((_fieldDetailS[_loop11]._fieldDefaultValue.Length > 0) ? ((_fieldDetailS[_loop11]._fieldType.Equals("varchar") == true
                                                                                || _fieldDetailS[_loop11]._fieldType.Equals("date") == true
                                                                                || _fieldDetailS[_loop11]._fieldType.Equals("char") == true
                                                                                || _fieldDetailS[_loop11]._fieldType.Equals("uuid") == true) ? "'" : "")
                                                                                + _fieldDetailS[_loop11]._fieldDefaultValue +
                                                                                ((_fieldDetailS[_loop11]._fieldType.Equals("varchar") == true
                                                                                || _fieldDetailS[_loop11]._fieldType.Equals("date") == true
                                                                                || _fieldDetailS[_loop11]._fieldType.Equals("char") == true
                                                                                || _fieldDetailS[_loop11]._fieldType.Equals("uuid") == true) ? "'" : "") +
                                                                                " as " + _fieldDetailS[_loop11]._fieldNameForSelect
                                                                                : _fieldDetailS[_loop11]._fieldNameForSelect.ToString());

                                                                        }

                                                                        // Same loop shape as the pull-only case: drain
                                                                        // deletes, then one upsert batch, leaving when that
                                                                        // batch is empty.
                                                                        while (this._syncDataActive)
                                                                        {
                                                                            #region Send ProssesQuery
                                                                            while (this._syncDataActive)
                                                                            {
                                                                                System.Data.DataTable _selectTable = null;
                                                                                try
                                                                                {
                                                                                    string __select = "";
                                                                                    centrelFrameWork._findDatabaseType();
                                                                                    if (_centralDataType == MyLib._myGlobal._databaseType.Sql2005 ||
                                                                                        _centralDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                                                    {
                                                                                        __select = "select distinct top " + _limitReceiveRecord.ToString() + " guid from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' and command_mode=2 ";
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        __select = "select  distinct guid from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' and command_mode=2 limit " + _limitReceiveRecord.ToString();
                                                                                    }
                                                                                    _selectTable = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase,
                                                                                        __select).Tables[0];
                                                                                }
                                                                                catch
                                                                                {
                                                                                    this._syncDataActive = false;
                                                                                }

                                                                                if (_selectTable != null)
                                                                                {
                                                                                    if (_selectTable.Rows.Count == 0)
                                                                                        break;
                                                                                    else
                                                                                    {
                                                                                        // ทำการ Select Object ที่จะส่ง
                                                                                        System.Text.StringBuilder _guidList = new System.Text.StringBuilder();


                                                                                        for (int _loop11 = 0; _loop11 < _selectTable.Rows.Count; _loop11++)
                                                                                        {
                                                                                            if (_loop11 != 0)
                                                                                                _guidList.Append(",");
                                                                                            _guidList.Append("'" + _selectTable.Rows[_loop11][0].ToString() + "'");
                                                                                        }

                                                                                        // This branch delete fires the delete trigger from
                                                                                        // setup, which writes these guids into guid_delete.
                                                                                        string _result = datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName,
                                                                                            "delete from " + _tableListTemp[_loop1]._tableName + " where guid in (" + _guidList.ToString() + ")");
                                                                                        if (_result.Length == 0)
                                                                                        {
                                                                                            _result = centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, "delete from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and command_mode=2 and guid in  (" + _guidList.ToString() + ")");
                                                                                            if (_result.Length == 0)
                                                                                            {
                                                                                                // Those guid_delete entries are removed again once
                                                                                                // the queue is cleared, so a delete that came from
                                                                                                // the central copy is not sent back to it; the
                                                                                                // result is not checked.
                                                                                                datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName,
                                                                                                        "delete from guid_delete where table_name = '" + _tableListTemp[_loop1]._tableName + "' and guid in (" + _guidList.ToString() + ")");
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                                this._syncDataActive = false;
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                            this._syncDataActive = false;
                                                                                        }
                                                                                        _selectTable.Dispose();
                                                                                        _selectTable = null;
                                                                                    }
                                                                                }//r!=null
                                                                            }

                                                                            #endregion

                                                                            #region Send Update
                                                                            {
                                                                                System.Data.DataTable _selectTable = null;
                                                                                try
                                                                                {
                                                                                    string __select = "";
                                                                                    centrelFrameWork._findDatabaseType();
                                                                                    if (_centralDataType == MyLib._myGlobal._databaseType.Sql2005 ||
                                                                                        _centralDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                                                    {
                                                                                        __select = "select  distinct top " + _limitReceiveRecord.ToString() + " guid from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' and command_mode=1 ";
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        __select = "select  distinct guid from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' and command_mode=1 limit " + _limitReceiveRecord.ToString();
                                                                                    }
                                                                                    _selectTable = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase,
                                                                                        __select).Tables[0];
                                                                                }
                                                                                catch
                                                                                {
                                                                                }
                                                                                if (_selectTable != null)
                                                                                {
                                                                                    if (_selectTable.Rows.Count == 0)
                                                                                        break;
                                                                                    else
                                                                                    {
                                                                                        // ทำการ Select Object ที่จะส่ง
                                                                                        System.Text.StringBuilder _guidList = new System.Text.StringBuilder();
                                                                                        for (int _loop11 = 0; _loop11 < _selectTable.Rows.Count; _loop11++)
                                                                                        {
                                                                                            if (_loop11 != 0)
                                                                                                _guidList.Append(",");
                                                                                            _guidList.Append("'" + _selectTable.Rows[_loop11][0].ToString() + "'");
                                                                                        }

                                                                                        System.Data.DataTable __dataRecordSelect = null;
                                                                                        try
                                                                                        {
                                                                                            __dataRecordSelect = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase, "select " + _columnNameSelectDefault.ToString() + ",guid from " +
                                                                                            _tableListTemp[_loop1]._tableName + " where guid in (" + _guidList.ToString() + ")").Tables[0];
                                                                                        }

                                                                                        catch
                                                                                        {
                                                                                        }

                                                                                        if (__dataRecordSelect != null)
                                                                                        {
                                                                                            System.Data.DataTable __dataRecord = null;
                                                                                            try
                                                                                            {
                                                                                                __dataRecord = datacenterFrameWork._query(MyLib._myGlobal._databaseName, "select " + _columnNameSelect.ToString() + ",guid from " +
                                                                                                _tableListTemp[_loop1]._tableName + " where guid in (" + _guidList.ToString() + ")").Tables[0];
                                                                                            }
                                                                                            catch
                                                                                            {
                                                                                            }

                                                                                            if (__dataRecord != null)
                                                                                            {
                                                                                                System.Text.StringBuilder __commandList = new System.Text.StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
                                                                                                // is_sync_in as the branch's database type takes it: 1 on SQL Server, true otherwise.
                                                                                                string __syncInValue = (_localDataType == MyLib._myGlobal._databaseType.Sql2005 || _localDataType == MyLib._myGlobal._databaseType.Sql2008) ? "1" : "true";
                                                                                                for (int __rowRecord = 0; __rowRecord < __dataRecordSelect.Rows.Count; __rowRecord++)
                                                                                                {
                                                                                                    System.Text.StringBuilder __queryCommand = new StringBuilder();
                                                                                                    string __guid = __dataRecordSelect.Rows[__rowRecord]["guid"].ToString();
                                                                                                    // The update or insert choice is as in the pull-only
                                                                                                    // case; here every statement also sets is_sync_in.
                                                                                                    if (__dataRecord.Rows.Count > 0 && __dataRecord.Select("guid='" + __guid + "'").Length > 0)
                                                                                                    {
                                                                                                        __queryCommand.Append("update " + _tableListTemp[_loop1]._tableName + " set ");
                                                                                                        for (int _columnRecord = 0; _columnRecord < _fieldDetailS.Count; _columnRecord++)
                                                                                                        {
                                                                                                            if (_columnRecord != 0)
                                                                                                            {
                                                                                                                __queryCommand.Append(",");
                                                                                                            }
                                                                                                            __queryCommand.Append(_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate + "=");
                                                                                                            switch (_fieldDetailS[_columnRecord]._fieldType.ToLower())
                                                                                                            {
                                                                                                                case "bytea":
                                                                                                                case "image":
                                                                                                                    {
                                                                                                                        string temp = __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString();
                                                                                                                        __queryCommand.Append("decode('" + temp + "','base64')");
                                                                                                                        break;
                                                                                                                    }

                                                                                                                case "varchar":
                                                                                                                case "char":
                                                                                                                case "uniqueidentifier":
                                                                                                                case "uuid":
                                                                                                                    string _write = (_fieldDetailS[_columnRecord]._fieldDefaultValue.Length > 0) ? _fieldDetailS[_columnRecord]._fieldDefaultValue :
                                                                                                                        __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                                    // An empty guid_code is written as null instead of
                                                                                                                    // '' on both the update and insert paths of this
                                                                                                                    // pass.
                                                                                                                    if (_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate.Equals("guid_code") && _write.Length == 0)
                                                                                                                    {
                                                                                                                        __queryCommand.Append("null");
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        __queryCommand.Append("'" + _write + "'");
                                                                                                                    }
                                                                                                                    break;
                                                                                                                case "date":
                                                                                                                case "datetime":
                                                                                                                case "timestamp":
                                                                                                                case "smalldatetime":
                                                                                                                    {
                                                                                                                        string _write1 = (_fieldDetailS[_columnRecord]._fieldDefaultValue.Length > 0) ? _fieldDetailS[_columnRecord]._fieldDefaultValue :
                                                                                                                        __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                                        __queryCommand.Append((_write1.Length == 0) ? "null" : "'" + _write1 + "'");
                                                                                                                        break;
                                                                                                                    }
                                                                                                                default:
                                                                                                                    string _write2 = (_fieldDetailS[_columnRecord]._fieldDefaultValue.Length > 0) ? _fieldDetailS[_columnRecord]._fieldDefaultValue :
                                                                                                                        __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                                    __queryCommand.Append((_write2.Length == 0) ? "0" : _write2.ToString());
                                                                                                                    break;
                                                                                                            }
                                                                                                        }
                                                                                                        // is_sync_in follows the shared columns; on
                                                                                                        // PostgreSQL the trigger turns it into send_success
                                                                                                        // true and clears it, so the pulled row is not
                                                                                                        // pushed back.
                                                                                                        __queryCommand.Append(", is_sync_in=" + __syncInValue + " ");
                                                                                                        __queryCommand.Append(" where guid='" + __guid + "'");
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // Insert names guid and is_sync_in after the shared
                                                                                                        // columns, and the values line below appends them in
                                                                                                        // that order.
                                                                                                        __queryCommand.Append("insert into " + _tableListTemp[_loop1]._tableName + " (" + _columnNameSelectInsert.ToString() + ",guid,is_sync_in) values (");
                                                                                                        for (int _columnRecord = 0; _columnRecord < _fieldDetailS.Count; _columnRecord++)
                                                                                                        {
                                                                                                            if (_columnRecord != 0)
                                                                                                            {
                                                                                                                __queryCommand.Append(",");
                                                                                                            }
                                                                                                            switch (_fieldDetailS[_columnRecord]._fieldType.ToLower())
                                                                                                            {
                                                                                                                case "bytea":
                                                                                                                case "image":
                                                                                                                    {
                                                                                                                        string temp = __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString();
                                                                                                                        __queryCommand.Append("decode('" + temp + "','base64')");
                                                                                                                        break;
                                                                                                                    }
                                                                                                                case "varchar":
                                                                                                                case "char":
                                                                                                                case "uniqueidentifier":
                                                                                                                case "uuid":
                                                                                                                    string _write = (_fieldDetailS[_columnRecord]._fieldDefaultValue.Length > 0) ? _fieldDetailS[_columnRecord]._fieldDefaultValue :
                                                                                                                        __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                                    if (_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate.Equals("guid_code") && _write.Length == 0)
                                                                                                                    {
                                                                                                                        __queryCommand.Append("null");
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        __queryCommand.Append("'" + _write + "'");
                                                                                                                    }
                                                                                                                    break;
                                                                                                                case "date":
                                                                                                                case "datetime":
                                                                                                                case "timestamp":
                                                                                                                case "smalldatetime":
                                                                                                                    {
                                                                                                                        string _write1 = (_fieldDetailS[_columnRecord]._fieldDefaultValue.Length > 0) ? _fieldDetailS[_columnRecord]._fieldDefaultValue :
                                                                                                                        __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                                        __queryCommand.Append((_write1.Length == 0) ? "null" : "'" + _write1 + "'");
                                                                                                                        break;
                                                                                                                    }
                                                                                                                default:
                                                                                                                    string _write2 = (_fieldDetailS[_columnRecord]._fieldDefaultValue.Length > 0) ? _fieldDetailS[_columnRecord]._fieldDefaultValue :
                                                                                                                        __dataRecordSelect.Rows[__rowRecord][_fieldDetailS[_columnRecord]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                                    __queryCommand.Append((_write2.Length == 0) ? "0" : _write2.ToString());
                                                                                                                    break;
                                                                                                            }
                                                                                                        }
                                                                                                        __queryCommand.Append(",'" + __guid + "', " + __syncInValue + ")");
                                                                                                    }

                                                                                                    __commandList.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryCommand.ToString()));
                                                                                                }
                                                                                                __commandList.Append("</node>");

                                                                                                // The batch runs on the branch; queue entries are
                                                                                                // cleared only after it succeeds.
                                                                                                string _result = datacenterFrameWork._queryList(MyLib._myGlobal._databaseName, __commandList.ToString());
                                                                                                if (_result.Length == 0)
                                                                                                {
                                                                                                    //ลบที่ ต้นทาง
                                                                                                    _result = centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, "delete from sync_send_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and command_mode=1 and guid in  (" + _guidList.ToString() + ")");
                                                                                                    if (_result.Length != 0)
                                                                                                    {
                                                                                                        _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                                        this._syncDataActive = false;
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                                    this._syncDataActive = false;
                                                                                                }
                                                                                                __dataRecord.Dispose();
                                                                                                __dataRecord = null;
                                                                                            }
                                                                                        }
                                                                                        _selectTable.Dispose();
                                                                                        _selectTable = null;
                                                                                        __dataRecordSelect.Dispose();
                                                                                        __dataRecordSelect = null;
                                                                                    }
                                                                                }//r!=null
                                                                            }
                                                                            #endregion
                                                                        }

                                                                    }
                                                                    __fieldList.Dispose();
                                                                    __fieldList = null;
                                                                    __fieldList1.Dispose();
                                                                    __fieldList1 = null;
                                                                }
                                                            }
                                                            _CountRow.Dispose();
                                                            _CountRow = null;

                                                            // Push part of a both-way table. The guid_delete and
                                                            // reset steps run even when the flag was cleared
                                                            // during the pull; only the batch loop checks it.
                                                            System.Data.DataTable __selectTable1 = null;
                                                            try
                                                            {
                                                                // Reads every guid_delete entry for the table, with
                                                                // no row limit, unlike trans_type 2.
                                                                __selectTable1 = datacenterFrameWork._queryShort("select guid from guid_delete where table_name='" + _tableListTemp[_loop1]._tableName + "'").Tables[0];
                                                            }
                                                            catch
                                                            {

                                                            }
                                                            if (__selectTable1 != null)
                                                            {
                                                                System.Text.StringBuilder _guidList = new System.Text.StringBuilder();
                                                                for (int _loop11 = 0; _loop11 < __selectTable1.Rows.Count; _loop11++)
                                                                {
                                                                    if (_guidList.Length > 0)
                                                                    {
                                                                        _guidList.Append(",");
                                                                    }
                                                                    _guidList.Append("'" + __selectTable1.Rows[_loop11][0].ToString() + "'");
                                                                }
                                                                __selectTable1.Dispose();
                                                                __selectTable1 = null;
                                                                if (_guidList.Length > 0)
                                                                {
                                                                    // Central rows with these guids are deleted, then
                                                                    // the entries are removed from guid_delete by guid;
                                                                    // that removal's result is not checked.
                                                                    string _result = centrelFrameWork._queryInsertOrUpdate(
                                                                    _g.g._companyProfile._activeSyncDatabase,
                                                                    "delete from " + _tableListTemp[_loop1]._tableName + " where guid in (" + _guidList.ToString() + ")"
                                                                    );
                                                                    if (_result.Length == 0)
                                                                    {
                                                                        datacenterFrameWork._queryInsertOrUpdate(
                                                                        MyLib._myGlobal._databaseName,
                                                                        "delete from guid_delete where guid in (" + _guidList.ToString() + ")"
                                                                        );
                                                                    }
                                                                }

                                                                // Reset request as in trans_type 2, but one update
                                                                // over the whole table instead of roworder ranges.
                                                                System.Data.DataSet __resetReceiveCmd = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase, "select * from sync_reset_receive_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' ");
                                                                if (__resetReceiveCmd.Tables.Count > 0 && __resetReceiveCmd.Tables[0].Rows.Count > 0 && __resetReceiveCmd.Tables[0].Rows[0]["table_name"].ToString().Equals(_tableListTemp[_loop1]._tableName) == true)
                                                                {
                                                                    string _send_sucess = "false";
                                                                    if (_localDataType == MyLib._myGlobal._databaseType.Sql2005 ||
                                                                        _localDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                                    {
                                                                        _send_sucess = "0";
                                                                    }
                                                                    else
                                                                    {
                                                                        _send_sucess = "false";
                                                                    }
                                                                    // On PostgreSQL the trigger sees is_sync_in false
                                                                    // and turns true or null rows to false, so after
                                                                    // this update every row is unsent.
                                                                    string _result = datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, "update " + _tableListTemp[_loop1]._tableName + " set send_success=" + _send_sucess);
                                                                    if (_result.Length == 0)
                                                                    {
                                                                        centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase,
                                                                            "delete from sync_reset_receive_data where branch_code='" + _g.g._companyProfile._activeSyncBranchCode.ToLower() + "' and table_name='" + _tableListTemp[_loop1]._tableName + "' "
                                                                            );
                                                                    }
                                                                }

                                                                // Builds the push column list inline from the branch
                                                                // schema with the rules of _getfieldList, and also
                                                                // lowers both limits to 10 when a binary column is
                                                                // found.
                                                                List<_syncFieldListStruct> __receiveDataList1 = new List<_syncFieldListStruct>();

                                                                string _getXml = datacenterFrameWork._getSchemaTable(MyLib._myGlobal._databaseName, _tableListTemp[_loop1]._tableName);
                                                                System.Xml.XmlDocument myxml = new System.Xml.XmlDocument();
                                                                myxml.LoadXml(_getXml);
                                                                myxml.DocumentElement.Normalize();
                                                                System.Xml.XmlNodeList nodeList = myxml.DocumentElement.GetElementsByTagName("detail");
                                                                for (int loop = 0; loop < nodeList.Count; loop++)
                                                                {
                                                                    System.Xml.XmlNode node = nodeList.Item(loop);

                                                                    //ต้องการ Data ต้องเป็น Element เท่านั้น
                                                                    if (node.NodeType == System.Xml.XmlNodeType.Element)
                                                                    {
                                                                        System.Xml.XmlElement element = (System.Xml.XmlElement)node;

                                                                        if (_tableListTemp[_loop1]._tableName.ToLower().Equals(element.GetAttribute("table_name").ToLower()))
                                                                        {
                                                                            string type = element.GetAttribute("type").ToLower();
                                                                            if (type.Equals("varchar") == true ||
                                                                                type.Equals("date") == true ||
                                                                                type.Equals("datetime") == true ||
                                                                                type.Equals("timestamp") == true ||
                                                                                type.Equals("smalldatetime") == true ||
                                                                                type.Equals("int") == true ||
                                                                                type.Equals("int2") == true ||
                                                                                type.Equals("int4") == true ||
                                                                                type.Equals("int8") == true ||
                                                                                type.Equals("char") == true ||
                                                                                type.Equals("uniqueidentifier") == true ||
                                                                                type.Equals("uuid") == true ||
                                                                                type.Equals("bool") == true ||
                                                                                type.Equals("numeric") == true ||
                                                                                type.Equals("decimal") == true ||
                                                                                type.Equals("bytea") == true ||
                                                                                type.Equals("image") == true ||
                                                                                type.Equals("float8") == true
                                                                                )
                                                                            {
                                                                                string columnName = element.GetAttribute("column_name").ToLower();
                                                                                if ((columnName.Equals("send_success") == false) &&
                                                                                    (columnName.Equals("is_sync_in") == false) && (columnName.Equals("roworder") == false))
                                                                                {
                                                                                    _syncFieldListStruct _syncFieldListStruct = new _syncFieldListStruct();

                                                                                    _syncFieldListStruct._fieldNameForInsertUpdate = columnName;
                                                                                    if (type.Equals("bytea") == true || type.Equals("image") == true)
                                                                                    {
                                                                                        _syncFieldListStruct._fieldNameForSelect = "encode(" + columnName + ",'base64') as " + columnName;
                                                                                        // The lowered limits apply to the push batches
                                                                                        // below, for this table only.
                                                                                        _limitReceiveRecord = 10;
                                                                                        _limitSendRecord = 10;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        _syncFieldListStruct._fieldNameForSelect = columnName;
                                                                                    }
                                                                                    _syncFieldListStruct._fieldType = type;



                                                                                    __receiveDataList1.Add(_syncFieldListStruct);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }


                                                                System.Text.StringBuilder _columnNameSelectForGet1 = new System.Text.StringBuilder();
                                                                System.Text.StringBuilder _columnName1 = new System.Text.StringBuilder();
                                                                for (int _loop11 = 0; _loop11 < __receiveDataList1.Count; _loop11++)
                                                                {
                                                                    if (_columnName1.Length > 0)
                                                                    {
                                                                        _columnName1.Append(",");
                                                                        _columnNameSelectForGet1.Append(",");
                                                                    }
                                                                    _columnName1.Append(__receiveDataList1[_loop11]._fieldNameForSelect);
                                                                    _columnNameSelectForGet1.Append(__receiveDataList1[_loop11]._fieldNameForInsertUpdate);
                                                                }



                                                                // Push batch loop: select unsent rows, mark them
                                                                // sent on the branch, then update or insert them
                                                                // centrally; if the central batch fails they are set
                                                                // back to unsent.
                                                                while (this._syncDataActive)
                                                                {
                                                                    System.Data.DataTable __selectTable = null;
                                                                    // _send_sucess holds the sent value and
                                                                    // _send_sucess_a the unsent value in the branch's
                                                                    // dialect: 1 and 0 on SQL Server, true and false on
                                                                    // PostgreSQL.
                                                                    string _send_sucess = "true";
                                                                    string _send_sucess_a = "false";
                                                                    try
                                                                    {
                                                                        String _haveWhere = "";
                                                                        if (_localDataType == MyLib._myGlobal._databaseType.Sql2005 ||
                                                                            _localDataType == MyLib._myGlobal._databaseType.Sql2008)
                                                                        {
                                                                            string __query = "select top " + _limitSendRecord.ToString() + " " + _columnName1.ToString() + " from " + _tableListTemp[_loop1]._tableName + " where coalesce(send_success, 0)=0 ";
                                                                            __selectTable = datacenterFrameWork._query(MyLib._myGlobal._databaseName, __query).Tables[0];
                                                                            _send_sucess = "1";
                                                                            _send_sucess_a = "0";
                                                                        }
                                                                        else
                                                                        {
                                                                            _haveWhere = "";
                                                                            if (_g.g._companyProfile._sync_start_date != "")
                                                                            {
                                                                                if (__receiveDataList1.Exists(x => x._fieldNameForSelect == "doc_date"))
                                                                                {
                                                                                    _haveWhere = " and doc_date >='" + _g.g._companyProfile._sync_start_date + "'";
                                                                                }
                                                                            }


                                                                            string __query = "select " + _columnName1.ToString() + " from " + _tableListTemp[_loop1]._tableName + " where send_success=false " + _haveWhere + " limit " + _limitSendRecord.ToString();
                                                                            __selectTable = datacenterFrameWork._query(MyLib._myGlobal._databaseName, __query).Tables[0];
                                                                            _send_sucess = "true";
                                                                            _send_sucess_a = "false";
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        this._syncDataActive = false;
                                                                    }
                                                                    if (__selectTable != null)
                                                                    {
                                                                        // No unsent rows left ends the push for this table.
                                                                        if (__selectTable.Rows.Count == 0)
                                                                            break;
                                                                        else
                                                                        {
                                                                            // Guid list used to ask the central copy which of
                                                                            // these rows already exist.
                                                                            System.Text.StringBuilder __saveQuery1 = new System.Text.StringBuilder();
                                                                            for (int _loop11 = 0; _loop11 < __selectTable.Rows.Count; _loop11++)
                                                                            {
                                                                                if (__saveQuery1.Length > 0)
                                                                                {
                                                                                    __saveQuery1.Append(",");
                                                                                }
                                                                                __saveQuery1.Append("'" + __selectTable.Rows[_loop11]["guid"].ToString() + "'");
                                                                            }
                                                                            System.Data.DataTable __saveQuery = null;
                                                                            try
                                                                            {
                                                                                // Existing central guids decide per row between
                                                                                // update and insert, instead of the delete then
                                                                                // insert used for trans_type 2.
                                                                                __saveQuery = centrelFrameWork._query(_g.g._companyProfile._activeSyncDatabase, "select guid from " + _tableListTemp[_loop1]._tableName + " where guid in (" + __saveQuery1.ToString() + ") ").Tables[0];
                                                                            }
                                                                            catch (Exception ex)
                                                                            {
                                                                                System.Console.WriteLine(ex.Message.ToString());
                                                                                // A failed existence query clears the flag; the
                                                                                // selected rows were not yet marked and stay unsent.
                                                                                this._syncDataActive = false;
                                                                            }

                                                                            if (__saveQuery != null)
                                                                            {
                                                                                System.Text.StringBuilder __commandList = new System.Text.StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
                                                                                System.Text.StringBuilder __guidList = new System.Text.StringBuilder();
                                                                                System.Text.StringBuilder __allInsertQuery = new System.Text.StringBuilder();
                                                                                for (int _loop11 = 0; _loop11 < __selectTable.Rows.Count; _loop11++)
                                                                                {
                                                                                    if (_loop11 != 0)
                                                                                    {
                                                                                        __guidList.Append(",");
                                                                                    }
                                                                                    __guidList.Append("'" + __selectTable.Rows[_loop11]["guid"].ToString() + "'");
                                                                                    string __keyFind = __selectTable.Rows[_loop11]["guid"].ToString();
                                                                                    // Each row is marked sent, with is_sync_in set, on
                                                                                    // the branch before the central write, one statement
                                                                                    // per row with its result unchecked; on PostgreSQL
                                                                                    // the trigger keeps send_success true and clears
                                                                                    // is_sync_in.
                                                                                    datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, "update " + _tableListTemp[_loop1]._tableName + " set send_success=" + _send_sucess + ",is_sync_in=" + _send_sucess + " where guid = '" + __keyFind + "' ");
                                                                                    // An existing central row gets an update of every
                                                                                    // column plus branch_sync; otherwise an insert with
                                                                                    // branch_sync first. Values are read by position, as
                                                                                    // in trans_type 2.
                                                                                    if (__saveQuery.Rows.Count > 0 && __saveQuery.Select("guid='" + __keyFind + "'").Length > 0)
                                                                                    {
                                                                                        System.Text.StringBuilder __queryCommand = new StringBuilder();
                                                                                        __queryCommand.Append("update " + _tableListTemp[_loop1]._tableName + " set ");
                                                                                        for (int _loop12 = 0; _loop12 < __receiveDataList1.Count; _loop12++)
                                                                                        {
                                                                                            if (_loop12 != 0)
                                                                                            {
                                                                                                __queryCommand.Append(",");
                                                                                            }
                                                                                            __queryCommand.Append(__receiveDataList1[_loop12]._fieldNameForInsertUpdate + "=");
                                                                                            switch (__receiveDataList1[_loop12]._fieldType.ToLower())
                                                                                            {
                                                                                                case "bytea":
                                                                                                case "image":
                                                                                                    {
                                                                                                        string temp = __selectTable.Rows[_loop11][_loop12].ToString();
                                                                                                        __queryCommand.Append("decode('" + temp + "','base64')");
                                                                                                        break;
                                                                                                    }
                                                                                                case "varchar":
                                                                                                case "char":
                                                                                                case "uniqueidentifier":
                                                                                                case "uuid":
                                                                                                    string _write3 = __selectTable.Rows[_loop11][_loop12].ToString().Replace("'", "''");
                                                                                                    if (__receiveDataList1[_loop12]._fieldNameForInsertUpdate.Equals("guid_code") && _write3.Length == 0)
                                                                                                    {
                                                                                                        __queryCommand.Append("null");
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        __queryCommand.Append("'" + _write3 + "'");
                                                                                                    }
                                                                                                    break;
                                                                                                case "date":
                                                                                                case "datetime":
                                                                                                case "timestamp":
                                                                                                case "smalldatetime":
                                                                                                    string _write4 = __selectTable.Rows[_loop11][_loop12].ToString().Replace("'", "''");
                                                                                                    __queryCommand.Append((_write4.Length == 0) ? "null" : "'" + _write4 + "'");
                                                                                                    break;
                                                                                                default:
                                                                                                    string _write5 = __selectTable.Rows[_loop11][_loop12].ToString().Replace("'", "''");
                                                                                                    __queryCommand.Append((_write5.Length == 0) ? "0" : _write5.ToString());
                                                                                                    break;
                                                                                            }
                                                                                        }
                                                                                        // branch_sync is set to the branch code in its
                                                                                        // stored case, as in the insert below.
                                                                                        __queryCommand.Append(",branch_sync='" + _g.g._companyProfile._activeSyncBranchCode + "'");
                                                                                        __queryCommand.Append(" where guid='" + __keyFind + "'");
                                                                                        __allInsertQuery.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryCommand.ToString()));
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        System.Text.StringBuilder __queryCommand = new StringBuilder();
                                                                                        for (int _loop12 = 0; _loop12 < __receiveDataList1.Count; _loop12++)
                                                                                        {
                                                                                            if (_loop12 != 0)
                                                                                            {
                                                                                                __queryCommand.Append(",");
                                                                                            }
                                                                                            switch (__receiveDataList1[_loop12]._fieldType.ToLower())
                                                                                            {
                                                                                                case "bytea":
                                                                                                case "image":
                                                                                                    {
                                                                                                        string temp = __selectTable.Rows[_loop11][_loop12].ToString();
                                                                                                        __queryCommand.Append("decode('" + temp + "','base64')");
                                                                                                        break;
                                                                                                    }
                                                                                                case "varchar":
                                                                                                case "char":
                                                                                                case "uniqueidentifier":
                                                                                                case "uuid":
                                                                                                    string _write3 = __selectTable.Rows[_loop11][_loop12].ToString().Replace("'", "''");
                                                                                                    if (__receiveDataList1[_loop12]._fieldNameForInsertUpdate.Equals("guid_code") && _write3.Length == 0)
                                                                                                    {
                                                                                                        __queryCommand.Append("null");
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        __queryCommand.Append("'" + _write3 + "'");
                                                                                                    }
                                                                                                    break;
                                                                                                case "date":
                                                                                                case "datetime":
                                                                                                case "timestamp":
                                                                                                case "smalldatetime":
                                                                                                    string _write4 = __selectTable.Rows[_loop11][_loop12].ToString().Replace("'", "''");
                                                                                                    __queryCommand.Append((_write4.Length == 0) ? "null" : "'" + _write4 + "'");
                                                                                                    break;
                                                                                                default:
                                                                                                    string _write5 = __selectTable.Rows[_loop11][_loop12].ToString().Replace("'", "''");
                                                                                                    __queryCommand.Append((_write5.Length == 0) ? "0" : _write5.ToString());
                                                                                                    break;
                                                                                            }
                                                                                        }
                                                                                        // The insert lists branch_sync first, matching the
                                                                                        // values that open with the branch code.
                                                                                        __allInsertQuery.Append(MyLib._myUtil._convertTextToXmlForQuery("insert into " + _tableListTemp[_loop1]._tableName + " (branch_sync," + _columnNameSelectForGet1.ToString() + ") values ('" + _g.g._companyProfile._activeSyncBranchCode + "'," + __queryCommand.ToString() + ")"));
                                                                                    }
                                                                                }
                                                                                __commandList.Append(__allInsertQuery.ToString());
                                                                                __commandList.Append("</node>");

                                                                                // One _queryList call on the central database for
                                                                                // the whole batch.
                                                                                string _result = centrelFrameWork._queryList(_g.g._companyProfile._activeSyncDatabase, __commandList.ToString());
                                                                                if (_result.Length == 0)
                                                                                {
                                                                                    if (_g.g._companyProfile._use_point_center && _tableListTemp[_loop1]._tableName == _g.d.ic_trans._table)
                                                                                    {
                                                                                        string __queryPoint = NorreRel._posProcess._processPointBalanceQuery("", "", "", true);
                                                                                        centrelFrameWork._queryInsertOrUpdate(_g.g._companyProfile._activeSyncDatabase, __queryPoint);
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                    // On failure the batch's rows are set back to unsent
                                                                                    // on the branch, so they are selected again once the
                                                                                    // flag is restored.
                                                                                    _result = datacenterFrameWork._queryInsertOrUpdate(MyLib._myGlobal._databaseName, "update " + _tableListTemp[_loop1]._tableName + " set send_success=" + _send_sucess_a + " where guid in  (" + __guidList.ToString() + ")");
                                                                                    if (_result.Length != 0)
                                                                                    {
                                                                                        _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                        this._syncDataActive = false;
                                                                                    }
                                                                                    _syncLog(centrelFrameWork, _result, _centralDataType);
                                                                                    // The flag stays cleared, ending this table and the
                                                                                    // rest of the mode.
                                                                                    this._syncDataActive = false;
                                                                                }
                                                                            }
                                                                            // Disposed whether or not the central batch was
                                                                            // sent.
                                                                            __selectTable.Dispose();
                                                                            __selectTable = null;
                                                                        }
                                                                    }//r!=null
                                                                }//while (this._syncDataActive)
                                                            }
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                        // The mode's table list is released; the next mode queries
                                        // its own.
                                        __tableList.Dispose();
                                        __tableList = null;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception escaping a mode clears the flag and logs message,
                                // stack trace, mode number and the table last in progress; the
                                // next mode still runs once its pause resets the flag.
                                this._syncDataActive = false;
                                _syncLog(centrelFrameWork, ex.Message.ToString() + ":" + ex.StackTrace.ToString() + " , Mode : " + _syncMode.ToString() + ", Table Process : " + _startchanged_tablename, _centralDataType);
                            }
                        }
                    }//if(__queryServer==true)
                    // Counted on every pass of the loop, including rounds spent in the quiet
                    // window.
                    this._roundCount++;
                    // A positive _maxRounds makes _start return after that many rounds; with 3,
                    // the loop ends on the third pass, quiet-window rounds included.
                    if (this._maxRounds > 0 && this._roundCount >= this._maxRounds)
                    {
                        break;
                    }
                }
            }
        }
        #endregion
    }
}
