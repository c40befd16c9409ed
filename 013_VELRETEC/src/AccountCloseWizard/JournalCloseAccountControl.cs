/*
 * Drives a period-close screen with four tabs: a settings page with a product ending-balance grid,
 * a close-account grid, and two read-only journal controls, one for the closing entry and one for
 * the balances carried forward. Processing reads a from-date and a to-date from the settings
 * header and runs one batched query that returns a trial balance and the account period containing
 * the to-date. The trial balance is loaded into the close grid, up to five close rules are turned
 * into adjustment debits and credits on its rows, and every adjusted row with a positive side is
 * copied into the closing journal. Editing the close document header copies its number, date,
 * format and book code into both journal controls. Saving sends one batch that inserts the header,
 * the grid rows and both journals as they stand, so it relies on process and header entry having
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VELRETEC._report;

namespace VELRETEC.AccountCloseWizard
{
    public partial class JournalCloseAccountControl : UserControl
    {
        /// <summary>
        /// Both journal controls get the trans_direct checkbox set and are then disabled, so the
        /// user can view the entries this control fills in but cannot edit them.
        /// </summary>
        public JournalCloseAccountControl()
        {
            InitializeComponent();
            _glCloseAccountControl._journalScreen._setCheckBox(_g.d.gl_journal._trans_direct, true);
            _glCloseAccountControl.Enabled = false;
            _glBalanceNextControl._journalScreen._setCheckBox(_g.d.gl_journal._trans_direct, true);
            _glBalanceNextControl.Enabled = false;
            // The handler is attached only after InitializeComponent, because
            // closeAccountDocScreenTop1 does not exist before that call.
            closeAccountDocScreenTop1._textBoxChanged += new MyLib.TextBoxChangedHandler(CloseAccountDocScreenTop1__textBoxChanged);

        }

        /// <summary>
        /// Runs on every text change in the close document header, whichever field changed, because
        /// the name argument is never read. It overwrites the header fields of both journal
        /// controls with the current header values each time.
        /// </summary>
        void CloseAccountDocScreenTop1__textBoxChanged(object sender, string name)
        {
            string _docno = closeAccountDocScreenTop1._getDataStr(_g.d.gl_journal_summary._doc_no);
            DateTime _docdate = closeAccountDocScreenTop1._getDataDate(_g.d.gl_journal_summary._doc_date);
            string _docformatcode = closeAccountDocScreenTop1._getDataStr(_g.d.gl_journal_summary._doc_format_code);
            string _bookcode = closeAccountDocScreenTop1._getDataStr(_g.d.gl_journal_summary._book_code);

            // gl control
            _glCloseAccountControl._journalScreen._setDataStr(_g.d.gl_journal._doc_no, _docno);
            _glCloseAccountControl._journalScreen._setDataDate(_g.d.gl_journal._doc_date, _docdate);
            _glCloseAccountControl._journalScreen._setDataDate(_g.d.gl_journal._doc_format_code, _docformatcode);
            // The closing journal is set to journal type combo index 2, and the carry-forward
            // journal below is set to index 3.
            _glCloseAccountControl._journalScreen._setComboBox(_g.d.gl_journal._journal_type, 2);
            _glCloseAccountControl._journalScreen._setDataStr(_g.d.gl_journal._book_code, _bookcode);
            // findPeriodNumber is called only after all header fields of that journal have been
            // set.
            _glCloseAccountControl.findPeriodNumber();
            // gl balance control
            _glBalanceNextControl._journalScreen._setDataStr(_g.d.gl_journal._doc_no, _docno + "-0");
            // The carry-forward journal is dated one day after the close document, and its number
            // is the close number with "-0" appended, so a close document CL001 produces a
            // carry-forward document CL001-0.
            _glBalanceNextControl._journalScreen._setDataDate(_g.d.gl_journal._doc_date, _docdate.AddDays(1));
            _glBalanceNextControl._journalScreen._setDataDate(_g.d.gl_journal._doc_format_code, _docformatcode);
            _glBalanceNextControl._journalScreen._setComboBox(_g.d.gl_journal._journal_type, 3);
            _glBalanceNextControl._journalScreen._setDataStr(_g.d.gl_journal._book_code, _bookcode);
            _glBalanceNextControl.findPeriodNumber();
        }

        /// <summary>
        /// Disposing ends this screen; the designer's Dispose override also disposes the components
        /// container when disposing is true.
        /// </summary>
        private void _closeButton_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        private void _processButton_Click(object sender, EventArgs e)
        {
            process();
        }

        /// <summary>
        /// Computes the closing adjustments in three stages. First it fetches the trial balance and
        /// loads it into closeAccountGrid. Next it builds one CloseAccount group per target account
        /// from the five setting rows and posts each group into the adjust_debit and adjust_credit
        /// columns. Finally it rebuilds the closing journal from the grid. Rows are matched by
        /// account code throughout, so a code that is missing from the trial balance or from the
        /// grid is skipped rather than added.
        /// </summary>
        private void process()
        {
            DateTime _fdate = _closeAccountScreenTop1._getDataDate(_g.d.gl_journal_summary._process_from_date);
            DateTime _tdate = _closeAccountScreenTop1._getDataDate(_g.d.gl_journal_summary._process_to_date);
            int _notPass = 0;
            NorreRel._glProcess _gproc = new NorreRel._glProcess();

            // Because _notPass is 0, the pass filter accepts pass values 0 and 1; a nonzero
            // _notPass would restrict it to 1. The same filter is appended to all three date
            // windows.
            String _strWhereJournalPassPost = " and " + _g.d.gl_journal_detail._is_pass + ((_notPass == 0) ? " in (0,1)" : "=1");

            // สร้าง query 
            StringBuilder _queryText = new StringBuilder();
            // Both queries go into one XML node, so a single round trip returns two data sets in
            // order: the trial balance first and the account period second. The indexes read from
            // the result list depend on this order.
            _queryText.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // The SQL below joins each of these subqueries on account_code and reads their debit
            // and credit columns, so every query that processDataGLQueryCreate returns must expose
            // those three columns.
            String _queryBalancePeriod = _gproc.processDataGLQueryCreate(_g.d.gl_journal_detail._doc_date + "<='" + MyLib._myGlobal._convertDateToQuery(_tdate) + "' and " + _g.d.gl_journal_detail._journal_type + "=1 " + _strWhereJournalPassPost);
            // The from-date is exclusive in this window and inclusive in the journal window, so an
            // entry dated exactly on the from-date is counted once.
            String _queryFirstPeriod = _gproc.processDataGLQueryCreate(_g.d.gl_journal_detail._doc_date + "<'" + MyLib._myGlobal._convertDateToQuery(_fdate) + "' and " + _g.d.gl_journal_detail._journal_type + "<>1 " + _strWhereJournalPassPost);
            String _queryJournal = _gproc.processDataGLQueryCreate(_g.d.gl_journal_detail._doc_date + ">='" + MyLib._myGlobal._convertDateToQuery(_fdate) + "' and " + _g.d.gl_journal_detail._doc_date + "<='" + MyLib._myGlobal._convertDateToQuery(_tdate) + "' and " + _g.d.gl_journal_detail._journal_type + "<>1 " + _strWhereJournalPassPost);
            // Builds the trial balance from three windows: opening entries (journal type 1) up to
            // the to-date, other journal types before the from-date, and other journal types
            // within the range; the first takes type 1 entries dated inside the range too. The
            // balance is signed by balance mode: debit minus credit for mode 0, credit minus debit
            // otherwise. The outer select splits that signed balance onto one side. For example, a
            // mode 0 account with debit 1000 and credit 1500 has a balance of -500 and comes out
            // as debit 0, credit 500.
            string _andQuery = " WITH journal AS ( " + _queryJournal + " )  , balance_period AS (" + _queryBalancePeriod + ")  , first_period AS (" + _queryFirstPeriod + ")  , trialbalance AS (  SELECT gl_chart_of_account.code as account_code, gl_chart_of_account.name_1 as account_name  , gl_chart_of_account.balance_mode  , case when (gl_chart_of_account.balance_mode = 0)  then((coalesce(balance_period.debit, 0) + coalesce(first_period.debit, 0) + coalesce(journal.debit, 0)) - (coalesce(balance_period.credit, 0) + coalesce(first_period.credit, 0) + coalesce(journal.credit, 0)))  else ((coalesce(balance_period.credit, 0) + coalesce(first_period.credit, 0) + coalesce(journal.credit, 0)) - (coalesce(balance_period.debit, 0) + coalesce(first_period.debit, 0) + coalesce(journal.debit, 0)))  end as balance_amount  , coalesce(journal.debit, 0) as debit_amount, coalesce(journal.credit, 0) as credit_amount  from gl_chart_of_account  left join balance_period on balance_period.account_code = gl_chart_of_account.code   left join first_period on first_period.account_code = gl_chart_of_account.code  left join journal on journal.account_code = gl_chart_of_account.code   order by gl_chart_of_account.code  )  select account_code, account_name, balance_mode " +
            " , case  when(balance_mode = 0 and balance_amount > 0) then balance_amount  " +
            " when(balance_mode = 1 and balance_amount < 0) then balance_amount *-1  else 0 end as debit_amount  " +
            " , case  when(balance_mode = 1 and balance_amount > 0) then balance_amount  " +
            " when(balance_mode = 0 and balance_amount < 0) then balance_amount *-1  else 0 end as credit_amount " +
            " from trialbalance ";
            _queryText.Append(MyLib._myUtil._convertTextToXmlForQuery(_andQuery));
            // ดึงหน้าบัญชี 
            _queryText.Append(MyLib._myUtil._convertTextToXmlForQuery("select * from erp_account_period where '" + MyLib._myGlobal._convertDateToQuery(_tdate) + "' between date_start and date_end"));
            _queryText.Append("</node>");
            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
            System.Collections.ArrayList _getData = _myFrameWork._queryListGetData(MyLib._myGlobal._databaseName, _queryText.ToString());
            if (_getData.Count > 0)
            {
                // Index 0 is the trial balance with account_code, account_name, balance_mode,
                // debit_amount and credit_amount. Index 1 holds the erp_account_period rows whose
                // date range contains the to-date.
                System.Data.DataTable _result = ((System.Data.DataSet)_getData[0]).Tables[0];
                System.Data.DataTable _resultOtherData = ((System.Data.DataSet)_getData[1]).Tables[0];
                // get data ใส่หน้าจอล่าง
                closeAccountGrid._loadFromDataTable(_result);
                // Every loaded row passes through CalcSummaryAccount before any close rule runs,
                // so later reads of adjust_debit and adjust_credit start from the values this pass
                // leaves in the grid.
                for (int __row = 0; __row < closeAccountGrid._rowData.Count; __row++)
                {
                    closeAccountGrid.CalcSummaryAccount(__row);
                }
                // ส่วนสรุปปิดบัญชี
                // สร้าง grid view
                List<CloseAccount> _closeAccounts = new List<CloseAccount>();
                // Reused by both rule types to find an existing group with the same target
                // account.
                int _findRowIndex;
                // The top screen holds five setting rows, numbered 1 to 5. Type "1" closes
                // sub-accounts and type "2" closes ending inventory. Any other type is skipped.
                for (int i = 0; i < 5; i++)
                {
                    string _type = _closeAccountScreenTop1._getDataStr("close_account_type_" + (i + 1).ToString());
                    // The from field is a comma list whose items are either a single code or an
                    // inclusive range written from:to. For example, "4100,5100:5199" takes account
                    // 4100 plus every trial row whose code lies between 5100 and 5199.
                    string _codeAccountClose = _closeAccountScreenTop1._getDataStr("close_from_account_" + (i + 1).ToString());
                    string _closeCodeTo = _closeAccountScreenTop1._getDataStr("close_to_account_" + (i + 1).ToString());
                    if (_type == "1")
                    {   // ปิดบัญชีย่อย
                        // Both the source list and the target code must be nonempty; a type 1 rule
                        // missing either adds nothing.
                        if (_codeAccountClose.Length > 0 && _closeCodeTo.Length > 0)
                        {
                            
                            // The target account must exist in the trial balance. Its balance mode
                            // decides how each source amount is signed into the group total.
                            System.Data.DataRow[] _foundRows = _result.Select(" account_code = '" + _closeCodeTo + "' ");
                            if (_foundRows.Length > 0)
                            {
                                int _accountBalance_mode = MyLib._myGlobal._intPhase(_foundRows[0][_g.d.gl_chart_of_account._balance_mode].ToString());
                                CloseAccount _closeAccount = new CloseAccount();
                                _closeAccount.closeToAccountCode = _closeCodeTo;
                                _closeAccount.balanceMode = _accountBalance_mode;
                                foreach (string _item in _codeAccountClose.Split(','))
                                {
                                    if (_item.Contains(":"))
                                    {
                                        // Only the first two parts of the split are used, so
                                        // "a:b:c" is read as the range from a to b.
                                        string[] _exp = _item.Split(':');
                                        string _accountCodeFrom = _exp[0];
                                        string _accountCodeTo = _exp[1];
                                        System.Data.DataRow[] _foundRows2 = _result.Select(" account_code >= '" + _accountCodeFrom + "' and account_code <= '" + _accountCodeTo + "' ");
                                        foreach (System.Data.DataRow _dr in _foundRows2)
                                        {
                                            string accountCode = _dr["account_code"].ToString();
                                            int accountBalanceMode = MyLib._myGlobal._intPhase(_dr["balance_mode"].ToString());
                                            decimal accountDebit = MyLib._myGlobal._decimalPhase(_dr["debit_amount"].ToString());
                                            decimal accountCredit = MyLib._myGlobal._decimalPhase(_dr["credit_amount"].ToString());
                                            // accountCloseAmount uses the source row's own mode
                                            // and feeds the detail line. accountCloseBalance uses
                                            // the target's mode and feeds the group total, so a
                                            // source whose mode differs from the target's is added
                                            // to the total in the target's terms.
                                            decimal accountCloseAmount = closeAccountGrid.CalcAccountBalance(accountBalanceMode, accountDebit, accountCredit);
                                            // amount for close balance
                                            decimal accountCloseBalance = closeAccountGrid.CalcAccountBalance(_closeAccount.balanceMode, accountDebit, accountCredit);
                                            // find balance_mode to set debit,credit
                                            decimal accountClose_debit = 0;
                                            decimal accountClose_credit = 0;
                                            // A negative amount goes to the side opposite the
                                            // account's normal side. For mode 1 an amount of -300
                                            // becomes debit 300 and 300 becomes credit 300; for
                                            // any other mode -300 becomes credit 300 and 300
                                            // becomes debit 300. Zero is written as a zero credit
                                            // for mode 1 and a zero debit otherwise.
                                            if (accountBalanceMode == 1)
                                            {   // cr
                                                if (accountCloseAmount < 0)
                                                {   //debit
                                                    accountClose_debit = accountCloseAmount * -1;
                                                }
                                                else
                                                {
                                                    accountClose_credit = accountCloseAmount;
                                                }
                                            }
                                            else
                                            {   // dr
                                                if (accountCloseAmount < 0)
                                                {
                                                    accountClose_credit = accountCloseAmount * -1;
                                                }
                                                else
                                                {
                                                    accountClose_debit = accountCloseAmount;
                                                }
                                            }
                                            _closeAccount.closeAccountAmount += accountCloseBalance;
                                            _closeAccount.addDetailStruct(accountCode, accountBalanceMode, accountClose_debit, accountClose_credit);
                                        }
                                    }
                                    else
                                    {  // comma
                                        // A single code selects exact matches only, so a code that
                                        // is absent from the trial balance contributes nothing.
                                        foreach (System.Data.DataRow _dr in _result.Select(" account_code = '" + _item + "' "))
                                        {
                                            string accountCode = _dr["account_code"].ToString();
                                            int accountBalanceMode = MyLib._myGlobal._intPhase(_dr["balance_mode"].ToString());
                                            decimal accountDebit = MyLib._myGlobal._decimalPhase(_dr["debit_amount"].ToString());
                                            decimal accountCredit = MyLib._myGlobal._decimalPhase(_dr["credit_amount"].ToString());
                                            decimal accountCloseAmount = closeAccountGrid.CalcAccountBalance(accountBalanceMode, accountDebit, accountCredit);
                                            // amount for close balance
                                            decimal accountCloseBalance = closeAccountGrid.CalcAccountBalance(_closeAccount.balanceMode, accountDebit, accountCredit);
                                            // find balance_mode to set debit,credit
                                            decimal accountClose_debit = 0;
                                            decimal accountClose_credit = 0;
                                            // The same side rule as in the range branch applies:
                                            // negative amounts switch to the side opposite the
                                            // account's balance mode.
                                            if (accountBalanceMode == 1)
                                            {   // cr
                                                if (accountCloseAmount < 0)
                                                {   //debit
                                                    accountClose_debit = accountCloseAmount * -1;
                                                }
                                                else
                                                {
                                                    accountClose_credit = accountCloseAmount;
                                                }
                                            }
                                            else
                                            {   // dr
                                                if (accountCloseAmount < 0)
                                                {
                                                    accountClose_credit = accountCloseAmount * -1;
                                                }
                                                else
                                                {
                                                    accountClose_debit = accountCloseAmount;
                                                }
                                            }
                                            _closeAccount.closeAccountAmount += accountCloseBalance;
                                            _closeAccount.addDetailStruct(accountCode, accountBalanceMode, accountClose_debit, accountClose_credit);
                                        }
                                    }
                                }
                                // merge close detail 
                                _findRowIndex = _closeAccounts.FindIndex(x => x.closeToAccountCode == _closeAccount.closeToAccountCode);
                                // Rules that share a target account are merged into the first
                                // group created for that target instead of forming a second group.
                                if (_findRowIndex == -1)
                                {
                                    _closeAccounts.Add(_closeAccount);
                                }
                                else
                                {
                                    _closeAccounts[_findRowIndex].MergeCloseAccount(_closeAccount);
                                }                                    
                            }
                        }
                    }else if (_type == "2")
                    { // ประมวลผลสินค้าปลายงวด
                        // Unlike type 1, this rule does not check the from field and does not
                        // require the target code to be nonempty. Its sources are the rows of
                        // productFinalBalanceGrid on the first tab, not a code list.
                        System.Data.DataRow[] _foundRows = _result.Select(" account_code = '" + _closeCodeTo + "' ");
                        if (_foundRows.Length > 0)
                        {
                            int _accountBalance_mode = MyLib._myGlobal._intPhase(_foundRows[0][_g.d.gl_chart_of_account._balance_mode].ToString());
                            CloseAccount _closeAccount = new CloseAccount();
                            _closeAccount.closeToAccountCode = _closeCodeTo;
                            _closeAccount.balanceMode = _accountBalance_mode;
                            for (int _row = 0; _row < productFinalBalanceGrid._rowData.Count; _row++)
                            {
                                String accountCode = productFinalBalanceGrid._cellGet(_row, _g.d.gl_trans_detail._account_code).ToString();
                                // The amount cell is cast straight to decimal, so every product
                                // row must hold a decimal value there.
                                decimal accountAmount = (decimal)productFinalBalanceGrid._cellGet(_row, _g.d.gl_trans_detail._amount);

                                // A product row whose account is not found in the trial balance is
                                // skipped.
                                System.Data.DataRow[] _foundTrialRows = _result.Select(" account_code = '" + accountCode + "' ");
                                if (_foundTrialRows.Length > 0)
                                {
                                    int accountBalanceMode = MyLib._myGlobal._intPhase(_foundTrialRows[0]["balance_mode"].ToString());
                                    decimal accountDebit = MyLib._myGlobal._decimalPhase(_foundTrialRows[0]["debit_amount"].ToString());
                                    decimal accountCredit = MyLib._myGlobal._decimalPhase(_foundTrialRows[0]["credit_amount"].ToString());
                                    // calc amount current
                                    decimal accountCloseAmount = closeAccountGrid.CalcAccountBalance(accountBalanceMode, accountDebit, accountCredit);
                                    // amount
                                    decimal accountFinalAmount = accountAmount - accountCloseAmount;
                                    // find balance_mode to set debit,credit
                                    decimal accountClose_debit = 0;
                                    decimal accountClose_credit = 0;
                                    // accountFinalAmount is the entered ending amount minus the
                                    // current balance. For example, an entered 1200 against a
                                    // balance of 1000 gives 200, which becomes debit 200 for a
                                    // mode 0 account and credit 200 for a mode 1 account.
                                    if (accountBalanceMode == 1)
                                    {   // cr
                                        if (accountFinalAmount < 0)
                                        {   //debit
                                            accountClose_debit = accountFinalAmount * -1;
                                        }
                                        else
                                        {
                                            accountClose_credit = accountFinalAmount;
                                        }
                                    }
                                    else
                                    {   // dr
                                        if (accountFinalAmount < 0)
                                        {
                                            accountClose_credit = accountFinalAmount * -1;
                                        }
                                        else
                                        {
                                            accountClose_debit = accountFinalAmount;
                                        }
                                    }
                                    // The target takes the same difference as the detail line below,
                                    // signed by the target's own balance mode.
                                    _closeAccount.closeAccountAmount += closeAccountGrid.CalcAccountBalance(_closeAccount.balanceMode, accountClose_credit, accountClose_debit);
                                    // The two amount arguments are passed in the opposite order
                                    // from the type 1 calls: credit first, then debit.
                                    _closeAccount.addDetailStruct(accountCode, accountBalanceMode, accountClose_credit, accountClose_debit);
                                }
                            }
                            // merge close detail 
                            _findRowIndex = _closeAccounts.FindIndex(x => x.closeToAccountCode == _closeAccount.closeToAccountCode);
                            if (_findRowIndex == -1)
                            {
                                _closeAccounts.Add(_closeAccount);
                            }
                            else
                            {
                                _closeAccounts[_findRowIndex].MergeCloseAccount(_closeAccount);
                            }
                        }
                    }
                }
                // process merge in screen
                foreach (CloseAccount _acc in _closeAccounts)
                {
                    // Each detail is posted with its sides swapped: its _credit adds to
                    // adjust_debit and its _debit adds to adjust_credit. These amounts are added
                    // to what the row already holds, so several groups that touch one account
                    // accumulate on it.
                    foreach (_glDetailStruct _glAcc in _acc.closeAccountDetail)
                    {
                        // A code the grid does not find returns -1, and that detail is dropped
                        // without any message.
                        int _findRow = closeAccountGrid._findData(0, _glAcc._accountCode);
                        if (_findRow != -1)
                        {
                            // current 
                            decimal _adjDebit = (decimal)closeAccountGrid._cellGet(_findRow, _g.d.gl_journal_summary_detail._adjust_debit);
                            decimal _adjCredit = (decimal)closeAccountGrid._cellGet(_findRow, _g.d.gl_journal_summary_detail._adjust_credit);
                            _adjDebit += _glAcc._credit;
                            _adjCredit += _glAcc._debit;
                            closeAccountGrid._cellUpdate(_findRow, _g.d.gl_journal_summary_detail._adjust_debit, _adjDebit, true);
                            closeAccountGrid._cellUpdate(_findRow, _g.d.gl_journal_summary_detail._adjust_credit, _adjCredit, true);
                        }
                    }
                    {
                        // The target row's current adjustments, signed by its own balance mode,
                        // are added to the group total, and the sum is written back as a single
                        // side, replacing both adjustment cells. For example, if
                        // CalcAccountBalance yields 0 for the row and the group total is -700, a
                        // mode 1 target ends with debit 700 and credit 0.
                        int _findRow = closeAccountGrid._findData(0, _acc.closeToAccountCode);
                        if (_findRow != -1)
                        {
                            // The balance_mode cell is cast directly to int, so the grid must
                            // store it as an int.
                            int _balmode = (int)closeAccountGrid._cellGet(_findRow, _g.d.gl_journal_summary_detail._balance_mode);
                            decimal _debitAmount = (decimal)closeAccountGrid._cellGet(_findRow, _g.d.gl_journal_summary_detail._adjust_debit);
                            decimal _creditAmount = (decimal)closeAccountGrid._cellGet(_findRow, _g.d.gl_journal_summary_detail._adjust_credit);
                            decimal _calcAmount = closeAccountGrid.CalcAccountBalance(_balmode, _debitAmount, _creditAmount) + ((decimal)_acc.closeAccountAmount);
                            decimal _closeDebit = 0;
                            decimal _closeCredit = 0;
                            if (_balmode == 1)
                            {   // cr
                                if (_calcAmount < 0)
                                {   //debit
                                    _closeDebit = _calcAmount * -1;
                                }
                                else
                                {
                                    _closeCredit = _calcAmount;
                                }
                            }
                            else
                            {   // dr
                                if (_calcAmount < 0)
                                {
                                    _closeCredit = _calcAmount * -1;
                                }
                                else
                                {
                                    _closeDebit = _calcAmount;
                                }
                            }
                            closeAccountGrid._cellUpdate(_findRow, _g.d.gl_journal_summary_detail._adjust_debit, _closeDebit, true);
                            closeAccountGrid._cellUpdate(_findRow, _g.d.gl_journal_summary_detail._adjust_credit, _closeCredit, true);
                        }
                    }
                }
                // Year and period are taken from the first erp_account_period row that covers the
                // to-date. The account month, however, is the calendar month of the to-date
                // itself.
                if ((_resultOtherData.Rows.Count > 0) && (_resultOtherData.Rows.Count > 0))
                {
                    string _year = _resultOtherData.Rows[0][_g.d.erp_account_period._period_year].ToString();
                    string _month = _resultOtherData.Rows[0][_g.d.erp_account_period._period_number].ToString();
                    closeAccountDocScreenTop1._setDataStr(_g.d.gl_journal_summary._account_year, _year);
                    closeAccountDocScreenTop1._setDataStr(_g.d.gl_journal_summary._account_month, _tdate.Month.ToString());
                    closeAccountDocScreenTop1._setDataStr(_g.d.gl_journal_summary._account_period, _month);
                }
            }
            // These header dates are set even when the query returned no data. The screen then
            // switches to the close-account tab so the computed grid is shown.
            closeAccountDocScreenTop1._setDataDate(_g.d.gl_journal_summary._doc_date, _tdate);
            closeAccountDocScreenTop1._setDataDate(_g.d.gl_journal_summary._from_date, _fdate);
            closeAccountDocScreenTop1._setDataDate(_g.d.gl_journal_summary._to_date, _tdate);
            tabControl1.SelectedTab = tabCloseAccount;
            // auto gen gl control journal
            _glCloseAccountControl._glDetail._glDetailGrid._clear();
            // The closing journal's detail grid has just been cleared, so the journal is rebuilt
            // from scratch on each run. Each close grid row with an account code and a positive
            // debit or credit becomes one journal line, and rows where both sides are zero are
            // left out.
            for (int _row = 0; _row < closeAccountGrid._rowData.Count; _row++)
            {
                string _accCode = closeAccountGrid._cellGet(_row, _g.d.gl_journal_summary_detail._account_code).ToString();
                string _accName = closeAccountGrid._cellGet(_row, _g.d.gl_journal_summary_detail._account_name).ToString();
                decimal _debit = (decimal)closeAccountGrid._cellGet(_row, _g.d.gl_journal_summary_detail._adjust_debit);
                decimal _credit = (decimal)closeAccountGrid._cellGet(_row, _g.d.gl_journal_summary_detail._adjust_credit);
                if (_accCode.Length > 0)
                {
                    if (_debit > 0 || _credit > 0)
                    {
                        int _insertRow = _glCloseAccountControl._glDetail._glDetailGrid._addRow();
                        _glCloseAccountControl._glDetail._glDetailGrid._cellUpdate(_insertRow, _g.d.gl_journal_detail._account_code, _accCode, false);
                        _glCloseAccountControl._glDetail._glDetailGrid._cellUpdate(_insertRow, _g.d.gl_journal_detail._account_name, _accName, true);
                        _glCloseAccountControl._glDetail._glDetailGrid._cellUpdate(_insertRow, _g.d.gl_journal_detail._debit, _debit, true);
                        _glCloseAccountControl._glDetail._glDetailGrid._cellUpdate(_insertRow, _g.d.gl_journal_detail._credit, _credit, true);
                    }
                }
            }
        }

        /// <summary>
        /// InitializeComponent wires the process button's Click event to this handler.
        /// </summary>
        private void _processButton_Click_2(object sender, EventArgs e)
        {
            process();
        }

        /// <summary>
        /// Builds one batch of inserts in this order: the summary header from
        /// closeAccountDocScreenTop1's field list, every close grid row with the document number
        /// and date prepended, then the closing journal, then the carry-forward journal. An empty
        /// reply from _queryList counts as success; any other reply is shown as the error text.
        /// </summary>
        private void _saveButton_Click(object sender, EventArgs e)
        {
            string _docno = closeAccountDocScreenTop1._getDataStr(_g.d.gl_journal_summary._doc_no);
            string _docdateQuery = closeAccountDocScreenTop1._getDataStrQuery(_g.d.gl_journal_summary._doc_date);
            // Element 0 holds the column list and element 1 the matching value list for the header
            // insert.
            System.Collections.ArrayList _queryCloseAccount = closeAccountDocScreenTop1._createQueryForDatabase();
            System.Text.StringBuilder _queryText = new System.Text.StringBuilder();
            _queryText.Append(MyLib._myGlobal._xmlHeader + "<node>");
            _queryText.Append(MyLib._myUtil._convertTextToXmlForQuery("INSERT INTO " + _g.d.gl_journal_summary._table + " (" + _queryCloseAccount[0]?.ToString() + ") VALUES (" + _queryCloseAccount[1]?.ToString() + ")"));
            closeAccountGrid._updateRowIsChangeAll(true);
            string _fieldInsert = _g.d.gl_journal_summary_detail._doc_no + "," + _g.d.gl_journal_summary_detail._doc_date + ",";
            // The document number is quoted with each single quote doubled, so AB'1 becomes
            // 'AB''1', and a null number becomes ''. The date is taken already formatted for the
            // query from _getDataStrQuery.
            string _fieldValue = "'" + (_docno ?? "").Replace("'", "''") + "'," + _docdateQuery + ",";
            _queryText.Append(closeAccountGrid._createQueryForInsert(_g.d.gl_journal_summary_detail._table, _fieldInsert, _fieldValue,false,true));
            // Both journal controls add their own insert statements to the same batch, after the
            // summary rows.
            _queryText.Append(_glCloseAccountControl.CreateQueryInsert(true));
            _queryText.Append(_glBalanceNextControl.CreateQueryInsert(true));
            _queryText.Append("</node>");
            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
            string _getData = _myFrameWork._queryList(MyLib._myGlobal._databaseName, _queryText.ToString());
            if (_getData.Length == 0)
            {
                MyLib._myGlobal._displayWarning(1, "");
            }
            else
            {
                MessageBox.Show("ผิดพลาด : " + _getData, MyLib._myGlobal._resource("warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
