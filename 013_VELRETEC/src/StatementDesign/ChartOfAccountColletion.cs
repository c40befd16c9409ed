/*
 * Loads chart-of-account rows from a DataTable into a list and totals one amount field over the
 * accounts picked by a text expression. LoadDataTable fills the collection in row order.
 * _filterRange turns a comma list of account codes and colon ranges into a sublist based on that
 * order. _sumRange adds the chosen period and amount kind over that sublist. Each
 * ChartOfAccountData row carries four figures for each of twelve periods, and AccountAmountType
 * picks which one is summed; because ranges are positional, the load order decides which accounts
 * fall between two codes.
 */
using System;
using System.Collections.Generic;
using System.Data;

using NorreRel;

namespace VELRETEC.StatementDesign
{
    /// <summary>
    /// A list of account rows whose order matters: range lookups slice by position, not by
    /// comparing codes, so rows must be loaded in the order ranges are meant to read.
    /// </summary>
    public class ChartOfAccountColletion : List<ChartOfAccountData>
    {
        /// <summary>
        /// Returns the accounts named by a comma-separated expression. Tokens are handled in order
        /// and their results appended, so overlapping or repeated tokens add the same account more
        /// than once. Tokens that match nothing are skipped without error. A null expression
        /// throws, because Length is read before any check.
        /// </summary>
        public List<ChartOfAccountData> _filterRange(string SearchWord)
        {
            List<ChartOfAccountData> newResult = new List<ChartOfAccountData>();

            // An empty search returns null rather than an empty list, and _sumRange turns that
            // null into 0.
            if (SearchWord.Length > 0)
            {
                // Example: with rows loaded as 1100, 1200, 1300, 2100, the text "1100:1300, 2100"
                // gives the tokens "1100:1300" and " 2100", and together they select four
                // accounts.
                string[] splitEachWord = SearchWord.Split(',');

                for (int j = 0; j < splitEachWord.Length; j++)
                {
                    string code = splitEachWord[j];

                    // A colon marks an inclusive range, and only the first two colon-separated
                    // parts are read.
                    if (code.IndexOf(":") != -1)
                    {
                        string[] splitCodeBetween = code.Split(':');
                        // Both codes are trimmed and compared exactly, case included. FindIndex
                        // gives the first matching position, or -1 when there is none.
                        int startOffIndex = this.FindIndex(x => x.accountcode == splitCodeBetween[0].Trim());
                        int endOffIndex = this.FindIndex(x => x.accountcode == splitCodeBetween[1].Trim());

                        // The range is used only if the start code exists and the end code sits at
                        // or after it. A missing end gives -1, and a reversed pair fails the
                        // check, so either case drops the token.
                        if (startOffIndex >= 0 && endOffIndex >= startOffIndex)
                        {
                            // The count includes both ends: start 0 and end 2 give 3 rows.
                            int cnt = endOffIndex - startOffIndex + 1;
                            List<ChartOfAccountData> result = this.GetRange(startOffIndex, cnt);
                            newResult.AddRange(result);
                        }
                    }
                    else
                    {
                        // A plain token selects a single account; if a code appears twice in the
                        // list, only the first is taken.
                        int valueIndex = this.FindIndex(x => x.accountcode == code.Trim());
                        if (valueIndex >= 0)
                        {
                            newResult.Add(this[valueIndex]);
                        }
                    }
                }
                // An expression whose tokens all miss returns an empty list, not null.
                return newResult;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Replaces the contents with one ChartOfAccountData per table row, in row order, which
        /// later range lookups depend on. Each row is filled by the base class's LoadFromDataRow.
        /// </summary>
        public void LoadDataTable(DataTable table)
        {
            this.Clear();
            foreach (DataRow row in table.Rows)
            {
                ChartOfAccountData _newItem = new ChartOfAccountData();
                _newItem.LoadFromDataRow(row);
                this.Add(_newItem);
            }
        }
        /// <summary>
        /// Adds one figure per selected account for the given period (1 to 12) and amount kind. A
        /// null or empty range gives 0. A period outside 1 to 12 also gives 0, since no case
        /// matches and nothing is added. Accounts selected twice by the range are counted twice.
        /// </summary>
        public decimal _sumRange(string range, int period = 1, AccountAmountType accountAmountType = AccountAmountType.PeriodAmount)
        {
            decimal sum = 0M;
            if (range == null)
                return sum;

            List<ChartOfAccountData> rangeStatement = this._filterRange(range);
            if (rangeStatement == null)
                return 0M;

            // Example: period 3 with FinalAmount over two rows whose amount_total_p_3 values are
            // 500 and -200 sums to 300.
            rangeStatement.ForEach(data =>
            {
                switch (period)
                {
                    case 1:
                        {
                            // Within each period the amount kind picks the field. PeriodAmount,
                            // and any value not listed, falls through to the plain amount_p field.
                            if (accountAmountType == AccountAmountType.BalanceAmount)
                                sum += data.amount_balance_p_1;
                            else if (accountAmountType == AccountAmountType.AdjustAmount)
                                sum += data.amount_adjust_p_1;
                            else if (accountAmountType == AccountAmountType.FinalAmount)
                                sum += data.amount_total_p_1;
                            else
                                sum += data.amount_p_1;
                            break;
                        }
                    case 2:
                        {
                            if (accountAmountType == AccountAmountType.BalanceAmount)
                                sum += data.amount_balance_p_2;
                            else if (accountAmountType == AccountAmountType.AdjustAmount)
                                sum += data.amount_adjust_p_2;
                            else if (accountAmountType == AccountAmountType.FinalAmount)
                                sum += data.amount_total_p_2;
                            else
                                sum += data.amount_p_2;
                            break;
                        }
                    case 3:
                        {
                            if (accountAmountType == AccountAmountType.BalanceAmount)
                                sum += data.amount_balance_p_3;
                            else if (accountAmountType == AccountAmountType.AdjustAmount)
                                sum += data.amount_adjust_p_3;
                            else if (accountAmountType == AccountAmountType.FinalAmount)
                                sum += data.amount_total_p_3;
                            else
                                sum += data.amount_p_3;
                            break;
                        }
                    case 4:
                        {
                            if (accountAmountType == AccountAmountType.BalanceAmount)
                                sum += data.amount_balance_p_4;
                            else if (accountAmountType == AccountAmountType.AdjustAmount)
                                sum += data.amount_adjust_p_4;
                            else if (accountAmountType == AccountAmountType.FinalAmount)
                                sum += data.amount_total_p_4;
                            else
                                sum += data.amount_p_4;
                            break;
                        }
                    case 5:
                        {
                            if (accountAmountType == AccountAmountType.BalanceAmount)
                                sum += data.amount_balance_p_5;
                            else if (accountAmountType == AccountAmountType.AdjustAmount)
                                sum += data.amount_adjust_p_5;
                            else if (accountAmountType == AccountAmountType.FinalAmount)
                                sum += data.amount_total_p_5;
                            else
                                sum += data.amount_p_5;
                            break;
                        }
                    case 6:
                        {
                            if (accountAmountType == AccountAmountType.BalanceAmount)
                                sum += data.amount_balance_p_6;
                            else if (accountAmountType == AccountAmountType.AdjustAmount)
                                sum += data.amount_adjust_p_6;
                            else if (accountAmountType == AccountAmountType.FinalAmount)
                                sum += data.amount_total_p_6;
                            else
                                sum += data.amount_p_6;
                            break;
                        }
                    case 7:
                        {
                            if (accountAmountType == AccountAmountType.BalanceAmount)
                                sum += data.amount_balance_p_7;
                            else if (accountAmountType == AccountAmountType.AdjustAmount)
                                sum += data.amount_adjust_p_7;
                            else if (accountAmountType == AccountAmountType.FinalAmount)
                                sum += data.amount_total_p_7;
                            else
                                sum += data.amount_p_7;
                            break;
                        }
                    case 8:
                        {
                            if (accountAmountType == AccountAmountType.BalanceAmount)
                                sum += data.amount_balance_p_8;
                            else if (accountAmountType == AccountAmountType.AdjustAmount)
                                sum += data.amount_adjust_p_8;
                            else if (accountAmountType == AccountAmountType.FinalAmount)
                                sum += data.amount_total_p_8;
                            else
                                sum += data.amount_p_8;
                            break;
                        }
                    case 9:
                        {
                            if (accountAmountType == AccountAmountType.BalanceAmount)
                                sum += data.amount_balance_p_9;
                            else if (accountAmountType == AccountAmountType.AdjustAmount)
                                sum += data.amount_adjust_p_9;
                            else if (accountAmountType == AccountAmountType.FinalAmount)
                                sum += data.amount_total_p_9;
                            else
                                sum += data.amount_p_9;
                            break;
                        }
                    case 10:
                        {
                            if (accountAmountType == AccountAmountType.BalanceAmount)
                                sum += data.amount_balance_p_10;
                            else if (accountAmountType == AccountAmountType.AdjustAmount)
                                sum += data.amount_adjust_p_10;
                            else if (accountAmountType == AccountAmountType.FinalAmount)
                                sum += data.amount_total_p_10;
                            else
                                sum += data.amount_p_10;
                            break;
                        }
                    case 11:
                        {
                            if (accountAmountType == AccountAmountType.BalanceAmount)
                                sum += data.amount_balance_p_11;
                            else if (accountAmountType == AccountAmountType.AdjustAmount)
                                sum += data.amount_adjust_p_11;
                            else if (accountAmountType == AccountAmountType.FinalAmount)
                                sum += data.amount_total_p_11;
                            else
                                sum += data.amount_p_11;
                            break;
                        }
                    case 12:
                        {
                            if (accountAmountType == AccountAmountType.BalanceAmount)
                                sum += data.amount_balance_p_12;
                            else if (accountAmountType == AccountAmountType.AdjustAmount)
                                sum += data.amount_adjust_p_12;
                            else if (accountAmountType == AccountAmountType.FinalAmount)
                                sum += data.amount_total_p_12;
                            else
                                sum += data.amount_p_12;
                            break;
                        }
                }
            });
            return sum;
        }
    }

    /// <summary>
    /// One account row: code, name, a mode number, and for each period 1 to 12 a plain, balance,
    /// adjust and total amount, plus two further balance fields.
    /// </summary>
    public class ChartOfAccountData : NorreRel.SMLDataModelBase
    {

        public string accountcode { get; set; }
        public string accountName { get; set; }
        public int accountMode { get; set; }
        public decimal amount_p_1 { get; set; }
        public decimal amount_balance_p_1 { get; set; }
        public decimal amount_adjust_p_1 { get; set; }
        public decimal amount_total_p_1 { get; set; }
        public decimal amount_p_2 { get; set; }
        public decimal amount_balance_p_2 { get; set; }
        public decimal amount_adjust_p_2 { get; set; }
        public decimal amount_total_p_2 { get; set; }
        public decimal amount_p_3 { get; set; }
        public decimal amount_balance_p_3 { get; set; }
        public decimal amount_adjust_p_3 { get; set; }
        public decimal amount_total_p_3 { get; set; }
        public decimal amount_p_4 { get; set; }
        public decimal amount_balance_p_4 { get; set; }
        public decimal amount_adjust_p_4 { get; set; }
        public decimal amount_total_p_4 { get; set; }
        public decimal amount_p_5 { get; set; }
        public decimal amount_balance_p_5 { get; set; }
        public decimal amount_adjust_p_5 { get; set; }
        public decimal amount_total_p_5 { get; set; }
        public decimal amount_p_6 { get; set; }
        public decimal amount_balance_p_6 { get; set; }
        public decimal amount_adjust_p_6 { get; set; }
        public decimal amount_total_p_6 { get; set; }
        public decimal amount_p_7 { get; set; }
        public decimal amount_balance_p_7 { get; set; }
        public decimal amount_adjust_p_7 { get; set; }
        public decimal amount_total_p_7 { get; set; }
        public decimal amount_p_8 { get; set; }
        public decimal amount_balance_p_8 { get; set; }
        public decimal amount_adjust_p_8 { get; set; }
        public decimal amount_total_p_8 { get; set; }
        public decimal amount_p_9 { get; set; }
        public decimal amount_balance_p_9 { get; set; }
        public decimal amount_adjust_p_9 { get; set; }
        public decimal amount_total_p_9 { get; set; }
        public decimal amount_p_10 { get; set; }
        public decimal amount_balance_p_10 { get; set; }
        public decimal amount_adjust_p_10 { get; set; }
        public decimal amount_total_p_10 { get; set; }
        public decimal amount_p_11 { get; set; }
        public decimal amount_balance_p_11 { get; set; }
        public decimal amount_adjust_p_11 { get; set; }
        public decimal amount_total_p_11 { get; set; }
        public decimal amount_p_12 { get; set; }
        public decimal amount_balance_p_12 { get; set; }
        public decimal amount_adjust_p_12 { get; set; }
        public decimal amount_total_p_12 { get; set; }
        public decimal amount_p_balance { get; set; }
        public decimal amount_p_balance_next { get; set; }

        /// <summary>
        /// Builds a new list with one item per table row, in row order, and leaves any existing
        /// collection alone. ChartOfAccountColletion.LoadDataTable does the same into itself.
        /// </summary>
        public static List<ChartOfAccountData> PhaseDataTable(DataTable table)
        {
            List<ChartOfAccountData> _result = new List<ChartOfAccountData>();
            foreach (DataRow dr in table.Rows)
            {
                ChartOfAccountData _oneItem = new ChartOfAccountData();
                _oneItem.LoadFromDataRow(dr);
                _result.Add(_oneItem);
            }
            return _result;
        }
        /// <summary>
        /// Supplies the account code as this row's value for the base class's DocNoFilter.
        /// </summary>
        public override string DocNoFilter()
        {
            return this.accountcode;
        }


    }

    /// <summary>
    /// Chooses which of the four per-period fields _sumRange adds. BalanceAmount, AdjustAmount and
    /// FinalAmount map to the balance, adjust and total fields, and PeriodAmount, the default, maps
    /// to the plain amount field.
    /// </summary>
    public enum AccountAmountType
    {
        PeriodAmount = 0,
        BalanceAmount = 1,
        AdjustAmount = 2,
        FinalAmount = 3
    }
}
