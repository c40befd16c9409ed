/*
 * Shared helpers for the quality control and report tests. QcDatabase creates a database per test
 * process and drops it on Dispose, while Sql and Rows talk to that database directly through
 * Npgsql. Qc reads and writes private fields and calls non-public methods by reflection. It also
 * exports a report to a temporary text file and reads the lines back. Dialogs runs an action on
 * the calling thread while a background thread polls the open forms every 100 ms. Each modal
 * dialog it finds is handed to a handler or closed, so an action that opens message boxes does not
 * block the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Npgsql;
using SMLReport._report;

namespace Tests.IxveNex
{
    /// <summary>A test database from schema.sql for the quality control and report tests.</summary>
    public class QcDatabase : IDisposable
    {
        /// <summary>
        /// The name TestDb.Create returned; it is used both for connections and for the drop in
        /// Dispose.
        /// </summary>
        public readonly string Name;

        public QcDatabase() : this("t_qc_main")
        {
        }

        /// <summary>The name gets the test process's id: other test runs on the machine use their own database.</summary>
        protected QcDatabase(string name)
        {
            // For example, base name t_qc_main in process 4321 gives t_qc_main_4321.
            this.Name = TestDb.Create(name + "_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
        }

        /// <summary>Runs statements as they are (test data).</summary>
        public void Sql(params string[] statements)
        {
            // Sets the global database name so that framework code the test calls later uses this
            // database too. Rows does not set it.
            global::MyLib._myGlobal._databaseName = this.Name;
            using (NpgsqlConnection connection = new NpgsqlConnection(new global::MyLib._myFrameWork()._connectionString(this.Name)))
            {
                connection.Open();
                // All statements run in order on one connection with no transaction. If one
                // throws, the statements before it stay applied.
                foreach (string statement in statements)
                {
                    using (NpgsqlCommand command = new NpgsqlCommand(statement, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>Rows of a query, each as its cells' texts joined by "|".</summary>
        public List<string> Rows(string query)
        {
            List<string> result = new List<string>();
            using (NpgsqlConnection connection = new NpgsqlConnection(new global::MyLib._myFrameWork()._connectionString(this.Name)))
            {
                connection.Open();
                using (NpgsqlCommand command = new NpgsqlCommand(query, connection))
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string[] cells = new string[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            object value = reader.GetValue(i);
                            // Dates keep only the day as yyyy-MM-dd, and other values use the
                            // invariant culture, so decimals use a point. For example, the cells
                            // A001, 2.50 and a date of 2 January 2024 give "A001|2.50|2024-01-02".
                            cells[i] = (value is DateTime) ? ((DateTime)value).ToString("yyyy-MM-dd") : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        result.Add(string.Join("|", cells));
                    }
                }
            }
            return result;
        }

        public void Dispose()
        {
            TestDb.Drop(this.Name);
        }
    }

    static class Qc
    {
        /// <summary>Sets a private field of an object (a report's condition form, a screen's part).</summary>
        public static void Set(object target, string field, object value)
        {
            // Looks the field up on the runtime type only. Get and Call, in contrast, also walk up
            // the base types.
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(target, value);
        }

        public static T Get<T>(object target, string field)
        {
            // Walks from the runtime type up through its base types, because a private field
            // declared in a base class is not returned when the derived type is asked. The first
            // type that declares the field wins. If none does, MissingFieldException is thrown.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (info != null)
                {
                    return (T)info.GetValue(target);
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static object Call(object target, string method, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                // Matches by name and parameter count only. Parameter types are not compared, so
                // among overloads with the same count, the first one that GetMethods lists is
                // called.
                MethodInfo info = type.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                if (info != null)
                {
                    try
                    {
                        return info.Invoke(target, args);
                    }
                    catch (TargetInvocationException ex)
                    {
                        // Throws the exception that the invoked method itself raised, not the
                        // reflection wrapper, so tests see its real type.
                        throw ex.InnerException;
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        /// <summary>
        /// Builds a report with the condition form given (as its _condition field) and returns the
        /// exported rows: report name, condition, column titles, then one line a row.
        /// </summary>
        public static List<string> Export(_viewReport report, object condition, List<string> dialogs = null)
        {
            Set(report, "_condition", condition);
            // A Guid in the name gives every call its own file.
            string file = Path.Combine(Path.GetTempPath(), "t_qc_report_" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                report._view1._exportFileName = file;
                // The build runs under Dialogs, so modal windows it opens are closed and their
                // texts go into dialogs.
                Dialogs.Run(() => report._view1._buildReport(_reportType._export), dialogs);
                // Returns an empty list when the report wrote no file.
                return File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
            }
            finally
            {
                File.Delete(file);
            }
        }
    }

    /// <summary>
    /// Answers the modal dialogs (message boxes, the label print dialog, ...) that an action opens:
    /// each is given to the handler, or closed, and its text and labels are recorded.
    /// </summary>
    static class Dialogs
    {
        public static void Run(Action action, List<string> seen = null, Func<Form, bool> handler = null)
        {
            // Forms already handled are remembered, so a dialog that stays open across several
            // polls is handled only once.
            HashSet<Form> done = new HashSet<Form>();
            // The watcher reads this flag. The finally block clears it and then Join waits until
            // the watcher wakes from its sleep and ends.
            bool running = true;
            System.Threading.Thread watcher = new System.Threading.Thread(() =>
            {
                while (running)
                {
                    System.Threading.Thread.Sleep(100);
                    Form[] forms;
                    try
                    {
                        // OpenForms can change while the watcher copies it. When that raises
                        // InvalidOperationException, the round is skipped and the next poll
                        // retries.
                        forms = Application.OpenForms.Cast<Form>().ToArray();
                    }
                    catch (InvalidOperationException)
                    {
                        continue;
                    }
                    foreach (Form form in forms)
                    {
                        // Only visible modal forms are handled.
                        if (!form.Modal || done.Contains(form) || !form.Visible)
                        {
                            continue;
                        }
                        done.Add(form);
                        try
                        {
                            // Invoke runs the block on the form's own thread, whose modal loop
                            // keeps pumping messages while the action waits. The watcher blocks
                            // until the block has finished.
                            form.Invoke((MethodInvoker)delegate
                            {
                                if (seen != null)
                                {
                                    // Mono's message box draws its text itself (field msgbox_text).
                                    FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                                    // Records the Mono message box text when the form has that
                                    // field. Otherwise it records the title followed by all label
                                    // and text box texts, trimmed.
                                    seen.Add(((message != null) ? Convert.ToString(message.GetValue(form)) : (form.Text + " " + string.Join(" ", _texts(form)))).Trim());
                                }
                                bool kept = false;
                                try
                                {
                                    // The handler returns true to keep the form open. If there is
                                    // no handler, it returns false, or it throws, the form is
                                    // closed.
                                    kept = handler != null && handler(form);
                                }
                                catch (Exception ex)
                                {
                                    // A handler exception is recorded and logged instead of
                                    // thrown, so the action can still go on.
                                    seen?.Add("handler: " + ex.GetBaseException().Message);
                                    Console.Error.WriteLine("Dialogs handler: " + ex);
                                }
                                if (!kept)
                                {
                                    form.Close();
                                }
                            });
                        }
                        catch (Exception ex)
                        {
                            Console.Error.WriteLine("Dialogs: " + ex.Message);
                        }
                    }
                }
            });
            // A background thread cannot keep the process alive if the action never returns.
            watcher.IsBackground = true;
            watcher.Start();
            try
            {
                action();
            }
            finally
            {
                running = false;
                watcher.Join();
            }
        }

        /// <summary>
        /// Yields each child's text before the texts of that child's descendants. Only labels and
        /// text boxes with non-empty text are included.
        /// </summary>
        static IEnumerable<string> _texts(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if ((child is Label || child is TextBox) && child.Text.Length > 0)
                {
                    yield return child.Text;
                }
                foreach (string text in _texts(child))
                {
                    yield return text;
                }
            }
        }
    }
}
