namespace NorreRel
{
    /// <summary>
    /// Query pieces of the general ledger.
    /// </summary>
    public class _glProcess
    {
        /// <summary>
        /// Debit and credit per account of the journal lines that meet where (a condition on
        /// gl_journal_detail, e.g. "doc_date&lt;'2024-01-01' and journal_type=1"): columns
        /// account_code, debit, credit, to be joined with gl_chart_of_account.
        /// </summary>
        public string processDataGLQueryCreate(string where)
        {
            return "select account_code, coalesce(sum(debit),0) as debit, coalesce(sum(credit),0) as credit from gl_journal_detail where " + where + " group by account_code";
        }
    }
}
