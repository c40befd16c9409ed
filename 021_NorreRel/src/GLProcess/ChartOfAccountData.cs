/*
 * Collects chart-of-account records and builds them into one AccountTreeNode tree under a root
 * whose account code is empty. Records are inserted in the order they were added, so a parent must
 * come before its children to nest them. Returns null when no records were added.
 */
using System.Collections.Generic;
using NorreRel.MasterData;

namespace NorreRel.GLProcess
{
    public class ChartOfAccountData
    {
        List<ChartOfAccount> chartLists = new List<ChartOfAccount>();

        public ChartOfAccountData()
        {
            
        }

        public AccountTreeNode ProcessChartOfAccountNode()
        {
            if (chartLists.Count > 0)
            {
                // Because the root's code is empty, accounts whose MainCode is "" attach to it by
                // a code match. Accounts with a null or unknown parent also fall back to it.
                AccountTreeNode root = new AccountTreeNode();
                root.Text = "Root";
                root.AccountCode = "";
                root.AccountName1 = "บัญชีหลัก";
                root.AccountName2 = "Main Account";
                root.MainCode = "";
                root.AccontStatus = 1;

                foreach (MasterData.ChartOfAccount c in chartLists)
                {
                    AccountTreeNode node = new AccountTreeNode(c.code, c.name_1, c.name_2, c.main_code, c.status);
                    root.addAccountNodes(node);
                }

                return root;
            }
            return null;
        }

        public void AddCharts(MasterData.ChartOfAccount[] charts)
        {
            chartLists.AddRange(charts);
        }
    }
}
