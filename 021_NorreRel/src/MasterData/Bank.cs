/*
 * Bank master record whose properties mirror the columns of erp_bank. The overrides tell the
 * MasterDataTransactionBase machinery the table name, that code is both the primary key and the
 * sort column, and a Thai process label. DocNoFilter returns this record's code.
 */
using NorreRel;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    /// <summary>
    /// Every override returns a constant except DocNoFilter, which reads the current code.
    /// </summary>
    public class Bank : MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public int status { get; set; }
        public string guid_code { get; set; }
        public string chq_income_account_code { get; set; }
        
        public override string DataProcessName()
        {
            return "กำหนดธนาคาร";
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
            return "erp_bank";
        }

        public override string DocNoFilter()
        {
            return this.code;
        }
    }
}
