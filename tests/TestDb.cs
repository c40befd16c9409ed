using System;
using System.Diagnostics;
using System.IO;
using Npgsql;
using Xunit;

// The program keeps its session in static fields (MyLib._myGlobal._databaseName, ...), so tests
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Test databases on the local PostgreSQL (settings of MyLib._myFrameWork: DbHost, DbPort,
    /// DbUser, DbPassword, or ERP_DB_* variables; defaults 127.0.0.1:5432 erp/erp).
    /// </summary>
    public static class TestDb
    {
        /// <summary>
        /// Drops and creates the database (its name starts with the caller's prefix), loads
        /// schema.sql into it with psql, makes it MyLib._myGlobal._databaseName and returns its name.
        /// </summary>
        public static string Create(string name)
        {
            if (System.Text.RegularExpressions.Regex.IsMatch(name, "^[a-z_][a-z0-9_]*$") == false)
            {
                throw new ArgumentException("database name: lower-case letters, digits and _ only", "name");
            }
            Drop(name);
            _admin("create database " + name);
            // The test run may shadow-copy Tests.dll elsewhere; schema.sql stays in the output folder.
            string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql");
            if (File.Exists(schema) && new FileInfo(schema).Length > 0)
            {
                _psql(name, schema);
            }
            global::MyLib._myGlobal._databaseName = name;
            return name;
        }

        /// <summary>
        /// Drops the database if it is there, closing its connections; a drop refused while the
        /// server's autovacuum works in it is tried again.
        /// </summary>
        public static void Drop(string name)
        {
            NpgsqlConnection.ClearAllPools();
            for (int tries = 0; ; tries++)
            {
                try
                {
                    _admin("drop database if exists " + name + " with (force)");
                    return;
                }
                catch (PostgresException) when (tries < 5)
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        static NpgsqlConnectionStringBuilder _server(string database)
        {
            return new NpgsqlConnectionStringBuilder(new global::MyLib._myFrameWork()._connectionString(database)) { Pooling = false };
        }

        static void _admin(string sql)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(_server("postgres").ConnectionString))
            {
                connection.Open();
                using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        static void _psql(string database, string file)
        {
            NpgsqlConnectionStringBuilder server = _server(database);
            ProcessStartInfo start = new ProcessStartInfo("psql",
                "-h " + server.Host + " -p " + server.Port + " -U " + server.Username + " -d " + database
                + " -v ON_ERROR_STOP=1 -q -X -f \"" + file + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            start.EnvironmentVariables["PGPASSWORD"] = server.Password;
            using (Process process = Process.Start(start))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException("schema.sql failed in " + database + ": " + error);
                }
            }
        }
    }
}
