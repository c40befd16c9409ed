/*
 * Holds one journal detail row carrying project_code and project_name alongside account, document
 * and period fields. It derives from TransactionBase, does no validation, and its DocNoFilter
 * override returns an empty string regardless of doc_no.
 */
namespace NorreRel.Transaction
{
    using System;

    public class JournalDetailProject : TransactionBase
    {
        public decimal allocate_amount { get; set; }

        public decimal allocate_persent { get; set; }

        public string account_code { get; set; }

        public string account_name { get; set; }

        /// <summary>
        /// account_year and period_number are plain ints defaulting to 0, and this class places no
        /// range on either.
        /// </summary>
        public int account_year { get; set; }

        public string book_code { get; set; }

        public System.DateTime doc_date { get; set; }

        public string doc_no { get; set; }

        public override string DocNoFilter() { return ""; }

        public int journal_type { get; set; }

        public int line_number { get; set; }

        public int line_number_detail { get; set; }

        public int period_number { get; set; }

        public string project_code { get; set; }

        public string project_name { get; set; }

        public int trans_flag { get; set; }
    }
}
