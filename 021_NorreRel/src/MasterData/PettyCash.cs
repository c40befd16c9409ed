/*
 * Describes a petty-cash fund row in cb_petty_cash, keyed, sorted and filtered by code, with a
 * fixed Thai label for the petty-cash limit.
 */
using MyLib;

namespace NorreRel.MasterData
{
    public class PettyCash : NorreRel.Transaction.MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        /// <summary>
        /// credit_money and balance_money are separate decimals. The class neither derives one from
        /// the other nor keeps the balance within the credit.
        /// </summary>
        public decimal credit_money { get; set; }
        public decimal balance_money { get; set; }
        public string chart_of_account { get; set; }
        public string remark { get; set; }
        public int status { get; set; }
        public string guid_code { get; set; }
        public string currency_code { get; set; }
        public override string DataProcessName()
        {
            return "วงเงินสดย่อย";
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
            return "cb_petty_cash";
        }

    }
}
