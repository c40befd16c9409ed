using System;
using System.Collections.Generic;
using System.Data;
using MyLib;

namespace VELRETEC
{
    /// <summary>
    /// One document to post to the GL: its header row (a row of the posting query, columns named
    /// as in ic_trans), its detail lines, the customer or supplier found for it and its
    /// department/project/allocate/site/job codes with their share lists.
    /// </summary>
    public class _transDataStruct
    {
        /// <summary>The header row the document was read from; header amounts are read from it by column name.</summary>
        public DataRow row;
        public string docNo = "";
        public int transFlag;
        public _g.g._transControlTypeEnum transFlagEnum;
        public int transType;
        public DateTime docDate;
        public string docFormatCode = "";
        public string custCode = "";
        public string custName = "";
        public string remark = "";
        public string branchCode = "";
        public string vatDocNo = "";
        public string vatDocDate = "";
        /// <summary>True when custCode is a customer (sale side: trans_type 2 or 5).</summary>
        public bool GetCustomerBuffer;
        /// <summary>True when custCode is a supplier (purchase side: trans_type 1 or 4, or trans_flag 260).</summary>
        public bool GetSupplierBuffer;
        public apSupplier apSupplier;
        public int apType;
        public arCustomer arCustomer;
        public int arType;
        public string departmentCode = "";
        public string departmentName = "";
        public string projectCode = "";
        public string projectName = "";
        public string allocateCode = "";
        public string allocateName = "";
        public string sideCode = "";
        public string sideName = "";
        public string jobCode = "";
        public string jobName = "";
        public List<_transDetailAllowcate> shareDepartments;
        public List<_transDetailAllowcate> shareProjects;
        public List<_transDetailAllowcate> shareAllocates;
        public List<_transDetailAllowcate> shareSites;
        public List<_transDetailAllowcate> shareJobs;
        public List<_transDataDetail> details = new List<_transDataDetail>();

        public _transDataStruct(DataRow row)
        {
            this.row = row;
            this.docNo = _text(row, _g.d.ic_trans._doc_no);
            this.transFlag = _myGlobal._intPhase(_text(row, _g.d.ic_trans._trans_flag));
            this.transFlagEnum = _g.g._transFlagGlobal._transFlagByNumber(this.transFlag);
            this.transType = _myGlobal._intPhase(_text(row, _g.d.ic_trans._trans_type));
            this.docDate = _myGlobal._convertDateFromQuery(_text(row, _g.d.ic_trans._doc_date));
            this.docFormatCode = _text(row, _g.d.ic_trans._doc_format_code);
            this.custCode = _text(row, _g.d.ic_trans._cust_code);
            this.custName = _text(row, _g.d.ic_trans._cust_name);
            this.remark = _text(row, _g.d.ic_trans._remark);
            this.branchCode = _text(row, _g.d.ic_trans._branch_code);
            this.vatDocNo = _text(row, _g.d.ic_trans._tax_doc_no);
            string __taxDate = _text(row, _g.d.ic_trans._tax_doc_date);
            this.vatDocDate = (__taxDate.Length == 0) ? "" : _myGlobal._convertDateToQuery(_myGlobal._convertDateFromQuery(__taxDate));
            this.departmentCode = _text(row, _g.d.ic_trans._department_code);
            this.projectCode = _text(row, _g.d.ic_trans._project_code);
            this.allocateCode = _text(row, _g.d.ic_trans._allocate_code);
            this.sideCode = _text(row, _g.d.ic_trans._side_code);
            this.jobCode = _text(row, _g.d.ic_trans._job_code);
            this.GetCustomerBuffer = (this.transType == 2 || this.transType == 5) && this.transFlag != 260;
            this.GetSupplierBuffer = this.transType == 1 || this.transType == 4 || this.transFlag == 260;
        }

        /// <summary>The text of a column, "" when the row has no such column or it is null.</summary>
        static string _text(DataRow row, string column)
        {
            if (row.Table.Columns.IndexOf(column) == -1 || row[column] == DBNull.Value)
            {
                return "";
            }
            return row[column].ToString().Trim();
        }

