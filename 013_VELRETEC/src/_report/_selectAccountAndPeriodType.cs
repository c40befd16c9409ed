namespace VELRETEC._report
{
    /// <summary>
    /// Four members, glList through glWorkSheet, numbered 0 to 3.
    /// </summary>
    public enum _selectAccountAndPeriodType
    {
        glList, glListSum, glTrialBalance, glWorkSheet
    }
}
