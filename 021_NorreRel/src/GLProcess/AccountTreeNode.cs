/*
 * A WinForms TreeNode that holds one ledger account (code, names, parent code in MainCode, status)
 * and its opening, movement and closing debit/credit amounts. addAccountNodes places a new node
 * under the descendant whose AccountCode equals its MainCode, finding the way with
 * findNodeByAccountCode. If no such node exists yet, the new node goes directly under the node
 * called, and it is not moved later, so parents must be added before their children. PutGLAmount
 * copies one ledger record onto the node with the matching code. The Total properties sum a node
 * with all its descendants, and WriteGLViewJournalDetail flattens the tree depth-first into report
 * rows with a subtotal after each parent's children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace NorreRel.GLProcess
{
    public class AccountTreeNode : TreeNode
    {
        public AccountTreeNode()
            : base()
        {
        }

        public AccountTreeNode(string accountCode, string accountName, string accountName2, string mainCode, int accountStatus)
            : base()
        {
            AccountCode = accountCode;
            AccountName1 = accountName;
            AccountName2 = accountName2;
            MainCode = mainCode;
            AccontStatus = accountStatus;

            // The label is "code : name1", with " : name2" appended only when name2 is not empty.
            // For example: "1100 : Cash : Petty cash".
            this.Text = AccountCode + " : " + this.AccountName1 + (AccountName2 != null && AccountName2.Length > 0 ? " : " + AccountName2 : "");

        }

        public string AccountCode { get; set; }

        public string AccountName1 { get; set; }

        public string AccountName2 { get; set; }

        public string MainCode { get; set; }

        public int AccontStatus { get; set; }

        public int AccountLevel { get; set; }

        /// <summary>
        /// The Balance amounts are the opening values, the plain Debit/Credit amounts are the
        /// period movement, and the Next amounts are the closing values. All hold only this node's
        /// own figures; the Total properties add in the children.
        /// </summary>
        public decimal DebitBalanceAmount { get; set; }

        public decimal CreditBalanceAmount { get; set; }

        public decimal DebitAmount { get; set; }

        public decimal CreditAmount { get; set; }

        public decimal DebitNextAmount { get; set; }

        public decimal CreditNextAmount { get; set; }

        /// <summary>
        /// Depth-first search that returns true if this node or any descendant has the code. Equals
        /// is called on AccountCode, so no node in the subtree may have a null AccountCode.
        /// </summary>
        public bool findNodeByAccountCode(string code)
        {
            if (AccountCode.Equals(code))
            {
                return true;
            }

            foreach (AccountTreeNode n in Nodes)
            {
                if (n.AccountCode.Equals(code))
                {
                    return true;
                }
                else
                {
                    var found = false;
                    if (n.Nodes.Count > 0)
                    {
                        found = n.findNodeByAccountCode(code);
                        if (found)
                        {
                            return found;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Example: the root holds 1000, which has child 1100, and 1110 arrives with MainCode 1100.
        /// The root's code is not 1100, but the code is found below it, so the call passes to the
        /// child 1000, whose subtree contains 1100. From 1000 it passes down to 1100, whose code
        /// matches, so 1110 is added there.
        /// </summary>
        public void addAccountNodes(AccountTreeNode node)
        {
            if (AccountCode == node.MainCode)
            {
                this.Nodes.Add(node);
            }
            else
            {
                if (node.MainCode != null && node.MainCode != "" && findNodeByAccountCode(node.MainCode))
                {
                    if (AccountCode.Equals(node.MainCode))
                    {
                        this.Nodes.Add(node);
                    }
                    else
                    {
                        foreach (AccountTreeNode n in Nodes)
                        {
                            if (n.findNodeByAccountCode(node.MainCode))
                            {
                                n.addAccountNodes(node);
                            }
                        }
                    }
                }
                else
                { //Root
                    // A node with an empty or null MainCode, or whose parent is not in the tree
                    // yet, is added directly under this node.
                    this.Nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// Recursive sum of this node's own amount and every descendant's. For example, a parent
        /// with 0 whose two leaf children hold 100 and 50 gives 150. The other five totals follow
        /// the same pattern.
        /// </summary>
        public decimal TotalDebitBalance
        {
            get
            {
                decimal total = 0;
                foreach (AccountTreeNode n in Nodes)
                {
                    total += n.TotalDebitBalance;
                }
                total += this.DebitBalanceAmount;

                return total;
            }
        }

        public decimal TotalCreditBalance
        {
            get
            {
                decimal total = 0;
                foreach (AccountTreeNode n in Nodes)
                {
                    total += n.TotalCreditBalance;
                }
                total += this.CreditBalanceAmount;
                return total;
            }
        }

        public decimal TotalDebitAmount
        {
            get
            {
                decimal total = 0;
                foreach (AccountTreeNode n in Nodes)
                {
                    total += n.TotalDebitAmount;
                }
                total += this.DebitAmount;
                return total;
            }
        }

        public decimal TotalCreditAmount
        {
            get
            {
                decimal total = 0;
                foreach (AccountTreeNode n in Nodes)
                {
                    total += n.TotalCreditAmount;
                }
                total += this.CreditAmount;
                return total;
            }
        }

        public decimal TotalDebitNext
        {
            get
            {
                decimal total = 0;
                foreach (AccountTreeNode n in Nodes)
                {
                    total += n.TotalDebitNext;
                }
                total += this.DebitNextAmount;
                return total;
            }
        }

        public decimal TotalCreditNext
        {
            get
            {
                decimal total = 0;
                foreach (AccountTreeNode n in Nodes)
                {
                    total += n.TotalCreditNext;
                }
                total += this.CreditNextAmount;
                return total;
            }
        }

        /// <summary>
        /// Overwrites the node's six amounts rather than adding to them. The call descends only
        /// into children whose subtree contains the code, and a code that is not in the tree
        /// changes nothing. Each level searches its subtree again.
        /// </summary>
        public void PutGLAmount(GLProcess.GeneralLedgerData glData)
        {
            if (AccountCode.Equals(glData.AccontCode))
            {
                DebitBalanceAmount = glData.DebitBalanceAmount;
                CreditBalanceAmount = glData.CreditBalanceAmount;
                DebitAmount = glData.DebitAmount;
                CreditAmount = glData.CreditAmount;
                DebitNextAmount = glData.DebitNextAmount;
                CreditNextAmount = glData.CreditNextAmount;
            }
            else
            {
                foreach (AccountTreeNode n in Nodes)
                {
                    if (n.findNodeByAccountCode(glData.AccontCode))
                    {
                        n.PutGLAmount(glData);
                    }
                }
            }
        }

        /// <summary>
        /// Emits a Detail row for this node, then each child's rows in order, then a SubTotal row
        /// if the node has children. For a parent with two leaf children the rows are: parent,
        /// child 1, child 2, subtotal.
        /// </summary>
        public List<_glViewJounalDetailListType> WriteGLViewJournalDetail()
        {
            List<_glViewJounalDetailListType> dataList = new List<_glViewJounalDetailListType>();

            dataList.Add
                (
                    new _glViewJounalDetailListType
                    {
                        _accountCode = this.AccountCode,
                        _accountName = this.AccountName1,
                        _accountStatus = this.AccontStatus,
                        _accountLevel = this.AccountLevel,
                        _prevDebit = this.DebitBalanceAmount,
                        _prevCredit = this.CreditBalanceAmount,
                        _debit = this.DebitAmount,
                        _credit = this.CreditAmount,
                        _balanceDebit = this.DebitNextAmount,
                        _balanceCredit = this.CreditNextAmount,
                        _lineType = _glViewJounalDetailListLineType.Detail
                    }
                );

            if (Nodes.Count > 0)
            {
                foreach (AccountTreeNode n in Nodes)
                {
                    dataList.AddRange(n.WriteGLViewJournalDetail().ToArray());
                }

                // The subtotal label counts only direct children (Nodes.Count), not all
                // descendants. Its amounts are the Totals, which include this node's own figures.
                dataList.Add(
                    new _glViewJounalDetailListType
                    {
                        _accountCode = "",
                        _accountName = "รวม : " + Nodes.Count.ToString() + " รายการ " + AccountName1 + "(" + AccountCode + ")",
                        _accountStatus = 0,
                        _accountLevel = 0,
                        _prevDebit = this.TotalDebitBalance,
                        _prevCredit = this.TotalCreditBalance,
                        _debit = this.TotalDebitAmount,
                        _credit = this.TotalCreditAmount,
                        _balanceDebit = this.TotalDebitNext,
                        _balanceCredit = this.TotalCreditNext,
                        _lineType = _glViewJounalDetailListLineType.SubTotal
                    }
                );
            }

            return dataList;
        }
    }
}
