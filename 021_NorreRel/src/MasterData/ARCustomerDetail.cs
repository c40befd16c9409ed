using System;

namespace NorreRel.MasterData
{
    /// <summary>
    /// The ar_customer_detail row of a customer (tax branch, credit terms, ...).
    /// </summary>
    public class ARCustomerDetail : SMLRowDataModelBase
    {
        public string ar_code { get; set; }
        public int branch_type { get; set; }
        public string branch_code { get; set; }

        public ARCustomerDetail() : base("ar_customer_detail", "ar_code")
        {
        }

        public override string DocNoFilter()
        {
            return this.ar_code;
        }
    }
}
