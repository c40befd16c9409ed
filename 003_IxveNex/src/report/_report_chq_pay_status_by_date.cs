/*
 * Builds a landscape report of pay cheques that were active on a chosen date, grouped by date and
 * then by cheque status. _showConditon shows a condition dialog and, on OK, starts a report build.
 * _loadDataByThread turns the dialog fields into one WHERE clause and runs three queries over the
 * same CTE text, filling the three DataTables. _getDetailObject defines the row layouts, and
 * _getDataObject walks dates, then statuses, then cheques to add detail, subtotal and T/R summary
 * rows, ending with grand totals. Both the tables and the layouts are shared instance fields, so
 * _getDataObject needs both of the other steps to have run first.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using MyLib;
using SMLReport._report;

namespace IxveNex.report
{
    /// <summary>
    /// Report class built on _viewReport that overrides its condition, load, layout and data hooks.
    /// </summary>
    public class _report_chq_pay_status_by_date : _viewReport
    {
        /// <summary>
        /// Created on first use in _showConditon and kept afterwards, so later runs show the same
        /// dialog instance again.
        /// </summary>
        _report_chq_pay_status_by_date_condition _condition;
        /// <summary>
        /// One row per distinct chq_get_date that passes the filter, and the outer loop of
        /// _getDataObject walks these rows.
        /// </summary>
        DataTable _dateDataTable;
        /// <summary>
        /// Distinct (chq_get_date, status, status_text) triples, which supply the status headings
        /// shown under each date.
        /// </summary>
        DataTable _chqStatusDatatable;
        /// <summary>
        /// Every filtered cheque row, which _getDataObject narrows with DataTable.Select by date,
        /// by status and by doc_start.
        /// </summary>
        DataTable _chqDataTable;

        /// <summary>
        /// Row layouts, built in _getDetailObject and passed to _createEmtryColumn and
        /// _addDataColumn whenever a data row is added.
        /// </summary>
        _objectListType objectRowDocDate;
        _objectListType objectRowChqStatus;
        _objectListType objectRowCheque;
        /// <summary>
        /// objectRowTotal and objectRowTotal2 are hidden layouts (_show = false) that are used only
        /// to shape the subtotal and summary rows.
        /// </summary>
        _objectListType objectRowTotal;
        _objectListType objectRowTotal2;

        /// <summary>
        /// Bold copy of the view's standard font, used in every subtotal, summary and grand-total
        /// cell.
        /// </summary>
        System.Drawing.Font _fontStandardBold;

        /// <summary>
        /// Used both as the report title and as the argument that creates the condition dialog.
        /// </summary>
        string reportName = "รายงานรายละเอียดเช็คจ่าย-ตามวันที่-ตามสถานะเช็ค";
        
        /// <summary>
        /// Sets the title, a bold header font, landscape paging and the bold font before any
        /// condition is shown.
        /// </summary>
        public _report_chq_pay_status_by_date()
        {
            this._reportName = reportName;

            this._view1._fontHeader1 = new System.Drawing.Font("Angsana New", 14, FontStyle.Bold);

            this._view1._pageSetupDialog.PageSettings.Landscape = true;
            // Derived from _fontStandard, so it takes that font's family and size at construction
            // time.
            this._fontStandardBold = new System.Drawing.Font(this._view1._fontStandard, System.Drawing.FontStyle.Bold);
        }//end()

        /// <summary>
        /// Shows the dialog modally, owned by the main form. Only an OK result stores the condition
        /// text and rebuilds, and a cancel leaves the report as it was.
        /// </summary>
        protected override void _showConditon()
        {
            if (this._condition == null)
            {
                this._condition = new _report_chq_pay_status_by_date_condition(this.reportName);
            }
            this._condition.ShowDialog(_myGlobal._mainForm);

            if (this._condition.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Stored before _buildReport runs, so the build sees the text for the current
                // conditions.
                this._conditionText = _condition.getConditionText();

                this._view1._buildReport(_reportType.Default);
            }//end if

        }//end()


        /// <summary>
        /// Reads the dialog fields, builds a shared WHERE clause, and fills the three tables from
        /// queries that differ only in their final SELECT. On any exception it shows the message,
        /// sets _loadDataByThreadSuccess to false and returns before the success flag is set.
        /// </summary>
        protected override void _loadDataByThread()
        {
            try
            {
                // Read as plain text, not as a query value, because the C# code below splits and
                // quotes it itself.
                string _passBookCode = _condition._screen._getDataStr("pass_book_code");

                // These values go straight into the SQL text, so each must already be a SQL date
                // literal or the text null. The checks below treat "null" as an unset date. The
                // at-date has no such check and is always used.
                string _atDate = _condition._screen._getDataStrQuery(_g.d.resource_report._at_date);
                string _fromReceiveDate = _condition._screen._getDataStrQuery(_g.d.resource_report._from_receive_date);
                string _toReceiveDate = _condition._screen._getDataStrQuery(_g.d.resource_report._to_receive_date);
                string _fromDate = _condition._screen._getDataStrQuery(_g.d.resource_report._from_date);
                string _toDate = _condition._screen._getDataStrQuery(_g.d.resource_report._to_date);

                // Dialog selections. Only values above zero add a filter, so 0 means no filter for
                // status or cheque type.
                int ChequeStatus = _myGlobal._intPhase(_condition._screen._getDataNumber("chq_status").ToString());
                int ChequeType = _myGlobal._intPhase(_condition._screen._getDataNumber("chq_type").ToString());

                /// รูปแบบเอกสาร
                string _docFormatCode = _condition._screen._getDataStr("doc_format_code");

                // The at-date clause is always appended first, so every later Length check finds
                // text and each further condition is joined with AND.
                StringBuilder _queryWhere = new StringBuilder();

                // A cheque counts as active on the at-date when that date falls between its own
                // document date and the date of its next movement. n_date is that next date, or
                // 9999-12-31 when there is none. Example: issued on the 1st and cleared on the 10th,
                // the cheque shows for at-dates from the 1st to the 9th, but not on the 10th.
                _queryWhere.Append(" (n_date > " + _atDate + " and doc_date <= " + _atDate + " ) ");

                // Filters on chq_get_date. For opening rows this comes from doc_date, and for
                // movement rows it comes from cb_chq_list.
                if (_fromReceiveDate != "null")
                {
                    _queryWhere.Append(" AND ");
                    // An empty to-date leaves the range open at its end.
                    _queryWhere.Append(" chq_get_date between " + _fromReceiveDate + " and " + ((_toReceiveDate != "null") ? _toReceiveDate : "date '9999-12-31'") + " ");
                }

                // Applied only when the from-date is set, and the to-date is inserted as it was
                // read.
                if (_fromDate != "null")
                {
                    if (_queryWhere.Length > 0) _queryWhere.Append(" AND ");
                    // This range is the due date range and uses chq_due_date.
                    _queryWhere.Append(" chq_due_date between " + _fromDate + " and " + _toDate + " ");
                }

                // The field is a comma list. Plain entries are collected into one IN list. Entries
                // of the form A:B become BETWEEN ranges, and the ranges are joined with OR.
                // Example: "P01,P05:P09" gives (( pass_book_code between 'P05' and 'P09') OR
                // pass_book_code in ('P01')).
                if (_passBookCode.Length > 0)
                {
                    // _tempString collects quoted single codes, and _tempStringAnd collects the
                    // BETWEEN groups joined with OR.
                    StringBuilder _tempString = new StringBuilder();
                    StringBuilder _tempStringAnd = new StringBuilder();

                    // String.Split keeps empty entries, so a trailing comma adds an empty code ''
                    // to the IN list.
                    string[] _temps = _passBookCode.Split(',');

                    foreach (string temp in _temps)
                    {
                        // An entry with a colon is split at every colon, and only its first two
                        // parts become the range bounds, so "A:B:C" gives between 'A' and 'B'.
                        if (temp.IndexOf(":") != -1)
                        {
                            string[] _temp = temp.Split(':');
                            if (_temp.Length > 1)
                            {
                                if (_tempStringAnd.Length > 0) _tempStringAnd.Append(" OR ");
                                // Doubling each single quote keeps a code that contains an
                                // apostrophe inside its SQL string literal.
                                _tempStringAnd.Append(" ( pass_book_code between '" + _temp[0].Replace("'", "''") + "' and '" + _temp[1].Replace("'", "''") + "')");
                            }
                            else
                            {
                                if (_tempString.Length > 0) _tempString.Append(",");
                                _tempString.Append("'" + temp.Replace("'", "''") + "'");
                            }
                        }
                        else
                        {
                            if (_tempString.Length > 0) _tempString.Append(",");
                            _tempString.Append("'" + temp.Replace("'", "''") + "'");
                        }
                    }
                    // Single codes are appended after the range groups, so in the final text the
                    // OR chain lists ranges first and the IN list last.
                    if (_tempString.Length > 0)
                    {
                        if (_tempStringAnd.Length > 0) _tempStringAnd.Append(" OR ");
                        // The IN list joins the range group as one more alternative, so a row
                        // may match either kind of entry.
                        _tempStringAnd.Append(" pass_book_code in (" + _tempString + ") ");
                    }
                    // The parentheses keep the OR chain together, so the surrounding ANDs apply to
                    // the whole pass book condition and not to just one alternative.
                    if (_tempStringAnd.Length > 0)
                    {
                        if (_queryWhere.Length > 0) _queryWhere.Append(" AND ");
                        _queryWhere.Append(" (" + _tempStringAnd.ToString() + ") ");
                    }
                }//end if

                // Prefix match on doc_ref. For example, a format code "PV" keeps rows whose
                // doc_ref starts with PV.
                if (_docFormatCode.Length > 0)
                {
                    if (_queryWhere.Length > 0) 
                        _queryWhere.Append(" AND ");
                    _queryWhere.Append(" doc_ref like '" + _docFormatCode.Replace("'", "''") + "%' ");
                }//end if


                // Maps the dialog selection to a stored status code. Selections 1 to 5 give codes
                // 0 to 4, and 6 gives 8. For example, selection 3 adds status = 2.
                if (ChequeStatus > 0)
                {
                    string status = "";

                    switch (ChequeStatus)
                    {
                        case 1:
                            status = "0";
                        break;

                        case 2:
                            status = "1";
                        break;

                        case 3:
                            status = "2";
                        break;

                        case 4:
                            status = "3";
                        break;

                        case 5:
                            status = "4";
                        break;

                        case 6:
                            status = "8";
                        break;
                    }

                    if (_queryWhere.Length > 0) _queryWhere.Append(" AND ");
                    _queryWhere.Append(" status = " + status + " ");
                }

                // The stored code is the selection minus one. For example, selection 2 adds
                // external_chq = 1, which _getDataObject labels (C), and selection 1 adds
                // external_chq = 0, labelled (B).
                if (ChequeType > 0)
                {
                    if (_queryWhere.Length > 0) _queryWhere.Append(" AND ");
                    _queryWhere.Append(" external_chq = " + (ChequeType - 1).ToString() + " ");
                }

                // CTE text shared by all three queries. Each query appends its own final SELECT
                // and the same WHERE, so the three tables come from one row set.
                StringBuilder _chequeQuery = new StringBuilder();

                // chq_in holds the opening cheque rows from two sources, and both set chq_status
                // to 0. UNION ALL pairs columns by position, so both branches must keep the same
                // 14 columns in the same order.
                _chequeQuery.Append(" WITH chq_in as (");
                _chequeQuery.Append(" select doc_date");
                _chequeQuery.Append(" , 0 as chq_status");
                _chequeQuery.Append(" , trans_number as chq_number");
                _chequeQuery.Append(" , chq_due_date, doc_no");
                _chequeQuery.Append(" , ap_ar_code as cust_code");
                _chequeQuery.Append(" , bank_code ");
                _chequeQuery.Append(" , bank_branch");
                _chequeQuery.Append(" , sum_amount");
                _chequeQuery.Append(" , 0 as sum_of_cost");
                _chequeQuery.Append(" , sum_amount as sum_amount_2 ");
                // For trans_flag 19 the sale code is taken from ap_ar_trans, and for any other
                // flag from ic_trans, each matched on doc_no and trans_flag.
                _chequeQuery.Append(" , case when cb_trans_detail.trans_flag in (19) ");
                _chequeQuery.Append(" then (select sale_code from ap_ar_trans where ap_ar_trans.doc_no = cb_trans_detail.doc_no and ap_ar_trans.trans_flag = cb_trans_detail.trans_flag) ");
                _chequeQuery.Append(" else (select sale_code from ic_trans where ic_trans.doc_no = cb_trans_detail.doc_no and ic_trans.trans_flag = cb_trans_detail.trans_flag) ");
                _chequeQuery.Append("  end as sale_code ");
                _chequeQuery.Append(" , external_chq ");
                _chequeQuery.Append(" , case when cb_trans_detail.trans_flag in (19) ");
                _chequeQuery.Append(" then (select doc_format_code from ap_ar_trans where ap_ar_trans.doc_no = cb_trans_detail.doc_no and ap_ar_trans.trans_flag = cb_trans_detail.trans_flag) ");
                _chequeQuery.Append(" else (select doc_format_code from ic_trans where ic_trans.doc_no = cb_trans_detail.doc_no and ic_trans.trans_flag = cb_trans_detail.trans_flag) ");
                _chequeQuery.Append(" end as doc_format_code ");
                // The first branch takes only cb_trans_detail rows that match all four fixed
                // conditions: status 0, doc_type 2, chq_on_hand 0 and trans_number_type 2.
                _chequeQuery.Append(" from cb_trans_detail where status = 0 and doc_type = 2 and chq_on_hand = 0 and trans_number_type = 2 ");
                _chequeQuery.Append(" union all ");
                // The second branch reads ic_trans_detail rows with trans_flag 406. It uses
                // item_code as the cheque number, due_date as the due date and item_type as
                // external_chq.
                _chequeQuery.Append(" select doc_date");
                _chequeQuery.Append(" , 0 as chq_status");
                _chequeQuery.Append(" , item_code as chq_number");
                _chequeQuery.Append(" , due_date as chq_due_date");
                _chequeQuery.Append(" , doc_no");
                _chequeQuery.Append(" , cust_code ");
                _chequeQuery.Append(" , bank_name as bank_code ");
                _chequeQuery.Append(" , bank_branch");
                _chequeQuery.Append(" , sum_amount");
                _chequeQuery.Append(" , sum_of_cost");
                _chequeQuery.Append(" , sum_amount_2 ");
                _chequeQuery.Append(" , sale_code ");
                _chequeQuery.Append(" , item_type as external_chq ");
                _chequeQuery.Append(" , (select doc_format_code from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as doc_format_code ");
                _chequeQuery.Append(" from ic_trans_detail where trans_flag = 406 and last_status = 0 ");
                _chequeQuery.Append(" ) ");
                // chq_movement holds the later cheque movements. Each ic_trans_detail row is
                // joined to cb_chq_list on both chq_number and doc_ref, and the customer, due
                // date, receive date and person code are taken from the list row.
                _chequeQuery.Append(" , chq_movement as (");
                _chequeQuery.Append(" select ");
                _chequeQuery.Append(" cb_chq_list.chq_get_date ");
                _chequeQuery.Append(" , ic_trans_detail.doc_date");
                // Maps the movement flag to a status: 451 gives 2, 453 gives 3, 452 gives 4 and
                // 456 gives 7. The WHERE clause below admits only these four flags, so the -1
                // branch is not reached.
                _chequeQuery.Append(" , case ");
                _chequeQuery.Append(" when ic_trans_detail.trans_flag = 451 then 2 ");
                _chequeQuery.Append(" when ic_trans_detail.trans_flag = 453 then 3 ");
                _chequeQuery.Append(" when ic_trans_detail.trans_flag = 452 then 4 ");
                _chequeQuery.Append(" when ic_trans_detail.trans_flag = 456 then 7 ");
                _chequeQuery.Append(" else -1 end as chq_status ");
                _chequeQuery.Append(" , ic_trans_detail.chq_number");
                _chequeQuery.Append(" , cb_chq_list.chq_due_date");
                _chequeQuery.Append(" , ic_trans_detail.doc_no");
                _chequeQuery.Append(" , cb_chq_list.ap_ar_code as cust_code ");
                _chequeQuery.Append(" , ic_trans_detail.bank_name as bank_code ");
                _chequeQuery.Append(" , ic_trans_detail.bank_branch ");
                _chequeQuery.Append(" , ic_trans_detail.sum_amount");
                _chequeQuery.Append(" , ic_trans_detail.sum_of_cost");
                _chequeQuery.Append(" , ic_trans_detail.sum_amount_2");
                _chequeQuery.Append(" , cb_chq_list.person_code as sale_code ");
                // Only flags 451 and 453 carry a pass book code, in item_code. Every other row gets
                // an empty code and is dropped whenever the pass book filter is used.
                _chequeQuery.Append(" , case when ic_trans_detail.trans_flag in (451,453)");
                _chequeQuery.Append(" then ic_trans_detail.item_code");
                _chequeQuery.Append(" else '' end as pass_book_code");
                _chequeQuery.Append(" , cb_chq_list.doc_ref");
                _chequeQuery.Append(" , cb_chq_list.external_chq ");
                _chequeQuery.Append(" , (select doc_format_code from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as doc_format_code ");
                _chequeQuery.Append(" from ic_trans_detail ");
                _chequeQuery.Append(" join cb_chq_list on ");
                _chequeQuery.Append(" cb_chq_list.chq_number = ic_trans_detail.chq_number ");
                _chequeQuery.Append(" and cb_chq_list.doc_ref = ic_trans_detail.doc_ref ");
                _chequeQuery.Append(" where ic_trans_detail.trans_flag in (451, 452, 453, 456) and last_status = 0 ");
                _chequeQuery.Append(" ) ");
                // chq_transaction merges the opening and movement rows, adds display names and a
                // status label, and computes n_date for the at-date filter.
                _chequeQuery.Append(" , chq_transaction as ( ");
                _chequeQuery.Append(" select ");
                _chequeQuery.Append(" chq_get_date,doc_date,status,chq_number,chq_due_date,doc_no");
                _chequeQuery.Append(" , cust_code ");
                // The customer name comes from ap_supplier by code and is null when no supplier
                // matches.
                _chequeQuery.Append(" , (select ap_supplier.name_1 from ap_supplier where ap_supplier.code = chq_trans.cust_code) as ");
                _chequeQuery.Append(" cust_name ");
                _chequeQuery.Append(" , bank_code ");
                // limit 1 keeps the subquery to a single value if erp_bank holds more than one row
                // for a code.
                _chequeQuery.Append(" , (select erp_bank.name_1 from erp_bank where erp_bank.code = chq_trans.bank_code limit 1) as bank_name ");
                // The branch name is looked up by branch and bank code together. If no branch
                // matches, coalesce falls back to the raw branch code.
                _chequeQuery.Append(" , coalesce((select erp_bank_branch.name_1 from erp_bank_branch where erp_bank_branch.code = chq_trans.bank_branch and erp_bank_branch.bank_code = chq_trans.bank_code limit 1), chq_trans.bank_branch) as ");
                _chequeQuery.Append(" bank_branch ");
                _chequeQuery.Append(" , sum_amount as amount, sum_of_cost, sum_amount_2 ");
                // The sale code leaves this CTE under the name remark.
                _chequeQuery.Append(" , sale_code as remark, pass_book_code, doc_ref, external_chq ");
                // Maps each status code to the label used for the status heading and subtotal
                // text. A code outside 0 to 8 gets an empty label.
                _chequeQuery.Append(" , (case ");
                _chequeQuery.Append("  when(status = 0) then 'เช็คจ่าย' ");
                _chequeQuery.Append("  when(status = 1) then 'เช็คนำฝาก' ");
                _chequeQuery.Append("  when(status = 2) then 'เช็คจ่ายผ่าน' ");
                _chequeQuery.Append("  when(status = 3) then 'เช็คจ่ายรับคืน' ");
                _chequeQuery.Append("  when(status = 4) then 'เช็คจ่ายยกเลิก' ");
                _chequeQuery.Append("  when(status = 5) then 'เช็คขายลด' ");
                _chequeQuery.Append("  when(status = 6) then 'เช็คคืนนำเข้าใหม่' ");
                _chequeQuery.Append("   when(status = 7) then 'เช็คจ่ายเปลี่ยนเช็ค' ");
                _chequeQuery.Append("  when(status = 8) then 'เช็คตั้งหนี้ใหม่' ");
                _chequeQuery.Append("  else '' ");
                _chequeQuery.Append("  end ) as status_text ");
                // doc_start is form_code_5 of the row's document format. _getDataObject gives
                // separate summaries to rows where it is 'T' or 'R'.
                _chequeQuery.Append(" , (select form_code_5 from erp_doc_format where erp_doc_format.code = doc_format_code) as doc_start ");
                // LEAD takes the doc_date of the next row in the same chq_number and doc_ref
                // partition, ordered by status. For example, rows with status 0 dated the 1st and
                // status 2 dated the 10th give the first row n_date of the 10th. The last row has
                // no successor and gets 9999-12-31.
                _chequeQuery.Append(" , coalesce(LEAD (doc_date, 1) over ( partition by chq_number, doc_ref order by status), date '9999-12-31') as n_date ");
                _chequeQuery.Append(" from ");
                _chequeQuery.Append(" ( ");
                // An opening row uses its own doc_date as chq_get_date and its doc_no as doc_ref,
                // which lets the LEAD partition place it with movement rows that carry the same
                // chq_number and doc_ref.
                _chequeQuery.Append(" select doc_date as chq_get_date,doc_date, chq_status as status, chq_number, chq_due_date, doc_no, cust_code, bank_code, bank_branch, sum_amount, sum_of_cost, sum_amount_2 ");
                _chequeQuery.Append(" , sale_code ");
                // Opening rows get an empty pass book code, so any pass book filter drops them.
                _chequeQuery.Append(" , '' as pass_book_code ");
                _chequeQuery.Append(" , doc_no as doc_ref ");
                _chequeQuery.Append(" , external_chq, doc_format_code ");
                _chequeQuery.Append(" from chq_in ");
                _chequeQuery.Append(" union all ");
                _chequeQuery.Append(" select chq_get_date, doc_date, chq_status as status, chq_number, chq_due_date, doc_no, cust_code, bank_code, bank_branch, sum_amount, sum_of_cost, sum_amount_2 ");
                _chequeQuery.Append(" , sale_code ");
                _chequeQuery.Append(" , pass_book_code ");
                _chequeQuery.Append(" , doc_ref ");
                _chequeQuery.Append(" , external_chq, doc_format_code ");
                _chequeQuery.Append(" from chq_movement ");
                _chequeQuery.Append(" ) as chq_trans ");
                _chequeQuery.Append(" order by status, doc_date, chq_number ");
                _chequeQuery.Append(" ) ");
                // The WHERE goes on the outer SELECT because it refers to n_date, status and
                // pass_book_code, which exist only as columns of chq_transaction.
                string _query = _chequeQuery.ToString() +
                " select chq_get_date, doc_date, status, chq_number, chq_due_date, doc_no, cust_code, cust_name, bank_code, bank_name, bank_branch, amount, sum_of_cost, sum_amount_2 , remark, pass_book_code, doc_ref, external_chq, status_text, doc_start, n_date " +
                " from chq_transaction as t " + (_queryWhere.Length > 0 ? " where " + _queryWhere : "");
                ;

                // Only dates that have at least one filtered row are listed, so the outer loop
                // does not visit empty dates.
                string _dateQuery = _chequeQuery.ToString() +
                "select distinct chq_get_date " +
                " from chq_transaction as t " + (_queryWhere.Length > 0 ? " where " + _queryWhere : "");
                ;

                // Distinct date and status pairs, each with the label shown as a status heading.
                string _chequeStatusQuery = _chequeQuery.ToString() +
                "select distinct chq_get_date, status, status_text " +
                " from chq_transaction as t " + (_queryWhere.Length > 0 ? " where " + _queryWhere : "");
                ;

                // Three separate round trips, and each one runs the whole CTE again.
                MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();

                // Only the first table of each returned DataSet is used.
                this._chqDataTable = _myFrameWork._queryStream(_myGlobal._databaseName, _query.ToString()).Tables[0];
                this._dateDataTable = _myFrameWork._queryStream(_myGlobal._databaseName, _dateQuery.ToString()).Tables[0];
                this._chqStatusDatatable = _myFrameWork._queryStream(_myGlobal._databaseName, _chequeStatusQuery.ToString()).Tables[0];
            }
            catch (Exception ex)
            {
                // Shows only the exception message and leaves the three table fields as they were
                // before the call.
                MessageBox.Show(ex.Message);
                this._view1._loadDataByThreadSuccess = false;
                return;
            }
            // Reached only when all three queries return without an exception.
            this._view1._loadDataByThreadSuccess = true;
        }//end()
 
        /// <summary>
        /// Adds the data rows in display order. For each date it adds a date heading, and for each
        /// status it adds a heading, the cheque rows and a subtotal, then T and R summary lines
        /// when such rows exist. It ends with a grand total and report-wide T and R lines. It reads
        /// the three tables from _loadDataByThread and the layouts from _getDetailObject.
        /// </summary>
        protected override void _getDataObject()
        {
            // Report-wide counts and amounts for rows whose doc_start is 'T', added to once per
            // date and status group.
            int iCountAll = 0;
            int iCountInPlace = 0;
            int iCountOutPlace = 0;
            int iCountDraft = 0;

            decimal _chqAmountAll = 0M;
            decimal _chqAmountInPlace = 0M;
            decimal _chqAmountOutPlace = 0M;
            decimal _chqAmountDraft = 0M;

            // The same report-wide totals for rows whose doc_start is 'R'.
            int iCountAll_Group = 0;
            int iCountInPlace_Group = 0;
            int iCountOutPlace_Group = 0;
            int iCountDraft_Group = 0;

            decimal _chqAmountAll_Group = 0M;
            decimal _chqAmountInPlace_Group = 0M;
            decimal _chqAmountOutPlace_Group = 0M;
            decimal _chqAmountDraft_Group = 0M;

            for (int j = 0; j < this._dateDataTable.Rows.Count; j++)
            {
                // The date is taken as text from column 0 and placed quoted in each Select filter,
                // to be compared with the chq_get_date column.
                string date = this._dateDataTable.Rows[j][0].ToString();
                DataRow[] chqStatusRow = this._chqStatusDatatable.Select(" chq_get_date = '" + date + "' ");

                // A date heading is added only when at least one status exists for that date.
                if (chqStatusRow.Length != 0)
                {
                    // Level-0 row with one column holding the date in dd/MM/yyyy form.
                    _objectListType objectRow = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 0, true, _columnBorder.None);
                    this._view1._createEmtryColumn(this.objectRowDocDate, objectRow);

                    this._view1._addDataColumn(this.objectRowDocDate, objectRow, 0, _myGlobal._convertDateFromQuery(date).ToString("dd/MM/yyyy"), this._view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);

                    // One pass per status listed for this date, in the order the status table
                    // returns them.
                    for (int j2 = 0; j2 < chqStatusRow.Length; j2++)
                    {
                        string status = chqStatusRow[j2]["status"].ToString();
                        string status_text = chqStatusRow[j2]["status_text"].ToString();

                        // Filtered on date and status together, so each cheque row appears under
                        // exactly one date and status heading.
                        DataRow[] chqRow = this._chqDataTable.Select(" chq_get_date = '" + date + "' AND status = '" + status + "' ");

                        if (chqRow.Length != 0)
                        {
                            // The status heading is a level-1 row that shows status_text.
                            _objectListType objectRow2 = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 1, true, _columnBorder.None);
                            this._view1._createEmtryColumn(this.objectRowChqStatus, objectRow2);

                            this._view1._addDataColumn(this.objectRowChqStatus, objectRow2, 0, status_text, this._view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);

                            // Per-status sums. _chqAmountInPlace2 adds up sum_of_cost and
                            // _chqAmountOutPlace2 adds up sum_amount_2, and these fill the
                            // subtotal columns beside the amount total.
                            decimal _chqAmount = 0M;
                            decimal _chqAmountInPlace2 = 0M;
                            decimal _chqAmountOutPlace2 = 0M;

                            // Per-status counts for each cheque type, used only in the optional
                            // parts of the subtotal text and reset again in the T and R passes.
                            int iCountInPlace2 = 0;
                            int iCountOutPlace2 = 0;
                            int iCountDraft2 = 0;

                            for (int j3 = 0; j3 < chqRow.Length; j3++)
                            {
                                string chqNumber = chqRow[j3]["chq_number"].ToString();
                                // The due date is converted back from its query text and shown as
                                // dd/MM/yyyy.
                                string chqDueDate = _myGlobal._convertDateFromQuery(chqRow[j3]["chq_due_date"].ToString()).ToString("dd/MM/yyyy");
                                string docRef = chqRow[j3]["doc_ref"].ToString();
                                string custCode = chqRow[j3]["cust_code"].ToString();
                                string custName = chqRow[j3]["cust_name"].ToString();
                                string bankCode = chqRow[j3]["bank_code"].ToString();
                                string bankName = chqRow[j3]["bank_name"].ToString();
                                string bankBranchCode = chqRow[j3]["bank_branch"].ToString();
                                // Formats with thousands separators and two decimals. For example,
                                // 1234.5 becomes "1,234.50" and 0 becomes "0.00".
                                string amount = _myGlobal._decimalPhase(chqRow[j3]["amount"].ToString()).ToString("#,###,##0.00");
                                string cost = _myGlobal._decimalPhase(chqRow[j3]["sum_of_cost"].ToString()).ToString("#,###,##0.00");
                                string balance = _myGlobal._decimalPhase(chqRow[j3]["sum_amount_2"].ToString()).ToString("#,###,##0.00");

                                _chqAmount = _chqAmount + _myGlobal._decimalPhase(chqRow[j3]["amount"].ToString());
                                _chqAmountInPlace2 = _chqAmountInPlace2 + _myGlobal._decimalPhase(chqRow[j3]["sum_of_cost"].ToString());
                                _chqAmountOutPlace2 = _chqAmountOutPlace2 + _myGlobal._decimalPhase(chqRow[j3]["sum_amount_2"].ToString());

                                // The type decides the tag and the counter: 1 gives (C), 2 gives
                                // (D), and any other value, including 0, gives (B).
                                int _chq_external_chq = _myGlobal._intPhase(chqRow[j3]["external_chq"].ToString());

                                string chqText = "";

                                if (_chq_external_chq == 1)
                                {
                                    chqText = "(C)";
                                    iCountOutPlace2++;
                                }
                                else if (_chq_external_chq == 2)
                                {
                                    chqText = "(D)";
                                    iCountDraft2++;
                                }
                                else
                                {
                                    chqText = "(B)";
                                    iCountInPlace2++;
                                }

                                // Each cheque gets a level-0 row with 12 cells. Indexes 0 to 11
                                // must match the column order set for objectRowCheque in
                                // _getDetailObject.
                                _objectListType objectRow5 = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 0, true, _columnBorder.None);
                                this._view1._createEmtryColumn(this.objectRowCheque, objectRow5);

                                this._view1._addDataColumn(this.objectRowCheque, objectRow5, 0, chqText, this._view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                                this._view1._addDataColumn(this.objectRowCheque, objectRow5, 1, chqNumber, this._view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                                this._view1._addDataColumn(this.objectRowCheque, objectRow5, 2, chqDueDate, this._view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                                this._view1._addDataColumn(this.objectRowCheque, objectRow5, 3, docRef, this._view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                                this._view1._addDataColumn(this.objectRowCheque, objectRow5, 4, custCode, this._view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text, Color.Black, true);
                                this._view1._addDataColumn(this.objectRowCheque, objectRow5, 5, custName, this._view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text, Color.Black, true);
                                this._view1._addDataColumn(this.objectRowCheque, objectRow5, 6, bankCode, this._view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                                this._view1._addDataColumn(this.objectRowCheque, objectRow5, 7, bankName, this._view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text, Color.Black, true);
                                this._view1._addDataColumn(this.objectRowCheque, objectRow5, 8, bankBranchCode, this._view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text, Color.Black, true);
                                this._view1._addDataColumn(this.objectRowCheque, objectRow5, 9, amount, this._view1._fontStandard, _cellAlign.Right, 0, _columnBorder.None, _cellType.Text);
                                this._view1._addDataColumn(this.objectRowCheque, objectRow5, 10, cost, this._view1._fontStandard, _cellAlign.Right, 0, _columnBorder.None, _cellType.Text);
                                this._view1._addDataColumn(this.objectRowCheque, objectRow5, 11, balance, this._view1._fontStandard, _cellAlign.Right, 0, _columnBorder.None, _cellType.Text);
                            }

                            // The subtotal text gives the date, the label and the row count, and
                            // then adds a count for each cheque type only when that count is above
                            // zero. For example, 2 (B) cheques and 1 (C) cheque give 3 in total,
                            // with the B and C parts shown and the draft part left out.
                            string docText = "รวม : " + _myGlobal._convertDateFromQuery(date).ToString("dd/MM/yyyy") + " " + status_text + " " +
                                    chqRow.Length.ToString() + " ฉบับ" +
                                    (iCountInPlace2 > 0 ? " เช็คในเขต " + iCountInPlace2.ToString()+ " ฉบับ" : "") +
                                    (iCountOutPlace2 > 0 ? " เช็คนอกเขต " + iCountOutPlace2.ToString() + " ฉบับ" : "") +
                                    (iCountDraft2 > 0 ? " ดราฟต์ " + iCountDraft2.ToString() + " ฉบับ" : "")
                            ;

                            // The amount subtotal uses the company's item-amount decimal setting,
                            // while the detail rows above always show two decimals.
                            string amount2 = _myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, _chqAmount);

                            // Level-2 subtotal row in the six-column objectRowTotal layout. Column
                            // 1 holds the text, columns 2 to 4 hold the three sums, and columns 0
                            // and 5 are blank.
                            _objectListType objectRow4 = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true, _columnBorder.None);
                            this._view1._createEmtryColumn(this.objectRowTotal, objectRow4);

                            this._view1._addDataColumn(this.objectRowTotal, objectRow4, 0, "", this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                            this._view1._addDataColumn(this.objectRowTotal, objectRow4, 1, docText, this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                            this._view1._addDataColumn(this.objectRowTotal, objectRow4, 2, amount2, this._fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.SubFooterSummaryFromPreviousIndex);

                            this._view1._addDataColumn(this.objectRowTotal, objectRow4, 3, _myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, _chqAmountInPlace2), this._fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.SubFooterSummaryFromPreviousIndex);
                            this._view1._addDataColumn(this.objectRowTotal, objectRow4, 4, _myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, _chqAmountOutPlace2), this._fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.SubFooterSummaryFromPreviousIndex);

                            this._view1._addDataColumn(this.objectRowTotal, objectRow4, 5, "", this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);

                            // Picks the 'T' rows of this date and status again. The per-type
                            // counters are reset and reused here, and only the amount column is
                            // summed.
                            DataRow[] _tRow = this._chqDataTable.Select(" chq_get_date = '" + date + "' AND status = '" + status + "' AND doc_start = 'T' ");
                            if (_tRow.Length > 0)
                            {
                                iCountInPlace2 = 0;
                                iCountOutPlace2 = 0;
                                iCountDraft2 = 0;
                                decimal chqAmountInPlace = 0m;
                                decimal chqAmountOutPlace = 0m;
                                decimal chqAmountDraft = 0m;
                                decimal chqAmountAll = 0m;
                                for (int j3 = 0; j3 < _tRow.Length; j3++)
                                {
                                    decimal amount = _myGlobal._decimalPhase(_tRow[j3]["amount"].ToString());
                                    int _chq_external_chq = _myGlobal._intPhase(_tRow[j3]["external_chq"].ToString());
                                    if (_chq_external_chq == 1)
                                    {
                                        iCountOutPlace2++;
                                        chqAmountOutPlace += amount;
                                    }
                                    else if (_chq_external_chq == 2)
                                    {
                                        iCountDraft2++;
                                        chqAmountDraft += amount;
                                    }
                                    else
                                    {
                                        iCountInPlace2++;
                                        chqAmountInPlace += amount;
                                    }
                                    chqAmountAll += amount;
                                }

                                // Adds this group to the report-wide T totals. iCountAll grows by
                                // the sum of the three type counts, which equals _tRow.Length.
                                iCountInPlace += iCountInPlace2;
                                iCountDraft += iCountDraft2;
                                iCountOutPlace += iCountOutPlace2;
                                iCountAll += (iCountInPlace2 + iCountDraft2 + iCountOutPlace2);
                                _chqAmountInPlace += chqAmountInPlace;
                                _chqAmountOutPlace += chqAmountOutPlace;
                                _chqAmountDraft += chqAmountDraft;
                                _chqAmountAll += (chqAmountInPlace + chqAmountOutPlace + chqAmountDraft);

                                // Only the four counts are placeholders. The formatted amounts are
                                // joined into the format string beforehand, and they contain only
                                // digits, separators and a sign, so string.Format leaves them as
                                // they are.
                                docText =
                                    string.Format(
                                        "เช็ค T จำนวน  {0} ฉบับ" +
                                        " มูลค่า "+chqAmountAll.ToString("#,###,##0.00")+" บาท"+
                                        "  ในเขต (B) - {1} ฉบับ"+
                                        " มูลค่า "+chqAmountInPlace.ToString("#,###,##0.00")+" บาท" +
                                        "  นอกเขต(C) {2} ฉบับ"+
                                        " มูลค่า "+chqAmountOutPlace.ToString("#,###,##0.00")+" บาท" +
                                        "  ดร๊าฟ - {3} ฉบับ"+
                                        " มูลค่า "+chqAmountDraft.ToString("#,###,##0.00")+" บาท"+
                                        " "
                                        , 
                                        _tRow.Length, 
                                        iCountInPlace2, 
                                        iCountOutPlace2, 
                                        iCountDraft2
                                    );

                                // The T line is a level-2 row whose text fills column 1 of the
                                // three-column objectRowTotal2 layout.
                                objectRow4 = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true, _columnBorder.None);
                                this._view1._createEmtryColumn(this.objectRowTotal, objectRow4);

                                this._view1._addDataColumn(this.objectRowTotal2, objectRow4, 0, "", this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                                this._view1._addDataColumn(this.objectRowTotal2, objectRow4, 1, docText, this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                                this._view1._addDataColumn(this.objectRowTotal2, objectRow4, 2, "", this._fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Text);
                            }
                            // The same pass for doc_start 'R', but its results are added to the
                            // _Group counters.
                            DataRow[] _aRow = this._chqDataTable.Select(" chq_get_date = '" + date + "' AND status = '" + status + "' AND doc_start = 'R' ");
                            if (_aRow.Length > 0)
                            {
                                iCountInPlace2 = 0;
                                iCountOutPlace2 = 0;
                                iCountDraft2 = 0;
                                decimal chqAmountInPlace = 0m;
                                decimal chqAmountOutPlace = 0m;
                                decimal chqAmountDraft = 0m;
                                decimal chqAmountAll = 0m;
                                for (int j3 = 0; j3 < _aRow.Length; j3++)
                                {
                                    int _chq_external_chq = _myGlobal._intPhase(_aRow[j3]["external_chq"].ToString());
                                    decimal amount = _myGlobal._decimalPhase(_aRow[j3]["amount"].ToString());
                                    // The running total is added before the type is chosen, so it
                                    // equals the sum of the three type amounts.
                                    chqAmountAll += amount;
                                    if (_chq_external_chq == 1)
                                    {
                                        iCountOutPlace2++;
                                        chqAmountOutPlace += amount;
                                    }
                                    else if (_chq_external_chq == 2)
                                    {
                                        iCountDraft2++;
                                        chqAmountDraft += amount;
                                    }
                                    else
                                    {
                                        iCountInPlace2++;
                                        chqAmountInPlace += amount;
                                    }
                                }

                                // R results are kept apart from T results so that the report-wide
                                // R line can be printed on its own.
                                iCountInPlace_Group += iCountInPlace2;
                                iCountDraft_Group += iCountDraft2;
                                iCountOutPlace_Group += iCountOutPlace2;

                                iCountAll_Group += (iCountInPlace2 + iCountDraft2 + iCountOutPlace2);
                                _chqAmountInPlace_Group += chqAmountInPlace;
                                _chqAmountOutPlace_Group += chqAmountOutPlace;
                                _chqAmountDraft_Group += chqAmountDraft;
                                _chqAmountAll_Group += (chqAmountInPlace + chqAmountOutPlace + chqAmountDraft);


                                docText =
                                    string.Format(
                                        "เช็ค R จำนวน  {0} ฉบับ" +
                                        " มูลค่า " + chqAmountAll.ToString("#,###,##0.00") + " บาท" +
                                        "  ในเขต (B) - {1} ฉบับ" +
                                        " มูลค่า " + chqAmountInPlace.ToString("#,###,##0.00") + " บาท" +
                                        "  นอกเขต(C) {2} ฉบับ" +
                                        " มูลค่า " + chqAmountOutPlace.ToString("#,###,##0.00") + " บาท" +
                                        "  ดร๊าฟ - {3} ฉบับ" +
                                        " มูลค่า " + chqAmountDraft.ToString("#,###,##0.00") + " บาท" +
                                        " "
                                        ,
                                        _aRow.Length,
                                        iCountInPlace2,
                                        iCountOutPlace2,
                                        iCountDraft2
                                    );

                                objectRow4 = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true, _columnBorder.None);
                                this._view1._createEmtryColumn(this.objectRowTotal, objectRow4);

                                this._view1._addDataColumn(this.objectRowTotal2, objectRow4, 0, "", this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                                this._view1._addDataColumn(this.objectRowTotal2, objectRow4, 1, docText, this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                                this._view1._addDataColumn(this.objectRowTotal2, objectRow4, 2, "", this._fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Text);
                            }
                        }
                    }
                }
            }

            // รวม อย่างเดียว
            int totalIncludeCash = iCountAll + iCountAll_Group;
            // The grand totals add only the T and R counters. Rows with any other doc_start appear
            // in the detail and subtotals but are not counted here. For example, 3 T rows, 2 R
            // rows and 1 other row give totalIncludeCash = 5.
            int totalInsidePlace = iCountInPlace + iCountInPlace_Group;
            int totalOutsidePlace = iCountOutPlace + iCountOutPlace_Group;
            int totalDeaf = iCountDraft + iCountDraft_Group;
            decimal totalAmount = _chqAmountAll + _chqAmountAll_Group;

            // The count parts for each cheque type are added only when that count is above zero,
            // and the total amount is always shown with two decimals.
            string sumDocText = "รวมทั้งสิ้น : " + (totalIncludeCash).ToString()+" ฉบับ" + 
                (totalInsidePlace > 0 ? " เช็คในเขต "+totalInsidePlace.ToString()+" ฉบับ" : "")+
                (totalOutsidePlace > 0 ? " เช็คนอกเขต "+totalOutsidePlace.ToString()+" ฉบับ" : "")+
                (totalDeaf > 0 ? " ดราฟต์ "+totalDeaf.ToString()+" ฉบับ" : "")+
                " รวมมูลค่า " + totalAmount.ToString("#,###,##0.00") + " บาท";

            // The grand-total row uses the objectRowTotal layout, and its only text is in column
            // 1.
            _objectListType objectRowSum = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true, _columnBorder.None);
            this._view1._createEmtryColumn(this.objectRowTotal, objectRowSum);

            this._view1._addDataColumn(this.objectRowTotal, objectRowSum, 0, "", this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
            this._view1._addDataColumn(this.objectRowTotal, objectRowSum, 1, sumDocText, this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);

            this._view1._addDataColumn(this.objectRowTotal, objectRowSum, 2, "", this._fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.SubFooterSummaryFromPreviousIndex);
            this._view1._addDataColumn(this.objectRowTotal, objectRowSum, 3, "", this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);

            // รวม T
            string totalDocText =
                    string.Format(
                        "เช็ค T จำนวน  {0} ฉบับ" +
                        " มูลค่า " + _chqAmountAll.ToString("#,###,##0.00") + " บาท" +
                        "  ในเขต (B) - {1} ฉบับ" +
                        " มูลค่า " + _chqAmountInPlace.ToString("#,###,##0.00") + " บาท" +
                        "  นอกเขต(C) {2} ฉบับ" +
                        " มูลค่า " + _chqAmountOutPlace.ToString("#,###,##0.00") + " บาท" +
                        "  ดร๊าฟ - {3} ฉบับ" +
                        " มูลค่า " + _chqAmountDraft.ToString("#,###,##0.00") + " บาท" +
                        " "
                        ,
                        iCountAll,
                        iCountInPlace,
                        iCountOutPlace,
                        iCountDraft
                    );

            // The report-wide T line is built from the T counters gathered across all dates and
            // statuses.
            objectRowSum = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true, _columnBorder.None);
            this._view1._createEmtryColumn(this.objectRowTotal, objectRowSum);

            this._view1._addDataColumn(this.objectRowTotal2, objectRowSum, 0, "", this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
            this._view1._addDataColumn(this.objectRowTotal2, objectRowSum, 1, totalDocText, this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
            this._view1._addDataColumn(this.objectRowTotal2, objectRowSum, 2, "", this._fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Text);

            // รวม R
            totalDocText =
                    string.Format(
                        "เช็ค R จำนวน  {0} ฉบับ" +
                        " มูลค่า " + _chqAmountAll_Group.ToString("#,###,##0.00") + " บาท" +
                        "  ในเขต (B) - {1} ฉบับ" +
                        " มูลค่า " + _chqAmountInPlace_Group.ToString("#,###,##0.00") + " บาท" +
                        "  นอกเขต(C) {2} ฉบับ" +
                        " มูลค่า " + _chqAmountOutPlace_Group.ToString("#,###,##0.00") + " บาท" +
                        "  ดร๊าฟ - {3} ฉบับ" +
                        " มูลค่า " + _chqAmountDraft_Group.ToString("#,###,##0.00") + " บาท" +
                        " "
                        ,
                        iCountAll_Group,
                        iCountInPlace_Group,
                        iCountOutPlace_Group,
                        iCountDraft_Group
                    );

            // The report-wide R line is built from the _Group counters in the same way.
            objectRowSum = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true, _columnBorder.None);
            this._view1._createEmtryColumn(this.objectRowTotal, objectRowSum);

            this._view1._addDataColumn(this.objectRowTotal2, objectRowSum, 0, "", this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
            this._view1._addDataColumn(this.objectRowTotal2, objectRowSum, 1, totalDocText, this._fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
            this._view1._addDataColumn(this.objectRowTotal2, objectRowSum, 2, "", this._fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Text);
        }//end()

        /// <summary>
        /// Defines the row layouts in order: the date heading, the status heading, the 12-column
        /// cheque row and the two hidden total layouts. _getDataObject fills them by column index.
        /// Always returns true.
        /// </summary>
        protected override bool _getDetailObject()
        {
            // The date heading is a level-0 row with a bottom border and a single column of width
            // 100.
            this.objectRowDocDate = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 0, true, _columnBorder.Bottom);
            this._view1._addColumn(this.objectRowDocDate, 100, true, _columnBorder.None, _columnBorder.None, "", "วันที่จ่ายเช็ค", "", _cellAlign.Left);

            // The status heading is a level-1 row with a single column of width 100.
            this.objectRowChqStatus = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 1, true, _columnBorder.None);
            this._view1._addColumn(this.objectRowChqStatus, 100, true, _columnBorder.None, _columnBorder.None, "", "สถานะเช็ค", "", _cellAlign.Left);

            // Twelve columns whose widths add up to 98. The first, untitled column holds the (B),
            // (C) or (D) tag, and the last three are right-aligned for the amount columns.
            this.objectRowCheque = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 0, true, _columnBorder.TopBottom);
            this._view1._addColumn(this.objectRowCheque, 3, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowCheque, 6, true, _columnBorder.None, _columnBorder.None, "", "เลขที่เช็ค", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowCheque, 9, true, _columnBorder.None, _columnBorder.None, "", "วันที่ครบกำหนด", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowCheque, 10, true, _columnBorder.None, _columnBorder.None, "", "เลขที่เอกสาร", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowCheque, 6, true, _columnBorder.None, _columnBorder.None, "", "รหัสเจ้าหนี้", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowCheque, 18, true, _columnBorder.None, _columnBorder.None, "", "ชื่อเจ้าหนี้", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowCheque, 6, true, _columnBorder.None, _columnBorder.None, "", "B", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowCheque, 8, true, _columnBorder.None, _columnBorder.None, "", "ธนาคาร", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowCheque, 8, true, _columnBorder.None, _columnBorder.None, "", "สาขา", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowCheque, 8, true, _columnBorder.None, _columnBorder.None, "", "จำนวนเงิน", "", _cellAlign.Right);
            this._view1._addColumn(this.objectRowCheque, 8, true, _columnBorder.None, _columnBorder.None, "", "ค่าใช้จ่าย", "", _cellAlign.Right);
            this._view1._addColumn(this.objectRowCheque, 8, true, _columnBorder.None, _columnBorder.None, "", "คงเหลือ", "", _cellAlign.Right);

            // Hidden layout for the subtotal and grand-total rows, with six columns of widths 1,
            // 65, 8, 8, 8 and 6.
            this.objectRowTotal = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 2, true, _columnBorder.None);
            this.objectRowTotal._show = false;
            this._view1._addColumn(this.objectRowTotal, 1, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowTotal, 65, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowTotal, 8, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            this._view1._addColumn(this.objectRowTotal, 8, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            this._view1._addColumn(this.objectRowTotal, 8, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            this._view1._addColumn(this.objectRowTotal, 6, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);

            // Hidden layout for the T and R summary lines, with three columns of widths 1, 89 and
            // 6, so a long summary text fits in column 1.
            this.objectRowTotal2 = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 2, true, _columnBorder.None);
            this.objectRowTotal2._show = false;
            this._view1._addColumn(this.objectRowTotal2, 1, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowTotal2, 89, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            this._view1._addColumn(this.objectRowTotal2, 6, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);

            return true;
        }//end()

    }//end class
} // end namespace
