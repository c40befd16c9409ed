/*
 * Runs the branch sync end to end on real databases whose names carry this process id. Each test
 * builds a centre and a branch with _setUp, or a bare centre and client inline. It then drives the
 * sync through SyncCommand.Run, a SyncRunner thread or a _syncClass thread. Afterwards it reads
 * both sides back to check which rows moved, what stayed queued or logged, and the exit code.
 * xUnit builds a new instance and calls Dispose for each test, so every test starts from freshly
 * created databases.
 */
using System;
using System.Data;
using System.Threading;
using MyLib;
using Xunit;

namespace Tests.LannoBex
{
    /// <summary>
    /// 008's branch sync on two databases of this server: a centre (schema.sql plus the guid
    /// columns its synced tables need) and a branch whose company profile names the centre.
    /// </summary>
    public class SyncTests : IDisposable
    {
        /// <summary>
        /// The process id keeps these names apart from those of test runs in other processes on the
        /// same server.
        /// </summary>
        static readonly string Suffix = "_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
        static readonly string Central = "t_sy_central" + Suffix;
        static readonly string Branch = "t_sy_branch" + Suffix;
        static readonly string Center = "t_sy_center" + Suffix;
        static readonly string Client = "t_sy_client" + Suffix;
        /// <summary>
        /// One fixed value goes into both ar_customer and sync_send_data, so the queue entry points
        /// at C1 and the branch's guid can be compared with it afterwards.
        /// </summary>
        const string CustomerGuid = "11111111-1111-1111-1111-111111111111";

        /// <summary>
        /// All four names are dropped after every test, including the two that the test in hand did
        /// not create.
        /// </summary>
        public void Dispose()
        {
            foreach (string database in new string[] { Central, Branch, Center, Client })
            {
                TestDb.Drop(database);
            }
        }

        static string _run(string database, string sql)
        {
            // _queryInsertOrUpdate returns an empty string on success; anything else is error
            // text, and the assert below shows it in the failure.
            string result = new _myFrameWork()._queryInsertOrUpdate(database, sql);
            Assert.Equal("", result);
            return result;
        }

        static DataTable _rows(string database, string sql)
        {
            // Only the first table of the result is used; callers count its rows or read its first
            // cell.
            return new _myFrameWork()._query(database, sql).Tables[0];
        }

        /// <summary>
        /// The centre lists branch b01 (access code KEY) on the computer named; it holds customer
        /// C1 queued for b01, receives ic_trans from the branches and sends ar_customer (code, name
        /// and a char grade). The branch, whose profile writes its code in upper case, holds
        /// document X1 with a char mark.
        /// </summary>
        static void _setUp(string branchComputerName)
        {
            // The centre gets guid columns on both synced tables. It also gets the char columns,
            // because grade is named in sync_field_list and mark is carried with the document.
            TestDb.Create(Central);
            _run(Central, "alter table ar_customer add guid uuid");
            _run(Central, "alter table ic_trans add guid uuid");
            _run(Central, "alter table ar_customer add grade char(1)");
            _run(Central, "alter table ic_trans add mark char(1)");
            _run(Central, "insert into sync_branch_list (branch_code, active, access_code, branch_computer_name, wait_time, sync_time_active, start_sync_time, end_sync_time) values ('b01', '1', 'KEY', '" + branchComputerName + "', '1', '0', '', '')");
            // In these tests trans_type 1 sends ar_customer down to branches and 2 brings ic_trans
            // up. The second test changes ar_customer to 3 to send customers both ways.
            _run(Central, "insert into sync_table_list (table_name, trans_type, trans_command, always_sync) values ('ar_customer', 1, '', 0), ('ic_trans', 2, '', 0)");
            // guid is not in this list, yet the first test still expects it to arrive on the
            // branch.
            _run(Central, "insert into sync_field_list (table_name, field_name, default_value) values ('ar_customer', 'code', ''), ('ar_customer', 'name_1', ''), ('ar_customer', 'grade', '')");
            _run(Central, "insert into ar_customer (code, name_1, grade, guid) values ('C1', 'Alpha', 'A', '" + CustomerGuid + "')");
            // The queue entry is what the first test expects to vanish after a sync, and what the
            // refusal test expects to remain.
            _run(Central, "insert into sync_send_data (branch_code, table_name, guid, command_mode) values ('b01', 'ar_customer', '" + CustomerGuid + "', 1)");

            TestDb.Create(Branch);
            _run(Branch, "alter table ar_customer add grade char(1)");
            _run(Branch, "alter table ic_trans add mark char(1)");
            // The branch code written here in upper case is the value that ends up in the centre's
            // branch_sync column.
            _run(Branch, "update erp_company_profile set active_sync = 1, active_sync_server = 'central', active_sync_database = '" + Central + "', active_sync_branch_code = 'B01', active_sync_access_code = 'key'");
            // These values (250.5, 'T') are read back from the centre's ic_trans in the first
            // test.
            _run(Branch, "insert into ic_trans (doc_no, doc_date, trans_flag, total_amount, mark) values ('X1', '2024-03-05', 44, 250.5, 'T')");
        }

