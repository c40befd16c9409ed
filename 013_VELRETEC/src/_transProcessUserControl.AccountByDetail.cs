/*
 * Turns the detail rows of one document into journal lines: rows are picked from icTransDetail by
 * transaction flag and document number, and each row's account and amount are resolved by
 * accountType against master tables the control holds. The account name comes from the chart of
 * accounts. Each stored line is appended to glTemp, takes the next value of the shared
 * _lineNumber, adds to _sumDebit and _sumCredit and is handed to processDist. The master tables
 * and _transRemark are read, not loaded, so they must be filled before the call. The counters and
 * totals carry over between calls, and a final pass may merge lines in glTemp.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using MyLib;

namespace VELRETEC {
    public partial class _transProcessUserControl : UserControl {
        /// <summary>
        /// Builds journal lines in glTemp from the detail rows of one document and returns true
        /// when at least one row matched. accountCode is a template such as "&amp;ACCBANK1&amp;" or
        /// "&amp;ACC2&amp;", optionally followed by ",fallbackCode". isDebit decides which side
        /// every line from this call lands on.
        /// </summary>
        private bool _accountByDetail(_accountDetailType accountType, DataTable icTransDetail, string docNo, string accountCode, _g.g._transControlTypeEnum transFlagCompare, _glStruct glTemp, string accountDescription, bool isDebit, string custCode, string custName, string extraWhere) {
            // branchCode lives for the whole call, not for each row. Because accountType is fixed
            // for the call, every row runs the same case. Only other-expense calls ever fill it,
            // and each of their rows overwrites it with its own branch.
            string branchCode = "";
            // Spaces are stripped first, so "&ACC1& , 1100" is handled the same as "&ACC1&,1100".
            accountCode = accountCode.Replace(" ", "");
            // A template with no '&' placeholder, or an empty detail table, produces nothing and
            // returns false before any row is read.
            if (accountCode.IndexOf("&") == -1 || icTransDetail.Rows.Count == 0)
                return false;
            // overCode stays empty when the template has no comma. A missing account then ends as
            // the "blank" code for products, assets and wallets, while the other types are left
            // with no account.
            string overCode = "";
            // The text after the comma becomes overCode. Products, assets, the wallet, advance
            // receipts and cards use it as the account when their master record has no account
            // code. Only the first two comma parts are used.
            if (accountCode.IndexOf(',') != -1) {
                // Example: "&ACC2&,5100" gives accountCode "&ACC2&" and overCode "5100". "&ACC2&,"
                // gives an empty overCode, and "&ACC2&,5100,5200" drops "5200".
                string[] name = accountCode.Split(',');
                accountCode = name[0];
                overCode = name[1];
            }
            // match becomes true on the first row that yields an account or a remark and never
            // goes back to false. It is the only value the method returns.
            bool match = false;
            // Rows are filtered by transaction flag and document number. extraWhere is appended
            // verbatim, so it must be empty or begin with " and ...". The doc_type checks further
            // down also compare against this exact text.
            DataRow[] foundRow = icTransDetail.Rows.Count == 0 ? null : icTransDetail.Select(_g.d.ic_trans_detail._trans_flag + " = '" + _g.g._transFlagGlobal._transFlag(transFlagCompare) + "' and " + _g.d.ic_trans_detail._doc_no + " = '" + docNo + "' " + extraWhere);
            // When no row passes the filter, the loop is skipped and match stays false. The merge
            // pass at the end still runs over whatever glTemp already holds.
            if (foundRow != null && foundRow.Length > 0) {
                // Rows are handled one at a time in the order Select returns them. Each row adds
                // at most one journal line of its own before processDist is called for it.
                for (int i = 0; i < foundRow.Length; i++) {
                    // These values are reset for every row, so an account, amount or item found
                    // for one row never carries into the next. nowDescription restarts from the
                    // caller's template each time because the placeholders are replaced into it
                    // further down.
                    string nowCode = "";
                    string nowDescription = accountDescription;
                    decimal nowAmount = 0.0M;
                    string itemCode = "";
                    string itemName = "";
                    // The detail line number is passed to processDist as the group, so
                    // distribution lines can be tied back to this detail line.
                    int currentGroup = _myGlobal._intPhase(foundRow[i][_g.d.ic_trans_detail._line_number].ToString());
                    // Asset rows look up the asset master by this untrimmed item code. Wallet rows
                    // fall back to it as the description.
                    string itemCodeTemp = foundRow[i][_g.d.ic_trans_detail._item_code].ToString();
                    // Only the case for accountType runs. A type without a case here leaves
                    // nowCode empty, so such a row can still set match through its remark but
                    // never produces a journal line.
                    switch (accountType) {
                        // The pass book is found by the row's pass_book_code. If it is missing, or
                        // the template is neither &ACCBANK1& nor &ACCBANK2&, nowCode stays empty
                        // and no line is written for the row.
                        case _accountDetailType.ธนาคาร_โอนเงินระหว่างธนาคาร_ออก:
                            // code and row are declared inside this case, but C# scopes them to
                            // the whole switch block. That is why later cases assign them without
                            // declaring them again, and each case sets them before reading them.
                            string code = foundRow[i]["pass_book_code"].ToString().Trim();
                            DataRow[] row = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                            // Only the first matching master row is used, here and in every other
                            // lookup in this method.
                            if (row.Length > 0) {
                                // An outgoing transfer posts the transfer plus the fee, e.g. 1000
                                // + 25 = 1025. An incoming transfer posts the transfer amount
                                // only.
                                decimal amount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._transfer_amount].ToString()) + _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._fee_amount].ToString());
                                // The template is upper-cased before matching, so "&accbank1&"
                                // selects the same pass-book column.
                                switch (accountCode.ToUpper()) {
                                    case "&ACCBANK1&":
                                        // Unlike most other cases, the two transfer cases also
                                        // upper-case the account code taken from the pass book.
                                        nowCode = row[0][_g.d.erp_pass_book._account_code_1].ToString().Trim().ToUpper();
                                        nowAmount = amount;
                                        break;
                                    case "&ACCBANK2&":
                                        nowCode = row[0][_g.d.erp_pass_book._account_code_2].ToString().Trim().ToUpper();
                                        nowAmount = amount;
                                        break;
                                }
                            }
                            break;
                        // The pass-book lookup is the same as in the outgoing case, and only the
                        // amount differs. A transfer of 1000 with a fee of 25 posts 1000 here.
                        case _accountDetailType.ธนาคาร_โอนเงินระหว่างธนาคาร_เข้า:
                            code = foundRow[i]["pass_book_code"].ToString().Trim();
                            row = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                            if (row.Length > 0) {
                                switch (accountCode.ToUpper()) {
                                    case "&ACCBANK1&":
                                        nowCode = row[0][_g.d.erp_pass_book._account_code_1].ToString().Trim().ToUpper();
                                        nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._transfer_amount].ToString());
                                        break;
                                    case "&ACCBANK2&":
                                        nowCode = row[0][_g.d.erp_pass_book._account_code_2].ToString().Trim().ToUpper();
                                        nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._transfer_amount].ToString());
                                        break;
                                }
                            }
                            break;
                        // Card rows are keyed by credit_card_ref, and only the &ACCBANK& template
                        // is recognised. &ACCBANK1& or &ACCBANK2& post nothing for this type.
                        case _accountDetailType.ธนาคาร_บัตรเครดิต:
                            string cardCode = foundRow[i]["credit_card_ref"].ToString().Trim();
                            // When the card table is empty, nothing is posted, not even the
                            // overCode fallback.
                            if (this._creditCardAccount.Rows.Count > 0) {
                                // The card is looked up by erp_credit_type code, and whether it is
                                // found decides which of the two branches below fills the line.
                                row = this._creditCardAccount.Select(_g.d.erp_credit_type._code + " = '" + cardCode + "'");
                                if (accountCode.ToUpper() == "&ACCBANK&") {
                                    if (row.Length > 0) {
                                        nowCode = row[0][_g.d.erp_credit_type._account_code].ToString().Trim();
                                        // Only for the ขาย_44 flag is sum_of_cost added to the
                                        // card amount, e.g. 500 + 10 = 510. Every other flag posts
                                        // sum_amount alone.
                                        nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_amount].ToString()) + ((transFlagCompare == _g.g._transControlTypeEnum.ขาย_44) ? _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_of_cost].ToString()) : 0);
                                    }
                                    else if (overCode.Length > 0) {
                                        // overCode stands in here when the card code is not in the
                                        // table, not when its account is blank. A card that is
                                        // found but has an empty account_code leaves nowCode
                                        // empty, so no line is written.
                                        nowCode = overCode;
                                        nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_amount].ToString()) + ((transFlagCompare == _g.g._transControlTypeEnum.ขาย_44) ? _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_of_cost].ToString()) : 0);
                                    }
                                }
                            }
                            break;
                        // Cheques received in advance are keyed by chq_bank_ref against
                        // _bankIncomeAccount. They take the bank's chq_income_account_code and
                        // accept only the &ACCBANK& template.
                        case _accountDetailType.ธนาคาร_เช็ครับล่วงหน้า:
                            string bankCode = foundRow[i]["chq_bank_ref"].ToString().Trim();
                            // As with cards, an empty master table here and in the cases below
                            // skips the lookup entirely. nowCode stays empty, and only a row
                            // remark can still mark the row as matched.
                            if (this._bankIncomeAccount.Rows.Count > 0) {
                                row = this._bankIncomeAccount.Select(_g.d.erp_bank._code + " = '" + bankCode + "'");
                                if (accountCode.ToUpper() == "&ACCBANK&") {
                                    if (row.Length > 0) {
                                        nowCode = row[0][_g.d.erp_bank._chq_income_account_code].ToString().Trim();
                                        // The base amount is the row's price column, not
                                        // sum_amount or amount as in the other bank cases.
                                        nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._price].ToString());
                                        // With multi-currency on, sum_amount_2 replaces the amount
                                        // only when both values are non-zero. A zero in either one
                                        // keeps the original figure.
                                        if (_g.g._companyProfile._multi_currency) {
                                            decimal amount2 = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._sum_amount_2].ToString());
                                            // Example: price 1000 with sum_amount_2 35 posts 35.
                                            // With sum_amount_2 0 it posts 1000, and with price 0
                                            // it stays 0 whatever sum_amount_2 holds.
                                            if (amount2 != 0 && nowAmount != 0)
                                                nowAmount = amount2;
                                        }
                                    }
                                }
                            }
                            break;
                        // Cheques paid in advance read the amount column and have no
                        // multi-currency step, unlike the received-cheque case above.
                        case _accountDetailType.ธนาคาร_เช็คจ่ายล่วงหน้า:
                            code = foundRow[i][_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0) {
                                row = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                switch (accountCode.ToUpper()) {
                                    case "&ACCBANK1&":
                                        if (row.Length > 0) {
                                            nowCode = row[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (row.Length > 0) {
                                            nowCode = row[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                        }
                                        break;
                                }
                            }
                            break;
                        case _accountDetailType.ค่าใช้จ่ายอื่น:
                            // The expense code normally comes from item_code and is replaced below
                            // for doc_type 11.
                            string expenseCode = foundRow[i][_g.d.ic_trans_detail._item_code].ToString().Trim();
                            // The branch is taken from the row before the expense is looked up. It
                            // is therefore set even when the expense is not found and no line
                            // results.
                            branchCode = foundRow[i][_g.d.ic_trans_detail._branch_code].ToString().Trim();
                            // For doc_type 11 the expense is looked up by pass_book_code instead
                            // of item_code. The amount then comes from amount rather than
                            // sum_amount_exclude_vat.
                            if (extraWhere == "and doc_type='11'" || extraWhere.Trim() == "and doc_type='11'")
                                expenseCode = foundRow[i][_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            // An empty expense table, a missing expense or a template other than
                            // &ACC& leaves nowCode empty. Expenses have no overCode or "blank"
                            // fallback.
                            if (this._otherExpense.Rows.Count > 0) {

                                row = this._otherExpense.Select(_g.d.erp_expenses_list._code + " = '" + expenseCode + "'");

                                if (accountCode.ToUpper() == "&ACC&") {
                                    if (row.Length > 0) {
                                        // The account is the expense list's gl_account_code, as
                                        // written in the master row but trimmed.
                                        nowCode = row[0][_g.d.erp_expenses_list._gl_account_code].ToString().Trim();
                                        if (extraWhere == "and doc_type='11'" || extraWhere.Trim() == "and doc_type='11'")
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                        else
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i]["sum_amount_exclude_vat"].ToString());
                                    }
                                }
                            }
                            break;
                        case _accountDetailType.รายได้อื่น:
                            // Income rows mirror the expense case step for step, except that no
                            // branch code is read. Their lines therefore carry an empty branch.
                            string incomeCode = foundRow[i][_g.d.ic_trans_detail._item_code].ToString().Trim();
                            // For doc_type 12 the income is looked up by pass_book_code, mirroring
                            // the expense rule above.
                            if (extraWhere == "and doc_type='12'" || extraWhere.Trim() == "and doc_type='12'")
                                incomeCode = foundRow[i][_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._otherIncome.Rows.Count > 0) {

                                row = this._otherIncome.Select(_g.d.erp_income_list._code + " = '" + incomeCode + "'");

                                if (accountCode.ToUpper() == "&ACC&") {
                                    if (row.Length > 0) {
                                        // The account is the income list's gl_account_code. An
                                        // income code that is not in the list gives no account and
                                        // no line.
                                        nowCode = row[0][_g.d.erp_income_list._gl_account_code].ToString().Trim();
                                        if (extraWhere == "and doc_type='12'" || extraWhere.Trim() == "and doc_type='12'")
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                        else
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i]["sum_amount_exclude_vat"].ToString());
                                    }
                                }
                            }
                            break;
                        // For price rows, each tag picks the matching account_code_1 to
                        // account_code_4 of the inventory item, and all four post
                        // sum_amount_exclude_vat.
                        case _accountDetailType.สินค้า_ราคา:
                            // The trimmed item code is both the inventory key and, when no account
                            // is found, the line description.
                            string productCode = foundRow[i][_g.d.ic_trans_detail._item_code].ToString().Trim();
                            if (this._icInventory.Rows.Count > 0) {
                                row = this._icInventory.Select(_g.d.ic_inventory._code + " = '" + productCode + "'");
                                if (row.Length > 0) {
                                    // itemCode and itemName come from the inventory master, so
                                    // they are filled whenever the item exists, whatever the
                                    // template.
                                    itemCode = row[0][_g.d.ic_inventory._code].ToString().Trim();
                                    itemName = row[0][_g.d.ic_inventory._name_1].ToString().Trim();
                                    switch (accountCode.ToUpper()) {
                                        case "&ACC1&":
                                            nowCode = row[0][_g.d.ic_inventory._account_code_1].ToString().Trim();
                                            // An empty product account falls back to overCode. If
                                            // that is also empty, the "blank" rule below applies.
                                            if (nowCode.Length == 0)
                                                nowCode = overCode;
                                            // Example: a row with sum_amount_exclude_vat 1070
                                            // posts 1070 to account_code_1, or to overCode if that
                                            // account is blank.
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString());
                                            break;
                                        case "&ACC2&":
                                            nowCode = row[0][_g.d.ic_inventory._account_code_2].ToString().Trim();
                                            if (nowCode.Length == 0)
                                                nowCode = overCode;
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString());
                                            break;
                                        case "&ACC3&":
                                            nowCode = row[0][_g.d.ic_inventory._account_code_3].ToString().Trim();
                                            if (nowCode.Length == 0)
                                                nowCode = overCode;
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString());
                                            break;
                                        case "&ACC4&":
                                            nowCode = row[0][_g.d.ic_inventory._account_code_4].ToString().Trim();
                                            if (nowCode.Length == 0)
                                                nowCode = overCode;
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString());
                                            break;

                                    }
                                }
                            }
                            // When no account was found, "blank" becomes the account code and the
                            // product code replaces the description. The line is then still
                            // recorded when the amount is non-zero, and the missing mapping shows
                            // up in the journal.
                            if (nowCode.Length == 0) {
                                // A template that is not &ACC1& to &ACC4&, such as &ACC&, or an
                                // item missing from inventory, also ends here with "blank" but a
                                // zero amount. The row then sets match but adds no line.
                                nowCode = "blank";
                                nowDescription = productCode;
                            }
                            break;
                        // Cost rows use the same lookups and fallbacks as price rows. Only the
                        // amounts posted for &ACC1& and &ACC2& differ.
                        case _accountDetailType.สินค้า_ต้นทุน:
                            productCode = foundRow[i][_g.d.ic_trans_detail._item_code].ToString().Trim();
                            if (this._icInventory.Rows.Count > 0) {
                                row = this._icInventory.Select(_g.d.ic_inventory._code + " = '" + productCode + "'");
                                if (row.Length > 0) {
                                    // Only product and asset rows set itemCode and itemName. Every
                                    // other type leaves &ITEM_CODE& and &ITEM_NAME& replaced with
                                    // empty text.
                                    itemCode = row[0][_g.d.ic_inventory._code].ToString().Trim();
                                    itemName = row[0][_g.d.ic_inventory._name_1].ToString().Trim();
                                    switch (accountCode.ToUpper()) {
                                        case "&ACC1&":
                                            nowCode = row[0][_g.d.ic_inventory._account_code_1].ToString().Trim();
                                            if (nowCode.Length == 0)
                                                nowCode = overCode;
                                            // &ACC1& and &ACC2& post the cost. &ACC3& and &ACC4&
                                            // post sum_amount_exclude_vat, just as the price
                                            // branch does.
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_of_cost].ToString());
                                            break;
                                        case "&ACC2&":
                                            nowCode = row[0][_g.d.ic_inventory._account_code_2].ToString().Trim();
                                            if (nowCode.Length == 0)
                                                nowCode = overCode;
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_of_cost].ToString());
                                            break;
                                        case "&ACC3&":
                                            nowCode = row[0][_g.d.ic_inventory._account_code_3].ToString().Trim();
                                            if (nowCode.Length == 0)
                                                nowCode = overCode;
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString());
                                            break;
                                        case "&ACC4&":
                                            nowCode = row[0][_g.d.ic_inventory._account_code_4].ToString().Trim();
                                            if (nowCode.Length == 0)
                                                nowCode = overCode;
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString());
                                            break;
                                    }
                                }
                            }
                            // As in the price case, an unknown product or an unrecognised template
                            // ends as "blank" with a zero amount and produces no line.
                            if (nowCode.Length == 0) {
                                nowCode = "blank";
                                nowDescription = productCode;
                            }
                            break;
                        case _accountDetailType.เงินสดย่อย:
                            // Petty cash is looked up by trans_number. The petty-cash journal case
                            // below looks it up by pass_book_code.
                            code = foundRow[i][_g.d.cb_trans_detail._trans_number].ToString().Trim();
                            // Petty-cash rows take the record's chart_of_account and accept only
                            // the &ACC& template.
                            if (this._pettyCash.Rows.Count > 0) {
                                row = this._pettyCash.Select(_g.d.cb_petty_cash._code + " = '" + code + "'");
                                if (accountCode.ToUpper() == "&ACC&") {
                                    if (row.Length > 0) {
                                        nowCode = row[0][_g.d.cb_petty_cash._chart_of_account].ToString().Trim();
                                        // The base amount is the amount column. The multi-currency
                                        // rule below is the same as in the bank cases, so amount
                                        // 500 with sum_amount_2 20 posts 20.
                                        nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                        if (_g.g._companyProfile._multi_currency) {
                                            decimal amount2 = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._sum_amount_2].ToString());
                                            if (amount2 != 0 && nowAmount != 0)
                                                nowAmount = amount2;
                                        }
                                    }
                                }
                            }
                            break;
                        // This case uses the same petty-cash table and account as the one above,
                        // but without the multi-currency replacement.
                        case _accountDetailType.รายวันเงินสดย่อย:
                            code = foundRow[i][_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._pettyCash.Rows.Count > 0) {
                                row = this._pettyCash.Select(_g.d.cb_petty_cash._code + " = '" + code + "'");
                                if (accountCode.ToUpper() == "&ACC&") {
                                    if (row.Length > 0) {
                                        nowCode = row[0][_g.d.cb_petty_cash._chart_of_account].ToString().Trim();
                                        nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                    }
                                }
                            }
                            break;
                        // Bank rows post the amount column to account 1 or 2 of the pass book
                        // named by pass_book_code. With multi-currency on, they follow the
                        // non-zero replacement rule.
                        case _accountDetailType.ธนาคาร:
                            code = foundRow[i][_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0) {
                                row = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                switch (accountCode.ToUpper()) {
                                    case "&ACCBANK1&":
                                        if (row.Length > 0) {
                                            nowCode = row[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                            if (_g.g._companyProfile._multi_currency) {
                                                decimal amount2 = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._sum_amount_2].ToString());
                                                if (amount2 != 0 && nowAmount != 0)
                                                    nowAmount = amount2;
                                            }
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (row.Length > 0) {
                                            nowCode = row[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                            if (_g.g._companyProfile._multi_currency) {
                                                decimal amount2 = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._sum_amount_2].ToString());
                                                if (amount2 != 0 && nowAmount != 0)
                                                    nowAmount = amount2;
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        // Bank fee rows post sum_of_cost as the fee, so a row with a fee of 25
                        // posts 25 to the chosen pass-book account.
                        case _accountDetailType.ธนาคาร_ค่าธรรมเนียม:
                            code = foundRow[i][_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0) {
                                row = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                switch (accountCode.ToUpper()) {
                                    case "&ACCBANK1&":
                                        if (row.Length > 0) {
                                            nowCode = row[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_of_cost].ToString());
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (row.Length > 0) {
                                            nowCode = row[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_of_cost].ToString());
                                        }
                                        break;
                                }
                            }
                            break;
                        // The pass-book lookup is the same as in the fee case. The amount posted
                        // is the net figure computed below.
                        case _accountDetailType.ธนาคาร_หักค่าธรรมเนียม:
                            code = foundRow[i][_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0) {
                                row = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                switch (accountCode.ToUpper()) {
                                    case "&ACCBANK1&":
                                        if (row.Length > 0) {
                                            nowCode = row[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                            // The fee deduction posts the price minus the fee,
                                            // e.g. 1000 - 15 = 985. With multi-currency on,
                                            // sum_amount_2 replaces the price whether or not it is
                                            // zero.
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._price].ToString()) - _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_of_cost].ToString());
                                            if (_g.g._companyProfile._multi_currency) {
                                                // Example with multi-currency on: sum_amount_2 900
                                                // and sum_of_cost 15 post 885, whatever the price
                                                // column holds.
                                                nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_amount_2].ToString()) - _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_of_cost].ToString());
                                            }
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (row.Length > 0) {
                                            nowCode = row[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._price].ToString()) - _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_of_cost].ToString());
                                            if (_g.g._companyProfile._multi_currency) {
                                                nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_amount_2].ToString()) - _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_of_cost].ToString());
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        case _accountDetailType.ธนาคาร_เช็ครับคืน:
                            // A returned cheque includes the fee: sum_amount + sum_of_cost, e.g.
                            // 2000 + 30 = 2030. The next case posts sum_amount alone.
                            decimal upDownAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_amount].ToString()) + _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_of_cost].ToString());
                            // upDownAmount is computed before the pass book is known and is used
                            // only if the lookup succeeds.
                            code = foundRow[i][_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0) {
                                row = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                switch (accountCode.ToUpper()) {
                                    case "&ACCBANK1&":
                                        if (row.Length > 0) {
                                            nowCode = row[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                            nowAmount = upDownAmount;
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (row.Length > 0) {
                                            nowCode = row[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                            nowAmount = upDownAmount;
                                        }
                                        break;
                                }
                            }
                            break;
                        // This case is the same as the previous one except that the fee is left
                        // out. A row of 2000 with a fee of 30 posts 2000.
                        case _accountDetailType.ธนาคาร_เช็ครับคืน_ไม่รวมค่าธรรมเนียม:
                            decimal upDownAmount2 = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_amount].ToString());
                            code = foundRow[i][_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0) {
                                row = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                switch (accountCode.ToUpper()) {
                                    case "&ACCBANK1&":
                                        if (row.Length > 0) {
                                            nowCode = row[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                            nowAmount = upDownAmount2;
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (row.Length > 0) {
                                            nowCode = row[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                            nowAmount = upDownAmount2;
                                        }
                                        break;
                                }
                            }
                            break;
                        // Received cheques post the amount column with no multi-currency step.
                        case _accountDetailType.เช็ครับ:
                            code = foundRow[i][_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0) {
                                DataRow[] row2 = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                // &ACCBANK1& takes account 1 of the pass book named by
                                // trans_number. &ACCBANK2& takes account 2 of the pass book named
                                // by pass_book_code, so the two sides can hit different books.
                                DataRow[] row3 = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + foundRow[i][_g.d.cb_trans_detail._trans_number].ToString().Trim() + "'");
                                switch (accountCode.ToUpper()) {
                                    case "&ACCBANK1&":
                                        if (row3.Length > 0) {
                                            // For &ACCBANK1& the book named by trans_number must
                                            // exist. If only the book named by pass_book_code
                                            // exists, this side gets no account and no line.
                                            nowCode = row3[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (row2.Length > 0) {
                                            nowCode = row2[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                        }
                                        break;
                                }
                            }
                            break;
                        // Issued cheques use the same lookups as received cheques and add the
                        // multi-currency replacement on both sides.
                        case _accountDetailType.เช็คจ่าย:
                            code = foundRow[i][_g.d.cb_trans_detail._pass_book_code].ToString().Trim();
                            if (this._passBook.Rows.Count > 0) {
                                DataRow[] row2 = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                                // The issued-cheque case splits the lookup the same way, by
                                // trans_number for &ACCBANK1& and by pass_book_code for
                                // &ACCBANK2&.
                                DataRow[] row3 = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + foundRow[i][_g.d.cb_trans_detail._trans_number].ToString().Trim() + "'");
                                switch (accountCode.ToUpper()) {
                                    case "&ACCBANK1&":
                                        if (row3.Length > 0) {
                                            nowCode = row3[0][_g.d.erp_pass_book._account_code_1].ToString().Trim();
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                            if (_g.g._companyProfile._multi_currency) {
                                                decimal amount2 = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._sum_amount_2].ToString());
                                                if (amount2 != 0 && nowAmount != 0)
                                                    nowAmount = amount2;
                                            }
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (row2.Length > 0) {
                                            nowCode = row2[0][_g.d.erp_pass_book._account_code_2].ToString().Trim();
                                            nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                            if (_g.g._companyProfile._multi_currency) {
                                                decimal amount2 = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._sum_amount_2].ToString());
                                                if (amount2 != 0 && nowAmount != 0)
                                                    nowAmount = amount2;
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        case _accountDetailType.เงินล่่วงหน้ารับ:
                            // trans_number holds the document number of the referenced advance. It
                            // is read even for templates that are not &ACC&.
                            string docNoAdvance = foundRow[i][_g.d.cb_trans_detail._trans_number].ToString().Trim();
                            // Only the &ACC& template triggers the database query. Any other
                            // template leaves the row without an account.
                            if (accountCode.ToUpper().Equals("&ACC&")) {
                                // The credit account comes from rule 1 of the GL format attached
                                // to the referenced document. Quotes in the document number are
                                // doubled for the SQL literal.
                                string queryGl =
                                    "select " +
                                    _g.d.erp_doc_format_gl._account_code_credit +
                                    " from erp_doc_format_gl " +
                                    "where condition_number= 1 and erp_doc_format_gl.doc_code = (select doc_format_code from ic_trans where doc_no = '" + docNoAdvance.Replace("'", "''") + "')";
                                // The default framework object is used unless a report web-service
                                // URL is configured. In that case the query goes through that
                                // service against the configured database.
                                _myFrameWork _myFrameWorkTemp = new _myFrameWork();
                                if (_g.g._companyProfile._report_webservice_url.Length > 0) {
                                    // The database name is set and the database type resolved on
                                    // this service-backed object before it runs the query below.
                                    _myFrameWorkTemp = new _myFrameWork(_g.g._companyProfile._report_webservice_url, _myGlobal._databaseConfig, _myGlobal._databaseType.MsSql);
                                    _myFrameWorkTemp.databaseName = _myGlobal._databaseName;
                                    _myFrameWorkTemp._findDatabaseType();
                                }
                                // The query runs once for each matching row, so a document with
                                // several advance rows makes one database round trip per row.
                                DataSet glDt = _myFrameWorkTemp._queryShort(queryGl);
                                // Without a format row, nowCode stays empty, so the row is posted
                                // only if it carries a remark, and then without an amount.
                                if (glDt.Tables.Count > 0 && glDt.Tables[0].Rows.Count > 0) {
                                    // When the format has several rule-1 rows, only the first one
                                    // returned is used.
                                    nowCode = glDt.Tables[0].Rows[0][_g.d.erp_doc_format_gl._account_code_credit].ToString().Trim();
                                    if (nowCode.Length == 0)
                                        nowCode = overCode;
                                    nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.cb_trans_detail._amount].ToString());
                                }
                            }
                            break;
                        // Asset purchase rows are matched by the untrimmed item code and accept
                        // only the &ACC& template. They use the asset's account_code, with
                        // overCode as the fallback.
                        case _accountDetailType.สินทรัพย์_ราคาซื้อ:
                            if (this._asset.Rows.Count > 0) {
                                row = this._asset.Select(_g.d.as_asset._code + " = '" + itemCodeTemp + "'");
                                if (row.Length > 0) {
                                    // itemCode and itemName come from the asset master and feed
                                    // only the &ITEM_CODE& and &ITEM_NAME& placeholders.
                                    itemCode = row[0][_g.d.as_asset._code].ToString().Trim();
                                    itemName = row[0][_g.d.as_asset._name_1].ToString().Trim();
                                    if (accountCode.ToUpper() == "&ACC&") {
                                        nowCode = row[0][_g.d.as_asset._account_code].ToString().Trim();
                                        if (nowCode.Length == 0)
                                            nowCode = overCode;
                                        // The purchase price of an asset comes from the detail
                                        // column "charge". Depreciation comes from sum_of_cost.
                                        nowAmount = _myGlobal._decimalPhase(foundRow[i]["charge"].ToString());
                                    }
                                }
                            }
                            // Unlike the product cases, the description here is the item code as
                            // read, not a trimmed copy. An unknown asset or another template gives
                            // "blank" with a zero amount, and so no line.
                            if (nowCode.Length == 0) {
                                nowCode = "blank";
                                nowDescription = itemCodeTemp;
                            }
                            break;
                        // Depreciation rows use the same lookup as purchases but post to
                        // depreciation_sum_account_code.
                        case _accountDetailType.สินทรัพย์_ค่าเสื่อม:
                            if (this._asset.Rows.Count > 0) {
                                row = this._asset.Select(_g.d.as_asset._code + " = '" + itemCodeTemp + "'");
                                if (row.Length > 0) {
                                    itemCode = row[0][_g.d.as_asset._code].ToString().Trim();
                                    itemName = row[0][_g.d.as_asset._name_1].ToString().Trim();
                                    if (accountCode.ToUpper() == "&ACC&") {
                                        nowCode = row[0][_g.d.as_asset._depreciation_sum_account_code].ToString().Trim();
                                        if (nowCode.Length == 0)
                                            nowCode = overCode;
                                        nowAmount = _myGlobal._decimalPhase(foundRow[i][_g.d.ic_trans_detail._sum_of_cost].ToString());
                                    }
                                }
                            }
                            if (nowCode.Length == 0) {
                                nowCode = "blank";
                                nowDescription = itemCodeTemp;
                            }
                            break;
                        // Wallet rows are looked up in _wallet and accept only the &ACC& template.
                        // They use the wallet's account_code, with overCode as the fallback.
                        case _accountDetailType.Wallet:
                            if (this._wallet.Rows.Count > 0) {
                                // The wallet code is read from credit_card_ref, the same column
                                // the card case uses.
                                string walletCode = foundRow[i]["credit_card_ref"].ToString().Trim();
                                row = this._wallet.Select(_g.d.erp_wallet_list._code + " = '" + walletCode + "'");
                                if (row.Length > 0) {
                                    // The wallet's code and name fill the &ITEM_CODE& and
                                    // &ITEM_NAME& placeholders, as product and asset codes do.
                                    itemCode = row[0][_g.d.erp_wallet_list._code].ToString().Trim();
                                    itemName = row[0][_g.d.erp_wallet_list._name_1].ToString().Trim();
                                    if (accountCode.ToUpper() == "&ACC&") {
                                        nowCode = row[0][_g.d.erp_wallet_list._account_code].ToString().Trim();
                                        if (nowCode.Length == 0)
                                            nowCode = overCode;
                                        // The amount comes from the detail column named amount, so
                                        // a wallet payment of 300 posts 300.
                                        nowAmount = _myGlobal._decimalPhase(foundRow[i]["amount"].ToString());
                                    }
                                }
                            }
                            // When the wallet table is empty or the wallet is unknown, the row
                            // still ends as "blank" with the untrimmed item code as its
                            // description. With a zero amount, no line is stored.
                            if (nowCode.Length == 0) {
                                nowCode = "blank";
                                nowDescription = itemCodeTemp;
                            }
                            break;
                    }
                    // A row counts as matched when it has an account or a remark. match can
                    // therefore be true even when no journal line is added, for example for a zero
                    // amount or an empty code.
                    if (nowCode.Length > 0 || foundRow[i][_g.d.cb_trans_detail._remark].ToString().Trim().Length > 0) {
                        match = true;
                        // Both sides start at zero, and only the side chosen by isDebit receives
                        // nowAmount. Each stored line is therefore one-sided until merging.
                        decimal debit = 0.0M;
                        decimal credit = 0.0M;
                        // A new line struct is made for each row. It is added to glTemp only if it
                        // passes both checks below.
                        _glDetailStruct g = new _glDetailStruct();
                        // หาชื่อของ Chart of account
                        string nowCodeName = "";
                        // The account name is empty when the code, including "blank", is not in
                        // the chart of accounts.
                        DataRow[] findRow = this._chatOfAccount.Select("code='" + nowCode.Trim() + "'");
                        // Only the first chart row found supplies the name.
                        if (findRow.Length > 0) {
                            nowCodeName = findRow[0][_g.d.gl_chart_of_account._name_1].ToString();
                        }
                        g._accountCode = nowCode;
                        // descripName starts from this row's description, which is the caller's
                        // template or, for a "blank" line, the item code. In the second case the
                        // placeholders below act only on the item code text.
                        string descripName = nowDescription;
                        // The account, item code and item name placeholders are filled only when
                        // gl_trans_type is 0. Otherwise they are replaced with empty text, so the
                        // description stays the same for lines that may be merged below.
                        try {
                            // Example with gl_trans_type 0: "Sales &ACC_NAME&" with an account
                            // named Sales Revenue becomes "Sales Sales Revenue". With any other
                            // value it becomes "Sales ".
                            descripName = descripName.Replace("&ACC_NAME&", (_g.g._companyProfile._gl_trans_type == 0) ? nowCodeName : "");
                        } catch {
                        }
                        try {
                            descripName = descripName.Replace("&ITEM_CODE&", (_g.g._companyProfile._gl_trans_type == 0) ? itemCode : "");
                        } catch {
                        }
                        try {
                            descripName = descripName.Replace("&ITEM_NAME&", (_g.g._companyProfile._gl_trans_type == 0) ? itemName : "");
                        } catch {
                        }
                        // The remark is the document remark plus the row remark. Leading spaces
                        // are removed so an empty document remark leaves no space in front.
                        StringBuilder arRemark = new StringBuilder((this._transRemark.Trim() + " " + foundRow[i][_g.d.cb_trans_detail._remark].ToString()));
                        // Example: an empty document remark and a row remark "paid" give " paid",
                        // which is trimmed here to "paid". Trailing spaces are kept.
                        while (arRemark.Length > 0 && arRemark[0] == ' ') {
                            arRemark.Remove(0, 1);
                        }
                        // &REMARK& and the customer placeholders are filled whatever the value of
                        // gl_trans_type.
                        descripName = descripName.Replace("&REMARK&", arRemark.ToString());
                        // The customer, AP and AR placeholders all receive the same code and name,
                        // so one template works for sales and purchase documents.
                        descripName = descripName.Replace("&CUST_CODE&", custCode);
                        descripName = descripName.Replace("&CUST_NAME&", custName);
                        descripName = descripName.Replace("&AP_CODE&", custCode);
                        descripName = descripName.Replace("&AP_NAME&", custName);
                        descripName = descripName.Replace("&AR_CODE&", custCode);
                        descripName = descripName.Replace("&AR_NAME&", custName);
                        // nowAmount is placed unrounded on the chosen side. A negative amount
                        // stays negative on that side and does not switch sides.
                        if (isDebit) {
                            debit = nowAmount;
                        } else {
                            credit = nowAmount;
                        }
                        // Lines with an empty account code are never stored, even when they carry
                        // a remark.
                        if (g._accountCode.Trim().Length > 0) {
                            // บันทึก
                            if (debit != 0M || credit != 0M) {
                                g._accountName = nowCodeName;
                                g._accountDescription = descripName;
                                // _debitOrCredit follows isDebit, not the sign of the amount: 0
                                // for debit and 1 for credit.
                                g._debitOrCredit = isDebit ? 0 : 1;
                                // The line counter is shared across calls, so numbering continues
                                // over all accounts processed for the document.
                                g._lineNumber = this._lineNumber++;
                                // Both sides are rounded to 2 places, and the running totals add
                                // the rounded figures, so the totals always equal the sum of the
                                // stored lines.
                                g._debit = Math.Round(debit, 2);
                                g._credit = Math.Round(credit, 2);
                                // The sort key puts every debit ("0") ahead of every credit ("1")
                                // and then orders by account code.
                                g._sortStr = ((isDebit) ? "0" : "1") + nowCode;
                                // branchCode is set only by the other-expense case. Every other
                                // line carries an empty branch, which matters for merging below.
                                g._branchCodeDetail = branchCode;

                                // The line is added before processDist runs, so glTemp already
                                // holds it when processDist is called.
                                glTemp._glDetail.Add(g);
                                // These totals are never reset in this method, so they accumulate
                                // across every call made for the document.
                                this._sumDebit += Math.Round(debit, 2);
                                this._sumCredit += Math.Round(credit, 2);
                                // ตัด จุด ค่าใช้จ่าย.. (Distribution)
                                processDist(docNo, accountCode, transFlagCompare, itemCodeTemp, currentGroup, glTemp, g, nowAmount, isDebit, extraWhere);
                            }
                        }
                    }
                }
            }
            // Merging runs only when gl_trans_type is 1 and the flag name does not contain the
            // cash-bank text. It covers every line in glTemp, including lines added by earlier
            // calls.
            if (_g.g._companyProfile._gl_trans_type == 1 && transFlagCompare.ToString().IndexOf("เงินสดธนาคาร") == -1) {
                // glTemp._glDetail.Count is read again on every test because merged lines are
                // removed during the loop.
                for (int i = 0; i < glTemp._glDetail.Count; i++) {
                    for (int j = i + 1; j < glTemp._glDetail.Count; j++) {
                        // Two lines merge only when they share the account code and branch and
                        // both allow compounding. Debit and credit are both summed, so a merged
                        // line can hold both sides.
                        if (glTemp._glDetail[i]._accountCode.Equals(glTemp._glDetail[j]._accountCode) && glTemp._glDetail[i]._branchCodeDetail.Equals(glTemp._glDetail[j]._branchCodeDetail) && glTemp._glDetail[i]._allowCompound && glTemp._glDetail[j]._allowCompound) {
                            // Example: two lines on 5100 with an empty branch, debit 100 and debit
                            // 50, become one line with debit 150. A debit of 100 and a credit of
                            // 40 on the same account become one line holding both.
                            glTemp._glDetail[i]._credit += glTemp._glDetail[j]._credit;
                            // The surviving line keeps its own line number, description and sort
                            // key, and the removed line's number is dropped, so numbers can skip.
                            // _sumDebit and _sumCredit are not touched because merging only moves
                            // amounts between lines.
                            glTemp._glDetail[i]._debit += glTemp._glDetail[j]._debit;
                            // The later line is removed and the inner loop goes on from the line
                            // that took its place.
                            glTemp._glDetail.RemoveAt(j);
                            j--;
                        }
                    }
                }
            }
            // Returns whether any detail row matched, not whether any line was written.
            return ((match) ? true : false);
        }
    }
}
