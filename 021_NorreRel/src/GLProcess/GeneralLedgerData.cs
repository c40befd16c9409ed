/*
 * One account's opening balance and period movement, each split into debit and credit. The closing
 * balance is worked out on each read, and only one side of it is ever non-zero.
 */
namespace NorreRel.GLProcess
{
    public class GeneralLedgerData
    {
        public string AccontCode { get; set; }

        public string AccontName { get; set; }

        public decimal DebitBalanceAmount { get; set; }

        public decimal CreditBalanceAmount { get; set; }

        public decimal DebitAmount { get; set; }

        public decimal CreditAmount { get; set; }
        /// <summary>
        /// Closing = (opening debit + debit) − (opening credit + credit), shown on the debit side
        /// only when it is 0 or more. For example, opening debit 500, debit 200 and credit 300 give
        /// 400.
        /// </summary>
        public decimal DebitNextAmount
        {
            get
            {
                decimal debit = DebitBalanceAmount + DebitAmount;
                decimal credit = CreditBalanceAmount + CreditAmount;
                decimal result = debit - credit;

                if (result >= 0)
                {
                    return result;
                }

                return 0;
            }
        }
        /// <summary>
        /// The mirror case: a net of −150 reads as 150 here and 0 in DebitNextAmount. A net of 0
        /// gives 0 on both sides.
        /// </summary>
        public decimal CreditNextAmount
        {
            get
            {
                decimal debit = DebitBalanceAmount + DebitAmount;
                decimal credit = CreditBalanceAmount + CreditAmount;
                decimal result = debit - credit;

                if (result < 0)
                {
                    return (result * decimal.MinusOne);
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
