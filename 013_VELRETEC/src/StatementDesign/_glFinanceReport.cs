/*
 * Builds a paged financial statement from a stored design and fills it with general-ledger
 * figures. The design (_financialDoc) comes from JSON read by LoadReportName, or is passed to
 * Build. ShowCondition copies the user's dates into the design's conditions in one of three modes:
 * a single date, a from–to range, or up to 12 periods. It then calls _buildReport. The threaded
 * loader turns those conditions into SQL and fills ChartOfAccountDatas with per-account amounts
 * for periods 1–12. It uses summary documents inside the chosen dates when it finds any, and
 * otherwise totals journal detail lines. _buildReportNow then lays out sheets 1–12 as rows on
 * pages, working out formulas against that account data and replacing date placeholders in text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using MyLib;
using SMLReport._report;
using NorreRel;
using Newtonsoft.Json;
using Evaluant.Calculator;
using System.Globalization;

namespace VELRETEC.StatementDesign
{
    public partial class _glFinanceReport : _view
    {        
        /// <summary>
        /// The design being rendered. Its conditionMode and conditions drive both the dialog and
        /// the loader's SQL, and its sheets drive the layout. It stays null until LoadReportName or
        /// Build assigns it; while it is null, _buildReportNow creates one empty page and returns
        /// early.
        /// </summary>
        private _financialDoc _doc;

        /// <summary>
        /// Set by the loader from the chosen conditions and read only by ReplaceTextVariable for
        /// the &amp;start_...&amp; and &amp;end_...&amp; placeholders. Until the loader has run
        /// they hold DateTime defaults. In period mode, StartDate is the earliest used period start
        /// and EndDate is the latest used period end.
        /// </summary>
        private DateTime StartDate;
        private DateTime EndDate;
        /// <summary>
        /// Printable width and height after margins, in PaperSize units (hundredths of an inch),
        /// with width and height swapped for landscape. Both are recalculated at the start of every
        /// build. Column widths are scaled to _pageWidth, and addPageRow uses _pageHeight to decide
        /// when a new page starts.
        /// </summary>
        private int _pageWidth = 0;
        private int _pageHeight = 0;
        /// <summary>
        /// Custom date patterns for the text placeholders, all formatted with THAI_CULTURE, so
        /// month names and the calendar come from that culture. For example, SHORT_DATE_FORMAT pads
        /// the month but not the day: day 5 of month 3 prints as 5/03/ followed by the year.
        /// </summary>
        private const string DATE_FULL_FORMAT = "d MMMM yyyy";
        private const string DATE_FORMAT = "d MMM yyyy";
        private const string SHORT_DATE_FORMAT = "d/MM/yyyy";
        private const string YEAR_FORMAT = "yyyy";
        private const string MONTH_YEAR_FORMAT = "MMM yyyy";
        private const string FULL_MONTH_YEAR_FORMAT = "MMMM yyyy";
        private const string MONTH_FORMAT = "MMM";
        private const string MONTH_FULL_FORMAT = "MMMM";

        /// <summary>
        /// The per-account amounts for periods 1–12. The loader fills it and buildFormula reads it.
        /// FormulaCellTree also sees it, because buildFormula attaches this same instance to _doc
        /// before cell formulas are worked out.
        /// </summary>
        private ChartOfAccountColletion ChartOfAccountDatas = new ChartOfAccountColletion();
        
        /// <summary>
        /// Matches a sheet-qualified cell range such as [SHEET2!B3:B7]. Its groups are the SHEET
        /// literal, the sheet number, the start column letters, the start row, the end column
        /// letters and the end row. Only upper-case column letters match.
        /// </summary>
        public static Regex regexFormulaSumWithSheet = new Regex(@"\[(SHEET)([0-9]{1,})!([A-Z]+)([0-9]{1,}):([A-Z]+)([0-9]{1,})\]");
        /// <summary>
        /// Matches a single sheet-qualified cell such as [SHEET2!B3], with the sheet number, column
        /// letters and row number as groups.
        /// </summary>
        public static Regex regexFormulaWithSheet = new Regex(@"\[(SHEET)([0-9]{1,})!([A-Z]+)([0-9]{1,})\]");
        public static Regex regexSumAccountFormulaCell = new Regex(@"\[@([A-Za-z0-9\s:,\-]{1,})\]");
        /// <summary>
        /// Matches a cell range on the current sheet such as [A1:A5]. Unlike the other cell
        /// patterns, it also accepts lower-case column letters.
        /// </summary>
        public static Regex regexGetCellSumRange = new Regex(@"\[([A-Za-z]+)([0-9]{1,}):([A-Za-z]+)([0-9]{1,})\]");
        /// <summary>
        /// Matches a single cell on the current sheet such as [B4], with upper-case column letters
        /// only. In buildFormula, a match on any of these four cell patterns sends the formula to
        /// FormulaCellTree.
        /// </summary>
        public static Regex regexFormulaWithOutSheet = new Regex(@"\[([A-Z]+)([0-9]{1,})\]");
        /// <summary>
        /// Index in _pageList of the page currently being filled. _buildReportNow resets it to 0
        /// and addNewPage increments it, so after a build it is one less than the page count
        /// written to _pageMax.
        /// </summary>
        private int buildPage = -1;
        
        /// <summary>
        /// The culture used for every date placeholder, so month names and digits follow it rather
        /// than the machine's current culture.
        /// </summary>
        CultureInfo THAI_CULTURE = MyLib._myGlobal._thaiCulture();

        /// <summary>
        /// Registers the account loader with the base report, which raises _loadDataByThread. The
        /// loader runs on that event rather than being called directly from this class.
        /// </summary>
        public _glFinanceReport()
        {            
            this._loadDataByThread += new SMLReport._report.LoadDataByThreadEventHandle(_glFinanceReport__loadDataByThread);
        }

        /// <summary>
        /// Quotes text for the SQL literals built in this class by doubling each apostrophe, so
        /// O'Neil becomes O''Neil. A null value becomes an empty string, which lets callers join
        /// lists without null checks.
        /// </summary>
        private static string escapeSqlText(string value)
        {
            return (value == null) ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Shows the condition dialog for the current design. On OK, it writes the chosen dates
        /// back into _doc.conditions as query-format strings, then rebuilds the screen report.
        /// Cancelling leaves the conditions and the report unchanged. Because the dates are stored
        /// in _doc, the loader reads them from there and never from the dialog.
        /// </summary>
        private void ShowCondition()
        {
            _statementReportConditionForm _formCondition = new _statementReportConditionForm();
            _formCondition.Build(_doc);
            // Nothing below runs unless the user confirms. _doc must already be set, because
            // Build(_doc) and the switch both read it.
            if (_formCondition.ShowDialog() == DialogResult.OK)
            {
                switch (_doc.conditionMode)
                {
                    // Single-date mode stores only the to-date. The loader and the summary lookup
                    // then treat conditions[0].toDate as the report date, and fromDate keeps
                    // whatever value it already had.
                    case 0:
                        _doc.conditions[0].toDate = MyLib._myGlobal._convertDateToQuery(
                        _formCondition._statementReportConditionScreen._getDataDate(_g.d.resource_report._to_date));
                        break;
                    // Range mode stores both ends in conditions[0]. The loader later uses them in
                    // BETWEEN clauses, which include both ends.
                    case 1:
                        _doc.conditions[0].fromDate = MyLib._myGlobal._convertDateToQuery(
                        _formCondition._statementReportConditionScreen._getDataDate(_g.d.resource_report._from_date));
                        _doc.conditions[0].toDate = MyLib._myGlobal._convertDateToQuery(
                        _formCondition._statementReportConditionScreen._getDataDate(_g.d.resource_report._to_date));
                        break;
                    // Period mode reads 12 pairs of dialog fields, named from the from/to
                    // resources plus p1 to p12, into conditions[0] to conditions[11]. The
                    // conditions list therefore needs at least 12 entries in this mode.
                    case 2:
                        for (int _index = 0; _index < 12; _index++)
                        {
                            int periodNumber = (_index + 1);
                            string fromDateResource = _g.d.resource_report._from_date + "p" + periodNumber.ToString();
                            string toDateResource = _g.d.resource_report._to_date + "p" + periodNumber.ToString();

                            DateTime fromDate = _formCondition._statementReportConditionScreen._getDataDate(fromDateResource);
                            DateTime toDate = _formCondition._statementReportConditionScreen._getDataDate(toDateResource);

                            // A period date is copied only when its year is above 1901, so a
                            // period whose dialog date fails this test keeps its previous stored
                            // value. The loader applies the same year test when it decides which
                            // periods to query.
                            if (fromDate.Year > 1901)
                            {
                                _doc.conditions[_index].fromDate = MyLib._myGlobal._convertDateToQuery(fromDate);
                            }

                            if (toDate.Year > 1901)
                            {
                                _doc.conditions[_index].toDate = MyLib._myGlobal._convertDateToQuery(toDate);
                            }
                        }
                        break;
                }
                // A rebuild is started only after the conditions are updated, so the loader and
                // the layout both see the new dates.
                _buildReport(_reportType.Screen);
            }
        }

        /// <summary>
        /// Loads a saved design by its code and opens the condition dialog for it. The close and
        /// condition buttons are wired here, a single design row is read, and its data column is
        /// deserialised as JSON into _doc. Nothing happens after the query when the result has no
        /// tables.
        /// </summary>
        public void LoadReportName(string reportCode)
        {
            this._buttonCondition.Click += new EventHandler(_buttonCondition_Click);
            this._buttonClose.Click += new EventHandler(_buttonClose_Click);
            // The design code is escaped before it goes into the literal. The row supplies the
            // names and the JSON data of the design.
            string statementDefaultQuery = "SELECT " + _g.d.gl_design_report._code + "," + _g.d.gl_design_report._name1 + ","
                + _g.d.gl_design_report._name2 + "," + _g.d.gl_design_report._data
            + " FROM " + _g.d.gl_design_report._table + " WHERE " + _g.d.gl_design_report._code + "='" + escapeSqlText(reportCode) + "'";

            DataSet statementDS = new MyLib._myFrameWork()._queryShort(statementDefaultQuery);
            // The first row of the first table is taken as the design. The two name columns are
            // read into locals and are not used further here.
            if (statementDS.Tables.Count > 0)
            {
                DataTable statementTable = statementDS.Tables[0];
                string reportTitle = statementTable.Rows[0][_g.d.gl_design_report._name1].ToString();
                string reportSubTitle = statementTable.Rows[0][_g.d.gl_design_report._name2].ToString();

                // The data column holds the whole design as JSON. Newtonsoft rebuilds it as a
                // _financialDoc, and the field is then replaced, so an earlier design is dropped.
                _financialDoc _doc = JsonConvert.DeserializeObject<_financialDoc>(statementTable.Rows[0][_g.d.gl_design_report._data].ToString());
                this._doc = _doc;

                // The dialog is shown straight away. A confirmed dialog leads to a build, so
                // loading a design by code ends with a rendered report.
                ShowCondition();
            }
        }

        /// <summary>
        /// Disposes this view when the close button is clicked.
        /// </summary>
        void _buttonClose_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// Lets the user change the dates and rebuild with the same loaded design.
        /// </summary>
        void _buttonCondition_Click(object sender, EventArgs e)
        {
            ShowCondition();
        }

        /// <summary>
        /// Returns the live collection instance rather than a copy, so callers see the data from
        /// the latest load.
        /// </summary>
        public ChartOfAccountColletion getChartDataCollection()
        {
            return ChartOfAccountDatas;
        }

        /// <summary>
        /// Signature for an outside supplier of account rows.
        /// </summary>
        public delegate ChartOfAccountData[] LoadAccountData();

        /// <summary>
        /// When a handler is attached, the loader calls it and uses its array instead of querying
        /// the database. With more than one handler, Invoke returns the last handler's result.
        /// </summary>
        public event LoadAccountData LoadAccountDataEventArgs = null;

        /// <summary>
        /// Fills ChartOfAccountDatas for the current conditions and sets _loadDataByThreadSuccess
        /// at the end on every path. It first derives StartDate and EndDate. It then looks for
        /// summary documents inside the chosen dates: when one is found it sums their detail lines,
        /// and otherwise it totals journal detail lines directly. Every path returns one row per
        /// account with the same column set (accountcode, accountName, amount_p_1..12 and the
        /// balance, adjust and total variants), so LoadDataTable can read any of them.
        /// </summary>
        void _glFinanceReport__loadDataByThread()
        {
            // The SQL path runs only when no outside supplier is attached. The collection is
            // cleared first, so if the query fails or returns no rows the report works with an
            // empty collection.
            if (LoadAccountDataEventArgs == null)
            {
                ChartOfAccountDatas.Clear();

                StringBuilder accountResultQuery = new StringBuilder();

                // foundPreiod decides between the summary path and the journal path. foundData
                // only controls whether a query exception is shown to the user.
                bool foundPreiod = false, foundData = false;
                string docNoQueryAccount = "";
                List<string> docNoList;
                _myFrameWork accounntReportFW;
                DataSet accounntReportTran;
                string docDateQuery;

                // StartDate and EndDate are worked out here only for the text placeholders. The
                // SQL below reads the raw condition strings or re-parses each period itself.
                switch (_doc.conditionMode)
                {
                    // Single-date mode makes the start and end the same day, so &start_...& and
                    // &end_...& placeholders print the same date.
                    case 0: /* not range mode */
                        StartDate = MyLib._myGlobal._convertDateFromQuery(_doc.conditions[0].toDate);
                        EndDate = StartDate;
                        break;

                    case 1:  /* range mode */
                        StartDate = MyLib._myGlobal._convertDateFromQuery(_doc.conditions[0].fromDate);
                        EndDate = MyLib._myGlobal._convertDateFromQuery(_doc.conditions[0].toDate);
                        break;

                    case 2: /* period mode */
                        // The earliest start is searched from the current time, so StartDate is
                        // never later than now. The latest end is searched from DateTime's default
                        // of year 1. If no period passes the year test, StartDate stays at now and
                        // EndDate at year 1.
                        DateTime minDate = DateTime.Now;
                        DateTime maxDate = new DateTime();

                        for (int _index = 0; _index < 12; _index++)
                        {
                            DateTime fromDate = MyLib._myGlobal._convertDateFromQuery(_doc.conditions[_index].fromDate);
                            DateTime toDate = MyLib._myGlobal._convertDateFromQuery(_doc.conditions[_index].toDate);

                            // A period counts only when both of its dates have a year above 1901.
                            // The same test is used for the summary lookup and both query
                            // builders, so they agree on which periods are active.
                            if (fromDate.Year > 1901 && toDate.Year > 1901)
                            {
                                if (minDate > fromDate)
                                {
                                    minDate = fromDate;
                                }

                                if (maxDate < toDate)
                                {
                                    maxDate = toDate;
                                }
                            }
                        }
                        StartDate = minDate;
                        EndDate = maxDate;
                        break;
                }


                // The first query looks up summary document numbers. For modes 0 and 1 it returns
                // at most one row: the summary with the latest doc_date on the given day or inside
                // the range.
                switch (_doc.conditionMode)
                {
                    case 0: /* not range mode */
                        // Single-date mode needs an exact date match. A summary on any other day
                        // is not found, and the loader then falls back to the journal path.
                        docDateQuery = "select " + _g.d.gl_journal_summary._doc_no + " from " + _g.d.gl_journal_summary._table + " where (" + _g.d.gl_journal_summary._doc_date + "='" + escapeSqlText(_doc.conditions[0].toDate) + "') order by doc_date desc limit 1 ";
                        docNoQueryAccount = docDateQuery;
                        break;

                    case 1: /* range mode */
                        string fromDate = _doc.conditions[0].fromDate;
                        string toDate = _doc.conditions[0].toDate;
                        // BETWEEN includes both ends, so a summary dated on either boundary day
                        // qualifies.
                        docDateQuery = "select " + _g.d.gl_journal_summary._doc_no + " from " + _g.d.gl_journal_summary._table + " where (" + _g.d.gl_journal_summary._doc_date + " between '" + escapeSqlText(fromDate) + "' and '" + escapeSqlText(toDate) + "' ) order by doc_date desc limit 1 ";
                        docNoQueryAccount = docDateQuery;
                        break;
                    case 2:
                        // Period mode builds one row with no FROM clause, holding one column per
                        // period: doc_no_1 to doc_no_12. Each active period gets a subquery for
                        // its latest summary in that period, turned into '' by coalesce when none
                        // exists; inactive periods are a literal ''. For example, with only period
                        // 2 active, the row reads '', <latest doc or ''>, '', and so on. The
                        // leading firstcol lets every later column start with a comma.
                        StringBuilder resultQueryPeriod = new StringBuilder(" select '' as firstcol ");

                        DateTime fromDate1 = DateTime.Now;
                        DateTime toDate1 = new DateTime();

                        for (int _index = 0; _index < 12; _index++)
                        {
                            int periodNumber = (_index + 1);
                            DateTime periodFromDate = MyLib._myGlobal._convertDateFromQuery(_doc.conditions[_index].fromDate);
                            DateTime periodToDate = MyLib._myGlobal._convertDateFromQuery(_doc.conditions[_index].toDate);

                            // fromDate1 and toDate1 collect the active periods' outer bounds. They
                            // are not read after this loop.
                            if (periodFromDate.Year > 1901 && periodToDate.Year > 1901)
                            {
                                resultQueryPeriod.Append(","
                                    + "coalesce((select doc_no "
                                    + " from " + _g.d.gl_journal_summary._table
                                    + " where doc_date "
                                    + " between '" + MyLib._myGlobal._convertDateToQuery(periodFromDate) + "' "
                                    + " and '" + MyLib._myGlobal._convertDateToQuery(periodToDate) + "' "
                                    + " order by doc_date desc limit 1), '')" + " as "
                                    + _g.d.gl_journal_summary._doc_no + "_" + periodNumber.ToString()
                                    );

                                if (fromDate1 > periodFromDate)
                                {
                                    fromDate1 = periodFromDate;
                                }

                                if (toDate1 < periodToDate)
                                {
                                    toDate1 = periodToDate;
                                }
                            }
                            else
                            {
                                // Inactive periods still get a column, so the reader below can
                                // fetch doc_no_1 to doc_no_12 by name without checking which
                                // exist.
                                resultQueryPeriod.Append(", " + "''" + " as "
                                    + _g.d.gl_journal_summary._doc_no + "_" + periodNumber.ToString()
                                );
                            }

                        }

                        // The assembled text becomes the lookup query for period mode.
                        docNoQueryAccount = resultQueryPeriod.ToString();
                        break;
                }

                docNoList = new List<string>();

                accounntReportFW = new _myFrameWork();
                // The lookup runs against the current database. Its framework object is reused for
                // the main query at the end.
                accounntReportTran = accounntReportFW._query(MyLib._myGlobal._databaseName, docNoQueryAccount);
                if (accounntReportTran.Tables.Count > 0 && accounntReportTran.Tables[0].Rows.Count > 0)
                {
                    // Modes 0 and 1 take the single document number. Mode 2 copies all 12 period
                    // columns in order, so docNoList[i] belongs to period i+1 and is empty when
                    // that period has no summary.
                    switch (_doc.conditionMode)
                    {
                        case 0:
                        case 1:
                            docNoList.Add(accounntReportTran.Tables[0].Rows[0][_g.d.gl_journal_summary._doc_no].ToString());
                            break;
                        case 2:
                            for (int _index = 0; _index < 12; _index++)
                            {
                                int periodNumber = (_index + 1);
                                docNoList.Add(accounntReportTran.Tables[0].Rows[0][_g.d.gl_journal_summary._doc_no + "_" + periodNumber.ToString()].ToString());
                            }
                            break;
                    }

                    // Any returned row counts as found in modes 0 and 1. Mode 2 always returns one
                    // row, so it needs at least one non-empty period document. For example, if
                    // only doc_no_4 is filled, the summary path is used, and periods without a
                    // summary get no amounts from the journal.
                    if (docNoList.Count > 0)
                    {
                        if (_doc.conditionMode == 2)
                        {
                            foreach (string docNoText in docNoList)
                            {
                                if (docNoText.Length > 0)
                                {
                                    foundPreiod = true;
                                }
                            }
                        }
                        else
                        {
                            foundPreiod = true;
                        }
                    }
                }

                // Summary path: the amounts come from the summary detail lines of the chosen
                // documents, joined to their header and to the chart for the account type.
                if (foundPreiod)
                {
                    switch (_doc.conditionMode)
                    {
                        case 0:
                        case 1:
                            // Modes 0 and 1 put every figure into period 1. These constant zero
                            // columns for periods 2 to 12 keep the result shape the same as the
                            // 12-period query.
                            StringBuilder emptyQuery = new StringBuilder();
                            for (int _index = 2; _index <= 12; _index++)
                            {
                                emptyQuery.Append(" , "
                                + "0" + " as amount_balance_p_" + _index + " "
                                + " , "
                                + "0" + " as amount_p_" + _index + " "
                                + " , "
                                + "0" + " as amount_adjust_p_" + _index + " "
                                + " , "
                                + "0" + " as amount_total_p_" + _index + " ");
                            }
                            // For the single summary document, each detail line gives four signed
                            // figures: balance, movement, adjustment and total. Account types 0
                            // and 4 take debit minus credit and all other types take credit minus
                            // debit. For example, debit 500 and credit 200 gives 300 for type 0
                            // and -300 for type 2. Lines are then summed per account code, name
                            // and balance mode, in account-code order.
                            accountResultQuery.Append(@" select account_code as accountcode, account_name as accountName, balance_mode as accountMode "
                                + " ,sum(amount_balance_p_1) as amount_balance_p_1, sum(amount_p_1) as amount_p_1, sum(amount_adjust_p_1) as amount_adjust_p_1, sum(amount_total_p_1) as amount_total_p_1 "
                                + emptyQuery
                                + @" from ( select "
                                + " d.account_code, d.account_name, d.balance_mode "
                                + " , (case when a.account_type in (0, 4) then d.balance_debit-d.balance_credit else d.balance_credit-d.balance_debit end) as amount_balance_p_1 "
                                + " , (case when a.account_type in (0, 4) then d.debit_amount-d.credit_amount else d.credit_amount-d.debit_amount end) as amount_p_1 "
                                + " , (case when a.account_type in (0, 4) then d.adjust_debit-d.adjust_credit else d.adjust_credit-d.adjust_debit end) as amount_adjust_p_1 "
                                + " , (case when a.account_type in (0, 4) then d.total_debit-d.total_credit else d.total_credit-d.total_debit end) as amount_total_p_1 "
                                + " from " + _g.d.gl_journal_summary_detail._table
                                + " as d "
                                + " join " + _g.d.gl_journal_summary._table
                                + " as h "
                                + " on h." + _g.d.gl_journal_summary._doc_no + " = d." + _g.d.gl_journal_summary_detail._doc_no
                                + " join " + _g.d.gl_chart_of_account._table + @" as a on a." + _g.d.gl_chart_of_account._code + @"  = d." + _g.d.gl_journal_summary_detail._account_code
                                + " where h.doc_no = '" + escapeSqlText(docNoList[0].ToString()) + @"'  "
                                + " ) as gl_summary "
                                + " group by "
                                + " account_code, account_name, balance_mode "
                                + " order by account_code ");
                            break;
                        case 2:


                            // Period mode places each summary detail line into the period whose
                            // dates contain the line's doc_date, and puts 0 in every other period.
                            // SelectSumColumn then totals each period column per account, in the
                            // outer query.
                            StringBuilder resultPreiodQuery = new StringBuilder();
                            StringBuilder SelectSumColumn = new StringBuilder();
                            DateTime minDateSelect = DateTime.Now;
                            DateTime maxDateSelect = new DateTime();

                            for (int _index = 0; _index < 12; _index++)
                            {
                                int periodNumber = _index + 1;
                                DateTime periodFromDate = MyLib._myGlobal._convertDateFromQuery(_doc.conditions[_index].fromDate);
                                DateTime periodToDate = MyLib._myGlobal._convertDateFromQuery(_doc.conditions[_index].toDate);

                                // An active period gets four CASE columns sharing one BETWEEN test
                                // and the same type-based sign rule as the single-document query.
                                // A line dated outside every active period adds 0 everywhere.
                                if (periodFromDate.Year > 1901 && periodToDate.Year > 1901)
                                {
                                    resultPreiodQuery.Append(", "
                                                                + " case when (d.doc_date between '" + MyLib._myGlobal._convertDateToQuery(periodFromDate)
                                                                + "' and '" + MyLib._myGlobal._convertDateToQuery(periodToDate)
                                                                + @"') then "
                                                                + @" (case when a.account_type in (0,4) then d.balance_debit-d.balance_credit else d.balance_credit-d.balance_debit end )
                                                                else 0 end "
                                                                + " as amount_balance_p_" + periodNumber.ToString()
                                                                + " , "
                                                                + " case when (d.doc_date between '" + MyLib._myGlobal._convertDateToQuery(periodFromDate)
                                                                + "' and '" + MyLib._myGlobal._convertDateToQuery(periodToDate)
                                                                + @"') then "
                                                                + @" (case when a.account_type in (0,4) then d.debit_amount-d.credit_amount else d.credit_amount-d.debit_amount end) 
                                                                else 0 end "
                                                                + " as amount_p_" + periodNumber.ToString()
                                                                + " , "
                                                                + " case when (d.doc_date between '" + MyLib._myGlobal._convertDateToQuery(periodFromDate)
                                                                + "' and '" + MyLib._myGlobal._convertDateToQuery(periodToDate)
                                                                + @"') then "
                                                                + @" (case when a.account_type in (0,4) then d.adjust_debit-d.adjust_credit else d.adjust_credit-d.adjust_debit end) 
                                                                else 0 end "
                                                                + " as amount_adjust_p_" + periodNumber.ToString()
                                                                + " , "
                                                                + " case when (d.doc_date between '" + MyLib._myGlobal._convertDateToQuery(periodFromDate)
                                                                + "' and '" + MyLib._myGlobal._convertDateToQuery(periodToDate)
                                                                + @"') then "
                                                                + @" (case when a.account_type in (0,4) then d.total_debit-d.total_credit else d.total_credit-d.total_debit end) 
                                                                else 0 end "
                                                                + " as amount_total_p_" + periodNumber.ToString()
                                                                + " ");

                                    if (minDateSelect > periodFromDate)
                                    {
                                        minDateSelect = periodFromDate;
                                    }

                                    if (maxDateSelect < periodToDate)
                                    {
                                        maxDateSelect = periodToDate;
                                    }

                                }
                                else
                                {
                                    // Inactive periods get constant zeros, so all 48 period
                                    // columns always exist for the outer sums and for
                                    // LoadDataTable.
                                    resultPreiodQuery.Append(", "
                                                                + "0" 
                                                                + " as amount_balance_p_" + periodNumber.ToString()
                                                                + " , "
                                                                + "0"
                                                                + " as amount_p_" + periodNumber.ToString()
                                                                + " , "
                                                                + "0"
                                                                + " as amount_adjust_p_" + periodNumber.ToString()
                                                                + " , "
                                                                + "0"
                                                                + " as amount_total_p_" + periodNumber.ToString()
                                                                + " ");
                                }

                                // Sum columns are added for all 12 periods whether active or not,
                                // and they use the same names as the inner columns. For example,
                                // sum(amount_p_3) as amount_p_3 adds up period 3 across an
                                // account's lines.
                                SelectSumColumn.Append(", sum"
                                                                + "(amount_balance_p_" + periodNumber.ToString()
                                        + ") as amount_balance_p_" + periodNumber.ToString() + " ");

                                SelectSumColumn.Append(", sum"
                                                                + "(amount_p_" + periodNumber.ToString()
                                        + ") as amount_p_" + periodNumber.ToString() + " ");

                                SelectSumColumn.Append(", sum"
                                                                + "(amount_adjust_p_" + periodNumber.ToString()
                                        + ") as amount_adjust_p_" + periodNumber.ToString() + " ");

                                SelectSumColumn.Append(", sum"
                                                                + "(amount_total_p_" + periodNumber.ToString()
                                        + ") as amount_total_p_" + periodNumber.ToString() + " ");

                            }

                            string SelectColumn = SelectSumColumn.ToString();

                            // The inner query reads the detail lines of every collected summary
                            // document. Periods without a summary give '' in the IN list, which
                            // matches no document. Lines are grouped per account code, name and
                            // balance mode, in account-code order.
                            accountResultQuery.Append(@"select account_code as accountcode, account_name as accountName, balance_mode as accountMode "
                                                                + SelectColumn
                                                                + @" from
                                                                (select "
                                                                + " d.account_code, d.account_name, d.balance_mode "
                                                                + resultPreiodQuery
                                                                + " from " + _g.d.gl_journal_summary_detail._table
                                                                + " as d "
                                                                + " join " + _g.d.gl_journal_summary._table
                                                                + " as h "
                                                                + " on h." + _g.d.gl_journal_summary._doc_no + " = d." + _g.d.gl_journal_summary_detail._doc_no
                                                                + " join " + _g.d.gl_chart_of_account._table + @" as a on a." + _g.d.gl_chart_of_account._code + @"  = d." + _g.d.gl_journal_summary_detail._account_code
                                                                + " where h.doc_no in ('" + string.Join("','", docNoList.ConvertAll(escapeSqlText).ToArray()) + @"')  "
                                                                + ") as gl_summary "
                                                                + " group by "
                                                                + " account_code, account_name, balance_mode "
                                                                + " order by account_code "
                                                            );

                            // Period mode reports a query failure only when at least one period
                            // was active.
                            if (maxDateSelect.Year > 1901)
                            {
                                foundData = true;
                            }
                            break;
                    }
                }
                else
                {
                    switch (_doc.conditionMode)
                    {
                        case 0:
                        case 1:
                            // Journal path for modes 0 and 1, used when no summary document was
                            // found.
                            string firstDate = _doc.conditions[0].fromDate;
                            string lastDate = _doc.conditions[0].toDate;

                            // Single-date mode is cumulative: it takes every journal line up to
                            // and including the to-date. Range mode takes only lines between the
                            // two dates, inclusive.
                            string whereCaseSql = (_doc.conditionMode == 0) ?
                                _g.d.gl_journal_detail._table + "." + _g.d.gl_journal_detail._doc_date + " <= '" + escapeSqlText(lastDate) + "' "
                                : _g.d.gl_journal_detail._table + "." + _g.d.gl_journal_detail._doc_date
                                + " between '" + escapeSqlText(firstDate) + "' and '" + escapeSqlText(lastDate) + "' ";

                            // The error message is shown only when both condition strings are
                            // filled. In single-date mode this depends on fromDate, which
                            // ShowCondition does not set for that mode.
                            if (firstDate.Length > 0 && lastDate.Length > 0)
                            {
                                foundData = true;
                            }

                            // The inner query signs each journal line by account type. For types 0
                            // and 4, debit takes debit minus credit and credit is 0; for other
                            // types, credit takes credit minus debit and debit is 0. Sums are
                            // grouped per account. The outer CASE moves a negative total to the
                            // other side: a type 0 account summing to debit -150 shows debit 0 and
                            // credit 150. amount_p_1 uses the inner, unflipped sums, so in that
                            // example it is -150. Every other figure is 0, and rows are ordered by
                            // account type, then code.
                            accountResultQuery.AppendFormat(@"select account_code as accountcode, account_name as accountName, balance_mode as accountMode 
                                , case when debit < 0 and account_type in (0, 4) then 0 
                                    when credit< 0 and account_type not in (0, 4) then - 1 * credit 
                                else debit end as debit 
                                , case when credit < 0 and account_type not in (0, 4) then 0
                                 when debit< 0 and account_type in (0, 4) then - 1 * debit 
                                else credit end as credit 
                                , (case when account_type in (0,4) then debit-credit else credit-debit end) as amount_p_1 
                                , 0 as amount_balance_p_1 
                                , 0 as amount_adjust_p_1 
                                , 0 as amount_total_p_1 
                                , 0 as amount_p_2 
                                , 0 as amount_balance_p_2 
                                , 0 as amount_adjust_p_2 
                                , 0 as amount_total_p_2   
                                , 0 as amount_p_3 
                                , 0 as amount_balance_p_3 
                                , 0 as amount_adjust_p_3 
                                , 0 as amount_total_p_3   
                                , 0 as amount_p_4 
                                , 0 as amount_balance_p_4 
                                , 0 as amount_adjust_p_4 
                                , 0 as amount_total_p_4   
                                , 0 as amount_p_5 
                                , 0 as amount_balance_p_5 
                                , 0 as amount_adjust_p_5 
                                , 0 as amount_total_p_5   
                                , 0 as amount_p_6 
                                , 0 as amount_balance_p_6 
                                , 0 as amount_adjust_p_6 
                                , 0 as amount_total_p_6   
                                , 0 as amount_p_7 
                                , 0 as amount_balance_p_7 
                                , 0 as amount_adjust_p_7 
                                , 0 as amount_total_p_7   
                                , 0 as amount_p_8 
                                , 0 as amount_balance_p_8 
                                , 0 as amount_adjust_p_8 
                                , 0 as amount_total_p_8   
                                , 0 as amount_p_9 
                                , 0 as amount_balance_p_9 
                                , 0 as amount_adjust_p_9 
                                , 0 as amount_total_p_9   
                                , 0 as amount_p_10 
                                , 0 as amount_balance_p_10 
                                , 0 as amount_adjust_p_10 
                                , 0 as amount_total_p_10   
                                , 0 as amount_p_11 
                                , 0 as amount_balance_p_11 
                                , 0 as amount_adjust_p_11 
                                , 0 as amount_total_p_11   
                                , 0 as amount_p_12 
                                , 0 as amount_balance_p_12 
                                , 0 as amount_adjust_p_12 
                                , 0 as amount_total_p_12 
                                
                                from( select account_code, account_name, account_type, balance_mode, sum(debit) as debit, sum(credit) as credit 
                                     from( select {0}.account_code, {1}.name_1 as account_name, {1}.account_type, {1}.balance_mode 
                                        , case when {1}.account_type in (0, 4) 
                                        then {0}.debit - {0}.credit else 0 end as debit
                                        , case when {1}.account_type not in (0, 4)
                                         then {0}.credit - {0}.debit else 0 end as credit 
                                         from {0} join {1} on {1}.code = {0}.account_code 
                                           where  {2} ) as b1 group by account_code, account_name, account_type, balance_mode ) as final order by account_type, account_code",
                                       _g.d.gl_journal_detail._table, _g.d.gl_chart_of_account._table, whereCaseSql
                                   );

                            break;
                        case 2:
                            // Period mode on the journal path first reads journal lines between
                            // the earliest and latest active period dates. It then splits each
                            // line's signed debit and credit into debit_pN and credit_pN columns
                            // by the period containing its date.
                            StringBuilder resultPreiodQuery1 = new StringBuilder();
                            DateTime minDateSelect1 = DateTime.Now;
                            DateTime maxDateSelect1 = new DateTime();

                            for (int _index = 0; _index < 12; _index++)
                            {
                                int periodNumber = _index + 1;
                                DateTime periodFromDate = MyLib._myGlobal._convertDateFromQuery(_doc.conditions[_index].fromDate);
                                DateTime periodToDate = MyLib._myGlobal._convertDateFromQuery(_doc.conditions[_index].toDate);

                                // Each active period tests the line's doc_date against its own
                                // BETWEEN range, so a line in a gap between periods still falls
                                // inside the outer date filter but adds 0 to every period.
                                if (periodFromDate.Year > 1901 && periodToDate.Year > 1901)
                                {
                                    resultPreiodQuery1.Append(@",case when (doc_date between '" + MyLib._myGlobal._convertDateToQuery(periodFromDate)
                                                                + "' and '" + MyLib._myGlobal._convertDateToQuery(periodToDate) + @"' ) then debit else 0 end as debit_p"
                                                                + (_index + 1).ToString() + " ");
                                    resultPreiodQuery1.Append(@",case when (doc_date between '" + MyLib._myGlobal._convertDateToQuery(periodFromDate)
                                                                + "' and '" + MyLib._myGlobal._convertDateToQuery(periodToDate) + @"' ) then credit else 0 end as credit_p"
                                                                + (_index + 1).ToString() + " ");

                                    if (minDateSelect1 > periodFromDate)
                                    {
                                        minDateSelect1 = periodFromDate;
                                    }

                                    if (maxDateSelect1 < periodToDate)
                                    {
                                        maxDateSelect1 = periodToDate;
                                    }

                                }
                                else
                                {
                                    // Inactive periods get zero columns, so the fixed 12-period
                                    // outer query below always finds debit_p1 to credit_p12.
                                    resultPreiodQuery1.Append(@", 0 as debit_p"
                                                                + (_index + 1).ToString() + " ");
                                    resultPreiodQuery1.Append(@", 0 as credit_p"
                                                                + (_index + 1).ToString() + " ");
                                }

                            }



                            // The innermost query signs journal lines as in modes 0 and 1, b2
                            // splits them by period, and f sums them per account. The right join
                            // with the chart keeps every account, including those with no lines;
                            // their f values are null, and coalesce turns each figure into 0. Each
                            // period then applies the same negative-side flip, and amount_p_N is
                            // type-signed debit minus credit. Balance, adjust and total are always
                            // 0 on this path.
                            accountResultQuery.Append(" select c.code as accountcode, c.name_1 as accountName, c.account_type "
                                + " , coalesce(( case when debit_p1 < 0 and f.account_type in (0,4) then 0 "
                                                                + " when credit_p1 < 0 and f.account_type not in (0,4) then -1*credit_p1 "
                                                                + " else debit_p1 end), 0) as debit_p1 "
                                                                + " , coalesce(( case when credit_p1 < 0 and f.account_type not in (0,4) then 0 "
                                                                + " when debit_p1 < 0 and f.account_type in (0,4) then -1*debit_p1 "
                                                                + " else credit_p1 end), 0) as credit_p1 "
                                                                + " , coalesce((case when f.account_type in (0,4) then debit_p1-credit_p1 else credit_p1-debit_p1 end), 0) as amount_p_1 "
                                                                + " , 0 as amount_balance_p_1 "
                                                                + " , 0 as amount_adjust_p_1 "
                                                                + " , 0 as amount_total_p_1 "
                                                                + " , coalesce(( case when debit_p2 < 0 and f.account_type in (0,4) then 0 "
                                                                + " when credit_p2 < 0 and f.account_type not in (0,4) then -1*credit_p2 "
                                                                + " else debit_p2 end), 0) as debit_p2 "
                                                                + " , coalesce(( case when credit_p2 < 0 and f.account_type not in (0,4) then 0 "
                                                                + " when debit_p2 < 0 and f.account_type in (0,4) then -1*debit_p2 "
                                                                + " else credit_p2 end), 0) as credit_p2 "
                                                                + " , coalesce((case when f.account_type in (0,4) then debit_p2-credit_p2 else credit_p2-debit_p2 end), 0) as amount_p_2 "
                                                                + " , 0 as amount_balance_p_2 "
                                                                + " , 0 as amount_adjust_p_2 "
                                                                + " , 0 as amount_total_p_2 "
                                                                + ""
                                                                + " , coalesce(( case when debit_p3 < 0 and f.account_type in (0,4) then 0 "
                                                                + " when credit_p3 < 0 and f.account_type not in (0,4) then -1*credit_p3 "
                                                                + " else debit_p3 end), 0) as debit_p3 "
                                                                + " , coalesce(( case when credit_p3 < 0 and f.account_type not in (0,4) then 0 "
                                                                + " when debit_p3 < 0 and f.account_type in (0,4) then -1*debit_p3 "
                                                                + " else credit_p3 end), 0) as credit_p3 "
                                                                + " , coalesce((case when f.account_type in (0,4) then debit_p3-credit_p3 else credit_p3-debit_p3 end), 0) as amount_p_3 "
                                                                + " , 0 as amount_balance_p_3 "
                                                                + " , 0 as amount_adjust_p_3 "
                                                                + " , 0 as amount_total_p_3 "
                                                                + ""
                                                                + " , coalesce(( case when debit_p4 < 0 and f.account_type in (0,4) then 0 "
                                                                + " when credit_p4 < 0 and f.account_type not in (0,4) then -1*credit_p4 "
                                                                + " else debit_p4 end), 0) as debit_p4 "
                                                                + " , coalesce(( case when credit_p4 < 0 and f.account_type not in (0,4) then 0 "
                                                                + " when debit_p4 < 0 and f.account_type in (0,4) then -1*debit_p4 "
                                                                + " else credit_p4 end), 0) as credit_p4 "
                                                                + " , coalesce((case when f.account_type in (0,4) then debit_p4-credit_p4 else credit_p4-debit_p4 end), 0) as amount_p_4 "
                                                                + " , 0 as amount_balance_p_4 "
                                                                + " , 0 as amount_adjust_p_4 "
                                                                + " , 0 as amount_total_p_4 "
                                                                + ""
                                                                + " , coalesce(( case when debit_p5 < 0 and f.account_type in (0,4) then 0 "
                                                                + " when credit_p5 < 0 and f.account_type not in (0,4) then -1*credit_p5 "
                                                                + " else debit_p5 end), 0) as debit_p5 "
                                                                + " , coalesce(( case when credit_p5 < 0 and f.account_type not in (0,4) then 0 "
                                                                + " when debit_p5 < 0 and f.account_type in (0,4) then -1*debit_p5 "
                                                                + " else credit_p5 end), 0) as credit_p5 "
                                                                + " , coalesce((case when f.account_type in (0,4) then debit_p5-credit_p5 else credit_p5-debit_p5 end), 0) as amount_p_5 "
                                                                + " , 0 as amount_balance_p_5 "
                                                                + " , 0 as amount_adjust_p_5 "
                                                                + " , 0 as amount_total_p_5 "
                                                                + ""
                                                                + " , coalesce(( case when debit_p6 < 0 and f.account_type in (0,4) then 0 "
                                                                + " when credit_p6 < 0 and f.account_type not in (0,4) then -1*credit_p6 "
                                                                + " else debit_p6 end), 0) as debit_p6 "
                                                                + " , coalesce(( case when credit_p6 < 0 and f.account_type not in (0,4) then 0 "
                                                                + " when debit_p6 < 0 and f.account_type in (0,4) then -1*debit_p6 "
                                                                + " else credit_p6 end), 0) as credit_p6 "
                                                                + " , coalesce((case when f.account_type in (0,4) then debit_p6-credit_p6 else credit_p6-debit_p6 end), 0) as amount_p_6 "
                                                                + " , 0 as amount_balance_p_6 "
                                                                + " , 0 as amount_adjust_p_6 "
                                                                + " , 0 as amount_total_p_6 "
                                                                + ""
                                                                + " , coalesce(( case when debit_p7 < 0 and f.account_type in (0,4) then 0 "
                                                                + " when credit_p7 < 0 and f.account_type not in (0,4) then -1*credit_p7 "
                                                                + " else debit_p7 end), 0) as debit_p7 "
                                                                + " , coalesce(( case when credit_p7 < 0 and f.account_type not in (0,4) then 0 "
                                                                + " when debit_p7 < 0 and f.account_type in (0,4) then -1*debit_p7 "
                                                                + " else credit_p7 end), 0) as credit_p7 "
                                                                + " , coalesce((case when f.account_type in (0,4) then debit_p7-credit_p7 else credit_p7-debit_p7 end), 0) as amount_p_7 "
                                                                + " , 0 as amount_balance_p_7 "
                                                                + " , 0 as amount_adjust_p_7 "
                                                                + " , 0 as amount_total_p_7 "
                                                                + ""
                                                                + " , coalesce(( case when debit_p8 < 0 and f.account_type in (0,4) then 0 "
                                                                + " when credit_p8 < 0 and f.account_type not in (0,4) then -1*credit_p8 "
                                                                + " else debit_p8 end), 0) as debit_p8 "
                                                                + " , coalesce(( case when credit_p8 < 0 and f.account_type not in (0,4) then 0 "
                                                                + " when debit_p8 < 0 and f.account_type in (0,4) then -1*debit_p8 "
                                                                + " else credit_p8 end), 0) as credit_p8 "
                                                                + " , coalesce((case when f.account_type in (0,4) then debit_p8-credit_p8 else credit_p8-debit_p8 end), 0) as amount_p_8 "
                                                                + " , 0 as amount_balance_p_8 "
                                                                + " , 0 as amount_adjust_p_8 "
                                                                + " , 0 as amount_total_p_8 "
                                                                + ""
                                                                + " , coalesce(( case when debit_p9 < 0 and f.account_type in (0,4) then 0 "
                                                                + " when credit_p9 < 0 and f.account_type not in (0,4) then -1*credit_p9 "
                                                                + " else debit_p9 end), 0) as debit_p9 "
                                                                + " , coalesce(( case when credit_p9 < 0 and f.account_type not in (0,4) then 0 "
                                                                + " when debit_p9 < 0 and f.account_type in (0,4) then -1*debit_p9 "
                                                                + " else credit_p9 end), 0) as credit_p9 "
                                                                + " , coalesce((case when f.account_type in (0,4) then debit_p9-credit_p9 else credit_p9-debit_p9 end), 0) as amount_p_9 "
                                                                + " , 0 as amount_balance_p_9 "
                                                                + " , 0 as amount_adjust_p_9 "
                                                                + " , 0 as amount_total_p_9 "
                                                                + ""
                                                                + " , coalesce(( case when debit_p10 < 0 and f.account_type in (0,4) then 0 "
                                                                + " when credit_p10 < 0 and f.account_type not in (0,4) then -1*credit_p10 "
                                                                + " else debit_p10 end), 0) as debit_p10 "
                                                                + " , coalesce(( case when credit_p10 < 0 and f.account_type not in (0,4) then 0 "
                                                                + " when debit_p10 < 0 and f.account_type in (0,4) then -1*debit_p10 "
                                                                + " else credit_p10 end), 0) as credit_p10 "
                                                                + " , coalesce((case when f.account_type in (0,4) then debit_p10-credit_p10 else credit_p10-debit_p10 end), 0) as amount_p_10 "
                                                                + " , 0 as amount_balance_p_10 "
                                                                + " , 0 as amount_adjust_p_10 "
                                                                + " , 0 as amount_total_p_10 "
                                                                + ""
                                                                + " , coalesce(( case when debit_p11 < 0 and f.account_type in (0,4) then 0 "
                                                                + " when credit_p11 < 0 and f.account_type not in (0,4) then -1*credit_p11 "
                                                                + " else debit_p11 end), 0) as debit_p11 "
                                                                + " , coalesce(( case when credit_p11 < 0 and f.account_type not in (0,4) then 0 "
                                                                + " when debit_p11 < 0 and f.account_type in (0,4) then -1*debit_p11 "
                                                                + " else credit_p11 end), 0) as credit_p11 "
                                                                + " , coalesce((case when f.account_type in (0,4) then debit_p11-credit_p11 else credit_p11-debit_p11 end), 0) as amount_p_11 "
                                                                + " , 0 as amount_balance_p_11 "
                                                                + " , 0 as amount_adjust_p_11 "
                                                                + " , 0 as amount_total_p_11 "
                                                                + ""
                                                                + " , coalesce(( case when debit_p12 < 0 and f.account_type in (0,4) then 0 "
                                                                + " when credit_p12 < 0 and f.account_type not in (0,4) then -1*credit_p12 "
                                                                + " else debit_p12 end), 0) as debit_p12 "
                                                                + " , coalesce(( case when credit_p12 < 0 and f.account_type not in (0,4) then 0 "
                                                                + " when debit_p12 < 0 and f.account_type in (0,4) then -1*debit_p12 "
                                                                + " else credit_p12 end), 0) as credit_p12 "
                                                                + " , coalesce((case when f.account_type in (0,4) then debit_p12-credit_p12 else credit_p12-debit_p12 end), 0) as amount_p_12 "
                                                                + " , 0 as amount_balance_p_12 "
                                                                + " , 0 as amount_adjust_p_12 "
                                                                + " , 0 as amount_total_p_12 "
                                + @" from (
  	select account_code, account_type, balance_mode 
  	, sum(debit_p1) as debit_p1, sum(credit_p1) as credit_p1 
  	, sum(debit_p2) as debit_p2, sum(credit_p2) as credit_p2 
  	, sum(debit_p3) as debit_p3, sum(credit_p3) as credit_p3 
  	, sum(debit_p4) as debit_p4, sum(credit_p4) as credit_p4 
  	, sum(debit_p5) as debit_p5, sum(credit_p5) as credit_p5 
  	, sum(debit_p6) as debit_p6, sum(credit_p6) as credit_p6 
  	, sum(debit_p7) as debit_p7, sum(credit_p7) as credit_p7 
  	, sum(debit_p8) as debit_p8, sum(credit_p8) as credit_p8 
  	, sum(debit_p9) as debit_p9, sum(credit_p9) as credit_p9 
  	, sum(debit_p10) as debit_p10, sum(credit_p10) as credit_p10 
  	, sum(debit_p11) as debit_p11, sum(credit_p11) as credit_p11 
  	, sum(debit_p12) as debit_p12, sum(credit_p12) as credit_p12 
  	from (
  	select account_code, account_type, balance_mode " + resultPreiodQuery1.ToString()
                                                                + @" 	from (
  		select  
  		gl_journal_detail.account_code, gl_chart_of_account.account_type, gl_chart_of_account.balance_mode, gl_journal_detail.doc_date 
  		, case when gl_chart_of_account.account_type in (0,4) then gl_journal_detail.debit - gl_journal_detail.credit else 0 end as debit 
  		, case when gl_chart_of_account.account_type not in (0,4) then gl_journal_detail.credit - gl_journal_detail.debit else 0 end as credit 
  		from gl_journal_detail join gl_chart_of_account on gl_chart_of_account.code = gl_journal_detail.account_code 
  		 where gl_journal_detail.doc_date 
  		 between '" + MyLib._myGlobal._convertDateToQuery(minDateSelect1) + "' and '" + MyLib._myGlobal._convertDateToQuery(maxDateSelect1) + @"' 
  	) as b1 
  	) as b2 
  	group by account_code, account_type, balance_mode 
) as f 
right join gl_chart_of_account as c 
on c.code = f.account_code 
order by c.code, c.account_type "
                                );

                            // As on the summary path, a failure is shown only when some period was
                            // active. With no active period the minimum and maximum keep their
                            // start values, so the date filter runs from the current time to year
                            // 1.
                            if (maxDateSelect1.Year > 1901)
                            {
                                foundData = true;
                            }
                            break;
                    }
                }

                // The main query goes through the same framework object. The collection is loaded
                // only when a table with at least one row comes back; otherwise it stays empty
                // after the earlier Clear.
                try
                {
                    DataSet accountDS = accounntReportFW._queryStream(MyLib._myGlobal._databaseName, accountResultQuery.ToString());
                    if (accountDS.Tables.Count > 0 && accountDS.Tables[0].Rows.Count > 0)
                    {
                        DataTable accountTable = accountDS.Tables[0];

                        ChartOfAccountDatas.LoadDataTable(accountTable);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are always caught, so a failed query never ends the loading
                    // thread. The message box appears only when foundData was set, and in the
                    // other cases the failure gives no message here.
                    if (foundData)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                }
            }
            else
            {
                // With an outside supplier, its array replaces the collection's contents and no
                // database query runs.
                ChartOfAccountData[] _accountData = LoadAccountDataEventArgs.Invoke();

                ChartOfAccountDatas.Clear();
                ChartOfAccountDatas.AddRange(_accountData);
            }

            // Success is flagged on every path, including after a caught query error.
            this._loadDataByThreadSuccess = true;
        }

        /// <summary>
        /// Renders a design supplied by the caller, using the conditions it already holds, without
        /// showing the dialog. An empty conditions list shows a message box and builds nothing.
        /// </summary>
        public void Build(_financialDoc doc)
        {
            _doc = doc;
            if (_doc.conditions.Count > 0)
            {
                this._buildReport(_reportType.Screen);
            }
            else
            {
                MessageBox.Show("ไม่พบเงื่อนไขข้อมูล");
            }
        }

        /// <summary>
        /// Lays out the whole report. It measures the printable area, resets the page list to one
        /// empty page, then renders sheets 1 to 12 in order, one content item at a time. Rows flow
        /// onto new pages through addPageRow. At the end the page count goes to the paper as
        /// buildPage + 1.
        /// </summary>
        protected override void _buildReportNow()
        {
            _progessBarValue = 0;
            _processMessage = "Build Report";

            // Landscape swaps the paper's sides before the margins are taken off. For example, A4
            // is 827 × 1169 hundredths of an inch; in landscape with 100 on each side, the width
            // is 1169 - 200 = 969.
            _pageWidth = ((_pageSetupDialog.PageSettings.Landscape)
                                ? _pageSetupDialog.PageSettings.PaperSize.Height : _pageSetupDialog.PageSettings.PaperSize.Width)
                                - (_pageSetupDialog.PageSettings.Margins.Left + _pageSetupDialog.PageSettings.Margins.Right
                            );

            // Same calculation for height. In the A4 landscape example, 827 - 200 leaves 627 for
            // rows on each page.
            _pageHeight = ((_pageSetupDialog.PageSettings.Landscape)
                                 ? _pageSetupDialog.PageSettings.PaperSize.Width : _pageSetupDialog.PageSettings.PaperSize.Height)
                                 - (_pageSetupDialog.PageSettings.Margins.Top + _pageSetupDialog.PageSettings.Margins.Bottom
                             );
            // Clearing and re-adding one page makes each rebuild start from scratch. buildPage is
            // set to 0 here, because every row helper indexes _pageList with it.
            _pageList.Clear();
            _pageListType _page = new _pageListType();
            _pageList.Add(_page);
            buildPage = 0;

            // With no design, the method returns after creating the single empty page and before
            // the success flag and page count are set.
            if (_doc == null)
            {
                return;
            }
           
            try
            {
                // Sheets are fetched by number 1 to 12. A missing sheet, or one with no contents,
                // is skipped.
                for (int sheetId = 1; sheetId <= 12; sheetId++)
                {
                    contentSheet pageDoc = _doc.GetSheet(sheetId);
                    if (pageDoc != null && pageDoc.contents.Count > 0)
                    {
                        // Sheet 1 goes on the first page and every later non-empty sheet opens a
                        // new page. If sheet 1 is empty, the first page stays blank and sheet 2
                        // begins on the second page.
                        if (sheetId > 1)
                        {
                            this.addNewPage();
                        }
                        foreach (_financialContent content in pageDoc.contents)
                        {
                            this.buildContent(content, sheetId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            
            // Success is set even after a caught exception, so the pages built before the failure
            // are still shown.
            this._buildReportSuccess = true;
            this._processMessage = "Success";
            // buildPage is zero-based, so adding 1 gives the number of pages.
            this._paper._pageMax = buildPage + 1;
        }

        /// <summary>
        /// Turns one content item into a page row. An item with columns becomes a row of
        /// side-by-side cells scaled to the page width. Otherwise a non-empty text becomes one
        /// full-width cell. Items with neither produce nothing. In both cases a formula, when
        /// present, replaces the text with its computed value, and plain text gets its date
        /// placeholders filled.
        /// </summary>
        private void buildContent(_financialContent content, int sheetId)
        {
            if (content.coluums != null && content.coluums.Count > 0)
            {
                SMLReport._report._objectListType tableListRow = new SMLReport._report._objectListType();
                tableListRow._columnList = new ArrayList();
                // The row begins at the page's current vertical position. Its columns are
                // positioned relative to the row, with Y set to 0.
                tableListRow._position = Point.Round(new PointF(0, this.getCurrentYPosition()));

                // This must run before the loop, because each column's actualWidth is read below
                // for cell width, column width and the running X offset.
                content.calcActualWidth(this._pageWidth);

                foreach (_financialContent contentGrid in content.coluums)
                {
                    SMLReport._report._columnListType columnList = new SMLReport._report._columnListType();

                    // The font is chosen by falling back in order: the column's own font when it
                    // has both a name and a positive size, then the item's font, then the design's
                    // default font and size.
                    if (contentGrid.fontName != null && contentGrid.fontName.Length > 0 && contentGrid.fontSize > 0)
                    {
                        columnList._columnHeadFont = contentGrid.Font;
                    }
                    else
                    {
                        if (content.fontName != null && content.fontName.Length > 0 && content.fontSize > 0)
                        {
                            columnList._columnHeadFont = content.Font;
                        }
                        else
                        {
                            columnList._columnHeadFont = new Font(_doc.fontName, _doc.fontSize);
                        }
                    }

                    SMLReport._report._cellListType cellList = new SMLReport._report._cellListType();
                    // The computed number is written back into the column's text, and the cell
                    // shows what getText returns for it. The formula therefore overwrites any
                    // designed text in that column on every build.
                    if (contentGrid.formula != null && contentGrid.formula.FoundFormula)
                    {
                        contentGrid.text = this.buildFormula(contentGrid.formula, sheetId).ToString();
                        cellList._text = contentGrid.getText();
                    }
                    else
                    {
                        cellList._text = ReplaceTextVariable(contentGrid.text);
                    }
                    cellList._font = columnList._columnHeadFont;
                    // Columns sit one after another at the row's running X. For example, widths
                    // 300, 200 and 469 place them at x = 0, 300 and 500.
                    cellList._position = Point.Round(new PointF(tableListRow.currentXPosition, 0));
                    cellList._width = contentGrid.actualWidth;
                    cellList._alignCell = contentGrid.getCellAlignment;
                    columnList._width = contentGrid.actualWidth;
                    columnList._cellList = new ArrayList();
                    columnList._cellList.Add(cellList);
                    columnList._position = Point.Round(new PointF(tableListRow.currentXPosition, 0));
                    // The border word from the design becomes an enum. Any border other than none
                    // is also applied to the cell and drawn in black.
                    columnList._border = this.getColumnBorder(contentGrid.border);
                    if (columnList._border != _columnBorder.none)
                    {
                        columnList._cellBorder = columnList._border;
                        columnList._borderColor = Color.Black;
                    }
                    // The measured size is not kept here, because addPageRow works out the row
                    // height from the whole row.
                    cellList.cellSize(this._paper._graphicSystem);
                    // The running X moves past this column so the next one starts at its right
                    // edge.
                    tableListRow.currentXPosition += contentGrid.actualWidth;
                    tableListRow._columnList.Add(columnList);
                }

                // The row goes through addPageRow so it can move to a new page when it does not
                // fit.
                this.addPageRow(tableListRow);

            }
            else if (content.text != null && content.text != "")
            {
                // A text-only item spans the full page width. Its font uses the item's name, size
                // and style when name and size are set, and otherwise the design's default font.
                SMLReport._report._columnListType columnList = new SMLReport._report._columnListType();

                if (content.fontName != null && content.fontName.Length > 0 && content.fontSize > 0)
                {
                    columnList._columnHeadFont = new Font(content.fontName, content.fontSize, _financialDoc.getFontStyle(content.fontStyle));
                }
                else
                {
                    columnList._columnHeadFont = new Font(_doc.fontName, _doc.fontSize);
                }

                columnList._width = this._pageWidth;

                SMLReport._report._cellListType cellList = new SMLReport._report._cellListType();
                
                // Formula results overwrite content.text in the same way as for column cells.
                if (content.formula != null && content.formula.FoundFormula)
                {
                    content.text = this.buildFormula(content.formula, sheetId).ToString();
                    cellList._text = content.getText();
                }
                else
                {
                    cellList._text = ReplaceTextVariable(content.text);
                }
                cellList._alignCell = content.getCellAlignment;
                cellList._font = columnList._columnHeadFont;
                cellList._position = Point.Round(new PointF(0, this.getCurrentYPosition()));
                cellList._width = this._pageWidth;
                columnList._cellList = new ArrayList();
                columnList._cellList.Add(cellList);
                columnList._border = this.getColumnBorder(content.border);
                columnList._text = "";
                // For text-only items, the row's size comes from this measurement of the single
                // cell at the full page width.
                SizeF cellSizeF = cellList.cellSize(this._paper._graphicSystem);

                SMLReport._report._objectListType tableListRow = new SMLReport._report._objectListType();
                tableListRow._columnList = new ArrayList();
                tableListRow._columnList.Add(columnList);
                // The row size uses the full page width and the measured cell height. The cell is
                // positioned at the page's current Y; addPageRow resets that to 0 if the row moves
                // to a new page.
                tableListRow._size = Size.Round(new SizeF(columnList._width, cellSizeF.Height));
                this.addPageRow(tableListRow);
                
            }
        }

        /// <summary>
        /// Replaces date placeholders in design text, and returns null unchanged. Fixed tokens such
        /// as &amp;end_date&amp; or &amp;start_month_full&amp; use EndDate or StartDate. Tokens
        /// like &amp;p3_end_month&amp; use the from-date or to-date of that period's condition.
        /// Each token needs an ampersand on both sides, so &amp;end_date&amp; does not match inside
        /// &amp;end_date_thai&amp;. A token that is not recognised stays in the text as written.
        /// </summary>
        private string ReplaceTextVariable(string text)
        {
            if(text != null)
            {
                text = text.Replace("&end_date_thai_full&", EndDate.ToString(DATE_FULL_FORMAT, THAI_CULTURE));
                text = text.Replace("&end_date_thai&", EndDate.ToString(DATE_FORMAT, THAI_CULTURE));
                text = text.Replace("&end_date&", EndDate.ToString(SHORT_DATE_FORMAT, THAI_CULTURE));
                text = text.Replace("&end_year&", EndDate.ToString(YEAR_FORMAT, THAI_CULTURE));
                text = text.Replace("&end_month_year&", EndDate.ToString(MONTH_YEAR_FORMAT, THAI_CULTURE));
                text = text.Replace("&end_month_year_full&", EndDate.ToString(FULL_MONTH_YEAR_FORMAT, THAI_CULTURE));
                text = text.Replace("&end_month&", EndDate.ToString(MONTH_FORMAT, THAI_CULTURE));
                text = text.Replace("&end_month_full&", EndDate.ToString(MONTH_FULL_FORMAT, THAI_CULTURE));

                text = text.Replace("&start_date_thai_full&", StartDate.ToString(DATE_FULL_FORMAT, THAI_CULTURE));
                text = text.Replace("&start_date_thai&", StartDate.ToString(DATE_FORMAT, THAI_CULTURE));
                text = text.Replace("&start_date&", StartDate.ToString(SHORT_DATE_FORMAT, THAI_CULTURE));
                text = text.Replace("&start_year&", StartDate.ToString(YEAR_FORMAT, THAI_CULTURE));
                text = text.Replace("&start_month_year&", StartDate.ToString(MONTH_YEAR_FORMAT, THAI_CULTURE));
                text = text.Replace("&start_month_year_full&", StartDate.ToString(FULL_MONTH_YEAR_FORMAT, THAI_CULTURE));
                text = text.Replace("&start_month&", StartDate.ToString(MONTH_FORMAT, THAI_CULTURE));
                text = text.Replace("&start_month_full&", StartDate.ToString(MONTH_FULL_FORMAT, THAI_CULTURE));

                // Group 1 is the period number and group 2 is the placeholder name. For
                // &p3_end_month&, the period is 3 and the name is end_month, so
                // conditions[2].GetToDate is formatted as MMM.
                Regex partRegex = new Regex(@"&p([\d]+)_([\w_]+)&");
                if (partRegex.IsMatch(text))
                {
                    foreach (Match textMatch in partRegex.Matches(text))
                    {
                        string fulltext = textMatch.Groups[0].ToString();
                        string periodeNumber = textMatch.Groups[1].ToString();
                        string periodeText = textMatch.Groups[2].Value.ToString();

                        // Period numbers are 1-based in the text and 0-based in conditions. Only
                        // numbers up to 12 pass the next check, so &p13_end_date& stays in the
                        // text.
                        int _index = MyLib._myGlobal._intPhase(periodeNumber) - 1;
                        if(_index < 12)
                        {
                            // The names match the fixed tokens above. end_... names use the
                            // period's to-date and start_... names use its from-date. Replace
                            // swaps every copy of the matched token in one step, so a repeated
                            // token is handled on its first match.
                            switch(periodeText)
                            {
                                case "end_date_thai_full":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetToDate.ToString(DATE_FULL_FORMAT, THAI_CULTURE));
                                    break;
                                case "end_date_thai":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetToDate.ToString(DATE_FORMAT, THAI_CULTURE));
                                    break;
                                case "end_date":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetToDate.ToString(SHORT_DATE_FORMAT, THAI_CULTURE));
                                    break;
                                case "end_year":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetToDate.ToString(YEAR_FORMAT, THAI_CULTURE));
                                    break;
                                case "end_month_year":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetToDate.ToString(MONTH_YEAR_FORMAT, THAI_CULTURE));
                                    break;
                                case "end_month_year_full":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetToDate.ToString(FULL_MONTH_YEAR_FORMAT, THAI_CULTURE));
                                    break;
                                case "end_month":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetToDate.ToString(MONTH_FORMAT, THAI_CULTURE));
                                    break;
                                case "end_month_full":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetToDate.ToString(MONTH_FULL_FORMAT, THAI_CULTURE));
                                    break;

                                case "start_date_thai_full":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetFromDate.ToString(DATE_FULL_FORMAT, THAI_CULTURE));
                                    break;
                                case "start_date_thai":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetFromDate.ToString(DATE_FORMAT, THAI_CULTURE));
                                    break;
                                case "start_date":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetFromDate.ToString(SHORT_DATE_FORMAT, THAI_CULTURE));
                                    break;
                                case "start_year":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetFromDate.ToString(YEAR_FORMAT, THAI_CULTURE));
                                    break;
                                case "start_month_year":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetFromDate.ToString(MONTH_YEAR_FORMAT, THAI_CULTURE));
                                    break;
                                case "start_month_year_full":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetFromDate.ToString(FULL_MONTH_YEAR_FORMAT, THAI_CULTURE));
                                    break;
                                case "start_month":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetFromDate.ToString(MONTH_FORMAT, THAI_CULTURE));
                                    break;
                                case "start_month_full":
                                    text = text.Replace(fulltext, _doc.conditions[_index].GetFromDate.ToString(MONTH_FULL_FORMAT, THAI_CULTURE));
                                    break;
                            }
                        }                        
                    }
                }                
            }

            return text;
        }

        /// <summary>
        /// Sums an account range for one period using the period-amount figure. Unlike
        /// buildFormula, it ignores any AmountType set on a formula.
        /// </summary>
        private decimal SumAccountRange(string accountRangeValue, int period)
        {
            return ChartOfAccountDatas._sumRange(accountRangeValue, period,
                AccountAmountType.PeriodAmount);
        }

        /// <summary>
        /// Works out a content formula. An account range takes priority and is summed for the
        /// formula's period and amount type. Otherwise the cell range text is used: if it contains
        /// [@...] account tokens it is treated as arithmetic, and if it contains only cell
        /// references it goes to FormulaCellTree. A formula with neither, or with an empty
        /// cellrange that matches nothing, gives 0.
        /// </summary>
        private decimal buildFormula(statmentCellFormula formula, int sheetId)
        {
            // A non-empty accountrange decides the result, and cellrange is then ignored.
            if (formula.accountrange != null && formula.accountrange.Length > 0)
            {
                return ChartOfAccountDatas._sumRange(formula.accountrange, formula.period,
                    formula.AmountType);
            }
            else if (formula.cellrange != null && formula.cellrange.Length > 0)
            {

                decimal amount = 0;

                string replaceText = formula.cellrange;

                // Both checks run on the raw text. When it contains any account token, the
                // arithmetic branch wins even if the text also contains cell references; those
                // references are not replaced in that branch.
                bool beginSumAccont = regexSumAccountFormulaCell.IsMatch(formula.cellrange);
                bool beginSumCell = regexFormulaSumWithSheet.IsMatch(formula.cellrange) || regexFormulaWithSheet.IsMatch(formula.cellrange) || regexGetCellSumRange.IsMatch(formula.cellrange)
                  || regexFormulaWithOutSheet.IsMatch(formula.cellrange);

                // Each [@...] token is replaced by its account sum, giving a plain expression. For
                // example, [@4000:4999]-[@5000:5999] with sums 120 and 30 becomes 120-30.
                if (beginSumAccont)
                {
                    foreach (Match replaceMatch in regexSumAccountFormulaCell.Matches(formula.cellrange))
                    {
                        string fulltext = replaceMatch.Groups[0].ToString();
                        string returnData = replaceMatch.Groups[1].Value.ToString();
                        decimal sumAmount = ChartOfAccountDatas._sumRange(returnData, formula.period,
                        formula.AmountType);

                        // A negative sum is written in parentheses. For example, a sum of -30
                        // turns 120-[@x] into 120-(-30), which evaluates to 150, rather than the
                        // two minus signs of 120--30.
                        if (sumAmount < 0)
                        {
                            replaceText = replaceText.Replace(fulltext,"(" + sumAmount.ToString() + ")");
                        }
                        else
                        {
                            replaceText = replaceText.Replace(fulltext, sumAmount.ToString());
                        }
                    }
                    decimal total = 0;

                    // If evaluation or the cast to decimal throws, the error goes to the console
                    // and the formula's value stays 0, so one bad formula does not stop the build.
                    try
                    {
                        total = (decimal)new Expression(replaceText).Evaluate();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Failed on " + formula.ToString() + " : " + replaceText + "\n" + ex.StackTrace);
                    }
                    amount = total;

                }
                
                else if(beginSumCell)
                {
                    // Cell references are resolved by FormulaCellTree, using the current sheet as
                    // the base for references without a sheet.
                    FormulaCellTree cellTree = new FormulaCellTree(formula.cellrange);
                    cellTree.SheetId = sheetId;
                    cellTree._doc = _doc;
                    // The tree reads account data through the design, so the shared design object
                    // is given this view's live collection before FormulaNodeExtract runs.
                    cellTree._doc.chartOfAccountDatas = this.ChartOfAccountDatas;
                    cellTree.FormulaNodeExtract();
                    amount = cellTree.CellFormulaAmount;
                }

                return amount;
            }

            // Reached when the formula has neither an account range nor a cell range.
            return 0;            
        }

        /// <summary>
        /// The Y position where the next row goes on the page being filled.
        /// </summary>
        private float getCurrentYPosition()
        {
            return ((SMLReport._report._pageListType)_pageList[buildPage]).CurrentYPointer;
        }

        /// <summary>
        /// Appends a row to the current page, opening a new page first when the row would go past
        /// the printable height. For example, with _pageHeight 969, a pointer at 950 and a row of
        /// 25, 975 &gt; 969, so the row starts a new page at Y 0 and the pointer becomes 25. A row
        /// taller than a whole page is still placed, on the fresh page.
        /// </summary>
        private void addPageRow(SMLReport._report._objectListType row)
        {
            float height = row.calcHeight(this._paper._graphicSystem);

            // The test compares against the margin-reduced height, so rows stay inside the
            // printable area.
            if (((SMLReport._report._pageListType)_pageList[buildPage]).CurrentYPointer + height > this._pageHeight)
            {
                this.addNewPage();

                // Columns and their first cell were given the old page's Y. Setting it to 0 places
                // the row at the top of the new page.
                for (int i = 0; i < row._columnList.Count; i++)
                {
                    ((SMLReport._report._columnListType)row._columnList[i])._position.Y = 0;
                    if (((SMLReport._report._columnListType)row._columnList[i])._cellList.Count > 0)
                    {
                        ((SMLReport._report._cellListType)((SMLReport._report._columnListType)row._columnList[i])._cellList[0])._position.Y = 0;
                    }
                }
            }

            // Every column gets the row's height, so cells in one row draw to the same height even
            // when their text needs different heights.
            for (int i = 0; i < row._columnList.Count; i++)
            {
                ((SMLReport._report._columnListType)row._columnList[i])._height = height;
            }

            ((SMLReport._report._pageListType)_pageList[buildPage]).CurrentYPointer += height;
            ((SMLReport._report._pageListType)_pageList[buildPage])._objectList.Add(row);
        }

        /// <summary>
        /// Opens a new empty page and makes it the target for later rows. _buildReportNow also
        /// calls this when a new sheet starts.
        /// </summary>
        public void addNewPage()
        {
            SMLReport._report._pageListType page = new SMLReport._report._pageListType();
            _pageList.Add(page);
            buildPage++;
        }

        /// <summary>
        /// Maps a border word from the design to a column border, ignoring letter case, so
        /// "LeftRight" and "leftright" give the same result.
        /// </summary>
        private SMLReport._report._columnBorder getColumnBorder(string border)
        {
            if (border == null)
            {
                return SMLReport._report._columnBorder.none;
            }

            // Combined words must be written exactly as listed, such as "topbottom". Other orders,
            // such as "bottomtop", fall through to the default.
            switch (border.ToLower())
            {
                case "all":
                    return SMLReport._report._columnBorder.all;
                case "top":
                    return SMLReport._report._columnBorder.top;
                case "left":
                    return SMLReport._report._columnBorder.left;
                case "right":
                    return SMLReport._report._columnBorder.right;
                case "bottom":
                    return SMLReport._report._columnBorder.bottom;
                case "leftright":
                    return SMLReport._report._columnBorder.leftright;
                case "leftrightbottom":
                    return SMLReport._report._columnBorder.leftrightbottom;
                case "topbottom":
                    return SMLReport._report._columnBorder.topbottom;
                case "rightbottom":
                    return SMLReport._report._columnBorder.rightbottom;
                // A word that is not recognised gives no border, like null, so a typo in a design
                // hides the border rather than failing the build.
                default:
                    return SMLReport._report._columnBorder.none;
            }
        }
    }
}
