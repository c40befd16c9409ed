/*
 * Holds the header of one document as plain public fields. The constructor sets only the document
 * number, trans_flag and trans_type. Every other field is assigned by the caller after
 * construction: string fields start as "" and numeric fields start at zero, so an amount that is
 * never set reads as 0 rather than null. Nothing here checks or derives any value.
 */
using System;

namespace VELRETEC
{
    /// <summary>
    /// Header of one document handed to _transProcessUserControl._addTransData, column for column
    /// as the posting query reads it (see _processQuery). Mirrors _transDetailDataObject.
    /// </summary>
    public class _transDataObject
    {
        /// <summary>
        /// Only these three values come through the constructor. The other fields keep their
        /// initial values until the caller assigns them.
        /// </summary>
        public _transDataObject(string doc_no, int trans_flag, int trans_type)
        {
            this.doc_no = doc_no;
            this.trans_flag = trans_flag;
            this.trans_type = trans_type;
        }
        /// <summary>
        /// Starts as "ic" for every new header unless the caller replaces it.
        /// </summary>
        public string trans = "ic";
        public int vat_type;
        public string tax_doc_no = "";
        public string cust_name = "";
        public string cust_code = "";
        public string remark = "";
        public decimal total_amount;
        public decimal service_amount;
        public decimal total_value;
        public decimal total_before_vat;
        public decimal total_except_vat;
        public decimal total_vat_value;
        public decimal total_discount;
        public decimal cash_amount;
        public decimal tax_at_pay;
        public decimal point_amount;
        public decimal coupon_amount;
        public decimal card_amount;
        public decimal chq_amount;
        public decimal tranfer_amount;
        public decimal total_income_amount;
        public decimal petty_cash_amount;
        public decimal discount_amount;
        /// <summary>
        /// The constructor overwrites this initial "" with its doc_no argument, which can be null.
        /// </summary>
        public string doc_no = "";
        public string doc_ref = "";
        /// <summary>yyyy-MM-dd, as a query gives it.</summary>
        public string doc_date = "";
        public string doc_time = "";
        public string doc_format_code = "";
        public int trans_type;
        public int inquiry_type;
        public int trans_flag;
        public decimal advance_amount;
        public decimal deposit_amount;
        public decimal credit_card_amount;
        public decimal credit_card_charge;
        public string tax_doc_date = "";
        public string branch_code = "";
        public string department_code = "";
        public string project_code = "";
        public string allocate_code = "";
        public string side_code = "";
        public string job_code = "";
        public decimal vat_next;
        public decimal total_cost;
        public decimal total_income_other;
        public decimal total_expense_other;
        public decimal vatBuyNoReturn;
        public decimal lost_profit_exchange_amount;
        public decimal total_other_currency;
        public decimal wallet_amount;
        public decimal _total_other_currency_charge;
    }
}
