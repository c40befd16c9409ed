using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace MyLib
{
    /// <summary>
    /// Queries that take values: each ? outside quotes takes the next value, on the connection
    /// settings of _myFrameWork. A batch runs its statements in order in one transaction.
    /// </summary>
    public class _queryParameter
    {
        List<string> _statements = new List<string>();
        List<object[]> _values = new List<object[]>();

        /// <summary>A SELECT with values; an error gives an empty DataSet (no tables) and a line on stderr.</summary>
        public static DataSet _query(string databaseName, string query, params object[] values)
        {
            try
            {
                using (NpgsqlConnection __connection = new _myFrameWork()._open(databaseName))
                using (NpgsqlCommand __command = _command(__connection, null, query, values))
                using (NpgsqlDataAdapter __adapter = new NpgsqlDataAdapter(__command))
                {
                    DataSet __result = new DataSet();
                    __adapter.Fill(__result);
                    return __result;
                }
            }
            catch (Exception __ex)
            {
                Console.Error.WriteLine("_queryParameter._query [" + databaseName + "]: " + __ex.Message + Environment.NewLine + "  " + query);
                return new DataSet();
            }
        }

        /// <summary>Adds a statement with its values to the batch.</summary>
        public void _add(string statement, params object[] values)
        {
            _statements.Add(statement);
            _values.Add(values);
        }

        public int _count
        {
            get { return _statements.Count; }
        }

        /// <summary>
        /// Runs the batch in one transaction: "" when every statement ran, else the error text,
        /// and nothing of the batch stays.
        /// </summary>
        public string _run(string databaseName)
        {
            string __current = null;
            try
            {
                using (NpgsqlConnection __connection = new _myFrameWork()._open(databaseName))
                using (NpgsqlTransaction __transaction = __connection.BeginTransaction())
                {
                    for (int __loop = 0; __loop < _statements.Count; __loop++)
                    {
                        __current = _statements[__loop];
                        using (NpgsqlCommand __command = _command(__connection, __transaction, _statements[__loop], _values[__loop]))
                        {
                            __command.ExecuteNonQuery();
                        }
                    }
                    __transaction.Commit();
                }
                return "";
            }
            catch (Exception __ex)
            {
                Console.Error.WriteLine("_queryParameter._run [" + databaseName + "]: " + __ex.Message + Environment.NewLine + "  " + __current);
                return __ex.Message;
            }
        }

        /// <summary>
        /// The command of a query with values: a DateTime before year 1000 (an empty date) goes as
        /// null, a byte[] as bytea.
        /// </summary>
        internal static NpgsqlCommand _command(NpgsqlConnection connection, NpgsqlTransaction transaction, string query, object[] values)
        {
            StringBuilder __sql = new StringBuilder();
            int __index = 0;
            bool __inQuote = false;
            foreach (char __c in query)
            {
                if (__c == '\'')
                {
                    __inQuote = !__inQuote;
                }
                if (__c == '?' && __inQuote == false)
                {
                    __sql.Append("@p" + __index.ToString());
                    __index++;
                }
                else
                {
                    __sql.Append(__c);
                }
            }
            NpgsqlCommand __command = new NpgsqlCommand(__sql.ToString(), connection, transaction);
            for (int __loop = 0; __loop < __index; __loop++)
            {
                object __value = (values != null && __loop < values.Length) ? values[__loop] : null;
                if (__value is DateTime && ((DateTime)__value).Year < 1000)
                {
                    __value = null;
                }
                if (__value is byte[])
                {
                    __command.Parameters.Add(new NpgsqlParameter("p" + __loop.ToString(), NpgsqlDbType.Bytea) { Value = __value });
                }
                else
                {
                    __command.Parameters.AddWithValue("p" + __loop.ToString(), __value ?? DBNull.Value);
                }
            }
            return __command;
        }

        /// <summary>
        /// The codes of a quoted list as the screens pack them ('A','B', quotes inside doubled).
        /// </summary>
        public static string[] _unpackCodes(string codePack)
        {
            List<string> __codes = new List<string>();
            StringBuilder __code = null;
            string __text = codePack ?? "";
            for (int __loop = 0; __loop < __text.Length; __loop++)
            {
                char __c = __text[__loop];
                if (__code == null)
                {
                    if (__c == '\'')
                    {
                        __code = new StringBuilder();
                    }
                }
                else if (__c == '\'')
                {
                    if (__loop + 1 < __text.Length && __text[__loop + 1] == '\'')
                    {
                        __code.Append('\'');
                        __loop++;
                    }
                    else
                    {
                        __codes.Add(__code.ToString());
                        __code = null;
                    }
                }
                else
                {
                    __code.Append(__c);
                }
            }
            return __codes.ToArray();
        }
    }
}
