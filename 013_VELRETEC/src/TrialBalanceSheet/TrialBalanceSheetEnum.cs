/*
 * Trial balance sheet modes: none is 0, followed by three members numbered 1 to 3.
 */
namespace VELRETEC.TrialBalanceSheet
{
    public enum TrialBalanceSheetEnum
    {
        none,
            ปรกติ, แยกแผนก, แยกโครงการ
    }
}