        static string _machineId()
        {
            // The computer name registered at the centre is built from this serial. A blank serial
            // is stopped here, so it cannot give a name that matches by accident.
            string id = new _getInfoStatus().GetVolumeSerial("/");
            Assert.NotEqual("", id);
            return id;
        }

        [Fact]
        public void SyncVerbBringsCentralRowsAndPushesBranchRows()
        {
            // The registered name matches this machine, so the centre accepts the branch.
            _setUp("branch pc " + _machineId());
            // An exit code of 0 means the run went through; the refusal test expects 1.
            Assert.Equal(0, global::ErpMain.SyncCommand.Run(new string[] { "sync", "1" }));

            // Centre to branch: the queued customer arrives with its guid and leaves the queue.
            DataTable customers = _rows(Branch, "select code, name_1, grade, guid from ar_customer");
            Assert.Equal(1, customers.Rows.Count);
            Assert.Equal("C1", customers.Rows[0]["code"]);
            Assert.Equal("Alpha", customers.Rows[0]["name_1"]);
            Assert.Equal("A", customers.Rows[0]["grade"]);
            // The branch value compares equal to a Guid, not to the string, so the column comes
            // back typed as a uuid.
            Assert.Equal(new Guid(CustomerGuid), customers.Rows[0]["guid"]);
            Assert.Equal(0, _rows(Central, "select * from sync_send_data").Rows.Count);

            // Branch to centre: the document arrives marked with the branch and is marked sent.
            DataTable documents = _rows(Central, "select doc_no, total_amount, branch_sync, mark from ic_trans");
            Assert.Equal(1, documents.Rows.Count);
            Assert.Equal("X1", documents.Rows[0]["doc_no"]);
            // The amount comes back as a decimal, so 250.5M is compared rather than a double.
            Assert.Equal(250.5M, documents.Rows[0]["total_amount"]);
            // branch_sync holds the code as the branch profile wrote it, upper case.
            Assert.Equal("B01", documents.Rows[0]["branch_sync"]);
            Assert.Equal("T", documents.Rows[0]["mark"]);
            Assert.Equal(true, _rows(Branch, "select send_success from ic_trans").Rows[0][0]);
            // The access log is keyed by the centre's own lower-case code.
            Assert.NotEqual(0, _rows(Central, "select * from sync_access_log where branch_code = 'b01'").Rows.Count);

            // A document deleted in the branch is deleted in the centre on the next run.
            _run(Branch, "delete from ic_trans where doc_no = 'X1'");
            // The delete leaves one row in guid_delete. The next run must carry that row to the
            // centre and then clear it.
            Assert.Equal(1, _rows(Branch, "select * from guid_delete").Rows.Count);
            Assert.Equal(0, global::ErpMain.SyncCommand.Run(new string[] { "sync", "1" }));
            Assert.Equal(0, _rows(Central, "select * from ic_trans").Rows.Count);
            Assert.Equal(0, _rows(Branch, "select * from guid_delete").Rows.Count);
        }

