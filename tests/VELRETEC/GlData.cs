using System;
using System.Data;
using Npgsql;

namespace Tests.VELRETEC
{
    /// <summary>Rows for the general-ledger tests, written straight into the test database.</summary>
    static class GlData
    {
        /// <summary>A test database name of this test process (other runs may use the same names at the same time).</summary>
        public static string Name(string prefix)
        {
            return prefix + "_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
        }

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

namespace Tests.VELRETEC
{
    /// <summary>
    /// Closes the message boxes that a screen shows while the block runs (the test has no user to
    /// press OK) and keeps their text.
    /// </summary>
    sealed class MessageBoxCloser : System.IDisposable
    {
        System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        public System.Collections.Generic.List<string> Texts = new System.Collections.Generic.List<string>();

        public MessageBoxCloser() : this(false)
        {
        }

        /// <summary>anyDialog: every modal form is closed (Cancel), not only message boxes.</summary>
        public MessageBoxCloser(bool anyDialog)
        {
            _timer.Interval = 100;
            _timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                {
                    if (form.Modal && (anyDialog || form.GetType().Name.IndexOf("MessageBox", System.StringComparison.OrdinalIgnoreCase) != -1))
                    {
                        System.Text.StringBuilder text = new System.Text.StringBuilder();
                        _collect(form, text);
                        Texts.Add(text.ToString());
                        form.Close();
                        break;
                    }
                }
            };
            _timer.Start();
        }

        static void _collect(System.Windows.Forms.Control control, System.Text.StringBuilder text)
        {
            text.Append(control.Text).Append(' ');
            foreach (System.Windows.Forms.Control child in control.Controls)
            {
                _collect(child, text);
            }
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }

    /// <summary>Private members of the screens, as their own buttons and events reach them.</summary>
    static class Screen
    {
        public static T Field<T>(object owner, string name)
        {
            System.Type type = owner.GetType();
            while (type != null)
            {
                System.Reflection.FieldInfo field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
                type = type.BaseType;
            }
            throw new System.MissingFieldException(owner.GetType().Name, name);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            System.Type type = owner.GetType();
            while (type != null)
            {
                foreach (System.Reflection.MethodInfo method in type.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && method.GetParameters().Length == args.Length)
                    {
                        return method.Invoke(owner, args);
                    }
                }
                type = type.BaseType;
            }
            throw new System.MissingMethodException(owner.GetType().Name, name);
        }
    }
}
