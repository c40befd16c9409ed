using System;
using System.Data;
using System.Text;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    /// <summary>
    /// A customer of ar_customer with its ar_customer_detail row. Loaded from a row, Insert writes
    /// back every column the row had.
    /// </summary>
    public class ARCustomer : SMLDataModelBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public ARCustomerDetail CustomerDetail { get; set; }
        private DataRowRecord _source;

        public override void LoadFromDataRow(DataRow row)
        {
            base.LoadFromDataRow(row);
            this._source = new DataRowRecord("ar_customer", row);
        }

        public override string DocNoFilter()
        {
            return this.code;
        }

        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder query = new StringBuilder();
            string code = MyLib._myGlobal._convertStrToQuery(this.code ?? "");
            if (deleteFirst)
            {
                query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM ar_customer WHERE code = '" + code + "' "));
                query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM ar_customer_detail WHERE ar_code = '" + code + "' "));
            }
            query.Append((this._source != null) ? this._source.InsertFrom(this) : MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("ar_customer")));
            if (this.CustomerDetail != null)
            {
                this.CustomerDetail.ar_code = this.code;
                query.Append(this.CustomerDetail.Insert(false));
            }
            return query.ToString();
        }
    }
}
