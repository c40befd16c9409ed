using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Threading;
using System.Xml;

namespace LannoBex
{
    /// <summary>
    /// Each instance serves one branch code against one client database and one center database.
    /// The public entry points run endless loops on the calling thread, so the caller stays blocked
    /// for as long as the loop runs. State such as the run flag, the exclusion queue and the table
    /// list is held in fields and shared by all the methods below, so two loops running at once on
    /// the same instance would see each other's changes.
    /// </summary>
    public class _syncClass
    {
        /// <summary>
        /// Tables for the current mode pass of _sync. It is cleared once per mode and then refilled
        /// row by row, while registerSyncScript appends to it without clearing, so after that
        /// method runs the list also holds every table it registered.
        /// </summary>
        List<_syncTableListStruct> _tableList = new List<_syncTableListStruct>();
        /// <summary>
        /// Framework for the branch database. The sync code reads unsent rows through it, applies
        /// pulled rows through it, and reads and trims the guid_delete table through it.
        /// </summary>
        MyLib._myFrameWork _clientFrameWork;
        /// <summary>
        /// Framework for the center database. It holds sync_table_list, sync_send_data,
        /// sync_field_list, the request tables and the log tables, as well as the center copies of
        /// the synced tables themselves.
        /// </summary>
        MyLib._myFrameWork _datacenterFrameWork;
        /// <summary>
        /// Database kind reported by the center framework in the constructor. It picks SQL Server
        /// syntax (top, getdate()) when it is MsSqlServer or SqlServer2000, and the PostgreSQL
        /// forms (limit, now()) for every other kind.
        /// </summary>
        MyLib._myGlobal._databaseType _centerDatabaseType;
        /// <summary>
        /// Database kind of the client. It chooses how unsent rows are selected and which literal
        /// is written to the flag columns: 0/1 for SQL Server kinds, false/true otherwise.
        /// </summary>
        MyLib._myGlobal._databaseType _clientDatabaseType;
        /// <summary>
        /// Compared with sync_table_list.always_sync to choose which table rows are handled. It
        /// starts at 0, which in _sync also sends the progress text to _syncStatusText rather than
        /// to _syncAlwaysStatusText.
        /// </summary>
        int _mode = 0;
        /// <summary>
        /// Number of guids taken from guid_delete per round in _doDeleteSync. For example, 2500
        /// pending deletions for one table are pushed in rounds of 1000, 1000 and 500.
        /// </summary>
        int _limitRecordForDelete = 1000;
        /// <summary>
        /// Rows fetched per batch in _processSyncOut. Inside _sync a local variable with the same
        /// name, taken from each table's list entry, hides this field.
        /// </summary>
        int _limitReceiveRecord = 1000;
        /// <summary>
        /// Milliseconds that _processSyncOut waits after each table, whether or not the table had
        /// rows to send. With six type-2 tables, one full round therefore takes at least one
        /// minute.
        /// </summary>
        int _sleepThreadBeforeSyncNextTable = 10000;
        /// <summary>
        /// Center service address, provider name and database name. The provider is folded into the
        /// framework's config file name, and an empty address leaves both frameworks unset.
        /// </summary>
        string _centerWSUrl = "", _centerProvider = "", _centerDatabase = "";
        /// <summary>
        /// Client counterparts of the center settings, used in the same way for the branch
        /// database.
        /// </summary>
        string _clientWSUrl = "", _clientProvider = "", _clientDatabase = "";
        /// <summary>
        /// Branch code that is written into branch_sync at the center and used to filter the
        /// center's queue and request tables. Several queries lowercase it first and others pass it
        /// as given, so a code with capital letters matches differently from one table to another.
        /// </summary>
        string _syncBranchCode = "";
        /// <summary>
        /// Run flag shared by every loop in _sync. Any failed step clears it, which ends the
        /// current table's while loops and skips the remaining tables of that mode. The mode loop
        /// sets it again after a 500 ms pause.
        /// </summary>
        bool _syncDataActive;
        /// <summary>
        /// Guids whose single-row send failed in _processQueueOut. _processSyncOut leaves them out
        /// of later batches for the same table and clears the queue before each new table, so these
        /// rows are tried again on the next round.
        /// </summary>
        Queue<string> _exceptGUIDQueue = new Queue<string>();
        /// <summary>
        /// Literal written to flag columns to mean set. It is "1" for a SQL Server client and
        /// "true" for PostgreSQL; any other client kind keeps the "true" given here.
        /// </summary>
        string _updateSuccessValue = "true";

        /// <summary>
        /// Handler signature for onProcess. The handler receives one processEvent for each batch or
        /// for each single row.
        /// </summary>
        public delegate void _onProcessSync(processEvent process);
        /// <summary>
        /// Raised by _processSyncDataOut with the table name and ":::" before each batch, and by
        /// _processQueueOut with the table name and the row guid before each single-row send. When
        /// no handler is attached, nothing is raised.
        /// </summary>
        public event _onProcessSync onProcess;

        /// <summary>
        /// Stores the connection settings. When a center URL is given, it also opens both
        /// frameworks and reads back their database kinds, and every sync method below calls
        /// through these two frameworks.
        /// </summary>
        public _syncClass(string centerWSUrl, string centerProvider, string centerDatabaseName,
        string clientWSUrl, string clientProvider, string clientDatabaseName, string syncBranchCode) 
        {
            _centerWSUrl = centerWSUrl;
            _centerProvider = centerProvider;
            _centerDatabase = centerDatabaseName;

            _clientWSUrl = clientWSUrl;
            _clientProvider = clientProvider;
            _clientDatabase = clientDatabaseName;

            _syncBranchCode = syncBranchCode;
            // Only a non-empty center URL creates the frameworks. Otherwise _clientFrameWork and
            // _datacenterFrameWork stay null, and both database types keep their default enum
            // values.
            if (this._centerWSUrl.Length > 0)
            {
                // The client framework is built from the clientWSUrl argument and a config file
                // name that includes the provider. PostgreSQL is passed in, but the kind actually
                // used afterwards is the one _setDataBaseCode returns on the next line.
                _clientFrameWork = new MyLib._myFrameWork(clientWSUrl, "SMLConfig" + this._clientProvider + ".xml", MyLib._myGlobal._databaseType.PostgreSql);
                _clientDatabaseType = _clientFrameWork._setDataBaseCode();

                // The center framework is built the same way from the center address and the
                // center provider.
                _datacenterFrameWork = new MyLib._myFrameWork(this._centerWSUrl, "SMLConfig" + this._centerProvider + ".xml", MyLib._myGlobal._databaseType.PostgreSql);
                _centerDatabaseType = _datacenterFrameWork._setDataBaseCode();

                // Picks the flag literal from the client kind; a kind not listed here keeps the
                // "true" from the field initializer.
                switch (_clientDatabaseType)
                {
                    case MyLib._myGlobal._databaseType.MsSqlServer:
                    case MyLib._myGlobal._databaseType.SqlServer2000:
                        _updateSuccessValue = "1";
                        break;
                    case MyLib._myGlobal._databaseType.PostgreSql:
                        _updateSuccessValue = "true";
                        break;
                }
            }
        }
        /// <summary>
        /// Writes the message to the console and does nothing else.
        /// </summary>
        void _syncClass_notifier(string message)
        {
            Console.WriteLine(message);
        }
        /// <summary>
        /// Runs _processSyncOut on the calling thread. Its outer loop has no exit, so this method
        /// returns only when an exception escapes that loop.
        /// </summary>
        public void _start()
        {
            _processSyncOut();
        }

        /// <summary>
        /// Logs with PostgreSQL's now() whatever the center kind really is. Callers that know the
        /// center kind use the three-argument overload instead.
        /// </summary>
        void _syncLog(MyLib._myFrameWork datacenterFrameWork, string message)
        {
            _syncLog(datacenterFrameWork, message, MyLib._myGlobal._databaseType.PostgreSql);
        }

