/*
 * Lays out the journal summary footer: two number boxes on one row holding the document's total
 * debit and total credit.
 */
using MyLib;

namespace VELRETEC.JournalSummary
{
    public class JournalSummaryScreenBottom : _myScreen
    {
        public JournalSummaryScreenBottom()
        {
            this._maxColumn = 3;
            this._table_name = _g.d.gl_journal_summary._table;
            this._addNumberBox(0, 1, 1, 1, _g.d.gl_journal_summary._total_debit, 1, 2, true);
            this._addNumberBox(0, 2, 1, 1, _g.d.gl_journal_summary._total_credit, 1, 2, true);
           
        }
    }
}
