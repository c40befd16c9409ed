using System.Data;
using System.Text;

namespace VELRETEC {
    public partial class _transProcessUserControl
    {
        private bool _processByDist(_accountDistType distType, _accountDetailType accountType, DataTable icTransDetail, DataTable depaermentTransDetailTable, string docNo, string accountCode, string departmentcode, _g.g._transControlTypeEnum transFlagCompare, _glStruct glTemp, string accountDescription, bool isDebit, string custCode, string custName, string extraWhere)
        {
            this._lineNumberDepartment = 1;
            accountCode = accountCode.Replace(" ", "");
            if (accountCode.IndexOf("&") == -1 || icTransDetail.Rows.Count == 0)
            {
                return false;
            }
            string overCode = "";
            if (accountCode.IndexOf(',') != -1)
            {
                string[] name = accountCode.Split(new char[]{','});
                accountCode = name[0];
                overCode = name[1];
            }
            bool match = false;
            DataRow[] foundRow = (icTransDetail.Rows.Count == 0) ? null : icTransDetail.Select(_g.d.ic_trans_detail._trans_flag + " = " + _g.g._transFlagGlobal._transFlag(transFlagCompare).ToString() + " and " + _g.d.ic_trans_detail._doc_no + " = '" + docNo + "' " + extraWhere);
            if (foundRow != null && foundRow.Length != 0)
            {
                for (int i = 0; i < foundRow.Length; i++)
                {
                    DataRow row = foundRow[i];
                    var accountCodeFound = "";
                    string nowDescription = accountDescription;
                    decimal amount = 0.0m;
                    string code;
                    switch(accountType)
                    {
                        case _accountDetailType.ธนาคาร_โอนเงินระหว่างธนาคาร_ออก:
                        {
                            code = row["pass_book_code"].ToString().Trim();
                            DataRow[] passBookRows = this._passBook.Select(_g.d.erp_pass_book._code + " = '" + code + "'");
                            if (passBookRows.Length != 0)
                            {
                                decimal transferAndFeeAmount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._transfer_amount].ToString()) + MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._fee_amount].ToString());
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
                            if (accountCodeFound.Length == 0)
                            {
                                accountCodeFound = "blank";
                                nowDescription = code;
                            }
                            break;
                        }
                        case _accountDetailType.สินค้า_ต้นทุน:
                        {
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
                            if (accountCodeFound.Length == 0)
                            {
                                accountCodeFound = "blank";
                                nowDescription = code;
                            }
                            break;
                        }
                        case _accountDetailType.เงินสดย่อย:
                        {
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
                    if (accountCodeFound.Length > 0 || row[_g.d.cb_trans_detail._remark].ToString().Trim().Length > 0)
                    {
                        DataRow[] findRow;
                        match = true;
                        decimal debit = 0.0m;
                        decimal credit = 0.0m;
                        string nowCodeName = "";
                        if ((findRow = this._chatOfAccount.Select("code='" + accountCodeFound.Trim() + "'")).Length != 0)
                        {
                            nowCodeName = findRow[0][_g.d.gl_chart_of_account._name_1].ToString();
                        }
                        string descripName = nowDescription;
                        try
                        {
                            descripName = descripName.Replace("&ACC_NAME&", _g.g._companyProfile._gl_trans_type == 0 ? nowCodeName : "");
                        }
                        catch
                        {
                        }
                        StringBuilder arRemark = new StringBuilder(_transRemark.Trim() + " " + row[_g.d.cb_trans_detail._remark].ToString());
                        while (arRemark.Length > 0 && arRemark[0] == ' ')
                        {
                            arRemark.Remove(0, 1);
                        }
                        descripName = descripName.Replace("&REMARK&", arRemark.ToString());
                        descripName = descripName.Replace("&CUST_CODE&", custCode);
                        descripName = descripName.Replace("&CUST_NAME&", custName);
                        descripName = descripName.Replace("&AP_CODE&", custCode);
                        descripName = descripName.Replace("&AP_NAME&", custName);
                        descripName = descripName.Replace("&AR_CODE&", custCode);
                        descripName = descripName.Replace("&AR_NAME&", custName);
                        if (isDebit)
                        {
                            debit = amount;
                        }
                        else
                        {
                            credit = amount;
                        }
                        if (accountCodeFound.Trim().Length > 0 && (debit != 0.0m || credit != 0.0m))
                        {
                            if (distType != _accountDistType.แผนก)
                            {
                                if (distType != _accountDistType.โครงการ)
                                {
                                    if (distType == _accountDistType.การจัดสรร)
                                    {
                                        DataRow[] array22 = (depaermentTransDetailTable.Rows.Count == 0) ? null : depaermentTransDetailTable.Select(_g.d.ic_trans_detail_allocate._trans_flag + " = " + _g.g._transFlagGlobal._transFlag(transFlagCompare).ToString() + " and " + _g.d.ic_trans_detail_allocate._doc_no + " = '" + docNo + "' " + extraWhere);
                                        if (array22 != null && array22.Length != 0 || departmentcode.Length > 0)
                                        {
                                            if (array22 != null && array22.Length != 0)
                                            {
                                                for (int l = 0; l < array22.Length; l++)
                                                {
                                                    decimal num7 = MyLib._myGlobal._decimalPhase(array22[l][_g.d.ic_trans_detail_allocate._ratio].ToString());
                                                    decimal num8 = MyLib._myGlobal._decimalPhase(array22[l][_g.d.ic_trans_detail_allocate._amount].ToString());
                                                    string text5 = array22[l][_g.d.ic_trans_detail_allocate._allocate_code].ToString();
                                                    string text6 = "";
                                                    string filterExpression = _g.d.erp_allocate_list._code + "='" + text5 + "'";
                                                    DataRow[] array23 = this._allocateTable.Select(filterExpression);
                                                    if (array23.Length != 0)
                                                    {
                                                        text6 = array23[0][_g.d.erp_allocate_list._name_1].ToString();
                                                    }
                                                    _glDetailOtherStruct _glDetailOtherStruct = new _glDetailOtherStruct();
                                                    _glDetailOtherStruct._accountCode = accountCodeFound;
                                                    _glDetailOtherStruct._accountName = nowCodeName;
                                                    _glDetailOtherStruct._code = text5;
                                                    _glDetailOtherStruct._name_1 = text6;
                                                    _glDetailOtherStruct._accountDescription = descripName;
                                                    _glDetailOtherStruct._debitOrCredit = (isDebit ? 0 : 1);
                                                    _glDetailOtherStruct._lineNumber = this._lineNumber - 1;
                                                    _glDetailOtherStruct._percent = num7;
                                                    _glDetailOtherStruct._amount = num8;
                                                    _glDetailOtherStruct._sortStr = (isDebit ? "0" : "1") + accountCodeFound;
                                                    _glDetailOtherStruct._lineNumberDetail = this._lineNumberDepartment;
                                                    this._lineNumberDepartment++;
                                                    glTemp._glAllocateDetail.Add(_glDetailOtherStruct);
                                                }
                                            }
                                            else if (departmentcode.Length > 0)
                                            {
                                                string text7 = "";
                                                string filterExpression2 = _g.d.erp_allocate_list._code + "='" + departmentcode + "' ";
                                                DataRow[] array24 = this._allocateTable.Select(filterExpression2);
                                                if (array24.Length != 0)
                                                {
                                                    text7 = array24[0][_g.d.erp_allocate_list._name_1].ToString();
                                                }
                                                _glDetailOtherStruct _glDetailOtherStruct2 = new _glDetailOtherStruct();
                                                _glDetailOtherStruct2._accountCode = accountCodeFound;
                                                _glDetailOtherStruct2._accountName = nowCodeName;
                                                _glDetailOtherStruct2._code = departmentcode;
                                                _glDetailOtherStruct2._name_1 = text7;
                                                _glDetailOtherStruct2._accountDescription = descripName;
                                                _glDetailOtherStruct2._debitOrCredit = (isDebit ? 0 : 1);
                                                _glDetailOtherStruct2._lineNumber = this._lineNumber - 1;
                                                _glDetailOtherStruct2._percent = 100.0m;
                                                _glDetailOtherStruct2._amount = amount;
                                                _glDetailOtherStruct2._sortStr = (isDebit ? "0" : "1") + accountCodeFound;
                                                _glDetailOtherStruct2._lineNumberDetail = this._lineNumberDepartment;
                                                this._lineNumberDepartment++;
                                                glTemp._glAllocateDetail.Add(_glDetailOtherStruct2);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    DataRow[] array25 = (depaermentTransDetailTable.Rows.Count == 0) ? null : depaermentTransDetailTable.Select(_g.d.ic_trans_detail_project._trans_flag + " = " + _g.g._transFlagGlobal._transFlag(transFlagCompare).ToString() + " and " + _g.d.ic_trans_detail_project._doc_no + " = '" + docNo + "' " + extraWhere);
                                    if (array25 != null && array25.Length != 0 || departmentcode.Length > 0)
                                    {
                                        if (array25 != null && array25.Length != 0)
                                        {
                                            for (int m = 0; m < array25.Length; m++)
                                            {
                                                decimal num9 = MyLib._myGlobal._decimalPhase(array25[m][_g.d.ic_trans_detail_project._ratio].ToString());
                                                decimal num10 = MyLib._myGlobal._decimalPhase(array25[m][_g.d.ic_trans_detail_project._amount].ToString());
                                                string text8 = array25[m][_g.d.ic_trans_detail_project._project_code].ToString();
                                                string text9 = "";
                                                string filterExpression3 = _g.d.erp_project_list._code + "='" + text8 + "'";
                                                DataRow[] array26 = this._projectTable.Select(filterExpression3);
                                                if (array26.Length != 0)
                                                {
                                                    text9 = array26[0][_g.d.erp_project_list._name_1].ToString();
                                                }
                                                _glDetailOtherStruct _glDetailOtherStruct3 = new _glDetailOtherStruct();
                                                _glDetailOtherStruct3._accountCode = accountCodeFound;
                                                _glDetailOtherStruct3._accountName = nowCodeName;
                                                _glDetailOtherStruct3._code = text8;
                                                _glDetailOtherStruct3._name_1 = text9;
                                                _glDetailOtherStruct3._accountDescription = descripName;
                                                _glDetailOtherStruct3._debitOrCredit = (isDebit ? 0 : 1);
                                                _glDetailOtherStruct3._lineNumber = this._lineNumber - 1;
                                                _glDetailOtherStruct3._percent = num9;
                                                _glDetailOtherStruct3._amount = num10;
                                                _glDetailOtherStruct3._sortStr = (isDebit ? "0" : "1") + accountCodeFound;
                                                _glDetailOtherStruct3._lineNumberDetail = this._lineNumberDepartment;
                                                this._lineNumberDepartment++;
                                                glTemp._glProjectDetail.Add(_glDetailOtherStruct3);
                                            }
                                        }
                                        else if (departmentcode.Length > 0)
                                        {
                                            string text10 = "";
                                            string filterExpression4 = _g.d.erp_project_list._code + "='" + departmentcode + "' ";
                                            DataRow[] array27 = this._projectTable.Select(filterExpression4);
                                            if (array27.Length != 0)
                                            {
                                                text10 = array27[0][_g.d.erp_project_list._name_1].ToString();
                                            }
                                            _glDetailOtherStruct _glDetailOtherStruct4 = new _glDetailOtherStruct();
                                            _glDetailOtherStruct4._accountCode = accountCodeFound;
                                            _glDetailOtherStruct4._accountName = nowCodeName;
                                            _glDetailOtherStruct4._code = departmentcode;
                                            _glDetailOtherStruct4._name_1 = text10;
                                            _glDetailOtherStruct4._accountDescription = descripName;
                                            _glDetailOtherStruct4._debitOrCredit = (isDebit ? 0 : 1);
                                            _glDetailOtherStruct4._lineNumber = this._lineNumber - 1;
                                            _glDetailOtherStruct4._percent = 100.0m;
                                            _glDetailOtherStruct4._amount = amount;
                                            _glDetailOtherStruct4._sortStr = (isDebit ? "0" : "1") + accountCodeFound;
                                            _glDetailOtherStruct4._lineNumberDetail = this._lineNumberDepartment;
                                            this._lineNumberDepartment++;
                                            glTemp._glProjectDetail.Add(_glDetailOtherStruct4);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                DataRow[] array28 = (depaermentTransDetailTable.Rows.Count == 0) ? null : depaermentTransDetailTable.Select(_g.d.ic_trans_detail_department._trans_flag + " = " + _g.g._transFlagGlobal._transFlag(transFlagCompare).ToString() + " and " + _g.d.ic_trans_detail_department._doc_no + " = '" + docNo + "' " + extraWhere);
                                if (array28 != null && array28.Length != 0 || departmentcode.Length > 0)
                                {
                                    if (array28 != null && array28.Length != 0)
                                    {
                                        for (int k = 0; k < array28.Length; k++)
                                        {
                                            decimal num11 = MyLib._myGlobal._decimalPhase(array28[k][_g.d.ic_trans_detail_department._ratio].ToString());
                                            decimal num12 = MyLib._myGlobal._decimalPhase(array28[k][_g.d.ic_trans_detail_department._amount].ToString());
                                            string text11 = array28[k][_g.d.ic_trans_detail_department._department_code].ToString();
                                            string text12 = "";
                                            string filterExpression5 = _g.d.erp_department_list._code + "='" + text11 + "'";
                                            DataRow[] array29 = this._departmentTable.Select(filterExpression5);
                                            if (array29.Length != 0)
                                            {
                                                text12 = array29[0][_g.d.erp_department_list._name_1].ToString();
                                            }
                                            _glDetailOtherStruct _glDetailOtherStruct5 = new _glDetailOtherStruct();
                                            _glDetailOtherStruct5._accountCode = accountCodeFound;
                                            _glDetailOtherStruct5._accountName = nowCodeName;
                                            _glDetailOtherStruct5._code = text11;
                                            _glDetailOtherStruct5._name_1 = text12;
                                            _glDetailOtherStruct5._accountDescription = descripName;
                                            _glDetailOtherStruct5._debitOrCredit = (isDebit ? 0 : 1);
                                            _glDetailOtherStruct5._lineNumber = i + 1;
                                            _glDetailOtherStruct5._percent = num11;
                                            _glDetailOtherStruct5._amount = num12;
                                            _glDetailOtherStruct5._sortStr = (isDebit ? "0" : "1") + accountCodeFound;
                                            _glDetailOtherStruct5._lineNumberDetail = this._lineNumberDepartment;
                                            this._lineNumberDepartment++;
                                            glTemp._glDepartmentDetail.Add(_glDetailOtherStruct5);
                                        }
                                    }
                                    else if (departmentcode.Length > 0)
                                    {
                                        string text13 = "";
                                        string filterExpression6 = _g.d.erp_department_list._code + "='" + departmentcode + "' ";
                                        DataRow[] array30 = this._departmentTable.Select(filterExpression6);
                                        if (array30.Length != 0)
                                        {
                                            text13 = array30[0][_g.d.erp_department_list._name_1].ToString();
                                        }
                                        _glDetailOtherStruct _glDetailOtherStruct6 = new _glDetailOtherStruct();
                                        _glDetailOtherStruct6._accountCode = accountCodeFound;
                                        _glDetailOtherStruct6._accountName = nowCodeName;
                                        _glDetailOtherStruct6._code = departmentcode;
                                        _glDetailOtherStruct6._name_1 = text13;
                                        _glDetailOtherStruct6._accountDescription = descripName;
                                        _glDetailOtherStruct6._debitOrCredit = (isDebit ? 0 : 1);
                                        _glDetailOtherStruct6._lineNumber = i + 1;
                                        _glDetailOtherStruct6._percent = 100.0m;
                                        _glDetailOtherStruct6._amount = amount;
                                        _glDetailOtherStruct6._sortStr = (isDebit ? "0" : "1") + accountCodeFound;
                                        _glDetailOtherStruct6._lineNumberDetail = this._lineNumberDepartment;
                                        this._lineNumberDepartment++;
                                        glTemp._glDepartmentDetail.Add(_glDetailOtherStruct6);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (!match)
            {
                return false;
            }
            return true;
        }
    }
}
