/*
 * Plain data holders for a ledger entry. A header record carries the document date, numbers,
 * amounts, year and period, and the branch; it holds one list of ledger lines and five lists of a
 * second line type. A separate per-transaction record is partly filled by its constructor. No
 * methods act on them here. Most string fields start as an empty string and every decimal starts
 * at zero.
 */
using System;
using System.Collections.Generic;
using VelreTecobal;

namespace VELRETEC
{
    public class _glStruct
    {
        public string _bookCode = "";
        /// <summary>
        /// This field has no initializer, so it stays at DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime _docDate;
        public string _docNo = "";
        public string _description = "";
        public decimal _debit = (decimal)0.0;
        public decimal _credit = (decimal)0.0;
        public string _docCode = "";
        public int _transFlag;
        public int _account_year;
        public int _account_period;
        /// <summary>
        /// Every list is created empty with the object, so lines can be added without a null check.
        /// </summary>
        public List<_glDetailStruct> _glDetail = new List<_glDetailStruct>();
        public string _branchCode = "";
        public List<_glDetailOtherStruct> _glDepartmentDetail = new List<_glDetailOtherStruct>();
        public List<_glDetailOtherStruct> _glProjectDetail = new List<_glDetailOtherStruct>();
        public List<_glDetailOtherStruct> _glAllocateDetail = new List<_glDetailOtherStruct>();
        public List<_glDetailOtherStruct> _glSideDetail = new List<_glDetailOtherStruct>();
        public List<_glDetailOtherStruct> _glJobDetail = new List<_glDetailOtherStruct>();
        /// <summary>
        /// These totals are separate from _debit and _credit. Nothing here sums the line lists into
        /// them, so they stay at zero unless set.
        /// </summary>
        public decimal _sumDebit = (decimal)0.0;
        public decimal _sumCredit = (decimal)0.0;
    }

    public class _glDetailStruct
    {
        public int _lineNumber;
        public int _debitOrCredit;
        public string _accountCode = "";
        public string _accountName = "";
        public string _accountDescription = "";
        public decimal _debit = (decimal)0.0;
        public decimal _credit = (decimal)0.0;
        public string _sortStr = "";
        public string _branchCodeDetail = "";
        /// <summary>
        /// This field defaults to true, while the int flags in these classes start at zero.
        /// </summary>
        public bool _allowCompound = true;
    }

    public class _glDetailOtherStruct
    {
        public int _lineNumber;
        public int _lineNumberDetail;
        public int _debitOrCredit;
        /// <summary>
        /// These two fields have no initializer and take the decimal default of zero.
        /// </summary>
        public decimal _percent;
        public decimal _amount;

        public string _accountCode = "";
        public string _accountName = "";
        public string _accountDescription = "";
        public decimal _debit = (decimal)0.0;
        public decimal _credit = (decimal)0.0;
        public string _sortStr = "";

        public string _code = "";
        public string _name_1 = "";
    }
    
    public class _transDetailDataObject
    {
        /// <summary>
        /// The constructor sets only doc_no, trans_flag and trans_type, and other fields keep their
        /// defaults. Passing null as doc_no replaces the empty-string default with null.
        /// </summary>
        public _transDetailDataObject(string doc_no,int trans_flag,int trans_type)
        {
            this.doc_no = doc_no;
            this.trans_flag = trans_flag;
            this.trans_type = trans_type;
        }
        public int item_type;
        public string item_code = "";
        public decimal charge;
        /// <summary>
        /// This is the only string here without an initializer, so it is null until assigned.
        /// </summary>
        public string trans_number;
        public decimal price;
        public decimal amount;
        public decimal sum_of_cost;
        public decimal sum_amount;
        public decimal sum_amount_2;
        public decimal sum_amount_exclude_vat;
        public int trans_type;
        public int trans_flag;
        public string pass_book_code = "";
        public string doc_no = "";
        public string chq_bank_ref = "";
        public string credit_card_ref = "";
        public int doc_type;
        public string remark = "";
        public string branch_code = "";
        public decimal transfer_amount;
        public decimal fee_amount;
        public int last_flag;
        public int line_number;
        public decimal profit_lost_cost_amount;
    }
}
