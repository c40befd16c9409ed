using System;
using System.Data;
using Npgsql;

namespace Tests.VELRETEC
{
    /// <summary>Rows for the general-ledger tests, written straight into the test database.</summary>
    static class GlData
    {
        public static void Exec(string database, params string[] statements)
        {
            NpgsqlConnectionStringBuilder server = new NpgsqlConnectionStringBuilder(new global::MyLib._myFrameWork()._connectionString(database)) { Pooling = false };
            using (NpgsqlConnection connection = new NpgsqlConnection(server.ConnectionString))
            {
                connection.Open();
                foreach (string sql in statements)
                {
                    using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        public static DataTable Query(string sql)
        {
            return new global::MyLib._myFrameWork()._queryShort(sql).Tables[0];
        }

        /// <summary>Reads the account periods again (schema.sql seeds open calendar months 2020-2035).</summary>
        public static void Periods(string database)
        {
            _g.g._accountPeriodGet();
        }

        /// <summary>A chart account: type 0 asset ... 3 revenue, 4 expense; balance mode 0 debit, 1 credit.</summary>
        public static void Account(string database, string code, string name, int accountType, int balanceMode, int balanceSheetStatus = 0)
        {
            Exec(database, "insert into gl_chart_of_account (code, name_1, account_type, balance_mode, balance_sheet_status) values ('" + code + "', '" + name + "', " + accountType + ", " + balanceMode + ", " + balanceSheetStatus + ")");
        }

        /// <summary>A journal entry line (and its journal header when header is true).</summary>
        public static void Line(string database, string docNo, string date, string account, decimal debit, decimal credit, int journalType = 0)
        {
            Exec(database, "insert into gl_journal_detail (doc_no, doc_date, account_code, debit, credit, debit_or_credit, journal_type, is_pass) values ('" + docNo + "', '" + date + "', '" + account + "', " + debit + ", " + credit + ", " + (credit > 0 ? 1 : 0) + ", " + journalType + ", 1)");
        }
    }
}