        [Fact]
        public void BranchRowsReachTheCentreWhateverRowordersItUses()
        {
            // The centre's own customer C1 and document C9 are its roworder 1, as the branch's X1;
            // the branch numbers its new customers 1 and 2. Customers go both ways, documents up.
            _setUp("branch pc " + _machineId());
            // With 3, customers go both ways, so B1 and B2 may travel up.
            _run(Central, "update sync_table_list set trans_type = 3 where table_name = 'ar_customer'");
            _run(Central, "insert into ic_trans (doc_no, trans_flag) values ('C9', 44)");
            _run(Branch, "insert into ar_customer (code, name_1) values ('B1', 'Beta'), ('B2', 'Gamma')");
            // Both of the centre's tables start at roworder 1, so the pushed X1 and customer B1
            // clash with existing roworders.
            Assert.Equal("C1:1 C9:1", _rows(Central, "select string_agg(code || ':' || roworder, ' ' order by code) from (select code, roworder from ar_customer union all select doc_no, roworder from ic_trans) r").Rows[0][0]);
            Assert.Equal("B1:1,B2:2", _rows(Branch, "select string_agg(code || ':' || roworder, ',' order by code) from ar_customer").Rows[0][0]);
            Assert.Equal(0, global::ErpMain.SyncCommand.Run(new string[] { "sync", "2" }));
            // The pushed customers carry branch code B01. C1, the centre's own customer, has null,
            // which coalesce turns into the empty text after its colon.
            Assert.Equal("B1:B01,B2:B01,C1:", _rows(Central, "select string_agg(code || ':' || coalesce(branch_sync, ''), ',' order by code) from ar_customer").Rows[0][0]);
            // X1 arrives beside C9 despite both holding roworder 1 on their own sides.
            Assert.Equal("C9,X1", _rows(Central, "select string_agg(doc_no, ',' order by doc_no) from ic_trans").Rows[0][0]);
            Assert.Equal(0, _rows(Branch, "select * from ar_customer where send_success = false").Rows.Count);
            Assert.Equal(true, _rows(Branch, "select send_success from ic_trans").Rows[0][0]);
        }

        [Fact]
        public void SyncVerbRefusesWhereTheCentreDoesNotListThisMachine()
        {
            // The registered name differs from this machine's name, so the centre refuses.
            _setUp("another computer");
            // The refusal gives exit code 1, and the checks below find nothing moved either way.
            Assert.Equal(1, global::ErpMain.SyncCommand.Run(new string[] { "sync", "1" }));
            Assert.Equal(0, _rows(Branch, "select * from ar_customer").Rows.Count);
            Assert.Equal(0, _rows(Central, "select * from ic_trans").Rows.Count);
            Assert.Equal(1, _rows(Central, "select * from sync_send_data").Rows.Count);
            // Not even the access log gets a row when the branch is refused.
            Assert.Equal(0, _rows(Central, "select * from sync_access_log").Rows.Count);

            // A centre that does not know the branch at all refuses too (no message box waits).
            _run(Central, "delete from sync_branch_list");
            // With the branch list empty, the run still ends with 1 instead of stopping on a
            // message box.
            Assert.Equal(1, global::ErpMain.SyncCommand.Run(new string[] { "sync", "1" }));
            Assert.Equal(0, _rows(Branch, "select * from ar_customer").Rows.Count);
        }

