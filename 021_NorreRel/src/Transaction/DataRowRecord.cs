/*
 * Holds one database row as an ordered list of column names plus a name-to-value map, and turns it
 * back into an INSERT statement. A record is filled from a DataRow with all its columns in table
 * order. It can be changed through the indexer, or by InsertFrom copying a typed model's scalar
 * properties over matching columns. Insert then renders every column except roworder and
 * byte-array values. FromRows and InsertRecords work on whole lists, so a document class can load
 * a child table's rows and later write them all back as one string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

namespace NorreRel.Transaction
{
    /// <summary>
    /// One row of a child table that is copied as it stands (every column of the source row), for
    /// the tables that no caller reads by member: gl_journal_vat_buy, gl_wht_list(_detail),
    /// ap_ar_trans_detail, ic_unit_use, ic_inventory_set_detail, ic_inventory_price, the promotion
    /// and asset child tables.
    /// </summary>
    public class DataRowRecord : TransactionBase
    {
        /// <summary>
        /// Target table used by Insert; CreateQueryInsert itself takes the table name as an
        /// argument instead.
        /// </summary>
        private string _tableName;
        /// <summary>
        /// Keeps the column order for the INSERT, which the dictionary alone does not promise; the
        /// constructor, LoadFromDataRow and the indexer keep _columns and _values holding the same
        /// names.
        /// </summary>
        private List<string> _columns = new List<string>();
        private Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// A null row gives an empty record, whose CreateQueryInsert returns an empty string until
        /// columns are set through the indexer.
        /// </summary>
        public DataRowRecord(string tableName, DataRow row)
        {
            this._tableName = tableName;
            if (row != null)
            {
                this.LoadFromDataRow(row);
            }
        }

        public override void LoadFromDataRow(DataRow row)
        {
            this._columns.Clear();
            this._values.Clear();
            foreach (DataColumn column in row.Table.Columns)
            {
                // The ContainsKey check keeps a name from being listed twice in _columns.
                if (this._values.ContainsKey(column.ColumnName) == false)
                {
                    this._columns.Add(column.ColumnName);
                    this._values[column.ColumnName] = row[column];
                }
            }
        }

        /// <summary>
        /// Reading a column the record lacks gives null, which the insert writes as null; setting
        /// one it lacks appends it at the end of the column order.
        /// </summary>
        public object this[string column]
        {
            get { return this._values.ContainsKey(column) ? this._values[column] : null; }
            set
            {
                if (this._values.ContainsKey(column) == false)
                {
                    this._columns.Add(column);
                }
                this._values[column] = value;
            }
        }

        public override string DocNoFilter()
        {
            return "";
        }

        public override string CreateQueryInsert(string tableName)
        {
            StringBuilder columnList = new StringBuilder();
            StringBuilder valueList = new StringBuilder();
            foreach (string column in this._columns)
            {
                object value = this._values[column];
                // roworder is the target table's own serial number.
                if (value is byte[] || column == "roworder")
                {
                    continue;
                }
                // The comma goes before every column after the first, in both lists at once, so
                // names and values stay aligned.
                if (columnList.Length > 0)
                {
                    columnList.Append(",");
                    valueList.Append(",");
                }
                columnList.Append(column);
                if (value == null || value == DBNull.Value)
                {
                    valueList.Append("null");
                }
                else if (value is DateTime)
                {
                    DateTime date = (DateTime)value;
                    // Years before 1800 are written as null; for example, DateTime.MinValue (year
                    // 1) from an unset field.
                    if (date.Year < 1800)
                    {
                        valueList.Append("null");
                    }
                    else if (date.TimeOfDay.Ticks == 0)
                    {
                        valueList.Append("'" + MyLib._myGlobal._convertDateToQuery(date) + "'");
                    }
                    else
                    {
                        valueList.Append("'" + MyLib._myGlobal._convertDateTimeToQuery(date) + "'");
                    }
                }
                else if (value is bool)
                {
                    valueList.Append(((bool)value) ? "true" : "false");
                }
                else if (value is decimal || value is int || value is long || value is short || value is double || value is float)
                {
                    // Numbers use the invariant culture, so the decimal separator is always a dot:
                    // 1234.5, never a locale's 1234,5.
                    valueList.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                else
                {
                    // Everything else, strings included, is quoted after passing through
                    // _convertStrToQuery.
                    valueList.Append("'" + MyLib._myGlobal._convertStrToQuery(value.ToString()) + "'");
                }
            }
            // A record with no writable column yields no statement at all, rather than an INSERT
            // with empty lists.
            if (columnList.Length == 0)
            {
                return "";
            }
            return "INSERT INTO " + tableName + "(" + columnList.ToString() + ")  VALUES (" + valueList.ToString() + ") ";
        }

        public override string Insert(bool deleteFirst = false)
        {
            // Passed through _convertTextToXmlForQuery like every statement these classes return,
            // so the returned strings can be appended to one another.
            return MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert(this._tableName));
        }

        /// <summary>
        /// The insert of this row after the model's values have been put over the columns that
        /// the row has (a model loaded from the row and then changed, e.g. renumbered, keeps every
        /// other column of the source).
        /// </summary>
        public string InsertFrom(TransactionBase model)
        {
            foreach (System.Reflection.PropertyInfo property in model.GetType().GetProperties())
            {
                // Copies only properties that have no index parameters, whose name matches an
                // existing column and whose type code is not Object (primitives, string, decimal,
                // DateTime); lists and nested records are skipped, and no new column is added.
                if (property.GetIndexParameters().Length == 0 && this._values.ContainsKey(property.Name) && Type.GetTypeCode(property.PropertyType) != TypeCode.Object)
                {
                    object value = property.GetValue(model, null);
                    // A null model value, such as an unset string, leaves the source column as
                    // loaded instead of blanking it.
                    if (value != null)
                    {
                        this._values[property.Name] = value;
                    }
                }
            }
            return this.Insert(false);
        }

        /// <summary>The inserts of the records of the lists that are set.</summary>
        public static string InsertRecords(params List<DataRowRecord>[] lists)
        {
            StringBuilder query = new StringBuilder();
            foreach (List<DataRowRecord> records in lists)
            {
                // Null lists are skipped, so a document can pass child lists it never loaded.
                if (records != null)
                {
                    foreach (DataRowRecord record in records)
                    {
                        query.Append(record.Insert(false));
                    }
                }
            }
            return query.ToString();
        }

        /// <summary>
        /// One record per row, all of the given table.
        /// </summary>
        public static List<DataRowRecord> FromRows(string tableName, DataRow[] rows)
        {
            List<DataRowRecord> result = new List<DataRowRecord>();
            // Null rows give an empty list, never null.
            if (rows != null)
            {
                foreach (DataRow row in rows)
                {
                    result.Add(new DataRowRecord(tableName, row));
                }
            }
            return result;
        }
    }
}
