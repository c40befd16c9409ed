/*
 * Gives each added chart record an account level worked out from the pattern of its code and keeps
 * the record in chartOfAccounts. Only codes made of a run of 1–9 or '-' characters followed by at
 * least two zeros count as main-level. Their level is the length of that leading run minus one.
 * All other codes get -1.
 */
using System;
using System.Text.RegularExpressions;

using System.Collections.Generic;

namespace NorreRel.GLProcess
{
    public class ChartOfAccountProcess
    {
        /// <summary>
        /// The first group captures the whole leading run of non-zero characters, and the code must
        /// end in two or more zeros. "1000" and "1100" match; "1110" and "1010" do not.
        /// </summary>
        private Regex regexAccountMainLevel = new Regex(@"^([1-9\-]+)+(0)+0$");
        private AccountTreeNode accountTreeNode;
        private ChartOfAccountData chartOfAccountData = new ChartOfAccountData();

        public ChartOfAccountProcess()
        {
            chartOfAccountData = new ChartOfAccountData();
        }

        public List<NorreRel.MasterData.ChartOfAccount> chartOfAccounts = new List<NorreRel.MasterData.ChartOfAccount>();

        public void AddChart(NorreRel.MasterData.ChartOfAccount chart)
        {

            // The level is written onto the record before it is stored; it is -1 for codes that
            // are not main-level.
            int result = CheckMainAccountLevel(chart.code);
            chart.account_level = result;
            chartOfAccounts.Add(chart);
        }

        public int CheckMainAccountLevel(string accountCode)
        {
            if (IsMainLevelAccount(accountCode))
            {
                var matches = regexAccountMainLevel.Matches(accountCode);
                // For "1000" the group is "1", giving level 0. For "1100" the group is "11",
                // giving level 1. For "1230000" the group is "123", giving level 2.
                return matches[0].Groups[1].Value.Length - 1;
            }
            return -1;
        }

        public bool IsMainLevelAccount(string accountCode)
        {
            if (regexAccountMainLevel.IsMatch(accountCode))
            {
                return true;
            }
            return false;
        }

        public void FillChildAccountLevel()
        {
            for (int i = 0; i < chartOfAccounts.Count; i++)
            {
                if (chartOfAccounts[i].account_level == -1)
                {
                    string mainCode = chartOfAccounts[i].code;

                }
            }
        }

        public NorreRel.MasterData.ChartOfAccount FindParentAccount(string code)
        {
            for (int a = code.IndexOf("0"); a < code.Length; a++)
            {

            }

            return null;
        }

    }
}
