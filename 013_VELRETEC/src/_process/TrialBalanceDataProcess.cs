/*
 * Computes per-account trial-balance figures directly from gl_journal_detail: the opening balance
 * before StartDate, the movement within the period, and the closing balance. QueryTrialBalance
 * builds the SQL. GetTrialBalanceDataTable runs it through _myFrameWork()._query and keeps the
 * first table. GetTrialBalanceDataLists maps each row to a TrialBalanceData. QueryTrialBalance is
 * virtual, so a subclass can swap the query and still reuse running and mapping.
 */
using Evaluant.Calculator;
using MyLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace VELRETEC._process
{
    public partial class TrialBalanceDataProcess
    {
        /// <summary>
        /// Both dates are inclusive. Period sums take lines with StartDate &lt;= doc_date &lt;=
        /// EndDate. Opening sums take every line dated before StartDate, with no lower limit.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public Boolean IncludeCloseAccountDoc { get; set; }

        public TrialBalanceDataProcess()
        {

        }
        /// <summary>
        /// The query runs in three stages. AccountBalance sums debit and credit separately for
        /// opening lines and period lines; balance_side is 0 for account_type 0, 1 and 4, and 1
        /// otherwise. AccountBalanceWithAmount turns each pair into a signed net: debit minus
        /// credit on side 0, credit minus debit on side 1. next_amount is the opening net plus the
        /// period net. The outer SELECT splits the opening and closing nets into debit and credit
        /// columns.
        /// </summary>
        public virtual string QueryTrialBalance()
        {
            string _startDateForFilter = MyLib._myGlobal._convertDateToQuery(this.StartDate);
            string _endDateForFilter = MyLib._myGlobal._convertDateToQuery(this.EndDate);

            // The inner JOIN leaves out accounts that have no lines at all. Example on side 0:
            // opening debit 500 and credit 800 give balance_amount -300, so balance_credit is 300.
            // Adding a period debit of 400 gives next_amount 900 - 800 = 100, so next_debit is 100
            // and next_credit is 0.
            return
                " WITH AccountBalance AS (" +
                "   SELECT ac.code, ac.name_1, ac.account_type , SUM(CASE WHEN(dt.doc_date < '" + _startDateForFilter + "') THEN debit else 0 end) AS balance_debit , SUM(CASE WHEN(dt.doc_date < '" + _startDateForFilter + "') THEN credit else 0 end) AS balance_credit " +
                ", SUM(CASE WHEN(dt.doc_date BETWEEN '" + _startDateForFilter + "' AND '" + _endDateForFilter + "') THEN debit ELSE 0 END) AS period_debit " +
                ", SUM(CASE WHEN(dt.doc_date BETWEEN '" + _startDateForFilter + "' AND '" + _endDateForFilter + "') THEN credit ELSE 0 END) AS period_credit " +
                ", (CASE WHEN ac.account_type IN  (0, 1, 4) THEN 0 ELSE 1 END) AS balance_side " +
                " FROM gl_chart_of_account ac " +
                " JOIN gl_journal_detail AS dt on dt.account_code = ac.code " +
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

        /// <summary>
        /// Returns null when the DataSet has no tables. Exceptions from the query are not caught
        /// here.
        /// </summary>
        public DataTable GetTrialBalanceDataTable()
        {
            string queryScript = QueryTrialBalance();
            var dataSet = new _myFrameWork()._query(MyLib._myGlobal._databaseName, queryScript);

            if (dataSet.Tables.Count > 0)
            {
                return dataSet.Tables[0];
            }

            return null;
        }

        /// <summary>
        /// Returns an empty list, not null, when the table is null or has no rows. Select() with no
        /// filter returns every row.
        /// </summary>
        public List<TrialBalanceData> GetTrialBalanceDataLists()
        {
            List<TrialBalanceData> result = new List<TrialBalanceData>();

            var table = GetTrialBalanceDataTable();

            if (table != null && table.Rows.Count > 0)
            {
                foreach (DataRow row in table.Select())
                {
                    result.Add(TrialBalanceData.LoadFromDataRow(row));
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Holds one account's query output. In the Balance and Next pairs, at most one side is
    /// non-zero. The Period pair holds the raw sums.
    /// </summary>
    public class TrialBalanceData
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public int BalanceSide { get; set; }
        public decimal BalanceDebit { get; set; }
        public decimal BalanceCredit { get; set; }
        public decimal BalanceAmount { get; set; }
        public decimal PeriodDebit { get; set; }
        public decimal PeriodCredit { get; set; }
        public decimal PeriodAmount { get; set; }
        public decimal NextDebit { get; set; }
        public decimal NextCredit { get; set; }
        public decimal NextAmount { get; set; }

        /// <summary>
        /// These column names must match the aliases in QueryTrialBalance and in every override of
        /// it.
        /// </summary>
        public static TrialBalanceData LoadFromDataRow(DataRow row)
        {
            var result = new TrialBalanceData()
            {
                AccountCode = row["account_code"].ToString(),
                AccountName = row["account_name"].ToString(),
                BalanceSide = MyLib._myGlobal._intPhase(row["balance_side"].ToString()),
                BalanceDebit = MyLib._myGlobal._decimalPhase(row["balance_debit"].ToString()),
                BalanceCredit = MyLib._myGlobal._decimalPhase(row["balance_credit"].ToString()),
                BalanceAmount = MyLib._myGlobal._decimalPhase(row["balance_amount"].ToString()),
                PeriodDebit = MyLib._myGlobal._decimalPhase(row["period_debit"].ToString()),
                PeriodCredit = MyLib._myGlobal._decimalPhase(row["period_credit"].ToString()),
                PeriodAmount = MyLib._myGlobal._decimalPhase(row["period_amount"].ToString()),
                NextDebit = MyLib._myGlobal._decimalPhase(row["next_debit"].ToString()),
                NextCredit = MyLib._myGlobal._decimalPhase(row["next_credit"].ToString()),
                NextAmount = MyLib._myGlobal._decimalPhase(row["next_amount"].ToString())
            };

            return result;
        }
    }

    
}
