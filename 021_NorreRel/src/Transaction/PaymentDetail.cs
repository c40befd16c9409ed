/*
 * Holds one payment line stored in cb_trans_detail. Payment keeps four lists of these and
 * overwrites their doc_no, trans_type, trans_flag, doc_date and ap_ar_code from the header.
 * Loading and saving go through the inherited reflection methods, which match properties to
 * columns by name.
 */
using System;

namespace NorreRel.Transaction
{
    public class PaymentDetail : TransactionBase
    {
        public int trans_type { get; set; }
        public int trans_flag { get; set; }
        public string doc_group { get; set; }
        public DateTime doc_date { get; set; }
        public string doc_no { get; set; }
        public string doc_ref { get; set; }
        public string trans_number { get; set; }
        public string chq_ref { get; set; }
        public string pass_book_code { get; set; }
        public string bank_code { get; set; }
        public string bank_branch { get; set; }
        public decimal exchange_rate { get; set; }
        public decimal amount { get; set; }
        public decimal fee_amount { get; set; }
        public decimal other_amount { get; set; }
        public decimal tax_at_pay { get; set; }
        public decimal sum_amount { get; set; }
        public int period_number { get; set; }
        public string approve_code { get; set; }
        /// <summary>
        /// Like the other DateTime fields here, a value left at its default has year 1.
        /// CreateQueryInsert writes it as SQL null, because it maps any year before 1800 to null. A
        /// date column that loads as DBNull is skipped, so an unset date round-trips as null.
        /// </summary>
        public DateTime approve_date { get; set; }
        public string remark { get; set; }
        public int status { get; set; }
        public int line_number { get; set; }
        public DateTime chq_date { get; set; }
        public DateTime chq_due_date { get; set; }
        public string no_approved { get; set; }
        public string credit_card_type { get; set; }
        public decimal charge { get; set; }
        public int doc_type { get; set; }
        public decimal balance_amount { get; set; }
        public DateTime doc_date_ref { get; set; }
        public string doc_time { get; set; }
        public int trans_number_type { get; set; }
        public int ap_ar_type { get; set; }
        public string ap_ar_code { get; set; }
        public int last_status { get; set; }
        public string sale_shift_id { get; set; }
        public int external_chq { get; set; }
        public int chq_on_hand { get; set; }
        public int is_doc_copy { get; set; }
        public string ref1 { get; set; }
        public string ref2 { get; set; }
        public string currency_code { get; set; }
        public decimal sum_amount_2 { get; set; }
        /// <summary>
        /// Returns an empty string rather than a document number.
        /// </summary>
        public override string DocNoFilter()
        {

            return "";
        }
    }
}
