using System;
using System.Data;
using System.Windows.Forms;

namespace ErpMain
{
    /// <summary>
    /// The start. Settings (appSettings of ErpMain.exe.config; ERP_DB_* variables; defaults):
    /// DbHost 127.0.0.1, DbPort 5432, DbUser erp, DbPassword erp, Database erp, MainDatabase and
    /// LogsDatabase (default Database), UserCode, BranchCode, and DbServer.&lt;name&gt; for a
    /// second server that the data names ("host[:port[:user[:password]]]", default the own server).
    /// With no argument it opens the main window; with a verb it runs that process and exits with
    /// its code.
    /// </summary>
    static partial class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            _setGlobal();
            if (args.Length > 0)
            {
                switch (args[0].ToLowerInvariant())
                {
                    // Processes that nothing else starts come here as verbs, one case each.
                    case "transfer": return TransferCommand.Run(args);
                    case "sync": return SyncCommand.Run(args);
                    case "postgl": return GeneralLedgerCommand.Run(args);
                    default:
                        Console.Error.WriteLine("Unknown command: " + args[0]);
                        Console.Error.WriteLine("Usage: ErpMain.exe [verb arguments...]; without a verb the main window opens.");
                        return 2;
                }
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (_checkDatabase(true) == false)
            {
                return 1;
            }
            _loadCompany();
            MainForm mainForm = new MainForm();
            MyLib._myGlobal._mainForm = mainForm;
            Console.WriteLine("ErpMain: main window open, " + _connectionText());
            Application.Run(mainForm);
            return 0;
        }

        /// <summary>The session fields of MyLib._myGlobal from the settings.</summary>
        static void _setGlobal()
        {
            MyLib._myGlobal._databaseName = MyLib._myFrameWork._setting("Database", "ERP_DATABASE", "erp");
            MyLib._myGlobal._mainDatabase = MyLib._myFrameWork._setting("MainDatabase", "ERP_MAIN_DATABASE", MyLib._myGlobal._databaseName);
            MyLib._myGlobal._logsDatabaseName = MyLib._myFrameWork._setting("LogsDatabase", "ERP_LOGS_DATABASE", MyLib._myGlobal._databaseName);
            MyLib._myGlobal._userCode = MyLib._myFrameWork._setting("UserCode", "ERP_USER_CODE", Environment.UserName.ToUpper());
            MyLib._myGlobal._branchCode = MyLib._myFrameWork._setting("BranchCode", "ERP_BRANCH_CODE", "");
            MyLib._myGlobal._computerName = Environment.MachineName;
            MyLib._myGlobal._workingDate = DateTime.Now.Date;
        }

        /// <summary>Server, database and user, as the status line and the messages show them.</summary>
        internal static string _connectionText()
        {
            Npgsql.NpgsqlConnectionStringBuilder connection = new Npgsql.NpgsqlConnectionStringBuilder(new MyLib._myFrameWork()._connectionString(MyLib._myGlobal._databaseName));
            return "PostgreSQL " + connection.Host + ":" + connection.Port + ", database " + connection.Database + ", user " + MyLib._myGlobal._userCode;
        }

        /// <summary>
        /// Whether the database answers; if not, says so on stderr and, with a window, in a
        /// message box.
        /// </summary>
        internal static bool _checkDatabase(bool showWindow)
        {
            if (new MyLib._myFrameWork()._testConnect())
            {
                return true;
            }
            string message = "Cannot reach the database: " + _connectionText() + "." + Environment.NewLine
                + "Start PostgreSQL (./start.sh does) or set DbHost, DbPort, DbUser, DbPassword and Database in ErpMain.exe.config (or ERP_DB_HOST, ERP_DB_PORT, ERP_DB_USER, ERP_DB_PASSWORD, ERP_DATABASE).";
            Console.Error.WriteLine(message);
            if (showWindow)
            {
                MessageBox.Show(message, "ErpMain", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        /// <summary>
        /// The company profile (_g.g._companyProfile, which the screens read) and the company's
        /// name, address, tax and branch fields of MyLib._myGlobal, from erp_company_profile.
        /// </summary>
        static void _loadCompany()
        {
            _g.g._companyProfileLoad(true);
            DataSet profile = new MyLib._myFrameWork()._queryShort("select * from erp_company_profile order by roworder limit 1");
            if (profile.Tables.Count == 0 || profile.Tables[0].Rows.Count == 0)
            {
                return;
            }
            DataRow row = profile.Tables[0].Rows[0];
            Func<string, string> column = (name) => row.Table.Columns.Contains(name) ? row[name].ToString() : "";
            MyLib._myGlobal._ltdName = column("company_name_1");
            MyLib._myGlobal._ltdBusinessName = column("business_name").Length > 0 ? column("business_name") : column("company_name_1");
            MyLib._myGlobal._ltdAddress = column("address_1");
            MyLib._myGlobal._ltdTax = column("tax_number");
            MyLib._myGlobal._ltdTel = column("telephone_number");
            MyLib._myGlobal._ltdFax = column("fax_number");
            MyLib._myGlobal._branch_code = column("branch_code");
            MyLib._myGlobal._branch_type = MyLib._myGlobal._intPhase(column("branch_type"));
        }
    }
}
