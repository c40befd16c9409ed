/*
 * Contract for loading a trial balance over a date range, implemented by TrialBalanceDataManager.
 */
using System;

namespace VELRETEC.AccountCloseWizard
{
    public interface ITrialBalanceDataManager
    {
        TrialBalance GetData(DateTime startDate, DateTime endDate);
    }
}
