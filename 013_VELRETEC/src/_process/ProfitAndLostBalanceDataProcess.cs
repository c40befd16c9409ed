/*
 * Builds a profit-and-loss form of the trial balance by replacing only the SQL text.
 * TrialBalanceDataProcess still runs the query and maps the rows, and it calls QueryTrialBalance
 * as a virtual method. Column names and layout match the base query, so
 * TrialBalanceData.LoadFromDataRow reads these rows unchanged. Only two things differ: only
 * accounts with account_type 3 or 4 are included, and balance_side is 0 for types 0 and 4 instead
 * of 0, 1 and 4.
 */
using Evaluant.Calculator;
using MyLib;
using System.Data.SqlClient;

namespace VELRETEC._process
{
    /// <summary>
    /// Callers set the inherited StartDate and EndDate and then call GetTrialBalanceDataLists,
    /// which uses this override.
    /// </summary>
    internal class ProfitAndLostBalanceDataProcess : TrialBalanceDataProcess
    {
        /// <summary>
        /// Query sql statement สำหรับงบกำไรขาดทุนเท่านั้น
        /// </summary>
        public override string QueryTrialBalance()
        {
            // Each date is formatted once and reused in every CASE, so the opening and period sums
            // share the same boundary. A line dated exactly StartDate counts in the period, not in
            // the opening balance.
            string _startDateForFilter = MyLib._myGlobal._convertDateToQuery(this.StartDate);
            string _endDateForFilter = MyLib._myGlobal._convertDateToQuery(this.EndDate);

            // After the 3-or-4 filter, type 4 accounts get side 0 and type 3 accounts get side 1.
            // Example, a type 4 account with opening debit 300 and credit 1,000: balance_amount =
            // 300 - 1,000 = -700, so balance_debit is 0 and balance_credit is 700. The same
            // figures on a type 3 account give +700 and a balance_credit of 700.
            return
                " WITH AccountBalance AS (" +
                "   SELECT ac.code, ac.name_1, ac.account_type , SUM(CASE WHEN(dt.doc_date < '" + _startDateForFilter + "') THEN debit else 0 end) AS balance_debit , SUM(CASE WHEN(dt.doc_date < '" + _startDateForFilter + "') THEN credit else 0 end) AS balance_credit " +
                ", SUM(CASE WHEN(dt.doc_date BETWEEN '" + _startDateForFilter + "' AND '" + _endDateForFilter + "') THEN debit ELSE 0 END) AS period_debit " +
                ", SUM(CASE WHEN(dt.doc_date BETWEEN '" + _startDateForFilter + "' AND '" + _endDateForFilter + "') THEN credit ELSE 0 END) AS period_credit " +
                ", (CASE WHEN ac.account_type IN  (0, 4) THEN 0 ELSE 1 END) AS balance_side " +
                " FROM gl_chart_of_account ac " +
                " JOIN gl_journal_detail AS dt on dt.account_code = ac.code " +
                " WHERE account_type in (3,4) " +  // เงื่อนไขของงบกำไรขาดทุน
                " GROUP BY ac.code, ac.name_1, ac.account_type, ac.account_level " +
                " ORDER BY ac.code " +
                " ) , AccountBalanceWithAmount AS (" +
                " SELECT code, name_1, balance_side, balance_debit, balance_credit " +
                " , CASE WHEN balance_side = 0 THEN balance_debit-balance_credit ELSE balance_credit - balance_debit END AS balance_amount " +
                " , period_debit, period_credit " +
                " , CASE WHEN balance_side = 0 THEN period_debit -period_credit ELSE period_credit - period_debit END AS period_amount " +
                " , CASE WHEN balance_side = 0 " +
                " THEN (balance_debit + period_debit) - (balance_credit + period_credit) " +
                " ELSE (balance_credit + period_credit) - (balance_debit + period_debit) END " +
                " AS next_amount " +
                " FROM AccountBalance " +
                " ) " +
                " SELECT code AS account_code, name_1 AS account_name , balance_side " +
                " , CASE " +
                "     WHEN(aba.balance_side = 0 AND balance_amount > 0) THEN balance_amount " +
                "     WHEN(aba.balance_side = 1 AND balance_amount < 0) THEN - 1 * balance_amount " +
                "    ELSE 0 " +
                "   END AS balance_debit, CASE " +
                "   WHEN(aba.balance_side = 1 AND balance_amount > 0) THEN balance_amount " +
                "    WHEN(aba.balance_side = 0 AND balance_amount < 0) THEN - 1 * balance_amount " +
                "    ELSE 0 " +
                "    END AS balance_credit " +
                " , balance_amount " +
                " , period_debit, period_credit " +
                " , period_amount  " +
                " , CASE " +
                "    WHEN(aba.balance_side = 0 AND next_amount > 0) THEN next_amount " +
                "    WHEN(aba.balance_side = 1 AND next_amount < 0) THEN - 1 * next_amount " +
                "    ELSE 0 " +
                "    END AS next_debit " +
                " , CASE " +
                "    WHEN(aba.balance_side = 1 AND next_amount > 0) THEN next_amount " +
                "    WHEN(aba.balance_side = 0 AND next_amount < 0) THEN - 1 * next_amount " +
                "    ELSE 0 " +
                "    END AS next_credit " +
                " , next_amount " +
                " FROM AccountBalanceWithAmount aba ";
        }
    }




}
