/*
 * Turns transaction detail rows into general-ledger lines on a shared _glStruct. Two small filters
 * pick rows by docType or itemType. _accountByDetail reads a tag such as &ACC1& or &ACCBANK2&,
 * optionally followed by a comma and a fallback account. For each row it resolves an account
 * through a master list chosen by accountType, or through a database query for advance receipts,
 * and picks that row's amount. It then fills a description template and appends a debit or credit
 * line to glTemp before handing the line to processDist. When the company's _gl_trans_type is 1
 * and the control type is not a cash-bank one, lines in glTemp that share account and branch are
 * then merged into one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MyLib;
using VelreTecobal;
using System.Windows.Forms;
using Evaluant.Calculator;
using System.Resources;

namespace VELRETEC
{
    public partial class _transProcess
    {
        /// <summary>
        /// Returns a new list of the rows whose docType equals docType. The input list is not
        /// changed, and an empty input or no match gives an empty list rather than null.
        /// </summary>
        List<_transDataDetail> _findByDocType(List<_transDataDetail> icTransDetail, int docType)
        {
            return icTransDetail.FindAll(delegate(_transDataDetail x)
            {
                return x.docType == docType;
            });
        }

        /// <summary>
        /// Same filter as _findByDocType, keyed on itemType. It returns a new list, which is empty
        /// when no row matches.
        /// </summary>
        List<_transDataDetail> _findByItemType(List<_transDataDetail> icTransDetail, int itemType)
        {
            return icTransDetail.FindAll(delegate(_transDataDetail x)
            {
                return x.itemType == itemType;
            });
        }

        /// <summary>
        /// Passes an empty extraWhere. Other-expense and other-income rows therefore always take
        /// their code from itemCode and their amount from sumAmountExcludeVat, never the pass-book
        /// path.
        /// </summary>
        bool _accountByDetail(_transDataStruct data, _accountDetailType accountType, List<_transDataDetail> icTransDetail, string docNo, string accountCode, _g.g._transControlTypeEnum transFlagCompare, _glStruct glTemp, string accountDescription, bool isDebit, string custCode, string custName)
        {
            return this._accountByDetail(data, accountType, icTransDetail, docNo, accountCode, transFlagCompare, glTemp, accountDescription, isDebit, custCode, custName, "");
        }

        /// <summary>
        /// Returns false with glTemp untouched when the tag has no '&amp;' or the list is empty.
        /// Otherwise it returns true once any row resolves an account or carries a remark, even if
        /// no line is added for it because the account trims to empty or the amount is zero.
        /// isDebit puts every row of one call in the same column. glTemp is changed in place and
        /// accumulates across calls.
        /// </summary>
        bool _accountByDetail(_transDataStruct data, _accountDetailType accountType, List<_transDataDetail> icTransDetail, string docNo, string accountCode, _g.g._transControlTypeEnum transFlagCompare, _glStruct glTemp, string accountDescription, bool isDebit, string custCode, string custName, string extraWhere)
        {
            // check tag
            if (accountCode.IndexOf("&") == -1)
            {
                return false;
            }

            // An empty list returns here, before the compound merge, so glTemp is not touched at
            // all.
            if (icTransDetail.Count == 0)
                return false;

            // Declared outside the loop and set only in the other-expense case. accountType is
            // fixed for a call, so this stays "" for every other type and, for expenses, carries
            // the latest row's branch.
            string _branchCodeDetail = "";
            string _accountCodeDefault = "";
            // Example: "&ACC1&,4100" gives tag "&ACC1&" and fallback "4100". Only the first two
            // parts are used and neither is trimmed, so "&ACC1&, 4100" keeps a leading space in
            // the fallback. Without a comma the fallback stays "", and cases that fall back to it
            // leave the account empty.
            if (accountCode.IndexOf(',') != -1)
            {
                string[] getTagTrim = accountCode.Split(new char[1] { ',' });
                accountCode = getTagTrim[0];
                _accountCodeDefault = getTagTrim[1];
            }

            bool result = false;
            if (icTransDetail.Count > 0)
            {
                // accountCodeDetail, sum_amount, item_code2, item_name and the description are
                // reset for each row. A row whose lookup fails therefore never reuses the previous
                // row's account or amount.
                for (int i = 0; i < icTransDetail.Count; i++)
                {
                    string accountCodeDetail = "";
                    _transDataDetail rowDetail = icTransDetail[i];
                    // Starts as the caller's template. The "blank" fallbacks below replace it with
                    // the item code, so the posted line names the item that had no account.
                    string extAccountDescription = accountDescription;

                    int lineNumber = rowDetail.lineNumber;
                    string item_code = rowDetail.itemCode;
                    decimal sum_amount = 0;
                    string item_code2 = "";
                    string item_name = "";
                    // Each case chooses a master list and a key field on the row, maps the tag to
                    // one of the record's account fields and picks the amount field. A tag that no
                    // case handles, or a lookup that finds no record, leaves the account "" and
                    // sum_amount 0.
                    switch (accountType)
                    {
                        case _accountDetailType.ธนาคาร_โอนเงินระหว่างธนาคาร_ออก:
                            {
                                // Outgoing transfer posts the transfer plus its fee under either
                                // tag. Example: transferAmount 1000 and feeAmount 15 post 1015,
                                // while the incoming case below posts only 1000.
                                erpPassBook _c = passBooks.Find(delegate(erpPassBook __c) { return __c.code == rowDetail.passBookCode; });
                                if (_c != null)
                                {
                                    decimal sumTemp = rowDetail.transferAmount + rowDetail.feeAmount;
                                    switch (accountCode.ToUpper())
                                    {
                                        case "&ACCBANK1&":
                                            accountCodeDetail = _c.account_code_1;
                                            sum_amount = sumTemp;
                                            break;
                                        case "&ACCBANK2&":
                                            accountCodeDetail = _c.account_code_2;
                                            sum_amount = sumTemp;
                                            break;
                                    }
                                }
                            }
                            break;
                        case _accountDetailType.ธนาคาร_โอนเงินระหว่างธนาคาร_เข้า:
                            {
                                erpPassBook _c = passBooks.Find(delegate(erpPassBook __c) { return __c.code == rowDetail.passBookCode; });
                                if (_c != null)
                                {
                                    switch (accountCode.ToUpper())
                                    {
                                        case "&ACCBANK1&":
                                            accountCodeDetail = _c.account_code_1;
                                            sum_amount = rowDetail.transferAmount;
                                            break;
                                        case "&ACCBANK2&":
                                            accountCodeDetail = _c.account_code_2;
                                            sum_amount = rowDetail.transferAmount;
                                            break;
                                    }
                                }
                            }
                            break;
                        case _accountDetailType.ธนาคาร_บัตรเครดิต:
                            {
                                // Keyed by creditCardRef and only for the &ACCBANK& tag. An
                                // unknown card type falls back to the comma default, but when
                                // creditTypes is null or empty nothing is resolved. sumOfCost is
                                // added only for the credit-card calculation control type:
                                // sumAmount 500 and sumOfCost 10 give 510 there, and 500
                                // otherwise.
                                string __accountCode = rowDetail.creditCardRef;

                                if (creditTypes != null && creditTypes.Count > 0)
                                {
                                    erpCreditType _c = creditTypes.Find(delegate(erpCreditType __c) { return __c.code == __accountCode; });

                                    if (accountCode.ToUpper() == "&ACCBANK&")
                                    {
                                        if (_c != null)
                                        {
                                            accountCodeDetail = _c.accountCode;

                                            sum_amount = rowDetail.sumAmount + (transFlagCompare == _g.g._transControlTypeEnum.เงินสดธนาคาร_คำนวน_บัตรเครดิต ? rowDetail.sumOfCost : 0);
                                        }
                                        else if (_accountCodeDefault.Length > 0)
                                        {
                                            accountCodeDetail = _accountCodeDefault;
                                            sum_amount = rowDetail.sumAmount + (transFlagCompare == _g.g._transControlTypeEnum.เงินสดธนาคาร_คำนวน_บัตรเครดิต ? rowDetail.sumOfCost : 0);
                                        }
                                    }
                                }
                            }
                            break;
                        case _accountDetailType.ธนาคาร_เช็ครับล่วงหน้า:
                            {
                                // Uses the erpBanks list rather than pass books, keyed by
                                // chqBankRef, and posts the bank's chqIncomeAccountCode. This case
                                // has no fallback to the comma default.
                                string __accountCode = rowDetail.chqBankRef;
                                if (erpBanks.Count > 0)
                                {
                                    erpBank _c = erpBanks.Find(delegate(erpBank __c) { return __c.code == __accountCode; });
                                    if (accountCode.ToUpper() == "&ACCBANK&" && _c != null)
                                    {
                                        accountCodeDetail = _c.chqIncomeAccountCode;
                                        sum_amount = rowDetail.price;
                                        // กรณี mutil curr
                                        if (_g.g._companyProfile._multi_currency == true)
                                        {
                                            // Example: price 100 and sumAmount2 3550 give 3550.
                                            // Price 100 and sumAmount2 0 give 100. Price 0 gives
                                            // 0, so no line is added for that row.
                                            sum_amount = rowDetail.price != 0 && rowDetail.sumAmount2 != 0 ? rowDetail.sumAmount2 : rowDetail.price;
                                        }
                                    }
                                }
                            }
                            break;
                        case _accountDetailType.ธนาคาร_เช็คจ่ายล่วงหน้า:
                            {
                                // Advance cheques paid resolve through passBookCode. &ACCBANK1&
                                // and &ACCBANK2& select account_code_1 and account_code_2, and the
                                // amount is rowDetail.amount with no currency switch.
                                string __accountCode = rowDetail.passBookCode;
                                if (passBooks.Count > 0)
                                {
                                    erpPassBook _c = passBooks.Find(delegate(erpPassBook __c) { return __c.code == __accountCode; });
                                    switch (accountCode.ToUpper())
                                    {
                                        case "&ACCBANK1&":
                                            if (_c != null)
                                            {
                                                accountCodeDetail = _c.account_code_1;
                                                sum_amount = rowDetail.amount;
                                            }
                                            break;
                                        case "&ACCBANK2&":
                                            if (_c != null)
                                            {
                                                accountCodeDetail = _c.account_code_2;
                                                sum_amount = rowDetail.amount;
                                            }
                                            break;
                                    }
                                }
                            }
                            break;

                        case _accountDetailType.ค่าใช้จ่ายอื่น:
                            {
                                string __accountCode = rowDetail.itemCode;
                                // Set before the lookup, so the branch is recorded even when the
                                // expense code is not found.
                                _branchCodeDetail = rowDetail.branchCode;
                                // When extraWhere equals "and doc_type='11'" after trimming, the
                                // expense code comes from passBookCode and the amount from amount.
                                // Otherwise the code comes from itemCode and the amount from
                                // sumAmountExcludeVat. The match is exact apart from surrounding
                                // spaces, so "AND doc_type='11'" takes the other path.
                                if (extraWhere == "and doc_type='11'" || extraWhere.Trim() == "and doc_type='11'")
                                {
                                    __accountCode = rowDetail.passBookCode;
                                }
                                if (erpExpenses.Count > 0)
                                {
                                    erpExpense _c = erpExpenses.Find(delegate(erpExpense __c) { return __c.code == __accountCode; });
                                    if (accountCode.ToUpper() == "&ACC&" && _c != null)
                                    {
                                        accountCodeDetail = _c.glAccountCode;
                                        if (extraWhere == "and doc_type='11'" || extraWhere.Trim() == "and doc_type='11'")
                                        {
                                            sum_amount = rowDetail.amount;
                                        }
                                        else
                                        {
                                            sum_amount = rowDetail.sumAmountExcludeVat;
                                        }
                                    }
                                }
                            }
                            break;
                        case _accountDetailType.รายได้อื่น:
                            {
                                string __accountCode = rowDetail.itemCode;
                                // Same switch as other expenses, keyed to "and doc_type='12'".
                                // This case does not record a branch.
                                if (extraWhere == "and doc_type='12'" || extraWhere.Trim() == "and doc_type='12'")
                                {
                                    __accountCode = rowDetail.passBookCode;
                                }
                                if (erpIncomes.Count > 0)
                                {
                                    erpIncome _c = erpIncomes.Find(delegate(erpIncome __c) { return __c.code == __accountCode; });
                                    if (accountCode.ToUpper() == "&ACC&" && _c != null)
                                    {
                                        accountCodeDetail = _c.glAccountCode;
                                        if (extraWhere == "and doc_type='12'" || extraWhere.Trim() == "and doc_type='12'")
                                        {
                                            sum_amount = rowDetail.amount;
                                        }
                                        else
                                        {
                                            sum_amount = rowDetail.sumAmountExcludeVat;
                                        }
                                    }
                                }
                            }
                            break;
                        case _accountDetailType.สินค้า_ราคา:
                            {
                                // &ACC1& to &ACC4& select accountCode1 to accountCode4 of the
                                // inventory item. An empty one falls back to the comma default,
                                // and the amount is sumAmountExcludeVat. item_code2 and item_name
                                // are kept for the &ITEM_CODE& and &ITEM_NAME& tags.
                                string __accountCode = rowDetail.itemCode;
                                if (inventories.Count > 0)
                                {
                                    Inventory _c = inventories.Find(delegate(Inventory __c) { return __c.code == __accountCode; });
                                    if (_c != null)
                                    {
                                        item_code2 = _c.code;
                                        item_name = _c.name;
                                        switch (accountCode.ToUpper())
                                        {
                                            case "&ACC1&":
                                                accountCodeDetail = _c.accountCode1;
                                                if (accountCodeDetail.Length == 0)
                                                {
                                                    accountCodeDetail = _accountCodeDefault;
                                                }
                                                sum_amount = rowDetail.sumAmountExcludeVat;
                                                break;
                                            case "&ACC2&":
                                                accountCodeDetail = _c.accountCode2;
                                                if (accountCodeDetail.Length == 0)
                                                {
                                                    accountCodeDetail = _accountCodeDefault;
                                                }
                                                sum_amount = rowDetail.sumAmountExcludeVat;
                                                break;
                                            case "&ACC3&":
                                                accountCodeDetail = _c.accountCode3;
                                                if (accountCodeDetail.Length == 0)
                                                {
                                                    accountCodeDetail = _accountCodeDefault;
                                                }
                                                sum_amount = rowDetail.sumAmountExcludeVat;
                                                break;
                                            case "&ACC4&":
                                                accountCodeDetail = _c.accountCode4;
                                                if (accountCodeDetail.Length == 0)
                                                {
                                                    accountCodeDetail = _accountCodeDefault;
                                                }
                                                sum_amount = rowDetail.sumAmountExcludeVat;
                                                break;
                                        }
                                    }
                                }
                                // Trace: the item is found, accountCode2 is empty and there is no
                                // default, so the account becomes "blank" and the description
                                // becomes the item code. A non-zero amount then posts a line to
                                // account "blank". If the item is not found, sum_amount stays 0,
                                // so "blank" is set but no line is added.
                                if (accountCodeDetail.Length == 0)
                                {
                                    accountCodeDetail = "blank";
                                    extAccountDescription = __accountCode;
                                }
                            }
                            break;
                        case _accountDetailType.สินค้า_ต้นทุน:
                            {
                                // Same mapping as the price case, but &ACC1& and &ACC2& take
                                // sumOfCost, while &ACC3& and &ACC4& take sumAmountExcludeVat.
                                string __accountCode = rowDetail.itemCode;
                                if (inventories.Count > 0)
                                {
                                    Inventory _c = inventories.Find(delegate(Inventory __c) { return __c.code == __accountCode; });
                                    if (_c != null)
                                    {
                                        item_code2 = _c.code;
                                        item_name = _c.name;
                                        switch (accountCode.ToUpper())
                                        {
                                            case "&ACC1&":
                                                accountCodeDetail = _c.accountCode1;
                                                if (accountCodeDetail.Length == 0)
                                                {
                                                    accountCodeDetail = _accountCodeDefault;
                                                }
                                                sum_amount = rowDetail.sumOfCost;
                                                break;
                                            case "&ACC2&":
                                                accountCodeDetail = _c.accountCode2;
                                                if (accountCodeDetail.Length == 0)
                                                {
                                                    accountCodeDetail = _accountCodeDefault;
                                                }
                                                sum_amount = rowDetail.sumOfCost;
                                                break;
                                            case "&ACC3&":
                                                accountCodeDetail = _c.accountCode3;
                                                if (accountCodeDetail.Length == 0)
                                                {
                                                    accountCodeDetail = _accountCodeDefault;
                                                }
                                                sum_amount = rowDetail.sumAmountExcludeVat;
                                                break;
                                            case "&ACC4&":
                                                accountCodeDetail = _c.accountCode4;
                                                if (accountCodeDetail.Length == 0)
                                                {
                                                    accountCodeDetail = _accountCodeDefault;
                                                }
                                                sum_amount = rowDetail.sumAmountExcludeVat;
                                                break;
                                        }
                                    }
                                }
                                if (accountCodeDetail.Length == 0)
                                {
                                    accountCodeDetail = "blank";
                                    extAccountDescription = __accountCode;
                                }
                            }
                            break;
                        case _accountDetailType.เงินสดย่อย:
                            {
                                // Petty cash is keyed by the row's transNumber. The next case uses
                                // passBookCode instead. Both post the petty-cash record's
                                // chartOfAccount with rowDetail.amount, for the &ACC& tag only.
                                string __accountCode = rowDetail.transNumber;
                                if (cbPettyCashes.Count > 0)
                                {
                                    cbPettyCash _c = cbPettyCashes.Find(delegate(cbPettyCash __c) { return __c.code == __accountCode; });
                                    if (accountCode.ToUpper() == "&ACC&" && _c != null)
                                    {
                                        accountCodeDetail = _c.chartOfAccount;
                                        sum_amount = rowDetail.amount;
                                    }
                                }
                            }
                            break;
                        case _accountDetailType.รายวันเงินสดย่อย:
                            {
                                string __accountCode = rowDetail.passBookCode;
                                if (cbPettyCashes.Count > 0)
                                {
                                    cbPettyCash _c = cbPettyCashes.Find(delegate(cbPettyCash __c) { return __c.code == __accountCode; });
                                    if (accountCode.ToUpper() == "&ACC&" && _c != null)
                                    {
                                        accountCodeDetail = _c.chartOfAccount;
                                        sum_amount = rowDetail.amount;
                                    }
                                }
                            }
                            break;
                        case _accountDetailType.ธนาคาร:
                            {
                                // Bank rows resolve through passBookCode and post amount. Under
                                // multi-currency they post sumAmount2 when both it and price are
                                // non-zero, and price otherwise.
                                string __accountCode = rowDetail.passBookCode;
                                if (passBooks.Count > 0)
                                {
                                    erpPassBook _c = passBooks.Find(delegate(erpPassBook __c) { return __c.code == __accountCode; });
                                    switch (accountCode.ToUpper())
                                    {
                                        case "&ACCBANK1&":
                                            if (_c != null)
                                            {
                                                accountCodeDetail = _c.account_code_1;
                                                sum_amount = rowDetail.amount;
                                                if (_g.g._companyProfile._multi_currency == true)
                                                {
                                                    sum_amount = rowDetail.price != 0 && rowDetail.sumAmount2 != 0 ? rowDetail.sumAmount2 : rowDetail.price;
                                                }
                                            }
                                            break;
                                        case "&ACCBANK2&":
                                            if (_c != null)
                                            {
                                                accountCodeDetail = _c.account_code_2;
                                                sum_amount = rowDetail.amount;
                                                if (_g.g._companyProfile._multi_currency == true)
                                                {
                                                    sum_amount = rowDetail.price != 0 && rowDetail.sumAmount2 != 0 ? rowDetail.sumAmount2 : rowDetail.price;
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                            break;

                        case _accountDetailType.ธนาคาร_เช็ครับคืน:
                            {
                                string __accountCode = rowDetail.passBookCode;
                                // Returned cheques post sumAmount plus sumOfCost under either tag.
                                // Example: 2000 and 50 post 2050.
                                decimal sumTemp = rowDetail.sumAmount + rowDetail.sumOfCost;
                                if (passBooks.Count > 0)
                                {
                                    erpPassBook _c = passBooks.Find(delegate(erpPassBook __c) { return __c.code == __accountCode; });
                                    switch (accountCode.ToUpper())
                                    {
                                        case "&ACCBANK1&":
                                            if (_c != null)
                                            {
                                                accountCodeDetail = _c.account_code_1;
                                                sum_amount = sumTemp;
                                            }
                                            break;
                                        case "&ACCBANK2&":
                                            if (_c != null)
                                            {
                                                accountCodeDetail = _c.account_code_2;
                                                sum_amount = sumTemp;
                                            }
                                            break;
                                    }
                                }
                            }
                            break;

                        case _accountDetailType.เช็ครับ:
                            {
                                string __accountCode = rowDetail.passBookCode;
                                if (passBooks.Count > 0)
                                {
                                    erpPassBook _c = passBooks.Find(delegate(erpPassBook __c) { return __c.code == __accountCode; });
                                    // The two tags look up different pass books. &ACCBANK1& uses
                                    // the book in chqBankRef and &ACCBANK2& uses the book in
                                    // passBookCode, so one cheque can debit one bank and credit
                                    // another.
                                    erpPassBook c = passBooks.Find(delegate(erpPassBook __c) { return __c.code == rowDetail.chqBankRef; });
                                    switch (accountCode.ToUpper())
                                    {
                                        case "&ACCBANK1&":
                                            if (c != null)
                                            {
                                                accountCodeDetail = c.account_code_1;
                                                sum_amount = rowDetail.amount;
                                            }
                                            break;
                                        case "&ACCBANK2&":
                                            if (_c != null)
                                            {
                                                accountCodeDetail = _c.account_code_2;
                                                sum_amount = rowDetail.amount;
                                            }
                                            break;
                                    }
                                }
                            }
                            break;

                        case _accountDetailType.เช็คจ่าย:
                            {
                                string __accountCode = rowDetail.passBookCode;
                                if (passBooks.Count > 0)
                                {
                                    erpPassBook _c = passBooks.Find(delegate(erpPassBook __c) { return __c.code == __accountCode; });
                                    // As with cheques received, &ACCBANK1& resolves through
                                    // chqBankRef and &ACCBANK2& through passBookCode.
                                    erpPassBook c = passBooks.Find(delegate(erpPassBook __c) { return __c.code == rowDetail.chqBankRef; });
                                    switch (accountCode.ToUpper())
                                    {
                                        case "&ACCBANK1&":
                                            if (c != null)
                                            {
                                                accountCodeDetail = c.account_code_1;
                                                sum_amount = rowDetail.amount;
                                                // Under multi-currency, this tag uses sumAmount2
                                                // only when it and price are non-zero, the same as
                                                // the &ACCBANK2& branch, and price otherwise.
                                                if (_g.g._companyProfile._multi_currency == true)
                                                {
                                                    sum_amount = rowDetail.price != 0 && rowDetail.sumAmount2 != 0 ? rowDetail.sumAmount2 : rowDetail.price;
                                                }
                                            }
                                            break;
                                        case "&ACCBANK2&":
                                            if (_c != null)
                                            {
                                                accountCodeDetail = _c.account_code_2;
                                                sum_amount = rowDetail.amount;
                                                if (_g.g._companyProfile._multi_currency == true)
                                                {
                                                    sum_amount = rowDetail.price != 0 && rowDetail.sumAmount2 != 0 ? rowDetail.sumAmount2 : rowDetail.price;
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                            break;

                        case _accountDetailType.เงินล่่วงหน้ารับ:
                            {
                                // Advance receipts use no master list. Under &ACC&, each row runs
                                // its own query, keyed by the row's transNumber taken as a
                                // document number.
                                string __docNoTemp = rowDetail.transNumber;
                                if (accountCode.ToUpper().Equals("&ACC&"))
                                {
                                    // read erp_doc_format_gl
                                    string __queryTemp = "select " + _g.d.erp_doc_format_gl._account_code_credit + " from erp_doc_format_gl where condition_number= 1 and erp_doc_format_gl.doc_code = (select doc_format_code from ic_trans where doc_no = '" + (__docNoTemp ?? "").Replace("'", "''") + "')";
                                    _myFrameWork __myframeWork = new _myFrameWork();
                                    // When a report web-service URL is set, the default framework
                                    // is replaced by one bound to that URL and the global database
                                    // config and name. _findDatabaseType is called before the
                                    // query runs.
                                    if (_g.g._companyProfile._report_webservice_url.Length > 0)
                                    {
                                        __myframeWork = new _myFrameWork(_g.g._companyProfile._report_webservice_url, MyLib._myGlobal._databaseConfig, _myGlobal._databaseType.MsSql2000);
                                        __myframeWork.databaseName = MyLib._myGlobal._databaseName;
                                        __myframeWork._findDatabaseType();
                                    }
                                    System.Data.DataSet __getData = __myframeWork._queryShort(__queryTemp);
                                    // Only the first result row is read. With no row, the account
                                    // stays "" and nothing is posted unless the row has a remark.
                                    // An empty column value falls back to the comma default.
                                    if (__getData.Tables.Count > 0 && __getData.Tables[0].Rows.Count > 0)
                                    {
                                        accountCodeDetail = __getData.Tables[0].Rows[0][_g.d.erp_doc_format_gl._account_code_credit].ToString().Trim();
                                        if (accountCodeDetail.Length == 0)
                                        {
                                            accountCodeDetail = _accountCodeDefault;
                                        }
                                        sum_amount = rowDetail.amount;
                                    }
                                }
                            }
                            break;

                        case _accountDetailType.สินทรัพย์_ราคาซื้อ:
                            // Fixed-asset purchase rows resolve through itemCode to the asset's
                            // accountCode, fall back to the default and post charge. The "blank"
                            // fallback below runs even when the asset list is empty.
                            if (assets.Count > 0)
                            {
                                asset _c = assets.Find(delegate(asset __c) { return __c.code == rowDetail.itemCode; });
                                if (_c != null)
                                {
                                    item_code2 = _c.code;
                                    item_name = _c.name;
                                    if (accountCode.ToUpper() == "&ACC&")
                                    {
                                        accountCodeDetail = _c.accountCode;
                                        if (accountCodeDetail.Length == 0)
                                        {
                                            accountCodeDetail = _accountCodeDefault;
                                        }
                                        sum_amount = rowDetail.charge;
                                    }
                                }
                            }
                            if (accountCodeDetail.Length == 0)
                            {
                                accountCodeDetail = "blank";
                                extAccountDescription = item_code;
                            }
                            break;

                        case _accountDetailType.สินทรัพย์_ค่าเสื่อม:
                            // Depreciation uses the asset's depreciationSumAccountCode and posts
                            // sumOfCost, with the same default and "blank" fallbacks as the
                            // purchase case.
                            if (assets.Count > 0)
                            {
                                asset _c = assets.Find(delegate(asset __c) { return __c.code == rowDetail.itemCode; });
                                if (_c != null)
                                {
                                    item_code2 = _c.code;
                                    item_name = _c.name;
                                    if (accountCode.ToUpper() == "&ACC&")
                                    {
                                        accountCodeDetail = _c.depreciationSumAccountCode;
                                        if (accountCodeDetail.Length == 0)
                                        {
                                            accountCodeDetail = _accountCodeDefault;
                                        }
                                        sum_amount = rowDetail.sumOfCost;
                                    }
                                }
                            }
                            if (accountCodeDetail.Length == 0)
                            {
                                accountCodeDetail = "blank";
                                extAccountDescription = item_code;
                            }
                            break;
                        case _accountDetailType.Wallet:
                            // Wallets are keyed by creditCardRef. For &ACC& they post the wallet's
                            // accountCode, or the default, with rowDetail.amount. The "blank"
                            // fallback applies as in the asset cases.
                            if (erpWallets.Count > 0)
                            {
                                string __accountCode = rowDetail.creditCardRef;
                                erpWallet _c = erpWallets.Find(delegate(erpWallet __c) { return __c.code == __accountCode; });
                                if (_c != null)
                                {
                                    item_code2 = _c.code;
                                    item_name = _c.name;
                                    if (accountCode.ToUpper() == "&ACC&")
                                    {
                                        accountCodeDetail = _c.accountCode;
                                        if (accountCodeDetail.Length == 0)
                                        {
                                            accountCodeDetail = _accountCodeDefault;
                                        }
                                        sum_amount = rowDetail.amount;
                                    }
                                }
                            }
                            if (accountCodeDetail.Length == 0)
                            {
                                accountCodeDetail = "blank";
                                extAccountDescription = item_code;
                            }
                            break;
                    }
                    // A row with a remark but no account still sets result to true. It adds no
                    // line, because the trimmed-account check below fails for an empty code.
                    if (accountCodeDetail.Length > 0 || rowDetail.remark.Length > 0)
                    {
                        result = true;
                        decimal debitAmount = 0M;
                        decimal creditAmount = 0M;
                        _glDetailStruct _addNew = new _glDetailStruct();
                        string accountNameTemp = "";
                        // Exact, case-sensitive match on the code. When no chart entry is found,
                        // the name is "", so &ACC_NAME& is removed rather than filled.
                        glChartOfAccount __find = glChartOfAccounts.Find(delegate(glChartOfAccount __rowSource) { return __rowSource.code == accountCodeDetail; });
                        if (__find != null)
                            accountNameTemp = __find.name;

                        _addNew._accountCode = accountCodeDetail;
                        string tempDesp = extAccountDescription;

                        // The account-name and item tags are filled only when _gl_trans_type is 0
                        // and are replaced with "" for any other value. An exception in one
                        // Replace is swallowed, leaving tempDesp as it was before that step.
                        try
                        {
                            tempDesp = tempDesp.Replace("&ACC_NAME&", _g.g._companyProfile._gl_trans_type == 0 ? accountNameTemp : "");
                        }
                        catch
                        {
                        }

                        try
                        {
                            tempDesp = tempDesp.Replace("&ITEM_CODE&", _g.g._companyProfile._gl_trans_type == 0 ? item_code2 : "");
                        }
                        catch
                        {
                        }

                        try
                        {
                            tempDesp = tempDesp.Replace("&ITEM_NAME&", _g.g._companyProfile._gl_trans_type == 0 ? item_name : "");
                        }
                        catch
                        {
                        }
                        // Joins the header remark, trimmed, with the row remark and strips leading
                        // spaces only. Example: "" and "paid" give "paid", while "Order 5" and ""
                        // give "Order 5 " with the trailing space kept.
                        StringBuilder accountDescriptionStr = new StringBuilder(data.remark.Trim() + " " + rowDetail.remark);
                        while (accountDescriptionStr.Length > 0 && accountDescriptionStr[0] == ' ')
                        {
                            accountDescriptionStr.Remove(0, 1);
                        }
                        tempDesp = tempDesp.Replace("&REMARK&", accountDescriptionStr.ToString());
                        // The customer, AP and AR tag pairs all take the same custCode and
                        // custName, so one template works for either side.
                        tempDesp = tempDesp.Replace("&CUST_CODE&", custCode);
                        tempDesp = tempDesp.Replace("&CUST_NAME&", custName);
                        // alternate
                        tempDesp = tempDesp.Replace("&AP_CODE&", custCode);
                        tempDesp = tempDesp.Replace("&AP_NAME&", custName);
                        tempDesp = tempDesp.Replace("&AR_CODE&", custCode);
                        tempDesp = tempDesp.Replace("&AR_NAME&", custName);

                        // The amount goes wholly into one column and the other stays 0.
                        if (isDebit)
                        {
                            debitAmount = sum_amount;
                        }
                        else
                        {
                            creditAmount = sum_amount;
                        }

                        // A line is added only when the account is not blank after trimming and
                        // the amount is non-zero. A negative amount is still posted in its own
                        // column, for example a debit of -25.
                        if (_addNew._accountCode.Trim().Length > 0)
                        {
                            if (debitAmount != 0 || creditAmount != 0)
                            {

                                _addNew._accountName = accountNameTemp;
                                _addNew._accountDescription = tempDesp;
                                _addNew._debitOrCredit = isDebit ? 0 : 1;
                                // Math.Round with two places uses banker's rounding: 10.125
                                // becomes 10.12 and 10.135 becomes 10.14. The same rounded values
                                // are added to _sumDebit and _sumCredit, so the totals equal the
                                // sum of the lines.
                                _addNew._debit = Math.Round(debitAmount, 2);
                                _addNew._credit = Math.Round(creditAmount, 2);
                                // The key is the column followed by the account, so string sorting
                                // puts debits before credits and then orders by account. Example:
                                // "04100" sorts before "11200".
                                _addNew._sortStr = (isDebit ? "0" : "1") + accountCodeDetail;
                                _addNew._branchCodeDetail = _branchCodeDetail;
                                glTemp._glDetail.Add(_addNew);
                                glTemp._sumDebit += Math.Round(debitAmount, 2);
                                glTemp._sumCredit += Math.Round(creditAmount, 2);

                                // processDist receives the tag after the comma split, not the
                                // resolved account. It also gets the unrounded sum_amount and the
                                // line object just added to glTemp.
                                this.processDist(data, accountCode, transFlagCompare, rowDetail.itemCode, lineNumber,
                                    glTemp, _addNew, sum_amount, isDebit, extraWhere);
                            }
                        }
                    }
                }
            }
            // compound GL
            if (_g.g._companyProfile._gl_trans_type == 1 && transFlagCompare.ToString().IndexOf("เงินสดธนาคาร") == -1)
            {
                // Each n1 line absorbs every later matching line; after a removal the inner loop
                // goes on from the line that took its place. With three lines on the same account
                // and branch, n1 takes the second and the third. Merging keeps the first line's
                // description and sort key and adds in
                // the other line's debit and credit. glTemp._sumDebit and glTemp._sumCredit are
                // left as they were, since the total stays the same.
                for (int n1 = 0; n1 < glTemp._glDetail.Count; n1++)
                {
                    // The merge runs only when _gl_trans_type is 1 and the control type's enum
                    // name lacks "เงินสดธนาคาร". It scans all of glTemp._glDetail, so lines added
                    // by earlier calls on the same glTemp are merged too, and it runs even when no
                    // row matched.
                    for (int n2 = n1 + 1; n2 < glTemp._glDetail.Count; n2++)
                    {
                        // Account and branch are compared with exact, case-sensitive Equals, and
                        // both lines must allow compounding.
                        if (glTemp._glDetail[n1]._accountCode.Equals(glTemp._glDetail[n2]._accountCode)
                            && glTemp._glDetail[n1]._branchCodeDetail.Equals(glTemp._glDetail[n2]._branchCodeDetail)
                            && glTemp._glDetail[n1]._allowCompound == true
                            && glTemp._glDetail[n2]._allowCompound == true
                            )
                        {
                            glTemp._glDetail[n1]._credit += glTemp._glDetail[n2]._credit;
                            glTemp._glDetail[n1]._debit += glTemp._glDetail[n2]._debit;
                            glTemp._glDetail.RemoveAt(n2);
                            // Steps back so that the line shifted into position n2 by RemoveAt is
                            // compared as well.
                            n2--;
                        }
                    }
                }
            }

            // Returns result unchanged, which is true if any row resolved an account or had a
            // remark.
            return result ? true : false;
        }

        decimal _getSum(List<_transDataDetail> icTransDetail, _g.g._transControlTypeEnum transFlagCompare, string docNo, string fieldName, string extraWhere = "")
        {
            decimal result = 0;
            return result;
        }

        void _updateProcessMessage(string message, bool Clear = false)
        {
            // Raises the message handler with the text and the Clear flag. Nothing happens when no
            // handler is attached.
            if (this.onProcessMessageEventArgs != null) this.onProcessMessageEventArgs(message, Clear);
        }
    }
}