        [Fact]
        public void SyncPausesInsideTheCentresSyncTimeWindow()
        {
            // From 00:00 to 23:59 the centre wants no sync (the test is off in the day's last minute).
            _setUp("branch pc " + _machineId());
            // The window covers the whole day up to 23:59, so only the day's last minute falls
            // outside it.
            _run(Central, "update sync_branch_list set sync_time_active = '1', start_sync_time = '00:00', end_sync_time = '23:59'");
            global::LannoBex.SyncRunner runner = new global::LannoBex.SyncRunner();
            runner._maxRounds = 1;
            // As a background thread it cannot keep the test process alive.
            Thread thread = new Thread(runner._start);
            thread.IsBackground = true;
            thread.Start();
            try
            {
                // A round outside the window has moved the customer after about 12 s.
                Thread.Sleep(18000);
                Assert.Equal(0, _rows(Central, "select * from sync_access_log").Rows.Count);
                Assert.Equal(1, _rows(Central, "select * from sync_send_data").Rows.Count);
                // The runner is still waiting inside the window instead of having finished.
                Assert.True(thread.IsAlive);
            }
            finally
            {
                // Abort and Join end the runner before Dispose drops the databases it reads.
                thread.Abort();
                thread.Join();
            }
        }

        [Fact]
        public void PushOnlySyncSendsUnsentRowsAndDeletedRowsToTheCentre()
        {
            TestDb.Create(Center);
            _run(Center, "alter table ic_trans add guid uuid");
            // The column default of '' is what a row that was never synced keeps in branch_sync.
            _run(Center, "alter table ic_trans add branch_sync varchar(100) default ''");
            _run(Center, "alter table ic_trans add mark char(1)");
            _run(Center, "insert into sync_table_list (table_name, trans_type, trans_command, always_sync) values ('ic_trans', 2, '', 0)");
            // D1 carries the guid that the client lists in guid_delete, so the push must delete
            // it.
            _run(Center, "insert into ic_trans (roworder, doc_no, trans_flag, guid) values (1000, 'D1', 44, '22222222-2222-2222-2222-222222222222')");
            // The client as a branch set-up leaves it: guid, send_success and the delete log.
            TestDb.Create(Client);
            _run(Client, "alter table ic_trans add guid uuid");
            _run(Client, "alter table ic_trans add send_success boolean default false");
            _run(Client, "alter table ic_trans add mark char(1)");
            _run(Client, "insert into guid_delete (table_name, guid) values ('ic_trans', '22222222-2222-2222-2222-222222222222')");
            _run(Client, "insert into ic_trans (doc_no, trans_flag, total_amount, mark, guid) values "
                + "('X1', 44, 1, 'T', '33333333-3333-3333-3333-333333333331'), ('X2', 44, 2, 'T', '33333333-3333-3333-3333-333333333332'), ('X3', 44, 3, 'T', '33333333-3333-3333-3333-333333333333')");

            // The branch code passed here, 'b01', is written into branch_sync as it stands, lower
            // case.
            global::LannoBex._syncClass sync = new global::LannoBex._syncClass("center", "", Center, "client", "", Client, "b01");
            Thread thread = new Thread(sync._start);
            thread.IsBackground = true;
            thread.Start();
            try
            {
                DateTime until = DateTime.Now.AddSeconds(30);
                // The loop polls every 200 ms until no unsent rows remain or 30 s pass. It ends
                // either way, and the asserts after it decide the result.
                while (DateTime.Now < until && _rows(Client, "select * from ic_trans where send_success = false").Rows.Count > 0)
                {
                    Thread.Sleep(200);
                }
            }
            finally
            {
                thread.Abort();
                thread.Join();
            }
            Assert.Equal(0, _rows(Client, "select * from guid_delete").Rows.Count);
            DataTable center = _rows(Center, "select doc_no, total_amount, branch_sync, mark from ic_trans order by doc_no");
            // Three rows: the centre's own D1 is removed by the delete log and the client's X1 to
            // X3 are added.
            Assert.Equal(3, center.Rows.Count);
            Assert.Equal("X1", center.Rows[0]["doc_no"]);
            // Rows are ordered by doc_no, so row 2 is X3 with amount 3.
            Assert.Equal(3M, center.Rows[2]["total_amount"]);
            Assert.Equal("b01", center.Rows[2]["branch_sync"]);
            Assert.Equal("T", center.Rows[2]["mark"]);
            Assert.Equal(0, _rows(Client, "select * from ic_trans where send_success = false").Rows.Count);
        }
    }
}
