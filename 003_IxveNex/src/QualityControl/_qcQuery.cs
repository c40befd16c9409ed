using System;
using System.Data;
using System.Text;
using Npgsql;

namespace IxveNex.QualityControl
{
    /// <summary>
    /// Queries of the quality control classes that take values: the values go as parameters (?
    /// markers outside quotes, in order), on the connection settings of MyLib._myFrameWork.
    /// </summary>
    internal static class _qcQuery
    {
        /// <summary>A SELECT with values; an error gives an empty DataSet (no tables) and a line on stderr.</summary>
        public static DataSet _select(string query, params object[] values)
        {
            try
            {
                using (NpgsqlConnection __connection = new NpgsqlConnection(new MyLib._myFrameWork()._connectionString(MyLib._myGlobal._databaseName)))
                {
                    __connection.Open();
                    using (NpgsqlCommand __command = _command(__connection, null, query, values))
                    using (NpgsqlDataAdapter __adapter = new NpgsqlDataAdapter(__command))
                    {
                        DataSet __result = new DataSet();
                        __adapter.Fill(__result);
                        return __result;
                    }
                }
            }
            catch (Exception __ex)
            {
                Console.Error.WriteLine("_qcQuery: " + __ex.Message + Environment.NewLine + "  " + query);
                return new DataSet();
            }
        }

        /// <summary>
        /// Statements with values (each an array: the statement, then its values) in one
        /// transaction; "" when all ran, else the error text (and nothing is kept).
        /// </summary>
        public static string _execute(params object[][] statements)
        {
            try
            {
                using (NpgsqlConnection __connection = new NpgsqlConnection(new MyLib._myFrameWork()._connectionString(MyLib._myGlobal._databaseName)))
                {
                    __connection.Open();
                    using (NpgsqlTransaction __transaction = __connection.BeginTransaction())
                    {
                        foreach (object[] __statement in statements)
                        {
                            object[] __values = new object[__statement.Length - 1];
                            Array.Copy(__statement, 1, __values, 0, __values.Length);
                            using (NpgsqlCommand __command = _command(__connection, __transaction, (string)__statement[0], __values))
                            {
                                __command.ExecuteNonQuery();
                            }
                        }
                        __transaction.Commit();
                    }
                }
                return "";
            }
            catch (Exception __ex)
            {
                Console.Error.WriteLine("_qcQuery: " + __ex.Message);
                return __ex.Message;
            }
        }

        static NpgsqlCommand _command(NpgsqlConnection connection, NpgsqlTransaction transaction, string query, object[] values)
        {
            StringBuilder __sql = new StringBuilder();
            int __index = 0;
            bool __inQuote = false;
            foreach (char __char in query)
            {
                if (__char == '\'')
                {
                    __inQuote = !__inQuote;
                }
                if (__char == '?' && !__inQuote)
                {
                    __sql.Append("@p" + __index.ToString());
                    __index++;
                }
                else
                {
                    __sql.Append(__char);
                }
            }
            NpgsqlCommand __command = new NpgsqlCommand(__sql.ToString(), connection, transaction);
            for (int __loop = 0; __loop < __index; __loop++)
            {
                object __value = (values != null && __loop < values.Length) ? values[__loop] : null;
                // An empty date (year 1) is stored as null.
                if (__value is DateTime && ((DateTime)__value).Year < 1000)
                {
                    __value = null;
                }
                __command.Parameters.AddWithValue("p" + __loop.ToString(), __value ?? DBNull.Value);
            }
            return __command;
        }
    }
}
