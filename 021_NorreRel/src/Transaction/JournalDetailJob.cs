/*
 * Holds one journal detail row carrying job_code and job_name alongside account, document and
 * period fields. It derives from TransactionBase, does no validation, and its DocNoFilter override
 * returns an empty string regardless of doc_no.
 */
namespace NorreRel.Transaction
{
    using System;

    public class JournalDetailJob : TransactionBase
    {
        public decimal allocate_amount { get; set; }

        public decimal allocate_persent { get; set; }

        public string account_code { get; set; }

        public string account_name { get; set; }

        public int account_year { get; set; }

        public string book_code { get; set; }

        public System.DateTime doc_date { get; set; }

        public string doc_no { get; set; }

        public override string DocNoFilter() { return ""; }

        public int journal_type { get; set; }

        public string job_name { get; set; }

        /// <summary>
        /// job_code and job_name are separate strings left null when unset, and nothing keeps them
        /// consistent with each other.
        /// </summary>
        public string job_code { get; set; }

        public int line_number { get; set; }

        public int line_number_detail { get; set; }

        public int period_number { get; set; }

        public int trans_flag { get; set; }
    }
}
