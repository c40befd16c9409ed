namespace VELRETEC._process
{
    public partial class TrialBalanceDataProcess
    {
        /// <summary>
        /// The nine data columns of a trial-balance line, by position: number, account code,
        /// account name, opening debit and credit, period debit and credit, closing debit and credit.
        /// </summary>
        public enum DataColumnPosition
        {
            Column1 = 0,
            Column2 = 1,
            Column3 = 2,
            Column4 = 3,
            Column5 = 4,
            Column6 = 5,
            Column7 = 6,
            Column8 = 7,
            Column9 = 8
        }
    }
}
