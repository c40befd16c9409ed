/*
 * Credit card type master record mapped onto erp_credit_type, carrying a charge rate held as a
 * string, a use_charge_rate flag and an account code. Its overrides give code as primary key and
 * sort order, a Thai process label, and the record's code from DocNoFilter.
 */
using NorreRel;
using NorreRel.Transaction;
namespace NorreRel.MasterData
{
    public class CreditCardType : MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public string charge_rate { get; set; }
        public string guid_code { get; set; }
        public string account_code { get; set; }
        public int use_charge_rate { get; set; }
        
        public override string DataProcessName()
        {
            return "ประเภทบัตรเครดิต";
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
            return "erp_credit_type";
        }
    }
}
