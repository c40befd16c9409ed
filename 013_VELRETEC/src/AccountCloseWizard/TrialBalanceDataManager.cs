/*
 * Loads a trial balance for a date range and returns one TrialBalanceData row per
 * chart-of-accounts entry. GetData stores the dates and asks _glProcess to build debit and credit
 * sums for three sets of entries: opening entries up to the end date, other entries before the
 * start date, and other entries inside the range. It joins these sums onto the chart of accounts
 * in one SQL statement, nets opening, period and closing amounts by balance mode, and then splits
 * each amount into debit and credit columns. That statement and an account-period lookup are sent
 * together as one XML batch, and the rows of the first result set are mapped into the returned
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace VELRETEC.AccountCloseWizard
{
    public class TrialBalanceDataManager : ITrialBalanceDataManager
    {
        /// <summary>
        /// Overwritten on every GetData call, so they reflect only the most recent request.
        /// </summary>
        DateTime _fromDate;
        DateTime _toDate;

        public TrialBalance GetData(DateTime startDate, DateTime endDate)
        {
            this._fromDate = startDate;
            this._toDate = endDate;

            TrialBalance _result = new TrialBalance();
            // _resultMode is fixed at 0 here, so the condition below always admits is_pass values
            // 0 and 1.
            int _resultMode = 0;

            NorreRel._glProcess _myGLProcess = new NorreRel._glProcess();
            string _condition = " and " + _g.d.gl_journal_detail._is_pass + ((_resultMode == 0) ? " in (0,1)" : "=1");


            #region new querytype prepare query then call query run only one
            StringBuilder _sql = new StringBuilder();
            // Both queries go inside one XML node so they run in a single call; the node is closed
            // after the last query.
            _sql.Append(MyLib._myGlobal._xmlHeader + "<node>");

            // Opening balances are rows with journal_type 1 dated on or before the end date.
            string _sqlBalancePeriod = "" + _myGLProcess.processDataGLQueryCreate(
                    _g.d.gl_journal_detail._doc_date + "<='" + MyLib._myGlobal._convertDateToQuery(_toDate) + "' and "
                    + _g.d.gl_journal_detail._journal_type + "=1 " + _condition);

            // Non-opening entries dated before the start date; they are added to the opening
            // amounts so the opening balance includes all earlier movement.
            string _sqlFirstPeriod = "" + _myGLProcess.processDataGLQueryCreate(
                    _g.d.gl_journal_detail._doc_date + "<'" + MyLib._myGlobal._convertDateToQuery(_fromDate) + "' and "
                    + _g.d.gl_journal_detail._journal_type + "<>1 " + _condition);

            // Non-opening entries from the start date to the end date, both inclusive; these form
            // the period movement.
            string _sqlJournal = "" + _myGLProcess.processDataGLQueryCreate(
                    _g.d.gl_journal_detail._doc_date + ">='" + MyLib._myGlobal._convertDateToQuery(_fromDate) + "' and "
                    + _g.d.gl_journal_detail._doc_date + "<='" + MyLib._myGlobal._convertDateToQuery(_toDate) + "' and "
                    + _g.d.gl_journal_detail._journal_type + "<>1 " + _condition);

            // Left joins keep every chart account, and coalesce turns missing sums into 0. Worked
            // example for balance_mode 1: opening credit 1000 and earlier debit 200 give
            // first_amount 800, so balance_credit is 800. Period debit 300 and credit 100 give
            // balance_amount -200, so debit_amount is 200, and their sum of 600 gives
            // next_credit_amount 600. The outer debit_amount and credit_amount hold this netted
            // movement, not the raw journal sums of the same name inside the CTE. A balance_mode
            // other than 0 or 1 yields 0 in all six outer columns.
            string _sqlTrialBalance = "" +
                " WITH journal AS ( " + _sqlJournal + " ) " +
                " , balance_period AS (" + _sqlBalancePeriod + ") " +
                " , first_period AS (" + _sqlFirstPeriod + ") " +
                " , trialbalance AS (  SELECT gl_chart_of_account.code as account_code, gl_chart_of_account.name_1 as account_name " +
                " , gl_chart_of_account.balance_mode " +
                " , case when (gl_chart_of_account.balance_mode = 0) " +
                " then((coalesce(balance_period.debit, 0) + coalesce(first_period.debit, 0)) - (coalesce(balance_period.credit, 0) + coalesce(first_period.credit, 0))) " +
                " else ((coalesce(balance_period.credit, 0) + coalesce(first_period.credit, 0)) - (coalesce(balance_period.debit, 0) + coalesce(first_period.debit, 0))) " +
                " end as first_amount " +
                " , case when (gl_chart_of_account.balance_mode = 0) " +
                " then ((coalesce(journal.debit, 0)) - (coalesce(journal.credit, 0))) " +
                " else ((coalesce(journal.credit, 0)) - (coalesce(journal.debit, 0))) " +
                " end as balance_amount " +
                " , coalesce(journal.debit, 0) as debit_amount, coalesce(journal.credit, 0) as credit_amount " +
                " from gl_chart_of_account " +
                " left join balance_period on balance_period.account_code = gl_chart_of_account.code " +
		        " left join first_period on first_period.account_code = gl_chart_of_account.code " +
		        " left join journal on journal.account_code = gl_chart_of_account.code " +
                " order by gl_chart_of_account.code " +
                " ) " +
                " select account_code, account_name, balance_mode " +
                " , case " +
                " when(balance_mode = 0 and first_amount > 0) then first_amount " +
                " when(balance_mode = 1 and first_amount < 0) then first_amount *-1 " +
                " else 0 end as balance_debit " +
                " , case " +
                " when(balance_mode = 1 and first_amount > 0) then first_amount " +
                " when(balance_mode = 0 and first_amount < 0) then first_amount *-1 " +
                " else 0 end as balance_credit " +
                " , case " +
                " when(balance_mode = 0 and balance_amount > 0) then balance_amount " +
                " when(balance_mode = 1 and balance_amount < 0) then balance_amount *-1 " +
                " else 0 end as debit_amount " +
                " , case " +
                " when(balance_mode = 1 and balance_amount > 0) then balance_amount " +
                " when(balance_mode = 0 and balance_amount < 0) then balance_amount *-1 " +
                " else 0 end as credit_amount " +
                " , case " +
                " when(balance_mode = 0 and (first_amount+balance_amount) > 0) then (first_amount+balance_amount) " +
                " when(balance_mode = 1 and (first_amount+balance_amount) < 0) then (first_amount+balance_amount) *-1 " +
                " else 0 end as next_debit_amount " +
                " , case " +
                " when(balance_mode = 1 and (first_amount+balance_amount) > 0) then (first_amount+balance_amount) " +
                " when(balance_mode = 0 and (first_amount+balance_amount) < 0) then (first_amount+balance_amount) *-1 " +
                " else 0 end as next_credit_amount " +
                " from trialbalance ";

            _sql.Append(MyLib._myUtil._convertTextToXmlForQuery(// query 1
                _sqlTrialBalance
                ));
            // Selects the account period whose start and end dates enclose the end date.
            _sql.Append(MyLib._myUtil._convertTextToXmlForQuery(// query 2
                "select * from erp_account_period where '" + MyLib._myGlobal._convertDateToQuery(_toDate) + "' between date_start and date_end"));
            _sql.Append("</node>");
            // The code reads element 0 of the returned list as the trial balance query's DataSet.
            System.Collections.ArrayList _result_query = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, _sql.ToString());

            // An empty result list returns an empty TrialBalance.
            if (_result_query.Count > 0)
            {
                //data query 1
                foreach (DataRow _dr in ((DataSet)_result_query[0]).Tables[0].Select())
                {
                    // Values are parsed from their string form through the framework's _intPhase
                    // and _decimalPhase helpers.
                    _result.Add(new TrialBalanceData()
                    {
                        AccountCode = _dr["account_code"].ToString(),
                        AccountName = _dr["account_name"].ToString(),
                        BalanceMode = MyLib._myGlobal._intPhase(_dr["balance_mode"].ToString()),
                        BalanceDebit = MyLib._myGlobal._decimalPhase(_dr["balance_debit"].ToString()),
                        BalanceCredit = MyLib._myGlobal._decimalPhase(_dr["balance_credit"].ToString()),
                        DebitAmount = MyLib._myGlobal._decimalPhase(_dr["debit_amount"].ToString()),
                        CreditAmount = MyLib._myGlobal._decimalPhase(_dr["credit_amount"].ToString()),
                        NextDebitAmount = MyLib._myGlobal._decimalPhase(_dr["next_debit_amount"].ToString()),
                        NextCreditAmount = MyLib._myGlobal._decimalPhase(_dr["next_credit_amount"].ToString())
                    });
                }
            }
            #endregion
            return _result;
        }
    }

    /// <summary>
    /// Trial balance rows in the order the query returns them.
    /// </summary>
    public class TrialBalance : List<TrialBalanceData>
    {
    }

    /// <summary>
    /// One account's row: the Balance pair is the opening amount, the Debit and Credit pair is the
    /// period movement and the Next pair is the closing balance; for modes 0 and 1 at most one
    /// amount of each pair is nonzero.
    /// </summary>
    public class TrialBalanceData
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public int BalanceMode { get; set; }
        public decimal BalanceDebit { get; set; }
        public decimal BalanceCredit { get; set; }
        public decimal DebitAmount { get; set; }
        public decimal CreditAmount { get; set; }
        public decimal NextDebitAmount { get; set; }
        public decimal NextCreditAmount { get; set; }
    }
}
