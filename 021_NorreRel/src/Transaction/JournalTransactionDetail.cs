/*
 * Holds one debit or credit line of a journal, stored in gl_journal_detail. JournalTransaction
 * builds these from DataRows and emits one INSERT per line, and each property name stands for the
 * column of the same name.
 */
using System;

namespace NorreRel.Transaction
{
    public class JournalTransactionDetail : TransactionBase
    {
        public DateTime doc_date { get; set; }
        public string book_code { get; set; }
        public string doc_no { get; set; }
        public int line_number { get; set; }
        public string account_code { get; set; }
        public string account_name { get; set; }
        public string description { get; set; }
        public decimal credit { get; set; }
        public decimal debit { get; set; }
        public int period_number { get; set; }
        public int debit_or_credit { get; set; }
        public int journal_type { get; set; }
        public int trans_flag { get; set; }
        public int is_pass { get; set; }
        public string branch_code { get; set; }
        public int account_year { get; set; }

        /// <summary>
        /// Returns an empty string, unlike JournalTransaction, which returns its doc_no.
        /// </summary>
        public override string DocNoFilter()
        {
            return "";
        }
    }
}
