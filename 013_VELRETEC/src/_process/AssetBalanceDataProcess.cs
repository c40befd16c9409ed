/*
 * Builds the SQL text of an asset balance report for the StartDate to EndDate range, overriding
 * QueryTrialBalance from TrialBalanceDataProcess. The query sums journal lines per account into an
 * opening part (before the start date) and a period part. It folds every account of types 3 and 4
 * into one row under code 339 and turns each total into a signed amount on the account's normal
 * side. The final select splits the opening and closing signed amounts back into debit and credit
 * columns.
 */
namespace VELRETEC._process
{
    class AssetBalanceDataProcess : TrialBalanceDataProcess
    {
        /// <summary>
        /// Returns only the query string. balance_side 0 marks a debit-normal account (types 0 and
        /// 4) and 1 a credit-normal one, so within the 0, 1, 2 filter only type 0 accounts get side
        /// 0.
        /// </summary>
        public override string QueryTrialBalance()
        {
            // Both dates go into the SQL as quoted literals. Opening sums use strictly less than
            // _d1, while BETWEEN includes both _d1 and _d2, so a line dated on the start date
            // counts only in the period.
            string _d1 = MyLib._myGlobal._convertDateToQuery(StartDate);
            string _d2 = MyLib._myGlobal._convertDateToQuery(EndDate);
            // The 339 row takes its name from the chart row with code 339 and keeps its opening
            // debit and credit as they are. Its period totals are netted to one side: period debit
            // 500 and credit 800 give period_debit 0 and 300 in the next column, which the union
            // names period_credit by position. Signed amounts are debit minus credit on side 0 and
            // credit minus debit on side 1. next_amount is opening plus period. In the final
            // select a negative amount moves to the opposite column as a positive value: side 0
            // with balance_amount -200 gives balance_debit 0 and balance_credit 200.
            return
              " WITH AccountBalance AS " +
              " (  select code,name_1,account_type  " +
              " ,sum(balance_debit) as balance_debit,sum(balance_credit) as balance_credit  " +
              " ,sum(period_debit) as period_debit,sum(period_credit) as period_credit  " +
              " ,balance_side  " +
              " from " +
              " (" +
              "SELECT * " +
              " from" +
              "(select ac.code, ac.name_1, ac.account_type " +
              " , SUM(CASE WHEN(dt.doc_date < '" + _d1 + "') THEN debit else 0 end) AS balance_debit " +
              " , SUM(CASE WHEN(dt.doc_date < '" + _d1 + "') THEN credit else 0 end) AS balance_credit " +
              " , SUM(CASE WHEN(dt.doc_date BETWEEN '" + _d1 + "' AND '" + _d2 + "') THEN debit ELSE 0 END) AS period_debit " +
              " , SUM(CASE WHEN(dt.doc_date BETWEEN '" + _d1 + "' AND '" + _d2 + "') THEN credit ELSE 0 END) AS period_credit " +
              " , (CASE WHEN ac.account_type IN  (0, 4) THEN 0 ELSE 1 END) AS balance_side " +
              " FROM gl_chart_of_account ac " +
              " JOIN gl_journal_detail AS dt on dt.account_code = ac.code " +
              " WHERE account_type in (0,1,2) " +
              " GROUP BY ac.code, ac.name_1, ac.account_type, ac.account_level " +
              " ORDER BY ac.code " +
              " )as temp1" +
              "  union all " +
              " SELECT code,(select name_1 from gl_chart_of_account where code = '339') as name_1 " +
              " ,account_type,balance_debit,balance_credit " +
              " ,case when (period_debit-period_credit) >= 0 then (period_debit-period_credit) else 0 end as period_debit " +
              " ,case when (period_debit-period_credit) < 0 then (period_credit-period_debit) else 0 end as period_debit " +
              " ,balance_side " +
              " from" +
              "(select '339' as code, '' as name_1, 2 as account_type " +
              " , SUM(CASE WHEN(dt.doc_date < '" + _d1 + "') THEN debit else 0 end) AS balance_debit " +
              " , SUM(CASE WHEN(dt.doc_date < '" + _d1 + "') THEN credit else 0 end) AS balance_credit " +
              " , SUM(CASE WHEN(dt.doc_date BETWEEN '" + _d1 + "' AND '" + _d2 + "') THEN debit ELSE 0 END) AS period_debit " +
              " , SUM(CASE WHEN(dt.doc_date BETWEEN '" + _d1 + "' AND '" + _d2 + "') THEN credit ELSE 0 END) AS period_credit " +
              " , 1 AS balance_side " +
              " FROM gl_chart_of_account ac " +
              " JOIN gl_journal_detail AS dt on dt.account_code = ac.code " +
              " WHERE account_type in (3,4) " +
              " )as temp2 " +
              " ) as final " +
              " group by code,name_1,account_type,balance_side " +
              " order by code " +
              " ) , " +
              "" +
              " AccountBalanceWithAmount AS " +
              " (" +
              " SELECT code, name_1, balance_side, balance_debit, balance_credit "+
              " , CASE WHEN balance_side = 0 THEN balance_debit-balance_credit ELSE balance_credit - balance_debit END AS balance_amount  "+
              " , period_debit, period_credit "+
              " , CASE WHEN balance_side = 0 THEN period_debit -period_credit ELSE period_credit - period_debit END AS period_amount "+
              " , CASE WHEN balance_side = 0  THEN (balance_debit + period_debit) - (balance_credit + period_credit)  ELSE (balance_credit + period_credit) - (balance_debit + period_debit) END "+
              " AS next_amount "+
              " FROM AccountBalance "+
              " ) " +
        " SELECT code AS account_code, name_1 AS account_name "+
        ", balance_side "+
        ", CASE "+
        "    WHEN(aba.balance_side = 0 AND balance_amount > 0) THEN balance_amount "+
        "    WHEN(aba.balance_side = 1 AND balance_amount < 0) THEN - 1 * balance_amount "+
        "    ELSE 0 "+
        "   END AS balance_debit "+
        ", CASE "+
        "    WHEN(aba.balance_side = 1 AND balance_amount > 0) THEN balance_amount "+
        "    WHEN(aba.balance_side = 0 AND balance_amount < 0) THEN - 1 * balance_amount "+
        "    ELSE 0 "+
        "    END AS balance_credit "+
        ", balance_amount "+
        ", period_debit, period_credit "+
        ", period_amount "+
        ", CASE "+
        "    WHEN(aba.balance_side = 0 AND next_amount > 0) THEN next_amount "+
        "    WHEN(aba.balance_side = 1 AND next_amount < 0) THEN - 1 * next_amount "+
        "    ELSE 0 "+
        "    END AS next_debit "+
        ", CASE "+
        "    WHEN(aba.balance_side = 1 AND next_amount > 0) THEN next_amount "+
        "    WHEN(aba.balance_side = 0 AND next_amount < 0) THEN - 1 * next_amount "+
        "    ELSE 0 "+
        "    END AS next_credit "+
        ", next_amount "+
        " FROM AccountBalanceWithAmount aba ";}
    }
}
