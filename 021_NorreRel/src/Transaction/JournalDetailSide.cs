/*
 * Holds one side-list row of a journal, stored in gl_journal_side_list. JournalTransaction loads
 * it from a DataRow and writes it back through the inherited reflection methods, and each property
 * name stands for the column of the same name.
 */
using System;

namespace NorreRel.Transaction
{
    public class JournalDetailSide : TransactionBase
    {
        public DateTime doc_date { get; set; }
        public string book_code { get; set; }
        public string doc_no { get; set; }
        public int line_number { get; set; }
        public int line_number_detail { get; set; }
        public string side_code { get; set; }
        public string side_name { get; set; }
        public decimal allocate_persent { get; set; }
        public decimal allocate_amount { get; set; }
        public string account_code { get; set; }
        public int period_number { get; set; }
        public int journal_type { get; set; }
        public int trans_flag { get; set; }
        public string account_name { get; set; }
        public int account_year { get; set; }

        /// <summary>
        /// Returns an empty string, while JournalTransaction returns its doc_no.
        /// </summary>
        public override string DocNoFilter()
        {
            return "";
        }
    }
}
