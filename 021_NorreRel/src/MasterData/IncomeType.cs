/*
 * Income type master record mapped onto erp_income_list with a linked gl_account_code. Its
 * overrides give code as primary key and sort order, a Thai process label, and the record's code
 * from DocNoFilter.
 */
using NorreRel;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    public class IncomeType : MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public string gl_account_code { get; set; }
        public string guid_code { get; set; }
        
        public override string DataProcessName()
        {
            return "ประเภทรายได้";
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
            return "erp_income_list";
        }
    }
}
