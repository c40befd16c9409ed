/*
 * Turns one business document, held in a _transDataStruct, into general-ledger entries by
 * following the posting rules in a docFormat. Master data is not read here: chart accounts,
 * passbooks, banks, credit types, expenses, incomes, inventory, petty cash, assets and wallets are
 * each requested through an event that the owner wires up before posting. processGLEntry builds
 * the _glStruct header, asks the overridable processDetailStructByActionCode for lines for each
 * format rule, resolves &ACCAP& and &ACCAR& codes and attaches dimension rows. _accountByDetail
 * and processAccountSplit expand &…& account placeholders into at most one line per document
 * detail row. When the company GL mode is 1, they also compound lines that share an account.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using MyLib;
using VELRETEC._data;

namespace VELRETEC._data
{
    /// <summary>
    /// Holds the document being posted and its format for the whole life of the object, and every
    /// method reads data and _docFormat, so one instance serves one document. The virtual members
    /// are the points where a derived type can change how lines are built or described.
    /// </summary>
    public class _baseClassGLProcess
    {
        /// <summary>
        /// Posting rules: the GL book, the header description template, and the ordered glFormat
        /// list that processGLEntry walks rule by rule.
        /// </summary>
        protected docFormat _docFormat;
        /// <summary>
        /// The document to post: header fields such as docNo, docDate, remark and customer code and
        /// name, plus the dimension share lists that the dimension methods filter by line number.
        /// </summary>
        protected _transDataStruct data;
        /// <summary>
        /// Stores both references as given, with no null check, so a null docFormat or data only
        /// fails later, when processGLEntry or a detail method first reads it.
        /// </summary>
        public _baseClassGLProcess(docFormat docFormat, _transDataStruct data)
        {
            this._docFormat = docFormat;
            this.data = data;
        }
        //==============================================================================
        public delegate glChartOfAccount getGlChartOfAccountDelegate(string code);
        /// <summary>
        /// Supplies chart-of-account rows by code. If several handlers are attached, the call
        /// returns the result of the last one, as with any multicast delegate that has a return
        /// value.
        /// </summary>
        public event getGlChartOfAccountDelegate findGlChartOfAccountEventArgs = null;
        /// <summary>
        /// Returns null when no handler is attached, so callers cannot tell a missing handler from
        /// an unknown code; the detail methods then post with an empty account name.
        /// </summary>
        public glChartOfAccount getGLChartOfAccount(string code)
        {
            // The null check is needed because invoking an event with no subscribers throws a
            // NullReferenceException; every lookup below repeats this guard.
            if (findGlChartOfAccountEventArgs != null)
                return findGlChartOfAccountEventArgs(code);
            return null;
        }
        //==============================================================================
        public delegate erpBank getBankDelegate(string code);
        /// <summary>
        /// Bank lookup used only for ธนาคาร_เช็ครับล่วงหน้า rows, keyed by the row's chqBankRef; a
        /// null result leaves that row without an account, so it posts nothing.
        /// </summary>
        public event getBankDelegate findBankEventArgs = null;
        public erpBank getBank(string code)
        {
            if (findBankEventArgs != null)
                return findBankEventArgs(code);
            return null;
        }
        //==============================================================================
        public delegate erpPassBook getPassBookDelegate(string code);
        /// <summary>
        /// Passbook lookup shared by most bank row types. The detail methods key it by
        /// passBookCode, and for เช็ครับ and เช็คจ่าย also by transNumber.
        /// </summary>
        public event getPassBookDelegate findPassbookEventArgs = null;
        /// <summary>
        /// Returns null without a handler; every caller checks for null before it reads
        /// account_code_1 or account_code_2.
        /// </summary>
        public erpPassBook getPassbook(string code)
        {
            if (findPassbookEventArgs != null)
                return findPassbookEventArgs(code);
            return null;
        }
        //==============================================================================
        public delegate erpCreditType getCreditTypeDelegate(string code);
        /// <summary>
        /// Keyed by creditCardRef for ธนาคาร_บัตรเครดิต rows. When it yields null, the default code
        /// written after the comma in the placeholder is used instead, if there is one.
        /// </summary>
        public event getCreditTypeDelegate findCreditTypeEventArgs = null;
        public erpCreditType getCreditType(string code)
        {
            if (findCreditTypeEventArgs != null)
                return findCreditTypeEventArgs(code);
            return null;
        }
        //==============================================================================
        public delegate erpExpense getErpExpensesDelegate(string code);
        /// <summary>
        /// Keyed by itemCode, or by passBookCode when cbDocType is 11.
        /// </summary>
        public event getErpExpensesDelegate findErpExpensesEventArgs = null;
        public erpExpense getErpExpenses(string code)
        {
            if (findErpExpensesEventArgs != null)
                return findErpExpensesEventArgs(code);
            return null;
        }
        //==============================================================================
        public delegate erpIncome getErpIncomeDelegate(string code);
        /// <summary>
        /// Keyed by itemCode, or by passBookCode when cbDocType is 12.
        /// </summary>
        public event getErpIncomeDelegate findErpIncomeEventArgs = null;
        public erpIncome getErpIncome(string code)
        {
            if (findErpIncomeEventArgs != null)
                return findErpIncomeEventArgs(code);
            return null;
        }
        //==============================================================================
        public delegate Inventory getInventoryDelegate(string code);
        /// <summary>
        /// Feeds the four item account slots that &amp;ACC1&amp; to &amp;ACC4&amp; select for the
        /// price and cost row types, plus the item code and name that fill the description tags.
        /// </summary>
        public event getInventoryDelegate findInventoryEventArgs = null;
        public Inventory getInventory(string code)
        {
            if (findInventoryEventArgs != null)
                return findInventoryEventArgs(code);
            return null;
        }
        //==============================================================================
        public delegate cbPettyCash getPettyCashDelegate(string code);
        /// <summary>
        /// Keyed by transNumber for เงินสดย่อย rows and by passBookCode for รายวันเงินสดย่อย rows.
        /// </summary>
        public event getPettyCashDelegate findPettyCashEventArgs = null;
        public cbPettyCash getPettyCash(string code)
        {
            if (findPettyCashEventArgs != null)
                return findPettyCashEventArgs(code);
            return null;
        }
        //==============================================================================
        public delegate asset getAssetDelegate(string code);
        /// <summary>
        /// Supplies the purchase account and the depreciation-sum account for the two asset row
        /// types, keyed by itemCode.
        /// </summary>
        public event getAssetDelegate findAssetEventArgs = null;
        public asset getAsset(string code)
        {
            if (findAssetEventArgs != null)
                return findAssetEventArgs(code);
            return null;
        }
        //==============================================================================
        public delegate erpWallet getErpWalletDelegate(string code);
        /// <summary>
        /// Keyed by the row's creditCardRef, the same field the credit-type lookup uses.
        /// </summary>
        public event getErpWalletDelegate findErpWalletEventArgs = null;
        public erpWallet getErpWallet(string code)
        {
            if (findErpWalletEventArgs != null)
                return findErpWalletEventArgs(code);
            return null;
        }
        //==============================================================================
        protected virtual bool _accountByDetail(_transDataStruct data, _accountDetailType accountType, List<_transDataDetail> icTransDetail, string docNo, string accountCode, _g.g._transControlTypeEnum transFlagCompare, _glStruct glTemp, string accountDescription, bool isDebit, string custCode, string custName)
        {
            // Forwards to the full overload with an empty extraWhere and cbDocType 0, so the
            // cbDocType 11 and 12 branches are never taken through this entry point.
            return this._accountByDetail(data, accountType, icTransDetail, docNo, accountCode, transFlagCompare, glTemp, accountDescription, isDebit, custCode, custName, "", 0);
        }

        /// <summary>
        /// Expands one placeholder account code into GL lines, with at most one candidate per
        /// detail row, and appends them to glTemp with a rounded debit or credit while updating its
        /// totals. For each row it resolves the account from the master data that matches
        /// accountType, picks the amount field that type uses, fills the description template, and
        /// passes the line to processDist for dimension rows. Returns true if any detail row had an
        /// account code or a remark, even when no line was posted.
        /// </summary>
        protected virtual bool _accountByDetail(_transDataStruct data, _accountDetailType accountType, List<_transDataDetail> icTransDetail, string docNo, string accountCode, _g.g._transControlTypeEnum transFlagCompare, _glStruct glTemp, string accountDescription, bool isDebit, string custCode, string custName, string extraWhere = "", int cbDocType = 0)
        {            
            // Only a code that contains & is treated as a placeholder; a literal code returns
            // false here and adds nothing to glTemp.
            if (accountCode.IndexOf("&") == -1)
                return false;
            // An empty detail list also returns false before glTemp is touched, so the compounding
            // pass at the end is skipped as well.
            if (icTransDetail.Count == 0)
                return false;
            // branchDetailCode is declared outside the loop. Only the ค่าใช้จ่ายอื่น case sets it,
            // and each posted line copies its current value into _branchCodeDetail.
            string branchDetailCode = "";
            string __account_code_default = "";
            //  ตรวจสอบ ว่า มี code default หรือไม่
            if (accountCode.IndexOf(',') != -1)
            {
                string[] __temp = accountCode.Split(',');
                accountCode = __temp[0];
                __account_code_default = __temp[1];
            }
            // Turns true at the first detail row that has an account code or a remark, and is
            // never reset to false.
            bool __process = false;
            
            if (icTransDetail.Count > 0)
            {
                for (int i = 0; i < icTransDetail.Count; i++)
                {                    
                    string __accountCode = "";
                    // debit
                    string __accountDescription = accountDescription;
                    // Stays zero when the placeholder matches no case or the master record is
                    // missing, and a zero amount keeps the line out of glTemp further down.
                    decimal __amountExcludeVat = (decimal)0.0;
                    string __product = "";
                    string __productName = "";
                    _transDataDetail dt1 = (_transDataDetail)icTransDetail[i];
                    // This is the source detail's own line number. processDist uses it, not the GL
                    // line number, to find this row's dimension shares.
                    int __itemLineNumber = icTransDetail[i].lineNumber;
                    string __itemCode = icTransDetail[i].itemCode;

                    // Every case looks up one master record for the row and compares the
                    // upper-cased placeholder with its own tags. A placeholder that fits no branch
                    // of the chosen case leaves the account code empty.
                    switch (accountType)
                    {                        
                        // Outgoing transfer: the selected passbook account receives transfer plus
                        // fee, so a transferAmount of 10,000 and a feeAmount of 25 give 10,025.
                        case _accountDetailType.ธนาคาร_โอนเงินระหว่างธนาคาร_ออก:
                            string __passBookCode = dt1.passBookCode;
                            // A missing passbook leaves both the account and the amount empty, so
                            // this row posts nothing.
                            erpPassBook __passbook = this.getPassbook(__passBookCode);
                            if (__passbook != null)
                            {
                                decimal __value = dt1.transferAmount + dt1.feeAmount;
                                // The placeholder picks slot 1 or slot 2 of the passbook; any
                                // other placeholder text leaves the row unposted.
                                switch (accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                        __accountCode = __passbook.account_code_1;
                                        __amountExcludeVat = __value;
                                        break;
                                    case "&ACCBANK2&":
                                        __accountCode = __passbook.account_code_2;
                                        __amountExcludeVat = __value;
                                        break;
                                }
                            }
                            break;
                        // An incoming transfer posts transferAmount alone, with no fee added.
                        case _accountDetailType.ธนาคาร_โอนเงินระหว่างธนาคาร_เข้า:
                            {
                                string passBookCode = dt1.passBookCode;
                                erpPassBook passbook = this.getPassbook(passBookCode);
                                if (passbook != null)
                                {                                   
                                    switch (accountCode.ToUpper())
                                    {
                                        case "&ACCBANK1&":
                                            __accountCode = passbook.account_code_1;
                                            __amountExcludeVat = dt1.transferAmount;
                                            break;
                                        case "&ACCBANK2&":
                                            __accountCode = passbook.account_code_2;
                                            __amountExcludeVat = dt1.transferAmount;
                                            break;
                                    }
                                }
                            }
                        break;                        
                        // Only "&ACCBANK&", without a number, matches here. For transFlagCompare
                        // ลูกหนี้ the cost is added: sumAmount 1,000 and sumOfCost 30 give 1,030,
                        // and any other flag gives 1,000.
                        case _accountDetailType.ธนาคาร_บัตรเครดิต:
                            {
                                // The credit type is looked up before the placeholder is checked,
                                // so the handler is called for every row even when the placeholder
                                // is not &ACCBANK&.
                                erpCreditType creditCardType = this.getCreditType(dt1.creditCardRef);
                                if (accountCode.ToUpper() == "&ACCBANK&")
                                {
                                    if (creditCardType != null)
                                    {
                                        __accountCode = creditCardType.accountCode;
                                        __amountExcludeVat = dt1.sumAmount + ((transFlagCompare == _g.g._transControlTypeEnum.ลูกหนี้) ? dt1.sumOfCost : (decimal)0.0);
                                    }
                                    else
                                    {
                                        // When no credit type is found, the default after the
                                        // comma is used; without a default the account stays empty
                                        // and the row posts nothing.
                                        if (__account_code_default.Length > 0)
                                        {
                                            __accountCode = __account_code_default;
                                            __amountExcludeVat = dt1.sumAmount + ((transFlagCompare == _g.g._transControlTypeEnum.ลูกหนี้) ? dt1.sumOfCost : (decimal)0.0);
                                        }
                                    }
                                }
                            }
                        break;
                        // Post-dated received cheque: the account comes from the bank's
                        // chqIncomeAccountCode and the amount from price rather than from amount.
                        case _accountDetailType.ธนาคาร_เช็ครับล่วงหน้า:
                            {
                                erpBank bankData = this.getBank(dt1.chqBankRef);
                                if ((accountCode.ToUpper() == "&ACCBANK&") && (bankData != null))
                                {                                    
                                    __accountCode = bankData.chqIncomeAccountCode;
                                    __amountExcludeVat = dt1.price;
                                    // In multi-currency mode, sumAmount2 replaces price only when
                                    // both are non-zero. A price of 500 with sumAmount2 of 16,000
                                    // gives 16,000, while a sumAmount2 of 0 keeps 500.
                                    if (_g.g._companyProfile._multi_currency)
                                    {
                                        __amountExcludeVat = (dt1.price != (decimal)0 && dt1.sumAmount2 != (decimal)0) ? dt1.sumAmount2 : dt1.price;
                                    }
                                }
                            }
                        break;
                        // Post-dated paid cheque: passbook slot 1 or 2, chosen by the placeholder,
                        // with the amount taken from the row's amount field.
                        case _accountDetailType.ธนาคาร_เช็คจ่ายล่วงหน้า:
                            {
                                erpPassBook passbook = this.getPassbook(dt1.passBookCode);
                                switch (accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_1;
                                            __amountExcludeVat = dt1.amount;
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_2;
                                            __amountExcludeVat = dt1.amount;
                                        }
                                        break;
                                }
                            }
                        break;
                        // branchDetailCode is set before the lookup, so it changes even for rows
                        // whose expense code is not found.
                        case _accountDetailType.ค่าใช้จ่ายอื่น:
                            {
                                string itemCode = dt1.itemCode;
                                branchDetailCode = dt1.branchCode;
                                // For cbDocType 11, the expense code is read from passBookCode,
                                // and the amount below comes from amount instead of
                                // sumAmountExcludeVat.
                                if (cbDocType == 11)
                                    itemCode = dt1.passBookCode;
                                erpExpense __data = this.getErpExpenses(itemCode);
                                if ((accountCode.ToUpper() == "&ACC&") && (__data != null))
                                {
                                    __accountCode = __data.glAccountCode;
                                    if (cbDocType == 11)
                                        __amountExcludeVat = dt1.amount;
                                    else
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                }
                            }
                        break;
                        // Follows the expense case, with cbDocType 12 as the switch, but never
                        // sets branchDetailCode. Because accountType is fixed for the whole call,
                        // income lines carry an empty branch code.
                        case _accountDetailType.รายได้อื่น:
                            {
                                string itemCode = dt1.itemCode;
                                if (cbDocType == 12)
                                    itemCode = dt1.passBookCode;
                                erpIncome __data = this.getErpIncome(itemCode);
                                if ((accountCode.ToUpper() == "&ACC&") && (__data != null))
                                {
                                    __accountCode = __data.glAccountCode;
                                    if (cbDocType == 12)
                                        __amountExcludeVat = dt1.amount;
                                    else
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                }
                            }
                        break;
                        // Selling-price rows: each of &ACC1& to &ACC4& reads the matching item
                        // account, falls back to the default when that account is empty, and posts
                        // sumAmountExcludeVat.
                        case _accountDetailType.สินค้า_ราคา:
                            {
                                // __product and __productName are set whenever the item is found,
                                // even if the placeholder then matches none of the four tags.
                                Inventory __data = this.getInventory(dt1.itemCode);
                                if (__data != null)
                                {
                                    __product = __data.code;
                                    __productName = __data.name;
                                    switch (accountCode.ToUpper())
                                    {
                                    case "&ACC1&":
                                        __accountCode = __data.accountCode1;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                        break;
                                    case "&ACC2&":
                                        __accountCode = __data.accountCode2;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                        break;
                                    case "&ACC3&":
                                        __accountCode = __data.accountCode3;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                        break;
                                    case "&ACC4&":
                                        __accountCode = __data.accountCode4;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                        break;
                                    }
                                }
                                // When no account was found, the line is coded "blank" and
                                // described by its item code. If the item was found and no default
                                // exists, for example an empty accountCode2 under &ACC2&, the
                                // amount is set and the line posts to "blank". If the item is
                                // missing, the amount stays zero and the line is dropped.
                                if (__accountCode.Length == 0)
                                {	// กรณีหา ผังบญชี ไม่เจอ ให้แสดงรายการ ออก
                                    __accountCode = "blank";
                                    __accountDescription = dt1.itemCode;
                                }
                            }
                        break;
                        // Cost rows read sumOfCost for &ACC1& and &ACC2&, while &ACC3& and &ACC4&
                        // read sumAmountExcludeVat, as the price case does.
                        case _accountDetailType.สินค้า_ต้นทุน:
                            {
                                Inventory __data = this.getInventory(dt1.itemCode);
                                if (__data != null)
                                {
                                    __product = __data.code;
                                    __productName = __data.name;
                                    switch (accountCode.ToUpper())
                                    {
                                    case "&ACC1&":
                                        __accountCode = __data.accountCode1;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumOfCost;
                                        break;
                                    case "&ACC2&":
                                        __accountCode = __data.accountCode2;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumOfCost;
                                        break;
                                    case "&ACC3&":
                                        __accountCode = __data.accountCode3;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                        break;
                                    case "&ACC4&":
                                        __accountCode = __data.accountCode4;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                        break;
                                    }
                                }
                                if (__accountCode.Length == 0)  {	// กรณีหา ผังบญชี ไม่เจอ ให้แสดงรายการ ออก
                                    __accountCode = "blank";
                                    __accountDescription = dt1.itemCode;
                                }
                            }
                        break;                        
                        // Petty cash keyed by transNumber; the row's amount is posted to the
                        // petty-cash chartOfAccount.
                        case _accountDetailType.เงินสดย่อย:
                            {
                                cbPettyCash __data = this.getPettyCash(dt1.transNumber);
                                if ((accountCode.ToUpper() == "&ACC&") && (__data != null))
                                {
                                    __accountCode = __data.chartOfAccount;                                    
                                    __amountExcludeVat = dt1.amount;
                                }
                            }
                        break;
                        // Same rule as the previous case, but keyed by passBookCode.
                        case _accountDetailType.รายวันเงินสดย่อย:
                            {
                                cbPettyCash __data = this.getPettyCash(dt1.passBookCode);
                                if ((accountCode.ToUpper() == "&ACC&") && (__data != null))
                                {
                                    __accountCode = __data.chartOfAccount;
                                    __amountExcludeVat = dt1.amount;
                                }
                            }
                        break;
                        // Plain bank row: amount by default. When multi-currency is on, the price
                        // and sumAmount2 rule replaces it, so in that mode amount itself is never
                        // used.
                        case _accountDetailType.ธนาคาร:
                            {
                                erpPassBook passbook = this.getPassbook(dt1.passBookCode);
                                switch (accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_1;
                                            __amountExcludeVat = dt1.amount;
                                            if (_g.g._companyProfile._multi_currency)
                                                __amountExcludeVat = (dt1.price != (decimal)0 && dt1.sumAmount2 != (decimal)0) ? dt1.sumAmount2 : dt1.price;
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_2;
                                            __amountExcludeVat = dt1.amount;
                                            if (_g.g._companyProfile._multi_currency)
                                                __amountExcludeVat = (dt1.price != (decimal)0 && dt1.sumAmount2 != (decimal)0) ? dt1.sumAmount2 : dt1.price;
                                        }
                                        break;
                                }
                            }
                        break;
                        // Returned cheque: the amount is sumAmount plus sumOfCost, so 5,000 and 50
                        // give 5,050.
                        case _accountDetailType.ธนาคาร_เช็ครับคืน:
                            {
                                decimal __amount = dt1.sumAmount + dt1.sumOfCost;
                                erpPassBook passbook = this.getPassbook(dt1.passBookCode);
                                switch (accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_1;
                                            __amountExcludeVat = __amount;
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_2;
                                            __amountExcludeVat = __amount;
                                        }
                                        break;
                                }
                            }
                            break;
                        // Received cheque: &ACCBANK1& takes slot 1 of the passbook found by
                        // transNumber, and &ACCBANK2& takes slot 2 of the one found by
                        // passBookCode. Each branch checks only its own lookup for null.
                        case _accountDetailType.เช็ครับ:                            
                            {
                                string passBookCode = dt1.passBookCode;
                                erpPassBook passbook = this.getPassbook(passBookCode);
                                // Both lookups run for every row, whatever the placeholder is.
                                erpPassBook passbook2 = this.getPassbook(dt1.transNumber);
                                switch (accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                        if (passbook2 != null)
                                        {
                                            __accountCode = passbook2.account_code_1;
                                            __amountExcludeVat = dt1.amount;
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_2;
                                            __amountExcludeVat = dt1.amount;
                                        }
                                        break;
                                }
                            }
                        break;
                        // Paid cheque uses the same two lookups as the received cheque and adds
                        // the multi-currency amount rule to both branches.
                        case _accountDetailType.เช็คจ่าย:
                            {
                                string passBookCode = dt1.passBookCode;
                                erpPassBook passbook = this.getPassbook(passBookCode);
                                erpPassBook passbook2 = this.getPassbook(dt1.transNumber);
                                switch (accountCode.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                        if (passbook2 != null)
                                        {
                                            __accountCode = passbook2.account_code_1;
                                            __amountExcludeVat = dt1.amount;
                                            if (_g.g._companyProfile._multi_currency)
                                            {
                                                // Under multi-currency, sumAmount2 is used only when
                                                // it and price are non-zero, the same as the
                                                // ACCBANK2 branch, and price otherwise.
                                                __amountExcludeVat = (dt1.price != (decimal)0 && dt1.sumAmount2 != (decimal)0) ? dt1.sumAmount2 : dt1.price;
                                            }
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_2;
                                            __amountExcludeVat = dt1.amount;
                                            if (_g.g._companyProfile._multi_currency)
                                            {
                                                __amountExcludeVat = (dt1.price != (decimal)0 && dt1.sumAmount2 != (decimal)0) ? dt1.sumAmount2 : dt1.price;
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        // Advance received: the credit account set on condition row 1 of the GL
                        // format used by the referenced ic_trans document is fetched by query, one
                        // query per detail row.
                        case _accountDetailType.เงินล่่วงหน้ารับ:
                            {
                                string transNumber = dt1.transNumber;
                                // The query below doubles single quotes in transNumber and treats
                                // a null transNumber as an empty doc_no. A document with no
                                // matching format row returns no rows and leaves the account
                                // empty.
                                if (accountCode.ToUpper().Equals("&ACC&"))                                
                                {
                                    // +++++++++++++++ ดึง การ account เงินล่วงหน้ารับ ของ ไอซี ใบรับล่วงหน้า ขึ้นมา
                                    string __query = @"select " + _g.d.erp_doc_format_gl._account_code_credit + " from erp_doc_format_gl" +
                                        " where condition_number= 1 and erp_doc_format_gl.doc_code = (select doc_format_code from ic_trans where doc_no = '" + (transNumber == null ? "" : transNumber.Replace("'", "''")) + "')";
                                    // The default framework is replaced by one bound to the report
                                    // web service when a URL is configured; it uses the global
                                    // database config and database name.
                                    MyLib._myFrameWork __myFrameWork = new MyLib._myFrameWork();
                                    if (_g.g._companyProfile._report_webservice_url.Length > 0)
                                    {  // ใช้ web service
                                        __myFrameWork = new MyLib._myFrameWork(_g.g._companyProfile._report_webservice_url, MyLib._myGlobal._databaseConfig, MyLib._myGlobal._databaseType.MySql);
                                        __myFrameWork.databaseName = MyLib._myGlobal._databaseName;
                                        __myFrameWork._findDatabaseType();
                                    }
                                    
                                    // _queryShort returns a DataSet directly, so each advance row
                                    // waits for its own query; a document with many rows issues as
                                    // many queries.
                                    DataSet ds = __myFrameWork._queryShort(__query);
                                    // A found row with a blank code falls back to the default.
                                    // With no row, both the account and the amount stay empty, and
                                    // nothing posts for this detail.
                                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                    {
                                        __accountCode = ds.Tables[0].Rows[0][_g.d.erp_doc_format_gl._account_code_credit].ToString().Trim();
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.amount;
                                    }
                                }
                            }
                            break;
                        // Asset purchase: the asset's accountCode receives the row's charge, with
                        // the same default and "blank" rules as the stock cases.
                        case _accountDetailType.สินทรัพย์_ราคาซื้อ:
                            {
                                asset __data = this.getAsset(dt1.itemCode);
                                if (__data != null)
                                {
                                    __product = __data.code;
                                    __productName = __data.name;
                                    if (accountCode.ToUpper() == "&ACC&")
                                    {
                                        __accountCode = __data.accountCode;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.charge;
                                    }
                                }
                                if (__accountCode.Length == 0)
                                {	// กรณีหา ผังบญชี ไม่เจอ ให้แสดงรายการ ออก
                                    __accountCode = "blank";
                                    __accountDescription = __itemCode;
                                }
                            }
                        break;
                        // Depreciation: the asset's depreciationSumAccountCode receives sumOfCost.
                        case _accountDetailType.สินทรัพย์_ค่าเสื่อม:
                            {
                                asset __data = this.getAsset(dt1.itemCode);
                                if (__data != null)
                                {
                                    __product = __data.code;
                                    __productName = __data.name;
                                    if (accountCode.ToUpper() == "&ACC&")
                                    {
                                        __accountCode = __data.depreciationSumAccountCode;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumOfCost;
                                    }
                                }
                                if (__accountCode.Length == 0)
                                {	// กรณีหา ผังบญชี ไม่เจอ ให้แสดงรายการ ออก
                                    __accountCode = "blank";
                                    __accountDescription = __itemCode;
                                }
                            }
                        break;
                        // Wallet rows look the wallet up by creditCardRef and post amount; the
                        // wallet's code and name also fill &ITEM_CODE& and &ITEM_NAME&.
                        case _accountDetailType.Wallet:
                            {
                                erpWallet __data = this.getErpWallet(dt1.creditCardRef);
                                if (__data != null)
                                {
                                    __product = __data.code;
                                    __productName = __data.name;
                                    if (accountCode.ToUpper() == "&ACC&")
                                    {
                                        __accountCode = __data.accountCode;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.amount;
                                    }
                                }
                                if (__accountCode.Length == 0)
                                {   // กรณีหา ผังบญชี ไม่เจอ ให้แสดงรายการ ออก
                                    __accountCode = "blank";
                                    __accountDescription = __itemCode;
                                }
                            }
                            break;
                    }
                    // A row with a remark enters this block even without an account, which sets
                    // __process, but the account-length check below still keeps such a row out of
                    // glTemp.
                    if ((__accountCode.Length> 0) || (dt1.remark.Length >0))
                    {
                        __process = true;
                        decimal __debit = (decimal)0.0;
                        decimal __credit = (decimal)0.0;
                        // A new detail struct is created for each row, so no field carries over
                        // from the previous row.
                        _glDetailStruct __detailStruct1 = new _glDetailStruct();
                        string __accountName = "";
                        // The name is looked up with the trimmed code, while the stored
                        // _accountCode keeps any surrounding spaces.
                        var __glChartOfAccount = getGLChartOfAccount(__accountCode.Trim());
                        if (__glChartOfAccount != null)
                        {
                            __accountName = __glChartOfAccount.name;
                        }
                        __detailStruct1._accountCode = __accountCode;
                        String __accountDescription1 = __accountDescription;
                        // In GL mode 0, &ACC_NAME&, &ITEM_CODE& and &ITEM_NAME& receive the
                        // account and item text. In any other mode they become empty, so a line
                        // later compounded from several items names none of them. Any exception in
                        // these three replacements is ignored, and the text is left as it was.
                        try {
                            __accountDescription1 = __accountDescription1.Replace("&ACC_NAME&", (_g.g._companyProfile._gl_trans_type == 0 ? __accountName: ""));
                        }catch {};
                        try {
                            __accountDescription1 = __accountDescription1.Replace("&ITEM_CODE&", (_g.g._companyProfile._gl_trans_type == 0 ? __product: ""));
                        }catch {};
                        try {
                            __accountDescription1 = __accountDescription1.Replace("&ITEM_NAME&", (_g.g._companyProfile._gl_trans_type == 0 ? __productName: ""));
                        }catch {};
                        // Joins the trimmed header remark, a space and the row remark, then strips
                        // leading spaces. A header of "" with a row of "late" gives "late"; a
                        // header of "paid" with a row of "" gives "paid ", keeping the trailing
                        // space.
                        StringBuilder __remark = new StringBuilder(data.remark.Trim() + " " + dt1.remark);
                        while (__remark.Length > 0)
                        {
                            if (__remark[0] == ' ')
                                __remark.Remove(0, 1);
                            else
                                break;
                        }
                        __accountDescription1 = __accountDescription1.Replace("&REMARK&", __remark.ToString());
                        // The customer, supplier and receivable tags all take the same custCode
                        // and custName arguments.
                        __accountDescription1 = __accountDescription1.Replace("&CUST_CODE&", custCode);
                        __accountDescription1 = __accountDescription1.Replace("&CUST_NAME&", custName);
                        __accountDescription1 = __accountDescription1.Replace("&AP_CODE&", custCode);
                        __accountDescription1 = __accountDescription1.Replace("&AP_NAME&", custName);
                        __accountDescription1 = __accountDescription1.Replace("&AR_CODE&", custCode);
                        __accountDescription1 = __accountDescription1.Replace("&AR_NAME&", custName);
                        // Exactly one of debit and credit receives the amount, and the other stays
                        // zero.
                        if (isDebit == true)
                        {
                            __detailStruct1._accountDescription = __accountDescription1;
                            __debit = __amountExcludeVat;                            
                        }
                        else
                        {
                            __detailStruct1._accountDescription = __accountDescription1;
                            __credit= __amountExcludeVat;
                        }
                        // Rows where every lookup failed have an empty code and stop here, while
                        // "blank" codes pass through.
                        if (__detailStruct1._accountCode.Trim().Length > 0)
                        {
                            // The zero test uses the unrounded amount; rounding is applied only
                            // after it.
                            if (__debit != (decimal)0.0 || __credit != (decimal)0.0)
                            {
                                __detailStruct1._accountName = __accountName;
                                __detailStruct1._accountDescription = __accountDescription1;
                                __detailStruct1._debitOrCredit = isDebit == true ? 0 : 1;
                                // Math.Round on a decimal rounds halves to even by default, so
                                // 10.125 becomes 10.12 and 10.135 becomes 10.14. The totals add
                                // the same rounded values, so they stay equal to the sum of the
                                // lines.
                                __detailStruct1._debit = Math.Round(__debit, 2);
                                __detailStruct1._credit = Math.Round(__credit, 2);
                                // The sort key puts debits ("0") before credits ("1") and then
                                // orders by code, so a debit to 1100 gives "01100".
                                __detailStruct1._sortStr = ((isDebit) ? "0" : "1") + __accountCode;
                                __detailStruct1._branchCodeDetail = branchDetailCode;                                
                                // Lines are appended in detail-row order, and compounding later
                                // scans them in this order.
                                glTemp._glDetail.Add(__detailStruct1);
                                glTemp._sumDebit += Math.Round(__debit, 2);
                                glTemp._sumCredit += Math.Round(__credit, 2);

                                // processDist receives the placeholder without its default, the
                                // source line number and the unrounded amount, which becomes the
                                // amount of any single-code dimension row.
                                processDist(data, accountCode, transFlagCompare, __itemCode, __itemLineNumber, glTemp, __detailStruct1, __amountExcludeVat, isDebit, extraWhere);
                            }
                        }
                    }
                }
                

            }
            

            // compound
            if (_g.g._companyProfile._gl_trans_type == 1)
            {
                // Compounding mode 1 merges lines with the same account and branch code, except
                // for cash and bank transaction types. The inner loop merges every later duplicate
                // into line i. Dimension detail rows already added are not merged.
                if (transFlagCompare.ToString().IndexOf("เงินสดธนาคาร") == -1)
                {
                    // Scans all of glTemp._glDetail, so lines added by earlier calls on the same
                    // glTemp can merge with this call's lines. The totals stay correct, because
                    // merging only moves amounts between lines.
                    for (int i = 0; i < glTemp._glDetail.Count; i++)
                    {
                        for (int j = i + 1; j < glTemp._glDetail.Count; j++)
                        {
                            if (glTemp._glDetail[i]._accountCode.Equals(glTemp._glDetail[j]._accountCode)
                                 && glTemp._glDetail[i]._branchCodeDetail.Equals(glTemp._glDetail[j]._branchCodeDetail)
                                 && glTemp._glDetail[i]._allowCompound == true && glTemp._glDetail[j]._allowCompound == true
                                )
                            {
                                glTemp._glDetail[i]._credit += glTemp._glDetail[j]._credit;
                                glTemp._glDetail[i]._debit += glTemp._glDetail[j]._debit;
                                // After RemoveAt, the next item shifts into index j, so j-- makes
                                // the loop test it. For codes A, B, A, A, i=0 absorbs index 2 and
                                // then the A that shifted into it, leaving A, B.
                                glTemp._glDetail.RemoveAt(j);
                                j--;
                            }
                        }
                    }
                }
            }
            // Equivalent to returning __process directly.
            return (__process) ? true : false;
        }//end _accountByDetail

        /// <summary>
        /// Builds the same lines as _accountByDetail from one docFormatGL rule, but returns them as
        /// a new list instead of writing to glTemp: it adds no totals and no dimension rows.
        /// Returns null, not an empty list, for a literal code or an empty detail list. The debit
        /// or credit side, the transaction flag and the customer text come from docFormatGL and
        /// data instead of from parameters.
        /// </summary>
        protected virtual List<_glDetailStruct> processAccountSplit(docFormatGL docFormatGL, _accountDetailType accountType, List<_transDataDetail> icTransDetail, int cbDocType = 0)
        {
            List<_glDetailStruct> __details = new List<_glDetailStruct>();
            if (docFormatGL.accountCode.IndexOf("&") == -1)
                return null;
            if (icTransDetail.Count == 0)
                return null;
            string branchDetailCode = "";
            string __account_code_default = "";
            //  ตรวจสอบ ว่า มี code default หรือไม่
            if (docFormatGL.accountCode.IndexOf(',') != -1)
            {
                // Only the default is taken from accountCode here; the placeholder is matched
                // against accountCodeWithoutFixed.
                string[] __temp = docFormatGL.accountCode.Split(',');
                __account_code_default = __temp[1];
            }
            if (icTransDetail.Count > 0)
            {                
                for (int i = 0; i < icTransDetail.Count; i++)
                {                    
                    string __accountCode = "";
                    // debit
                    string __accountDescription = docFormatGL.accountDescription;
                    decimal __amountExcludeVat = (decimal)0.0;
                    string __product = "";
                    string __productName = "";
                    _transDataDetail dt1 = (_transDataDetail)icTransDetail[i];
                    int __itemLineNumber = icTransDetail[i].lineNumber;
                    string __itemCode = icTransDetail[i].itemCode;

                    // The cases repeat _accountByDetail's account and amount rules, using
                    // data.transFlagEnum where that method uses transFlagCompare.
                    switch (accountType)
                    {                                                
                        // Same outgoing transfer rule: transferAmount plus feeAmount goes to
                        // passbook slot 1 or 2.
                        case _accountDetailType.ธนาคาร_โอนเงินระหว่างธนาคาร_ออก:
                            string __passBookCode = dt1.passBookCode;
                            erpPassBook __passbook = this.getPassbook(__passBookCode);
                            if (__passbook != null)
                            {
                                decimal __value = dt1.transferAmount + dt1.feeAmount;
                                switch (docFormatGL.accountCodeWithoutFixed.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                        __accountCode = __passbook.account_code_1;
                                        __amountExcludeVat = __value;
                                        break;
                                    case "&ACCBANK2&":
                                        __accountCode = __passbook.account_code_2;
                                        __amountExcludeVat = __value;
                                        break;
                                }
                            }
                            break;
                        case _accountDetailType.ธนาคาร_โอนเงินระหว่างธนาคาร_เข้า:
                            {
                                string passBookCode = dt1.passBookCode;
                                erpPassBook passbook = this.getPassbook(passBookCode);
                                if (passbook != null)
                                {                                    
                                    switch (docFormatGL.accountCodeWithoutFixed.ToUpper())
                                    {
                                        case "&ACCBANK1&":
                                            __accountCode = passbook.account_code_1;
                                            __amountExcludeVat = dt1.transferAmount;
                                            break;
                                        case "&ACCBANK2&":
                                            __accountCode = passbook.account_code_2;
                                            __amountExcludeVat = dt1.transferAmount;
                                            break;
                                    }
                                }
                            }
                        break;                        
                        // sumOfCost is added when the document's own transFlagEnum is ลูกหนี้.
                        case _accountDetailType.ธนาคาร_บัตรเครดิต:
                            {
                                erpCreditType creditCardType = this.getCreditType(dt1.creditCardRef);
                                if (docFormatGL.accountCodeWithoutFixed.ToUpper() == "&ACCBANK&")
                                {
                                    if (creditCardType != null)
                                    {
                                        __accountCode = creditCardType.accountCode;
                                        __amountExcludeVat = dt1.sumAmount + ((data.transFlagEnum == _g.g._transControlTypeEnum.ลูกหนี้) ? dt1.sumOfCost : (decimal)0.0);
                                    }
                                    else
                                    {
                                        if (__account_code_default.Length > 0)
                                        {
                                            __accountCode = __account_code_default;
                                            __amountExcludeVat = dt1.sumAmount + ((data.transFlagEnum == _g.g._transControlTypeEnum.ลูกหนี้) ? dt1.sumOfCost : (decimal)0.0);
                                        }
                                    }
                                }
                            }
                        break;
                        case _accountDetailType.ธนาคาร_เช็ครับล่วงหน้า:
                            {
                                erpBank bankData = this.getBank(dt1.chqBankRef);
                                if ((docFormatGL.accountCodeWithoutFixed.ToUpper() == "&ACCBANK&") && (bankData != null))
                                {                                    
                                    __accountCode = bankData.chqIncomeAccountCode;
                                    __amountExcludeVat = dt1.price;
                                    if (_g.g._companyProfile._multi_currency)
                                    {
                                        __amountExcludeVat = (dt1.price != (decimal)0 && dt1.sumAmount2 != (decimal)0) ? dt1.sumAmount2 : dt1.price;
                                    }
                                }
                            }
                        break;
                        case _accountDetailType.ธนาคาร_เช็คจ่ายล่วงหน้า:
                            {
                                erpPassBook passbook = this.getPassbook(dt1.passBookCode);
                                switch (docFormatGL.accountCodeWithoutFixed.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_1;
                                            __amountExcludeVat = dt1.amount;
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_2;
                                            __amountExcludeVat = dt1.amount;
                                        }
                                        break;
                                }
                            }
                        break;
                        case _accountDetailType.ค่าใช้จ่ายอื่น:
                            {
                                string itemCode = dt1.itemCode;
                                branchDetailCode = dt1.branchCode;
                                if (cbDocType == 11)
                                    itemCode = dt1.passBookCode;
                                erpExpense __data = this.getErpExpenses(itemCode);
                                if ((docFormatGL.accountCodeWithoutFixed.ToUpper() == "&ACC&") && (__data != null))
                                {
                                    __accountCode = __data.glAccountCode;
                                    if (cbDocType == 11)
                                        __amountExcludeVat = dt1.amount;
                                    else
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                }
                            }
                        break;
                        case _accountDetailType.รายได้อื่น:
                            {
                                string itemCode = dt1.itemCode;
                                if (cbDocType == 12)
                                    itemCode = dt1.passBookCode;
                                erpIncome __data = this.getErpIncome(itemCode);
                                if ((docFormatGL.accountCodeWithoutFixed.ToUpper() == "&ACC&") && (__data != null))
                                {
                                    __accountCode = __data.glAccountCode;
                                    if (cbDocType == 12)
                                        __amountExcludeVat = dt1.amount;
                                    else
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                }
                            }
                        break;
                        case _accountDetailType.สินค้า_ราคา:
                            {
                                Inventory __data = this.getInventory(dt1.itemCode);
                                if (__data != null)
                                {
                                    __product = __data.code;
                                    __productName = __data.name;
                                    switch (docFormatGL.accountCodeWithoutFixed.ToUpper())
                                    {
                                    case "&ACC1&":
                                        __accountCode = __data.accountCode1;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                        break;
                                    case "&ACC2&":
                                        __accountCode = __data.accountCode2;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                        break;
                                    case "&ACC3&":
                                        __accountCode = __data.accountCode3;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                        break;
                                    case "&ACC4&":
                                        __accountCode = __data.accountCode4;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                        break;
                                    }
                                }
                                if (__accountCode.Length == 0)
                                {	// กรณีหา ผังบญชี ไม่เจอ ให้แสดงรายการ ออก
                                    __accountCode = "blank";
                                    __accountDescription = dt1.itemCode;
                                }
                            }
                        break;
                        case _accountDetailType.สินค้า_ต้นทุน:
                            {
                                Inventory __data = this.getInventory(dt1.itemCode);
                                if (__data != null)
                                {
                                    __product = __data.code;
                                    __productName = __data.name;
                                    switch (docFormatGL.accountCodeWithoutFixed.ToUpper())
                                    {
                                    case "&ACC1&":
                                        __accountCode = __data.accountCode1;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumOfCost;
                                        break;
                                    case "&ACC2&":
                                        __accountCode = __data.accountCode2;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumOfCost;
                                        break;
                                    case "&ACC3&":
                                        __accountCode = __data.accountCode3;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                        break;
                                    case "&ACC4&":
                                        __accountCode = __data.accountCode4;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumAmountExcludeVat;
                                        break;
                                    }
                                }
                                if (__accountCode.Length == 0)
                                {	// กรณีหา ผังบญชี ไม่เจอ ให้แสดงรายการ ออก
                                    __accountCode = "blank";
                                    __accountDescription = dt1.itemCode;
                                }
                            }
                        break;                        
                        case _accountDetailType.เงินสดย่อย:
                            {
                                cbPettyCash __data = this.getPettyCash(dt1.transNumber);
                                if ((docFormatGL.accountCodeWithoutFixed.ToUpper() == "&ACC&") && (__data != null))
                                {
                                    __accountCode = __data.chartOfAccount;
                                    __amountExcludeVat = dt1.amount;
                                }
                            }
                        break;
                        case _accountDetailType.รายวันเงินสดย่อย:
                            {
                                cbPettyCash __data = this.getPettyCash(dt1.passBookCode);
                                if ((docFormatGL.accountCodeWithoutFixed.ToUpper() == "&ACC&") && (__data != null))
                                {
                                    __accountCode = __data.chartOfAccount;
                                    __amountExcludeVat = dt1.amount;
                                }
                            }
                        break;
                        case _accountDetailType.ธนาคาร:
                            {
                                erpPassBook passbook = this.getPassbook(dt1.passBookCode);
                                switch (docFormatGL.accountCodeWithoutFixed.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_1;
                                            __amountExcludeVat = dt1.amount;
                                            if (_g.g._companyProfile._multi_currency)
                                                __amountExcludeVat = (dt1.price != (decimal)0 && dt1.sumAmount2 != (decimal)0) ? dt1.sumAmount2 : dt1.price;
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_2;
                                            __amountExcludeVat = dt1.amount;
                                            if (_g.g._companyProfile._multi_currency)
                                                __amountExcludeVat = (dt1.price != (decimal)0 && dt1.sumAmount2 != (decimal)0) ? dt1.sumAmount2 : dt1.price;
                                        }
                                        break;
                                }
                            }
                        break;
                        case _accountDetailType.ธนาคาร_เช็ครับคืน:
                            {
                                decimal __amount = dt1.sumAmount + dt1.sumOfCost;
                                erpPassBook passbook = this.getPassbook(dt1.passBookCode);
                                switch (docFormatGL.accountCodeWithoutFixed.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_1;
                                            __amountExcludeVat = __amount;
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_2;
                                            __amountExcludeVat = __amount;
                                        }
                                        break;
                                }
                            }
                            break;
                        case _accountDetailType.เช็ครับ:                            
                            {
                                string passBookCode = dt1.passBookCode;
                                erpPassBook passbook = this.getPassbook(passBookCode);
                                erpPassBook passbook2 = this.getPassbook(dt1.transNumber);
                                switch (docFormatGL.accountCodeWithoutFixed.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                        if (passbook2 != null)
                                        {
                                            __accountCode = passbook2.account_code_1;
                                            __amountExcludeVat = dt1.amount;
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_2;
                                            __amountExcludeVat = dt1.amount;
                                        }
                                        break;
                                }
                            }
                        break;
                        case _accountDetailType.เช็คจ่าย:
                            {
                                string passBookCode = dt1.passBookCode;
                                erpPassBook passbook = this.getPassbook(passBookCode);
                                erpPassBook passbook2 = this.getPassbook(dt1.transNumber);
                                switch (docFormatGL.accountCodeWithoutFixed.ToUpper())
                                {
                                    case "&ACCBANK1&":
                                        if (passbook2 != null)
                                        {
                                            __accountCode = passbook2.account_code_1;
                                            __amountExcludeVat = dt1.amount;
                                            if (_g.g._companyProfile._multi_currency)
                                            {
                                                __amountExcludeVat = (dt1.price != (decimal)0 && dt1.sumAmount2 != (decimal)0) ? dt1.sumAmount2 : dt1.price;
                                            }
                                        }
                                        break;
                                    case "&ACCBANK2&":
                                        if (passbook != null)
                                        {
                                            __accountCode = passbook.account_code_2;
                                            __amountExcludeVat = dt1.amount;
                                            if (_g.g._companyProfile._multi_currency)
                                            {
                                                __amountExcludeVat = (dt1.price != (decimal)0 && dt1.sumAmount2 != (decimal)0) ? dt1.sumAmount2 : dt1.price;
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        // Same format-row query as the advance case in _accountByDetail, run once
                        // per row.
                        case _accountDetailType.เงินล่่วงหน้ารับ:
                            {
                                string transNumber = dt1.transNumber;
                                if ((docFormatGL.accountCodeWithoutFixed.ToUpper().Equals("&ACC&")))
                                {
                                    string __query = @"select " + _g.d.erp_doc_format_gl._account_code_credit + " from erp_doc_format_gl" +
                                        " where condition_number= 1 and erp_doc_format_gl.doc_code = (select doc_format_code from ic_trans where doc_no = '" + (transNumber == null ? "" : transNumber.Replace("'", "''")) + "')";
                                    MyLib._myFrameWork __myFrameWork = new MyLib._myFrameWork();
                                    if (_g.g._companyProfile._report_webservice_url.Length > 0)
                                    {  // ใช้ web service
                                        __myFrameWork = new MyLib._myFrameWork(_g.g._companyProfile._report_webservice_url, MyLib._myGlobal._databaseConfig, MyLib._myGlobal._databaseType.MySql);
                                        __myFrameWork.databaseName = MyLib._myGlobal._databaseName;
                                        __myFrameWork._findDatabaseType();
                                    }

                                    DataSet ds = __myFrameWork._queryShort(__query);
                                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                    {
                                        __accountCode = ds.Tables[0].Rows[0][_g.d.erp_doc_format_gl._account_code_credit].ToString().Trim();
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.amount;
                                    }
                                }
                            }
                        break;
                        case _accountDetailType.สินทรัพย์_ราคาซื้อ:
                            {
                                asset __data = this.getAsset(dt1.itemCode);
                                if (__data != null)
                                {
                                    __product = __data.code;
                                    __productName = __data.name;
                                    if (docFormatGL.accountCodeWithoutFixed.ToUpper() == "&ACC&")
                                    {
                                        __accountCode = __data.accountCode;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.charge;
                                    }
                                }
                                if (__accountCode.Length == 0)
                                {	// กรณีหา ผังบญชี ไม่เจอ ให้แสดงรายการ ออก
                                    __accountCode = "blank";
                                    __accountDescription = __itemCode;
                                }
                            }
                        break;
                        case _accountDetailType.สินทรัพย์_ค่าเสื่อม:
                            {
                                asset __data = this.getAsset(dt1.itemCode);
                                if (__data != null)
                                {
                                    __product = __data.code;
                                    __productName = __data.name;
                                    if (docFormatGL.accountCodeWithoutFixed.ToUpper() == "&ACC&")
                                    {
                                        __accountCode = __data.depreciationSumAccountCode;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.sumOfCost;
                                    }
                                }
                                if (__accountCode.Length == 0)
                                {	// กรณีหา ผังบญชี ไม่เจอ ให้แสดงรายการ ออก
                                    __accountCode = "blank";
                                    __accountDescription = __itemCode;
                                }
                            }
                        break;
                        case _accountDetailType.Wallet:
                            {
                                erpWallet __data = this.getErpWallet(dt1.creditCardRef);
                                if (__data != null)
                                {
                                    __product = __data.code;
                                    __productName = __data.name;
                                    if (docFormatGL.accountCodeWithoutFixed.ToUpper() == "&ACC&")
                                    {
                                        __accountCode = __data.accountCode;
                                        if (__accountCode.Length == 0)
                                            __accountCode = __account_code_default;
                                        __amountExcludeVat = dt1.amount;
                                    }
                                }
                                if (__accountCode.Length == 0)
                                {   // กรณีหา ผังบญชี ไม่เจอ ให้แสดงรายการ ออก
                                    __accountCode = "blank";
                                    __accountDescription = __itemCode;
                                }
                            }
                            break;
                    }
                    // A remark alone also enters here, but with no account the line is dropped
                    // and, unlike in _accountByDetail, nothing records that the row was seen.
                    if ((__accountCode.Length > 0) || (dt1.remark.Length > 0))
                    {                        
                        // The line starts from docFormatGL.getDetailStruct() and then receives the
                        // account code and an amount rounded before the zero test, so 0.004 rounds
                        // to 0.00 and that line is dropped.
                        var __detailStruct1 = docFormatGL.getDetailStruct();
                        __detailStruct1._accountCode = __accountCode;
                        if (docFormatGL.isDebit == true)
                        {
                            __detailStruct1._debit = Math.Round(__amountExcludeVat, 2);                            
                        }
                        else
                        {
                            __detailStruct1._credit = Math.Round(__amountExcludeVat, 2);
                        }
                        if (__detailStruct1._accountCode.Trim().Length > 0)
                        {
                            if (__detailStruct1._debit != (decimal)0.0 || __detailStruct1._credit != (decimal)0.0)
                            {
                                // The account-name lookup and the description filling run only for
                                // lines that pass both checks.
                                string __accountName = "";
                                var __glChartOfAccount = getGLChartOfAccount(__accountCode.Trim());
                                if (__glChartOfAccount != null)
                                {
                                    __accountName = __glChartOfAccount.name;
                                }
                                string __accountDescription1 = __accountDescription;
                                try
                                {
                                    __accountDescription1 = __accountDescription1.Replace("&ACC_NAME&", (_g.g._companyProfile._gl_trans_type == 0 ? __accountName : ""));
                                }
                                catch { };
                                try
                                {
                                    __accountDescription1 = __accountDescription1.Replace("&ITEM_CODE&", (_g.g._companyProfile._gl_trans_type == 0 ? __product : ""));
                                }
                                catch { };
                                try
                                {
                                    __accountDescription1 = __accountDescription1.Replace("&ITEM_NAME&", (_g.g._companyProfile._gl_trans_type == 0 ? __productName : ""));
                                }
                                catch { };
                                // Same remark joining as in _accountByDetail: leading spaces are
                                // stripped and any trailing space is kept.
                                StringBuilder __remark = new StringBuilder(data.remark.Trim() + " " + dt1.remark);
                                while (__remark.Length > 0)
                                {
                                    if (__remark[0] == ' ')
                                        __remark.Remove(0, 1);
                                    else
                                        break;
                                }
                                __accountDescription1 = __accountDescription1.Replace("&REMARK&", __remark.ToString());
                                // The customer tags come from data.custCode and data.custName.
                                __accountDescription1 = __accountDescription1.Replace("&CUST_CODE&", data.custCode);
                                __accountDescription1 = __accountDescription1.Replace("&CUST_NAME&", data.custName);
                                __accountDescription1 = __accountDescription1.Replace("&AP_CODE&", data.custCode);
                                __accountDescription1 = __accountDescription1.Replace("&AP_NAME&", data.custName);
                                __accountDescription1 = __accountDescription1.Replace("&AR_CODE&", data.custCode);
                                __accountDescription1 = __accountDescription1.Replace("&AR_NAME&", data.custName);
                                __detailStruct1._accountName = __accountName;
                                __detailStruct1._accountDescription = __accountDescription1;
                                // The side comes from the rule's isDebit, so every line from one
                                // rule is on the same side.
                                __detailStruct1._debitOrCredit = docFormatGL.isDebit == true ? 0 : 1;
                                __detailStruct1._sortStr = ((docFormatGL.isDebit) ? "0" : "1") + __accountCode;
                                // Set only by ค่าใช้จ่ายอื่น rows; for every other type it stays
                                // empty.
                                __detailStruct1._branchCodeDetail = branchDetailCode;
                                __details.Add(__detailStruct1);
                            }
                        }
                    }
                }
            }
            // compound
            if (_g.g._companyProfile._gl_trans_type == 1)
            {
                // Same compounding rule as _accountByDetail. Cash and bank types are never merged,
                // and every later duplicate is merged into the first.
                if (data.transFlagEnum.ToString().IndexOf("เงินสดธนาคาร") == -1)
                {
                    // The merge walks only the returned list, so lines from other rules are
                    // untouched; j-- again keeps a shifted item from being skipped.
                    for (int i = 0; i < __details.Count; i++)
                    {
                        for (int j = i + 1; j < __details.Count; j++)
                        {
                            if (__details[i]._accountCode.Equals(__details[j]._accountCode)
                                 && __details[i]._branchCodeDetail.Equals(__details[j]._branchCodeDetail)
                                 && __details[i]._allowCompound == true && __details[j]._allowCompound == true
                                )
                            {
                                __details[i]._credit += __details[j]._credit;
                                __details[i]._debit += __details[j]._debit;
                                __details.RemoveAt(j);
                                j--;
                            }
                        }
                    }
                }
            }
            // Empty, but not null, when every row lacked an account or had an amount that rounded
            // to zero.
            return __details;
        }


        /// <summary>
        /// The base version returns an empty list, so processGLEntry yields a header with no lines
        /// unless a derived type overrides this method.
        /// </summary>
        protected virtual List<_glDetailStruct> processDetailStructByActionCode( docFormatGL docFormatGL)
        {
            return new List<_glDetailStruct>();
        }
        /// <summary>
        /// Builds the finished entry. It fills the header from data and _docFormat, then asks for
        /// each glFormat rule's lines in order, resolves their accounts, numbers them and attaches
        /// the dimension rows that the five dimension methods return. The lines come only from
        /// processDetailStructByActionCode.
        /// </summary>
        public _glStruct processGLEntry()
        {
            // The lists added to below are not created here; the code relies on a new _glStruct
            // already holding them.
            _glStruct __result = new _glStruct();
            __result._docDate = data.docDate;
            __result._docNo = data.docNo;
            // range code หา account period
            __result._bookCode = _docFormat.glBook;
            __result._branchCode = data.branchCode;
            // When no account period covers the date, the year and period keep their default
            // values.
            _g.g._accountPeriodClass __accountPeriod = _g.g._accountPeriodClassFind(__result._docDate);
            if (__accountPeriod != null)
            {
                __result._account_year = __accountPeriod._year;
                __result._account_period = __accountPeriod._number;
            }
            // description
            String __description = _docFormat.glDescription;
            
            // Header description tags are replaced from data. Unlike processAcccountDescripton,
            // this also fills &DOC_NO&, &DOC_DATE&, &TAX_NO& and &TAX_DATE&.
            __description = __description.Replace("&REMARK&", data.remark).Replace("&CUST_CODE&", data.custCode).
                Replace("&CUST_NAME&", data.custName).Replace("&AP_CODE&", data.custCode).Replace("&AP_NAME&", data.custName).
                    Replace("&AR_CODE&", data.custCode).Replace("&AR_NAME&", data.custName);
            __description = __description.Replace("&DOC_NO&", data.docNo);
            __description = __description.Replace("&DOC_DATE&", MyLib._myGlobal._convertDateToString(data.docDate, false).ToString());
            __description = __description.Replace("&TAX_NO&", data.vatDocNo);
            // &TAX_DATE& becomes empty when vatDocDate is empty; otherwise the query-format string
            // is parsed and formatted the same way as the document date.
            __description = __description.Replace("&TAX_DATE&", (data.vatDocDate.Length == 0) ? "" : MyLib._myGlobal._convertDateToString(MyLib._myGlobal._convertDateFromQuery(data.vatDocDate), false).ToString());
            __result._description = __description;
            __result._transFlag = data.transFlag;
            // Counts every line the rules return, kept or not, so _lineNumber values can have
            // gaps: if the second of three lines has an empty account, the kept lines are numbered
            // 0 and 2.
            int __temp_docLine = 0;
            // processGLFormat
            for (int glIndex = 0; glIndex < _docFormat.glFormat.Count; glIndex++)
            {
                // Rules are processed in list order, and each rule's lines keep the order in which
                // it returns them.
                docFormatGL __docFormatGL = _docFormat.glFormat[glIndex];                
                List<_glDetailStruct> __detailList = this.processDetailStructByActionCode(__docFormatGL);                
                foreach(var __detail in __detailList)
                {                                        
                    // The description goes through the overridable processAcccountDescripton
                    // before the code is parsed.
                    __detail._accountDescription = this.processAcccountDescripton(__detail._accountDescription);
                    // All spaces are removed before parsing, so "&ACCAP& , 2100" becomes
                    // "&ACCAP&,2100".
                    __detail._accountCode = __detail._accountCode.Replace(" ", "");
                    String __account_code_default = "";                    
                    // A comma separates the code from its default. For a literal code such as
                    // "1100,2200", the default is dropped and 1100 is kept.
                    if (__detail._accountCode.IndexOf(',') != -1)  //  ตรวจสอบ ว่า มี code default หรือไม่
                    {
                        string[] __temp = __detail._accountCode.Split(',');
                        __detail._accountCode = __temp[0];
                        __account_code_default = __temp[1];
                    }
                    
                    switch (__detail._accountCode.ToUpper())
                    {                        
                    // Matched case-insensitively, so the supplier's account_code is used. If
                    // apSupplier is null or its code is empty, the default is used; without a
                    // default the line has no account and is not added.
                    case "&ACCAP&":
                            __detail._accountCode = __account_code_default;
                            if (data.apSupplier != null)
                            {
                                __detail._accountCode = data.apSupplier.account_code;
                                if (__detail._accountCode.Length == 0)
                                    __detail._accountCode = __account_code_default;
                            }
                            break;
                    // Same rule for the receivable customer's account_code.
                    case "&ACCAR&":
                            __detail._accountCode = __account_code_default;
                            if (data.arCustomer != null)
                            {
                                __detail._accountCode = data.arCustomer.account_code;
                                if (__detail._accountCode.Length == 0)
                                    __detail._accountCode = __account_code_default;
                            }
                            break;
                    }
                    // An unknown or empty code gives an empty account name.
                    glChartOfAccount __glChartOfAccount = getGLChartOfAccount(__detail._accountCode);
                    String __accountName = "";
                    if (__glChartOfAccount != null)
                        __accountName = __glChartOfAccount.name;
                    __detail._accountName = __accountName;
                    // The line number assigned here is the value the dimension methods compare
                    // with docLineNumber in the share lists.
                    __detail._lineNumber = __temp_docLine++;
                    // The sort key is rebuilt from the resolved code, so a placeholder never
                    // appears in it.
                    __detail._sortStr = ((__detail._debitOrCredit == 0 ? "0" : "1") + __detail._accountCode);                    
                    // A line whose account is still empty is neither added nor counted. The totals
                    // add each line's amounts as they arrive, with no rounding here.
                    if (__detail._accountCode.Trim().Length > 0)
                    {
                        __result._glDetail.Add(__detail);
                        __result._sumDebit += __detail._debit;
                        __result._sumCredit += __detail._credit;
                    }
                    // Each dimension method returns null when its feature is off or nothing
                    // applies, so only non-empty results are appended.
                    List<_glDetailOtherStruct> __glDepartment = this.processAccountDetailDepartment( __docFormatGL, __detail);
                    if ((__glDepartment != null) && (__glDepartment.Count > 0))
                        __result._glDepartmentDetail.AddRange(__glDepartment);
                    List<_glDetailOtherStruct> __glProject = this.processAccountDetailProject( __docFormatGL, __detail);
                    if ((__glProject != null) && (__glProject.Count > 0))
                        __result._glProjectDetail.AddRange(__glProject);
                    List<_glDetailOtherStruct> __glAllocate = this.processAccountAllocate( __docFormatGL, __detail);
                    if ((__glAllocate != null) && (__glAllocate.Count > 0))
                        __result._glAllocateDetail.AddRange(__glAllocate);
                    List<_glDetailOtherStruct> __glSide = this.processAccountSide( __docFormatGL, __detail);
                    if ((__glSide != null) && (__glSide.Count > 0))
                        __result._glSideDetail.AddRange(__glSide);
                    List<_glDetailOtherStruct> __glJob = this.processAccountJob( __docFormatGL, __detail);
                    if ((__glJob != null) && (__glJob.Count > 0))
                        __result._glJobDetail.AddRange(__glJob);
                }
            }
            return __result;
        }
        
        /// <summary>
        /// Trims the text and replaces the supplier, customer, receivable and remark tags from
        /// data; the second run of &amp;AP_CODE&amp; to &amp;AR_NAME&amp; finds nothing left to
        /// replace. Document and tax tags are left as written.
        /// </summary>
        public virtual string processAcccountDescripton(string accountDescription)
        {
            return accountDescription.ToString().Trim().Replace("&AP_CODE&", data.custCode).
            Replace("&AP_NAME&", data.custName).Replace("&AR_CODE&", data.custCode).Replace("&AR_NAME&", data.custName).
                    Replace("&REMARK&", data.remark).Replace("&CUST_CODE&", data.custCode).Replace("&CUST_NAME&", data.custName).
                    Replace("&AP_CODE&", data.custCode).Replace("&AP_NAME&", data.custName).Replace("&AR_CODE&", data.custCode).
                    Replace("&AR_NAME&", data.custName);
        }
        
        /// <summary>
        /// Department rows for one GL line when the company flag _use_department is 1. Share rows
        /// whose docLineNumber equals the line's _lineNumber each become one row with their own
        /// ratio and amount. Otherwise the header departmentCode gives one 100% row for the line's
        /// whole debit or credit. Returns null when the feature is off, or when there are no shares
        /// and no code.
        /// </summary>
        public List<_glDetailOtherStruct> processAccountDetailDepartment( docFormatGL docFormatGL, _glDetailStruct glDetailStruct)
        {
            if (_g.g._companyProfile._use_department == 1)
            {
                // Runs when any shares exist or the header has a code; shares belong to the whole
                // document and are filtered per line next.
                if (((data.shareDepartments != null) && (data.shareDepartments.Count > 0)) || (data.departmentCode.Length > 0))
                {
                    List<_glDetailOtherStruct> __departmentStrutList = new List<_glDetailOtherStruct>();
                    // FindAll leaves out shares for other lines. If shares exist only for other
                    // lines and departmentCode is empty, the result is an empty list, not null.
                    List<_transDetailAllowcate> shareList = (data.shareDepartments == null)? null : data.shareDepartments.FindAll(x=>x.docLineNumber == glDetailStruct._lineNumber);
                    
                    if ((shareList != null) && (shareList.Count > 0))
                    {
                        for (int i = 0; i < shareList.Count; i++)
                        {
                            // Ratio and amount are copied from the share, not recomputed from the
                            // line, so shares of 60 and 40 percent with amounts 600 and 400 give
                            // those two rows whatever the line total is.
                            decimal __ratio = shareList[i].ratio;
                            decimal __amount = shareList[i].amount;
                            string __department_code = shareList[i].code;
                            string __department_name = shareList[i].name1;
                            {   // by department
                                _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                                __departmentStruct._accountCode = glDetailStruct._accountCode;
                                __departmentStruct._accountName = glDetailStruct._accountName;
                                __departmentStruct._code = __department_code;
                                __departmentStruct._name_1 = __department_name;
                                __departmentStruct._accountDescription = glDetailStruct._accountDescription;
                                __departmentStruct._debitOrCredit = glDetailStruct._debitOrCredit;
                                __departmentStruct._lineNumber = glDetailStruct._lineNumber;
                                __departmentStruct._percent = __ratio;
                                __departmentStruct._amount = __amount;
                                __departmentStruct._sortStr = glDetailStruct._sortStr;
                                // The share's position among the matching shares: 0, 1, 2 and so
                                // on.
                                __departmentStruct._lineNumberDetail = i;
                                __departmentStrutList.Add(__departmentStruct);
                            }
                        }
                    }
                    else
                    {
                        if (data.departmentCode.Length > 0)
                        {
                            _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                            __departmentStruct._accountCode = glDetailStruct._accountCode;
                            __departmentStruct._accountName = glDetailStruct._accountName;
                            __departmentStruct._code = data.departmentCode;
                            __departmentStruct._name_1 = data.departmentName;
                            __departmentStruct._accountDescription = glDetailStruct._accountDescription;
                            __departmentStruct._debitOrCredit = glDetailStruct._debitOrCredit;
                            __departmentStruct._lineNumber = glDetailStruct._lineNumber;
                            __departmentStruct._percent = 100;
                            // Debit for _debitOrCredit 0, credit otherwise, so the single row
                            // carries the line's full amount.
                            __departmentStruct._amount = (glDetailStruct._debitOrCredit == 0)? glDetailStruct._debit : glDetailStruct._credit;
                            __departmentStruct._sortStr = glDetailStruct._sortStr;
                            __departmentStruct._lineNumberDetail = 0;
                            __departmentStrutList.Add(__departmentStruct);
                        }
                    }
                    return __departmentStrutList;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Project rows, built by the same rules as department rows, gated by _use_project and
        /// drawn from shareProjects or from projectCode and projectName.
        /// </summary>
        public List<_glDetailOtherStruct> processAccountDetailProject(docFormatGL docFormatGL, _glDetailStruct glDetailStruct)
        {
            if (_g.g._companyProfile._use_project == 1)
            {
                if ((( data.shareProjects != null) && ( data.shareProjects.Count > 0))
                    || (data.projectCode.Length > 0))
                {
                    // The list and locals reuse department names but hold project data.
                    List<_glDetailOtherStruct> __departmentStrutList = new List<_glDetailOtherStruct>();
                    List<_transDetailAllowcate> shareList = (data.shareProjects == null) ? null : data.shareProjects.FindAll(x=>x.docLineNumber == glDetailStruct._lineNumber);
                    
                    if ((shareList != null) && (shareList.Count > 0))
                    {
                        for (int i = 0; i < shareList.Count; i++)
                        {
                            decimal __ratio = shareList[i].ratio;
                            decimal __amount = shareList[i].amount;
                            string __department_code = shareList[i].code;
                            string __department_name = shareList[i].name1;
                            {
                                _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                                __departmentStruct._accountCode = glDetailStruct._accountCode;
                                __departmentStruct._accountName = glDetailStruct._accountName;
                                __departmentStruct._code = __department_code;
                                __departmentStruct._name_1 = __department_name;
                                __departmentStruct._accountDescription = glDetailStruct._accountDescription;
                                __departmentStruct._debitOrCredit = glDetailStruct._debitOrCredit;
                                __departmentStruct._lineNumber = glDetailStruct._lineNumber;
                                __departmentStruct._percent = __ratio;
                                __departmentStruct._amount = __amount;
                                __departmentStruct._sortStr = glDetailStruct._sortStr;
                                __departmentStruct._lineNumberDetail = i;
                                __departmentStrutList.Add(__departmentStruct);
                            }
                        }
                    }
                    else
                    {
                        if (data.projectCode.Length > 0)
                        {
                            _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                            __departmentStruct._accountCode = glDetailStruct._accountCode;
                            __departmentStruct._accountName = glDetailStruct._accountName;
                            __departmentStruct._code = data.projectCode;
                            __departmentStruct._name_1 = data.projectName;
                            __departmentStruct._accountDescription = glDetailStruct._accountDescription;
                            __departmentStruct._debitOrCredit = glDetailStruct._debitOrCredit;
                            __departmentStruct._lineNumber = glDetailStruct._lineNumber;
                            __departmentStruct._percent = 100;
                            __departmentStruct._amount = (glDetailStruct._debitOrCredit == 0)? glDetailStruct._debit : glDetailStruct._credit;
                            __departmentStruct._sortStr = glDetailStruct._sortStr;
                            __departmentStruct._lineNumberDetail = 0;
                            __departmentStrutList.Add(__departmentStruct);
                        }
                    }
                    return __departmentStrutList;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Allocation rows, gated by _use_allocate and built from shareAllocates or from
        /// allocateCode and allocateName, with the same null and empty-list outcomes.
        /// </summary>
        public List<_glDetailOtherStruct> processAccountAllocate(docFormatGL docFormatGL, _glDetailStruct detailStrut)
        {
            if (_g.g._companyProfile._use_allocate == 1)
            {
                if (((data.shareAllocates != null) && (data.shareAllocates.Count > 0)) || (data.allocateCode.Length > 0))
                {
                    List<_glDetailOtherStruct> __departmentStrutList = new List<_glDetailOtherStruct>();
                    List<_transDetailAllowcate> shareList = (data.shareAllocates == null) ? null : data.shareAllocates.FindAll(x=>x.docLineNumber == detailStrut._lineNumber);
                    
                    if ((shareList != null) && (shareList.Count > 0))
                    {
                        for (int i = 0; i < shareList.Count; i++)
                        {
                            decimal __ratio = shareList[i].ratio;
                            decimal __amount = shareList[i].amount;
                            string __department_code = shareList[i].code;
                            string __department_name = shareList[i].name1;
                            {
                                _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                                __departmentStruct._accountCode = detailStrut._accountCode;
                                __departmentStruct._accountName = detailStrut._accountName;
                                __departmentStruct._code = __department_code;
                                __departmentStruct._name_1 = __department_name;
                                __departmentStruct._accountDescription = detailStrut._accountDescription;
                                __departmentStruct._debitOrCredit = detailStrut._debitOrCredit;
                                __departmentStruct._lineNumber = detailStrut._lineNumber;
                                __departmentStruct._percent = __ratio;
                                __departmentStruct._amount = __amount;
                                __departmentStruct._sortStr = detailStrut._sortStr;
                                __departmentStruct._lineNumberDetail = i;
                                __departmentStrutList.Add(__departmentStruct);
                            }
                        }
                    }
                    else
                    {
                        if (data.allocateCode.Length > 0)
                        {
                            _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                            __departmentStruct._accountCode = detailStrut._accountCode;
                            __departmentStruct._accountName = detailStrut._accountName;
                            __departmentStruct._code = data.allocateCode;
                            __departmentStruct._name_1 = data.allocateName;
                            __departmentStruct._accountDescription = detailStrut._accountDescription;
                            __departmentStruct._debitOrCredit = detailStrut._debitOrCredit;
                            __departmentStruct._lineNumber = detailStrut._lineNumber;
                            __departmentStruct._percent = 100;
                            __departmentStruct._amount = (detailStrut._debitOrCredit == 0)? detailStrut._debit : detailStrut._credit;
                            __departmentStruct._sortStr = detailStrut._sortStr;
                            __departmentStruct._lineNumberDetail = 0;
                            __departmentStrutList.Add(__departmentStruct);
                        }
                    }
                    return __departmentStrutList;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Rows for the unit dimension, gated by _use_unit and built from shareSites or from
        /// sideCode and sideName.
        /// </summary>
        public List<_glDetailOtherStruct> processAccountSide(docFormatGL docFormatGL, _glDetailStruct detailStrut)
        {
            if (_g.g._companyProfile._use_unit == 1)
            {
                if (((data.shareSites != null) && (data.shareSites.Count > 0)) || (data.sideCode.Length > 0))
                {
                    List<_glDetailOtherStruct> __departmentStrutList = new List<_glDetailOtherStruct>();
                    List<_transDetailAllowcate> shareList = (data.shareSites == null) ? null : data.shareSites.FindAll(x=>x.docLineNumber == detailStrut._lineNumber);
                    
                    if ((shareList != null) && (shareList.Count > 0))
                    {
                        for (int i = 0; i < shareList.Count; i++)
                        {
                            decimal __ratio = shareList[i].ratio;
                            decimal __amount = shareList[i].amount;
                            string __department_code = shareList[i].code;
                            string __department_name = shareList[i].name1;
                            {
                                _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                                __departmentStruct._accountCode = detailStrut._accountCode;
                                __departmentStruct._accountName = detailStrut._accountName;
                                __departmentStruct._code = __department_code;
                                __departmentStruct._name_1 = __department_name;
                                __departmentStruct._accountDescription = detailStrut._accountDescription;
                                __departmentStruct._debitOrCredit = detailStrut._debitOrCredit;
                                __departmentStruct._lineNumber = detailStrut._lineNumber;
                                __departmentStruct._percent = __ratio;
                                __departmentStruct._amount = __amount;
                                __departmentStruct._sortStr = detailStrut._sortStr;
                                __departmentStruct._lineNumberDetail = i;
                                __departmentStrutList.Add(__departmentStruct);
                            }
                        }
                    }
                    else
                    {
                        if (data.sideCode.Length > 0)
                        {
                            _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                            __departmentStruct._accountCode = detailStrut._accountCode;
                            __departmentStruct._accountName = detailStrut._accountName;
                            __departmentStruct._code = data.sideCode;
                            __departmentStruct._name_1 = data.sideName;
                            __departmentStruct._accountDescription = detailStrut._accountDescription;
                            __departmentStruct._debitOrCredit = detailStrut._debitOrCredit;
                            __departmentStruct._lineNumber = detailStrut._lineNumber;
                            __departmentStruct._percent = 100;
                            __departmentStruct._amount = (detailStrut._debitOrCredit == 0)? detailStrut._debit : detailStrut._credit;
                            __departmentStruct._sortStr = detailStrut._sortStr;
                            __departmentStruct._lineNumberDetail = 0;
                            __departmentStrutList.Add(__departmentStruct);
                        }
                    }
                    return __departmentStrutList;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Job rows, gated by _use_job and built from shareJobs or from jobCode and jobName.
        /// </summary>
        public List<_glDetailOtherStruct> processAccountJob( docFormatGL docFormatGL, _glDetailStruct detailStrut)
        {   
            if (_g.g._companyProfile._use_job == 1)
            {   // job
                if (((data.shareJobs != null) && (data.shareJobs.Count > 0)) || (data.jobCode.Length > 0))
                {
                    List<_glDetailOtherStruct> __departmentStrutList = new List<_glDetailOtherStruct>();
                    List<_transDetailAllowcate> shareList = (data.shareJobs == null) ? null : data.shareJobs.FindAll(x=>x.docLineNumber == detailStrut._lineNumber);
                    
                    if ((shareList != null) && (shareList.Count > 0))
                    {
                        for (int i = 0; i < shareList.Count; i++)
                        {
                            decimal __ratio = shareList[i].ratio;
                            decimal __amount = shareList[i].amount;
                            string __department_code = shareList[i].code;
                            string __department_name = shareList[i].name1;
                            {
                                _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                                __departmentStruct._accountCode = detailStrut._accountCode;
                                __departmentStruct._accountName = detailStrut._accountName;
                                __departmentStruct._code = __department_code;
                                __departmentStruct._name_1 = __department_name;
                                __departmentStruct._accountDescription = detailStrut._accountDescription;
                                __departmentStruct._debitOrCredit = detailStrut._debitOrCredit;
                                __departmentStruct._lineNumber = detailStrut._lineNumber;
                                __departmentStruct._percent = __ratio;
                                __departmentStruct._amount = __amount;
                                __departmentStruct._sortStr = detailStrut._sortStr;
                                __departmentStruct._lineNumberDetail = i;
                                __departmentStrutList.Add(__departmentStruct);
                            }
                        }
                    }
                    else
                    {
                        if (data.jobCode.Length > 0)
                        {
                            _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                            __departmentStruct._accountCode = detailStrut._accountCode;
                            __departmentStruct._accountName = detailStrut._accountName;
                            __departmentStruct._code = data.jobCode;
                            __departmentStruct._name_1 = data.jobName;
                            __departmentStruct._accountDescription = detailStrut._accountDescription;
                            __departmentStruct._debitOrCredit = detailStrut._debitOrCredit;
                            __departmentStruct._lineNumber = detailStrut._lineNumber;
                            __departmentStruct._percent = 100;
                            __departmentStruct._amount = (detailStrut._debitOrCredit == 0)? detailStrut._debit : detailStrut._credit;
                            __departmentStruct._sortStr = detailStrut._sortStr;
                            __departmentStruct._lineNumberDetail = 0;
                            __departmentStrutList.Add(__departmentStruct);
                        }
                    }
                    return __departmentStrutList;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Writes all five dimension row sets straight into glTemp for one line built by
        /// _accountByDetail. Unlike the per-dimension methods, it matches shares by the source
        /// detail line number, takes the side from isDebit, and gives the single-code row the
        /// amount passed in, before the rounding applied to the line.
        /// </summary>
        public void processDist(_transDataStruct data, string accountCode, _g.g._transControlTypeEnum transFlagCompare, string __item_code, int __line_number, _glStruct glTemp, _glDetailStruct detailStrut, decimal amount, bool isDebit, string extraWhere)
        {
            if (_g.g._companyProfile._use_department == 1)
            {
                if (((data.shareDepartments != null)
                    && (data.shareDepartments.Count > 0)) || (data.departmentCode.Length > 0))
                {
                    // __line_number is the detail row's lineNumber, so shares here must be keyed
                    // by document line, not by GL line.
                    List<_transDetailAllowcate> shareList = (data.shareDepartments == null)? null : data.shareDepartments.FindAll(x=>x.docLineNumber == __line_number);
                    if ((shareList != null) && (shareList.Count > 0))
                    {
                        for (int i = 0; i < shareList.Count; i++)
                        {
                            decimal __ratio = shareList[i].ratio;
                            decimal __amount = shareList[i].amount;
                            string __department_code = shareList[i].code;
                            string __department_name = shareList[i].name1;
                            {   // by department
                                _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                                __departmentStruct._accountCode = detailStrut._accountCode;
                                __departmentStruct._accountName = detailStrut._accountName;
                                __departmentStruct._code = __department_code;
                                __departmentStruct._name_1 = __department_name;
                                __departmentStruct._accountDescription = detailStrut._accountDescription;
                                // The side follows isDebit, which matches the GL line's own side.
                                __departmentStruct._debitOrCredit = isDebit == true ? 0 : 1;
                                __departmentStruct._lineNumber = detailStrut._lineNumber;
                                __departmentStruct._percent = __ratio;
                                __departmentStruct._amount = __amount;
                                __departmentStruct._sortStr = detailStrut._sortStr;
                                __departmentStruct._lineNumberDetail = i;
                                // Rows go straight into glTemp instead of a returned list, so they
                                // accumulate with the rows of earlier lines and earlier calls on
                                // the same glTemp.
                                glTemp._glDepartmentDetail.Add(__departmentStruct);
                            }
                        }

                    }
                    else
                    {
                        if (data.departmentCode.Length > 0)
                        {
                            _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                            __departmentStruct._accountCode = detailStrut._accountCode;
                            __departmentStruct._accountName = detailStrut._accountName;
                            __departmentStruct._code = data.departmentCode;
                            __departmentStruct._name_1 = data.departmentName;
                            __departmentStruct._accountDescription = detailStrut._accountDescription;
                            __departmentStruct._debitOrCredit = isDebit == true ? 0 : 1;
                            __departmentStruct._lineNumber = detailStrut._lineNumber;
                            __departmentStruct._percent = 100;
                            // The amount passed in is not rounded, unlike the line's own debit or
                            // credit.
                            __departmentStruct._amount = amount;
                            __departmentStruct._sortStr = detailStrut._sortStr;
                            __departmentStruct._lineNumberDetail = 0;
                            glTemp._glDepartmentDetail.Add(__departmentStruct);
                        }
                    }
                }
            }
            // Project block with the same structure; it filters shareProjects by the detail line
            // number and appends to glTemp._glProjectDetail.
            if (_g.g._companyProfile._use_project == 1)
            {
                if (((data.shareProjects != null)
                    && ( data.shareProjects.Count > 0)) || (data.projectCode.Length > 0))
                {
                    List<_transDetailAllowcate> shareList = (data.shareProjects == null) ? null : data.shareProjects.FindAll(x=>x.docLineNumber == __line_number);
                    
                    if ((shareList != null) && (shareList.Count > 0))
                    {
                        for (int i = 0; i < shareList.Count; i++)
                        {
                            decimal __ratio = shareList[i].ratio;
                            decimal __amount = shareList[i].amount;
                            string __department_code = shareList[i].code;
                            string __department_name = shareList[i].name1;
                            {
                                _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                                __departmentStruct._accountCode = detailStrut._accountCode;
                                __departmentStruct._accountName = detailStrut._accountName;
                                __departmentStruct._code = __department_code;
                                __departmentStruct._name_1 = __department_name;
                                __departmentStruct._accountDescription = detailStrut._accountDescription;
                                __departmentStruct._debitOrCredit = isDebit == true ? 0 : 1;
                                __departmentStruct._lineNumber = detailStrut._lineNumber;
                                __departmentStruct._percent = __ratio;
                                __departmentStruct._amount = __amount;
                                __departmentStruct._sortStr = detailStrut._sortStr;
                                __departmentStruct._lineNumberDetail = i;
                                glTemp._glProjectDetail.Add(__departmentStruct);
                            }
                        }
                    }
                    else
                    {
                        if (data.projectCode.Length > 0)
                        {
                            _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                            __departmentStruct._accountCode = detailStrut._accountCode;
                            __departmentStruct._accountName = detailStrut._accountName;
                            __departmentStruct._code = data.projectCode;
                            __departmentStruct._name_1 = data.projectName;
                            __departmentStruct._accountDescription = detailStrut._accountDescription;
                            __departmentStruct._debitOrCredit = isDebit == true ? 0 : 1;
                            __departmentStruct._lineNumber = detailStrut._lineNumber;
                            __departmentStruct._percent = 100;
                            __departmentStruct._amount = amount;
                            __departmentStruct._sortStr = detailStrut._sortStr;
                            __departmentStruct._lineNumberDetail = 0;
                            glTemp._glProjectDetail.Add(__departmentStruct);
                        }
                    }
                }
            }
            // Allocation block; it appends to glTemp._glAllocateDetail.
            if (_g.g._companyProfile._use_allocate == 1)
            {
                if (((data.shareAllocates != null)
                    && ( data.shareAllocates.Count > 0)) || (data.allocateCode.Length > 0))
                {
                    List<_transDetailAllowcate> shareList = (data.shareAllocates == null) ? null : data.shareAllocates.FindAll(x=>x.docLineNumber == __line_number);
                    
                    if ((shareList != null) && (shareList.Count > 0))
                    {
                        for (int i = 0; i < shareList.Count; i++)
                        {
                            decimal __ratio = shareList[i].ratio;
                            decimal __amount = shareList[i].amount;
                            string __department_code = shareList[i].code;
                            string __department_name = shareList[i].name1;
                            {
                                _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                                __departmentStruct._accountCode = detailStrut._accountCode;
                                __departmentStruct._accountName = detailStrut._accountName;
                                __departmentStruct._code = __department_code;
                                __departmentStruct._name_1 = __department_name;
                                __departmentStruct._accountDescription = detailStrut._accountDescription;
                                __departmentStruct._debitOrCredit = (isDebit == true) ? 0 : 1;
                                __departmentStruct._lineNumber = detailStrut._lineNumber;
                                __departmentStruct._percent = __ratio;
                                __departmentStruct._amount = __amount;
                                __departmentStruct._sortStr = detailStrut._sortStr;
                                __departmentStruct._lineNumberDetail = i;
                                glTemp._glAllocateDetail.Add(__departmentStruct);
                            }
                        }
                    }
                    else
                    {
                        if (data.allocateCode.Length > 0)
                        {
                            _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                            __departmentStruct._accountCode = detailStrut._accountCode;
                            __departmentStruct._accountName = detailStrut._accountName;
                            __departmentStruct._code = data.allocateCode;
                            __departmentStruct._name_1 = data.allocateName;
                            __departmentStruct._accountDescription = detailStrut._accountDescription;
                            __departmentStruct._debitOrCredit = isDebit == true ? 0 : 1;
                            __departmentStruct._lineNumber = detailStrut._lineNumber;
                            __departmentStruct._percent = 100;
                            __departmentStruct._amount = amount;
                            __departmentStruct._sortStr = detailStrut._sortStr;
                            __departmentStruct._lineNumberDetail = 0;
                            glTemp._glAllocateDetail.Add(__departmentStruct);
                        }
                    }
                }
            }
            // Unit block, gated by _use_unit; it appends to glTemp._glSideDetail.
            if (_g.g._companyProfile._use_unit == 1)
            {
                if (((data.shareSites != null)
                    && (data.shareSites.Count > 0)) || (data.sideCode.Length > 0))
                {
                    List<_transDetailAllowcate> shareList = (data.shareSites == null) ? null : data.shareSites.FindAll(x=>x.docLineNumber == __line_number);
                    
                    if ((shareList != null) && (shareList.Count > 0))
                    {
                        for (int i = 0; i < shareList.Count; i++)
                        {
                            decimal __ratio = shareList[i].ratio;
                            decimal __amount = shareList[i].amount;
                            string __department_code = shareList[i].code;
                            string __department_name = shareList[i].name1;
                            {
                                _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                                __departmentStruct._accountCode = detailStrut._accountCode;
                                __departmentStruct._accountName = detailStrut._accountName;
                                __departmentStruct._code = __department_code;
                                __departmentStruct._name_1 = __department_name;
                                __departmentStruct._accountDescription = detailStrut._accountDescription;
                                __departmentStruct._debitOrCredit = (isDebit == true) ? 0 : 1;
                                __departmentStruct._lineNumber = detailStrut._lineNumber;
                                __departmentStruct._percent = __ratio;
                                __departmentStruct._amount = __amount;
                                __departmentStruct._sortStr = detailStrut._sortStr;
                                __departmentStruct._lineNumberDetail = i;
                                glTemp._glSideDetail.Add(__departmentStruct);
                            }
                        }
                    }
                    else
                    {
                        if (data.sideCode.Length > 0)
                        {
                            _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                            __departmentStruct._accountCode = detailStrut._accountCode;
                            __departmentStruct._accountName = detailStrut._accountName;
                            __departmentStruct._code = data.sideCode;
                            __departmentStruct._name_1 = data.sideName;
                            __departmentStruct._accountDescription = detailStrut._accountDescription;
                            __departmentStruct._debitOrCredit = isDebit == true ? 0 : 1;
                            __departmentStruct._lineNumber = detailStrut._lineNumber;
                            __departmentStruct._percent = 100;
                            __departmentStruct._amount = amount;
                            __departmentStruct._sortStr = detailStrut._sortStr;
                            __departmentStruct._lineNumberDetail = 0;
                            glTemp._glSideDetail.Add(__departmentStruct);
                        }
                    }
                }
            }
            // Job block, gated by _use_job; it appends to glTemp._glJobDetail.
            if (_g.g._companyProfile._use_job == 1)
            {                
                if (((data.shareJobs != null)
                    && (data.shareJobs.Count > 0)) || (data.jobCode.Length > 0))
                {
                    List<_transDetailAllowcate> shareList = (data.shareJobs == null) ? null : data.shareJobs.FindAll(x=>x.docLineNumber == __line_number);
                    
                    if ((shareList != null) && (shareList.Count > 0))
                    {
                        for (int i = 0; i < shareList.Count; i++)
                        {
                            decimal __ratio = shareList[i].ratio;
                            decimal __amount = shareList[i].amount;
                            string __department_code = shareList[i].code;
                            string __department_name = shareList[i].name1;
                            {
                                _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                                __departmentStruct._accountCode = detailStrut._accountCode;
                                __departmentStruct._accountName = detailStrut._accountName;
                                __departmentStruct._code = __department_code;
                                __departmentStruct._name_1 = __department_name;
                                __departmentStruct._accountDescription = detailStrut._accountDescription;
                                __departmentStruct._debitOrCredit = (isDebit == true) ? 0 : 1;
                                __departmentStruct._lineNumber = detailStrut._lineNumber;
                                __departmentStruct._percent = __ratio;
                                __departmentStruct._amount = __amount;
                                __departmentStruct._sortStr = detailStrut._sortStr;
                                __departmentStruct._lineNumberDetail = i;
                                glTemp._glJobDetail.Add(__departmentStruct);
                            }
                        }
                    }
                    else
                    {
                        if (data.jobCode.Length > 0)
                        {
                            _glDetailOtherStruct __departmentStruct = new _glDetailOtherStruct();
                            __departmentStruct._accountCode = detailStrut._accountCode;
                            __departmentStruct._accountName = detailStrut._accountName;
                            __departmentStruct._code = data.jobCode;
                            __departmentStruct._name_1 = data.jobName;
                            __departmentStruct._accountDescription = detailStrut._accountDescription;
                            __departmentStruct._debitOrCredit = isDebit == true ? 0 : 1;
                            __departmentStruct._lineNumber = detailStrut._lineNumber;
                            __departmentStruct._percent = 100;
                            __departmentStruct._amount = amount;
                            __departmentStruct._sortStr = detailStrut._sortStr;
                            __departmentStruct._lineNumberDetail = 0;
                            glTemp._glJobDetail.Add(__departmentStruct);
                        }
                    }
                }
            }
        }
    }
}
