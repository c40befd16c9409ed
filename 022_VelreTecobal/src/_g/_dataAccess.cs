using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Npgsql;

namespace _g
{
    /// <summary>
    /// Queries of this library that take values: the values go as parameters (? markers outside
    /// quotes, in order), on the connection settings of MyLib._myFrameWork.
    /// </summary>
    internal static class _dataAccess
    {
        /// <summary>A SELECT with values; an error gives an empty DataSet (no tables).</summary>
        public static DataSet _query(string databaseName, string query, params object[] values)
        {
            try
            {
                using (NpgsqlConnection connection = new NpgsqlConnection(new MyLib._myFrameWork()._connectionString(databaseName)))
                {
                    connection.Open();
                    using (NpgsqlCommand command = _command(connection, query, values))
                    using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(command))
                    {
                        DataSet result = new DataSet();
                        adapter.Fill(result);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("_g._dataAccess [" + databaseName + "]: " + ex.Message + Environment.NewLine + "  " + query);
                return new DataSet();
            }
        }

        /// <summary>A statement with values: "" when it ran, else the error text.</summary>
        public static string _execute(string databaseName, string query, params object[] values)
        {
            return new MyLib._myFrameWork()._queryByteData(databaseName, query, values);
        }

        static NpgsqlCommand _command(NpgsqlConnection connection, string query, object[] values)
        {
            StringBuilder sql = new StringBuilder();
            int index = 0;
            bool inQuote = false;
            foreach (char c in query)
            {
                if (c == '\'')
                {
                    inQuote = !inQuote;
                }
                if (c == '?' && inQuote == false)
                {
                    sql.Append("@p" + index.ToString());
                    index++;
                }
                else
                {
                    sql.Append(c);
                }
            }
            NpgsqlCommand command = new NpgsqlCommand(sql.ToString(), connection);
            for (int i = 0; i < index; i++)
            {
                object value = (values != null && i < values.Length) ? values[i] : null;
                command.Parameters.AddWithValue("p" + i.ToString(), value ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>The codes of a quoted list as _g.g._getItemRepack builds it ('A','B').</summary>
        public static string[] _unpackCodes(string codePack)
        {
            List<string> codes = new List<string>();
            if (codePack == null)
            {
                return codes.ToArray();
            }
            StringBuilder code = null;
            for (int i = 0; i < codePack.Length; i++)
            {
                char c = codePack[i];
                if (code == null)
                {
                    if (c == '\'')
                    {
                        code = new StringBuilder();
                    }
                }
                else if (c == '\'')
                {
                    if (i + 1 < codePack.Length && codePack[i + 1] == '\'')
                    {
                        code.Append('\'');
                        i++;
                    }
                    else
                    {
                        codes.Add(code.ToString());
                        code = null;
                    }
                }
                else
                {
                    code.Append(c);
                }
            }
            return codes.ToArray();
        }
    }
}
