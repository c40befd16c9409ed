/*
 * Holds one journal detail row as plain data deriving from TransactionBase. Every member is an
 * unvalidated auto-property except DocNoFilter, whose override returns an empty string whatever
 * doc_no holds.
 */
namespace NorreRel.Transaction
{
    using System;

    public class JournalDetailAlllocate : TransactionBase
    {
        public decimal allocate_amount { get; set; }

        public string allocate_code { get; set; }

        /// <summary>
        /// When unset, allocate_persent and allocate_amount both stay at decimal zero, and nothing
        /// here derives one from the other.
        /// </summary>
        public decimal allocate_persent { get; set; }

        public string account_code { get; set; }

        public string account_name { get; set; }

        public int account_year { get; set; }

        public string allocate_name { get; set; }

        public string book_code { get; set; }

        /// <summary>
        /// An unset doc_date keeps default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public System.DateTime doc_date { get; set; }

        public string doc_no { get; set; }

        public override string DocNoFilter() { return ""; }

        public int journal_type { get; set; }

        public int line_number { get; set; }

        public int line_number_detail { get; set; }

        public int period_number { get; set; }

        public int trans_flag { get; set; }
    }
}
