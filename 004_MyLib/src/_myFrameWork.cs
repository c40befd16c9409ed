using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace MyLib
{
    /// <summary>
    /// Data access of the whole program, on PostgreSQL. Every call names its database; the
    /// server comes from the settings: the own server (DbHost, DbPort, DbUser, DbPassword), or,
    /// for a server name given to the 3-argument constructor, the entry "DbServer.&lt;name&gt;"
    /// ("host[:port[:user[:password]]]"), which defaults to the own server. The name itself is
    /// never used as an address. Identifiers are never quoted.
    /// </summary>
    public class _myFrameWork : _IMyFrameWork
    {
        /// <summary>Database used when a call gives none (set before _findDatabaseType()).</summary>
        public string databaseName = "";

        string _serverName = "";
        string _configFileName = "";
        _myGlobal._databaseType _databaseTypeResult = _myGlobal._databaseType.PostgreSql;

        /// <summary>The program's own server (the first of _myGlobal._webServiceServerList, if any).</summary>
        public _myFrameWork()
        {
            this._serverName = _myGlobal._getFirstWebServiceServer ?? "";
            this._configFileName = _myGlobal._databaseConfig ?? "";
        }

        /// <summary>
        /// Another server by name (a URL in the callers' data); it is looked up in the settings and
        /// is always a PostgreSQL server; the database type argument is the caller's guess.
        /// </summary>
        public _myFrameWork(string serverUrl, string configFileName, _myGlobal._databaseType databaseType)
        {
            this._serverName = serverUrl ?? "";
            this._configFileName = configFileName ?? "";
        }

        #region Settings

        /// <summary>
        /// A setting: the environment variable if set, else the appSettings entry of the program's
        /// config file (ErpMain.exe.config), else the default.
        /// </summary>
        public static string _setting(string key, string environmentName, string defaultValue)
        {
            if (environmentName != null)
            {
                string value = Environment.GetEnvironmentVariable(environmentName);
                if (value != null && value.Trim().Length > 0)
                {
                    return value.Trim();
                }
            }
            try
            {
                string value = ConfigurationManager.AppSettings[key];
                if (value != null && value.Trim().Length > 0)
                {
                    return value.Trim();
                }
            }
            catch (ConfigurationErrorsException)
            {
            }
            return defaultValue;
        }

        static string _normalizeServerName(string serverName)
        {
            string name = serverName.Trim().ToLowerInvariant();
            int scheme = name.IndexOf("://");
            if (scheme != -1)
            {
                name = name.Substring(scheme + 3);
            }
            return name.TrimEnd('/');
        }

        /// <summary>Connection string of this instance's server for a database.</summary>
        public string _connectionString(string database)
        {
            string host = _setting("DbHost", "ERP_DB_HOST", "127.0.0.1");
            string port = _setting("DbPort", "ERP_DB_PORT", "5432");
            string user = _setting("DbUser", "ERP_DB_USER", "erp");
            string password = _setting("DbPassword", "ERP_DB_PASSWORD", "erp");
            if (this._serverName.Trim().Length > 0)
            {
                string entry = _setting("DbServer." + this._serverName.Trim(), null, null)
                    ?? _setting("DbServer." + _normalizeServerName(this._serverName), null, null);
                if (entry != null)
                {
                    string[] parts = entry.Split(':');
                    if (parts.Length > 0 && parts[0].Length > 0) host = parts[0];
                    if (parts.Length > 1 && parts[1].Length > 0) port = parts[1];
                    if (parts.Length > 2 && parts[2].Length > 0) user = parts[2];
                    if (parts.Length > 3) password = string.Join(":", parts, 3, parts.Length - 3);
                }
            }
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder();
            builder.Host = host;
            builder.Port = _myGlobal._intPhase(port);
            builder.Username = user;
            builder.Password = password;
            builder.Database = _database(database);
            builder.Timeout = 10;
            builder.CommandTimeout = 600;
            return builder.ConnectionString;
        }

        string _database(string database)
        {
            if (database != null && database.Trim().Length > 0)
            {
                return database.Trim();
            }
            if (this.databaseName != null && this.databaseName.Trim().Length > 0)
            {
                return this.databaseName.Trim();
            }
            return _myGlobal._databaseName;
        }

        internal NpgsqlConnection _open(string database)
        {
            NpgsqlConnection connection = new NpgsqlConnection(_connectionString(database));
            connection.Open();
            return connection;
        }

        static void _writeError(string method, string database, Exception ex, string query)
        {
            string cause = (ex.GetBaseException() != ex) ? " (" + ex.GetBaseException().Message + ")" : "";
            Console.Error.WriteLine("_myFrameWork." + method + " [" + database + "]: " + ex.Message + cause + ((query != null) ? Environment.NewLine + "  " + query : ""));
        }

        #endregion

        #region Select

        /// <summary>Runs a SELECT; an error gives an empty DataSet (no tables) and a line on stderr.</summary>
        public DataSet _query(string databaseName, string query)
        {
            try
            {
                using (NpgsqlConnection connection = _open(databaseName))
                {
                    return _fill(connection, null, query);
                }
            }
            catch (Exception ex)
            {
                _writeError("_query", databaseName, ex, query);
                return new DataSet();
            }
        }

        /// <summary>_query on _myGlobal._databaseName.</summary>
        public DataSet _queryShort(string query)
        {
            return _query(_myGlobal._databaseName, query);
        }

        /// <summary>_query for large results.</summary>
        public DataSet _queryStream(string databaseName, string query)
        {
            return _query(databaseName, query);
        }

        static DataSet _fill(NpgsqlConnection connection, NpgsqlTransaction transaction, string query)
        {
            DataSet result = new DataSet();
            using (NpgsqlCommand command = new NpgsqlCommand(query, connection, transaction))
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(command))
            {
                adapter.Fill(result);
            }
            return result;
        }

        #endregion

        #region Batches

        static readonly Regex _queryElement = new Regex("<query>(.*?)</query>", RegexOptions.Singleline | RegexOptions.Compiled);
        static readonly Regex _entity = new Regex("&(amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);", RegexOptions.Compiled);

        /// <summary>
        /// The statements of a batch document, in order: the text of each &lt;query&gt; element,
        /// entities decoded. Text put in unescaped (format arguments) passes through as it is.
        /// Empty statements are left out.
        /// </summary>
        public static List<string> _splitBatch(string batch)
        {
            List<string> result = new List<string>();
            if (batch == null)
            {
                return result;
            }
            foreach (Match match in _queryElement.Matches(batch))
            {
                string sql = _entity.Replace(match.Groups[1].Value, delegate (Match e)
                {
                    string name = e.Groups[1].Value;
                    switch (name)
                    {
                        case "amp": return "&";
                        case "lt": return "<";
                        case "gt": return ">";
                        case "quot": return "\"";
                        case "apos": return "'";
                    }
                    int code = name.StartsWith("#x") ? Convert.ToInt32(name.Substring(2), 16) : int.Parse(name.Substring(1));
                    return char.ConvertFromUtf32(code);
                });
                if (sql.Trim().Length > 0)
                {
                    result.Add(sql);
                }
            }
            return result;
        }

        /// <summary>
        /// Runs the statements of a batch document in order in one transaction. "" when all ran;
        /// else the error text, and nothing of the batch stays.
        /// </summary>
        public string _queryList(string databaseName, string queryList)
        {
            string current = null;
            try
            {
                List<string> statements = _splitBatch(queryList);
                using (NpgsqlConnection connection = _open(databaseName))
                using (NpgsqlTransaction transaction = connection.BeginTransaction())
                {
                    foreach (string sql in statements)
                    {
                        current = sql;
                        using (NpgsqlCommand command = new NpgsqlCommand(sql, connection, transaction))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
                return "";
            }
            catch (Exception ex)
            {
                _writeError("_queryList", databaseName, ex, current);
                return ex.Message;
            }
        }

        /// <summary>
        /// Runs the SELECTs of a batch document in one transaction: one DataSet per query, in
        /// order; an empty list when any of them fails.
        /// </summary>
        public ArrayList _queryListGetData(string databaseName, string queryList)
        {
            ArrayList result = new ArrayList();
            string current = null;
            try
            {
                List<string> statements = _splitBatch(queryList);
                using (NpgsqlConnection connection = _open(databaseName))
                using (NpgsqlTransaction transaction = connection.BeginTransaction())
                {
                    foreach (string sql in statements)
                    {
                        current = sql;
                        result.Add(_fill(connection, transaction, sql));
                    }
                    transaction.Commit();
                }
                return result;
            }
            catch (Exception ex)
            {
                _writeError("_queryListGetData", databaseName, ex, current);
                return new ArrayList();
            }
        }

        #endregion

        #region Write

        /// <summary>Runs one statement (plain SQL). "" when it ran, else the error text.</summary>
        public string _queryInsertOrUpdate(string databaseName, string query)
        {
            try
            {
                using (NpgsqlConnection connection = _open(databaseName))
                using (NpgsqlCommand command = new NpgsqlCommand(query, connection))
                {
                    command.ExecuteNonQuery();
                }
                return "";
            }
            catch (Exception ex)
            {
                _writeError("_queryInsertOrUpdate", databaseName, ex, query);
                return ex.Message;
            }
        }

        /// <summary>
        /// Runs one statement whose ? markers (outside quotes) take the values in order, byte
        /// arrays as bytea (_queryParameter._command). "" when it ran, else the error text.
        /// </summary>
        public string _queryByteData(string databaseName, string query, object[] byteValue)
        {
            try
            {
                using (NpgsqlConnection connection = _open(databaseName))
                using (NpgsqlCommand command = _queryParameter._command(connection, null, query, byteValue))
                {
                    command.ExecuteNonQuery();
                }
                return "";
            }
            catch (Exception ex)
            {
                _writeError("_queryByteData", databaseName, ex, query);
                return ex.Message;
            }
        }

        #endregion

        #region Schema and server

        /// <summary>
        /// The columns of a table as XML: &lt;node&gt;&lt;detail table_name=".." column_name=".."
        /// type=".." length=".."/&gt;...&lt;/node&gt;, type being PostgreSQL's name (varchar, int4,
        /// numeric, char, ...). An unknown table gives an empty node.
        /// </summary>
        public string _getSchemaTable(string databaseName, string tableName)
        {
            StringBuilder result = new StringBuilder(_myGlobal._xmlHeader + "<node>");
            try
            {
                using (NpgsqlConnection connection = _open(databaseName))
                using (NpgsqlCommand command = new NpgsqlCommand("select table_name, column_name, udt_name, character_maximum_length from information_schema.columns where table_schema = current_schema() and table_name = @table_name order by ordinal_position", connection))
                {
                    command.Parameters.AddWithValue("table_name", (tableName ?? "").Trim().ToLowerInvariant());
                    using (NpgsqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string type = reader.GetString(2);
                            if (type.Equals("bpchar"))
                            {
                                type = "char";
                            }
                            result.Append("<detail table_name=\"" + _myUtil._convertTextToXml(reader.GetString(0))
                                + "\" column_name=\"" + _myUtil._convertTextToXml(reader.GetString(1))
                                + "\" type=\"" + _myUtil._convertTextToXml(type)
                                + "\" length=\"" + (reader.IsDBNull(3) ? "0" : reader.GetValue(3).ToString()) + "\"/>");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _writeError("_getSchemaTable", databaseName, ex, tableName);
            }
            result.Append("</node>");
            return result.ToString();
        }

        /// <summary>True when the server answers (on this instance's database, else _myGlobal._databaseName).</summary>
        public bool _testConnect()
        {
            try
            {
                using (NpgsqlConnection connection = _open(null))
                using (NpgsqlCommand command = new NpgsqlCommand("select 1", connection))
                {
                    command.ExecuteScalar();
                }
                return true;
            }
            catch (Exception ex)
            {
                _writeError("_testConnect", _database(null), ex, null);
                return false;
            }
        }

        /// <summary>Whether the named server answers.</summary>
        public bool _statusWebserviceServer(string webserviceName)
        {
            return new _myFrameWork(webserviceName, this._configFileName, _myGlobal._databaseType.PostgreSql)._testConnect();
        }

        /// <summary>Finds the dialect of the server: every server here is PostgreSQL.</summary>
        public void _findDatabaseType()
        {
            this._databaseTypeResult = _myGlobal._databaseType.PostgreSql;
        }

        public _myGlobal._databaseType _setDataBaseCode()
        {
            _findDatabaseType();
            return this._databaseTypeResult;
        }

        #endregion

        #region Login

        /// <summary>
        /// Checks the user and password in sml_user_list of the main database and records the
        /// session in sml_guid. The session code, or "" when the login failed.
        /// </summary>
        public string _loginProcess(string configFileName, string mainDatabase, string userCode, string password, string computerName, string databaseName)
        {
            string database = (mainDatabase != null && mainDatabase.Length > 0) ? mainDatabase : _myGlobal._mainDatabase;
            try
            {
                using (NpgsqlConnection connection = _open(database))
                {
                    using (NpgsqlCommand command = new NpgsqlCommand("select user_code from sml_user_list where upper(user_code) = upper(@user_code) and user_password = @user_password", connection))
                    {
                        command.Parameters.AddWithValue("user_code", userCode ?? "");
                        command.Parameters.AddWithValue("user_password", password ?? "");
                        if (command.ExecuteScalar() == null)
                        {
                            return "";
                        }
                    }
                    string guid = Guid.NewGuid().ToString().ToUpper();
                    using (NpgsqlCommand command = new NpgsqlCommand("insert into sml_guid (guid_code, login_time, last_access_time, user_code, computer_name, database_code) values (@guid_code, @login_time, @login_time, @user_code, @computer_name, @database_code)", connection))
                    {
                        command.Parameters.AddWithValue("guid_code", guid);
                        command.Parameters.AddWithValue("login_time", DateTime.Now);
                        command.Parameters.AddWithValue("user_code", (userCode ?? "").ToUpper());
                        command.Parameters.AddWithValue("computer_name", computerName ?? "");
                        command.Parameters.AddWithValue("database_code", databaseName ?? "");
                        command.ExecuteNonQuery();
                    }
                    return guid;
                }
            }
            catch (Exception ex)
            {
                _writeError("_loginProcess", database, ex, null);
                return "";
            }
        }

        /// <summary>Ends a session of _loginProcess.</summary>
        public void _logoutProcess(string configFileName, string guid)
        {
            try
            {
                using (NpgsqlConnection connection = _open(_myGlobal._mainDatabase))
                using (NpgsqlCommand command = new NpgsqlCommand("delete from sml_guid where guid_code = @guid_code", connection))
                {
                    command.Parameters.AddWithValue("guid_code", guid ?? "");
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                _writeError("_logoutProcess", _myGlobal._mainDatabase, ex, null);
            }
        }

        #endregion
    }
}
