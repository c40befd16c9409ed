/*
 * Balance modes in which Debit has the value 0 and Credit has the value 1.
 */
namespace VELRETEC.AccountCloseWizard
{
    public enum BalanceModeEnum
    {
        Debit,
        Credit
    }
}
