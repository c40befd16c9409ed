/*
 * Bank branch master record mapped onto erp_bank_branch, where bank_code links the branch to a
 * bank code. Its overrides give the table name, code as key and sort order, a Thai process label,
 * and the record's own code as DocNoFilter.
 */
using NorreRel;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    public class BankBranch : MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public string bank_code { get; set; }
        public int status { get; set; }
        public string guid_code { get; set; }
        
        public override string DataProcessName()
        {
            return "สาขาธนาคาร";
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
            return "erp_bank_branch";
        }
    }
}
