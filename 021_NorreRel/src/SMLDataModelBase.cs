/*
 * Builds a SELECT statement whose column list comes from the public property names of the runtime
 * subclass, inherited ones included. Each of those names must therefore match a column in the
 * given table.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;

namespace NorreRel
{
    public abstract class SMLDataModelBase : NorreRel.Transaction.TransactionBase
    {
        public string SelectQuery(string tableName)
        {
            System.Text.StringBuilder returnValue = new StringBuilder();

            string fieldList = this.GetFieldList();
            if (fieldList.Length > 0)
            {
                returnValue.Append("SELECT " + fieldList + " FROM " + tableName);
            }
            return returnValue.ToString();
        }

        public string GetFieldList()
        {
            System.Text.StringBuilder returnValue = new StringBuilder();
            System.Type myType = this.GetType();
            System.Reflection.PropertyInfo[] myPropriety = myType.GetProperties();
            foreach (System.Reflection.PropertyInfo pi in myPropriety)
            {
                string fieldName = pi.Name;
                // Keeps only properties whose type code is not Object: strings, numbers, DateTime
                // and enums are listed, while classes, collections and nullable types are skipped.
                // If nothing is kept, SelectQuery returns an empty string.
                if (System.Type.GetTypeCode(pi.PropertyType) != TypeCode.Object)
                {
                    if (returnValue.Length > 0)
                    {
                        returnValue.Append(",");
                    }
                    returnValue.Append(fieldName);
                }
            }
            return returnValue.ToString();
        }
    }
}
