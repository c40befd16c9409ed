/*
 * Produces trial-balance report rows by copying each ledger record onto the matching node of the
 * given account tree and then flattening the tree. PutGLAmount overwrites the amounts rather than
 * adding them, so the collection should hold one record per account code. The tree is changed in
 * place and keeps these amounts after the call.
 */
using System.Collections.Generic;

namespace NorreRel.GLProcess
{
    public class FinancialStatementDataProcess
    {
        AccountTreeNode AccountNode;
        GeneralLedgerDataCollection DataCollection;


        public FinancialStatementDataProcess(AccountTreeNode accountNode, GeneralLedgerDataCollection data)
        {
            AccountNode = accountNode;
            DataCollection = data;
        }

        public List<_glViewJounalDetailListType> ProcessTrialBalanceSheet()
        {
            foreach (GLProcess.GeneralLedgerData glData in DataCollection)
            {
                AccountNode.PutGLAmount(glData);
            }
            
            return AccountNode.WriteGLViewJournalDetail();
        }
    }
}
