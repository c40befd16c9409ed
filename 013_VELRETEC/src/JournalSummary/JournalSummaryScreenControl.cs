/*
 * Links a journal-summary header, detail grid and totals footer to a close-account processing tab
 * and a general-ledger journal control. Edits in the header are copied into the journal screen and
 * the close-account date range. Each time the detail grid recalculates, its debit and credit
 * totals are pushed into the footer. The process button reads the date range, five close
 * conditions and the product balance rows, runs a CloseAccountProcess, fills the header, detail
 * grid and journal detail grid from its results, and then returns to the first tab. check compares
 * the footer totals, so it relies on the grid's total event having run since the last change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MyLib;
using TalviTor;

namespace VELRETEC.JournalSummary {
public partial class JournalSummaryScreenControl : UserControl {
        /// <summary>
        /// Created once in the constructor and passed to every CloseAccountProcess, so all runs
        /// share one instance.
        /// </summary>
        VELRETEC.AccountCloseWizard.ITrialBalanceDataManager trialBalanceDataManager;
        
        /// <summary>
        /// InitializeComponent has to run first, because the handlers below attach to child
        /// controls that it creates. The journal screen is disabled and its detail grid made
        /// read-only, so the closing entries there can only be filled in by this control.
        /// </summary>
        public JournalSummaryScreenControl() {
            InitializeComponent();            
            trialBalanceDataManager = new AccountCloseWizard.TrialBalanceDataManager();

            journalSummaryScreenTop._textBoxChanged += new TextBoxChangedHandler(journalSummaryScreenTop__textBoxChanged);
            journalSummaryDetailGrid._afterCalcTotal += new AfterCalcTotalEventHandler(journalSummaryDetailGrid__afterCalcTotal);

            //ปิดรายวันไว้ก่อน
            _glCloseAccountControl._journalScreen.Enabled = false;
            _glCloseAccountControl._glDetail._glDetailGrid.IsEdit = false;
        }

        /// <summary>
        /// Runs whenever any header text box changes. The name argument is ignored, so the whole
        /// set of header values is read and copied again each time.
        /// </summary>
        void journalSummaryScreenTop__textBoxChanged(object sender, string name) {
            string doc_no = journalSummaryScreenTop._getDataStr(_g.d.gl_journal_summary._doc_no);
            DateTime doc_date = journalSummaryScreenTop._getDataDate(_g.d.gl_journal_summary._doc_date);
            string doc_format_code = journalSummaryScreenTop._getDataStr(_g.d.gl_journal_summary._doc_format_code);
            string book_code = journalSummaryScreenTop._getDataStr(_g.d.gl_journal_summary._book_code);
            
            DateTime doc_from_date = journalSummaryScreenTop._getDataDate(_g.d.gl_journal_summary._from_date);
            DateTime doc_to_date = journalSummaryScreenTop._getDataDate(_g.d.gl_journal_summary._to_date);

            //Copy ไปที่หน้ารายละเอียดก่อน
            _glCloseAccountControl._journalScreen._setDataStr(_g.d.gl_journal._doc_no, doc_no);
            _glCloseAccountControl._journalScreen._setDataDate(_g.d.gl_journal._doc_date, doc_date);
            _glCloseAccountControl._journalScreen._setDataDate(_g.d.gl_journal._doc_format_code, doc_format_code);
            // Sets the journal type to combo index 2 on every copy, whatever it held before.
            _glCloseAccountControl._journalScreen._setComboBox(_g.d.gl_journal._journal_type, 2);
            _glCloseAccountControl._journalScreen._setDataStr(_g.d.gl_journal._book_code, book_code);

            _closeAccountScreenTop._setDataDate(_g.d.gl_journal_summary._process_from_date, doc_from_date);
            _closeAccountScreenTop._setDataDate(_g.d.gl_journal_summary._process_to_date, doc_to_date);

            // The branch code is copied only when the company profile's branch status is 1;
            // otherwise the journal screen's branch field is left untouched.
            if (_g.g._companyProfile._branchStatus == 1) {
                string branch_code = journalSummaryScreenTop._getDataStr(_g.d.gl_journal_summary._branch_code);
                _glCloseAccountControl._journalScreen._setDataStr(_g.d.gl_journal._branch_code, branch_code);
            }

            // Called last, after the document date has been copied into the journal screen.
            _glCloseAccountControl.findPeriodNumber();
        }

        /// <summary>
        /// Finds the two total columns by name, then reads the _total kept on each column
        /// descriptor. For example, total_debit rows of 100 and 50 put 150 into the footer's total
        /// debit.
        /// </summary>
        void journalSummaryDetailGrid__afterCalcTotal(object sender) {
            int total_debit_column = journalSummaryDetailGrid._findColumnByName(_g.d.gl_journal_summary_detail._total_debit);
            int total_credit_column = journalSummaryDetailGrid._findColumnByName(_g.d.gl_journal_summary_detail._total_credit);

            decimal amountTotalDebit = ((MyLib._myGrid._columnType)journalSummaryDetailGrid._columnList[total_debit_column])._total;
            decimal amountTotalCredit = ((MyLib._myGrid._columnType)journalSummaryDetailGrid._columnList[total_credit_column])._total;

            journalSummaryScreenBottom._setDataNumber(_g.d.gl_journal_summary._total_debit, amountTotalDebit);
            journalSummaryScreenBottom._setDataNumber(_g.d.gl_journal_summary._total_credit, amountTotalCredit);
        }

        /// <summary>
        /// Returns an empty string when everything passes. A non-empty result holds the header's
        /// empty-field message, the debit/credit mismatch message, or both. For example, totals of
        /// 1,000 and 999.50 add the mismatch text.
        /// </summary>
        public string check() {

            
            decimal totalDebitAmount = journalSummaryScreenBottom._getDataNumber(_g.d.gl_journal_summary._total_debit);
            decimal totalCreditAmount = journalSummaryScreenBottom._getDataNumber(_g.d.gl_journal_summary._total_credit);
            System.Text.StringBuilder errorMsg = new System.Text.StringBuilder();
            errorMsg.Append(journalSummaryScreenTop._checkEmtryField());

            if (totalDebitAmount != totalCreditAmount) {
                // The newline is added only when a field message is already present, so a lone
                // mismatch message has no leading blank line.
                if (errorMsg.Length > 0) {
                    errorMsg.Append(Environment.NewLine);
                }
                errorMsg.Append("ยอด เดบิต เครดิต ไม่เท่ากัน");
            }
            
            return errorMsg.ToString();
        }

        /// <summary>
        /// Clears the header, both grids, the close-account top and the journal control.
        /// </summary>
        public void _clearScreeen(){
            journalSummaryScreenTop._clear();
            journalSummaryDetailGrid._clear();
            _closeAccountScreenTop._clear();
            productFinalBalanceGrid._clear();

            //ล้างหน้าจอรายวัน
            _glCloseAccountControl._journalScreen._clear();
            _glCloseAccountControl._glDetail._glDetailGrid._clear();
            // Set after the journal screen is cleared, so this value is the one the screen keeps.
            _glCloseAccountControl._journalScreen._setDataStr(_g.d.gl_journal._trans_direct,"1");
           
        }


        /// <summary>
        /// Builds the process inputs from the close-account tab, runs the process and writes its
        /// results back into the summary and journal views.
        /// </summary>
        void process() {

            DateTime processFromDate = _closeAccountScreenTop._getDataDate(_g.d.gl_journal_summary._process_from_date);
            DateTime processToDate = _closeAccountScreenTop._getDataDate(_g.d.gl_journal_summary._process_to_date);
            // True only when the field is exactly "1"; an empty string or any other value gives
            // false.
            bool closeAllBalance = _closeAccountScreenTop._getDataStr(_g.d.gl_journal_summary._close_all_balance).Equals("1");

            List<AccountCloseWizard.CloseAccountCondition> closeAccountConditions = new List<AccountCloseWizard.CloseAccountCondition>();
            // i runs from 1 to 5, reading fields suffixed _1 to _5. A condition is added for every
            // index even when its fields are blank, and the type text is converted with _intPhase.
            for (int i = 1; i < 6; i++) {
                string closeAccountType = _closeAccountScreenTop._getDataStr("close_account_type_" + i.ToString());
                string closeFromAccount = _closeAccountScreenTop._getDataStr("close_from_account_" + i.ToString());
                string closeToAccount = _closeAccountScreenTop._getDataStr("close_to_account_" + i.ToString());

                closeAccountConditions.Add(new AccountCloseWizard.CloseAccountCondition() {
                    CloseAccountType = MyLib._myGlobal._intPhase(closeAccountType),
                    CloseAccountCode = closeFromAccount,
                    CloseToAccount = closeToAccount
                });
            }

            List<AccountCloseWizard.ProductBalanceAccountCode> productFinalBalanceList = new List<AccountCloseWizard.ProductBalanceAccountCode>();
            // One ProductBalanceAccountCode for each product grid row, in row order.
            for (int x = 0; x < productFinalBalanceGrid._rowData.Count; x++) {
                string accountCode = productFinalBalanceGrid._cellGet(x, _g.d.gl_trans_detail._account_code).ToString();
                string accountName = productFinalBalanceGrid._cellGet(x, _g.d.gl_trans_detail._account_name).ToString();
                decimal balance_amount = (decimal)productFinalBalanceGrid._cellGet(x, _g.d.gl_trans_detail._amount);

                productFinalBalanceList.Add(new AccountCloseWizard.ProductBalanceAccountCode() {
                    AccountCode = accountCode,
                    AccountName = accountName,
                    BalanceAmount = balance_amount
                });
            }


            // Both lists and the date range are handed over in the constructor. CloseAllBalance is
            // set afterwards but before Process runs.
            AccountCloseWizard.CloseAccountProcess process = new AccountCloseWizard.CloseAccountProcess(trialBalanceDataManager, processFromDate, processToDate, closeAccountConditions, productFinalBalanceList);
            process.CloseAllBalance = closeAllBalance;
            process.Process();

            // Nothing on screen is written when the summary result is empty. The tab switch below
            // still happens in that case.
            if (process.AccountSummaryResult.Length > 0) {

                //กรอกข้อมูล ปี เดือน งวด
                journalSummaryScreenTop._setDataStr(_g.d.gl_journal_summary._account_year, process.ProcessAccountYear);
                journalSummaryScreenTop._setDataStr(_g.d.gl_journal_summary._account_month, process.ProcessAccountMonth);
                journalSummaryScreenTop._setDataStr(_g.d.gl_journal_summary._account_period, process.ProcessAccountPeriod);

                // The document date and the to-date both take the process end date.
                journalSummaryScreenTop._setDataDate(_g.d.gl_journal_summary._doc_date, processToDate);
                journalSummaryScreenTop._setDataDate(_g.d.gl_journal_summary._from_date, processFromDate);
                journalSummaryScreenTop._setDataDate(_g.d.gl_journal_summary._to_date, processToDate);

                //ตารางรายละเอียดในใบสรุป
                journalSummaryDetailGrid._clear();

                foreach (AccountCloseWizard.AccountCloseSummary summary in process.AccountSummaryResult) {
                    int detail_row = journalSummaryDetailGrid._addRow();

                    journalSummaryDetailGrid._cellUpdate(detail_row, _g.d.gl_journal_summary_detail._account_code, summary.AccountCode, false);
                    journalSummaryDetailGrid._cellUpdate(detail_row, _g.d.gl_journal_summary_detail._account_name, summary.AccountName, false);
                    // A credit balance mode is stored as 1, and every other mode as 0.
                    journalSummaryDetailGrid._cellUpdate(detail_row, _g.d.gl_journal_summary_detail._balance_mode, summary.BalanceMode == AccountCloseWizard.BalanceModeEnum.Credit ? 1 : 0, true);
                    journalSummaryDetailGrid._cellUpdate(detail_row, _g.d.gl_journal_summary_detail._balance_debit, summary.BalanceDebit, true);
                    journalSummaryDetailGrid._cellUpdate(detail_row, _g.d.gl_journal_summary_detail._balance_credit, summary.BalanceCredit, true);
                    journalSummaryDetailGrid._cellUpdate(detail_row, _g.d.gl_journal_summary_detail._debit_amount, summary.DebitAmount, true);
                    journalSummaryDetailGrid._cellUpdate(detail_row, _g.d.gl_journal_summary_detail._credit_amount, summary.CreditAmount, true);
                    journalSummaryDetailGrid._cellUpdate(detail_row, _g.d.gl_journal_summary_detail._adjust_debit, summary.AdjustDebitAmount, true);
                    journalSummaryDetailGrid._cellUpdate(detail_row, _g.d.gl_journal_summary_detail._adjust_credit, summary.AdjustCreditAmount, true);
                    journalSummaryDetailGrid._cellUpdate(detail_row, _g.d.gl_journal_summary_detail._total_debit, summary.TotalDebitAmount, true);
                    journalSummaryDetailGrid._cellUpdate(detail_row, _g.d.gl_journal_summary_detail._total_credit, summary.TotalCreditAmount, true);
                }


                //ตารางล่าง
                _glCloseAccountControl._glDetail._glDetailGrid._clear();

                // Fills the journal detail grid from CloseAccountResult, with one row per journal
                // entry. It is guarded by the summary-result check above, not by this list's own
                // length.
                foreach (AccountCloseWizard.AccountCloseJournal journal in process.CloseAccountResult) {
                    int closing_row = _glCloseAccountControl._glDetail._glDetailGrid._addRow();
                    _glCloseAccountControl._glDetail._glDetailGrid._cellUpdate(closing_row, _g.d.gl_journal_detail._account_code, journal.AccountCode, false);
                    _glCloseAccountControl._glDetail._glDetailGrid._cellUpdate(closing_row, _g.d.gl_journal_detail._account_name, journal.AccountName, true);
                    _glCloseAccountControl._glDetail._glDetailGrid._cellUpdate(closing_row, _g.d.gl_journal_detail._debit, journal.Debit, true);
                    _glCloseAccountControl._glDetail._glDetailGrid._cellUpdate(closing_row, _g.d.gl_journal_detail._credit, journal.Credit, true);
                }

            }

            //หลังประมวลผล ให้ไปหน้าใบสรุปปิดบัญชี
            _myTabControl1.SelectedIndex = 0;


        }

        /// <summary>
        /// Runs the whole process synchronously on the UI thread.
        /// </summary>
        void _processCloseAccountButton_Click(object sender, EventArgs e) {
            process();
        }

    }
}
