using System;

namespace NorreRel.MasterData
{
    /// <summary>
    /// A customer of ar_customer with its ar_customer_detail row. Loaded from a row, Insert writes
    /// back every column the row had.
    /// </summary>
    public class ARCustomer : SMLRowDataModelBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public ARCustomerDetail CustomerDetail { get; set; }

        public ARCustomer() : base("ar_customer", "code")
        {
        }

        public override string DocNoFilter()
        {
            return this.code;
        }

        public override string Insert(bool deleteFirst = false)
        {
            string query = this.QueryDelete(deleteFirst, "ar_customer", "code") + this.QueryDelete(deleteFirst, "ar_customer_detail", "ar_code") + base.Insert(false);
            if (this.CustomerDetail != null)
            {
                this.CustomerDetail.ar_code = this.code;
                query += this.CustomerDetail.Insert(false);
            }
            return query;
        }
    }
}
