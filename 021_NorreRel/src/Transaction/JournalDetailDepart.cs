/*
 * Holds one journal detail row carrying department_code and department_name alongside account,
 * document and period fields. It derives from TransactionBase, does no validation, and overrides
 * DocNoFilter to return an empty string without reading doc_no.
 */
namespace NorreRel.Transaction
{
    using System;

    public class JournalDetailDepart : TransactionBase
    {
        public decimal allocate_amount { get; set; }

        public decimal allocate_persent { get; set; }

        public string account_code { get; set; }

        public string account_name { get; set; }

        public int account_year { get; set; }

        public string book_code { get; set; }

        public string department_code { get; set; }

        public string department_name { get; set; }

        public System.DateTime doc_date { get; set; }

        public string doc_no { get; set; }

        public override string DocNoFilter() { return ""; }

        public int journal_type { get; set; }

        /// <summary>
        /// line_number and line_number_detail are independent ints that default to 0, and this
        /// class enforces no uniqueness or ordering between them.
        /// </summary>
        public int line_number { get; set; }

        public int line_number_detail { get; set; }

        public int period_number { get; set; }

        public int trans_flag { get; set; }
    }
}
