/*
 * Holds running debit and credit totals; Add adds another detail line's two amounts to this
 * instance.
 */
using VELRETEC._process;

namespace VELRETEC._report._report_journal_daily_lao
{
    public class JournalReportSumary : JournalDataDetail
    {
        public void Add(JournalDataDetail other)
        {
            this.DebitAmount += other.DebitAmount;
            this.CreditAmount += other.CreditAmount;
        }
    }
}
