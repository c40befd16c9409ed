/*
 * Builds a twelve-month profit and loss report, with one column per month plus a total column. The
 * condition form supplies a from date and a to date. _loadDataByThread sends two queries in one
 * XML batch: one sums debits and credits per account for each monthly window, the other maps
 * account group codes to names. The two results go into fields that _getDataObject reads later.
 * _getHeaderObject and _getDetailObject build the page header and the column layout that every
 * printed row copies, and _getDataObject then prints income, three expense sections, gross profit
 * and net profit. The steps must run in this order: _showConditon creates _condition, and the
 * other overrides read their dates from it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Collections;
using MyLib;
using SMLReport._report;

namespace VELRETEC._report._profit_and_lost_sum_year
{
    public class _report_profit_and_lost_sum_year : _viewReport
    {
        Font _fontStandardBold;
        /// <summary>
        /// Created on the first _showConditon and reused after that, so the dates entered are kept
        /// between runs. _loadDataByThread and _getDetailObject read _condition._screen, so they
        /// need this field to be set first.
        /// </summary>
        _report_profit_and_lost_sum_year_condition_form _condition = null;
        /// <summary>
        /// Column layout built in _getDetailObject. Each printed row passes it to
        /// _createEmtryColumn and _addDataColumn as its template, so no row can be printed before
        /// _getDetailObject has run.
        /// </summary>
        _objectListType objectRowDetail = null;
        string reportName = "งบกำไรขาดทุน";
        /// <summary>
        /// Holds one row per account of type 3 or 4 that has journal lines in the range, with
        /// columns debit_1..debit_12, credit_1..credit_12, debit_total and credit_total. Rows are
        /// sorted by type, then group, then code. _getDataObject prints nothing while this is null
        /// or empty.
        /// </summary>
        DataTable _tableJournal = null;
        /// <summary>
        /// Rows of account_group, account_group_name and account_type. accountGroupName uses them
        /// to turn a group code into the caption of a section header.
        /// </summary>
        DataTable _tableAccountGroup = null;
        /// <summary>
        /// Format code given to _moneyFormat for every amount cell in PrintDetailRow.
        /// </summary>
        string _formatNumber = _myGlobal._getFormatNumber("m02");

        /// <summary>
        /// Small 7-point fonts and landscape paper are used so that the label column and thirteen
        /// amount columns fit across one page.
        /// </summary>
        public _report_profit_and_lost_sum_year()
        {
            this._reportName = reportName;
            this._view1._fontHeader1 = new Font("Angsana New", 7, FontStyle.Bold);
            this._view1._fontStandard = new Font("Angsana New", 7);
            this._view1._pageSetupDialog.PageSettings.Landscape = true;
            this._view1._paper._showLineLastPage = false;
        }

        /// <summary>
        /// The dialog is modal, so the report is built only after the user closes it with OK.
        /// Cancelling leaves the previous report as it is. The condition text always describes a
        /// twelve-month period and shows only the to date, formatted as "d MMMM yyyy", whatever
        /// from date was chosen.
        /// </summary>
        override protected void _showConditon()
        {
            if (_condition == null)
            {
                _condition = new _report_profit_and_lost_sum_year_condition_form(reportName);
            }
            _condition.ShowDialog(_myGlobal._mainForm);
            if (_condition.DialogResult == DialogResult.OK)
            {
                string conText = "สำหรับระยะเวลา 12 เดือน สิ้นสุด ณ วันที่ " + _myGlobal._convertDateToString(_condition._screen._getDataDate(_g.d.resource_report._to_date), false, true, "d MMMM yyyy");
                this._conditionText = conText;
                this._view1._buildReport(SMLReport._report._reportType.Standard);
            }
        }
        /// <summary>
        /// Runs as the data-loading step of the report. It must set _loadDataByThreadSuccess on
        /// every path, true after a successful load and false after an exception, before the view
        /// goes on to build rows.
        /// </summary>
        override protected void _loadDataByThread()
        {
            try
            {
                DateTime _startDate = _condition._screen._getDataDate(_g.d.resource_report._from_date);
                DateTime _endDate = _condition._screen._getDataDate(_g.d.resource_report._to_date);

                DateTime _tempEndDate = _endDate;
                DateTime _tempStartDate = _startDate;
                // Lists each account group used by income (type 3) or expense (type 4) accounts,
                // with its name. Empty and null group codes are left out, so rows without a group
                // never get a header.
                string _query = "select distinct account_group,gl_account_group.name_1 as account_group_name,account_type  from gl_chart_of_account  join gl_account_group on gl_account_group.code = gl_chart_of_account.account_group  where account_type in (3, 4) and account_group<> '' and account_group is not null  order by account_group,account_type ";
                StringBuilder _selectText = new StringBuilder();
                    // Opens the per-account query. The monthly and total columns are appended
                    // below, and the FROM, WHERE and GROUP BY parts are appended after them.
                    _selectText.Append(" select gl_chart_of_account.account_group, gl_chart_of_account.code, gl_chart_of_account.name_1, gl_chart_of_account.account_type, balance_sheet_status ");
                // The windows are chained: each one starts where the previous one began, plus one
                // month. Because AddMonths clamps the day to the length of a shorter month, a from
                // date on the 31st moves to an earlier day in later windows and stays there.
                DateTime _beginDate = _tempStartDate;
                // Always makes twelve debit_/credit_ column pairs, so LoadFromDataRow can read
                // debit_1..debit_12 and credit_1..credit_12 no matter how short the range is.
                for (int _m = 1; _m <= 12; _m++)
                {
                    DateTime _currentStartDate = _beginDate;
                    // Window m runs from its start to one day before the same day of the next
                    // month. With a from date on the 1st of a month, window 1 is exactly that
                    // calendar month. With a from date on the 15th, each window runs from the 15th
                    // to the 14th of the next month.
                    DateTime _currentEndDate = _beginDate.AddMonths(1).AddDays(-1);
                    // When a window starts after the to date, literal zeros are emitted instead of
                    // sums. This keeps the column names in place for a range shorter than twelve
                    // months. For example, a three-month range gets zeros in windows 4 to 12.
                    if (_currentStartDate > _endDate)
                    {
                        _selectText.Append(" ,0 as debit_" + _m.ToString() + "  ,0 as credit_" + _m.ToString() + " ");
                        _beginDate = _beginDate.AddMonths(1);
                    }
                    else
                    {
                        // Conditional sums put each journal line into the one window that contains
                        // its date. coalesce turns a sum with no matching lines into 0. A last
                        // window that runs past the to date is still cut off by the WHERE clause
                        // below.
                        _selectText.Append(" ,coalesce((sum(case when gl_journal_detail.doc_date between  '" + _myGlobal._convertDateToQuery(_currentStartDate) + "' and '" + _myGlobal._convertDateToQuery(_currentEndDate) + "' then gl_journal_detail.debit else 0 end)),0) as debit_" + _m.ToString() + "  ,coalesce((sum(case when gl_journal_detail.doc_date between  '" + _myGlobal._convertDateToQuery(_currentStartDate) + "' and '" + _myGlobal._convertDateToQuery(_currentEndDate) + "' then gl_journal_detail.credit else 0 end)),0) as credit_" + _m.ToString() + " ");
                        _beginDate = _beginDate.AddMonths(1);
                    }

                }
                // The total column sums the whole from-to range in one step, not by adding up the
                // twelve monthly columns.
                _selectText.Append(" ,coalesce((sum(case when gl_journal_detail.doc_date between  '" + _myGlobal._convertDateToQuery(_tempStartDate) + "' and '" + _myGlobal._convertDateToQuery(_tempEndDate) + "' then gl_journal_detail.debit else 0 end)),0) as debit_total , coalesce((sum(case when gl_journal_detail.doc_date between  '" + _myGlobal._convertDateToQuery(_tempStartDate) + "' and '" + _myGlobal._convertDateToQuery(_tempEndDate) + "' then gl_journal_detail.credit else 0 end)),0) as credit_total ");
                // This is an inner join, so accounts with no journal lines in the range get no row
                // and are not printed at all.
                _selectText.Append(" from gl_chart_of_account  join gl_journal_detail on gl_journal_detail.account_code = gl_chart_of_account.code ");
                _selectText.Append(" where account_type in (3, 4) and gl_journal_detail.doc_date between '" + _myGlobal._convertDateToQuery(_tempStartDate) + "' and '" + _myGlobal._convertDateToQuery(_tempEndDate) + "' ");
                _selectText.Append(" group by account_group, code, name_1, account_type, balance_sheet_status ");
                // The ordering keeps accounts of one group next to each other. _getDataObject
                // relies on that, because it prints a group header only when the group code
                // changes from the previous row.
                _selectText.Append(" order by account_type, account_group, code ");

                // Positions of the two results in the list returned by _queryListGetData. The
                // results come back in the order the queries were appended, so _count is increased
                // right after each append. Reordering the appends means these indexes must follow.
                int _getTypeTable = -1;
                int _getGroupNameTable = -1;

                int _count = 0;

                // Both queries are wrapped in one <node> document and sent to the database in a
                // single round trip.
                StringBuilder _sb = new StringBuilder(_myGlobal._xmlHeader + "<node>");
                _sb.Append(_myUtil._convertTextToXmlForQuery(_selectText.ToString()));
                _getTypeTable = _count;
                _count++;

                _sb.Append(_myUtil._convertTextToXmlForQuery(_query.ToString()));
                _getGroupNameTable = _count;
                _count++;

                _sb.Append("</node>");
                // Each element of the returned list is a DataSet whose first table holds one
                // query's result.
                ArrayList _dataList = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, _sb.ToString());
                // The fields are not cleared before loading. If the list comes back empty, the
                // tables from an earlier run stay in place.
                if (_dataList.Count > 0)
                {
                    if (((DataSet)_dataList[_getTypeTable]).Tables.Count > 0)
                    {
                        _tableJournal = ((DataSet)_dataList[_getTypeTable]).Tables[0];
                    }
                    if (((DataSet)_dataList[_getGroupNameTable]).Tables.Count > 0)
                    {
                        _tableAccountGroup = ((DataSet)_dataList[_getGroupNameTable]).Tables[0];
                    }
                }
            }
            catch (Exception _ex)
            {
                // Any failure while building or running the queries is shown to the user. The flag
                // is set to false so the view can tell the load failed.
                MessageBox.Show(_ex.Message);
                this._view1._loadDataByThreadSuccess = false;
                return;
            }
            this._view1._loadDataByThreadSuccess = true;
        }

        /// <summary>
        /// Builds a page header of one full-width column (width 100) with four rows. Row 0 holds
        /// the company name centered and the page number and page total on the right. Row 1 holds
        /// the title, row 2 the condition text from _showConditon, and row 3 a blank spacer.
        /// </summary>
        override protected bool _getHeaderObject()
        {
            _objectListType _reportObject = this._view1._addObject(this._view1._objectList, _objectType.Text, true, 0, true);
            int _columnIndex1 = this._view1._addColumn(_reportObject, 100);
            this._view1._addCell(_reportObject, _columnIndex1, true, 0, -1, _cellType.Text, _myGlobal._ltdName, _cellAlign.Center, this._view1._fontHeader1);
            this._view1._addCell(_reportObject, _columnIndex1, true, 0, -1, _cellType.Text, ("หน้าที่ " + _reportValueDefault._pageNumber + "/" + _reportValueDefault._pageTotal), _cellAlign.Right, this._view1._fontHeader1);
            this._view1._addCell(_reportObject, _columnIndex1, true, 1, -1, _cellType.Text, "งบกำไรขาดทุน", _cellAlign.Center, this._view1._fontHeader1);
            this._view1._addCell(_reportObject, _columnIndex1, true, 2, -1, _cellType.Text, _conditionText, _cellAlign.Center, this._view1._fontHeader1);
            this._view1._addCell(_reportObject, _columnIndex1, true, 3, -1, _cellType.Text, " ", _cellAlign.Center, this._view1._fontHeader1);
            return true;
        }
        /// <summary>
        /// Defines the fourteen columns that every data row copies: a label column of width 15.5,
        /// then twelve month columns and a total column of 6.5 each. 15.5 + 13 × 6.5 = 100, the
        /// same width as the header column.
        /// </summary>
        override protected bool _getDetailObject()
        {
            DateTime _startDate = _condition._screen._getDataDate(_g.d.resource_report._from_date);

            objectRowDetail = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 0, true);
            this._view1._addColumn(objectRowDetail, 15.5f, true, 0, 0, "", "รายการ", "", _cellAlign.Left);
            for (int _m = 1; _m <= 12; _m++)
            {
                // Month captions start at the from date's month and advance one month per column,
                // wrapping past the end of the list. A from date in month 4 uses list indexes 3
                // through 11, then 0 through 2. This matches the order of the query's
                // debit_/credit_ windows.
                string _monthName = _myGlobal._monthListShort[_startDate.Month - 1].ToString();
                this._view1._addColumn(objectRowDetail, 6.5f, true, 0, 0, "", _monthName, "", _cellAlign.Right);
                _startDate = _startDate.AddMonths(1);
            }
            this._view1._addColumn(objectRowDetail, 6.5f, true, 0, 0, "", "รวม", "", _cellAlign.Right);
            return true;
        }
        /// <summary>
        /// Prints every section from _tableJournal and keeps running totals in
        /// _reportJournalDataRow objects. _totalIncomeRow is changed in place as it goes: first it
        /// holds total income, then gross profit after the cost subtraction, then net profit after
        /// the last two subtractions. Any new line that needs plain total income must be printed
        /// before the first Subtract.
        /// </summary>
        override protected void _getDataObject()
        {
            if (_tableJournal != null && _tableJournal.Rows.Count > 0)
            {
                PrintHeaderSectionRow(0, "รายได้");
                // Income accounts (type 3). Their amounts are credit minus debit, so normal income
                // shows as a positive number.
                DataRow[] _incomeRows = _tableJournal.Select(_g.d.gl_chart_of_account._account_type + " = '3' ");
                _reportJournalDataRow _totalIncomeRow = new _reportJournalDataRow();
                // Reset for each section so the first group in a section always gets a header. A
                // row with an empty group sets this back to "", so the next grouped row prints its
                // header again.
                string _accountGroup = "";
                for (int _loop = 0; _loop < _incomeRows.Length; _loop++)
                {
                    _reportJournalDataRow _currentRow = _reportJournalDataRow.LoadFromDataRow(_incomeRows[_loop]);
                    // A header is printed only when a non-empty group code differs from the
                    // previous row's code. This depends on the rows being sorted by group, and
                    // DataTable.Select is given no sort order here, so it keeps the order of the
                    // query's ORDER BY.
                    if (_currentRow.AccountGroup != "" && _currentRow.AccountGroup != _accountGroup)
                    {
                        string _accountGroupName = accountGroupName(_currentRow.AccountGroup);
                        PrintHeaderSectionRow(1, _accountGroupName);
                    }
                    PrintDetailRow(2, _currentRow.AccountName, _currentRow.AccountAmount1, _currentRow.AccountAmount2, _currentRow.AccountAmount3, _currentRow.AccountAmount4, 
                        _currentRow.AccountAmount5, _currentRow.AccountAmount6, _currentRow.AccountAmount7, _currentRow.AccountAmount8, _currentRow.AccountAmount9, 
                        _currentRow.AccountAmount10, _currentRow.AccountAmount11, _currentRow.AccountAmount12, _currentRow.AccountAmountSum);

                    // Add sums only the thirteen amounts. The name, group and type of the total
                    // row stay unset, which is fine because only its amounts are printed.
                    _totalIncomeRow.Add(_currentRow);

                    _accountGroup = _currentRow.AccountGroup;
                }

                PrintDetailRow(1, "รวมรายได้", _totalIncomeRow.AccountAmount1, _totalIncomeRow.AccountAmount2, _totalIncomeRow.AccountAmount3, _totalIncomeRow.AccountAmount4, 
                    _totalIncomeRow.AccountAmount5, _totalIncomeRow.AccountAmount6, _totalIncomeRow.AccountAmount7, _totalIncomeRow.AccountAmount8, _totalIncomeRow.AccountAmount9, 
                    _totalIncomeRow.AccountAmount10, _totalIncomeRow.AccountAmount11, _totalIncomeRow.AccountAmount12, _totalIncomeRow.AccountAmountSum);


                PrintHeaderSectionRow(0, "ค่าใช้จ่าย");
                PrintHeaderSectionRow(1, "ต้นทุนขาย และหรือ ต้นทุนการให้บริการ");
                _reportJournalDataRow _totalRow1 = new _reportJournalDataRow();
                // Cost of sales: expense accounts (type 4) whose balance_sheet_status is 1. Their
                // amounts are debit minus credit. For example, debit 500 and credit 50 give 450.
                DataRow[] _rows1 = _tableJournal.Select(_g.d.gl_chart_of_account._account_type + " = '4' and balance_sheet_status = 1 ");
                _accountGroup = "";
                for (int _loop = 0; _loop < _rows1.Length; _loop++)
                {
                    _reportJournalDataRow _currentRow = _reportJournalDataRow.LoadFromDataRow(_rows1[_loop]);
                    if (_currentRow.AccountGroup != "" && _currentRow.AccountGroup != _accountGroup)
                    {
                        string _accountGroupName = accountGroupName(_currentRow.AccountGroup);
                        PrintHeaderSectionRow(2, _accountGroupName);
                    }
                    PrintDetailRow(3, _currentRow.AccountName, _currentRow.AccountAmount1, _currentRow.AccountAmount2, _currentRow.AccountAmount3, _currentRow.AccountAmount4, 
                        _currentRow.AccountAmount5, _currentRow.AccountAmount6, _currentRow.AccountAmount7, _currentRow.AccountAmount8, _currentRow.AccountAmount9, 
                        _currentRow.AccountAmount10, _currentRow.AccountAmount11, _currentRow.AccountAmount12, _currentRow.AccountAmountSum);

                    _totalRow1.Add(_currentRow);

                    _accountGroup = _currentRow.AccountGroup;
                }
                PrintDetailRow(1, "รวม ต้นทุนขาย และหรือ ต้นทุนการให้บริการ", _totalRow1.AccountAmount1, _totalRow1.AccountAmount2, _totalRow1.AccountAmount3, _totalRow1.AccountAmount4, _totalRow1.AccountAmount5, _totalRow1.AccountAmount6, _totalRow1.AccountAmount7, _totalRow1.AccountAmount8, _totalRow1.AccountAmount9, _totalRow1.AccountAmount10, _totalRow1.AccountAmount11, _totalRow1.AccountAmount12, _totalRow1.AccountAmountSum);

                // Gross profit equals income minus cost of sales, column by column. For example,
                // income of 800 and cost of 450 in one month print 350 for that month.
                _totalIncomeRow.Subtract(_totalRow1);
                PrintDetailRow(0, "กำไรขั้นต้น", _totalIncomeRow.AccountAmount1, _totalIncomeRow.AccountAmount2, _totalIncomeRow.AccountAmount3, _totalIncomeRow.AccountAmount4, _totalIncomeRow.AccountAmount5, _totalIncomeRow.AccountAmount6, _totalIncomeRow.AccountAmount7, _totalIncomeRow.AccountAmount8, _totalIncomeRow.AccountAmount9, _totalIncomeRow.AccountAmount10, _totalIncomeRow.AccountAmount11, _totalIncomeRow.AccountAmount12, _totalIncomeRow.AccountAmountSum);

                PrintHeaderSectionRow(1, "ค่าใช้จ่ายในการบริหาร");
                _reportJournalDataRow _totalRow2 = new _reportJournalDataRow();
                // Administrative expenses: type 4 accounts whose balance_sheet_status is neither 1
                // nor 4. This set does not overlap the cost-of-sales set or the status-4 set, so
                // no account is counted twice.
                DataRow[] _rows2 = _tableJournal.Select(_g.d.gl_chart_of_account._account_type + " = '4' and balance_sheet_status <> '1'  and balance_sheet_status <> '4' ");
                _accountGroup = "";
                for (int _loop = 0; _loop < _rows2.Length; _loop++)
                {
                    _reportJournalDataRow _currentRow = _reportJournalDataRow.LoadFromDataRow(_rows2[_loop]);
                    if (_currentRow.AccountGroup != "" && _currentRow.AccountGroup != _accountGroup)
                    {
                        string _accountGroupName = accountGroupName(_currentRow.AccountGroup);
                        PrintHeaderSectionRow(2, _accountGroupName);
                    }
                    PrintDetailRow(3, _currentRow.AccountName, _currentRow.AccountAmount1, _currentRow.AccountAmount2, _currentRow.AccountAmount3, _currentRow.AccountAmount4, _currentRow.AccountAmount5, _currentRow.AccountAmount6, _currentRow.AccountAmount7, _currentRow.AccountAmount8, _currentRow.AccountAmount9, _currentRow.AccountAmount10, _currentRow.AccountAmount11, _currentRow.AccountAmount12, _currentRow.AccountAmountSum);

                    _totalRow2.Add(_currentRow);

                    _accountGroup = _currentRow.AccountGroup;
                }
                PrintDetailRow(1, "รวม ค่าใช้จ่ายในการบริหาร", _totalRow2.AccountAmount1, _totalRow2.AccountAmount2, _totalRow2.AccountAmount3, _totalRow2.AccountAmount4, _totalRow2.AccountAmount5, _totalRow2.AccountAmount6, _totalRow2.AccountAmount7, _totalRow2.AccountAmount8, _totalRow2.AccountAmount9, _totalRow2.AccountAmount10, _totalRow2.AccountAmount11, _totalRow2.AccountAmount12, _totalRow2.AccountAmountSum);


                PrintHeaderSectionRow(1, "ค่าใช้จ่ายที่ไม่รวมเป็นค่าใช้จ่าย");
                _reportJournalDataRow _totalRow3 = new _reportJournalDataRow();
                // The third expense section: type 4 accounts with balance_sheet_status 4. These
                // are also subtracted when net profit is worked out below.
                DataRow[] _rows3 = _tableJournal.Select(_g.d.gl_chart_of_account._account_type + " = '4' and balance_sheet_status = '4' ");
                _accountGroup = "";
                for (int _loop = 0; _loop < _rows3.Length; _loop++)
                {
                    _reportJournalDataRow _currentRow = _reportJournalDataRow.LoadFromDataRow(_rows3[_loop]);
                    if (_currentRow.AccountGroup != "" && _currentRow.AccountGroup != _accountGroup)
                    {
                        string _accountGroupName = accountGroupName(_currentRow.AccountGroup);
                        PrintHeaderSectionRow(2, _accountGroupName);
                    }
                    PrintDetailRow(3, _currentRow.AccountName, _currentRow.AccountAmount1, _currentRow.AccountAmount2, _currentRow.AccountAmount3, _currentRow.AccountAmount4, _currentRow.AccountAmount5, _currentRow.AccountAmount6, _currentRow.AccountAmount7, _currentRow.AccountAmount8, _currentRow.AccountAmount9, _currentRow.AccountAmount10, _currentRow.AccountAmount11, _currentRow.AccountAmount12, _currentRow.AccountAmountSum);

                    _totalRow3.Add(_currentRow);

                    _accountGroup = _currentRow.AccountGroup;
                }
                PrintDetailRow(1, "รวม ค่าใช้จ่ายที่ไม่รวมเป็นค่าใช้จ่าย", _totalRow3.AccountAmount1, _totalRow3.AccountAmount2, _totalRow3.AccountAmount3, _totalRow3.AccountAmount4, _totalRow3.AccountAmount5, _totalRow3.AccountAmount6, _totalRow3.AccountAmount7, _totalRow3.AccountAmount8, _totalRow3.AccountAmount9, _totalRow3.AccountAmount10, _totalRow3.AccountAmount11, _totalRow3.AccountAmount12, _totalRow3.AccountAmountSum);


                // Net profit equals gross profit minus both of the remaining expense totals.
                // Continuing the example above, 350 minus 100 of administrative expense minus 50
                // of status-4 expense gives 300.
                _totalIncomeRow.Subtract(_totalRow2);
                _totalIncomeRow.Subtract(_totalRow3);
                PrintDetailRow(0, "กำไร(ขาดทุน)สุทธิ", _totalIncomeRow.AccountAmount1, _totalIncomeRow.AccountAmount2, _totalIncomeRow.AccountAmount3, _totalIncomeRow.AccountAmount4, _totalIncomeRow.AccountAmount5, _totalIncomeRow.AccountAmount6, _totalIncomeRow.AccountAmount7, _totalIncomeRow.AccountAmount8, _totalIncomeRow.AccountAmount9, _totalIncomeRow.AccountAmount10, _totalIncomeRow.AccountAmount11, _totalIncomeRow.AccountAmount12, _totalIncomeRow.AccountAmountSum);
            }
        }

        /// <summary>
        /// Returns "" when the code is empty, when the group table is missing or empty, or when no
        /// row matches. In those cases the section header still prints, with only its indentation.
        /// When a group appears for both account types, the first matching row gives the name.
        /// </summary>
        private string accountGroupName(string code)
        {
            if (code.Length == 0 || _tableAccountGroup == null || _tableAccountGroup.Rows.Count == 0)
            {
                return "";
            }
            // Single quotes are doubled so that a code containing a quote cannot end the
            // DataTable.Select filter literal early.
            DataRow[] _rows = _tableAccountGroup.Select("account_group = '" + code.Replace("'", "''") + "'");
            if (_rows.Length == 0)
            {
                return "";
            }
            DataRow _rowData = _rows[0];
            return _rowData["account_group_name"].ToString();
        }

        #region Print Row
        /// <summary>
        /// Adds a data row that copies the fourteen-column layout but fills only the label column.
        /// Each level adds four spaces of indentation: level 2 gives eight leading spaces.
        /// </summary>
        private void PrintHeaderSectionRow(int level, string name)
        {
            string _start = new string(' ', level * 4);
            _objectListType _objectRowDetail = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 0, true);
            this._view1._createEmtryColumn(this.objectRowDetail, _objectRowDetail);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 0, _start + name, this._view1._fontStandard, _cellAlign.Left, 0, 0, _cellType.Text);
        }
        /// <summary>
        /// Convenience overload that prints a detail row in the standard font.
        /// </summary>
        private void PrintDetailRow(int level, string name, decimal amount1,
            decimal amount2, decimal amount3, decimal amount4, decimal amount5,
            decimal amount6, decimal amount7, decimal amount8, decimal amount9,
            decimal amount10, decimal amount11, decimal amount12,
            decimal amountSum)
        {
            this.PrintDetailRow(level, name, amount1,
                amount2, amount3, amount4, amount5,
                amount6, amount7, amount8, amount9,
                amount10, amount11, amount12,
                amountSum, _view1._fontStandard);
        }
        /// <summary>
        /// Fills column 0 with the indented label, columns 1 to 12 with the monthly amounts and
        /// column 13 with the total. These indexes must match the order in which _getDetailObject
        /// adds the columns.
        /// </summary>
        private void PrintDetailRow(int level, string name, decimal amount1,
            decimal amount2, decimal amount3, decimal amount4, decimal amount5,
            decimal amount6, decimal amount7, decimal amount8, decimal amount9,
            decimal amount10, decimal amount11, decimal amount12,
            decimal amountSum,
            Font reportFont)
        {
            string _start = new string(' ', level * 4);
            _objectListType _objectRowDetail = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 0, true);
            this._view1._createEmtryColumn(this.objectRowDetail, _objectRowDetail);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 0, _start + name, reportFont, _cellAlign.Left, 0, 0, _cellType.Text);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 1, MyLib._myUtil._moneyFormat(amount1, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 2, MyLib._myUtil._moneyFormat(amount2, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 3, MyLib._myUtil._moneyFormat(amount3, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 4, MyLib._myUtil._moneyFormat(amount4, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 5, MyLib._myUtil._moneyFormat(amount5, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 6, MyLib._myUtil._moneyFormat(amount6, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 7, MyLib._myUtil._moneyFormat(amount7, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 8, MyLib._myUtil._moneyFormat(amount8, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 9, MyLib._myUtil._moneyFormat(amount9, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 10, MyLib._myUtil._moneyFormat(amount10, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 11, MyLib._myUtil._moneyFormat(amount11, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 12, MyLib._myUtil._moneyFormat(amount12, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
            this._view1._addDataColumn(this.objectRowDetail, _objectRowDetail, 13, MyLib._myUtil._moneyFormat(amountSum, _formatNumber), reportFont, _cellAlign.Right, 0, 0, _cellType.Number);
        }
        #endregion

        /// <summary>
        /// Turns raw debit and credit into a signed balance. Types 0, 1 and 3 give credit minus
        /// debit, and every other type gives debit minus credit. For example, type 3 with debit 200
        /// and credit 1,000 gives 800, while type 4 with the same numbers gives -800.
        /// </summary>
        public static decimal CalcBalanceAmount(int accountType, decimal debit, decimal credit)
        {
            decimal _result = new decimal();
            if (accountType == 0 || accountType == 1 || accountType == 3)
            {
                _result = credit - debit;
            }
            else
            {
                _result = debit - credit;
            }
            return _result;

        }
    }


    /// <summary>
    /// Condition dialog with a from date box and a to date box. Its _screen is what the report
    /// reads with _getDataDate.
    /// </summary>
    public class _report_profit_and_lost_sum_year_condition_form : _conditionForm
    {
        public _report_profit_and_lost_sum_year_condition_form(string reportName)
        {
            this._label.Text = reportName;
            this.Text = reportName;
            // Resource lookup is turned off, so the date boxes use the label text given here.
            this._screen._maxColumn = 2;

            int _row = 0;
            this._screen._getResource = false;
            this._screen._addDateBox(_row++, 0, 1, 1, _g.d.resource_report._from_date, 1, true, true, true, "จากวันที่");
            this._screen._addDateBox(_row++, 0, 1, 1, _g.d.resource_report._to_date, 1, true, true, true, "ถึงวันที่");

            DateTime _fromDate, _toDate = new DateTime();
            // The defaults cover twelve whole months ending with the current month. _toDate first
            // becomes the 1st of next month. _fromDate is one day before that, which is the last
            // day of the current month, and it is used as the default to date.
            _toDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            _toDate = _toDate.AddMonths(1);
            _fromDate = _toDate.AddDays(-1);
            // The default from date is the current month's last day, moved back one year, plus one
            // day. For a current month of 30 days this gives the 1st of the following month a year
            // earlier. When the current month is February in a year that follows a leap year, the
            // result is 29 February instead.
            this._screen._setDataDate(_g.d.resource_report._from_date, _fromDate.AddYears(-1).AddDays(1));
            this._screen._setDataDate(_g.d.resource_report._to_date, _fromDate);
        }
    }

    /// <summary>
    /// Holds one account's sign-adjusted amounts for the twelve windows and the whole range. New
    /// instances start at zero and are also used as accumulators for section totals.
    /// </summary>
    public class _reportJournalDataRow
    {
        public string AccountName { get; set; }
        public string AccountGroup { get; set; }
        public int AccountType { get; set; }

        /// <summary>
        /// AccountAmount1 belongs to the first window after the from date, not to a fixed calendar
        /// month. The same holds for the rest of the series.
        /// </summary>
        public decimal AccountAmount1 { get; set; }
        public decimal AccountAmount2 { get; set; }
        public decimal AccountAmount3 { get; set; }
        public decimal AccountAmount4 { get; set; }
        public decimal AccountAmount5 { get; set; }
        public decimal AccountAmount6 { get; set; }
        public decimal AccountAmount7 { get; set; }
        public decimal AccountAmount8 { get; set; }
        public decimal AccountAmount9 { get; set; }
        public decimal AccountAmount10 { get; set; }
        public decimal AccountAmount11 { get; set; }
        public decimal AccountAmount12 { get; set; }
        public decimal AccountAmountSum { get; set; }


        /// <summary>
        /// Reads the name, group and type columns and the debit_n/credit_n aliases produced by
        /// _loadDataByThread. Each amount is parsed from its text form and then signed by
        /// CalcBalanceAmount using the account's type. Renaming an alias in the query means
        /// changing it here as well.
        /// </summary>
        public static _reportJournalDataRow LoadFromDataRow(DataRow incomeRow)
        {
            string _accountName = incomeRow[_g.d.gl_chart_of_account._name_1].ToString();
            string _accountGroup = incomeRow[_g.d.gl_chart_of_account._account_group].ToString();
            // The account type decides the sign of every amount below, so it is parsed first.
            int _accountType = _myGlobal._intPhase(incomeRow[_g.d.gl_chart_of_account._account_type].ToString());

            decimal _amount1 = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_1"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_1"].ToString()));
            decimal _amount2 = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_2"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_2"].ToString()));
            decimal _amount3 = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_3"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_3"].ToString()));
            decimal _amount4 = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_4"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_4"].ToString()));
            decimal _amount5 = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_5"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_5"].ToString()));
            decimal _amount6 = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_6"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_6"].ToString()));
            decimal _amount7 = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_7"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_7"].ToString()));
            decimal _amount8 = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_8"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_8"].ToString()));
            decimal _amount9 = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_9"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_9"].ToString()));
            decimal _amount10 = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_10"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_10"].ToString()));
            decimal _amount11 = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_11"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_11"].ToString()));
            decimal _amount12 = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_12"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_12"].ToString()));

            // The sum comes from the query's own debit_total and credit_total columns, not from
            // adding the twelve monthly amounts.
            decimal _amountSum = _report_profit_and_lost_sum_year.CalcBalanceAmount(_accountType, 
                MyLib._myGlobal._decimalPhase(incomeRow["debit_total"].ToString()), 
                MyLib._myGlobal._decimalPhase(incomeRow["credit_total"].ToString()));

            return new _reportJournalDataRow()
            {
                AccountName = _accountName,
                AccountGroup = _accountGroup,
                AccountType = _accountType,
                AccountAmount1 = _amount1,
                AccountAmount2 = _amount2,
                AccountAmount3 = _amount3,
                AccountAmount4 = _amount4,
                AccountAmount5 = _amount5,
                AccountAmount6 = _amount6,
                AccountAmount7 = _amount7,
                AccountAmount8 = _amount8,
                AccountAmount9 = _amount9,
                AccountAmount10 = _amount10,
                AccountAmount11 = _amount11,
                AccountAmount12 = _amount12,
                AccountAmountSum = _amountSum
            };
        }

        /// <summary>
        /// Adds the other row's thirteen amounts into this one, column by column. The name, group
        /// and type are left unchanged.
        /// </summary>
        public void Add(_reportJournalDataRow other)
        {
            this.AccountAmount1 = this.AccountAmount1 + other.AccountAmount1;
            this.AccountAmount2 = this.AccountAmount2 + other.AccountAmount2;
            this.AccountAmount3 = this.AccountAmount3 + other.AccountAmount3;
            this.AccountAmount4 = this.AccountAmount4 + other.AccountAmount4;
            this.AccountAmount5 = this.AccountAmount5 + other.AccountAmount5;
            this.AccountAmount6 = this.AccountAmount6 + other.AccountAmount6;
            this.AccountAmount7 = this.AccountAmount7 + other.AccountAmount7;
            this.AccountAmount8 = this.AccountAmount8 + other.AccountAmount8;
            this.AccountAmount9 = this.AccountAmount9 + other.AccountAmount9;
            this.AccountAmount10 = this.AccountAmount10 + other.AccountAmount10;
            this.AccountAmount11 = this.AccountAmount11 + other.AccountAmount11;
            this.AccountAmount12 = this.AccountAmount12 + other.AccountAmount12;
            this.AccountAmountSum = this.AccountAmountSum + other.AccountAmountSum;
        }

        /// <summary>
        /// Subtracts the other row's thirteen amounts from this one in place. After the call this
        /// object no longer holds its earlier values.
        /// </summary>
        public void Subtract(_reportJournalDataRow other)
        {
            this.AccountAmount1 = this.AccountAmount1 - other.AccountAmount1;
            this.AccountAmount2 = this.AccountAmount2 - other.AccountAmount2;
            this.AccountAmount3 = this.AccountAmount3 - other.AccountAmount3;
            this.AccountAmount4 = this.AccountAmount4 - other.AccountAmount4;
            this.AccountAmount5 = this.AccountAmount5 - other.AccountAmount5;
            this.AccountAmount6 = this.AccountAmount6 - other.AccountAmount6;
            this.AccountAmount7 = this.AccountAmount7 - other.AccountAmount7;
            this.AccountAmount8 = this.AccountAmount8 - other.AccountAmount8;
            this.AccountAmount9 = this.AccountAmount9 - other.AccountAmount9;
            this.AccountAmount10 = this.AccountAmount10 - other.AccountAmount10;
            this.AccountAmount11 = this.AccountAmount11 - other.AccountAmount11;
            this.AccountAmount12 = this.AccountAmount12 - other.AccountAmount12;
            this.AccountAmountSum = this.AccountAmountSum - other.AccountAmountSum;
        }
    }
}