        /// <summary>A header amount by column name, 0 when there is none.</summary>
        public decimal amount(string column)
        {
            return _myGlobal._decimalPhase(_text(this.row, column));
        }

        /// <summary>Takes the detail lines of this document; a row that can't be read is left out.</summary>
        public void phaseDataDetail(DataRow[] rows)
        {
            this.details = new List<_transDataDetail>();
            foreach (DataRow __row in rows)
            {
                _transDataDetail __detail = _transDataDetail.tryPhase(__row);
                if (__detail != null)
                {
                    this.details.Add(__detail);
                }
            }
        }

        /// <summary>Item codes of the product lines (payment lines are item_type 9999).</summary>
        public string[] getProductListForSearchBuffer()
        {
            List<string> __result = new List<string>();
            foreach (_transDataDetail __detail in this.details)
            {
                if (__detail.itemType != 9999 && !string.IsNullOrEmpty(__detail.itemCode) && !__result.Contains(__detail.itemCode))
                {
                    __result.Add(__detail.itemCode);
                }
            }
            return __result.ToArray();
        }

        /// <summary>Pass-book codes of the payment lines (bank, cheque and transfer lines).</summary>
        public string[] getPassBookFromChequeListForSearchBuffer()
        {
            List<string> __result = new List<string>();
            foreach (_transDataDetail __detail in this.details)
            {
                if (__detail.itemType == 9999 && !string.IsNullOrEmpty(__detail.passBookCode) && !__result.Contains(__detail.passBookCode))
                {
                    __result.Add(__detail.passBookCode);
                }
            }
            return __result.ToArray();
        }
    }

    /// <summary>One share of a document line to a department, project, allocation, site or job.</summary>
    public class _transDetailAllowcate
    {
        public string code;
        public string name1;
        public decimal ratio;
        public decimal amount;
        public int docLineNumber;

        public _transDetailAllowcate(string code, string name1, decimal ratio, decimal amount, int docLineNumber)
        {
            this.code = code;
            this.name1 = name1;
            this.ratio = ratio;
            this.amount = amount;
            this.docLineNumber = docLineNumber;
        }
    }

    /// <summary>
    /// One rule line of a document format (a row of erp_doc_format_gl): the account on its debit
    /// or credit side (a chart code, or a tag such as "&amp;ACCAR&amp;,1130" with a fixed code after
    /// the comma), the line description, and in conditionCase the header column whose amount the
    /// line takes (total_amount when empty).
    /// </summary>
    public class docFormatGL
    {
        public int conditionNumber;
        public string accountCodeDebit;
        public string accountCodeCredit;
        public string conditionCase;
        public string accountDescription;

        public docFormatGL(int conditionNumber, string accountCodeDebit, string accountCodeCredit, string conditionCase, string accountDescription)
        {
            this.conditionNumber = conditionNumber;
            this.accountCodeDebit = accountCodeDebit ?? "";
            this.accountCodeCredit = accountCodeCredit ?? "";
            this.conditionCase = conditionCase ?? "";
            this.accountDescription = accountDescription ?? "";
        }

        /// <summary>A debit line when the debit account is filled, else a credit line.</summary>
        public bool isDebit
        {
            get { return this.accountCodeDebit.Length > 0; }
        }

        /// <summary>The account of the line's side as written, with its fixed code if any.</summary>
        public string accountCode
        {
            get { return (this.isDebit ? this.accountCodeDebit : this.accountCodeCredit).Replace(" ", ""); }
        }

        /// <summary>The account without the fixed code after the comma (the tag alone).</summary>
        public string accountCodeWithoutFixed
        {
            get
            {
                string __code = this.accountCode;
                int __comma = __code.IndexOf(',');
                return (__comma == -1) ? __code : __code.Substring(0, __comma);
            }
        }

        /// <summary>An empty line of this rule: side, account and description set, no amount.</summary>
        public _glDetailStruct getDetailStruct()
        {
            _glDetailStruct __detail = new _glDetailStruct();
            __detail._accountCode = this.accountCode;
            __detail._accountDescription = this.accountDescription;
            __detail._debitOrCredit = this.isDebit ? 0 : 1;
            return __detail;
        }
    }
}
