/*
 * Holds one bank passbook record: bank code and branch, book type and number, tax number, two
 * names, status, two account codes, chq fee rates and amounts with their minimums and maximums,
 * mobile_use and currency. Through the MasterDataTransactionBase overrides it supplies the table
 * erp_pass_book, code as both the primary key and the ordering column, a display name, and its own
 * code as the document filter.
 */
namespace NorreRel.MasterData
{
    public class PassBook : Transaction.MasterDataTransactionBase
    {
        #region Field Declarations

        public string code { get; set; }

        public string bank_code { get; set; }

        public string bank_branch { get; set; }

        public string book_type { get; set; }

        public string book_number { get; set; }

        public string tax_number { get; set; }

        public string name_1 { get; set; }

        public string name_2 { get; set; }

        public string remark { get; set; }

        public int status { get; set; }

        public string guid_code { get; set; }

        public string account_code_1 { get; set; }

        public string account_code_2 { get; set; }

        public decimal chq_fee_rate { get; set; }

        public decimal chq_fee_rate_amount { get; set; }

        public decimal min_chq_fee_rate { get; set; }

        public decimal min_chq_fee_amount { get; set; }

        public decimal max_chq_fee_rate { get; set; }

        public decimal max_chq_fee_amount { get; set; }

        public int mobile_use { get; set; }

        public string currency_code {get; set; }
        #endregion

        public override string DataProcessName()
        {
            return "สมุดธนาคาร";
        }

        /// <summary>
        /// Returns the record's own code, which is the value of the column that PrimaryKey names.
        /// </summary>
        public override string DocNoFilter()
        {
            return code;
        }

        public override string OrderBy()
        {
            return "code";
        }

        public override string PrimaryKey()
        {
            return "code";
        }

        public override string TableName()
        {
            return "erp_pass_book";
        }
    }
}
