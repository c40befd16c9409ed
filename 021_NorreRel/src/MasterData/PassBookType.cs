/*
 * Maps bank passbook types to erp_pass_book_type. Like the other master-data types, it names code
 * as primary key, sort column and document-number filter, and it returns a fixed Thai label
 * meaning bank passbook type. remark and status are stored as given.
 */
using MyLib;

namespace NorreRel.MasterData
{
    public class PassBookType : NorreRel.Transaction.MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public string remark { get; set; }
        public int status { get; set; }
        public string guid_code { get; set; }

        public override string DataProcessName()
        {
            return "ประเภทสมุดบัญชีธนาคาร";
        }
        public override string DocNoFilter()
        {
            return this.code;
        }
        public override string OrderBy()
        {
            return "code";
        }
        public override string PrimaryKey()
        {
            return "code";
        }
        public override string TableName()
        {
            return "erp_pass_book_type";
        }

    }
}
