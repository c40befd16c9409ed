using System;
using System.Data;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    /// <summary>
    /// A record of one table, keyed by one field whose value DocNoFilter gives. Loaded from a row,
    /// Insert writes back every column the row had (the members over them), else the members;
    /// with deleteFirst the rows of the key go first.
    /// </summary>
    public abstract class SMLRowDataModelBase : SMLDataModelBase
    {
        private readonly string _tableName;
        private readonly string _keyField;
        private DataRowRecord _source;

        protected SMLRowDataModelBase(string tableName, string keyField)
        {
            this._tableName = tableName;
            this._keyField = keyField;
        }

        public override void LoadFromDataRow(DataRow row)
        {
            base.LoadFromDataRow(row);
            this._source = new DataRowRecord(this._tableName, row);
        }

        public override string Insert(bool deleteFirst = false)
        {
            return this.QueryDelete(deleteFirst, this._tableName, this._keyField)
                + ((this._source != null) ? this._source.InsertFrom(this) : MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert(this._tableName)));
        }

        /// <summary>The delete of the key's rows of a table when deleteFirst is set, else "".</summary>
        protected string QueryDelete(bool deleteFirst, string table, string keyField)
        {
            if (deleteFirst == false)
            {
                return "";
            }
            return MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM " + table + " WHERE " + keyField + " = '" + MyLib._myGlobal._convertStrToQuery(this.DocNoFilter() ?? "") + "' ");
        }
    }
}
