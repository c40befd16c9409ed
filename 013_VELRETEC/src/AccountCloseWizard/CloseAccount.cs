/*
 * Keeps a closing total and a list of per-account debit and credit rows. Adding a row for an
 * account code already in the list nets the new amounts into that row instead of appending a
 * second one. MergeCloseAccount combines two instances by adding their totals and replaying the
 * other's rows through addDetailStruct, so the same netting applies to merged rows.
 */
using System.Collections.Generic;

namespace VELRETEC.AccountCloseWizard
{
    public class CloseAccount
    {
        /// <summary>
        /// When filled only through addDetailStruct, the list holds one row per account code,
        /// because lookups find the first row with that code.
        /// </summary>
        public List<_glDetailStruct> closeAccountDetail = new List<_glDetailStruct>();
        public decimal closeAccountAmount = 0;
        public string closeToAccountCode = "";
        public int balanceMode = 0;

        // Merge ลบ 2 ตัวมา บวก กัน
        public void MergeCloseAccount(CloseAccount other)
        {
            this.closeAccountAmount += other.closeAccountAmount;
            foreach (_glDetailStruct detailStruct in other.closeAccountDetail)
            {
                // Each row's stored _debitOrCredit is passed as the mode, so it decides which side
                // the net amount lands on.
                this.addDetailStruct(detailStruct._accountCode, detailStruct._debitOrCredit , detailStruct._debit, detailStruct._credit);
            }
        }

        public void addDetailStruct(string accountCode, int balanceMode, decimal debit, decimal credit)
        {
            int index = this.closeAccountDetail.FindIndex(x => x._accountCode == accountCode);
            if (index != -1)
            {

                decimal lastDebit = 0;
                decimal lastCredit = 0;

                // The mode tested here is the argument, not the stored row's _debitOrCredit, which
                // keeps the value from the row's first add.
                if (balanceMode == 1) // งวดทรัพย์สิน
                {
                    // Mode 1 nets credit minus debit: an existing credit of 50 plus a new debit of
                    // 80 gives -30, stored as debit 30 and credit 0.
                    decimal creditDegree = (this.closeAccountDetail[index]._credit + credit) - (this.closeAccountDetail[index]._debit + debit);
                    if (creditDegree < 0)
                    {
                        lastDebit = creditDegree * -1;
                    }
                    else
                    {
                        lastCredit = creditDegree;
                    }
                }
                else
                {
                    // Other modes net debit minus credit, and a positive result is stored as
                    // debit. For example, an existing debit of 100 plus a new credit of 30 gives
                    // 70 debit.
                    decimal creditDegreeOther = (this.closeAccountDetail[index]._debit + debit) - (this.closeAccountDetail[index]._credit + credit);

                    if (creditDegreeOther < 0)
                    {
                        lastCredit = creditDegreeOther * -1;
                    }
                    else
                    {
                        lastDebit = creditDegreeOther;
                    }
                }

                // Both sides are overwritten with the net, so after a merge at most one side is
                // nonzero.
                this.closeAccountDetail[index]._debit = lastDebit;
                this.closeAccountDetail[index]._credit = lastCredit;
            }
            else
            {
                // A new account keeps its debit and credit as given, without netting.
                this.closeAccountDetail.Add(new _glDetailStruct() { _accountCode = accountCode, _debitOrCredit = balanceMode, _debit = debit, _credit = credit });
            }
        }

    }


}
