using System;
using System.Text;

namespace QUAVETRAAPInfo
{
    /// <summary>
    /// Outstanding debts of customers (AR) or suppliers (AP), one row per document: its value
    /// (a credit note counts against the debt) less what the receipts or payments settled of it
    /// (ap_ar_trans_detail rows whose billing_no is the document).
    /// </summary>
    public class _process
    {
        /// <summary>
        /// A SELECT of the debt documents with doc_no, ref_doc_no, doc_type (the document's
        /// trans_flag), doc_date, due_date, cust_code and balance_amount, then extraFields (read
        /// from ic_trans, e.g. "sale_code"). apArType 1 gives customer debts, any other value
        /// supplier debts. fromCode/toCode limit the customer or supplier code (empty: all),
        /// endDate (yyyy-MM-dd; empty or "null": no limit) the date of documents and payments,
        /// extraWhere is added to the documents' condition; balanceOnly leaves out settled
        /// documents.
        /// </summary>
        public string _createQuery(_apArConditionEnum condition, int apArType, string fromCode, string toCode, string endDate, bool balanceOnly, string extraFields, string extraWhere)
        {
            // AR: credit sale (inquiry_type 0), debit note, debt set up, opening balance; credit
            // notes (sale credit note, opening credit note) reduce the debt. Receipts are flag 239.
            // AP: credit purchase, debit note, debt set up, opening balance; credit notes reduce
            // it. Payments are flag 19.
            bool __ar = (apArType == 1);
            string __creditFlags = (__ar) ? "48,97" : "16,91";
            string __documents = (__ar)
                ? "(ic_trans.trans_flag = 44 and ic_trans.inquiry_type = 0) or ic_trans.trans_flag in (46,48,93,97,99)"
                : "(ic_trans.trans_flag = 12 and ic_trans.inquiry_type = 0) or ic_trans.trans_flag in (14,16,85,87,89,91)";
            int __payFlag = (__ar) ? 239 : 19;

            string __dateLimit = "";
            string __payDateLimit = "";
            if (condition == _apArConditionEnum._byDateTime && endDate != null && endDate.Trim().Length > 0 && endDate.Trim() != "null")
            {
                string __endDate = _text(endDate.Trim());
                __dateLimit = " and ic_trans.doc_date <= '" + __endDate + "'";
                __payDateLimit = " and ap_ar_trans_detail.doc_date <= '" + __endDate + "'";
            }
            string __codeLimit = "";
            if (fromCode != null && fromCode.Length > 0)
            {
                __codeLimit = (toCode != null && toCode.Length > 0)
                    ? " and ic_trans.cust_code between '" + _text(fromCode) + "' and '" + _text(toCode) + "'"
                    : " and ic_trans.cust_code = '" + _text(fromCode) + "'";
            }
            string __extraFields = (extraFields != null && extraFields.Trim().Length > 0) ? ", " + extraFields.Trim() : "";

            StringBuilder __query = new StringBuilder();
            __query.Append("select doc_no, ref_doc_no, doc_type, doc_date, due_date, cust_code, amount - pay_amount as balance_amount" + __extraFields);
            __query.Append(" from (select ic_trans.doc_no, ic_trans.doc_ref as ref_doc_no, ic_trans.trans_flag as doc_type, ic_trans.doc_date");
            __query.Append(", coalesce(ic_trans.credit_date, ic_trans.doc_date + ic_trans.credit_day) as due_date, ic_trans.cust_code");
            __query.Append(", (case when ic_trans.trans_flag in (" + __creditFlags + ") then -1 else 1 end) * ic_trans.total_amount as amount");
            __query.Append(", coalesce((select sum(ap_ar_trans_detail.sum_pay_money) from ap_ar_trans_detail where ap_ar_trans_detail.trans_flag = " + __payFlag);
            __query.Append(" and ap_ar_trans_detail.billing_no = ic_trans.doc_no" + __payDateLimit);
            __query.Append(" and not exists (select 1 from ap_ar_trans where ap_ar_trans.doc_no = ap_ar_trans_detail.doc_no and ap_ar_trans.trans_flag = ap_ar_trans_detail.trans_flag and ap_ar_trans.is_cancel = 1)), 0) as pay_amount");
            __query.Append(__extraFields);
            __query.Append(" from ic_trans where ((" + __documents + ") and ic_trans.is_cancel = 0" + __dateLimit + __codeLimit);
            __query.Append((extraWhere != null && extraWhere.Trim().Length > 0) ? " and " + extraWhere : "");
            __query.Append(")) as ap_ar_balance");
            if (balanceOnly)
            {
                __query.Append(" where amount - pay_amount <> 0");
            }
            return __query.ToString();
        }

        private static string _text(string value)
        {
            return value.Replace("'", "''");
        }
    }
}
