/*
 * Builds closing entries from a trial balance. Process reads the trial balance for the stored date
 * range and copies each row into a summary. It then walks the closing conditions and collects, per
 * target account, detail lines and a running total. Type 1 conditions close listed accounts or
 * code ranges into the target. Type 2 conditions bring each stock account to its inventory figure
 * and send the difference to the target. The details are then posted with their sides swapped into
 * the summaries' adjustment columns, the target gets the netted total, and each summary with a
 * positive adjustment becomes a journal line; callers construct, optionally set CloseAllBalance,
 * call Process, then read the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace VELRETEC.AccountCloseWizard
{
    /// <summary>
    /// Holds one closing run: inputs fixed at construction, summary and journal lists rebuilt by
    /// each Process call, and period strings from the last run that found a period.
    /// </summary>
    public class CloseAccountProcess
    {
        /// <summary>
        /// Closing conditions, applied in list order; a later condition with the same target is
        /// merged into the entry built by an earlier one.
        /// </summary>
        List<CloseAccountCondition> closeConditionLists;
        /// <summary>
        /// Inventory figures per stock account, read by type 2 conditions and by type 1 range
        /// entries that reach a listed stock account.
        /// </summary>
        List<ProductBalanceAccountCode> productBalanceAccountLists;


        DateTime _fromDate;
        DateTime _toDate;
        bool _closeAllBalance;
        /// <summary>
        /// Source of the trial balance, queried only through FetchTrialBalanceData with the stored
        /// dates.
        /// </summary>
        ITrialBalanceDataManager _trialBalanceDataManager;
        
        
        /// <summary>
        /// When true, type 1 range entries close the NextDebitAmount/NextCreditAmount balance
        /// instead of DebitAmount/CreditAmount; single codes and type 2 conditions do not read it,
        /// and it must be set before Process.
        /// </summary>
        public bool CloseAllBalance
        {
            set
            {
                _closeAllBalance = value;
            }
            get
            {
                return _closeAllBalance;
            }
        }

        /// <summary>
        /// Filled by Process only when FindAccountPeriod returns a row; otherwise they keep their
        /// earlier values, which start empty.
        /// </summary>
        string _processAccountYear = "";
        string _processAccountMonth = "";
        string _processAccountPeriod = "";


        /// <summary>
        /// One summary per trial balance row in trial balance order, cleared at the start of
        /// Process; the posting pass writes closing amounts into its Adjust columns.
        /// </summary>
        List<AccountCloseSummary> accountCloseSummaryLists = new List<AccountCloseSummary>();
        /// <summary>
        /// Journal lines derived from the summaries at the end of Process, cleared just before they
        /// are rebuilt.
        /// </summary>
        List<AccountCloseJournal> accountCloseJournalLists = new List<AccountCloseJournal>();
        
        /// <summary>
        /// The lists are kept as the passed references and are only read once Process runs; nothing
        /// is queried here.
        /// </summary>
        public CloseAccountProcess(ITrialBalanceDataManager trialBalanceDataManager ,DateTime fromDate, DateTime toDate, List<CloseAccountCondition> conditions , List<ProductBalanceAccountCode> productBalances)
        {
            _fromDate = fromDate;
            _toDate = toDate;
            closeConditionLists = conditions;
            productBalanceAccountLists = productBalances;
            _trialBalanceDataManager = trialBalanceDataManager;
        }

        /// <summary>
        /// ฟังค์ชั่นหึงข้อมูลงบทดลอง
        /// </summary>
        /// <returns></returns>
        public TrialBalance FetchTrialBalanceData()
        {
            // Process searches the result by account code with Find and FindAll, so when a code
            // appears twice only its first row is used as a target or single code.
            return _trialBalanceDataManager.GetData(_fromDate, _toDate);
        }


        /// <summary>
        /// ฟังค์ชั่นหางวดจากวันที่
        /// </summary>
        /// <returns></returns>
        public AccountPeiod FindAccountPeriod()
        {
            // Stays null when no period row covers the end date, and Process carries on without
            // period strings in that case.
            AccountPeiod aPeriod = null;

            StringBuilder sqlQuery = new StringBuilder();

            // The period is chosen by the end of the range only: the row whose date_start to
            // date_end span includes _toDate.
            sqlQuery.Append("select * from erp_account_period where '" + MyLib._myGlobal._convertDateToQuery(_toDate) + "' between date_start and date_end");
            MyLib._myFrameWork myFW = new MyLib._myFrameWork();
            System.Data.DataSet result = myFW._queryShort(sqlQuery.ToString());
            // If several rows match, only the first returned row is used.
            if ((result.Tables.Count > 0) && (result.Tables[0].Rows.Count > 0))
            {
                aPeriod = new AccountPeiod
                {
                    PeriodNumber = MyLib._myGlobal._intPhase( result.Tables[0].Rows[0]["period_number"].ToString() ),
                    StartDate = MyLib._myGlobal._convertDateFromQuery(result.Tables[0].Rows[0]["date_start"].ToString()),
                    EndDate = MyLib._myGlobal._convertDateFromQuery(result.Tables[0].Rows[0]["date_end"].ToString()),
                    PeriodYear = MyLib._myGlobal._intPhase(result.Tables[0].Rows[0]["period_year"].ToString())
                };

            }

            return aPeriod;
        }

        /// <summary>
        /// Runs four passes in order: copy the trial balance into summaries, build close entries
        /// from the conditions, post them into the Adjust columns, then derive the journal. Because
        /// both lists are cleared first, calling it again recomputes from a fresh trial balance.
        /// </summary>
        public void Process()
        {
            accountCloseSummaryLists.Clear();
            TrialBalance trialBalances = FetchTrialBalanceData(); // เอาข้อมูลบทดลอง

            AccountPeiod period = FindAccountPeriod();//ข้อมูลงวด ถ้าหาไม่เจอก็ไม่เป็นไร



            // Each summary starts with zero adjustments; BalanceMode 1 maps to Credit and any
            // other value to Debit, the same rule CalcAccountBalance applies.
            foreach (TrialBalanceData item in trialBalances )
            {
                accountCloseSummaryLists.Add(new AccountCloseSummary
                {
                    AccountCode = item.AccountCode,
                    AccountName = item.AccountName,
                    BalanceMode = (item.BalanceMode == 1 ? BalanceModeEnum.Credit : BalanceModeEnum.Debit),
                    BalanceDebit = item.BalanceDebit,
                    BalanceCredit = item.BalanceCredit,
                    DebitAmount = item.DebitAmount,
                    CreditAmount = item.CreditAmount

                });
            }

           
           // One entry per distinct target account, carrying its detail lines and
           // closeAccountAmount, the total signed on the target's own side.
           List<CloseAccount> closeAccountLists = new List<CloseAccount>();
           
            
            // Type 2 reads the details that earlier conditions left on the same target, so
            // reordering the conditions can change the amounts.
            foreach (CloseAccountCondition iCloseAccount in closeConditionLists)
            {
            // CloseToAccount, and for type 1 also CloseAccountCode, must not be null, since
            // ToString is called on them.
            string closeToAccount = iCloseAccount.CloseToAccount.ToString();

              // The int type is compared as text; values other than 1 and 2 match no case and the
              // condition is skipped.
              switch (iCloseAccount.CloseAccountType.ToString())
              {
                  case "1": // ปิดหาก
                      #region ปิดหาก
                      {
                          string accountCodeList = iCloseAccount.CloseAccountCode.ToString();

                          

                          // An empty code list or an empty target skips the condition entirely.
                          if ((accountCodeList.Length > 0) && (closeToAccount.Length > 0))
                          {
                              TrialBalanceData dataTo = trialBalances.Find(x => x.AccountCode == closeToAccount); //ตรวจสอบบัญชีที่ใช้ปิด ว่ามีอยู่หรือไม่ มีแล้วต้องเอา Balance Mode มาใช้

                              // -1 means no earlier condition used this target, so the new entry
                              // is added instead of merged.
                              int indexToAccountCode = closeAccountLists.FindIndex(x => x.closeToAccountCode == closeToAccount);

                              // A target missing from the trial balance skips the whole condition,
                              // because its balance mode cannot be read.
                              if (dataTo != null)
                              {
                                  int closeToBalanceMode = dataTo.BalanceMode;
                                  CloseAccount closeAccount = new CloseAccount();

                                  closeAccount.closeToAccountCode = closeToAccount;
                                  // The target's mode decides how each source balance is signed
                                  // into closeAccountAmount.
                                  closeAccount.balanceMode = closeToBalanceMode;

                                  // Entries are split on commas and matched exactly, so an entry
                                  // with surrounding spaces finds no account.
                                  string[] closeToAccountCodes = accountCodeList.Split(',');

                                  for (int iCloseAccountCode = 0; iCloseAccountCode < closeToAccountCodes.Length; iCloseAccountCode++)
                                  {
                                      string account = closeToAccountCodes[iCloseAccountCode];

                                      // An entry such as 4000:4999 is a range, inclusive at both
                                      // ends; other entries are single codes.
                                      if (account.Contains(":"))
                                      {
                                          // เป็น range ***********************************************
                                          string[] tokens = account.Split(':');
                                          // Only the first two parts are used, and the bounds are
                                          // compared as strings with CompareTo, so 41 falls inside
                                          // 4000:4999 because it is compared character by
                                          // character.
                                          string account1 = tokens[0];
                                          string account2 = tokens[1];


                                          List<TrialBalanceData> dataAccountLists = trialBalances.FindAll(x => ((x.AccountCode.CompareTo(account1) >= 0) && (x.AccountCode.CompareTo(account2) <= 0))); // กรองข้อมูลจากงบทดลอง
                                          foreach (TrialBalanceData dataAccount in dataAccountLists)
                                          {
                                              string accCode = dataAccount.AccountCode;

                                              int indexOfAccount = indexToAccountCode == -1 ? -1 : closeAccountLists[indexToAccountCode].closeAccountDetail.FindIndex(f => f._accountCode.Equals(accCode)); //มีอยู่แล้วหรือไม่
                                              decimal debit = indexOfAccount == -1 ? 0M : closeAccountLists[indexToAccountCode].closeAccountDetail[indexOfAccount]._debit; //จำนวนเงินเดิม
                                              decimal credit = indexOfAccount == -1 ? 0M : closeAccountLists[indexToAccountCode].closeAccountDetail[indexOfAccount]._credit;

                                              int balanceMode = dataAccount.BalanceMode;
                                              decimal balanceDebit = dataAccount.BalanceDebit;
                                              decimal balanceCredit = dataAccount.BalanceCredit;

                                              decimal debitAmount = dataAccount.DebitAmount;
                                              decimal creditAmount = dataAccount.CreditAmount;
                                              decimal nextDebitAmount = dataAccount.NextDebitAmount;
                                              decimal nextCreditAmount = dataAccount.NextCreditAmount;

                                              // Balance uses the Next amounts and is only read
                                              // below, when the account is a listed stock account.
                                              decimal balance = AccountCloseSummary.CalcAccountBalance(balanceMode, nextDebitAmount, nextCreditAmount);


                                              // Amount is what gets closed, signed on the
                                              // account's own side; diffSign is the same movement
                                              // signed on the target's side. For a debit-mode
                                              // expense with debit 500 and credit 0 closed into a
                                              // credit-mode target, amount is 500 and diffSign is
                                              // CalcAccountBalance(1, 500, 0) = -500.
                                              decimal amount = AccountCloseSummary.CalcAccountBalance(balanceMode, debitAmount, creditAmount);
                                              decimal diffSign = AccountCloseSummary.CalcAccountBalance(closeAccount.balanceMode, debitAmount, creditAmount);

                                              if (CloseAllBalance)
                                              {
                                                  amount = AccountCloseSummary.CalcAccountBalance(balanceMode, nextDebitAmount, nextCreditAmount);
                                                  diffSign = AccountCloseSummary.CalcAccountBalance(closeAccount.balanceMode, nextDebitAmount, nextCreditAmount);
                                              }




                                              // Stock accounts close only the difference from the
                                              // inventory figure, and this overrides both of the
                                              // choices above. For example, with stock at 1,000
                                              // and a debit-side balance of 1,200, the amount is
                                              // 200. That gives a 200 debit detail, which posts as
                                              // a credit to the stock account, and the debit is
                                              // put into the target total.
                                              int indexOfProductBalance = productBalanceAccountLists.FindIndex(x => x.AccountCode == accCode);
                                              if (indexOfProductBalance != -1)
                                              {
                                                  amount = balance - productBalanceAccountLists[indexOfProductBalance].BalanceAmount; // ส่วนต่าง
                                                  diffSign = AccountCloseSummary.CalcAccountBalance(closeAccount.balanceMode, balanceMode == 1 ? 0M : amount, balanceMode == 1 ? amount : 0M); // ลบแบบ บวกแบบ ฝั่งเริ่ม
                                              }



                                              decimal amountDebit = 0M;
                                              decimal amountCredit = 0M;

                                              // A positive amount is recorded on the account's
                                              // natural side and a negative one on the opposite
                                              // side, always as a non-negative number; a
                                              // credit-mode account with amount -80 gets debit 80.
                                              if (balanceMode == 1) // เจ้าของงบใช้ credit => debit + credit - (openile debit + open ile credit)
                                              {

                                                  if (amount < 0)
                                                  {
                                                      amountDebit = amount * -1;
                                                  }
                                                  else
                                                  {
                                                      amountCredit = amount;
                                                  }

                                              }
                                              else // เจ้าของงบใช้ debit => debit + credit - (openile debit + open ile credit)
                                              {
                                                  if (amount < 0)
                                                  {
                                                      amountCredit = amount * -1;
                                                  }
                                                  else
                                                  {
                                                      amountDebit = amount;
                                                  }
                                              }

                                              // The detail is later posted with its sides swapped,
                                              // which clears the account, while diffSign builds
                                              // the offset for the target; in the 500 example the
                                              // expense is credited 500 and the target total drops
                                              // by 500.
                                              closeAccount.closeAccountAmount += diffSign;
                                              closeAccount.addDetailStruct(accCode, balanceMode, amountDebit, amountCredit);

                                          }


                                      }
                                      else
                                      {
                                          //หาว่ามี account อยู่แล้วแล้วหรือยัง


                                          TrialBalanceData data = trialBalances.Find(x => x.AccountCode == account); // กรองข้อมูลจากงบทดลอง
                                          // A single code with no trial balance row is ignored.
                                          if (data != null)
                                          {
                                              string accountCode = data.AccountCode;
                                              int balanceMode = data.BalanceMode;
                                              decimal debitAmount = data.DebitAmount;
                                              decimal creditAmount = data.CreditAmount;
                                              // Single codes always close
                                              // DebitAmount/CreditAmount; CloseAllBalance and the
                                              // product balances are not consulted on this path.
                                              decimal balance = AccountCloseSummary.CalcAccountBalance(balanceMode, debitAmount, creditAmount);
                                              decimal diffSign = AccountCloseSummary.CalcAccountBalance(closeAccount.balanceMode, debitAmount, creditAmount);
                                              decimal amountDebit = 0M;
                                              decimal amountCredit = 0M;






                                              // Same side split as the range branch: the balance
                                              // is recorded on the natural side when positive, and
                                              // on the opposite side as a positive number when
                                              // negative.
                                              if (balanceMode == 1) // เจ้าของงบใช้ credit => debit + credit - (openile debit + open ile credit)
                                              {

                                                  if (balance < 0)
                                                  {
                                                      amountDebit = balance * -1;
                                                  }
                                                  else
                                                  {
                                                      amountCredit = balance;
                                                  }

                                              }
                                              else // เจ้าของงบใช้ debit => debit + credit - (openile debit + open ile credit)
                                              {
                                                  if (balance < 0)
                                                  {
                                                      amountCredit = balance * -1;
                                                  }
                                                  else
                                                  {
                                                      amountDebit = balance;
                                                  }
                                              }




                                              closeAccount.closeAccountAmount += diffSign;
                                              closeAccount.addDetailStruct(accountCode, balanceMode, amountDebit, amountCredit);
                                          }
                                      }

                                  }

                                  // เช็คว่าเพิ่มแบบ น้อย หรือ ผสม
                                  // คิดยอดรวม และ credit  debit

                                  if (indexToAccountCode == -1) // หาไม่เจอ ให้เพิ่ม 
                                      closeAccountLists.Add(closeAccount);
                                  else
                                      closeAccountLists[indexToAccountCode].MergeCloseAccount(closeAccount);

                              }
                          }
                      }
                      #endregion
                      break;

                  // Type 2 ignores CloseAccountCode and walks every product balance account,
                  // bringing each one's balance to its BalanceAmount against the target.
                  case "2": // ปิดตาม สินค้าคงเหลือ
                      #region ปิดตาม สินค้าคงเหลือ
                      {
                          TrialBalanceData dataTo = trialBalances.Find(x => x.AccountCode == closeToAccount); //ตรวจสอบบัญชีที่ใช้ปิด ว่ามีอยู่หรือไม่ มีแล้วต้องเอา Balance Mode มาใช้

                          int indexToAccountCode = closeAccountLists.FindIndex(x => x.closeToAccountCode == closeToAccount);

                          // A target missing from the trial balance skips the condition, as in
                          // type 1.
                          if (dataTo != null)
                          {
                              int balanceMode = dataTo.BalanceMode;
                              CloseAccount closeAccount = new CloseAccount();
                              closeAccount.closeToAccountCode = closeToAccount;
                              closeAccount.balanceMode = balanceMode;

                              foreach ( ProductBalanceAccountCode item in  productBalanceAccountLists )
                              {
                                  string accountCode = item.AccountCode;

                                  // The amount already recorded for this account under the same
                                  // target, from an earlier condition, is added in on the side it
                                  // posts to (a detail posts with its sides swapped) before the
                                  // comparison. This keeps two stock conditions from adjusting the
                                  // same account twice.
                                  int indexOfAccount = indexToAccountCode == -1 ? -1 : closeAccountLists[indexToAccountCode].closeAccountDetail.FindIndex(f => f._accountCode.Equals(accountCode)); //มีอยู่แล้วหรือไม่
                                  decimal debit = indexOfAccount == -1 ? 0M : closeAccountLists[indexToAccountCode].closeAccountDetail[indexOfAccount]._debit; //จำนวนเงินเดิม
                                  decimal credit = indexOfAccount == -1 ? 0M : closeAccountLists[indexToAccountCode].closeAccountDetail[indexOfAccount]._credit;


                                  decimal productBalance = item.BalanceAmount;


                                  TrialBalanceData dataAccount = trialBalances.Find(x => x.AccountCode == accountCode); // กรองข้อมูลจากงบทดลอง

                                  // Stock accounts without a trial balance row get no adjustment.
                                  if (dataAccount != null)
                                  {

                                      int balanceModeNow = dataAccount.BalanceMode;
                                      decimal balanceDebit = dataAccount.BalanceDebit;
                                      decimal balanceCredit = dataAccount.BalanceCredit;
                                      decimal balance = AccountCloseSummary.CalcAccountBalance(balanceModeNow, balanceDebit, balanceCredit);

                                      decimal debitAmount = dataAccount.DebitAmount;
                                      decimal creditAmount = dataAccount.CreditAmount;
                                      decimal balanceTrade = AccountCloseSummary.CalcAccountBalance(balanceModeNow, debitAmount, creditAmount);
                                      decimal nextDebitAmount = dataAccount.NextDebitAmount;
                                      decimal nextCreditAmount = dataAccount.NextCreditAmount;

                                      // This is the difference between the current balance,
                                      // including earlier adjustments, and the inventory figure.
                                      // It is positive when the books exceed the stock. Unlike
                                      // type 1, this is signed on the stock account's own side
                                      // rather than the target's, and it is re-signed on the
                                      // target's side before it is added to the target total.
                                      decimal diffSign = (AccountCloseSummary.CalcAccountBalance(balanceModeNow, nextDebitAmount + credit, nextCreditAmount + debit) - productBalance);

                                      // A positive difference means the books exceed the stock, so
                                      // it is recorded on the account's own side and the swapped
                                      // posting reduces it; a negative one goes on the other side
                                      // and raises it.
                                      decimal amountDebit = 0M;
                                      decimal amountCredit = 0M;

                                      if (balanceModeNow == 1) // เจ้าของงบใช้ credit => debit + credit - (openile debit + open ile credit)
                                      {

                                          if (diffSign < 0)
                                          {
                                              amountDebit = diffSign * -1;
                                          }
                                          else
                                          {
                                              amountCredit = diffSign;
                                          }

                                      }
                                      else // เจ้าของงบใช้ debit => debit + credit - (openile debit + open ile credit)
                                      {
                                          if (diffSign < 0)
                                          {
                                              amountCredit = diffSign * -1;
                                          }
                                          else
                                          {
                                              amountDebit = diffSign;
                                          }
                                      }

                                      // Worked example: a debit-mode stock account with next debit
                                      // 1,200, no earlier detail and inventory 1,000 gives
                                      // diffSign 200 and amountDebit 200, so the stock is later
                                      // credited 200. A debit-mode target adds
                                      // CalcAccountBalance(0, 200, 0) = 200 and a credit-mode
                                      // target adds -200; both end as a 200 debit on the target.
                                      closeAccount.closeAccountAmount += AccountCloseSummary.CalcAccountBalance(balanceMode, balanceModeNow == 1 ? 0M : diffSign, balanceModeNow == 1 ? diffSign : 0M);
                                      closeAccount.addDetailStruct(accountCode, balanceModeNow, amountDebit, amountCredit);


                                  }





                              }


                              // เช็คว่าเพิ่มแบบ น้อย หรือ ผสม
                              // คิดยอดรวม และ credit  debit

                              if (indexToAccountCode == -1) // หาไม่เจอ ให้เพิ่ม 
                                  closeAccountLists.Add(closeAccount);
                              else
                                  closeAccountLists[indexToAccountCode].MergeCloseAccount(closeAccount);

                          }
                      }
                      #endregion
                      break;
             }
          
            
            
            }




            



            // The posting pass runs only after all conditions, so each merged entry is posted
            // once.
            foreach (CloseAccount closeAccount in closeAccountLists)
            {
                foreach (_glDetailStruct glDetailStruct in closeAccount.closeAccountDetail)
                {
                    // A detail's debit goes to AdjustCredit and its credit to AdjustDebit,
                    // reversing the balance it recorded; several details on one account
                    // accumulate.
                    int index = accountCloseSummaryLists.FindIndex(a => a.AccountCode == glDetailStruct._accountCode);
                    if (index != -1)
                    {
                        decimal adjustDebitAmount = accountCloseSummaryLists[index].AdjustDebitAmount;
                        decimal adjustCreditAmount = accountCloseSummaryLists[index].AdjustCreditAmount;
                        adjustDebitAmount += glDetailStruct._credit;
                        adjustCreditAmount += glDetailStruct._debit;
                        accountCloseSummaryLists[index].AdjustDebitAmount = adjustDebitAmount;
                        accountCloseSummaryLists[index].AdjustCreditAmount = adjustCreditAmount;
                    }
                    
                }

                // Targets are only created when found in the trial balance, and every trial
                // balance row has a summary, so the target is normally found here.
                int indexCloseTo = accountCloseSummaryLists.FindIndex(a => a.AccountCode == closeAccount.closeToAccountCode);
                if ( indexCloseTo != -1)
                {
                    Boolean isCredit = ( accountCloseSummaryLists[indexCloseTo].BalanceMode == BalanceModeEnum.Credit );
                    decimal adjustDebitAmount = accountCloseSummaryLists[indexCloseTo].AdjustDebitAmount;
                    decimal adjustCreditAmount = accountCloseSummaryLists[indexCloseTo].AdjustCreditAmount;

                    // Nets the adjustments the target already holds, whether from its own detail
                    // lines or from earlier entries, with this entry's total, then keeps only the
                    // one-sided result. For a credit-mode target with no prior adjustments and a
                    // total of -500, newBalance is -500, giving debit 500 and credit 0.
                    decimal newBalance = AccountCloseSummary.CalcAccountBalance( (isCredit ? 1 : 0), adjustDebitAmount, adjustCreditAmount) + closeAccount.closeAccountAmount;

                    decimal debit = 0M;
                    decimal credit = 0M;

                    if ( (isCredit ? 1 : 0) == 1)
                    {
                        if (newBalance < 0)
                        {
                            debit = newBalance * -1;
                        } 
                        else
                        {
                            credit = newBalance;
                        }
                    }
                    else // debit
                    {
                        if (newBalance < 0)
                        {
                            credit = newBalance * -1;
                        } 
                        else
                        {
                            debit = newBalance;
                        }
                    }

                    // Both columns are overwritten rather than added to, which is why the prior
                    // adjustments were folded into newBalance first.
                    accountCloseSummaryLists[indexCloseTo].AdjustDebitAmount = debit;
                    accountCloseSummaryLists[indexCloseTo].AdjustCreditAmount = credit;
                

                }
            }


            //หางวด
            if (period != null)
            {
                // Year and period number come from the period row, but the month comes from the
                // end date.
                _processAccountYear = period.PeriodYear.ToString();
                _processAccountMonth = _toDate.Month.ToString();
                _processAccountPeriod = period.PeriodNumber.ToString();
            }

            // คิด Journal
            accountCloseJournalLists.Clear();
            // Adjust columns are never negative, because every amount written to them comes from a
            // split into non-negative sides; one account can carry both a debit and a credit.
            foreach (AccountCloseSummary iAccountCloseSummary in accountCloseSummaryLists)
            {
                string accountCode = iAccountCloseSummary.AccountCode; 
                string accountName = iAccountCloseSummary.AccountName;
                decimal debitAmount = iAccountCloseSummary.AdjustDebitAmount;
                decimal creditAmount = iAccountCloseSummary.AdjustCreditAmount;

                // Rows with an empty code never produce a journal line.
                if (accountCode.Length > 0)
                {
                    if ((debitAmount > 0) || (creditAmount > 0))
                    {
                        accountCloseJournalLists.Add(
                            new AccountCloseJournal {
                                AccountCode = accountCode ,
                                AccountName = accountName ,
                                Debit = debitAmount ,
                                Credit = creditAmount
                            }
                        );
                    }
                }
            }
            
            
          

        }
        



        /// <summary>
        /// Meaningful only after a Process call that found a period.
        /// </summary>
        public string ProcessAccountYear { get { return _processAccountYear; } }
        public string ProcessAccountMonth { get { return _processAccountMonth; } }
        public string ProcessAccountPeriod { get { return _processAccountPeriod; } }

        /// <summary>
        /// A new array on each read, in summary order; empty before Process runs.
        /// </summary>
        public AccountCloseJournal[]  CloseAccountResult
        {
            get
            {
                return (accountCloseJournalLists.ToArray());
            }
        }

        /// <summary>
        /// The array is new but its elements are the summary objects Process keeps, so changing
        /// them alters later reads until Process runs again.
        /// </summary>
        public AccountCloseSummary[] AccountSummaryResult
        {
            get
            {
                return (accountCloseSummaryLists.ToArray());
            }
        }
        
    }

    /// <summary>
    /// Class ตัวช่วยคำนวน บัญชีควบคุม
    /// </summary>
    public class AccountCloseSummary
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        /// <summary>
        /// Decides which side TotalDebitAmount, TotalCreditAmount and the posting pass treat as
        /// positive.
        /// </summary>
        public BalanceModeEnum BalanceMode { get; set; }
        public decimal BalanceDebit { get; set; }
        public decimal BalanceCredit { get; set; }
        public decimal DebitAmount { get; set; }
        public decimal CreditAmount { get; set; }
        /// <summary>
        /// Never negative after Process; only the posting pass writes these two columns.
        /// </summary>
        public decimal AdjustDebitAmount { get; set; } // ยอบคงเหลือฝั่งเดบิต ที่ต้องปรับเพิ่ม เพราะค่าใช้จ่าย ฯลฯ
        public decimal AdjustCreditAmount { get; set; } //  ยอบคงเหลือฝั่งเครดิต ที่ต้องปรับเพิ่ม เพราะค่าใช้จ่าย ฯลฯ

        /// <summary>
        /// Nets opening balance, period movement and adjustments on the account's own side. A
        /// debit-mode account shows a non-negative net here, and a credit-mode account shows only a
        /// negative net, as a positive number. With credit mode, credits 1,000 + 200 and debits
        /// 500, the net is 700, so this returns 0 and TotalCreditAmount returns 700.
        /// </summary>
        public decimal TotalDebitAmount
        {
            get
            {
                decimal debitTotalAmount = 0M;
                decimal balance = 0M;
                if (BalanceMode == BalanceModeEnum.Credit)
                {

                    balance = BalanceCredit + CreditAmount + AdjustCreditAmount - (BalanceDebit + DebitAmount + AdjustDebitAmount);

                    if (balance < 0)
                    {
                        debitTotalAmount = balance * -1;
                    }

                }
                else
                {

                    balance = BalanceDebit + DebitAmount + AdjustDebitAmount - (BalanceCredit + CreditAmount + AdjustCreditAmount);

                    if (balance >= 0)
                    {
                        debitTotalAmount = balance;
                    }

                }

                return debitTotalAmount;
            }
        }

        /// <summary>
        /// ยอดรวมฝ่ายเครดิต ในยอดงบทดลองและยอดรายการปิดบัญชี
        /// </summary>
        public decimal TotalCreditAmount
        {
            // Mirror of TotalDebitAmount: at most one of the two is non-zero, and a zero net gives
            // zero in both.
            get
            {
                decimal creditTotalAmount = 0M;
                decimal balance = 0M;
                if (BalanceMode == BalanceModeEnum.Credit)
                {

                    balance = BalanceCredit + CreditAmount + AdjustCreditAmount - (BalanceDebit + DebitAmount + AdjustDebitAmount);

                    if (balance >= 0)
                    {
                        creditTotalAmount = balance;
                    }

                }
                else
                {

                    balance = BalanceDebit + DebitAmount + AdjustDebitAmount - (BalanceCredit + CreditAmount + AdjustCreditAmount);

                    if (balance < 0)
                    {
                        creditTotalAmount = balance * (-1);
                    } 

                }
                return creditTotalAmount;
            }
        }


        /// <summary>
        /// Signed balance on the given side, where 1 means credit side and any other value means
        /// debit side. Mode 1 with debit 300 and credit 500 gives 200; mode 0 with the same figures
        /// gives -200.
        /// </summary>
        public static decimal CalcAccountBalance(int balanceMode, decimal debit, decimal credit)
        {
            decimal balance = 0M;
            if (balanceMode == 1)   // ฝ่าย = CREDIT
            {
                balance = credit - debit;
            }
            else                // ฝ่าย = DEBIT
            {
                balance = debit - credit;
            }
            return balance;
        }
    }

    /// <summary>
    /// One closing rule: which accounts to close and the target account that takes the offsetting
    /// amount.
    /// </summary>
    public class CloseAccountCondition
    {
        /// <summary>
        /// 1 closes the accounts in CloseAccountCode, 2 closes stock accounts to their inventory
        /// figures; any other value does nothing.
        /// </summary>
        public int CloseAccountType { get; set; }
        /// <summary>
        /// Comma-separated exact codes or from:to ranges, mixed freely; read by type 1 only.
        /// </summary>
        public string CloseAccountCode { get; set; }
        /// <summary>
        /// Must exist in the trial balance, and its balance mode signs the collected total.
        /// </summary>
        public string CloseToAccount { get; set; }
    }

    public class ProductBalanceAccountCode
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        /// <summary>
        /// The balance the stock account is brought to; the gap from the book balance is what gets
        /// closed.
        /// </summary>
        public decimal BalanceAmount { get; set; }
    }

    /// <summary>
    /// One output line per adjusted account; both sides can be filled when an account received
    /// postings on both sides.
    /// </summary>
    public class AccountCloseJournal
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
    }

    /// <summary>
    /// Filled from the erp_account_period row that covers the end date of the run.
    /// </summary>
    public class AccountPeiod
    {
        public int PeriodNumber { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int PeriodYear { get; set; }
    }
}
