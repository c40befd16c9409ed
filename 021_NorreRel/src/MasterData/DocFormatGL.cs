/*
 * One GL condition line of a document format, with debit and credit account codes, and DocNoFilter
 * returns the owning doc_code rather than a line key.
 */
using System;
using MyLib;

namespace NorreRel.MasterData
{
    public class DocFormatGL : NorreRel.Transaction.TransactionBase
    {
        public Int32 condition_number { get; set; }

        public string condition_name { get; set; }

        public string account_code_debit { get; set; }

        public string account_name { get; set; }

        public string account_code_credit { get; set; }

        public string doc_code { get; set; }

        public int line_number { get; set; }

        public string account_name2 { get; set; }

        public string code_compare { get; set; }

        public string condition_case { get; set; }

        public override string DocNoFilter()
        {
            return this.doc_code;
        }
    }
}
