/*
 * A list of ledger records in which each account code should appear once. Both add methods merge
 * into an existing entry with the same code (exact, case-sensitive match) instead of adding a
 * second one.
 */
using System.Collections.Generic;

namespace NorreRel.GLProcess
{
    public class GeneralLedgerDataCollection: List<GeneralLedgerData>
    {
        /// <summary>
        /// On a match, only the opening debit and credit are added in; the incoming record's
        /// movement amounts are dropped. With no match, the passed object itself is stored, so
        /// later merges change that same instance.
        /// </summary>
        public void AddGLDataBalance(GeneralLedgerData data)
        {
            GeneralLedgerData findResult = this.Find(delegate(GeneralLedgerData x)
            {
                return x.AccontCode == data.AccontCode;
            });

            if (findResult != null)
            {
                findResult.DebitBalanceAmount += data.DebitBalanceAmount;
                findResult.CreditBalanceAmount += data.CreditBalanceAmount;
            }
            else
            {
                this.Add(data);
            }
        }

        /// <summary>
        /// On a match, the incoming record's opening balances are dropped and only its movements
        /// are merged.
        /// </summary>
        public void AddGLData(GeneralLedgerData data)
        {
            GeneralLedgerData findResult = this.Find(delegate(GeneralLedgerData x)
            {
                return x.AccontCode == data.AccontCode;
            });

            if (findResult != null)
            {
                // Like the balances, movements from repeated entries for the same account are
                // added together.
                findResult.DebitAmount += data.DebitAmount;
                findResult.CreditAmount += data.CreditAmount;
            }
            else
            {
                this.Add(data);
            }
        }
    }
}
