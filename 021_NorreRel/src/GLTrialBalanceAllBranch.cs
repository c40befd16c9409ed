/*
 * Declares mutable data holders for a multi-branch trial-balance view: a line record, a per-branch
 * breakdown, per-department allocations nested inside each branch, an account node, and an
 * accumulator for summed totals. The line record and the accumulator carry previous-period,
 * current and balance debit/credit figures. All numeric fields start at zero, and the explicitly
 * set strings start empty. Lists are created per instance, so callers can add to them without null
 * checks and no two objects share a list. No type here computes totals; the line record's ToString
 * is the only behaviour.
 */
using System;
using System.Collections.Generic;

namespace NorreRel
{
    /// <summary>
    /// One row of the trial-balance view. It carries previous, current and balance debit/credit
    /// amounts, plus a branch list for per-branch figures.
    /// </summary>
    public class _glViewJounalDetailListType
    {

        /// <summary>
        /// A new row is a Detail row unless the caller changes it.
        /// </summary>
        public _glViewJounalDetailListLineType _lineType;
        public DateTime _date;
        public String _number;
        public String _desc;
        public string _book;
        public string _bookName;
        public string _bookCode;
        public string _accountCode;
        public string _accountName;
        public int _accountStatus;
        public int _accountLevel;
        public int _accountType;
        public bool _show;
        public decimal _debit;
        public decimal _credit;
        public decimal _balance;
        public decimal _prevDebit;
        public decimal _prevCredit;        
        public decimal _balanceDebit;
        public decimal _balanceCredit;
        public decimal _amount;
        public int _period_number;
        /// <summary>
        /// Starts empty; each entry holds one branch's debit, credit and amount for this row.
        /// </summary>
        public List<_glViewJounalDetailListBranchType> _branch;

        public _glViewJounalDetailListType()
        {
            _lineType = _glViewJounalDetailListLineType.Detail;
            // The default date is 1 January 1000, not DateTime.MinValue, so any check for an unset
            // date must compare against this exact value.
            _date = new DateTime(1000, 1, 1);
            _number = "";
            _desc = "";
            _book = "";
            _bookCode = "";
            _bookName = "";
            _accountCode = "";
            _accountName = "";
            _accountStatus = 0;
            _accountLevel = 0;
            _accountType = 0;
            _show = true;
            _debit = 0;
            _credit = 0;
            _balance = 0;
            _prevDebit = 0;
            _prevCredit = 0;
            _balanceDebit = 0;
            _balanceCredit = 0;
            _period_number = 0;
            _amount = 0;
            _branch = new List<_glViewJounalDetailListBranchType>();
        }
        /// <summary>
        /// Prints code and name, then previous debit, previous credit, debit, credit, balance debit
        /// and balance credit, in that order. For example, a row with debit 500 and credit 200
        /// could print "1100:Cash(0,0,500,200,300,0)". _balance, _amount and the branch list are
        /// not shown.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}:{1}({2},{3},{4},{5},{6},{7})", _accountCode, _accountName, _prevDebit, _prevCredit, _debit, _credit, _balanceDebit, _balanceCredit);
        }
    }

    /// <summary>
    /// Allocation of an amount to one department; these entries are nested inside a branch entry.
    /// </summary>
    public class _glViewJounalDetailListBranchDepartmentType
    {
        public string _departmentCode = "";
        public string _departmentName = "";
        public decimal _allocateAmount;
        public _glViewJounalDetailListBranchDepartmentType()
        {

        }
    }

    public class _glViewJounalDetailListBranchType
    {
        public decimal _debit;
        public decimal _credit;
        public decimal _amount;        
        public string _branchCode = "";
        /// <summary>
        /// Each branch gets its own empty department list.
        /// </summary>
        public List<_glViewJounalDetailListBranchDepartmentType> _department = new List<_glViewJounalDetailListBranchDepartmentType>();
        public _glViewJounalDetailListBranchType()
        {
        }
    }

    public class _accountNode
    {
        public string _code;
        public string _mainCode;
        public string _name_1;
        public string _name_2;
        public int _accountType;
        public int _accountStatus;
        public decimal _debit;
        public decimal _credit;
        public int _accountLevel;
        public _accountNode()
        {
            _code = "";
            _mainCode = "";
            _name_1 = "";
            _name_2 = "";
            _accountType = 0;
            _accountStatus = 0;
            _debit = 0;
            _credit = 0;
            _accountLevel = 0;
        }
    }

    /// <summary>
    /// Running totals for a group of accounts, with a count and its own per-branch list; every
    /// total starts at zero.
    /// </summary>
    public class _accountSumType
    {
        public int _count;
        public decimal _debit;
        public decimal _credit;
        public decimal _prevDebit;
        public decimal _prevCredit;
        public decimal _balanceDebit;
        public decimal _balanceCredit;
        public decimal _amount;
        public List<_glViewJounalDetailListBranchType> _branch;
        public _accountSumType()        {
            _count = 0;
            _debit = 0;
            _credit = 0;
            _prevDebit = 0;
            _prevCredit = 0;
            _balanceDebit = 0;
            _balanceCredit = 0;
            _amount = 0;
            _branch = new List<_glViewJounalDetailListBranchType>();
        }
    }
}
