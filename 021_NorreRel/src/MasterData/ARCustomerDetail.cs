using System;
using System.Data;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    /// <summary>
    /// The ar_customer_detail row of a customer (tax branch, credit terms, ...).
    /// </summary>
    public class ARCustomerDetail : SMLDataModelBase
    {
        public string ar_code { get; set; }
        public int branch_type { get; set; }
        public string branch_code { get; set; }
        private DataRowRecord _source;

        public override void LoadFromDataRow(DataRow row)
        {
            base.LoadFromDataRow(row);
            this._source = new DataRowRecord("ar_customer_detail", row);
        }

        public override string DocNoFilter()
        {
            return this.ar_code;
        }

        public override string Insert(bool deleteFirst = false)
        {
            string query = "";
            if (deleteFirst)
            {
                query = MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM ar_customer_detail WHERE ar_code = '" + MyLib._myGlobal._convertStrToQuery(this.ar_code ?? "") + "' ");
            }
            return query + ((this._source != null) ? this._source.InsertFrom(this) : MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("ar_customer_detail")));
        }
    }
}
