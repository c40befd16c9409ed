/*
 * Describes one FENBETO server endpoint with its login details, and opens, checks and closes
 * sessions on it through MyLib. _connect copies these fields into the shared MyLib._myGlobal
 * settings before logging in, so the instance that connected last decides the global server,
 * provider, database and user. getConnection and Logout instead build framework objects from
 * ServerURL and a config file name derived from ProviderCode. testConnect chains these calls:
 * server test, login, logout, then a query on the company profile table.
 */
namespace NorreRel.DataTransfer
{
    using MyLib;
    using System;
    using System.Data;

    public class FENBETOConnection
    {
        /// <summary>
        /// Every field defaults to an empty string, so an instance built with the parameterless
        /// constructor has nothing to connect to until the fields are set.
        /// </summary>
        public string ServerURL = "";
        public string ProviderCode = "";
        public string DataGroup = "";
        public string UserCode = "";
        public string Password = "";
        public string DatabaseName = "";

        public FENBETOConnection()
        {
        }

        public FENBETOConnection(string url, string provider, string group, string user, string pass, string database)
        {
            this.ServerURL = url;
            this.ProviderCode = provider;
            this.DataGroup = group;
            this.UserCode = user;
            this.Password = pass;
            this.DatabaseName = database;
        }

        /// <summary>
        /// Returns true only when the server answers, a login yields a non-empty guid, and the
        /// company profile query returns at least one row; any exception is swallowed and reported
        /// as false. The guid only proves that login works, so it is logged out before the query
        /// runs on conn.
        /// </summary>
        public bool testConnect()
        {
            try
            {
                MyLib._myFrameWork conn = this.getConnection();
                if (conn._testConnect())
                {
                    string guid = this._connect();
                    if (guid.Length > 0)
                    {
                        this.Logout(guid);
                        DataSet set = conn._query(this.DatabaseName, "select company_name_1 from erp_company_profile");
                        // Example: a server that responds but whose database has no
                        // erp_company_profile row gives Rows.Count 0, so the method falls through
                        // to false.
                        if (((set.Tables.Count > 0) && (set.Tables[0].Rows.Count > 0)) && (set.Tables[0].Rows[0].ToString().Length > 0))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Returns the guid from _loginProcess, or an empty string when an exception is thrown; the
        /// exception is only written to the console.
        /// </summary>
        public string _connect()
        {
            string str = "";
            try
            {
                // The list is cleared before the single entry is added, so it holds only this
                // instance's ServerURL.
                MyLib._myGlobal._webServiceServerList.Clear();
                MyLib._myWebserviceType item = new MyLib._myWebserviceType {
                    _webServiceName = this.ServerURL,
                    _webServiceConnected = false
                };
                MyLib._myGlobal._webServiceServerList.Add(item);
                // The provider code is upper-cased here and in the config file name, so 'ab' and
                // 'AB' give the same values.
                MyLib._myGlobal._providerCode = this.ProviderCode.ToUpper();
                MyLib._myGlobal._databaseName = this.DatabaseName;
                MyLib._myGlobal._nonPermission = true;
                MyLib._myGlobal._userCode = this.UserCode;
                MyLib._myGlobal._password = this.Password;
                str = new MyLib._myFrameWork()._loginProcess(MyLib._myGlobal._databaseConfig, MyLib._myGlobal._mainDatabase, MyLib._myGlobal._userCode, MyLib._myGlobal._password, MyLib._myGlobal._computerName, MyLib._myGlobal._databaseName);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.ToString());
            }
            return str;
        }

        /// <summary>
        /// Builds a new framework object on every call. The config file name is 'FENBETOConfig'
        /// plus the upper-cased provider code plus '.xml', so provider 'ab' gives
        /// FENBETOConfigAB.xml, and the database type is fixed to PostgreSql.
        /// </summary>
        public MyLib._myFrameWork getConnection() => 
            new MyLib._myFrameWork(this.ServerURL, "FENBETOConfig" + this.ProviderCode.ToUpper() + ".xml", MyLib._myGlobal._databaseType.PostgreSql);

        /// <summary>
        /// Ends the session named by guid, using the same config file name that getConnection
        /// derives.
        /// </summary>
        public void Logout(string guid)
        {
            new MyLib._myFrameWork(this.ServerURL, "FENBETOConfig" + this.ProviderCode.ToUpper() + ".xml", MyLib._myGlobal._databaseType.PostgreSql)._logoutProcess("FENBETOConfig" + this.ProviderCode.ToUpper() + ".xml", guid);
        }
    }
}
