/*
 * Read-only summary grid over journal summary detail rows, with a totals row. For each account it
 * shows the period debit and credit, the adjustments and the resulting totals, with grouped
 * headers over each debit–credit pair. After any cell update the grid recomputes that row's totals
 * from its balance mode. Mode 1 nets credits against debits, and any other mode nets debits
 * against credits. The net lands in only one of the total debit or total credit columns.
 */
namespace VELRETEC.AccountCloseWizard
{
    public class CloseAccountGrid : MyLib._myGrid
    {
        public CloseAccountGrid()
        {
            // Number format built from the company's GL decimal setting and shared by all six
            // amount columns.
            string _strFormat=  _g.g._getFormatNumberStr(_g.g._companyProfile._gl_no_decimal);
            this._table_name = _g.d.gl_journal_summary_detail._table;
            this.WidthByPersent = true;
            this._columnTopActive = true;
            this.ShowTotal = true;
            this.IsEdit = false;


            this._addColumn(_g.d.gl_journal_summary_detail._account_code, 1, 10, 10, true, false, true,true);
            this._addColumn(_g.d.gl_journal_summary_detail._account_name, 1, 30, 30,false,false,true);
            this._addColumn(_g.d.gl_journal_summary_detail._balance_mode, 2, 10, 10,false,true,true);
            this._addColumn(_g.d.gl_journal_summary_detail._debit_amount, 3, 8, 8, true, false, true, false, _strFormat);
            this._addColumn(_g.d.gl_journal_summary_detail._credit_amount, 3, 8, 8, true, false, true, false, _strFormat);
            this._addColumn(_g.d.gl_journal_summary_detail._adjust_debit, 3, 8, 8, true, false, true, false, _strFormat);
            this._addColumn(_g.d.gl_journal_summary_detail._adjust_credit, 3, 8, 8, true, false, true, false, _strFormat);
            this._addColumn(_g.d.gl_journal_summary_detail._total_debit, 3, 8, 8,false, false, true, false, _strFormat);
            this._addColumn(_g.d.gl_journal_summary_detail._total_credit, 3, 8, 8,false, false, true, false, _strFormat);
           
            //Dynamic Top Column
            this._addColumnTop(_g.d.gl_journal_summary_detail._period_summery, this._findColumnByName(_g.d.gl_journal_summary_detail._debit_amount), this._findColumnByName(_g.d.gl_journal_summary_detail._credit_amount));
            this._addColumnTop(_g.d.gl_journal_summary_detail._adjust_summary, this._findColumnByName(_g.d.gl_journal_summary_detail._adjust_debit), this._findColumnByName(_g.d.gl_journal_summary_detail._adjust_credit));
            this._addColumnTop(_g.d.gl_journal_summary_detail._total_summary, this._findColumnByName(_g.d.gl_journal_summary_detail._total_debit), this._findColumnByName(_g.d.gl_journal_summary_detail._total_credit));

            this._calcPersentWidthToScatter();
            
            this._alterCellUpdate += new MyLib.AfterCellUpdateEventHandler(CloseAccountGrid__alterCellUpdate);
        }

        void CloseAccountGrid__alterCellUpdate(object sender, int row, int column)
        {
            CalcSummaryAccount(row);
        }

        public void CalcSummaryAccount(int row)
        {
            // The casts expect the balance mode cell to hold an int and the four amount cells to
            // hold decimals; other stored types would fail to unbox.
            int accountType = (int)this._cellGet(row, _g.d.gl_journal_summary_detail._balance_mode);
            decimal periodDebit = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._debit_amount);
            decimal periodCredit = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._credit_amount);
            decimal adjustDebit = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._adjust_debit);
            decimal adjustCredit = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._adjust_credit);
            decimal totalDebitAmount = 0;
            decimal totalCreditAmount = 0;

            decimal totalAmount = 0;
            // Example for mode 1: period credit 500, adjust credit 0, period debit 700 and adjust
            // debit 100 give 500 - 800 = -300, so total debit is 300 and total credit is 0.
            if (accountType == 1)
            {
                totalAmount = periodCredit + adjustCredit - (periodDebit + adjustDebit);
                if (totalAmount < 0)
                {
                    totalDebitAmount = totalAmount * -1;
                }
                else
                {
                    totalCreditAmount = totalAmount;
                }
            }
            else
            {
                // Debit-normal path, also taken for any mode other than 1; a zero net leaves 0 in
                // both totals.
                totalAmount = periodDebit + adjustDebit - (periodCredit + adjustCredit);
                if (totalAmount < 0)
                {
                    totalCreditAmount = totalAmount * -1;
                }
                else
                {
                    totalDebitAmount = totalAmount;
                }
            }
            // Both totals are always written, so the column not used for this row's net is reset
            // to 0.
            this._cellUpdate(row, _g.d.gl_journal_summary_detail._total_debit, totalDebitAmount, false);
            this._cellUpdate(row, _g.d.gl_journal_summary_detail._total_credit, totalCreditAmount, false);
        }

        /// <summary>
        /// Returns the signed balance without splitting it: mode 1 gives credit minus debit and
        /// anything else gives debit minus credit, e.g. mode 0 with debit 50 and credit 80 gives
        /// -30.
        /// </summary>
        public decimal CalcAccountBalance(int balanceMode, decimal debit, decimal credit)
        {
            decimal amount = 0;
            if (balanceMode == 1)
            {
                amount = credit - debit;
            }
            else
            {
                amount = debit - credit;
            }
            return amount;
        }
    }
}
