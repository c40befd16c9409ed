/*
 * Holds a payment document header bound for cb_trans and four lists of PaymentDetail lines bound
 * for cb_trans_detail. The lines are loaded list by list through the Set methods, which build each
 * PaymentDetail with the inherited reflection loader. Insert copies nothing from the header to the
 * lines. Callers therefore push the header's number, flags, date and party code down with setDocNo
 * and setTransdetail before saving. Insert then joins one XML-wrapped INSERT per row into a single
 * returned string.
 */
using System;
using System.Text;

namespace NorreRel.Transaction
{
    public class Payment : TransactionBase
    {
        /// <summary>
        /// Also copied onto every line by setTransdetail, together with trans_flag.
        /// </summary>
        public int trans_type { get; set; }
        public int trans_flag { get; set; }
        public string doc_group { get; set; }
        public DateTime doc_date { get; set; }
        public string doc_no { get; set; }
        public string doc_ref { get; set; }
        public string book_code { get; set; }
        public string description { get; set; }
        public string currency_code { get; set; }
        public decimal exchange_rate { get; set; }
        public decimal total_amount { get; set; }
        public decimal total_fee_amount { get; set; }
        public decimal total_other_amount { get; set; }
        public decimal total_tax_at_pay { get; set; }
        public decimal total_net_amount { get; set; }
        public string remark { get; set; }
        public int status { get; set; }
        public decimal cash_amount { get; set; }
        public decimal chq_amount { get; set; }
        public decimal tranfer_amount { get; set; }
        public decimal card_amount { get; set; }
        public decimal total_amount_pay { get; set; }
        public decimal total_income_amount { get; set; }
        public decimal deposit_amount { get; set; }
        public decimal advance_amount { get; set; }
        public decimal petty_cash_amount { get; set; }
        public string doc_time { get; set; }
        public string ap_ar_code { get; set; }
        public int pay_type { get; set; }
        public string doc_format_code { get; set; }
        public decimal pay_cash_amount { get; set; }
        public decimal money_change { get; set; }
        public decimal coupon_amount { get; set; }
        public decimal point_amount { get; set; }
        public decimal point_qty { get; set; }
        public decimal point_rate { get; set; }
        public decimal total_credit_charge { get; set; }
        public string branch_code { get; set; }
        public string cashier_code { get; set; }
        public string sale_shift_id { get; set; }
        public decimal discount_amount { get; set; }
        public decimal total_income_other { get; set; }
        public decimal total_expense_other { get; set; }
        public decimal total_other_currency { get; set; }
        public int is_doc_copy { get; set; }
        public decimal wallet_amount { get; set; }
        public decimal total_other_currency_charge { get; set; }
        /// <summary>
        /// These lists are left out of the header INSERT because CreateQueryInsert skips
        /// Object-typed properties. Every method here skips a null list, except the Set methods,
        /// which replace it.
        /// </summary>
        public System.Collections.Generic.List<PaymentDetail> PayTransferDetail { get; set; }
        public System.Collections.Generic.List<PaymentDetail> PayChequeDetail { get; set; }
        public System.Collections.Generic.List<PaymentDetail> PayCreditCardDetail { get; set; }
        public System.Collections.Generic.List<PaymentDetail> PayOtherDetail { get; set; }
        /// <summary>
        /// Declared without override, so it hides TransactionBase.Insert. A call through a
        /// TransactionBase reference runs the base method and gets an empty string.
        /// </summary>
        public string Insert(bool deleteFirst = false)
        {
            System.Text.StringBuilder queryList = new StringBuilder();
            // The header row is written only when doc_no is non-empty. The detail rows below are
            // written either way, so a payment without a number yields only cb_trans_detail
            // inserts.
            if (this.doc_no != null && this.doc_no.Length > 0)
            {
                queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("cb_trans")));
            }

