/*
 * Holds one row of the erp_branch_list table and turns it into insert text, optionally preceded by
 * a delete of the row with the same code. Each statement is passed through
 * _myUtil._convertTextToXmlForQuery, and the results are joined into one returned string.
 */
using System;
using System.Text;
using MyLib;

namespace NorreRel.MasterData
{
    public class ERPBranch : NorreRel.Transaction.TransactionBase
    {
        public string code { get; set; }
        public int number { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public string address_1 { get; set; }
        public string address_2 { get; set; }
        public string telephone { get; set; }
        public string fax { get; set; }
        public string remark { get; set; }
        public string guid_code { get; set; }
        public string serial_list { get; set; }
        public string phone_number_approve { get; set; }
        public string sale_hub_approve { get; set; }
        public string arm_code { get; set; }
        /// <summary>
        /// Each int arm_send_* property sits beside a matching *_to string; the class keeps no rule
        /// linking the two.
        /// </summary>
        public int arm_send_cancel_doc { get; set; }
        public string arm_send_cancel_doc_to { get; set; }
        public int arm_send_cn { get; set; }
        public string arm_send_cn_to { get; set; }
        public int arm_send_ar_change { get; set; }
        public string arm_send_ar_change_to { get; set; }
        public int branch_type { get; set; }
        public override string DocNoFilter()
        {
            return this.code;
        }
        /// <summary>
        /// The delete comes before the insert, so when the text runs in order the new row replaces
        /// any existing one with the same code. Single quotes are doubled, so a code of A'B gives
        /// WHERE code = 'A''B'. A null code becomes '' rather than throwing.
        /// </summary>
        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder _queryData = new StringBuilder();
            if (deleteFirst)
            {
                _queryData.Append(_myUtil._convertTextToXmlForQuery("DELETE FROM erp_branch_list WHERE code = '" + (this.code ?? "").Replace("'", "''") + "' "));
            }
            _queryData.Append(_myUtil._convertTextToXmlForQuery(CreateQueryInsert("erp_branch_list")));
            return _queryData.ToString();
        }
    }
}
