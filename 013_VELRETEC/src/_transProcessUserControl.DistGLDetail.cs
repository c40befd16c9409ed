/*
 * Splits one GL account line across distribution codes and attaches the pieces to a _glStruct.
 * _processByDist is the entry point. It filters the passed per-line distribution table by
 * transaction flag, document number and line number. It then builds one _glDetailOtherStruct per
 * matching row, or a single 100% line from the control's current default code when no rows match.
 * _getDistName resolves each code to its display name from the control's cached lookup tables.
 * _addDistGLDetail routes each built item into the list on glTemp that matches the
 * _accountDistType.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MyLib;

namespace VELRETEC
{
    public partial class _transProcessUserControl : UserControl
    {
        /// <summary>
        /// Returns the _name_1 of the first cached lookup row whose code equals the given code. It
        /// uses _departmentTable, _projectTable, _allocateTable, _sideTable or _jobsTable according
        /// to distType. An empty lookup table, a code with no match, or a distType outside these
        /// five cases all yield "".
        /// </summary>
        string _getDistName(_accountDistType distType, string code)
        {
            string _returnName = "";
            // Single quotes are doubled because the code is embedded in a DataTable.Select filter
            // literal, so O'Brien becomes 'O''Brien'. A null code stays null and concatenates as
            // an empty string, giving the filter code=''.
            string _codeValue = (code == null) ? code : code.Replace("'", "''");

            switch (distType)
            {
                case _accountDistType.แผนก:
                    {
                        // Select is skipped when the cached table has no rows, so the name stays
                        // "".
                        if (this._departmentTable.Rows.Count > 0)
                        {
                            string _getWhere = _g.d.erp_department_list._code + "='" + _codeValue + "' ";
                            DataRow[] _selectDepartment = this._departmentTable.Select(_getWhere);
                            if (_selectDepartment.Length > 0)
                            {
                                // With several matching rows, only the first one's name is used.
                                _returnName = _selectDepartment[0][_g.d.erp_department_list._name_1].ToString();
                            }
                        }
                    }
                    break;
                case _accountDistType.โครงการ:
                    {
                        if (this._projectTable.Rows.Count > 0)
                        {
                            string _getWhere = _g.d.erp_project_list._code + "='" + _codeValue + "'";
                            DataRow[] _selectProject = this._projectTable.Select(_getWhere);
                            if (_selectProject.Length > 0)
                            {
                                _returnName = _selectProject[0][_g.d.erp_project_list._name_1].ToString();
                            }
                        }
                    }
                    break;
                case _accountDistType.การจัดสรร:
                    {
                        if (this._allocateTable.Rows.Count > 0)
                        {
                            string _getWhere = _g.d.erp_allocate_list._code + "='" + _codeValue + "'";
                            DataRow[] _selectAllocate = this._allocateTable.Select(_getWhere);
                            if (_selectAllocate.Length > 0)
                            {
                                _returnName = _selectAllocate[0][_g.d.erp_allocate_list._name_1].ToString();
                            }
                        }
                    }
                    break;
                case _accountDistType.หน่วยงาน:
                    {
                        if (this._sideTable.Rows.Count > 0)
                        {
                            string _getWhere = _g.d.erp_side_list._code + "='" + _codeValue + "'";
                            DataRow[] _selectSide = this._sideTable.Select(_getWhere);
                            if (_selectSide.Length > 0)
                            {
                                _returnName = _selectSide[0][_g.d.erp_side_list._name_1].ToString();
                            }
                        }
                    }
                    break;
                case _accountDistType.งาน:
                    {
                        if (this._jobsTable.Rows.Count > 0)
                        {
                            string _getWhere = _g.d.erp_job_list._code + "='" + _codeValue + "'";
                            DataRow[] _selectJobs = this._jobsTable.Select(_getWhere);
                            if (_selectJobs.Length > 0)
                            {
                                _returnName = _selectJobs[0][_g.d.erp_job_list._name_1].ToString();
                            }
                        }
                    }
                    break;
            }
            return _returnName;
        }

        /// <summary>
        /// Appends the item to the one list on glTemp that belongs to distType. A distType not
        /// covered by these cases adds nothing and raises no error.
        /// </summary>
        void _addDistGLDetail(_accountDistType distType, _glStruct glTemp, _glDetailOtherStruct glDetailTemp)
        {
            switch (distType)
            {
                case _accountDistType.แผนก:
                    glTemp._glDepartmentDetail.Add(glDetailTemp);
                    break;
                case _accountDistType.โครงการ:
                    glTemp._glProjectDetail.Add(glDetailTemp);
                    break;
                case _accountDistType.การจัดสรร:
                    glTemp._glAllocateDetail.Add(glDetailTemp);
                    break;
                case _accountDistType.หน่วยงาน:
                    glTemp._glSideDetail.Add(glDetailTemp);
                    break;
                case _accountDistType.งาน:
                    glTemp._glJobDetail.Add(glDetailTemp);
                    break;
            }
        }
        /// <summary>
        /// Builds distribution detail lines for one GL line (detailStrut) and adds them to glTemp.
        /// Matching rows from distTransDetailTable each produce a line carrying that row's ratio
        /// and amount. Otherwise a non-empty default code from the control produces one line at
        /// 100% of the passed amount. If neither exists, nothing is added. extraWhere is appended
        /// verbatim after the built filter, so it must begin with its own connector such as " and
        /// ...".
        /// </summary>
        void _processByDist(_accountDistType distType, DataTable distTransDetailTable, string docNo, string accountCode,
            _g.g._transControlTypeEnum transFlagCompare, string itemCode, int refRow,
            _glStruct glTemp, _glDetailStruct detailStrut, decimal amount, bool isDebit, string extraWhere)
        {
            string _distCode = "";
            string _getDistWhere = "";
            string _departmentCodeFiledName = "";
            // docNo is escaped the same way as codes in _getDistName, since it becomes a filter
            // literal. For example, A'1 becomes 'A''1'.
            string _docNoValue = (docNo == null) ? docNo : docNo.Replace("'", "''");
            switch (distType)
            {
                case _accountDistType.แผนก:
                    // Resulting filter shape: trans_flag = '<flag>' and doc_no = '<docNo>' and
                    // doc_line_number = '<refRow>' followed by extraWhere. refRow is written as a
                    // quoted string, so refRow 3 compares as '3'.
                    _getDistWhere = _g.d.ic_trans_detail_department._trans_flag +
                    " = '" + _g.g._transFlagGlobal._transFlag(transFlagCompare) +
                    "'  and " +
                    _g.d.ic_trans_detail_department._doc_no + " = '" +
                    _docNoValue + "' and " +
                    _g.d.ic_trans_detail_department._doc_line_number + " = '" +
                    refRow.ToString() + "' " + extraWhere;

                    // Each case also captures the control's current default code for that
                    // dimension and the column that holds the code in the detail table. The
                    // default is used only when the filter finds no rows.
                    _distCode = this._departmentCode;
                    _departmentCodeFiledName = _g.d.ic_trans_detail_department._department_code;
                    break;
                case _accountDistType.โครงการ:
                    _getDistWhere = _g.d.ic_trans_detail_project._trans_flag +
                    " = '" + _g.g._transFlagGlobal._transFlag(transFlagCompare) +
                    "'  and " +
                    _g.d.ic_trans_detail_project._doc_no + " = '" +
                    _docNoValue + "' and " +
                    _g.d.ic_trans_detail_project._doc_line_number + " = '" +
                    refRow.ToString() + "' " + extraWhere;

                    _distCode = this._projectCode;
                    _departmentCodeFiledName = _g.d.ic_trans_detail_project._project_code;
                    break;
                case _accountDistType.การจัดสรร:
                    _getDistWhere = _g.d.ic_trans_detail_allocate._trans_flag +
                    " = '" + _g.g._transFlagGlobal._transFlag(transFlagCompare) +
                    "'  and " +
                    _g.d.ic_trans_detail_allocate._doc_no + " = '" +
                    _docNoValue + "' and " +
                    _g.d.ic_trans_detail_allocate._doc_line_number + " = '" +
                    refRow.ToString() + "' " + extraWhere;

                    _distCode = this._allocateCode;
                    _departmentCodeFiledName = _g.d.ic_trans_detail_allocate._allocate_code;
                    break;
                case _accountDistType.หน่วยงาน:
                    _getDistWhere = _g.d.ic_trans_detail_site._trans_flag +
                    " = '" + _g.g._transFlagGlobal._transFlag(transFlagCompare) +
                    "'  and " +
                    _g.d.ic_trans_detail_site._doc_no + " = '" +
                    _docNoValue + "' and " +
                    _g.d.ic_trans_detail_site._doc_line_number + " = '" +
                    refRow.ToString() + "' " + extraWhere;

                    _distCode = this._siteCode;
                    _departmentCodeFiledName = _g.d.ic_trans_detail_site._site_code;
                    break;
                case _accountDistType.งาน:
                    _getDistWhere = _g.d.ic_trans_detail_jobs._trans_flag +
                    " = '" + _g.g._transFlagGlobal._transFlag(transFlagCompare) +
                    "'  and " +
                    _g.d.ic_trans_detail_jobs._doc_no + " = '" +
                    _docNoValue + "' and " +
                    _g.d.ic_trans_detail_jobs._doc_line_number + " = '" +
                    refRow.ToString() + "' " + extraWhere;

                    _distCode = this._jobCode;
                    _departmentCodeFiledName = _g.d.ic_trans_detail_jobs._job_code;
                    break;
            }
            // An empty table yields null rather than running Select. The checks below treat null
            // the same as an empty result.
            DataRow[] _selectDistTransDetail = (distTransDetailTable.Rows.Count == 0) ? null : distTransDetailTable.Select(_getDistWhere);
            // Proceeds only when there are detail rows or a default code. _distCode is read
            // through .Length here, so it is expected to be non-null.
            if ((_selectDistTransDetail != null && _selectDistTransDetail.Length > 0) || _distCode.Length > 0)
            {
                if (_selectDistTransDetail != null && _selectDistTransDetail.Length > 0)
                {
                    for (int _ti = 0; _ti < _selectDistTransDetail.Length; _ti++)
                    {
                        // Ratio and amount are read through the column names from
                        // ic_trans_detail_department for every distType. Text from those columns
                        // goes through _myGlobal._decimalPhase before use.
                        decimal _ratio = MyLib._myGlobal._decimalPhase(_selectDistTransDetail[_ti][_g.d.ic_trans_detail_department._ratio].ToString());
                        decimal _getAmount = MyLib._myGlobal._decimalPhase(_selectDistTransDetail[_ti][_g.d.ic_trans_detail_department._amount].ToString());

                        // The code column differs per distType (chosen above). The display name is
                        // looked up per row, so an unknown code gets an empty _name_1.
                        string _departmentCodeTemp = _selectDistTransDetail[_ti][_departmentCodeFiledName].ToString();
                        string _departmentNameTemp = _getDistName(distType, _departmentCodeTemp);
                        _glDetailOtherStruct _newGLItem = new _glDetailOtherStruct();
                        _newGLItem._accountCode = detailStrut._accountCode;
                        _newGLItem._accountName = detailStrut._accountName;
                        _newGLItem._code = _departmentCodeTemp;
                        _newGLItem._name_1 = _departmentNameTemp;
                        _newGLItem._accountDescription = detailStrut._accountDescription;
                        // The debit or credit side follows isDebit for every generated line. The
                        // account fields, line number and sort string are copied from detailStrut,
                        // so all pieces sort and group with their parent GL line.
                        _newGLItem._debitOrCredit = (isDebit) ? (int)_g.g._gltypedebitorcredit.debit : (int)_g.g._gltypedebitorcredit.credit;
                        _newGLItem._lineNumber = detailStrut._lineNumber;
                        _newGLItem._percent = _ratio;
                        _newGLItem._amount = _getAmount;
                        _newGLItem._sortStr = detailStrut._sortStr;
                        // Within the matched rows, _lineNumberDetail is the zero-based position in
                        // the Select result, so three rows get 0, 1 and 2.
                        _newGLItem._lineNumberDetail = _ti;
                        _addDistGLDetail(distType, glTemp, _newGLItem);
                    }
                }
                else
                {
                    // Fallback path: no detail rows matched, so the whole line goes to the
                    // control's default code. For example, amount 1500 with default code D01 gives
                    // one line with _percent 100 and _amount 1500.
                    if (_distCode.Length > 0)
                    {
                        string _departmentNameTemp1 = _getDistName(distType, _distCode);
                        _glDetailOtherStruct _newGLItem1 = new _glDetailOtherStruct();
                        _newGLItem1._accountCode = detailStrut._accountCode;
                        _newGLItem1._accountName = detailStrut._accountName;
                        _newGLItem1._code = _distCode;
                        _newGLItem1._name_1 = _departmentNameTemp1;
                        _newGLItem1._accountDescription = detailStrut._accountDescription;
                        _newGLItem1._debitOrCredit = (isDebit) ? (int)_g.g._gltypedebitorcredit.debit : (int)_g.g._gltypedebitorcredit.credit;
                        _newGLItem1._lineNumber = detailStrut._lineNumber;
                        _newGLItem1._percent = 100M;
                        _newGLItem1._amount = amount;
                        _newGLItem1._sortStr = detailStrut._sortStr;
                        // Post-increment: the item takes the current _lineNumberDepartment, and
                        // the field then advances by one. This counter is the same field for every
                        // distType, so fallback lines across dimensions share one running
                        // sequence.
                        _newGLItem1._lineNumberDetail = this._lineNumberDepartment++;
                        _addDistGLDetail(distType, glTemp, _newGLItem1);
                    }
                }
            }
        }


    }
}
