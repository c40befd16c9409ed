/*
 * Four account amount kinds, numbered 0 to 3 in declaration order.
 */
namespace VELRETEC.StatementDesign
{
    public enum AccountAmountType
    {
        PeriodAmount, FinalAmount, AdjustAmount, BalanceAmount
    }
}