            // All four lists go into cb_trans_detail in the order transfer, cheque, credit card,
            // other. The table receives only each PaymentDetail's own field values, not which list
            // the row came from.
            if (PayTransferDetail != null)
            {
                foreach (PaymentDetail d in PayTransferDetail)
                {
                    queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(d.CreateQueryInsert("cb_trans_detail")));
                }
            }
            if (PayChequeDetail != null)
            {
                foreach (PaymentDetail d in PayChequeDetail)
                {
                    queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(d.CreateQueryInsert("cb_trans_detail")));
                }
            }
            if (PayCreditCardDetail != null)
            {
                foreach (PaymentDetail d in PayCreditCardDetail)
                {
                    queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(d.CreateQueryInsert("cb_trans_detail")));
                }
            }
            if (PayOtherDetail != null)
            {
                foreach (PaymentDetail d in PayOtherDetail)
                {
                    queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(d.CreateQueryInsert("cb_trans_detail")));
                }
            }
            // The result is empty when doc_no is empty and every list is null or empty.
            return queryList.ToString();
        }

        /// <summary>
        /// Gives the header and every line in all four lists the same number. Call it after the
        /// lists are loaded and before Insert; lines added afterwards keep whatever doc_no they
        /// had.
        /// </summary>
        public void setDocNo(string newDocNo)
        {
            this.doc_no = newDocNo;

            if (this.PayTransferDetail != null)
            {
                for (int loop = 0; loop < this.PayTransferDetail.Count; loop++)
                {
                    this.PayTransferDetail[loop].doc_no = newDocNo;
                }
            }

            if (this.PayChequeDetail != null)
            {
                for (int loop = 0; loop < this.PayChequeDetail.Count; loop++)
                {
                    this.PayChequeDetail[loop].doc_no = newDocNo;
                }
            }
            if (this.PayCreditCardDetail != null)
            {
                for (int loop = 0; loop < this.PayCreditCardDetail.Count; loop++)
                {
                    this.PayCreditCardDetail[loop].doc_no = newDocNo;
                }
            }
            if (this.PayOtherDetail != null)
            {
                for (int loop = 0; loop < this.PayOtherDetail.Count; loop++)
                {
                    this.PayOtherDetail[loop].doc_no = newDocNo;
                }
            }

        }

        /// <summary>
        /// Stamps trans_type, trans_flag and ap_ar_code on the header, and those three plus
        /// doc_date on every line. The header's own doc_date is not changed here. Example:
        /// setTransdetail(2, 1, d, "C001") gives each line trans_flag 2, trans_type 1, doc_date d
        /// and ap_ar_code "C001".
        /// </summary>
        public void setTransdetail(int trans_flag, int trans_type, DateTime doc_date, string cust_code)
        {
            this.trans_type = trans_type;
            this.trans_flag = trans_flag;
            this.ap_ar_code = cust_code;
            if (this.PayTransferDetail != null)
            {
                for (int loop = 0; loop < this.PayTransferDetail.Count; loop++)
                {
                    PayTransferDetail[loop].trans_type = trans_type;
                    PayTransferDetail[loop].trans_flag = trans_flag;
                    PayTransferDetail[loop].doc_date = doc_date;
                    PayTransferDetail[loop].ap_ar_code = cust_code;
                }
            }

            if (this.PayChequeDetail != null)
            {
                for (int loop = 0; loop < this.PayChequeDetail.Count; loop++)
                {
                    PayChequeDetail[loop].trans_type = trans_type;
                    PayChequeDetail[loop].trans_flag = trans_flag;
                    PayChequeDetail[loop].doc_date = doc_date;
                    PayChequeDetail[loop].ap_ar_code = cust_code;

                }
            }
            if (this.PayCreditCardDetail != null)
            {
                for (int loop = 0; loop < this.PayCreditCardDetail.Count; loop++)
                {
                    PayCreditCardDetail[loop].trans_type = trans_type;
                    PayCreditCardDetail[loop].trans_flag = trans_flag;
                    PayCreditCardDetail[loop].doc_date = doc_date;
                    PayCreditCardDetail[loop].ap_ar_code = cust_code;

                }
            }
            if (this.PayOtherDetail != null)
            {
                for (int loop = 0; loop < this.PayOtherDetail.Count; loop++)
                {
                    PayOtherDetail[loop].trans_type = trans_type;
                    PayOtherDetail[loop].trans_flag = trans_flag;
                    PayOtherDetail[loop].doc_date = doc_date;
                    PayOtherDetail[loop].ap_ar_code = cust_code;
                }
            }
        }

        /// <summary>
        /// Replaces PayTransferDetail with a new list built from the rows in order. A null array
        /// throws, while an empty one leaves an empty list. The next three methods do the same for
        /// the cheque, credit-card and other lists.
        /// </summary>
        public void SetPaymentTransferDataRow(System.Data.DataRow[] details)
        {
            PayTransferDetail = new System.Collections.Generic.List<PaymentDetail>();
            foreach (System.Data.DataRow row in details)
            {
                PaymentDetail d = new PaymentDetail();
                d.LoadFromDataRow(row);
                this.PayTransferDetail.Add(d);
            }
        }
        public void SetPaymentChequeDetail(System.Data.DataRow[] details)
        {
            PayChequeDetail = new System.Collections.Generic.List<PaymentDetail>();
            foreach (System.Data.DataRow row in details)
            {
                PaymentDetail d = new PaymentDetail();
                d.LoadFromDataRow(row);
                this.PayChequeDetail.Add(d);
            }
        }
        public void SetPaymentCreditCardDetail(System.Data.DataRow[] details)
        {
            PayCreditCardDetail = new System.Collections.Generic.List<PaymentDetail>();
            foreach (System.Data.DataRow row in details)
            {
                PaymentDetail d = new PaymentDetail();
                d.LoadFromDataRow(row);
                this.PayCreditCardDetail.Add(d);
            }
        }
        public void SetPayOtherDetail(System.Data.DataRow[] details)
        {
            PayOtherDetail = new System.Collections.Generic.List<PaymentDetail>();
            foreach (System.Data.DataRow row in details)
            {
                PaymentDetail d = new PaymentDetail();
                d.LoadFromDataRow(row);
                this.PayOtherDetail.Add(d);
            }
        }

        /// <summary>
        /// Returns an empty string rather than doc_no.
        /// </summary>
        public override string DocNoFilter()
        {

            return "";
        }
    }
}
