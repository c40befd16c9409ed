/*
 * Gives every transaction class a reflection-based mapping between its public properties and
 * database columns of the same name. LoadFromDataRow copies the matching columns of a DataRow into
 * properties, converting by each property's type. CreateQueryInsert turns the current property
 * values back into one INSERT statement. Subclasses only declare properties and DocNoFilter, and
 * Insert returns an empty string unless a subclass overrides it to assemble its statements.
 */
using System;
using System.Data;
using System.Linq;

namespace NorreRel.Transaction
{
    public abstract class TransactionBase : ITransactionBase
    {
        public abstract string DocNoFilter();
        /// <summary>
        /// Properties without a column of the same name keep their current value, and columns
        /// without a property are ignored. Renaming a property therefore stops it from loading
        /// without any error.
        /// </summary>
        public virtual void LoadFromDataRow(System.Data.DataRow row)
        {
            foreach (System.Reflection.PropertyInfo property in this.GetType().GetProperties())
            {
                string p = property.Name;
                if (row.Table.Columns.Contains(p))
                {
                    TypeCode objTypeCode = Type.GetTypeCode(property.PropertyType);
                    switch (objTypeCode)
                    {
                        case TypeCode.Int32:
                            // Integers and decimals are parsed from the column's text by _intPhase
                            // and _decimalPhase, not cast from the stored value.
                            int iData = MyLib._myGlobal._intPhase(row[p].ToString());
                            this.GetType().GetProperty(p).SetValue(this, iData, null);
                            break;
                        case TypeCode.String:
                            // DBNull.ToString() is empty, so a null column loads as an empty
                            // string, not null.
                            string sData = (string)row[p].ToString();
                            this.GetType().GetProperty(p).SetValue(this, sData, null);
                            break;
                        case TypeCode.Decimal:
                            decimal cData = (decimal)MyLib._myGlobal._decimalPhase(row[p].ToString());
                            this.GetType().GetProperty(p).SetValue(this, cData, null);
                            break;
                        case TypeCode.DateTime:
                            // A DBNull date has empty text and is skipped, which leaves the
                            // property at its current value. On a fresh object that value is
                            // DateTime.MinValue, which CreateQueryInsert later writes as null.
                            if (row[p] != null)
                            {
                                String dateStr = row[p].ToString();
                                if (dateStr.Length > 0)
                                {
                                    if (dateStr.Length > 10)
                                    {
                                        System.DateTime date = MyLib._myGlobal._convertDateFromQuery((string)dateStr);
                                        this.GetType().GetProperty(p).SetValue(this, date, null);
                                    }
                                    else
                                    {
                                        System.DateTime date = MyLib._myGlobal._convertDateFromQuery((string)dateStr);
                                        this.GetType().GetProperty(p).SetValue(this, date, null);
                                    }
                                }
                            }
                            break;
                        default:
                            // Other types take the raw column value unconverted. Its runtime type
                            // must fit the property, or SetValue throws.
                            object data = row[p];
                            this.GetType().GetProperty(p).SetValue(this, data, null);
                            break;
                    }

                }
            }
        }
        /// <summary>
        /// Builds the column list and the value list in the same pass, so the nth column always
        /// pairs with the nth value. Null values and Object-typed properties, such as the child
        /// lists, are left out. A null string property therefore drops its column, and the table's
        /// default applies.
        /// </summary>
        public virtual string CreateQueryInsert(string tableName)
        {
            System.Text.StringBuilder columnList = new System.Text.StringBuilder();
            System.Text.StringBuilder columnListName = new System.Text.StringBuilder();
            System.Text.StringBuilder columnValues = new System.Text.StringBuilder();
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                string propertyName = p.Name;
                Object value = p.GetValue(this, null);
                TypeCode objTypeCode = Type.GetTypeCode(p.PropertyType);
                if ((value != null) && (objTypeCode != TypeCode.Object))
                {
                    if (columnList.Length > 0)
                    {
                        columnList.Append(",");
                    }
                    columnList.Append(propertyName);
                    if (columnListName.Length > 0)
                    {
                        columnListName.Append(",");
                    }
                    switch (objTypeCode)
                    {
                        case TypeCode.Int32:
                            // Integers and decimals go in unquoted, using their ToString text.
                            columnListName.Append(value);
                            break;
                        case TypeCode.String:
                            columnListName.Append("'" + MyLib._myGlobal._convertStrToQuery(value.ToString()) + "'");

                            break;
                        case TypeCode.DateTime:
                            System.DateTime tempValue = (System.DateTime)value;
                            // Dates before 1800, including an unset DateTime, become SQL null. A
                            // value at exactly 00:00:00 is written as a date only, while one at
                            // 14:30:00 takes the date-time branch and keeps its time.
                            if (tempValue.Year < 1800)
                            {
                                columnListName.Append("null");
                            }
                            else
                            {
                                if (tempValue.Hour == 0 && tempValue.Minute == 0 && tempValue.Second == 0)
                                {
                                    columnListName.Append("'" + MyLib._myGlobal._convertDateToQuery(tempValue) + "'");
                                }
                                else
                                {
                                    columnListName.Append("'" + MyLib._myGlobal._convertDateTimeToQuery(tempValue) + "'");
                                }
                            }
                            break;
                        case TypeCode.Decimal:
                            columnListName.Append(value);
                            break;
                        default:
                            columnListName.Append("'" + MyLib._myGlobal._convertStrToQuery(value.ToString()) + "'");
                            break;
                    }
                }
            }
            // When no property qualifies, the result is an empty string rather than an incomplete
            // INSERT.
            if (columnList.Length > 0)
            {
                columnValues.Append("INSERT INTO ").Append(tableName).Append("(").Append(columnList.ToString()).Append(") ").Append(" VALUES (").Append(columnListName.ToString()).Append(") ");
            }

            return columnValues.ToString();
        }
        /// <summary>
        /// This default returns an empty string whatever deleteFirst is, for classes that do not
        /// assemble their own set of statements.
        /// </summary>
        public virtual string Insert(bool deleteFirst = false)
        {
            return "";
        }
    }

}