        /// <summary>
        /// Writes one sync_log row at the center and then blocks the caller for ten seconds, so
        /// each logged failure also slows down the loop that reported it. The result of the insert
        /// is not checked, so a failure to log is silent.
        /// </summary>
        void _syncLog(MyLib._myFrameWork datacenterFrameWork,string message, MyLib._myGlobal._databaseType databaseType)
        {
            // A blank or whitespace-only message is skipped entirely: there is no insert and no
            // pause.
            if (message.Trim().Length > 0)
            {
                string fNow = "now()";
                // SQL Server has no now(), so the timestamp expression switches to getdate() for
                // both SQL Server kinds.
                if (databaseType == MyLib._myGlobal._databaseType.MsSqlServer || databaseType == MyLib._myGlobal._databaseType.SqlServer2000)
                {
                    fNow = "getdate()";
                }
                // Quotes, double quotes, carriage returns and line feeds become spaces, so the
                // text fits inside one single-quoted literal on one line. For example, can't
                // followed by CRLF and open is stored as can t  open, with two spaces.
                datacenterFrameWork._queryInsertOrUpdate(_centerDatabase, "insert into " + _g.d.sync_log._table + "(" + _g.d.sync_log._date_time + "," + _g.d.sync_log._branch_code + "," + _g.d.sync_log._message + ") values (" + fNow + ",'" + _syncBranchCode + "','" + message.Replace("'", " ").Replace("\"", " ").Replace("\r", " ").Replace("\n", " ") + "')");
                // Pause of 10000 ms after every logged message.
                System.Threading.Thread.Sleep(10000);
            }
        }
        /// <summary>
        /// Runs forever, cycling through transfer modes 1, 2 and 3. For each mode it reads the
        /// matching tables from sync_table_list and, table by table, pulls queued center changes
        /// (type 1), pushes unsent client rows together with deletions and reset requests (type 2),
        /// or does both (type 3). Each step pairs a client write with a center write and treats any
        /// non-empty result as a failure, which it logs before clearing _syncDataActive so the rest
        /// of that mode pass stops.
        /// </summary>
        void _sync()
        {
            // Pause of 500 ms before each mode pass.
            int _sleepThread = 1000/2;
            while (true)
            {
                // _m is both the mode number and the trans_type value filtered on, so pass 1 sees
                // only type-1 tables, pass 2 only type-2 tables and pass 3 only type-3 tables.
                for (int _m = 1; _m <= 3; _m++)
                {
                    // Clearing the flag and setting it again around the sleep re-arms the loops
                    // after a failure in the previous mode. The table that failed is not tried
                    // again until its own mode comes round on the next cycle.
                    _syncDataActive = false;
                    System.Threading.Thread.Sleep(_sleepThread);
                    this._syncDataActive = true;

                    // Name of the table in progress, added to the message logged by the catch
                    // block at the end of the mode pass.
                    string _processText = "";
                    try
                    {
                        // A pass runs only while the _activeSync flag is true; otherwise each mode
                        // just sleeps and the loop goes on.
                        if (_g.g._companyProfile._activeSync == true)
                        {
                            // Records one sync_access_log row per mode pass, with the lowercased
                            // branch code and the center's current time from getdate() or now().
                            _datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase,
                                "insert into " + _g.d.sync_access_log._table +
                                "(" + _g.d.sync_access_log._branch_code + "," + _g.d.sync_access_log._date_time + ") " +
                                "values('" + this._syncBranchCode.ToLower() + "', " + (_centerDatabaseType == MyLib._myGlobal._databaseType.MsSqlServer || _centerDatabaseType == MyLib._myGlobal._databaseType.SqlServer2000 ? "getdate()" : "now()") + ")");

                            string _sqlWhere = "";
                            // _sqlWhere is empty, so the filter is always_sync = _mode and
                            // trans_type = _m. With _mode 0 and _m 2, for example, the query reads
                            // only tables with always_sync 0 and trans_type 2.
                            DataSet _ds = _datacenterFrameWork._query(_centerDatabase, "select table_name,trans_type from sync_table_list where always_sync = " + _mode.ToString() + _sqlWhere + " and " + _g.d.sync_table_list._trans_type + "=" + _m.ToString());

                            if ((_ds.Tables.Count > 0))
                            {
                                DataTable _dt = _ds.Tables[0];
                                // The list is cleared once per mode and then refilled one row at a
                                // time inside the loop below.
                                this._tableList.Clear();
                                for (int i = 0; i < _dt.Rows.Count; i++)
                                {
                                    string _tableName = _dt.Rows[i]["table_name"].ToString().ToLower();
                                    // trans_type is converted through _decimalPhase and cast to
                                    // int before the switch further down compares it with 1, 2 and
                                    // 3.
                                    int _transferType = (int)MyLib._myGlobal._decimalPhase(_dt.Rows[i]["trans_type"].ToString());
                                    _syncTableListStruct _tableItem = new _syncTableListStruct();
                                    _tableItem._tableName = _tableName;
                                    _tableItem._transferType = _transferType;

                                    _tableList.Add(_tableItem);

                                    // The inner loop walks the whole list after each row is added,
                                    // so with rows A and B the tables are handled as A, then A and
                                    // B again. A cleared run flag ends the loop early.
                                    for (int _tableIndex = 0; (_tableIndex < _tableList.Count) && (_syncDataActive ==true ); _tableIndex++)
                                    {
                                        string _tableNameSync = _tableList[_tableIndex]._tableName;
                                        // Per-table batch sizes taken from the list entry. Both
                                        // are locals, and a binary column later lowers them to 10
                                        // for this table only.
                                        int _limitSendRecord = _tableList[_tableIndex]._limitSendRecord;
                                        int _limitReceiveRecord = _tableList[_tableIndex]._limitReceiveRecord;
                                        _processText = _tableNameSync;
                                        // ลูกค้า อัพเดตข้อมูลที่ยังไม่ sync กลับให้ข้อมูลกลาง.
                                        if (_tableList[_tableIndex]._transferType == 2 || _tableList[_tableIndex]._transferType == 3)
                                        {
                                            // Counts the rows not yet sent, so the center can see
                                            // this branch's backlog for each type-2 and type-3
                                            // table.
                                            DataTable _clientNotJSuccessDataTable = null;
                                            switch (_clientDatabaseType)
                                            {
                                                case MyLib._myGlobal._databaseType.MsSqlServer:
                                                case MyLib._myGlobal._databaseType.SqlServer2000:
                                                    // On SQL Server a null send_success counts as unsent
                                                    // through coalesce. The PostgreSQL query below
                                                    // matches only false, so it leaves nulls out of the
                                                    // count.
                                                    _clientNotJSuccessDataTable = this._clientFrameWork._query(_clientDatabase, "select count(*)  from " + _tableNameSync + " where coalesce(send_success, 0)=0 ").Tables[0];
                                                    break;
                                                default:
                                                    _clientNotJSuccessDataTable = this._clientFrameWork._query(_clientDatabase, "select count(*) from " + _tableNameSync + " where send_success=false ").Tables[0];
                                                    break;
                                            }
                                            if (_clientNotJSuccessDataTable != null)
                                            {
                                                // The first cell of the count result, converted to
                                                // int.
                                                int _clientNotJSuccessDataCount = (int)MyLib._myGlobal._decimalPhase(_clientNotJSuccessDataTable.Rows[0][0].ToString());
                                                StringBuilder _queryQueue = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
                                                // Fills sync_receive_data with every branch and
                                                // table pair that is missing, by crossing
                                                // sync_branch_list with sync_table_list. For
                                                // example, with 2 branches, 3 tables and 4 pairs
                                                // already present, 2 rows are added.
                                                _queryQueue.Append(MyLib._myUtil._convertTextToXmlForQuery("insert into sync_receive_data (branch_code ,table_name) select branch_code, table_name from (select sync_branch_list.branch_code, sync_table_list.table_name from sync_branch_list, sync_table_list ) as temp where not exists (select * from sync_receive_data where sync_receive_data.branch_code = temp.branch_code and sync_receive_data.table_name = temp.table_name) "));
                                                // Then stores the count for this branch and table.
                                                // Both statements go to the center in one _queryList
                                                // call, seeding first so the update has a row to
                                                // hit, and the result of that call is not checked.
                                                _queryQueue.Append(MyLib._myUtil._convertTextToXmlForQuery("update sync_receive_data set " + _g.d.sync_receive_data._sync_count + "=" + _clientNotJSuccessDataCount + " where " + _g.d.sync_receive_data._branch_code + "='" + _syncBranchCode.ToLower() + "' and " + _g.d.sync_receive_data._table_name + "='" + _tableNameSync + "'"));
                                                _queryQueue.Append("</node>");
                                                this._datacenterFrameWork._queryList(this._centerDatabase, _queryQueue.ToString());
                                            }
                                        }

                                        // A one-entry list copied from the current table, so the
                                        // loop below runs once per table.
                                        List<_syncTableListStruct> _lastTableSync = new List<_syncTableListStruct>();
                                        _syncTableListStruct _lastTable = new _syncTableListStruct();
                                        _lastTable._tableName = _tableNameSync;
                                        _lastTable._transferType = _tableList[_tableIndex]._transferType;

                                        _lastTableSync.Add(_lastTable);

                                        for (int _m0 = 0; _m0 < _lastTableSync.Count; _m0++)
                                        {
                                            // With _mode 0 the progress text goes to
                                            // _syncStatusText; any other mode writes it to
                                            // _syncAlwaysStatusText.
                                            if (_mode == 0)
                                            {
                                                MyLib._myGlobal._syncStatusText = "Synchronize : " + _lastTableSync[_m0]._tableName;
                                            }
                                            else
                                            {
                                                MyLib._myGlobal._syncAlwaysStatusText = "Synchronize : " + _lastTableSync[_m0]._tableName;
                                            }
                                            _processText = _lastTableSync[_m0]._tableName;
                                            // Dispatches on the transfer type. A value other than
                                            // 1, 2 or 3 matches no case, and the table is skipped
                                            // without any message.
                                            switch (_lastTableSync[_m0]._transferType)
                                            {
                                                // From datacenter.
                                                case 1:

                                                    // ข้อมูลที่เลิกใช้ไม่ต้องนำเข้าแล้ว
                                                    try
                                                    {
                                                        // ดึงข้อมูลจาก from center
                                                        DataSet sendTruncateTableDataSet = _datacenterFrameWork._query(_centerDatabase, "select * from sync_send_data_truncate_table where branch_code='" + this._syncBranchCode.ToLower() + "' and table_name='" + _lastTableSync[_m0]._tableName + "' ");
                                                        // A truncate request for this branch and table means
                                                        // the client copy must be emptied before any queued
                                                        // changes are applied to it.
                                                        if (sendTruncateTableDataSet.Tables.Count > 0)
                                                        {
                                                            if (sendTruncateTableDataSet.Tables[0].Rows.Count > 0)
                                                            {
                                                                // The table_name in the request row must equal the
                                                                // lowercased table name exactly before anything is
                                                                // removed.
                                                                if (sendTruncateTableDataSet.Tables[0].Rows[0]["table_name"].ToString().Equals(_lastTableSync[_m0]._tableName))
                                                                {
                                                                    // clear ข้อมูลที่เลิกใช้งานแล้ว
                                                                    if (MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.PhareDataCollecting)
                                                                    {
                                                                        // For this version only locked rows
                                                                        // (is_lock_record=1) are deleted, and the rest of
                                                                        // the client table is kept.
                                                                        string _result = this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, "delete from " + _lastTableSync[_m0]._tableName + " where is_lock_record=1");

                                                                        // The request is removed at the center only after
                                                                        // the client delete succeeds, so a failed delete
                                                                        // leaves the request in place to be tried on the
                                                                        // next pass.
                                                                        if (_result.Length == 0)
                                                                        {
                                                                            string _deleteSendTable = this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, "delete from sync_send_data_truncate_table where branch_code='" + this._syncBranchCode.ToLower() + "' and table_name='" + _lastTableSync[_m0]._tableName + "' ");
                                                                            if (_deleteSendTable.Length != 0)
                                                                            {
                                                                                this._syncLog(_datacenterFrameWork, _result, _centerDatabaseType);
                                                                                _syncDataActive = false;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // The client delete failed: the error is logged and
                                                                            // this mode pass stops, while the request stays at
                                                                            // the center.
                                                                            this._syncLog(_datacenterFrameWork, _result);
                                                                            _syncDataActive = false;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Every other version truncates the whole client
                                                                        // table.
                                                                        string _result = this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, "truncate table " + _lastTableSync[_m0]._tableName);
                                                                        if (_result.Length == 0)
                                                                        {
                                                                            // As in the locked-rows branch, the request row is
                                                                            // removed only when the truncate returned no error
                                                                            // text.
                                                                            _result = this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, "delete from sync_send_data_truncate_table where branch_code='" + this._syncBranchCode.ToLower() + "' and table_name='" + _lastTableSync[_m0]._tableName + "' ");
                                                                            if (_result.Length != 0)
                                                                            {
                                                                                this._syncLog(_datacenterFrameWork, _result, _centerDatabaseType);
                                                                                _syncDataActive = false;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // The truncate failed: the request stays at the
                                                                            // center and the pass stops. The empty catch below
                                                                            // swallows any exception from this step, so the pull
                                                                            // still goes on to the queue.
                                                                            this._syncLog(_datacenterFrameWork, _result, _centerDatabaseType);
                                                                            _syncDataActive = false;
                                                                        }

                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    // Counts the queued center changes for this branch
                                                    // and table. When the count is 0, nothing else in
                                                    // the type-1 branch runs.
                                                    DataSet _sendDataCountDataSet = _datacenterFrameWork._query(_centerDatabase, "select  count(*) as xcount from sync_send_data where branch_code='" + this._syncBranchCode.ToLower() + "' and table_name='" + _lastTableSync[_m0]._tableName + "'");
                                                    if ((_sendDataCountDataSet.Tables.Count > 0))
                                                    {
                                                        DataTable _countTable = _sendDataCountDataSet.Tables[0];
                                                        int _sendDataCount = 0;
                                                        if (_countTable.Rows.Count > 0)
                                                        {
                                                            // The count cell converted to int; a result with no
                                                            // rows leaves it at 0.
                                                            _sendDataCount = (int)MyLib._myGlobal._decimalPhase(_countTable.Rows[0][0].ToString());
                                                        }
                                                        _countTable.Dispose();
                                                        _countTable = null;
                                                        if (_sendDataCount > 0)
                                                        {
                                                            DataTable _fieldListFromCenter = null;
                                                            DataTable _fieldListFromClient = null;
                                                            try
                                                            {
                                                                // Both field tables come from the center's
                                                                // sync_field_list (field_name, default_value). If a
                                                                // query fails, both stay null and the whole apply
                                                                // step for this table is skipped.
                                                                _fieldListFromCenter = _datacenterFrameWork._query(_centerDatabase, "select  field_name,default_value from sync_field_list where table_name='" + _lastTableSync[_m0]._tableName + "'").Tables[0];
                                                                _fieldListFromClient = _datacenterFrameWork._query(_centerDatabase, "select  field_name,default_value from sync_field_list where table_name='" + _lastTableSync[_m0]._tableName + "'").Tables[0];
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            if (_fieldListFromCenter != null && _fieldListFromClient != null)
                                                            {
                                                                // The schemas of the same table on both sides are
                                                                // turned into field lists by
                                                                // SyncRunner._getFieldFromXml, each one combined
                                                                // with the center's sync_field_list rows.
                                                                string _schemaText = _datacenterFrameWork._getSchemaTable(_centerDatabase, _lastTableSync[_m0]._tableName);
                                                                List<_syncFieldListStruct> _fieldListFrom = SyncRunner._getFieldFromXml(_lastTableSync[_m0]._tableName, _schemaText, _fieldListFromCenter);


                                                                string _schemaTextFromClient = _clientFrameWork._getSchemaTable(_clientDatabase, _lastTableSync[_m0]._tableName);
                                                                List<_syncFieldListStruct> _fieldListTo = SyncRunner._getFieldFromXml(_lastTableSync[_m0]._tableName, _schemaTextFromClient, _fieldListFromCenter);

                                                                // Any bytea or image column cuts both batch sizes to
                                                                // 10 rows for this table. Values of those columns
                                                                // travel as base64 text inside the generated SQL.
                                                                for (int _iRecord = 0; _iRecord < _fieldListFrom.Count; _iRecord++)
                                                                {
                                                                    if (_fieldListFrom[_iRecord]._fieldType.Equals("bytea") || _fieldListFrom[_iRecord]._fieldType.Equals("image"))
                                                                    {
                                                                        _limitReceiveRecord = 10;
                                                                        _limitSendRecord = 10;
                                                                        break;
                                                                    }
                                                                }

                                                                // loop deleted field column
                                                                for (int _rFrom = 0; _rFrom < _fieldListFrom.Count; )
                                                                {
                                                                    bool _found = false;
                                                                    for (int _rTo = 0; _rTo < _fieldListTo.Count && _found == false; _rTo++)
                                                                    {
                                                                        if (_fieldListFrom[_rFrom]._fieldNameForInsertUpdate.Equals(_fieldListTo[_rTo]._fieldNameForInsertUpdate))
                                                                        {
                                                                            _found = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                    if (_found == false)
                                                                    {
                                                                        _fieldListFrom.RemoveAt(_rFrom);
                                                                    }
                                                                    else
                                                                    {
                                                                        _rFrom++;
                                                                    }
                                                                }
                                                                // loop deleted field column
                                                                for (int _rTo = 0; _rTo < _fieldListTo.Count; )
                                                                {
                                                                    bool _found = false;
                                                                    for (int _rFrom = 0; _rFrom < _fieldListFrom.Count && _found == false; _rFrom++)
                                                                    {
                                                                        if (_fieldListTo[_rTo]._fieldNameForInsertUpdate.Equals(_fieldListFrom[_rFrom]._fieldNameForInsertUpdate))
                                                                        {
                                                                            _found = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                    if (_found == false)
                                                                    {
                                                                        _fieldListTo.RemoveAt(_rTo);
                                                                    }
                                                                    else
                                                                    {
                                                                        _rTo++;
                                                                    }
                                                                }

                                                                // Three parallel comma lists built from
                                                                // _fieldListTo: the names to select on the client,
                                                                // the column names for inserts, and a center select
                                                                // in which a column that has a default is replaced
                                                                // by that constant.
                                                                StringBuilder _fieldWriteName = new StringBuilder();
                                                                StringBuilder _fieldSelectName = new StringBuilder();
                                                                StringBuilder _fieldSubSelectName = new StringBuilder();

                                                                for (int _kk = 0; _kk < _fieldListTo.Count; _kk++)
                                                                {
                                                                    if (_fieldSelectName.Length > 0)
                                                                    {
                                                                        _fieldSelectName.Append(",");
                                                                        _fieldWriteName.Append(",");
                                                                        _fieldSubSelectName.Append(",");
                                                                    }
                                                                    _fieldSelectName.Append(_fieldListTo[_kk]._fieldNameForSelect.ToString());
                                                                    _fieldWriteName.Append(_fieldListTo[_kk]._fieldNameForInsertUpdate.ToString());
                                                                    // A default of N on a varchar column status becomes
                                                                    // 'N' as status, and a default of 0 on a numeric
                                                                    // column qty becomes 0 as qty. Defaults for varchar,
                                                                    // date, char and uuid are quoted; defaults for all
                                                                    // other types are not.
                                                                    if (_fieldListTo[_kk]._fieldDefaultValue.Length > 0)
                                                                    {
                                                                        _fieldSubSelectName.Append(((_fieldListTo[_kk]._fieldType.Equals("varchar") == true ||
                                                                            _fieldListTo[_kk]._fieldType.Equals("date") == true ||
                                                                            _fieldListTo[_kk]._fieldType.Equals("char") == true ||
                                                                            _fieldListTo[_kk]._fieldType.Equals("uuid") == true) ? "'" : "") +
                                                                            _fieldListTo[_kk]._fieldDefaultValue +
                                                                            ((_fieldListTo[_kk]._fieldType.Equals("varchar") == true ||
                                                                            _fieldListTo[_kk]._fieldType.Equals("date") == true ||
                                                                            _fieldListTo[_kk]._fieldType.Equals("char") == true ||
                                                                            _fieldListTo[_kk]._fieldType.Equals("uuid") == true) ? "'" : "") +
                                                                            " as " +
                                                                            _fieldListTo[_kk]._fieldNameForSelect);
                                                                    }
                                                                    else
                                                                    {
                                                                        _fieldSubSelectName.Append(_fieldListTo[_kk]._fieldNameForSelect.ToString());
                                                                    }
                                                                }

                                                                // Each outer round first drains pending deletions
                                                                // and then applies one batch of inserts and updates.
                                                                // It ends when no command_mode=1 guids remain or
                                                                // when the run flag has been cleared.
                                                                while (_syncDataActive == true)
                                                                {
                                                                    while (_syncDataActive == true)
                                                                    {
                                                                        // Deletions are the command_mode=2 queue rows. The
                                                                        // SQL Server form uses top and the PostgreSQL form
                                                                        // uses limit to cap each batch at
                                                                        // _limitReceiveRecord distinct guids.
                                                                        DataTable _deleteDataTable = null;
                                                                        try
                                                                        {
                                                                            string _sql = "";
                                                                            this._datacenterFrameWork._findDatabaseType();
                                                                            switch (_centerDatabaseType)
                                                                            {
                                                                                case MyLib._myGlobal._databaseType.MsSqlServer:
                                                                                case MyLib._myGlobal._databaseType.SqlServer2000:
                                                                                    _sql = "select distinct top " + _limitReceiveRecord.ToString() + " guid from sync_send_data where branch_code='" + this._syncBranchCode + "' and table_name='" + _lastTableSync[_m0]._tableName + "' and command_mode=2 ";
                                                                                    break;
                                                                                default:
                                                                                    _sql = "select  distinct guid from sync_send_data where branch_code='" + this._syncBranchCode + "' and table_name='" + _lastTableSync[_m0]._tableName + "' and command_mode=2 limit " + _limitReceiveRecord.ToString();
                                                                                    break;
                                                                            }
                                                                            _deleteDataTable = this._datacenterFrameWork._query(_centerDatabase, _sql).Tables[0];
                                                                        }
                                                                        catch
                                                                        {
                                                                            // A failed query clears the run flag, which ends
                                                                            // both of this table's loops.
                                                                            _syncDataActive = false;
                                                                        }

                                                                        if (_deleteDataTable != null)
                                                                        {
                                                                            // No pending deletions are left, so control falls
                                                                            // through to the insert and update step.
                                                                            if (_deleteDataTable.Rows.Count == 0)
                                                                            {
                                                                                break;
                                                                            }

                                                                            // Quoted comma list of guids, such as 'g1','g2',
                                                                            // reused for the client delete and for clearing the
                                                                            // queue at the center.
                                                                            StringBuilder _deleteText = new StringBuilder();
                                                                            for (int _r = 0; _r < _deleteDataTable.Rows.Count; _r++)
                                                                            {
                                                                                if (_r != 0)
                                                                                {
                                                                                    _deleteText.Append(",");
                                                                                }
                                                                                _deleteText.Append("'" + _deleteDataTable.Rows[_r][0].ToString() + "'");
                                                                            }

                                                                            // ลบข้อมูลระดับเครื่องลูก.
                                                                            string _resultString = this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, "delete from " + _lastTableSync[_m0]._tableName + " where guid in (" + _deleteText.ToString() + ")");

                                                                            // The queue rows are removed only after the client
                                                                            // delete succeeds, so a failure leaves them to be
                                                                            // tried again. Either failure is logged and stops
                                                                            // the loops.
                                                                            if (_resultString.Length == 0)
                                                                            {
                                                                                _resultString = this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, "delete from sync_send_data where branch_code='" + this._syncBranchCode + "' and command_mode=2 and guid in  (" + _deleteText.ToString() + ")");
                                                                                if (_resultString.Length != 0)
                                                                                {
                                                                                    this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                                                                                    _syncDataActive = false;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                                                                                _syncDataActive = false;
                                                                            }

                                                                            _deleteDataTable.Dispose();
                                                                            _deleteDataTable = null;
                                                                        }
                                                                    }

                                                                    // Inserts and updates are the command_mode=1 queue
                                                                    // rows, capped in the same way. A failed query is
                                                                    // swallowed and leaves the table null, so the rest
                                                                    // of this round is skipped.
                                                                    DataTable _sendDataTable1 = null;
                                                                    try
                                                                    {
                                                                        string _sql = "";
                                                                        this._datacenterFrameWork._findDatabaseType();
                                                                        switch (_centerDatabaseType)
                                                                        {
                                                                            case MyLib._myGlobal._databaseType.MsSqlServer:
                                                                            case MyLib._myGlobal._databaseType.SqlServer2000:
                                                                                _sql = "select  distinct top " + _limitReceiveRecord.ToString() + " guid from sync_send_data where branch_code='" + this._syncBranchCode + "' and table_name='" + _lastTableSync[_m0]._tableName + "' and command_mode=1 ";
                                                                                break;
                                                                            default:
                                                                                _sql = "select  distinct guid from sync_send_data where branch_code='" + this._syncBranchCode + "' and table_name='" + _lastTableSync[_m0]._tableName + "' and command_mode=1 limit " + _limitReceiveRecord.ToString();
                                                                                break;

                                                                        }

                                                                        _sendDataTable1 = this._datacenterFrameWork._query(_centerDatabase, _sql).Tables[0];
                                                                    }
                                                                    catch
                                                                    {
                                                                    }

                                                                    if (_sendDataTable1 != null)
                                                                    {
                                                                        // No queued changes are left, which ends the outer
                                                                        // loop and with it this table.
                                                                        if (_sendDataTable1.Rows.Count == 0)
                                                                        {
                                                                            break;
                                                                        }

                                                                        StringBuilder _queryText = new StringBuilder();
                                                                        DataTable _t = null;
                                                                        for (int _r = 0; _r < _sendDataTable1.Rows.Count; _r++)
                                                                        {
                                                                            if (_r != 0)
                                                                            {
                                                                                _queryText.Append(",");
                                                                            }
                                                                            _queryText.Append("'" + _sendDataTable1.Rows[_r][0].ToString() + "'");
                                                                        }
                                                                        _t = null;
                                                                        try
                                                                        {
                                                                            // Center rows for the batch, read through the select
                                                                            // that substitutes defaults, so configured defaults
                                                                            // override stored values. guid is appended because
                                                                            // the loop below looks up rows by it.
                                                                            _t = _datacenterFrameWork._query(_centerDatabase, "select " + _fieldSubSelectName.ToString() + ",guid from " + _lastTableSync[_m0]._tableName + " where guid in (" + _queryText.ToString() + ")").Tables[0];
                                                                        }
                                                                        catch
                                                                        {
                                                                        }
                                                                        if (_t != null)
                                                                        {
                                                                            DataTable _clientSelect = null;
                                                                            try
                                                                            {
                                                                                // Client rows with the same guids decide, row by
                                                                                // row, whether each center row becomes an update or
                                                                                // an insert.
                                                                                _clientSelect = _clientFrameWork._query(_clientDatabase, "select " + _fieldSelectName.ToString() + ",guid from " + _lastTableSync[_m0]._tableName + " where guid in (" + _queryText.ToString() + ")").Tables[0];
                                                                            }
                                                                            catch
                                                                            {
                                                                            }

                                                                            if (_clientSelect != null)
                                                                            {
                                                                                StringBuilder _fullQuery = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");

                                                                                for (int _r = 0; _r < _t.Rows.Count; _r++)
                                                                                {
                                                                                    StringBuilder _query = new StringBuilder();
                                                                                    string _guid = _t.Rows[_r]["guid"].ToString();
                                                                                    // DataTable.Select finds the guid among the client
                                                                                    // rows. A match becomes an update of every shared
                                                                                    // column; no match becomes an insert.
                                                                                    if (_clientSelect.Rows.Count > 0 && _clientSelect.Select("guid='" + _guid + "'").Length > 0)
                                                                                    {
                                                                                        _query.Append("update " + _lastTableSync[_m0]._tableName + " set ");
                                                                                        for (int _c = 0; _c < _fieldListTo.Count; _c++)
                                                                                        {
                                                                                            if (_c != 0)
                                                                                            {
                                                                                                _query.Append(",");
                                                                                            }
                                                                                            _query.Append(_fieldListTo[_c]._fieldNameForInsertUpdate + "=");
                                                                                            switch (_fieldListTo[_c]._fieldType.ToLower())
                                                                                            {
                                                                                                // Binary values arrive as base64 text and are
                                                                                                // written through decode(...,'base64') without any
                                                                                                // escaping.
                                                                                                case "bytea":
                                                                                                case "image":
                                                                                                    string _value = _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString();
                                                                                                    _query.Append("decode('" + _value + "','base64')");
                                                                                                    break;
                                                                                                case "uuid":
                                                                                                case "uniqueidentifier":
                                                                                                case "varchar":
                                                                                                case "char":
                                                                                                    // Text and uuid columns take the field's default
                                                                                                    // when it has one, otherwise the center value with
                                                                                                    // single quotes doubled; for example, O'Neil becomes
                                                                                                    // 'O''Neil'.
                                                                                                    string _defaultValue = (_fieldListTo[_c]._fieldDefaultValue.Length > 0) ? _fieldListTo[_c]._fieldDefaultValue : _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                    _query.Append("'" + _defaultValue + "'");
                                                                                                    break;
                                                                                                case "date":
                                                                                                case "datetime":
                                                                                                case "smalldatetime":
                                                                                                case "timestamp":
                                                                                                    // Date columns follow the same default rule, but an
                                                                                                    // empty value becomes null instead of an empty
                                                                                                    // literal.
                                                                                                    string _valueDate = (_fieldListTo[_c]._fieldDefaultValue.Length > 0) ? _fieldListTo[_c]._fieldDefaultValue : _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                    _query.Append((_valueDate.Length == 0 ? "null" : ("'" + _valueDate + "'")));
                                                                                                    break;
                                                                                                default:
                                                                                                    // All other types are written unquoted, and an empty
                                                                                                    // value becomes 0.
                                                                                                    string _value1 = (_fieldListTo[_c]._fieldDefaultValue.Length > 0) ? _fieldListTo[_c]._fieldDefaultValue : _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                    _query.Append((_value1.Length == 0 ? "0" : _value1.ToString()));
                                                                                                    break;
                                                                                            }
                                                                                        }

                                                                                        _query.Append(" where guid='" + _guid + "'");
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // The insert lists the shared columns plus guid, in
                                                                                        // _fieldListTo order, so the values built below line
                                                                                        // up with _fieldWriteName.
                                                                                        _query.Append("insert into " + _lastTableSync[_m0]._tableName + " (" + _fieldWriteName + ",guid) values (");
                                                                                        for (int _c = 0; _c < _fieldListTo.Count; _c++)
                                                                                        {
                                                                                            if (_c != 0)
                                                                                            {
                                                                                                _query.Append(",");
                                                                                            }
                                                                                            switch (_fieldListTo[_c]._fieldType.ToLower())
                                                                                            {
                                                                                                case "bytea":
                                                                                                case "image":
                                                                                                    string _value = _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString();
                                                                                                    _query.Append("decode('" + _value + "','base64')");
                                                                                                    break;
                                                                                                case "uuid":
                                                                                                case "uniqueidentifier":
                                                                                                case "varchar":
                                                                                                case "char":
                                                                                                    string _defaultValue = (_fieldListTo[_c]._fieldDefaultValue.Length > 0) ? _fieldListTo[_c]._fieldDefaultValue : _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                    _query.Append("'" + _defaultValue + "'");
                                                                                                    break;
                                                                                                case "date":
                                                                                                case "datetime":
                                                                                                case "smalldatetime":
                                                                                                case "timestamp":
                                                                                                    string _valueDate = (_fieldListTo[_c]._fieldDefaultValue.Length > 0) ? _fieldListTo[_c]._fieldDefaultValue : _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                    _query.Append((_valueDate.Length == 0 ? "null" : ("'" + _valueDate + "'")));
                                                                                                    break;
                                                                                                default:
                                                                                                    string _value1 = (_fieldListTo[_c]._fieldDefaultValue.Length > 0) ? _fieldListTo[_c]._fieldDefaultValue : _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                    _query.Append((_value1.Length == 0 ? "0" : _value1.ToString()));
                                                                                                    break;
                                                                                            }
                                                                                        }
                                                                                        // The center guid closes the values list, so the
                                                                                        // client row keeps the same identity as the center
                                                                                        // row.
                                                                                        _query.Append(",'" + _guid + "')");
                                                                                    }

                                                                                    // Each statement is wrapped for the XML batch; the
                                                                                    // whole batch is sent once every row has been added.
                                                                                    _fullQuery.Append(MyLib._myUtil._convertTextToXmlForQuery(_query.ToString()));
                                                                                }

                                                                                _fullQuery.Append("</node>");
                                                                                // All statements for the batch go to the client in a
                                                                                // single _queryList call.
                                                                                string _resultString = _clientFrameWork._queryList(_clientDatabase, _fullQuery.ToString());
                                                                                if (_resultString.Length == 0)
                                                                                {
                                                                                    // The queue rows are removed only after the client
                                                                                    // accepted the batch. A failure at either step is
                                                                                    // logged and stops the loops, leaving the queue rows
                                                                                    // for the next pass.
                                                                                    _resultString = this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, "delete from sync_send_data where branch_code='" + this._syncBranchCode + "' and command_mode=1 and guid in  (" + _queryText.ToString() + ")");
                                                                                    if (_resultString.Length != 0)
                                                                                    {
                                                                                        this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                                                                                        _syncDataActive = false;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                                                                                    _syncDataActive = false;
                                                                                }
                                                                                _clientSelect.Dispose();
                                                                                _clientSelect = null;
                                                                            }
                                                                        }
                                                                        _sendDataTable1.Dispose();
                                                                        _sendDataTable1 = null;
                                                                        _t.Dispose();
                                                                        _t = null;
                                                                    }
                                                                }
                                                            }
                                                            _fieldListFromCenter.Dispose();
                                                            _fieldListFromCenter = null;
                                                            _fieldListFromClient.Dispose();
                                                            _fieldListFromClient = null;
                                                        }
                                                    }
                                                    _sendDataCountDataSet.Dispose();
                                                    _sendDataCountDataSet = null;
                                                    break;
                                                // send data to center
                                                case 2:
                                                    {
                                                        // หาข้อ ข้อมูลลบ ส่งไปยัง center
                                                        DataTable deleteDataTable = null;
                                                        // Reads the guids that the client delete trigger
                                                        // recorded in guid_delete for this table.
                                                        try
                                                        {
                                                            deleteDataTable = _clientFrameWork._query(_clientDatabase, "select guid from guid_delete where table_name='" + _lastTableSync[_m0]._tableName + "'").Tables[0];
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // A failed read is logged together with the query
                                                            // text. The break below then skips the rest of this
                                                            // table's push.
                                                            this._syncLog(_datacenterFrameWork, ex.ToString() + ":select guid from guid_delete where table_name='" + _lastTableSync[_m0]._tableName + "'", _centerDatabaseType);
                                                        }
                                                        if (deleteDataTable != null)
                                                        {
                                                            StringBuilder guidText = new StringBuilder();
                                                            // Builds 'g1','g2' from every recorded guid, with no
                                                            // batch limit.
                                                            for (int _r = 0; _r < deleteDataTable.Rows.Count; _r++)
                                                            {
                                                                if (guidText.Length > 0)
                                                                {
                                                                    guidText.Append(",");
                                                                }
                                                                guidText.Append("'" + deleteDataTable.Rows[_r][0].ToString() + "'");
                                                            }
                                                            deleteDataTable.Dispose();
                                                            deleteDataTable = null;
                                                            if (guidText.Length > 0)
                                                            {
                                                                // The rows are deleted at the center first. The
                                                                // guid_delete entries are dropped only when that
                                                                // succeeded, so failed deletions are pushed again on
                                                                // the next pass.
                                                                string _resultText = this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, "delete from " + _tableNameSync + " where guid in (" + guidText.ToString() + ")");
                                                                if (_resultText.Length == 0)
                                                                {
                                                                    // This removes the guids from guid_delete whatever
                                                                    // their table name is, and its result is not
                                                                    // checked.
                                                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, "delete from guid_delete where guid in (" + guidText.ToString() + ")");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }

                                                        // A reset request asks the client to send this whole
                                                        // table again from scratch.
                                                        DataSet resetReceiveDataTable = this._datacenterFrameWork._query(_centerDatabase, "select * from sync_reset_receive_data where branch_code='" + this._syncBranchCode.ToLower() + "' and table_name='" + _lastTableSync[_m0]._tableName + "' ");
                                                        if (resetReceiveDataTable.Tables.Count > 0)
                                                        {
                                                            if (resetReceiveDataTable.Tables[0].Rows.Count > 0)
                                                            {
                                                                if (resetReceiveDataTable.Tables[0].Rows[0]["table_name"].ToString().Equals(_lastTableSync[_m0]._tableName))
                                                                {
                                                                    // The false literal for the client: 0 on SQL Server,
                                                                    // false otherwise.
                                                                    string _falseValue = "false";
                                                                    switch (_clientDatabaseType)
                                                                    {
                                                                        case MyLib._myGlobal._databaseType.SqlServer2000:
                                                                        case MyLib._myGlobal._databaseType.MsSqlServer:
                                                                            _falseValue = "0";
                                                                            break;
                                                                        default:
                                                                            _falseValue = "false";
                                                                            break;
                                                                    }

                                                                    string _resultString = "";
                                                                    // Reads the roworder range so the reset can run in
                                                                    // windows.
                                                                    string _selectSql = "select min(roworder) as row_min, max(roworder) as row_max  from " + _lastTableSync[_m0]._tableName;
                                                                    DataSet _selectDataTable = _clientFrameWork._query(_clientDatabase, _selectSql);
                                                                    if (_selectDataTable.Tables.Count > 0)
                                                                    {
                                                                        int _Y;
                                                                        int _maxLoop = (int)MyLib._myGlobal._intPhase(_selectDataTable.Tables[0].Rows[0][1].ToString());
                                                                        // Steps through roworder in 5000s with both ends
                                                                        // inclusive. For example, min 1 and max 12000 give
                                                                        // 1–5001, 5001–10001 and 10001–15001, so the
                                                                        // boundary rows are set twice to the same value. The
                                                                        // first error ends the loop.
                                                                        for (_Y = (int)MyLib._myGlobal._intPhase(_selectDataTable.Tables[0].Rows[0][0].ToString()); _Y <= _maxLoop; _Y += 5000)
                                                                        {
                                                                            _resultString = this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, "update " + _lastTableSync[_m0]._tableName + " set send_success=" + _falseValue + " where roworder between " + _Y + " and " + (_Y + 5000));
                                                                            if (_resultString.Length > 0)
                                                                            {
                                                                                break;
                                                                            }
                                                                        }
                                                                        // The request is cleared only when every window
                                                                        // succeeded, and the result of clearing it is not
                                                                        // checked.
                                                                        if (_resultString.Length == 0)
                                                                        {
                                                                            this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, "delete from sync_reset_receive_data where branch_code='" + this._syncBranchCode.ToLower() + "' and table_name='" + _lastTableSync[_m0]._tableName + "' ");
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                        }

                                                        // หาสนาม จาก client
                                                        List<_syncFieldListStruct> _fieldList = new List<_syncFieldListStruct>();
                                                        // The field list is read from the client's schema
                                                        // XML: each detail element for this table with a
                                                        // supported type adds one field.
                                                        string _schemaText = this._clientFrameWork._getSchemaTable(_clientDatabase, _lastTableSync[_m0]._tableName);
                                                        XmlDocument _d = new XmlDocument();
                                                        _d.LoadXml(_schemaText);
                                                        _d.DocumentElement.Normalize();
                                                        XmlNodeList _datail = _d.DocumentElement.GetElementsByTagName("detail");

                                                        for (int _r = 0; _r < _datail.Count; _r++)
                                                        {
                                                            XmlNode _node = _datail.Item(_r);
                                                            if (_node.NodeType == XmlNodeType.Element)
                                                            {
                                                                XmlElement _e = (XmlElement)_node;
                                                                if (_lastTableSync[_m0]._tableName.ToLower().Equals(_e.GetAttribute("table_name").ToLower()))
                                                                {
                                                                    string _typeCommand = _e.GetAttribute("type").ToLower();
                                                                    // Columns whose type is not in this list are not
                                                                    // sent at all.
                                                                    if (_typeCommand.Equals("varchar") ||
                                                                        _typeCommand.Equals("date") ||
                                                                        _typeCommand.Equals("datetime") ||
                                                                        _typeCommand.Equals("timestamp") ||
                                                                        _typeCommand.Equals("smalldatetime") ||
                                                                        _typeCommand.Equals("int") ||
                                                                        _typeCommand.Equals("int2") ||
                                                                        _typeCommand.Equals("int4") ||
                                                                        _typeCommand.Equals("int8") ||
                                                                        _typeCommand.Equals("char") ||
                                                                        _typeCommand.Equals("uniqueidentifier") ||
                                                                        _typeCommand.Equals("uuid") ||
                                                                        _typeCommand.Equals("bool") ||
                                                                        _typeCommand.Equals("numeric") ||
                                                                        _typeCommand.Equals("decimal") ||
                                                                        _typeCommand.Equals("bytea") ||
                                                                        _typeCommand.Equals("image") ||
                                                                        _typeCommand.Equals("float8"))
                                                                    {
                                                                        string _fieldName = _e.GetAttribute("column_name").ToLower();
                                                                        // กำหนดให้ tag send_success field ไม่ส่งไปยัง center.
                                                                        if (!_fieldName.Equals("send_success") && !_fieldName.Equals("is_sync_in"))
                                                                        {
                                                                            _syncFieldListStruct _ff = new _syncFieldListStruct();
                                                                            _ff._fieldNameForInsertUpdate = _fieldName;
                                                                            // Binary columns are selected as
                                                                            // encode(col,'base64') as col, so their values
                                                                            // travel as text, and this also lowers both batch
                                                                            // sizes to 10.
                                                                            if (_typeCommand.Equals("bytea") || _typeCommand.Equals("image"))
                                                                            {
                                                                                _ff._fieldNameForSelect = "encode(" + _fieldName + ",'base64') as " + _fieldName;
                                                                                _limitReceiveRecord = 10;
                                                                                _limitSendRecord = 10;
                                                                            }
                                                                            else
                                                                            {
                                                                                _ff._fieldNameForSelect = _fieldName;
                                                                            }
                                                                            _ff._fieldType = _typeCommand;
                                                                            _fieldList.Add(_ff);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Select and insert column lists in _fieldList
                                                        // order. _getQueryFromClientData depends on this
                                                        // order, because it reads row values by position.
                                                        StringBuilder _fieldWriteName = new StringBuilder();
                                                        StringBuilder _fieldSelectName = new StringBuilder();

                                                        for (int _kk = 0; _kk < _fieldList.Count; _kk++)
                                                        {
                                                            if (_fieldSelectName.Length > 0)
                                                            {
                                                                _fieldWriteName.Append(",");
                                                                _fieldSelectName.Append(",");
                                                            }
                                                            _fieldSelectName.Append(_fieldList[_kk]._fieldNameForSelect);
                                                            _fieldWriteName.Append(_fieldList[_kk]._fieldNameForInsertUpdate);
                                                        }
                                                        // หาข้อมูลที่จะ sync ไป center
                                                        while(_syncDataActive == true)
                                                        {
                                                            // Fetches up to _limitSendRecord unsent rows. The
                                                            // success literal is chosen along with the query: 1
                                                            // for SQL Server, true otherwise.
                                                            DataTable sendDataTable = null;
                                                            string _sendSuccessValue = "true";
                                                            try
                                                            {

                                                                switch (_clientDatabaseType)
                                                                {
                                                                    case MyLib._myGlobal._databaseType.MsSqlServer:
                                                                    case MyLib._myGlobal._databaseType.SqlServer2000:
                                                                        // On SQL Server a null send_success counts as
                                                                        // unsent; the PostgreSQL form below matches only
                                                                        // false.
                                                                        sendDataTable = _clientFrameWork._query(_clientDatabase, "select top " + _limitSendRecord.ToString() + " " + _fieldSelectName + " from " + _lastTableSync[_m0]._tableName + " where coalesce(send_success, 0)=0 ").Tables[0];
                                                                        _sendSuccessValue = "1";
                                                                        break;
                                                                    default:
                                                                        sendDataTable = _clientFrameWork._query(_clientDatabase, "select " + _fieldSelectName + " from " + _lastTableSync[_m0]._tableName + " where send_success=false limit " + _limitSendRecord.ToString()).Tables[0];
                                                                        _sendSuccessValue = "true";
                                                                        break;
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                // A failed read clears the run flag, which ends this
                                                                // loop.
                                                                _syncDataActive = false;
                                                            }
                                                            if (sendDataTable != null)
                                                            {
                                                                // Nothing unsent remains, so the push for this table
                                                                // is done.
                                                                if (sendDataTable.Rows.Count == 0)
                                                                {
                                                                    break;
                                                                }
                                                                StringBuilder _fullQueryUpdateInsert = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");

                                                                StringBuilder guidText = new StringBuilder();
                                                                StringBuilder _insertQuery = new StringBuilder();
                                                                for (int _r = 0; _r < sendDataTable.Rows.Count; _r++)
                                                                {
                                                                    if (_r != 0)
                                                                    {
                                                                        guidText.Append(",");
                                                                    }
                                                                    // Collects the batch guids for the center delete and
                                                                    // for the client update that follows.
                                                                    guidText.Append("'" + sendDataTable.Rows[_r]["guid"].ToString() + "'");
                                                                    string _values = this._getQueryFromClientData(sendDataTable.Rows[_r], _fieldList);
                                                                    // Each row becomes an insert with branch_sync set to
                                                                    // this branch code, followed by the shared columns
                                                                    // in list order.
                                                                    _insertQuery.Append(MyLib._myUtil._convertTextToXmlForQuery("insert into " + _lastTableSync[_m0]._tableName + " (branch_sync," + _fieldWriteName + ") values ('" + this._syncBranchCode + "'," + _values + ")"));
                                                                }

                                                                // The batch starts with a delete of the same guids,
                                                                // so rows sent again replace their earlier copies at
                                                                // the center instead of clashing with them.
                                                                _fullQueryUpdateInsert.Append(MyLib._myUtil._convertTextToXmlForQuery("delete from " + _lastTableSync[_m0]._tableName + " where guid in (" + guidText.ToString() + ")"));
                                                                _fullQueryUpdateInsert.Append(_insertQuery.ToString());
                                                                _fullQueryUpdateInsert.Append("</node>");
                                                                // The delete and all the inserts go to the center in
                                                                // one _queryList call.
                                                                string _resultString = this._datacenterFrameWork._queryList(this._centerDatabase, _fullQueryUpdateInsert.ToString());
                                                                if (_resultString.Length == 0)
                                                                {
                                                                    // After rows of the table named by ic_trans._table
                                                                    // reach the center, the point balance query runs
                                                                    // there when _use_point_center is set. Its result is
                                                                    // not checked.
                                                                    if (_g.g._companyProfile._use_point_center == true)
                                                                    {
                                                                        if (_lastTableSync[_m0]._tableName == _g.d.ic_trans._table)
                                                                        {
                                                                            string _query3 = NorreRel._posProcess._processPointBalanceQuery("", "", "", true);
                                                                            this._datacenterFrameWork._queryInsertOrUpdate(_centerDatabase, _query3);
                                                                        }
                                                                    }

                                                                    // Rows are flagged as sent on the client only after
                                                                    // the center accepted them. If that update fails, it
                                                                    // is logged and stops the loop, and the rows are
                                                                    // sent again later.
                                                                    _resultString = this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, "update " + _lastTableSync[_m0]._tableName + " set send_success=" + _sendSuccessValue + " where guid in  (" + guidText.ToString() + ")");
                                                                    if (_resultString.Length != 0)
                                                                    {
                                                                        this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                                                                        _syncDataActive = false;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                                                                    _syncDataActive = false;
                                                                }

                                                                sendDataTable.Dispose();
                                                                sendDataTable = null;

                                                            }
                                                        }
                                                    }
                                                    break;
                                                // ส่งข้อมูลขึ้นไป center แบบ อ้างตัวอย่าง เช่น รายชื่อ กลุ่มการผลิต.
                                                case 3:
                                                    // Type 3 begins with the same pull as type 1,
                                                    // without the truncate step, and then pushes client
                                                    // changes much as type 2 does.
                                                    DataSet sendDataCountDataSet = _datacenterFrameWork._query(this._centerDatabase, "select  count(*) as xcount from sync_send_data where branch_code='" + this._syncBranchCode.ToLower() + "' and table_name='" + _lastTableSync[_m0]._tableName + "'");
                                                    if ((sendDataCountDataSet.Tables.Count > 0))
                                                    {
                                                        DataTable _countTable = sendDataCountDataSet.Tables[0];
                                                        int _sendDataCount = 0;
                                                        if (_countTable.Rows.Count > 0)
                                                        {
                                                            _sendDataCount = (int)MyLib._myGlobal._decimalPhase(_countTable.Rows[0][0].ToString());
                                                        }
                                                        _countTable.Dispose();
                                                        _countTable = null;
                                                        if (_sendDataCount > 0)
                                                        {
                                                            DataTable _fieldListFromCenter = null;
                                                            DataTable _fieldListFromClient = null;

                                                            try
                                                            {
                                                                // Field defaults come from the center's
                                                                // sync_field_list, and a failed query skips the
                                                                // whole pull for this table.
                                                                _fieldListFromCenter = _datacenterFrameWork._query(_centerDatabase, "select  field_name,default_value from sync_field_list where table_name='" + _lastTableSync[_m0]._tableName + "'").Tables[0];
                                                                _fieldListFromClient = _datacenterFrameWork._query(_centerDatabase, "select  field_name,default_value from sync_field_list where table_name='" + _lastTableSync[_m0]._tableName + "'").Tables[0];
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            if (_fieldListFromCenter != null && _fieldListFromClient != null)
                                                            {
                                                                string _schemaText = _datacenterFrameWork._getSchemaTable(_centerDatabase, _lastTableSync[_m0]._tableName);
                                                                List<_syncFieldListStruct> _fieldListFrom = SyncRunner._getFieldFromXml(_lastTableSync[_m0]._tableName, _schemaText, _fieldListFromCenter);

                                                                string _schemaTextFromClient = _clientFrameWork._getSchemaTable(_clientDatabase, _lastTableSync[_m0]._tableName);
                                                                List<_syncFieldListStruct> _fieldListTo = SyncRunner._getFieldFromXml(_lastTableSync[_m0]._tableName, _schemaTextFromClient, _fieldListFromCenter);

                                                                // As in the type-1 pull, any binary column lowers
                                                                // both limits to 10.
                                                                for (int _iRecord = 0; _iRecord < _fieldListFrom.Count; _iRecord++)
                                                                {
                                                                    if (_fieldListFrom[_iRecord]._fieldType.Equals("bytea") || _fieldListFrom[_iRecord]._fieldType.Equals("image"))
                                                                    {
                                                                        _limitReceiveRecord = 10;
                                                                        _limitSendRecord = 10;
                                                                        break;
                                                                    }
                                                                }

                                                                // loop deleted field column
                                                                for (int _rFrom = 0; _rFrom < _fieldListFrom.Count; )
                                                                {
                                                                    bool _found = false;
                                                                    for (int _rTo = 0; _rTo < _fieldListTo.Count && _found == false; _rTo++)
                                                                    {
                                                                        if (_fieldListFrom[_rFrom]._fieldNameForInsertUpdate.Equals(_fieldListTo[_rTo]._fieldNameForInsertUpdate))
                                                                        {
                                                                            _found = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                    if (_found == false)
                                                                    {
                                                                        _fieldListFrom.RemoveAt(_rFrom);
                                                                    }
                                                                    else
                                                                    {
                                                                        _rFrom++;
                                                                    }
                                                                }
                                                                // loop deleted field column
                                                                for (int _rTo = 0; _rTo < _fieldListTo.Count; )
                                                                {
                                                                    bool _found = false;
                                                                    for (int _rFrom = 0; _rFrom < _fieldListFrom.Count && _found == false; _rFrom++)
                                                                    {
                                                                        if (_fieldListTo[_rTo]._fieldNameForInsertUpdate.Equals(_fieldListFrom[_rFrom]._fieldNameForInsertUpdate))
                                                                        {
                                                                            _found = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                    if (_found == false)
                                                                    {
                                                                        _fieldListTo.RemoveAt(_rTo);
                                                                    }
                                                                    else
                                                                    {
                                                                        _rTo++;
                                                                    }
                                                                }

                                                                // The same three lists as in the type-1 branch, with
                                                                // defaults substituted into the center select.
                                                                StringBuilder _fieldWriteName = new StringBuilder();
                                                                StringBuilder _fieldSelectName = new StringBuilder();
                                                                StringBuilder _fieldSubSelectName = new StringBuilder();

                                                                for (int _kk = 0; _kk < _fieldListTo.Count; _kk++)
                                                                {
                                                                    if (_fieldSelectName.Length > 0)
                                                                    {
                                                                        _fieldSelectName.Append(",");
                                                                        _fieldWriteName.Append(",");
                                                                        _fieldSubSelectName.Append(",");
                                                                    }
                                                                    _fieldSelectName.Append(_fieldListTo[_kk]._fieldNameForSelect.ToString());
                                                                    _fieldWriteName.Append(_fieldListTo[_kk]._fieldNameForInsertUpdate.ToString());
                                                                    if (_fieldListTo[_kk]._fieldDefaultValue.Length > 0)
                                                                    {
                                                                        _fieldSubSelectName.Append(((_fieldListTo[_kk]._fieldType.Equals("varchar") == true ||
                                                                            _fieldListTo[_kk]._fieldType.Equals("date") == true ||
                                                                            _fieldListTo[_kk]._fieldType.Equals("char") == true ||
                                                                            _fieldListTo[_kk]._fieldType.Equals("uuid") == true) ? "'" : "") +
                                                                            _fieldListTo[_kk]._fieldDefaultValue +
                                                                            ((_fieldListTo[_kk]._fieldType.Equals("varchar") == true ||
                                                                            _fieldListTo[_kk]._fieldType.Equals("date") == true ||
                                                                            _fieldListTo[_kk]._fieldType.Equals("char") == true ||
                                                                            _fieldListTo[_kk]._fieldType.Equals("uuid") == true) ? "'" : "") +
                                                                            " as " +
                                                                            _fieldListTo[_kk]._fieldNameForSelect);
                                                                    }
                                                                    else
                                                                    {
                                                                        _fieldSubSelectName.Append(_fieldListTo[_kk]._fieldNameForSelect.ToString());
                                                                    }
                                                                }

                                                                // Deletions first, then one batch of inserts and
                                                                // updates, until the queue is empty or the run flag
                                                                // is cleared.
                                                                while (_syncDataActive == true)
                                                                {
                                                                    while (_syncDataActive == true)
                                                                    {
                                                                        DataTable _deleteDataTable = null;
                                                                        try
                                                                        {
                                                                            string _sql = "";
                                                                            this._datacenterFrameWork._findDatabaseType();
                                                                            switch (_centerDatabaseType)
                                                                            {
                                                                                case MyLib._myGlobal._databaseType.MsSqlServer:
                                                                                case MyLib._myGlobal._databaseType.SqlServer2000:
                                                                                    _sql = "select distinct top " + _limitReceiveRecord.ToString() + " guid from sync_send_data where branch_code='" + this._syncBranchCode + "' and table_name='" + _lastTableSync[_m0]._tableName + "' and command_mode=2 ";
                                                                                    break;
                                                                                default:
                                                                                    _sql = "select  distinct guid from sync_send_data where branch_code='" + this._syncBranchCode + "' and table_name='" + _lastTableSync[_m0]._tableName + "' and command_mode=2 limit " + _limitReceiveRecord.ToString();
                                                                                    break;
                                                                            }
                                                                            _deleteDataTable = this._datacenterFrameWork._query(_centerDatabase, _sql).Tables[0];
                                                                        }
                                                                        catch
                                                                        {
                                                                            _syncDataActive = false;
                                                                        }
                                                                        if (_deleteDataTable != null)
                                                                        {
                                                                            if (_deleteDataTable.Rows.Count == 0)
                                                                            {
                                                                                break;
                                                                            }

                                                                            // Quoted guid list used for the client delete, for
                                                                            // the queue cleanup and for trimming guid_delete.
                                                                            StringBuilder _deleteText = new StringBuilder();
                                                                            for (int _r = 0; _r < _deleteDataTable.Rows.Count; _r++)
                                                                            {
                                                                                if (_r != 0)
                                                                                {
                                                                                    _deleteText.Append(",");
                                                                                }
                                                                                _deleteText.Append("'" + _deleteDataTable.Rows[_r][0].ToString() + "'");
                                                                            }

                                                                            // ลบข้อมูลระดับเครื่องลูก.
                                                                            string _resultString = this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, "delete from " + _lastTableSync[_m0]._tableName + " where guid in (" + _deleteText.ToString() + ")");

                                                                            if (_resultString.Length == 0)
                                                                            {
                                                                                _resultString = this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, "delete from sync_send_data where branch_code='" + this._syncBranchCode + "' and command_mode=2 and guid in  (" + _deleteText.ToString() + ")");
                                                                                // Once the queue rows at the center are gone, the
                                                                                // guids are also dropped from the client's
                                                                                // guid_delete. The client delete trigger recorded
                                                                                // them when this pull removed the rows, and leaving
                                                                                // them there would push the same deletions back to
                                                                                // the center.
                                                                                if (_resultString.Length == 0)
                                                                                {
                                                                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, "delete from guid_delete where table_name = '" + _lastTableSync[_m0]._tableName + "' and guid in (" + _deleteText.ToString() + ")");
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Either failure is logged and stops the loops, and
                                                                                    // the queue rows stay for the next pass.
                                                                                    this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                                                                                    
                                                                                    _syncDataActive = false; 
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                                                                                _syncDataActive = false; 
                                                                            }

                                                                            _deleteDataTable.Dispose();
                                                                            _deleteDataTable = null;
                                                                        }
                                                                    }

                                                                    // แก้ไขข้อมูล โดย เพิ่ม ข้อมูล หรือ update
                                                                    DataTable _sendDataTable1 = null;
                                                                    try
                                                                    {
                                                                        string _sql = "";
                                                                        this._datacenterFrameWork._findDatabaseType();
                                                                        switch (_centerDatabaseType)
                                                                        {
                                                                            case MyLib._myGlobal._databaseType.MsSqlServer:
                                                                            case MyLib._myGlobal._databaseType.SqlServer2000:
                                                                                _sql = "select  distinct top " + _limitReceiveRecord.ToString() + " guid from sync_send_data where branch_code='" + this._syncBranchCode + "' and table_name='" + _lastTableSync[_m0]._tableName + "' and command_mode=1 ";
                                                                                break;
                                                                            default:
                                                                                _sql = "select  distinct guid from sync_send_data where branch_code='" + this._syncBranchCode + "' and table_name='" + _lastTableSync[_m0]._tableName + "' and command_mode=1 limit " + _limitReceiveRecord.ToString();
                                                                                break;

                                                                        }

                                                                        _sendDataTable1 = this._datacenterFrameWork._query(_centerDatabase, _sql).Tables[0];
                                                                    }
                                                                    catch
                                                                    {
                                                                    }

                                                                    if (_sendDataTable1 != null)
                                                                    {
                                                                        if (_sendDataTable1.Rows.Count == 0)
                                                                        {
                                                                            break;
                                                                        }

                                                                        StringBuilder _queryText = new StringBuilder();
                                                                        for (int _r = 0; _r < _sendDataTable1.Rows.Count; _r++)
                                                                        {
                                                                            if (_r != 0)
                                                                            {
                                                                                _queryText.Append(",");
                                                                            }
                                                                            _queryText.Append("'" + _sendDataTable1.Rows[_r][0].ToString() + "'");
                                                                        }

                                                                        DataTable _t = null;
                                                                        try
                                                                        {
                                                                            // Center rows are read through the select that
                                                                            // substitutes defaults, as in the type-1 branch.
                                                                            _t = _datacenterFrameWork._query(_centerDatabase, "select " + _fieldSubSelectName.ToString() + ",guid from " + _lastTableSync[_m0]._tableName + " where guid in (" + _queryText.ToString() + ")").Tables[0];
                                                                        }
                                                                        catch
                                                                        {
                                                                        }
                                                                        if (_t != null)
                                                                        {
                                                                            DataTable _clientSelect = null;
                                                                            try
                                                                            {
                                                                                _clientSelect = _clientFrameWork._query(_clientDatabase, "select " + _fieldSelectName.ToString() + ",guid from " + _lastTableSync[_m0]._tableName + " where guid in (" + _queryText.ToString() + ")").Tables[0];
                                                                            }
                                                                            catch
                                                                            {
                                                                            }

                                                                            if (_clientSelect != null)
                                                                            {
                                                                                StringBuilder _fullQuery = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");

                                                                                for (int _r = 0; _r < _t.Rows.Count; _r++)
                                                                                {
                                                                                    StringBuilder _query = new StringBuilder();
                                                                                    string _guid = _t.Rows[_r]["guid"].ToString();
                                                                                    // Client rows that already exist are updated and the
                                                                                    // others are inserted, as in the type-1 branch.
                                                                                    if (_clientSelect.Rows.Count > 0 && _clientSelect.Select("guid='" + _guid + "'").Length > 0)
                                                                                    {
                                                                                        _query.Append("update " + _lastTableSync[_m0]._tableName + " set ");
                                                                                        for (int _c = 0; _c < _fieldListTo.Count; _c++)
                                                                                        {
                                                                                            if (_c != 0)
                                                                                            {
                                                                                                _query.Append(",");
                                                                                            }
                                                                                            _query.Append(_fieldListTo[_c]._fieldNameForInsertUpdate + "=");
                                                                                            switch (_fieldListTo[_c]._fieldType.ToLower())
                                                                                            {
                                                                                                case "bytea":
                                                                                                case "image":
                                                                                                    string _value = _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString();
                                                                                                    _query.Append("decode('" + _value + "','base64')");
                                                                                                    break;
                                                                                                case "uuid":
                                                                                                case "uniqueidentifier":
                                                                                                case "varchar":
                                                                                                case "char":
                                                                                                    string _defaultValue = (_fieldListTo[_c]._fieldDefaultValue.Length > 0) ? _fieldListTo[_c]._fieldDefaultValue : _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                    // An empty guid_code is written as null rather than
                                                                                                    // as an empty string.
                                                                                                    if (_fieldListTo[_c]._fieldNameForInsertUpdate.Equals("guid_code") && _defaultValue.Length == 0)
                                                                                                    {
                                                                                                        _query.Append("null");
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        _query.Append("'" + _defaultValue + "'");
                                                                                                    }
                                                                                                    break;
                                                                                                case "date":
                                                                                                case "datetime":
                                                                                                case "smalldatetime":
                                                                                                case "timestamp":
                                                                                                    string _valueDate = (_fieldListTo[_c]._fieldDefaultValue.Length > 0) ? _fieldListTo[_c]._fieldDefaultValue : _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                    _query.Append((_valueDate.Length == 0 ? "null" : ("'" + _valueDate + "'")));
                                                                                                    break;
                                                                                                default:
                                                                                                    string _value1 = (_fieldListTo[_c]._fieldDefaultValue.Length > 0) ? _fieldListTo[_c]._fieldDefaultValue : _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                    _query.Append((_value1.Length == 0 ? "0" : _value1.ToString()));
                                                                                                    break;
                                                                                            }
                                                                                        }
                                                                                        // Setting is_sync_in marks the write as coming from
                                                                                        // the center. The type-3 PostgreSQL trigger then
                                                                                        // sets send_success to true and clears is_sync_in,
                                                                                        // so the row is not pushed back.
                                                                                        _query.Append(", is_sync_in=" + _updateSuccessValue + " ");
                                                                                        _query.Append(" where guid='" + _guid + "'");
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // Inserts carry is_sync_in as well, with the same
                                                                                        // effect through the insert branch of that trigger.
                                                                                        _query.Append("insert into " + _lastTableSync[_m0]._tableName + " (" + _fieldWriteName + ",guid,is_sync_in) values (");
                                                                                        for (int _c = 0; _c < _fieldListTo.Count; _c++)
                                                                                        {
                                                                                            if (_c != 0)
                                                                                            {
                                                                                                _query.Append(",");
                                                                                            }
                                                                                            switch (_fieldListTo[_c]._fieldType.ToLower())
                                                                                            {
                                                                                                case "bytea":
                                                                                                case "image":
                                                                                                    string _value = _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString();
                                                                                                    _query.Append("decode('" + _value + "','base64')");
                                                                                                    break;
                                                                                                case "uuid":
                                                                                                case "uniqueidentifier":
                                                                                                case "varchar":
                                                                                                case "char":
                                                                                                    string _defaultValue = (_fieldListTo[_c]._fieldDefaultValue.Length > 0) ? _fieldListTo[_c]._fieldDefaultValue : _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                    if (_fieldListTo[_c]._fieldNameForInsertUpdate.Equals("guid_code") && _defaultValue.Length == 0)
                                                                                                    {
                                                                                                        _query.Append("null");
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        _query.Append("'" + _defaultValue + "'");
                                                                                                    }
                                                                                                    break;
                                                                                                case "date":
                                                                                                case "datetime":
                                                                                                case "smalldatetime":
                                                                                                case "timestamp":
                                                                                                    string _valueDate = (_fieldListTo[_c]._fieldDefaultValue.Length > 0) ? _fieldListTo[_c]._fieldDefaultValue : _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                    _query.Append((_valueDate.Length == 0 ? "null" : ("'" + _valueDate + "'")));
                                                                                                    break;
                                                                                                default:
                                                                                                    string _value1 = (_fieldListTo[_c]._fieldDefaultValue.Length > 0) ? _fieldListTo[_c]._fieldDefaultValue : _t.Rows[_r][_fieldListTo[_c]._fieldNameForInsertUpdate].ToString().Replace("'", "''");
                                                                                                    _query.Append((_value1.Length == 0 ? "0" : _value1.ToString()));
                                                                                                    break;
                                                                                            }
                                                                                        }
                                                                                        _query.Append(",'" + _guid + "', " + _updateSuccessValue + ")");
                                                                                    }

                                                                                    _fullQuery.Append(MyLib._myUtil._convertTextToXmlForQuery(_query.ToString()));
                                                                                }

                                                                                _fullQuery.Append("</node>");
                                                                                // The batch is applied at the client in one call,
                                                                                // and the command_mode=1 queue rows are removed only
                                                                                // on success.
                                                                                string _resultString = _clientFrameWork._queryList(_clientDatabase, _fullQuery.ToString());
                                                                                if (_resultString.Length == 0)
                                                                                {
                                                                                    _resultString = this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, "delete from sync_send_data where branch_code='" + this._syncBranchCode + "' and command_mode=1 and guid in  (" + _queryText.ToString() + ")");
                                                                                    if (_resultString.Length != 0)
                                                                                    {
                                                                                        this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                                                                                        _syncDataActive = false;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                                                                                    _syncDataActive = false;
                                                                                }
                                                                                _clientSelect.Dispose();
                                                                                _clientSelect = null;
                                                                            }
                                                                        }
                                                                        _sendDataTable1.Dispose();
                                                                        _sendDataTable1 = null;
                                                                        _t.Dispose();
                                                                        _t = null;
                                                                    }
                                                                }
                                                            }
                                                            _fieldListFromCenter.Dispose();
                                                            _fieldListFromCenter = null;
                                                            _fieldListFromClient.Dispose();
                                                            _fieldListFromClient = null;
                                                        }
                                                    }

                                                    sendDataCountDataSet.Dispose();
                                                    sendDataCountDataSet = null;
                                                    // Recorded client deletions are pushed next. Unlike
                                                    // type 2, a failed read is swallowed and the push
                                                    // goes on.
                                                    DataTable _deleteDataTable1 = null;
                                                    try
                                                    {
                                                        _deleteDataTable1 = _clientFrameWork._query(_clientDatabase, "select guid from guid_delete where table_name='" + _lastTableSync[_m0]._tableName + "'").Tables[0];
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    if (_deleteDataTable1 != null)
                                                    {
                                                        StringBuilder guidText = new StringBuilder();
                                                        for (int _r = 0; _r < _deleteDataTable1.Rows.Count; _r++)
                                                        {
                                                            if (guidText.Length > 0)
                                                            {
                                                                guidText.Append(",");
                                                            }
                                                            guidText.Append("'" + _deleteDataTable1.Rows[_r][0].ToString() + "'");
                                                        }
                                                        _deleteDataTable1.Dispose();
                                                        _deleteDataTable1 = null;
                                                        if (guidText.Length > 0)
                                                        {
                                                            // The center rows are deleted first, and guid_delete
                                                            // is cleared only when that succeeded.
                                                            string _resultText = this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, "delete from " + _tableNameSync + " where guid in (" + guidText.ToString() + ")");
                                                            if (_resultText.Length == 0)
                                                            {
                                                                this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, "delete from guid_delete where guid in (" + guidText.ToString() + ")");
                                                            }
                                                        }

                                                        // A reset request here updates the whole client
                                                        // table in one statement rather than in roworder
                                                        // windows.
                                                        DataSet resetReceiveDataTable1 = this._datacenterFrameWork._query(_centerDatabase, "select * from sync_reset_receive_data where branch_code='" + this._syncBranchCode.ToLower() + "' and table_name='" + _lastTableSync[_m0]._tableName + "' ");
                                                        if (resetReceiveDataTable1.Tables.Count > 0)
                                                        {
                                                            if (resetReceiveDataTable1.Tables[0].Rows.Count > 0)
                                                            {
                                                                if (resetReceiveDataTable1.Tables[0].Rows[0]["table_name"].ToString().Equals(_lastTableSync[_m0]._tableName))
                                                                {
                                                                    string _falseValue = "false";
                                                                    switch (_clientDatabaseType)
                                                                    {
                                                                        case MyLib._myGlobal._databaseType.SqlServer2000:
                                                                        case MyLib._myGlobal._databaseType.MsSqlServer:
                                                                            _falseValue = "0";
                                                                            break;
                                                                        default:
                                                                            _falseValue = "false";
                                                                            break;
                                                                    }

                                                                    // Every client row becomes unsent, and the request
                                                                    // is removed only if that succeeded.
                                                                    string _resultString = this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, "update " + _lastTableSync[_m0]._tableName + " set send_success=" + _falseValue);
                                                                    if (_resultString.Length == 0)
                                                                    {
                                                                        this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, "delete from sync_reset_receive_data where branch_code='" + this._syncBranchCode.ToLower() + "' and table_name='" + _lastTableSync[_m0]._tableName + "' ");
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // หาสนาม จาก client
                                                        List<_syncFieldListStruct> _fieldList = new List<_syncFieldListStruct>();
                                                        // The same client-schema field list as in the type-2
                                                        // branch.
                                                        string _schemaText = this._clientFrameWork._getSchemaTable(_clientDatabase, _lastTableSync[_m0]._tableName);
                                                        XmlDocument _d = new XmlDocument();
                                                        _d.LoadXml(_schemaText);
                                                        _d.DocumentElement.Normalize();
                                                        XmlNodeList _datail = _d.DocumentElement.GetElementsByTagName("detail");

                                                        for (int _r = 0; _r < _datail.Count; _r++)
                                                        {
                                                            XmlNode _node = _datail.Item(_r);
                                                            if (_node.NodeType == XmlNodeType.Element)
                                                            {
                                                                XmlElement _e = (XmlElement)_node;
                                                                if (_lastTableSync[_m0]._tableName.ToLower().Equals(_e.GetAttribute("table_name").ToLower()))
                                                                {
                                                                    string _typeCommand = _e.GetAttribute("type").ToLower();
                                                                    if (_typeCommand.Equals("varchar") ||
                                                                        _typeCommand.Equals("date") ||
                                                                        _typeCommand.Equals("datetime") ||
                                                                        _typeCommand.Equals("timestamp") ||
                                                                        _typeCommand.Equals("smalldatetime") ||
                                                                        _typeCommand.Equals("int") ||
                                                                        _typeCommand.Equals("int2") ||
                                                                        _typeCommand.Equals("int4") ||
                                                                        _typeCommand.Equals("int8") ||
                                                                        _typeCommand.Equals("char") ||
                                                                        _typeCommand.Equals("uniqueidentifier") ||
                                                                        _typeCommand.Equals("uuid") ||
                                                                        _typeCommand.Equals("bool") ||
                                                                        _typeCommand.Equals("numeric") ||
                                                                        _typeCommand.Equals("decimal") ||
                                                                        _typeCommand.Equals("bytea") ||
                                                                        _typeCommand.Equals("image") ||
                                                                        _typeCommand.Equals("float8"))
                                                                    {
                                                                        string _fieldName = _e.GetAttribute("column_name").ToLower();
                                                                        // กำหนดให้ tag send_success field ไม่ส่งไปยัง center.
                                                                        if (!_fieldName.Equals("send_success") && !_fieldName.Equals("is_sync_in"))
                                                                        {
                                                                            _syncFieldListStruct _ff = new _syncFieldListStruct();
                                                                            _ff._fieldNameForInsertUpdate = _fieldName;
                                                                            if (_typeCommand.Equals("bytea") || _typeCommand.Equals("image"))
                                                                            {
                                                                                _ff._fieldNameForSelect = "encode(" + _fieldName + ",'base64') as " + _fieldName;
                                                                                _limitReceiveRecord = 10;
                                                                                _limitSendRecord = 10;
                                                                            }
                                                                            else
                                                                            {
                                                                                _ff._fieldNameForSelect = _fieldName;
                                                                            }
                                                                            _ff._fieldType = _typeCommand;
                                                                            _fieldList.Add(_ff);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        StringBuilder _fieldWriteName = new StringBuilder();
                                                        StringBuilder _fieldSelectName = new StringBuilder();

                                                        for (int _kk = 0; _kk < _fieldList.Count; _kk++)
                                                        {
                                                            if (_fieldSelectName.Length > 0)
                                                            {
                                                                _fieldSelectName.Append(",");
                                                                _fieldWriteName.Append(",");
                                                            }
                                                            _fieldSelectName.Append(_fieldList[_kk]._fieldNameForSelect);
                                                            _fieldWriteName.Append(_fieldList[_kk]._fieldNameForInsertUpdate);
                                                        }

                                                        // หาข้อมูลที่จะ sync ไป center
                                                        while (_syncDataActive == true)
                                                        {
                                                            // Reads a batch of unsent rows and keeps both flag
                                                            // literals, so a failed send can be undone.
                                                            DataTable sendDataTable = null;
                                                            string _sendSuccessValue = "true";
                                                            string _sendUnSuccessValue = "false";
                                                            try
                                                            {
                                                                switch (_clientDatabaseType)
                                                                {
                                                                    case MyLib._myGlobal._databaseType.MsSqlServer:
                                                                    case MyLib._myGlobal._databaseType.SqlServer2000:
                                                                        sendDataTable = _clientFrameWork._query(_clientDatabase, "select top " + _limitSendRecord.ToString() + " " + _fieldSelectName + " from " + _lastTableSync[_m0]._tableName + " where coalesce(send_success, 0)=0 ").Tables[0];
                                                                        _sendSuccessValue = "1";
                                                                        _sendUnSuccessValue = "0";
                                                                        break;
                                                                    default:
                                                                        sendDataTable = _clientFrameWork._query(_clientDatabase, "select " + _fieldSelectName + " from " + _lastTableSync[_m0]._tableName + " where send_success=false limit " + _limitSendRecord.ToString()).Tables[0];
                                                                        _sendSuccessValue = "true";
                                                                        _sendUnSuccessValue = "false";
                                                                        break;
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                _syncDataActive = false;
                                                            }
                                                            if (sendDataTable != null)
                                                            {
                                                                if (sendDataTable.Rows.Count == 0)
                                                                {
                                                                    break;
                                                                }

                                                                // Guid list used to ask the center which of these
                                                                // rows it already holds.
                                                                StringBuilder _sendGuidText = new StringBuilder();
                                                                for (int _r = 0; _r < sendDataTable.Rows.Count; _r++)
                                                                {
                                                                    if (_sendGuidText.Length > 0)
                                                                    {
                                                                        _sendGuidText.Append(",");
                                                                    }
                                                                    _sendGuidText.Append("'" + sendDataTable.Rows[_r]["guid"].ToString() + "'");
                                                                }

                                                                DataTable sendDFromCenter = null;
                                                                try
                                                                {
                                                                    // A failure here is written only to the console, and
                                                                    // it stops the loop.
                                                                    sendDFromCenter = _datacenterFrameWork._query(_centerDatabase, "select guid from " + _lastTableSync[_m0]._tableName + " where guid in (" + _sendGuidText.ToString() + ") ").Tables[0];
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    Console.WriteLine(ex.Message.ToString());
                                                                    _syncDataActive = false;
                                                                }
                                                                if (sendDFromCenter != null)
                                                                {
                                                                    StringBuilder _fullQueryUpdateInsert = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");

                                                                    StringBuilder guidText1 = new StringBuilder();
                                                                    StringBuilder _queryBody = new StringBuilder();
                                                                    for (int _r = 0; _r < sendDataTable.Rows.Count; _r++)
                                                                    {
                                                                        if (_r != 0)
                                                                        {
                                                                            guidText1.Append(",");
                                                                        }
                                                                        guidText1.Append("'" + sendDataTable.Rows[_r]["guid"].ToString() + "'");
                                                                        string _guid = sendDataTable.Rows[_r]["guid"].ToString();
                                                                        // Each row is flagged sent on the client, with
                                                                        // is_sync_in set, before its center statement is
                                                                        // even built. Through the type-3 trigger this keeps
                                                                        // send_success true on PostgreSQL. The result is not
                                                                        // checked, and a failed batch later turns the flag
                                                                        // back.
                                                                        this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, "update " + _lastTableSync[_m0]._tableName + " set send_success=" + _sendSuccessValue + ",is_sync_in=" + _updateSuccessValue + " where guid = '" + _guid + "' ");
                                                                        // ค้นหาในข้อมูลจาก center หากมีอยู่แล้วให้ใช้คำสั่ง update เพื่อเลี่ยง violate primary key หรือ duplicate values
                                                                        if (sendDFromCenter.Rows.Count > 0 && sendDFromCenter.Select("guid='" + _guid + "'").Length > 0)
                                                                        {
                                                                            // หา sql ปรับปรุงข้อมูล
                                                                            StringBuilder _subQuery = new StringBuilder();
                                                                            // The update writes every client column by position
                                                                            // z. The positions match _fieldList because the
                                                                            // select list was built from that list.
                                                                            _subQuery.Append("update " + _lastTableSync[_m0]._tableName + " set ");
                                                                            for (int z = 0; z < _fieldList.Count; z++)
                                                                            {
                                                                                if (z != 0)
                                                                                {
                                                                                    _subQuery.Append(",");
                                                                                }
                                                                                _subQuery.Append(_fieldList[z]._fieldNameForInsertUpdate + "=");
                                                                                switch (_fieldList[z]._fieldType.ToLower())
                                                                                {
                                                                                    case "bytea":
                                                                                    case "image":
                                                                                        string _value = sendDataTable.Rows[_r][z].ToString();
                                                                                        _subQuery.Append("decode('" + _value + "','base64')");
                                                                                        break;
                                                                                    case "uuid":
                                                                                    case "uniqueidentifier":
                                                                                    case "varchar":
                                                                                    case "char":
                                                                                        // An empty guid_code becomes null; other text is
                                                                                        // quoted with single quotes doubled.
                                                                                        string _defaultValue = sendDataTable.Rows[_r][z].ToString().Replace("'", "''");
                                                                                        if (_fieldList[z]._fieldNameForInsertUpdate.Equals("guid_code") && _defaultValue.Length == 0)
                                                                                        {
                                                                                            _subQuery.Append("null");
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            _subQuery.Append("'" + _defaultValue + "'");
                                                                                        }
                                                                                        break;
                                                                                    case "date":
                                                                                    case "datetime":
                                                                                    case "smalldatetime":
                                                                                    case "timestamp":
                                                                                        string _valueDate = sendDataTable.Rows[_r][z].ToString().Replace("'", "''");
                                                                                        _subQuery.Append((_valueDate.Length == 0 ? "null" : ("'" + _valueDate + "'")));
                                                                                        break;
                                                                                    default:
                                                                                        string _value1 = sendDataTable.Rows[_r][z].ToString().Replace("'", "''");
                                                                                        _subQuery.Append((_value1.Length == 0 ? "0" : _value1.ToString()));
                                                                                        break;
                                                                                }
                                                                            }
                                                                            // branch_sync is stamped with this branch code on
                                                                            // updates as well.
                                                                            _subQuery.Append(",branch_sync='" + this._syncBranchCode + "'");
                                                                            _subQuery.Append(" where guid='" + _guid + "'");
                                                                            _queryBody.Append(MyLib._myUtil._convertTextToXmlForQuery(_subQuery.ToString()));
                                                                        }
                                                                        else
                                                                        {
                                                                            // ไม่พบข้อมูล ก็ insert
                                                                            StringBuilder _fieldUpdateInsert = new StringBuilder();
                                                                            // Rows the center lacks become inserts, in the same
                                                                            // column order as _fieldWriteName.
                                                                            for (int _c = 0; _c < _fieldList.Count; _c++)
                                                                            {
                                                                                if (_c != 0)
                                                                                {
                                                                                    _fieldUpdateInsert.Append(",");
                                                                                }
                                                                                switch (_fieldList[_c]._fieldType.ToLower())
                                                                                {
                                                                                    case "bytea":
                                                                                    case "image":
                                                                                        string _value = sendDataTable.Rows[_r][_c].ToString();
                                                                                        _fieldUpdateInsert.Append("decode('" + _value + "','base64')");
                                                                                        break;
                                                                                    case "uuid":
                                                                                    case "uniqueidentifier":
                                                                                    case "varchar":
                                                                                    case "char":
                                                                                        string _defaultValue = sendDataTable.Rows[_r][_c].ToString().Replace("'", "''");
                                                                                        if (_fieldList[_c]._fieldNameForInsertUpdate.Equals("guid_code") && _defaultValue.Length == 0)
                                                                                        {
                                                                                            _fieldUpdateInsert.Append("null");
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            _fieldUpdateInsert.Append("'" + _defaultValue + "'");
                                                                                        }
                                                                                        break;
                                                                                    case "date":
                                                                                    case "datetime":
                                                                                    case "smalldatetime":
                                                                                    case "timestamp":
                                                                                        string _valueDate = sendDataTable.Rows[_r][_c].ToString().Replace("'", "''");
                                                                                        _fieldUpdateInsert.Append((_valueDate.Length == 0 ? "null" : ("'" + _valueDate + "'")));
                                                                                        break;
                                                                                    default:
                                                                                        string _value1 = sendDataTable.Rows[_r][_c].ToString().Replace("'", "''");
                                                                                        _fieldUpdateInsert.Append((_value1.Length == 0 ? "0" : _value1.ToString()));
                                                                                        break;
                                                                                }
                                                                            }
                                                                            // branch_sync comes first in both the column list
                                                                            // and the values, matching the order of the
                                                                            // statement text.
                                                                            _queryBody.Append(MyLib._myUtil._convertTextToXmlForQuery("insert into " + _lastTableSync[_m0]._tableName + " (branch_sync," + _fieldWriteName + ") values ('" + this._syncBranchCode + "'," + _fieldUpdateInsert.ToString() + ")"));
                                                                        }
                                                                    }

                                                                    _fullQueryUpdateInsert.Append(_queryBody.ToString());
                                                                    _fullQueryUpdateInsert.Append("</node>");
                                                                    // The whole update and insert batch goes to the
                                                                    // center in one _queryList call.
                                                                    string _resultString = this._datacenterFrameWork._queryList(this._centerDatabase, _fullQueryUpdateInsert.ToString());
                                                                    if (_resultString.Length == 0)
                                                                    {
                                                                        // The same point balance refresh as in type 2, run
                                                                        // after ic_trans rows arrive.
                                                                        if (_g.g._companyProfile._use_point_center == true)
                                                                        {
                                                                            if (_lastTableSync[_m0]._tableName == _g.d.ic_trans._table)
                                                                            {
                                                                                string _query3 = NorreRel._posProcess._processPointBalanceQuery("", "", "", true);
                                                                                this._datacenterFrameWork._queryInsertOrUpdate(_centerDatabase, _query3);
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);

                                                                        // On failure, the rows flagged sent above are turned
                                                                        // back to unsent so they are sent again. The error
                                                                        // is logged before and after this step, and the loop
                                                                        // stops.
                                                                        _resultString = this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, "update " + _lastTableSync[_m0]._tableName + " set send_success=" + _sendUnSuccessValue + " where guid in  (" + guidText1.ToString() + ")");
                                                                        if (_resultString.Length != 0)
                                                                        {
                                                                            this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                                                                            _syncDataActive = false;
                                                                        }

                                                                        this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                                                                        _syncDataActive = false;
                                                                    }
                                                                }

                                                                sendDataTable.Dispose();
                                                                sendDataTable = null;
                                                            }
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                    _dt.Dispose();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception ends this mode pass. The flag is cleared, and the message,
                        // stack trace, mode number and table name are logged before the next mode
                        // starts.
                        this._syncDataActive = false;
                        this._syncLog(_datacenterFrameWork, ex.Message.ToString() + ":" + ex.StackTrace.ToString() + " , Mode : " + _m.ToString() + ", Table Process : " + _processText, _centerDatabaseType);
                    }
                }
            }
        }

        /// <summary>
        /// Has an empty body, so calling it returns at once.
        /// </summary>
        public void _processSyncIn()
        {

        }

        #region _processDeleteTable
        /// <summary>
        /// Pushes this table's client deletions to the center in rounds of _limitRecordForDelete
        /// guids, until guid_delete holds none for the table. The first error is logged and ends
        /// the loop, leaving the remaining deletions for a later call.
        /// </summary>
        void _doDeleteSync(string tableNameSync)
        {
            while (true)
            {
                try
                {
                    // Stops when guid_delete has no rows for the table. For example, 2500 pending
                    // rows take three rounds of 1000, 1000 and 500.
                    if (MyLib._myGlobal._intPhase(_clientFrameWork._query(_clientDatabase, "select count(guid) from guid_delete where table_name='" + tableNameSync + "'").Tables[0].Rows[0][0].ToString()) == 0)
                    {
                        break;
                    }
                    string _sql = "";
                    switch (_clientDatabaseType)
                    {
                        case MyLib._myGlobal._databaseType.SqlServer2000:
                        case MyLib._myGlobal._databaseType.MsSqlServer:
                            // SQL Server caps the batch with top and PostgreSQL with limit.
                            // String.Format puts the table name in {0} and the limit in {1}.
                            _sql = String.Format("select top {1} guid from guid_delete where table_name='{0}'  ", tableNameSync, _limitRecordForDelete);
                            break;
                        default:
                            _sql = String.Format("select guid from guid_delete where table_name='{0}' limit {1} ", tableNameSync, _limitRecordForDelete);
                            break;

                    }
                    DataTable _deletedDataTable = _clientFrameWork._query(_clientDatabase, _sql).Tables[0];
                    // Builds 'g1','g2' from the selected guids for both delete statements.
                    StringBuilder _guidList = new StringBuilder();
                    for (int _row = 0; _row < _deletedDataTable.Rows.Count; _row++)
                    {
                        if (_guidList.Length > 0)
                        {
                            _guidList.Append(",");
                        }
                        _guidList.Append("'" + _deletedDataTable.Rows[_row][0].ToString() + "'");
                    }
                    // The rows deleted at the client are deleted at the center, then taken off guid_delete.
                    string _resultString = _datacenterFrameWork._queryInsertOrUpdate(_centerDatabase, "delete from " + tableNameSync + " where guid in (" + _guidList.ToString() + ")");
                    // The guid_delete entries are removed only after the center delete succeeded,
                    // and the check below catches a failure at either step.
                    if (_resultString.Length == 0)
                    {
                        _resultString = _clientFrameWork._queryInsertOrUpdate(_clientDatabase, "delete from guid_delete where table_name='" + tableNameSync + "' and guid in (" + _guidList.ToString() + ")");
                    }
                    if (_resultString.Length != 0)
                    {
                        this._syncLog(_datacenterFrameWork, _resultString, _centerDatabaseType);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception is logged together with the text of the guid_delete query and
                    // ends the loop.
                    this._syncLog(_datacenterFrameWork,ex.ToString()+":select guid from guid_delete where table_name='" + tableNameSync + "'", _centerDatabaseType);
                    break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs the push loop like _start, but catches whatever escapes it. The exception is logged
        /// through the two-argument overload, which uses now(), and the method returns, so the loop
        /// stays stopped until it is called again.
        /// </summary>
        public void _processSync()
        {
            try
            {
                _processSyncOut();
            }
            catch (Exception ex)
            {
                _syncLog(this._datacenterFrameWork, ex.ToString());
            }
        }

        /// <summary>
        /// Endless push loop for type-2 tables. For each table it sends deletions first, then
        /// unsent rows in batches, falling back to single-row sends when a batch fails, and pauses
        /// ten seconds before the next table. Exceptions from the table list query or the
        /// access-log insert are not caught here.
        /// </summary>
        public void _processSyncOut()
        {
            while (true)
            {
                // One sync_access_log row per round over all tables.
                _datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase,
                                "insert into " + _g.d.sync_access_log._table +
                                "(" + _g.d.sync_access_log._branch_code + "," + _g.d.sync_access_log._date_time + ") " +
                                "values('" + this._syncBranchCode.ToLower() + "', " + (_centerDatabaseType == MyLib._myGlobal._databaseType.MsSqlServer || _centerDatabaseType == MyLib._myGlobal._databaseType.SqlServer2000 ? "getdate()" : "now()") + ")");

                // Only trans_type 2 tables whose always_sync equals _mode are handled here.
                DataSet _ds = _datacenterFrameWork._query(_centerDatabase, "select table_name,trans_type from sync_table_list where always_sync = " + _mode.ToString() + " and " + _g.d.sync_table_list._trans_type + "=2");
                if ((_ds.Tables.Count > 0))
                {
                    DataTable _dt = _ds.Tables[0];
                    for (int i = 0; i < _dt.Rows.Count; i++)
                    {
                        // Guids parked for the previous table are dropped, so each table starts
                        // with an empty exclusion list.
                        this._exceptGUIDQueue.Clear();
                        #region /* query for foreach */
                        string _tableName = _dt.Rows[i]["table_name"].ToString().ToLower();
                        int _transferType = (int)MyLib._myGlobal._decimalPhase(_dt.Rows[i]["trans_type"].ToString());
                        _syncTableListStruct _t = new _syncTableListStruct();
                        _t._tableName = _tableName;
                        _t._transferType = _transferType;
                        // Deletions recorded in guid_delete reach the center before any row is
                        // sent again.
                        this._doDeleteSync(_tableName);
                        #endregion

                        // Counts unsent rows, using send_success = 0 on SQL Server and = false
                        // otherwise. The schema is read only when this count is above zero.
                        string _sqlCount = string.Format("select count(guid) from {0} where send_success = {1} ", _tableName, (this._clientDatabaseType == MyLib._myGlobal._databaseType.MsSqlServer || this._clientDatabaseType == MyLib._myGlobal._databaseType.SqlServer2000 ? "0" : "false"));
                        if (MyLib._myGlobal._intPhase(_clientFrameWork._query(_clientDatabase, _sqlCount).Tables[0].Rows[0][0].ToString()) > 0)
                        {
                            List<_syncFieldListStruct> _syncFieldListFromClient = new List<_syncFieldListStruct>();

                            // Field list from the client schema XML, built as in _sync but without
                            // lowering the batch size for binary columns.
                            string _schemaText = _clientFrameWork._getSchemaTable(_clientDatabase, _tableName);
                            XmlDocument _d = new XmlDocument();
                            _d.LoadXml(_schemaText);
                            _d.DocumentElement.Normalize();
                            XmlNodeList _datail = _d.DocumentElement.GetElementsByTagName("detail");

                            for (int _r = 0; _r < _datail.Count; _r++)
                            {
                                XmlNode _node = _datail.Item(_r);
                                if (_node.NodeType == XmlNodeType.Element)
                                {
                                    XmlElement _e = (XmlElement)_node;
                                    if (_tableName.ToLower().Equals(_e.GetAttribute("table_name").ToLower()))
                                    {
                                        string _typeCommand = _e.GetAttribute("type").ToLower();
                                        if (_typeCommand.Equals("varchar") ||
                                            _typeCommand.Equals("date") ||
                                            _typeCommand.Equals("datetime") ||
                                            _typeCommand.Equals("timestamp") ||
                                            _typeCommand.Equals("smalldatetime") ||
                                            _typeCommand.Equals("int") ||
                                            _typeCommand.Equals("int2") ||
                                            _typeCommand.Equals("int4") ||
                                            _typeCommand.Equals("int8") ||
                                            _typeCommand.Equals("char") ||
                                            _typeCommand.Equals("uniqueidentifier") ||
                                            _typeCommand.Equals("uuid") ||
                                            _typeCommand.Equals("bool") ||
                                            _typeCommand.Equals("numeric") ||
                                            _typeCommand.Equals("decimal") ||
                                            _typeCommand.Equals("bytea") ||
                                            _typeCommand.Equals("image") ||
                                            _typeCommand.Equals("float8"))
                                        {
                                            string _fieldName = _e.GetAttribute("column_name").ToLower();
                                            // กำหนดให้ tag send_success field ไม่ส่งไปยัง center.
                                            if (!_fieldName.Equals("send_success") && !_fieldName.Equals("is_sync_in"))
                                            {
                                                // Each kept column records its plain name for
                                                // inserts and its select expression, and the
                                                // send_success and is_sync_in columns are left out.
                                                _syncFieldListStruct _ff = new _syncFieldListStruct();
                                                _ff._fieldNameForInsertUpdate = _fieldName;
                                                if (_typeCommand.Equals("bytea") || _typeCommand.Equals("image"))
                                                {
                                                    // Binary columns are selected as base64 text, which
                                                    // _getQueryFromClientData turns back with decode().
                                                    _ff._fieldNameForSelect = "encode(" + _fieldName + ",'base64') as " + _fieldName;
                                                }
                                                else
                                                {
                                                    _ff._fieldNameForSelect = _fieldName;
                                                }
                                                _ff._fieldType = _typeCommand;
                                                _syncFieldListFromClient.Add(_ff);
                                            }
                                        }
                                    }
                                }
                            }
                            // Comma lists in _syncFieldListFromClient order;
                            // _getQueryFromClientData reads row values by the same positions.
                            StringBuilder _fieldWriteName = new StringBuilder();
                            StringBuilder _fieldSelectName = new StringBuilder();
                            for (int _kk = 0; _kk < _syncFieldListFromClient.Count; _kk++)
                            {
                                if (_fieldSelectName.Length > 0)
                                {
                                    _fieldSelectName.Append(",");
                                    _fieldWriteName.Append(",");
                                }
                                _fieldSelectName.Append(_syncFieldListFromClient[_kk]._fieldNameForSelect.ToString());
                                _fieldWriteName.Append(_syncFieldListFromClient[_kk]._fieldNameForInsertUpdate.ToString());
                            }

                            // Batches repeat until the select returns nothing. Rows sent
                            // successfully drop out because their send_success changes, and rows
                            // parked in _exceptGUIDQueue are excluded by guid.
                            while (true)
                            {
                                // Exclusion text such as 'g1','g2', added as and guid not in (...)
                                // only when the queue is not empty.
                                StringBuilder _exceptGUIDText = new StringBuilder();
                                foreach (string _value in this._exceptGUIDQueue)
                                {
                                    if (_exceptGUIDText.Length > 0)
                                    {
                                        _exceptGUIDText.Append(",");
                                    }
                                    _exceptGUIDText.Append("'" + _value + "'");
                                }
                                string _sql = "";
                                switch (_clientDatabaseType)
                                {
                                    case MyLib._myGlobal._databaseType.MsSqlServer:
                                    case MyLib._myGlobal._databaseType.SqlServer2000:
                                        // The field list is joined into the format string before
                                        // String.Format fills in the table {1}, the limit {2} and
                                        // the exclusion {3}.
                                        _sql = string.Format("select top {2} " + _fieldSelectName.ToString() + " from {1} where send_success = 0 {3}", this._syncBranchCode, _tableName, this._limitReceiveRecord, (_exceptGUIDText.Length > 0) ? " and guid not in (" + _exceptGUIDText.ToString() + ") " : "");
                                        break;
                                    default:
                                        _sql = string.Format("select " + _fieldSelectName.ToString() + " from {1} where send_success = false  {3} limit {2} ", this._syncBranchCode, _tableName, this._limitReceiveRecord, (_exceptGUIDText.Length > 0) ? " and guid not in (" + _exceptGUIDText.ToString() + ") " : "");
                                        break;
                                }


                                // An empty result ends this table.
                                DataTable dataTable = _clientFrameWork._query(this._clientDatabase, _sql).Tables[0];
                                if (dataTable.Rows.Count == 0)
                                {
                                    break;
                                }
                                try
                                {
                                    // A batch rejected by the center raises SMLDataSyncException,
                                    // and the same rows are then sent one by one so a single bad
                                    // row does not hold back the others. Any other exception is
                                    // only logged, and the loop goes on.
                                    this._processSyncDataOut(dataTable, _tableName, _syncFieldListFromClient);
                                }
                                catch (SMLDataSyncException _ex)
                                {
                                    Console.WriteLine(_ex.Message);
                                    this._processQueueOut(dataTable, _tableName, _syncFieldListFromClient);
                                }
                                catch (Exception ex)
                                {
                                    _syncLog(this._datacenterFrameWork, ex.Message, this._centerDatabaseType);
                                }
                            }
                        }

                        // Pause of 10000 ms after each table, whether or not it had rows to send.
                        Thread.Sleep(this._sleepThreadBeforeSyncNextTable);
                    }
                }
            }
        }

        /// <summary>
        /// Turns one client row into the values part of an insert, reading column i of the row for
        /// field i, so the row's columns must be in fieldList order. A null cell reads as empty
        /// text. For example, code varchar O'Neil, qty numeric empty, doc_date date empty and pic
        /// bytea abc give 'O''Neil',0,null,decode('abc','base64').
        /// </summary>
        private string _getQueryFromClientData(DataRow row, List<_syncFieldListStruct> fieldList)
        {
            StringBuilder _x = new StringBuilder();
            for (int i = 0; i < fieldList.Count; i++)
            {
                if (i != 0)
                {
                    _x.Append(",");
                }
                // The type name is lowercased before matching. Types that are not listed, such as
                // int4, numeric or bool, are written as their text without quotes.
                switch (fieldList[i]._fieldType.ToLower())
                {
                    case "image":
                    case "bytea":
                        // Binary values are expected to be base64 text already, from the encode()
                        // in the select, and are not escaped.
                        string _value = row[i].ToString();
                        _x.Append("decode('" + _value + "','base64')");
                        break;
                    case "uniqueidentifier":
                    case "uuid":
                    case "varchar":
                    case "char":
                        // Text and uuid values are quoted with single quotes doubled, and no
                        // default is applied on this path.
                        string _defaultValue = (row[i].ToString()).Replace("'", "''");
                        _x.Append("'" + _defaultValue + "'");
                        break;
                    case "date":
                    case "datetime":
                    case "smalldatetime":
                    case "timestamp":
                        // An empty date becomes null, so the insert never receives ''.
                        string _valueDate = (row[i].ToString()).Replace("'", "''");
                        _x.Append((_valueDate.Length == 0 ? "null" : ("'" + _valueDate + "'")));
                        break;
                    default:
                        string _value1 = (row[i].ToString()).Replace("'", "''");
                        // Numbers and other types that come out empty become 0.
                        _x.Append((_value1.Length == 0 ? "0" : _value1.ToString()));
                        break;
                }
            }
            return _x.ToString();
        }
        /// <summary>
        /// Sends one batch to the center as a single _queryList call that deletes the batch guids
        /// and re-inserts every row with this branch's code, then flags the rows sent on the
        /// client. A center failure is logged and thrown as SMLDataSyncException for
        /// _processSyncOut to handle. A failure of the client update is logged and clears
        /// _syncDataActive.
        /// </summary>
        private void _processSyncDataOut(DataTable dataTable, string tableName, List<_syncFieldListStruct> fieldList)
        {

            // Notifies listeners once per batch, passing ":::" where _processQueueOut passes a
            // guid.
            if (this.onProcess !=null)
            {
                onProcess(new processEvent(tableName, ":::"));
            }

            StringBuilder _fieldWriteName = new StringBuilder();
            StringBuilder _fieldSelectName = new StringBuilder();

            for (int _kk = 0; _kk < fieldList.Count; _kk++)
            {
                if (_fieldSelectName.Length > 0)
                {
                    _fieldSelectName.Append(",");
                    _fieldWriteName.Append(",");
                }
                _fieldSelectName.Append(fieldList[_kk]._fieldNameForSelect);
                _fieldWriteName.Append(fieldList[_kk]._fieldNameForInsertUpdate);
            }
            StringBuilder header = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");

            StringBuilder guidText = new StringBuilder();
            StringBuilder _fullText = new StringBuilder();
            // เตรียมฟิล์ด

            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                if (i != 0)
                {
                    guidText.Append(",");
                }
                // Guids are collected in row order as 'g1','g2' for the delete and for the client
                // update.
                guidText.Append("'" + dataTable.Rows[i]["guid"].ToString() + "'");
                string _defaultValue = this._getQueryFromClientData(dataTable.Rows[i], fieldList);
                // Each row becomes an insert with branch_sync set to this branch and its values in
                // fieldList order.
                _fullText.Append(MyLib._myUtil._convertTextToXmlForQuery(string.Format("insert into {0} (branch_sync,{1}) values ('{2}',{3})", tableName, _fieldWriteName, this._syncBranchCode, _defaultValue)));
            }

            // The delete is placed before the inserts, so rows already at the center are replaced
            // rather than duplicated.
            header.Append(MyLib._myUtil._convertTextToXmlForQuery(string.Format("delete from {0} where guid in ({1}) ", tableName, guidText.ToString())));
            header.Append(_fullText.ToString());
            header.Append("</node>");
            string _resultString = this._datacenterFrameWork._queryList(_centerDatabase, header.ToString());
            if (_resultString.Length == 0)
            {
                // Only after the center accepted the batch are the client rows flagged with
                // _updateSuccessValue.
                _resultString = this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, string.Format("update {0} set send_success={1} where guid in ({2}) ", tableName, this._updateSuccessValue, guidText.ToString()));
                if (_resultString.Length != 0)
                {
                    _syncLog(this._datacenterFrameWork, _resultString, this._centerDatabaseType);
                    _syncDataActive = false;
                }
            }
            else
            {
                _syncLog(_datacenterFrameWork, _resultString, this._centerDatabaseType);
                // The exception is thrown after logging, so the caller's fallback starts only
                // after the ten-second pause inside _syncLog.
                throw (new SMLDataSyncException(_resultString));
            }
        }

        /// <summary>
        /// Fallback path for a failed batch. Each row is sent to the center on its own as a delete
        /// followed by an insert, and flagged sent on the client when accepted. A row the center
        /// rejects goes into _exceptGUIDQueue, so _processSyncOut leaves it out of later batches
        /// for this table. With 1000 rows and 3 rejected, 997 are flagged sent and 3 wait for the
        /// next round, each rejection also costing the ten-second log pause.
        /// </summary>
        private void _processQueueOut(DataTable dataTable, string tableName, List<_syncFieldListStruct> fieldList)
        {
            StringBuilder _fieldWriteName = new StringBuilder();
            StringBuilder _fieldSelectName = new StringBuilder();

            for (int _kk = 0; _kk < fieldList.Count; _kk++)
            {
                if (_fieldSelectName.Length > 0)
                {
                    _fieldSelectName.Append(",");
                    _fieldWriteName.Append(",");
                }
                _fieldSelectName.Append(fieldList[_kk]._fieldNameForSelect);
                _fieldWriteName.Append(fieldList[_kk]._fieldNameForInsertUpdate);
            }

            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                StringBuilder header = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
                StringBuilder _guidText = new StringBuilder();
                // เตรียมฟิล์ด
                string _guid = dataTable.Rows[i]["guid"].ToString();

                // One event per row, carrying its guid.
                if (onProcess !=null)
                {
                    onProcess(new processEvent(tableName, _guid));
                }

                string _defaultValue = this._getQueryFromClientData(dataTable.Rows[i], fieldList);
                _guidText.Append(MyLib._myUtil._convertTextToXmlForQuery(string.Format("insert into {0} (branch_sync,{1}) values ('{2}',{3})", tableName, _fieldWriteName, this._syncBranchCode, _defaultValue)));
                // Each row gets its own batch: a delete of its guid first, then its insert.
                header.Append(MyLib._myUtil._convertTextToXmlForQuery(string.Format("delete from {0} where guid='{1}' ", tableName, _guid)));
                header.Append(_guidText.ToString());
                header.Append("</node>");
                string _resultString = this._datacenterFrameWork._queryList(_centerDatabase, header.ToString());
                if (_resultString.Length == 0)
                {
                    // The client row is flagged sent only after its center write succeeded.
                    _resultString = this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, string.Format("update {0} set send_success={1} where guid='{2}' ", tableName, this._updateSuccessValue, _guid));
                    if (_resultString.Length != 0)
                    {
                        _syncLog(this._datacenterFrameWork, _resultString, this._centerDatabaseType);
                        _syncDataActive = false;

                    }
                }
                else
                {
                    // Queuing the guid keeps the caller's next select from returning this row
                    // again.
                    this._exceptGUIDQueue.Enqueue(_guid);
                    _syncLog(this._datacenterFrameWork, _resultString, this._centerDatabaseType);
                    _syncDataActive = false;
                }
            }
        }

        /// <summary>
        /// Installs the schema the sync loops expect: the client guid_delete table (plus a newid()
        /// function on PostgreSQL), then, for each sync_table_list row matching _mode, the columns,
        /// indexes and triggers for its transfer type. No statement's result is checked, so one
        /// failing statement does not stop the rest.
        /// </summary>
        private void registerSyncScript()
        {
            StringBuilder _query1 = new StringBuilder();
            switch (_clientDatabaseType)
            {
                case MyLib._myGlobal._databaseType.SqlServer2000:
                case MyLib._myGlobal._databaseType.MsSqlServer:
                    _query1 = new StringBuilder();
                    // On SQL Server, guid_delete gets an identity roworder key, and the delete
                    // triggers below fill in table_name and guid.
                    _query1.Append("CREATE TABLE guid_delete \r\n");
                    _query1.Append("( \r\n");
                    _query1.Append("roworder int IDENTITY(1,1) NOT NULL, \r\n");
                    _query1.Append("table_name character varying(100), \r\n");
                    _query1.Append("guid uniqueidentifier, \r\n");
                    _query1.Append("CONSTRAINT roworder_idx PRIMARY KEY (roworder) \r\n");
                    _query1.Append("); \r\n");
                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());
                    break;
                default:
                    _query1 = new StringBuilder();
                    _query1.Append("CREATE OR REPLACE FUNCTION newid() \r\n");
                    _query1.Append("RETURNS uuid AS \r\n");
                    _query1.Append("$BODY$\r\n");
                    // The PostgreSQL newid() returns an md5 of the database, user, time and a
                    // random number, cast to uuid. The client guid columns below use it as their
                    // default.
                    _query1.Append("SELECT CAST(md5(current_database()|| user ||current_timestamp ||random()) as uuid) \r\n");
                    _query1.Append("$BODY$ \r\n");
                    _query1.Append("LANGUAGE sql VOLATILE \r\n");
                    _query1.Append("COST 100; \r\n");
                    _query1.Append("ALTER FUNCTION newid() OWNER TO postgres; \r\n");

                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                    _query1 = new StringBuilder();
                    _query1.Append("CREATE TABLE guid_delete \r\n");
                    _query1.Append("( \r\n");
                    // The PostgreSQL guid_delete uses a serial roworder key and a uuid guid
                    // column.
                    _query1.Append("roworder serial NOT NULL, \r\n");
                    _query1.Append("table_name character varying(100), \r\n");
                    _query1.Append("guid uuid, \r\n");
                    _query1.Append("CONSTRAINT roworder_idx PRIMARY KEY (roworder) \r\n");
                    _query1.Append(") \r\n");
                    _query1.Append("WITH ( \r\n");
                    _query1.Append("OIDS=FALSE \r\n");
                    _query1.Append("); \r\n");
                    _query1.Append("ALTER TABLE guid_delete OWNER TO postgres; \r\n");
                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());
                    break;
            }

            // Reads every table for this _mode, of all transfer types, unlike the per-type queries
            // in the sync loops.
            DataSet _ds = _datacenterFrameWork._query(_centerDatabase, "select table_name,trans_type from sync_table_list where always_sync = " + _mode.ToString());
            if ((_ds.Tables.Count > 0))
            {
                DataTable _dt = _ds.Tables[0];
                for (int i = 0; i < _dt.Rows.Count; i++)
                {
                    #region /* query for foreach */
                    string _tableName = _dt.Rows[i]["table_name"].ToString().ToLower();
                    int _transferType = (int)MyLib._myGlobal._decimalPhase(_dt.Rows[i]["trans_type"].ToString());
                    _syncTableListStruct _t = new _syncTableListStruct();
                    _t._tableName = _tableName;
                    _t._transferType = _transferType;

                    #endregion

                    // Each table is also appended to _tableList.
                    this._tableList.Add(_t);
                    switch (_transferType)
                    {
                        // From datacenter.(ย้ายข้อมูล, แก้ไขข้อมูลจาก data center.)
                        case 1:
                            // Type 1 (center to client): the client needs only an indexed guid
                            // column, so pulled rows can be matched.
                            switch (_clientDatabaseType)
                            {
                                case MyLib._myGlobal._databaseType.SqlServer2000:
                                case MyLib._myGlobal._databaseType.MsSqlServer:
                                    _query1 = new StringBuilder();
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD guid UNIQUEIDENTIFIER default NEWSEQUENTIALID(); ");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("create nonclustered index " + _tableName + "_guid_idx on " + _tableName + " (guid asc);");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());
                                    break;
                                default:
                                    _query1 = new StringBuilder();
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD COLUMN guid uuid");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("CREATE INDEX " + _tableName + "_guid_idx  \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("USING btree \r\n");
                                    _query1.Append("(guid); \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());
                                    break;
                            }
                            break;
                        // send data to center
                        case 2:
                            // Types 2 and 3 add an indexed branch_sync column at the center, which
                            // the push inserts fill with the branch code.
                            switch (_centerDatabaseType)
                            {
                                case MyLib._myGlobal._databaseType.SqlServer2000:
                                case MyLib._myGlobal._databaseType.MsSqlServer:
                                    _query1 = new StringBuilder();
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD branch_sync character varying(100) default ''; ");
                                    this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("create nonclustered index " + _tableName + "_branch_sync_idx on " + _tableName + " (branch_sync asc);");
                                    this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, _query1.ToString());
                                    break;
                                default:
                                    _query1 = new StringBuilder();
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD COLUMN branch_sync varchar(100) DEFAULT ''::character varying");
                                    this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("CREATE INDEX " + _tableName + "_branch_sync_idx  \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("USING btree \r\n");
                                    _query1.Append("(branch_sync); \r\n");
                                    this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, _query1.ToString());
                                    break;
                            }

                            switch (_clientDatabaseType)
                            {
                                case MyLib._myGlobal._databaseType.SqlServer2000:
                                case MyLib._myGlobal._databaseType.MsSqlServer:
                                    _query1 = new StringBuilder();
                                    // SQL Server 2000 gets NEWID() as the guid default; the other
                                    // SQL Server kind gets NEWSEQUENTIALID().
                                    if (_clientDatabaseType == MyLib._myGlobal._databaseType.SqlServer2000)
                                    {
                                        _query1.Append("ALTER TABLE " + _tableName + " ADD guid uniqueidentifier default NEWID();");
                                    }
                                    else
                                    {
                                        _query1.Append("ALTER TABLE " + _tableName + " ADD guid uniqueidentifier default NEWSEQUENTIALID();");
                                    }
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("create nonclustered index " + _tableName + "_guid_idx on " + _tableName + " (guid asc);");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    // send_success starts at 0, so new rows count as unsent.
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD send_success smallint default (0);");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    // The after-delete trigger copies every deleted guid into
                                    // guid_delete. The push loops read that table to delete the
                                    // same rows at the center.
                                    _query1.Append("CREATE TRIGGER  " + _tableName + "_after_delete \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("AFTER DELETE \r\n");
                                    _query1.Append("AS \r\n");
                                    _query1.Append("begin \r\n");
                                    _query1.Append("insert into guid_delete(table_name,guid) \r\n");
                                    _query1.Append("select '" + _tableName + "', i.guid from deleted i \r\n");
                                    _query1.Append("end \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    // Fires after each update. If the statement set send_success
                                    // itself, the trigger returns, which keeps the sync's own
                                    // flagging and also stops its own inner UPDATE from resetting
                                    // again. Otherwise any changed row whose send_success is not 0
                                    // is set back to 0 and will be sent again.
                                    _query1.Append("CREATE TRIGGER  " + _tableName + "_before_update \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("AFTER UPDATE \r\n");
                                    _query1.Append("AS \r\n");
                                    _query1.Append("begin \r\n");
                                    _query1.Append("IF (UPDATE(send_success)) \r\n");
                                    _query1.Append("BEGIN \r\n");
                                    _query1.Append("RETURN \r\n");
                                    _query1.Append("END \r\n");
                                    _query1.Append("UPDATE " + _tableName + " SET send_success = 0 WHERE EXISTS (select i.guid from inserted i WHERE i.guid = " + _tableName + ".guid ) and " + _tableName + ".send_success != 0 \r\n");
                                    _query1.Append("END \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());
                                    break;
                                default:
                                    _query1 = new StringBuilder();
                                    // The PostgreSQL client gets a uuid guid defaulting to
                                    // newid(), an index on it, and a boolean send_success
                                    // defaulting to false.
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD COLUMN guid uuid DEFAULT newid()");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("CREATE INDEX " + _tableName + "_guid_idx  \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("USING btree \r\n");
                                    _query1.Append("(guid); \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD COLUMN send_success boolean DEFAULT false");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    // Row-level function that writes OLD.guid to guid_delete,
                                    // bound by the after-delete trigger below.
                                    _query1.Append("CREATE OR REPLACE FUNCTION " + _tableName + "_after_delete() \r\n");
                                    _query1.Append("RETURNS trigger AS \r\n");
                                    _query1.Append("$BODY$ \r\n");
                                    _query1.Append("BEGIN \r\n");
                                    _query1.Append("insert into guid_delete (table_name,guid) values ('" + _tableName + "',OLD.guid); \r\n");
                                    _query1.Append("RETURN NEW; \r\n");
                                    _query1.Append("END; \r\n");
                                    _query1.Append("$BODY$ \r\n");
                                    _query1.Append("LANGUAGE plpgsql VOLATILE \r\n");
                                    _query1.Append("COST 100; \r\n");
                                    _query1.Append("ALTER FUNCTION " + _tableName + "_after_delete() OWNER TO postgres; \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("CREATE TRIGGER " + _tableName + "_after_delete_trigger \r\n");
                                    _query1.Append("AFTER DELETE \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("FOR EACH ROW \r\n");
                                    _query1.Append("EXECUTE PROCEDURE " + _tableName + "_after_delete(); \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("CREATE OR REPLACE FUNCTION " + _tableName + "_before_update() \r\n");
                                    _query1.Append("RETURNS trigger AS \r\n");
                                    _query1.Append("$BODY$ \r\n");
                                    _query1.Append("BEGIN \r\n");
                                    // Before each update, a row that was sent, or never flagged,
                                    // becomes unsent again, while a row that is still false keeps
                                    // whatever the update sets. For example, the sync setting true
                                    // on a false row stays true, but a user edit on a true row
                                    // turns it false.
                                    _query1.Append("IF OLD.send_success=true or OLD.send_success is null then \r\n");
                                    _query1.Append("NEW.send_success= false;  \r\n");
                                    _query1.Append("END IF; \r\n");
                                    _query1.Append("RETURN NEW; \r\n");
                                    _query1.Append("END; \r\n");
                                    _query1.Append("$BODY$ \r\n");
                                    _query1.Append("LANGUAGE plpgsql VOLATILE \r\n");
                                    _query1.Append("COST 100; \r\n");
                                    _query1.Append("ALTER FUNCTION " + _tableName + "_before_update() OWNER TO postgres; \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    // Binds the function to fire before every row update.
                                    _query1.Append("CREATE TRIGGER " + _tableName + "_before_update_trigger \r\n");
                                    _query1.Append("BEFORE UPDATE \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("FOR EACH ROW \r\n");
                                    _query1.Append("EXECUTE PROCEDURE " + _tableName + "_before_update(); \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());
                                    break;
                            }
                            break;
                        // ส่งข้อมูลขึ้นไป center แบบ อ้างตัวอย่าง เช่น รายชื่อ กลุ่มการผลิต.(ย้ายข้อมูล จากลูก ไป data center.)
                        case 3:
                            switch (_centerDatabaseType)
                            {
                                case MyLib._myGlobal._databaseType.SqlServer2000:
                                case MyLib._myGlobal._databaseType.MsSqlServer:
                                    _query1 = new StringBuilder();
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD branch_sync character varying(100) default ''; ");
                                    this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("create nonclustered index " + _tableName + "_branch_sync_idx on " + _tableName + " (branch_sync asc);");
                                    this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, _query1.ToString());
                                    break;
                                default:
                                    _query1 = new StringBuilder();
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD COLUMN branch_sync varchar(100) DEFAULT ''::character varying");
                                    this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("CREATE INDEX " + _tableName + "_branch_sync_idx  \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("USING btree \r\n");
                                    _query1.Append("(branch_sync); \r\n");
                                    this._datacenterFrameWork._queryInsertOrUpdate(this._centerDatabase, _query1.ToString());
                                    break;
                            }

                            switch (_clientDatabaseType)
                            {
                                case MyLib._myGlobal._databaseType.SqlServer2000:
                                case MyLib._myGlobal._databaseType.MsSqlServer:
                                    _query1 = new StringBuilder();
                                    if (_clientDatabaseType == MyLib._myGlobal._databaseType.SqlServer2000)
                                    {
                                        _query1.Append("ALTER TABLE " + _tableName + " ADD guid uniqueidentifier default NEWID();");
                                    }
                                    else
                                    {
                                        _query1.Append("ALTER TABLE " + _tableName + " ADD guid uniqueidentifier default NEWSEQUENTIALID();");
                                    }
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("create nonclustered index " + _tableName + "_guid_idx on " + _tableName + " (guid asc);");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD send_success smallint default (0);");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    // Type 3 also adds is_sync_in, which the pull path sets when
                                    // it writes rows received from the center.
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD is_sync_in smallint default (0);");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("CREATE TRIGGER  " + _tableName + "_after_delete \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("AFTER DELETE \r\n");
                                    _query1.Append("AS \r\n");
                                    _query1.Append("begin \r\n");
                                    _query1.Append("insert into guid_delete(table_name,guid) \r\n");
                                    _query1.Append("select '" + _tableName + "', i.guid from deleted i \r\n");
                                    _query1.Append("end \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    // The SQL Server triggers are the same as for type 2 and do
                                    // not read is_sync_in.
                                    _query1.Append("CREATE TRIGGER  " + _tableName + "_before_update \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("AFTER UPDATE \r\n");
                                    _query1.Append("AS \r\n");
                                    _query1.Append("begin \r\n");
                                    _query1.Append("IF (UPDATE(send_success)) \r\n");
                                    _query1.Append("BEGIN \r\n");
                                    _query1.Append("RETURN \r\n");
                                    _query1.Append("END \r\n");
                                    _query1.Append("UPDATE " + _tableName + " SET send_success = 0 WHERE EXISTS (select i.guid from inserted i WHERE i.guid = " + _tableName + ".guid ) and " + _tableName + ".send_success != 0 \r\n");
                                    _query1.Append("END \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());
                                    break;
                                default:
                                    _query1 = new StringBuilder();
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD COLUMN guid uuid DEFAULT newid()");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("CREATE INDEX " + _tableName + "_guid_idx  \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("USING btree \r\n");
                                    _query1.Append("(guid); \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD COLUMN send_success boolean DEFAULT false");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    // The PostgreSQL flag for rows written by the pull, defaulting
                                    // to false.
                                    _query1.Append("ALTER TABLE " + _tableName + " ADD COLUMN is_sync_in boolean DEFAULT false");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("CREATE OR REPLACE FUNCTION " + _tableName + "_after_delete() \r\n");
                                    _query1.Append("RETURNS trigger AS \r\n");
                                    _query1.Append("$BODY$ \r\n");
                                    _query1.Append("BEGIN \r\n");
                                    _query1.Append("insert into guid_delete (table_name,guid) values ('" + _tableName + "',OLD.guid); \r\n");
                                    _query1.Append("RETURN NEW; \r\n");
                                    _query1.Append("END; \r\n");
                                    _query1.Append("$BODY$ \r\n");
                                    _query1.Append("LANGUAGE plpgsql VOLATILE \r\n");
                                    _query1.Append("COST 100; \r\n");
                                    _query1.Append("ALTER FUNCTION " + _tableName + "_after_delete() OWNER TO postgres; \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("CREATE TRIGGER " + _tableName + "_after_delete_trigger \r\n");
                                    _query1.Append("AFTER DELETE \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("FOR EACH ROW \r\n");
                                    _query1.Append("EXECUTE PROCEDURE " + _tableName + "_after_delete(); \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("CREATE OR REPLACE FUNCTION " + _tableName + "_before_update() \r\n");
                                    _query1.Append("RETURNS trigger AS \r\n");
                                    _query1.Append("$BODY$ \r\n");
                                    _query1.Append("BEGIN \r\n");
                                    // On insert, send_success is the opposite of is_sync_in: a row
                                    // written by the pull (is_sync_in true) counts as sent, while
                                    // a row created locally counts as unsent.
                                    _query1.Append("IF ( TG_OP = 'INSERT') THEN \r\n");
                                    _query1.Append("IF (NEW.is_sync_in = false ) THEN \r\n");
                                    _query1.Append("NEW.send_success = false; \r\n");
                                    _query1.Append("ELSE \r\n");
                                    _query1.Append("NEW.send_success = true; \r\n");
                                    _query1.Append("END IF; \r\n");
                                    _query1.Append("ELSE \r\n");
                                    // On update, a write from the pull keeps send_success true,
                                    // while a local write resets a sent or null row to unsent.
                                    _query1.Append("IF (NEW.is_sync_in = true ) THEN \r\n");
                                    _query1.Append("NEW.send_success= true;  \r\n");
                                    _query1.Append("ELSE \r\n");
                                    _query1.Append("IF (OLD.send_success=true or OLD.send_success is null) THEN \r\n");
                                    _query1.Append("NEW.send_success= false;  \r\n");
                                    _query1.Append("END IF; \r\n");
                                    _query1.Append("END IF; \r\n");
                                    _query1.Append("END IF; \r\n");
                                    // is_sync_in is cleared on every write, so a later local edit
                                    // is not mistaken for a pulled one.
                                    _query1.Append("NEW.is_sync_in= false;  \r\n");
                                    _query1.Append("RETURN NEW; \r\n");
                                    _query1.Append("END; \r\n");
                                    _query1.Append("$BODY$ \r\n");
                                    _query1.Append("LANGUAGE plpgsql VOLATILE \r\n");
                                    _query1.Append("COST 100; \r\n");
                                    _query1.Append("ALTER FUNCTION " + _tableName + "_before_update() OWNER TO postgres; \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());

                                    _query1 = new StringBuilder();
                                    _query1.Append("CREATE TRIGGER " + _tableName + "_before_update_trigger \r\n");
                                    // The trigger fires before both inserts and updates, which the
                                    // TG_OP test inside the function relies on.
                                    _query1.Append("BEFORE INSERT OR UPDATE \r\n");
                                    _query1.Append("ON " + _tableName + " \r\n");
                                    _query1.Append("FOR EACH ROW \r\n");
                                    _query1.Append("EXECUTE PROCEDURE " + _tableName + "_before_update(); \r\n");
                                    this._clientFrameWork._queryInsertOrUpdate(this._clientDatabase, _query1.ToString());
                                    break;
                            }
                            break;
                    }
                }

            }
        }
    }
}
