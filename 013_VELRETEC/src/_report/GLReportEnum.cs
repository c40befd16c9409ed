/*
 * Two report enums: GLReportEnum, with None plus two report members, and
 * _screenJournalConditionType, with eleven members starting at none.
 */
namespace VELRETEC._report
{
    public enum GLReportEnum
    {
        None,
        รายงานงบทดลอง_แยกแผนก,
        รายงานงบกำไรขาดทุน_13_งวด,
    }

    public enum _screenJournalConditionType
    {
        none, Journal, JournalSum, Sheet, SheetSum, TrialBalance, WorkSheet, WorkSheetByBranch, WorkSheetByBranchDepart, SolvitraReportProfitAndLost, SolvitraReportBalance
    }
}
