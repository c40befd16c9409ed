using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.LordeRio
{
    /// <summary>
    /// A test database from schema.sql named prefix_pid (runs of other checkouts use the same
    /// prefixes at the same time), made the program's database, dropped at the end.
    /// </summary>
    internal sealed class InventoryDb : IDisposable
    {
        public readonly string Name;

        public InventoryDb(string prefix)
        {
            Name = TestDb.Create(prefix + "_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
        }

        public void Dispose()
        {
            TestDb.Drop(Name);
        }
    }

    /// <summary>
    /// Answers the message boxes that a screen shows while it is used from a test: a timer on the
    /// UI thread (it ticks inside the box's own message loop) closes every open message box and
    /// keeps its text.
    /// </summary>
    internal sealed class MessageBoxCloser : IDisposable
    {
        readonly Timer _timer = new Timer();
        public readonly List<string> Texts = new List<string>();

        public MessageBoxCloser()
        {
            _timer.Interval = 50;
            _timer.Tick += delegate
            {
                List<Form> open = new List<Form>();
                foreach (Form form in Application.OpenForms)
                {
                    open.Add(form);
                }
                foreach (Form form in open)
                {
                    if (form.GetType().Name.IndexOf("MessageBox", StringComparison.Ordinal) != -1 && form.Visible)
                    {
                        Texts.Add(_text(form));
                        form.Close();
                    }
                }
            };
            _timer.Start();
        }

        /// <summary>The message of a message box: the longest text it holds other than its caption.</summary>
        static string _text(Form form)
        {
            string result = "";
            for (Type type = form.GetType(); type != null && type != typeof(Form); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    string value = (field.FieldType == typeof(string)) ? (string)field.GetValue(form) : null;
                    if (value != null && value != form.Text && value.Length > result.Length)
                    {
                        result = value;
                    }
                }
            }
            return result;
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
