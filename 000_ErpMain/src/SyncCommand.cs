using System;
using System.Threading;

namespace ErpMain
{
    /// <summary>
    /// The verb "sync": the branch sync of LannoBex.SyncRunner between this database (setting
    /// Database) and the central database that the company profile names (erp_company_profile:
    /// active_sync=1, active_sync_server, looked up as the setting DbServer.&lt;name&gt;,
    /// active_sync_database, active_sync_branch_code, active_sync_access_code).
    ///   sync [ROUNDS]
    /// Both runners run, the one of the tables with always_sync=0 and the one of always_sync=1;
    /// with ROUNDS each stops after that many rounds, without it they run until the process is
    /// stopped. The centre decides: its sync_branch_list must hold the branch, active, with the
    /// access code and with this machine's id in branch_computer_name, else nothing is synced.
    /// Exit code 0 after the rounds, 1 when the profile has no sync or the centre refuses, 2 for
    /// wrong arguments.
    /// </summary>
    public static class SyncCommand
    {
        /// <summary>
        /// args as the start gets them: args[0] is the verb.
        /// </summary>
        public static int Run(string[] args)
        {
            int rounds = 0;
            if (args.Length > 2 || (args.Length == 2 && (int.TryParse(args[1], out rounds) == false || rounds < 1)))
            {
                Console.Error.WriteLine("usage: sync [ROUNDS]   (ROUNDS >= 1; without it the sync runs until stopped)");
                return 2;
            }
            if (Program._checkDatabase(false) == false)
            {
                return 1;
            }
            _g.g._companyProfileLoad(false);
            _g.g._companyProfileClass profile = _g.g._companyProfile;
            string machineId = new MyLib._getInfoStatus().GetVolumeSerial("/");
            if (profile._activeSync == false || profile._activeSyncServer.Trim().Length == 0 || profile._activeSyncDatabase.Trim().Length == 0)
            {
                Console.Error.WriteLine("sync: the company profile of " + MyLib._myGlobal._databaseName + " has no branch sync (erp_company_profile: active_sync=1, active_sync_server, active_sync_database, active_sync_branch_code, active_sync_access_code)");
                return 1;
            }
            Console.WriteLine("sync: branch " + profile._activeSyncBranchCode + " of " + MyLib._myGlobal._databaseName + " with " + profile._activeSyncDatabase
                + " on server " + profile._activeSyncServer + ", this machine's id " + machineId
                + ((rounds > 0) ? ", " + rounds.ToString() + " round(s)" : ", until stopped"));
            LannoBex.SyncRunner runner = new LannoBex.SyncRunner();
            LannoBex.SyncRunner alwaysRunner = new LannoBex.SyncRunner();
            runner._maxRounds = rounds;
            alwaysRunner._maxRounds = rounds;
            Thread thread = new Thread(runner._start);
            Thread alwaysThread = new Thread(alwaysRunner._startProcessAlwaysSync);
            thread.IsBackground = true;
            alwaysThread.IsBackground = true;
            thread.Start();
            alwaysThread.Start();
            thread.Join();
            alwaysThread.Join();
            if (runner._roundCount == 0 || alwaysRunner._roundCount == 0)
            {
                Console.Error.WriteLine("sync: refused: the central database " + profile._activeSyncDatabase + " does not list branch " + profile._activeSyncBranchCode
                    + " as active with this access code and this machine's id (" + machineId + ") in sync_branch_list.branch_computer_name, or it cannot be reached");
                return 1;
            }
            Console.WriteLine("sync: " + runner._roundCount.ToString() + " round(s) done; errors, if any, are in sync_log of " + profile._activeSyncDatabase);
            return 0;
        }
    }
}
