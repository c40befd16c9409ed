/*
 * Builds general-ledger split lines (by department, project or allocation) for the detail rows of
 * one document. It selects the rows of icTransDetail whose transaction flag and document number
 * match. For each row it resolves a GL account code and amount from a lookup table chosen by
 * accountType and by the "&...&" placeholder in accountCode, then fills the placeholders in the
 * description template. Depending on distType, it reads the matching split rows from
 * depaermentTransDetailTable and appends _glDetailOtherStruct entries to one of glTemp's three
 * detail lists. The instance tables (_passBook, _icInventory, _chatOfAccount, _departmentTable and
 * the rest) and the fields _lineNumber and _transRemark must be filled before the call;
 * _lineNumberDepartment is reset to 1 here and numbers every split line added during the call.
 */
using System.Data;
using System.Text;

namespace VELRETEC {
    public partial class _transProcessUserControl
    {
        /// <summary>
        /// Returns true when at least one selected row yields an account code or carries a remark,
        /// even if no split line is added for it. It returns false when accountCode has no
        /// placeholder, when the detail table is empty, or when no row qualifies. Split lines are
        /// appended to glTemp's lists and never removed, so calling it twice with the same glTemp
        /// adds the lines twice.
        /// </summary>
        private bool _processByDist(_accountDistType distType, _accountDetailType accountType, DataTable icTransDetail, DataTable depaermentTransDetailTable, string docNo, string accountCode, string departmentcode, _g.g._transControlTypeEnum transFlagCompare, _glStruct glTemp, string accountDescription, bool isDebit, string custCode, string custName, string extraWhere)
        {
            // The split-line counter restarts at 1 on every call and then increments once per
            // line, across all rows and whichever list receives the lines.
            this._lineNumberDepartment = 1;
            // All spaces are removed so that the comma split below yields clean parts; for example
            // "&ACC1&, 4100" becomes "&ACC1&,4100".
            accountCode = accountCode.Replace(" ", "");
            // A code without "&" is not a placeholder, so this method has nothing to resolve and
            // reports no match. An empty detail table also exits here.
            if (accountCode.IndexOf("&") == -1 || icTransDetail.Rows.Count == 0)
            {
                return false;
            }
            // overCode is a fallback account that only the two สินค้า cases use, when the
            // product's own account column is empty.
            string overCode = "";
            // For "&ACC1&,4100" the split gives accountCode "&ACC1&" and overCode "4100". Any
            // parts after the second comma are ignored, and a code that ends in a comma gives an
            // empty overCode.
            if (accountCode.IndexOf(',') != -1)
            {
                string[] name = accountCode.Split(new char[]{','});
                accountCode = name[0];
                overCode = name[1];
            }
            // match becomes true as soon as any row passes the account-or-remark check further
            // down, and it is the method's result.
            bool match = false;
            // The DataTable.Select filter reads "<flag column> = <numeric flag> and <doc_no
            // column> = '<docNo>' " followed by extraWhere. extraWhere is appended as it stands,
            // so it must be empty or begin with a conjunction such as "and ..." for the expression
            // to parse.
            DataRow[] foundRow = (icTransDetail.Rows.Count == 0) ? null : icTransDetail.Select(_g.d.ic_trans_detail._trans_flag + " = " + _g.g._transFlagGlobal._transFlag(transFlagCompare).ToString() + " and " + _g.d.ic_trans_detail._doc_no + " = '" + docNo + "' " + extraWhere);
            if (foundRow != null && foundRow.Length != 0)
            {
                for (int i = 0; i < foundRow.Length; i++)
                {
                    DataRow row = foundRow[i];
                    // These values are reset for every row. An empty accountCodeFound means no
                    // account was resolved, and amount stays 0 unless a matching case assigns it.
                    var accountCodeFound = "";
                    // nowDescription starts as the template passed in. Only the สินค้า cases
                    // replace it, with the item code, when no account can be found.
                    string nowDescription = accountDescription;
                    decimal amount = 0.0m;
                    string code;
                    // The detail type decides which row column is the lookup key, which instance
                    // table is searched, and which amount column is read. A type that no case
                    // lists leaves the row with an empty account and a zero amount.
                    switch(accountType)
                    {
                        case _accountDetailType.ธนาคาร_โอนเงินระหว่างธนาคาร_ออก:
                        {
                            // Outgoing transfers look up the pass book by the row's
                            // "pass_book_code" column. If no pass book matches, the row resolves
                            // nothing.
                            code = row["pass_book_code"].ToString().Trim();
                            DataRow[] passBookRows = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                            if (passBookRows.Length != 0)
                            {
                                // The outgoing side books the transfer plus the fee; for example,
                                // transfer 1000 and fee 25 give 1025. Both the account-1 and
                                // account-2 placeholders use this sum.
                                decimal transferAndFeeAmount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._transfer_amount].ToString()) + MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._fee_amount].ToString());
                                // Only &ACCBANK1& and &ACCBANK2& are recognised here. The
                                // comparison is on the upper-cased code, so "&accbank1&" matches
                                // too, and the resolved account code is also upper-cased in both
                                // transfer cases.
                                switch(accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                    accountCodeFound = passBookRows[0][_g.d.erp_pass_book._account_code_1].ToString().Trim().ToUpper();
                                    amount = transferAndFeeAmount;
                                    break;
                                    case "&ACCBANK2&":
                                    accountCodeFound = passBookRows[0][_g.d.erp_pass_book._account_code_2].ToString().Trim().ToUpper();
                                    amount = transferAndFeeAmount;
                                    break;
                                }
                            }
                            break;
                        }
                        case _accountDetailType.ธนาคาร_โอนเงินระหว่างธนาคาร_เข้า:
                        {
                            // Incoming transfers use the same pass-book lookup as outgoing ones,
                            // but the amount is the transfer amount alone, with no fee added.
                            code = row["pass_book_code"].ToString().Trim();
                            DataRow[] passBookRows = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                            if (passBookRows.Length != 0)
                            {
                                switch(accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                    accountCodeFound = passBookRows[0][_g.d.erp_pass_book._account_code_1].ToString().Trim().ToUpper();
                                    amount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._transfer_amount].ToString());
                                    break;
                                    case "&ACCBANK2&":
                                    accountCodeFound = passBookRows[0][_g.d.erp_pass_book._account_code_2].ToString().Trim().ToUpper();
                                    amount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._transfer_amount].ToString());
                                    break;
                                }
                            }
                            break;
                        }
                        case _accountDetailType.ธนาคาร_บัตรเครดิต:
                        {
                            // Credit-card rows are keyed by "credit_card_ref" into
                            // _creditCardAccount. Only the &ACCBANK& placeholder resolves, and the
                            // amount is the row's sum_amount.
                            code = row["credit_card_ref"].ToString().Trim();
                            if (this._creditCardAccount.Rows.Count > 0)
                            {
                                DataRow[] creditCardRows = this._creditCardAccount.Select(_g.d.erp_credit_type._code + " = '" + code + "'");
                                if (accountCode.ToUpper() == "&ACCBANK&" && creditCardRows.Length != 0 && creditCardRows.Length != 0)
                                {
                                    accountCodeFound = creditCardRows[0][_g.d.erp_credit_type._account_code].ToString().Trim();
                                    amount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_amount].ToString());
                                }
                            }
                            break;
                        }
                        case _accountDetailType.ธนาคาร_เช็ครับล่วงหน้า:
                        {
                            // Cheques received in advance are keyed by "chq_bank_ref" into
                            // _bankIncomeAccount. The account is the bank's cheque-income account,
                            // and the amount comes from the row's price column rather than a sum
                            // column.
                            code = row["chq_bank_ref"].ToString().Trim();
                            if (this._bankIncomeAccount.Rows.Count > 0)
                            {
                                DataRow[] bankRows = this._bankIncomeAccount.Select(_g.d.erp_bank._code + " = '" + code + "'");
                                if (accountCode.ToUpper() == "&ACCBANK&" && bankRows.Length != 0 && bankRows.Length != 0)
                                {
                                    accountCodeFound = bankRows[0][_g.d.erp_bank._chq_income_account_code].ToString().Trim();
                                    amount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._price].ToString());
                                }
                            }
                            break;
                        }
                        case _accountDetailType.ธนาคาร_เช็คจ่ายล่วงหน้า:
                        {
                            // This case reads the cb_trans_detail pass_book_code and amount
                            // columns, so the selected rows must carry those columns. Account 1 or
                            // account 2 of the pass book is chosen by the placeholder.
                            code = row[_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0)
                            {
                                DataRow[] passBookRows = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                switch(accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                    if (passBookRows.Length != 0 && passBookRows.Length != 0)
                                    {
                                        accountCodeFound = passBookRows[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.cb_trans_detail._amount].ToString());
                                    }
                                    break;
                                    case "&ACCBANK2&":
                                    if (passBookRows.Length != 0)
                                    {
                                        accountCodeFound = passBookRows[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.cb_trans_detail._amount].ToString());
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                        case _accountDetailType.ค่าใช้จ่ายอื่น:
                        {
                            // The row's pass_book_code value is matched against the expense list
                            // code. Only &ACC& resolves, to the expense's GL account, with the
                            // amount taken from "sum_amount_exclude_vat".
                            code = row[_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._otherExpense.Rows.Count > 0)
                            {
                                DataRow[] expenseRows = this._otherExpense.Select(_g.d.erp_expenses_list._code + " = '" + code + "'");
                                if (accountCode.ToUpper() == "&ACC&" && expenseRows.Length != 0 && expenseRows.Length != 0)
                                {
                                    accountCodeFound = expenseRows[0][_g.d.erp_expenses_list._gl_account_code].ToString().Trim();
                                    amount = MyLib._myGlobal._decimalPhase(row["sum_amount_exclude_vat"].ToString());
                                }
                            }
                            break;
                        }
                        case _accountDetailType.รายได้อื่น:
                        {
                            // Same pattern as other expenses, but matched against the income list
                            // and its GL account.
                            code = row[_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._otherIncome.Rows.Count > 0)
                            {
                                DataRow[] incomeRows = this._otherIncome.Select(_g.d.erp_income_list._code + " = '" + code + "'");
                                if (accountCode.ToUpper() == "&ACC&" && incomeRows.Length != 0 && incomeRows.Length != 0)
                                {
                                    accountCodeFound = incomeRows[0][_g.d.erp_income_list._gl_account_code].ToString().Trim();
                                    amount = MyLib._myGlobal._decimalPhase(row["sum_amount_exclude_vat"].ToString());
                                }
                            }
                            break;
                        }
                        case _accountDetailType.สินค้า_ราคา:
                        {
                            // Product price lines look up the item in _icInventory. &ACC1& through
                            // &ACC4& pick one of the four inventory account columns, and every one
                            // of them books sum_amount_exclude_vat.
                            code = row[_g.d.ic_trans_detail._item_code].ToString().Trim();
                            if (this._icInventory.Rows.Count > 0)
                            {
                                DataRow[] productRows = this._icInventory.Select(_g.d.ic_inventory._code + " = '" + code + "'");
                                if (productRows.Length != 0)
                                {
                                    switch(accountCode.ToUpper())
                                    {
                                        case "&ACC1&":
                                        accountCodeFound = productRows[0][_g.d.ic_inventory._account_code_1].ToString().Trim();
                                        // An empty inventory account falls back to overCode. For
                                        // example, with "&ACC2&,4100" and an empty account_code_2,
                                        // the line is booked to 4100.
                                        if (accountCodeFound.Length == 0)
                                        {
                                            accountCodeFound = overCode;
                                        }
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString());
                                        break;
                                        case "&ACC2&":
                                        accountCodeFound = productRows[0][_g.d.ic_inventory._account_code_2].ToString().Trim();
                                        if (accountCodeFound.Length == 0)
                                        {
                                            accountCodeFound = overCode;
                                        }
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString());
                                        break;
                                        case "&ACC3&":
                                        accountCodeFound = productRows[0][_g.d.ic_inventory._account_code_3].ToString().Trim();
                                        if (accountCodeFound.Length == 0)
                                        {
                                            accountCodeFound = overCode;
                                        }
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString());
                                        break;
                                        case "&ACC4&":
                                        accountCodeFound = productRows[0][_g.d.ic_inventory._account_code_4].ToString().Trim();
                                        if (accountCodeFound.Length == 0)
                                        {
                                            accountCodeFound = overCode;
                                        }
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString());
                                        break;
                                    }
                                }
                            }
                            // This is reached when no account was found: the item is missing, the
                            // placeholder is unknown, or both the inventory account and overCode
                            // are empty. The code "blank" keeps the row past the account check and
                            // puts the item code into the description. A line is added only if the
                            // amount was set, which happens just in the last of those situations;
                            // in the others, amount is still 0 and only match is affected.
                            if (accountCodeFound.Length == 0)
                            {
                                accountCodeFound = "blank";
                                nowDescription = code;
                            }
                            break;
                        }
                        case _accountDetailType.สินค้า_ต้นทุน:
                        {
                            // Product cost lines use the same lookup and fallback as price lines.
                            // &ACC1& and &ACC2& book sum_of_cost, while &ACC3& and &ACC4& book
                            // sum_amount_exclude_vat.
                            code = row[_g.d.ic_trans_detail._item_code].ToString().Trim();
                            if (this._icInventory.Rows.Count > 0)
                            {
                                DataRow[] productRows = this._icInventory.Select(_g.d.ic_inventory._code + " = '" + code + "'");
                                if (productRows.Length != 0)
                                {
                                    switch(accountCode.ToUpper())
                                    {
                                        case "&ACC1&":
                                        accountCodeFound = productRows[0][_g.d.ic_inventory._account_code_1].ToString().Trim();
                                        if (accountCodeFound.Length == 0)
                                        {
                                            accountCodeFound = overCode;
                                        }
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_of_cost].ToString());
                                        break;
                                        case "&ACC2&":
                                        accountCodeFound = productRows[0][_g.d.ic_inventory._account_code_2].ToString().Trim();
                                        if (accountCodeFound.Length == 0)
                                        {
                                            accountCodeFound = overCode;
                                        }
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_of_cost].ToString());
                                        break;
                                        case "&ACC3&":
                                        accountCodeFound = productRows[0][_g.d.ic_inventory._account_code_3].ToString().Trim();
                                        if (accountCodeFound.Length == 0)
                                        {
                                            accountCodeFound = overCode;
                                        }
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString());
                                        break;
                                        case "&ACC4&":
                                        accountCodeFound = productRows[0][_g.d.ic_inventory._account_code_4].ToString().Trim();
                                        if (accountCodeFound.Length == 0)
                                        {
                                            accountCodeFound = overCode;
                                        }
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString());
                                        break;
                                    }
                                }
                            }
                            // Same "blank" handling as the price case: the item code becomes the
                            // description whenever no account resolves.
                            if (accountCodeFound.Length == 0)
                            {
                                accountCodeFound = "blank";
                                nowDescription = code;
                            }
                            break;
                        }
                        case _accountDetailType.เงินสดย่อย:
                        {
                            // Petty-cash rows are keyed by the trans_number column, while the next
                            // case keys _pettyCash by pass_book_code. Both resolve only &ACC& to
                            // the petty-cash chart account.
                            code = row[_g.d.cb_trans_detail._trans_number].ToString().Trim();
                            if (this._pettyCash.Rows.Count > 0)
                            {
                                DataRow[] pettyCashRows = this._pettyCash.Select(_g.d.cb_petty_cash._code + " = '" + code + "'");
                                if (accountCode.ToUpper() == "&ACC&" && pettyCashRows.Length != 0 && pettyCashRows.Length != 0)
                                {
                                    accountCodeFound = pettyCashRows[0][_g.d.cb_petty_cash._chart_of_account].ToString().Trim();
                                    amount = MyLib._myGlobal._decimalPhase(row[_g.d.cb_trans_detail._amount].ToString());
                                }
                            }
                            break;
                        }
                        case _accountDetailType.รายวันเงินสดย่อย:
                        {
                            code = row[_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._pettyCash.Rows.Count > 0)
                            {
                                DataRow[] pettyCashRows = this._pettyCash.Select(_g.d.cb_petty_cash._code + " = '" + code + "'");
                                if (accountCode.ToUpper() == "&ACC&" && pettyCashRows.Length != 0 && pettyCashRows.Length != 0)
                                {
                                    accountCodeFound = pettyCashRows[0][_g.d.cb_petty_cash._chart_of_account].ToString().Trim();
                                    amount = MyLib._myGlobal._decimalPhase(row[_g.d.cb_trans_detail._amount].ToString());
                                }
                            }
                            break;
                        }
                        case _accountDetailType.ธนาคาร:
                        {
                            // Plain bank rows resolve exactly like the cheque-paid-in-advance
                            // case: pass book by pass_book_code, account 1 or 2, and the
                            // cb_trans_detail amount.
                            code = row[_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0)
                            {
                                DataRow[] passBookRows = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                switch(accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                    if (passBookRows.Length != 0 && passBookRows.Length != 0)
                                    {
                                        accountCodeFound = passBookRows[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.cb_trans_detail._amount].ToString());
                                    }
                                    break;
                                    case "&ACCBANK2&":
                                    if (passBookRows.Length != 0)
                                    {
                                        accountCodeFound = passBookRows[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.cb_trans_detail._amount].ToString());
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                        case _accountDetailType.ธนาคาร_เช็ครับคืน:
                        {
                            // The returned-cheque amount adds sum_amount and sum_of_cost; for
                            // example, 5000 and 150 give 5150. It is computed before the lookup,
                            // so the sum is read even when no pass book matches.
                            decimal upDownAmount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_amount].ToString()) + MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_of_cost].ToString());
                            code = row[_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0)
                            {
                                DataRow[] passBookRows = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                switch(accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                    if (passBookRows.Length != 0 && passBookRows.Length != 0)
                                    {
                                        accountCodeFound = passBookRows[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                        amount = upDownAmount;
                                        break;
                                    }
                                    break;
                                    case "&ACCBANK2&":
                                    if (passBookRows.Length != 0)
                                    {
                                        accountCodeFound = passBookRows[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                        amount = upDownAmount;
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                        case _accountDetailType.เช็ครับ:
                        {
                            code = row[_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0)
                            {
                                DataRow[] passBookRows = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                // Two lookups are made. &ACCBANK1& takes account 1 of the pass
                                // book whose code equals the row's trans_number, and &ACCBANK2&
                                // takes account 2 of the pass book named by pass_book_code.
                                DataRow[] transNumberPassBookRows = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + row[_g.d.cb_trans_detail._trans_number].ToString().Trim() + "'");
                                switch(accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                    if (transNumberPassBookRows.Length != 0 && transNumberPassBookRows.Length != 0)
                                    {
                                        accountCodeFound = transNumberPassBookRows[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.cb_trans_detail._amount].ToString());
                                    }
                                    break;
                                    case "&ACCBANK2&":
                                    if (passBookRows.Length != 0)
                                    {
                                        accountCodeFound = passBookRows[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.cb_trans_detail._amount].ToString());
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                        case _accountDetailType.เช็คจ่าย:
                        {
                            code = row[_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0)
                            {
                                DataRow[] passBookRows = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                // Same two-key lookup as the cheque-received case: trans_number
                                // for account 1 and pass_book_code for account 2.
                                DataRow[] transNumberPassBookRows = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + row[_g.d.cb_trans_detail._trans_number].ToString().Trim() + "'");
                                switch(accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                    if (transNumberPassBookRows.Length != 0 && transNumberPassBookRows.Length != 0)
                                    {
                                        accountCodeFound = transNumberPassBookRows[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.cb_trans_detail._amount].ToString());
                                    }
                                    break;
                                    case "&ACCBANK2&":
                                    if (passBookRows.Length != 0)
                                    {
                                        accountCodeFound = passBookRows[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                        amount = MyLib._myGlobal._decimalPhase(row[_g.d.cb_trans_detail._amount].ToString());
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    // A row counts as matched when it resolved an account or has a non-empty
                    // remark. A remark alone sets match, even though the empty account later stops
                    // any line from being added.
                    if (accountCodeFound.Length > 0 || row[_g.d.cb_trans_detail._remark].ToString().Trim().Length > 0)
                    {
                        DataRow[] findRow;
                        match = true;
                        decimal debit = 0.0m;
                        decimal credit = 0.0m;
                        string nowCodeName = "";
                        // The account's display name is its chart-of-accounts name_1. It stays
                        // empty when the code, including "blank", is not in _chatOfAccount.
                        if ((findRow = this._chatOfAccount.Select("code='" + accountCodeFound.Trim() + "'")).Length != 0)
                        {
                            nowCodeName = findRow[0][_g.d.gl_chart_of_account._name_1].ToString();
                        }
                        string descripName = nowDescription;
                        try
                        {
                            // &ACC_NAME& becomes the account name only when the company's GL
                            // transaction type is 0; any other type just removes the token. Any
                            // exception here is swallowed, and the description keeps its earlier
                            // value.
                            descripName = descripName.Replace("&ACC_NAME&", _g.g._companyProfile._gl_trans_type == 0 ? nowCodeName : "");
                        }
                        catch
                        {
                        }
                        // The document-level remark and the row remark are joined with one space.
                        // For example, an empty _transRemark and the remark "paid" give " paid",
                        // which the loop below turns into "paid".
                        StringBuilder arRemark = new StringBuilder(_transRemark.Trim() + " " + row[_g.d.cb_trans_detail._remark].ToString());
                        // Only leading spaces are removed, so an empty header remark leaves no gap
                        // at the start. Trailing spaces from the row remark are kept.
                        while (arRemark.Length > 0 && arRemark[0] == ' ')
                        {
                            arRemark.Remove(0, 1);
                        }
                        descripName = descripName.Replace("&REMARK&", arRemark.ToString());
                        // The customer, AP and AR code and name tokens all receive the same
                        // custCode and custName, so one template works for either side of the
                        // ledger.
                        descripName = descripName.Replace("&CUST_CODE&", custCode);
                        descripName = descripName.Replace("&CUST_NAME&", custName);
                        descripName = descripName.Replace("&AP_CODE&", custCode);
                        descripName = descripName.Replace("&AP_NAME&", custName);
                        descripName = descripName.Replace("&AR_CODE&", custCode);
                        descripName = descripName.Replace("&AR_NAME&", custName);
                        // The whole amount goes to a single side, chosen by isDebit; the other
                        // side stays 0.
                        if (isDebit)
                        {
                            debit = amount;
                        }
                        else
                        {
                            credit = amount;
                        }
                        // No split line is added when the account is empty or the amount is zero.
                        // A row can therefore set match without adding anything to glTemp.
                        if (accountCodeFound.Trim().Length > 0 && (debit != 0.0m || credit != 0.0m))
                        {
                            // distType picks the target list: แผนก sends lines to
                            // _glDepartmentDetail (the final else), โครงการ to _glProjectDetail,
                            // and การจัดสรร to _glAllocateDetail. Any other value adds nothing.
                            if (distType != _accountDistType.แผนก)
                            {
                                if (distType != _accountDistType.โครงการ)
                                {
                                    if (distType == _accountDistType.การจัดสรร)
                                    {
                                        // Allocation split rows are matched by flag, document
                                        // number, doc_line_number equal to this row's line_number,
                                        // and extraWhere. The same depaermentTransDetailTable
                                        // parameter must hold allocation columns for this branch,
                                        // project columns for the next, and department columns for
                                        // the last.
                                        DataRow[] allocateDetailRows = (depaermentTransDetailTable.Rows.Count == 0) ? null : depaermentTransDetailTable.Select(_g.d.ic_trans_detail_allocate._trans_flag + " = " + _g.g._transFlagGlobal._transFlag(transFlagCompare).ToString() + " and " + _g.d.ic_trans_detail_allocate._doc_no + " = '" + docNo + "' and " + _g.d.ic_trans_detail_allocate._doc_line_number + " = " + row[_g.d.ic_trans_detail._line_number].ToString() + " " + extraWhere);
                                        // Because && binds tighter than ||, this reads as "split
                                        // rows exist, or departmentcode is given".
                                        if (allocateDetailRows != null && allocateDetailRows.Length != 0 || departmentcode.Length > 0)
                                        {
                                            // Stored split rows take priority. departmentcode is
                                            // used only when the line has no split rows.
                                            if (allocateDetailRows != null && allocateDetailRows.Length != 0)
                                            {
                                                for (int l = 0; l < allocateDetailRows.Length; l++)
                                                {
                                                    // Ratio and amount are copied from each split row as
                                                    // stored. They are not recomputed from the resolved
                                                    // amount, and their total is not checked against it.
                                                    decimal ratio = MyLib._myGlobal._decimalPhase(allocateDetailRows[l][_g.d.ic_trans_detail_allocate._ratio].ToString());
                                                    decimal splitAmount = MyLib._myGlobal._decimalPhase(allocateDetailRows[l][_g.d.ic_trans_detail_allocate._amount].ToString());
                                                    string allocateCode = allocateDetailRows[l][_g.d.ic_trans_detail_allocate._allocate_code].ToString();
                                                    string allocateName = "";
                                                    // A missing allocation code leaves the name empty,
                                                    // but the line is still added.
                                                    DataRow[] allocateRows = this._allocateTable.Select(_g.d.erp_allocate_list._code + "='" + allocateCode + "'");
                                                    if (allocateRows.Length != 0)
                                                    {
                                                        allocateName = allocateRows[0][_g.d.erp_allocate_list._name_1].ToString();
                                                    }
                                                    _glDetailOtherStruct newGLItem = new _glDetailOtherStruct();
                                                    newGLItem._accountCode = accountCodeFound;
                                                    newGLItem._accountName = nowCodeName;
                                                    newGLItem._code = allocateCode;
                                                    newGLItem._name_1 = allocateName;
                                                    newGLItem._accountDescription = descripName;
                                                    // 0 marks a debit and 1 marks a credit.
                                                    newGLItem._debitOrCredit = (isDebit ? 0 : 1);
                                                    // Allocation and project lines take the instance's
                                                    // _lineNumber minus one, so _lineNumber must be set
                                                    // before the call. Department lines below use the
                                                    // row's position instead.
                                                    newGLItem._lineNumber = this._lineNumber - 1;
                                                    newGLItem._percent = ratio;
                                                    newGLItem._amount = splitAmount;
                                                    // The sort key puts debits before credits and then
                                                    // orders by account code; for example, "01100" sorts
                                                    // before "14100".
                                                    newGLItem._sortStr = (isDebit ? "0" : "1") + accountCodeFound;
                                                    // Each added line takes the next detail number and
                                                    // advances the counter, so numbers run 1, 2, 3 and
                                                    // so on across every row of this call.
                                                    newGLItem._lineNumberDetail = this._lineNumberDepartment;
                                                    this._lineNumberDepartment++;
                                                    glTemp._glAllocateDetail.Add(newGLItem);
                                                }
                                            }
                                            else if (departmentcode.Length > 0)
                                            {
                                                string allocateName = "";
                                                // Without stored splits, departmentcode is treated
                                                // as an allocation code. A single line is built
                                                // carrying 100 percent of the resolved amount.
                                                DataRow[] allocateRows = this._allocateTable.Select(_g.d.erp_allocate_list._code + "='" + departmentcode + "' ");
                                                if (allocateRows.Length != 0)
                                                {
                                                    allocateName = allocateRows[0][_g.d.erp_allocate_list._name_1].ToString();
                                                }
                                                _glDetailOtherStruct newGLItem = new _glDetailOtherStruct();
                                                newGLItem._accountCode = accountCodeFound;
                                                newGLItem._accountName = nowCodeName;
                                                newGLItem._code = departmentcode;
                                                newGLItem._name_1 = allocateName;
                                                newGLItem._accountDescription = descripName;
                                                newGLItem._debitOrCredit = (isDebit ? 0 : 1);
                                                newGLItem._lineNumber = this._lineNumber - 1;
                                                newGLItem._percent = 100.0m;
                                                newGLItem._amount = amount;
                                                newGLItem._sortStr = (isDebit ? "0" : "1") + accountCodeFound;
                                                newGLItem._lineNumberDetail = this._lineNumberDepartment;
                                                this._lineNumberDepartment++;
                                                glTemp._glAllocateDetail.Add(newGLItem);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Project splits follow the same rules as allocation splits,
                                    // but match on the project detail columns and look names up in
                                    // _projectTable.
                                    DataRow[] projectDetailRows = (depaermentTransDetailTable.Rows.Count == 0) ? null : depaermentTransDetailTable.Select(_g.d.ic_trans_detail_project._trans_flag + " = " + _g.g._transFlagGlobal._transFlag(transFlagCompare).ToString() + " and " + _g.d.ic_trans_detail_project._doc_no + " = '" + docNo + "' and " + _g.d.ic_trans_detail_project._doc_line_number + " = " + row[_g.d.ic_trans_detail._line_number].ToString() + " " + extraWhere);
                                    if (projectDetailRows != null && projectDetailRows.Length != 0 || departmentcode.Length > 0)
                                    {
                                        if (projectDetailRows != null && projectDetailRows.Length != 0)
                                        {
                                            for (int m = 0; m < projectDetailRows.Length; m++)
                                            {
                                                decimal ratio = MyLib._myGlobal._decimalPhase(projectDetailRows[m][_g.d.ic_trans_detail_project._ratio].ToString());
                                                decimal splitAmount = MyLib._myGlobal._decimalPhase(projectDetailRows[m][_g.d.ic_trans_detail_project._amount].ToString());
                                                string projectCode = projectDetailRows[m][_g.d.ic_trans_detail_project._project_code].ToString();
                                                string projectName = "";
                                                DataRow[] projectRows = this._projectTable.Select(_g.d.erp_project_list._code + "='" + projectCode + "'");
                                                if (projectRows.Length != 0)
                                                {
                                                    projectName = projectRows[0][_g.d.erp_project_list._name_1].ToString();
                                                }
                                                _glDetailOtherStruct newGLItem = new _glDetailOtherStruct();
                                                newGLItem._accountCode = accountCodeFound;
                                                newGLItem._accountName = nowCodeName;
                                                newGLItem._code = projectCode;
                                                newGLItem._name_1 = projectName;
                                                newGLItem._accountDescription = descripName;
                                                newGLItem._debitOrCredit = (isDebit ? 0 : 1);
                                                newGLItem._lineNumber = this._lineNumber - 1;
                                                newGLItem._percent = ratio;
                                                newGLItem._amount = splitAmount;
                                                newGLItem._sortStr = (isDebit ? "0" : "1") + accountCodeFound;
                                                newGLItem._lineNumberDetail = this._lineNumberDepartment;
                                                this._lineNumberDepartment++;
                                                glTemp._glProjectDetail.Add(newGLItem);
                                            }
                                        }
                                        else if (departmentcode.Length > 0)
                                        {
                                            string projectName = "";
                                            // Without stored project splits, departmentcode is
                                            // used as a project code and receives the full amount
                                            // at 100 percent.
                                            DataRow[] projectRows = this._projectTable.Select(_g.d.erp_project_list._code + "='" + departmentcode + "' ");
                                            if (projectRows.Length != 0)
                                            {
                                                projectName = projectRows[0][_g.d.erp_project_list._name_1].ToString();
                                            }
                                            _glDetailOtherStruct newGLItem = new _glDetailOtherStruct();
                                            newGLItem._accountCode = accountCodeFound;
                                            newGLItem._accountName = nowCodeName;
                                            newGLItem._code = departmentcode;
                                            newGLItem._name_1 = projectName;
                                            newGLItem._accountDescription = descripName;
                                            newGLItem._debitOrCredit = (isDebit ? 0 : 1);
                                            newGLItem._lineNumber = this._lineNumber - 1;
                                            newGLItem._percent = 100.0m;
                                            newGLItem._amount = amount;
                                            newGLItem._sortStr = (isDebit ? "0" : "1") + accountCodeFound;
                                            newGLItem._lineNumberDetail = this._lineNumberDepartment;
                                            this._lineNumberDepartment++;
                                            glTemp._glProjectDetail.Add(newGLItem);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Department splits match on the department detail columns and
                                // look names up in _departmentTable.
                                DataRow[] departmentDetailRows = (depaermentTransDetailTable.Rows.Count == 0) ? null : depaermentTransDetailTable.Select(_g.d.ic_trans_detail_department._trans_flag + " = " + _g.g._transFlagGlobal._transFlag(transFlagCompare).ToString() + " and " + _g.d.ic_trans_detail_department._doc_no + " = '" + docNo + "' and " + _g.d.ic_trans_detail_department._doc_line_number + " = " + row[_g.d.ic_trans_detail._line_number].ToString() + " " + extraWhere);
                                if (departmentDetailRows != null && departmentDetailRows.Length != 0 || departmentcode.Length > 0)
                                {
                                    if (departmentDetailRows != null && departmentDetailRows.Length != 0)
                                    {
                                        for (int k = 0; k < departmentDetailRows.Length; k++)
                                        {
                                            decimal ratio = MyLib._myGlobal._decimalPhase(departmentDetailRows[k][_g.d.ic_trans_detail_department._ratio].ToString());
                                            decimal splitAmount = MyLib._myGlobal._decimalPhase(departmentDetailRows[k][_g.d.ic_trans_detail_department._amount].ToString());
                                            string detailDepartmentCode = departmentDetailRows[k][_g.d.ic_trans_detail_department._department_code].ToString();
                                            string departmentName = "";
                                            DataRow[] departmentRows = this._departmentTable.Select(_g.d.erp_department_list._code + "='" + detailDepartmentCode + "'");
                                            if (departmentRows.Length != 0)
                                            {
                                                departmentName = departmentRows[0][_g.d.erp_department_list._name_1].ToString();
                                            }
                                            _glDetailOtherStruct newGLItem = new _glDetailOtherStruct();
                                            newGLItem._accountCode = accountCodeFound;
                                            newGLItem._accountName = nowCodeName;
                                            newGLItem._code = detailDepartmentCode;
                                            newGLItem._name_1 = departmentName;
                                            newGLItem._accountDescription = descripName;
                                            newGLItem._debitOrCredit = (isDebit ? 0 : 1);
                                            // Department lines carry i + 1, the one-based position
                                            // of this row among the selected rows; for example,
                                            // the third matching row gives 3.
                                            newGLItem._lineNumber = i + 1;
                                            newGLItem._percent = ratio;
                                            newGLItem._amount = splitAmount;
                                            newGLItem._sortStr = (isDebit ? "0" : "1") + accountCodeFound;
                                            newGLItem._lineNumberDetail = this._lineNumberDepartment;
                                            this._lineNumberDepartment++;
                                            glTemp._glDepartmentDetail.Add(newGLItem);
                                        }
                                    }
                                    else if (departmentcode.Length > 0)
                                    {
                                        string departmentName = "";
                                        // Without stored department splits, the single line goes
                                        // to departmentcode with the whole amount at 100 percent.
                                        DataRow[] departmentRows = this._departmentTable.Select(_g.d.erp_department_list._code + "='" + departmentcode + "' ");
                                        if (departmentRows.Length != 0)
                                        {
                                            departmentName = departmentRows[0][_g.d.erp_department_list._name_1].ToString();
                                        }
                                        _glDetailOtherStruct newGLItem = new _glDetailOtherStruct();
                                        newGLItem._accountCode = accountCodeFound;
                                        newGLItem._accountName = nowCodeName;
                                        newGLItem._code = departmentcode;
                                        newGLItem._name_1 = departmentName;
                                        newGLItem._accountDescription = descripName;
                                        newGLItem._debitOrCredit = (isDebit ? 0 : 1);
                                        newGLItem._lineNumber = i + 1;
                                        newGLItem._percent = 100.0m;
                                        newGLItem._amount = amount;
                                        newGLItem._sortStr = (isDebit ? "0" : "1") + accountCodeFound;
                                        newGLItem._lineNumberDetail = this._lineNumberDepartment;
                                        this._lineNumberDepartment++;
                                        glTemp._glDepartmentDetail.Add(newGLItem);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // False here means no row resolved an account or carried a remark, even though the
            // document had matching detail rows.
            if (!match)
            {
                return false;
            }
            return true;
        }
    }
}
