/*
 * Master record for the short codes used in a deposit book, stored in erp_book_bank_trans_type.
 * Its overrides give code as primary key and sort column, a Thai process label, and this record's
 * code from DocNoFilter.
 */
using NorreRel;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    public class BankShortCode : MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public int status { get; set; }
        public string guid_code { get; set; }

        public override string DataProcessName()
        {
            return "ตัวย่อในสมุดเงินฝาก";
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
            return "erp_book_bank_trans_type";
        }
    }
}
