/*
 * Builds a landscape report of received cheques, each shown in the state it held on a chosen as-of
 * date, grouped by the date of that state and then by status. _showConditon collects the filters
 * through a condition dialog and asks the view to build the report. _loadDataByThread turns the
 * filters into one WHERE clause and runs three queries over a shared chain of common table
 * expressions, storing the results in _chqDataTable, _dateDataTable and _chqStatusDatatable.
 * _getDetailObject declares the row templates. _getDataObject walks the date and status tables,
 * pulls the matching cheques, and writes detail, subtotal and grand total rows against those
 * templates, so it needs the three tables loaded first.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using MyLib;
using SMLReport._report;

namespace IxveNex.report
{
    /// <summary>
    /// Report class that hooks into the _viewReport base by overriding its condition, load, layout
    /// and data methods.
    /// </summary>
    public class _report_chq_receive_last_status_by_date : _viewReport
    {
        /// <summary>
        /// Created on the first _showConditon call and kept afterwards; _loadDataByThread reads
        /// every filter from its _screen, so it must exist before a load runs.
        /// </summary>
        _conditionReportChqReceivedByStatusForm _condition = null;

        /// <summary>
        /// _chqDataTable holds one row per cheque and reference, _dateDataTable the distinct state
        /// dates, and _chqStatusDatatable the distinct date and status pairs. All three come from
        /// the same filtered query chain, which is what lets _getDataObject look up one table's
        /// values in the others.
        /// </summary>
        DataTable _dateDataTable, _chqStatusDatatable, _chqDataTable;
        /// <summary>
        /// Row templates set up in _getDetailObject; every data row in _getDataObject copies its
        /// empty columns from one of these before its cells are filled.
        /// </summary>
        _objectListType objectRowDocDate;
        _objectListType objectRowChqStatus;
        _objectListType objectRowCheque;
        /// <summary>
        /// objectRowTotal carries the per-status total and the grand count line with numeric
        /// columns; objectRowTotal2 carries the single long text line of each T and R breakdown.
        /// </summary>
        _objectListType objectRowTotal;
        _objectListType objectRowTotal2;

        /// <summary>
        /// Bold copy of the view's standard font, used for every total and subtotal cell.
        /// </summary>
        Font _fontStandardBold;

        /// <summary>
        /// Title handed both to the base report and to the condition dialog.
        /// </summary>
        private string reportName = "รายงานรายละเอียดเช็ครับ - ณ วันที่";

        public _report_chq_receive_last_status_by_date()
        {
            // Sets the title, a bold 14-point header font and landscape paging, and derives the
            // bold font from the standard one so the total rows can reuse it.
            this._reportName = reportName;
            this._view1._fontHeader1 = new System.Drawing.Font("Angsana New", 14f, System.Drawing.FontStyle.Bold);
            this._view1._pageSetupDialog.PageSettings.Landscape = true;
            this._fontStandardBold = new Font(this._view1._fontStandard, System.Drawing.FontStyle.Bold);
        }

        /// <summary>
        /// Shows the filter dialog modally over the main form and rebuilds the report only when the
        /// user confirms with OK; any other result leaves the current report and condition text as
        /// they were.
        /// </summary>
        protected override void _showConditon()
        {
            // The form is reused across calls, so the dialog shown and the filters read later
            // during loading come from the same instance.
            if (_condition == null)
            {
                _condition = new _conditionReportChqReceivedByStatusForm(this.reportName);
            }
            _condition.ShowDialog(MyLib._myGlobal._mainForm);
            if (_condition.DialogResult == DialogResult.OK)
            {
                // Stored on the base report before the build starts, so it matches the filters the
                // load is about to read.
                this._conditionText = _condition.getConditionText();
                // query data
                _view1._buildReport(_reportType.viewReport);
            }
        }

        /// <summary>
        /// Reads the filters, builds one WHERE clause, and runs three queries that share the same
        /// CTE text. Any exception shows its message and returns early with
        /// _loadDataByThreadSuccess set to false; only a full run sets it to true.
        /// </summary>
        protected override void _loadDataByThread()
        {
            try
            {
                // pass_book_code is read as plain text because it is split and quoted by hand
                // below. The date values come from _getDataStrQuery and are spliced straight into
                // the SQL, with the text "null" meaning the field was left empty.
                string pass_book_code = this._condition._screen._getDataStr("pass_book_code");
                string atDate = this._condition._screen._getDataStrQuery(_g.d.resource_report._at_date);
                string fromDateReceive = this._condition._screen._getDataStrQuery(_g.d.resource_report._from_receive_date);
                string toDateReceive = this._condition._screen._getDataStrQuery(_g.d.resource_report._to_receive_date);
                string fromDate = this._condition._screen._getDataStrQuery(_g.d.resource_report._from_date);
                string toDate = this._condition._screen._getDataStrQuery(_g.d.resource_report._to_date);
                // Both selectors are positions where 0 means no filter; each is read as a number,
                // turned to text and parsed back to int.
                int iChqStatus = (int)MyLib._myGlobal._intPhase(this._condition._screen._getDataNumber("chq_status").ToString());
                int iChqType = (int)MyLib._myGlobal._intPhase(this._condition._screen._getDataNumber("chq_type").ToString());

                // Used below as a prefix match on doc_ref.
                string docFormatCode1 = this._condition._screen._getDataStr("doc_format_code");

                StringBuilder fullDateChqSql = new StringBuilder();
                // This is the as-of test. n_date is the date of the cheque's next movement (or
                // 9999-12-31 when there is none), so a row matches when it was recorded on or before
                // the as-of date and was not yet superseded by then. For example, a row dated
                // 01/03 followed by a movement on 10/03 matches any as-of date from 01/03 to
                // 09/03. Because this clause is always present, the builder is never empty, and
                // every later filter is prefixed with AND.
                fullDateChqSql.Append(" (n_date > " + atDate + " and doc_date <= " + atDate + " ) ");

                // The range is added when the "from" value is set; an empty "to" value leaves it
                // open at its end.
                if (fromDateReceive != "null")
                {
                    fullDateChqSql.Append(" AND ");
                    // For example, a receive-from date with no receive-to date gives chq_get_date
                    // between that date and date '9999-12-31'.
                    fullDateChqSql.Append(" chq_get_date between " + fromDateReceive + " and " + ((toDateReceive != "null") ? toDateReceive : "date '9999-12-31'") + " ");
                }

                // The second date pair is the due date range and filters chq_due_date.
                if (fromDate != "null")
                {
                    if (fullDateChqSql.Length > 0)
                    {
                        fullDateChqSql.Append(" AND ");
                    }
                    fullDateChqSql.Append(" chq_due_date between " + fromDate + " and " + toDate + " ");
                }

                // The passbook filter is a comma-separated list. An entry with a colon is a range
                // and any other entry is a single code. For example, "A01,B01:B09" yields
                // ((pass_book_code between 'B01' and 'B09') OR pass_book_code in ('A01')).
                if (pass_book_code.Length > 0)
                {
                    // chooseWhere gathers the single codes for one IN list; rangeWhere gathers the
                    // BETWEEN terms and finally the IN list, all joined with OR.
                    StringBuilder chooseWhere = new StringBuilder();
                    StringBuilder rangeWhere = new StringBuilder();
                    // Entries are not trimmed, so spaces after a comma stay part of the code that
                    // is matched.
                    string[] temp = pass_book_code.Split(new char[] { ',' });
                    foreach (string one in temp)
                    {
                        if (one.IndexOf(":") != -1)
                        {
                            // Only the first two parts are used, so an entry such as "A:B:C"
                            // becomes between 'A' and 'B'.
                            string[] range = one.Split(new char[] { ':' });
                            if (range.Length > 1)
                            {
                                if (rangeWhere.Length > 0)
                                {
                                    rangeWhere.Append(" OR ");
                                }
                                // Single quotes are doubled so a code containing ' stays inside
                                // its SQL string literal; the same doubling is applied to single
                                // codes and to the document prefix.
                                rangeWhere.Append(" ( pass_book_code between '" + range[0].Replace("'", "''") + "' and '" + range[1].Replace("'", "''") + "')");
                            }
                            else
                            {
                                if (chooseWhere.Length > 0)
                                {
                                    chooseWhere.Append(",");
                                }
                                chooseWhere.Append("'" + one.Replace("'", "''") + "'");
                            }
                        }
                        else
                        {
                            if (chooseWhere.Length > 0)
                            {
                                chooseWhere.Append(",");
                            }
                            chooseWhere.Append("'" + one.Replace("'", "''") + "'");
                        }
                    }
                    // The IN list is appended after all ranges, so it ends up last inside the OR
                    // group.
                    if (chooseWhere.Length > 0)
                    {
                        if (rangeWhere.Length > 0)
                        {
                            rangeWhere.Append(" OR ");
                        }
                        rangeWhere.Append(" pass_book_code in (" + chooseWhere + ") ");
                    }
                    // Every entry adds either a range or a code, so this group is non-empty
                    // whenever pass_book_code was. Wrapping it in parentheses keeps its ORs from
                    // mixing with the surrounding ANDs.
                    if (rangeWhere.Length > 0)
                    {
                        if (fullDateChqSql.Length > 0)
                        {
                            fullDateChqSql.Append(" AND ");
                        }
                        fullDateChqSql.Append(" (" + rangeWhere.ToString() + ") ");
                    }
                }

                // For example, a prefix "RC" yields doc_ref like 'RC%', keeping only references
                // that begin with those characters.
                if (docFormatCode1.Length > 0)
                {
                    if (fullDateChqSql.Length > 0)
                    {
                        fullDateChqSql.Append(" AND ");
                    }
                    fullDateChqSql.Append(" doc_ref like '" + docFormatCode1.Replace("'", "''") + "%' ");
                }

                // Translates the dialog position to the stored status code: positions 1 to 5 give
                // codes 0 to 4 and position 6 gives code 8, so codes 5 to 7 cannot be picked here.
                // For example, position 3 adds status = 2.
                if (iChqStatus > 0)
                {
                    string chqStatus = "";
                    switch (iChqStatus)
                    {
                        case 1:
                            chqStatus = "0";
                            break;
                        case 2:
                            chqStatus = "1";
                            break;
                        case 3:
                            chqStatus = "2";
                            break;
                        case 4:
                            chqStatus = "3";
                            break;
                        case 5:
                            chqStatus = "4";
                            break;
                        case 6:
                            chqStatus = "8";
                            break;
                    }

                    if (fullDateChqSql.Length > 0)
                    {
                        fullDateChqSql.Append(" AND ");
                    }
                    fullDateChqSql.Append(" status = " + chqStatus + " ");

                }

                // The type selector is one-based with 0 meaning all, so it is decremented to the
                // stored external_chq value. Position 2 filters external_chq = 1, which the detail
                // loop marks as (C).
                if (iChqType > 0)
                {
                    if (fullDateChqSql.Length > 0)
                    {
                        fullDateChqSql.Append(" AND ");
                    }
                    iChqType--;
                    fullDateChqSql.Append(" external_chq = " + iChqType.ToString() + " ");
                }

                #region SQL

                // chq_in collects receipts from two sources, all given status 0: cb_trans_detail
                // rows passing its status, doc_type, chq_on_hand and trans_number_type tests, and
                // ic_trans_detail rows with trans_flag 405. Their sale code and doc_format_code
                // come from ap_ar_trans or ic_trans depending on trans_flag. chq_movement joins
                // ic_trans_detail to cb_chq_list and maps trans_flag to a status: 410 to 1, 411 to
                // 2, 412 to 3, 413 to 4, 416 to 7. Flag 418 rows join on item_code instead and get
                // status 8. pass_book_code is kept only for flags 410 to 412.
                StringBuilder middleChqTable = new StringBuilder();

                middleChqTable.Append(" WITH chq_in as (  select doc_date, 0 as chq_status, trans_number as chq_number, chq_due_date, doc_no, ap_ar_code as cust_code  , bank_code  , bank_branch, sum_amount, 0 as sum_of_cost, sum_amount as sum_amount_2  , case when cb_trans_detail.trans_flag in (239, 250)  then (select sale_code from ap_ar_trans where ap_ar_trans.doc_no = cb_trans_detail.doc_no and ap_ar_trans.trans_flag = cb_trans_detail.trans_flag)  else (select sale_code from ic_trans where ic_trans.doc_no = cb_trans_detail.doc_no and ic_trans.trans_flag = cb_trans_detail.trans_flag)   end as sale_code  , external_chq  , case when cb_trans_detail.trans_flag in (239)  then (select doc_format_code from ap_ar_trans where ap_ar_trans.doc_no = cb_trans_detail.doc_no and ap_ar_trans.trans_flag = cb_trans_detail.trans_flag)  else (select doc_format_code from ic_trans where ic_trans.doc_no = cb_trans_detail.doc_no and ic_trans.trans_flag = cb_trans_detail.trans_flag)  end as doc_format_code  from cb_trans_detail where status = 0 and doc_type = 2 and chq_on_hand = 0 and trans_number_type = 1  union all  select doc_date, 0 as chq_status, item_code as chq_number, due_date as chq_due_date, doc_no, cust_code  , bank_name as bank_code  , bank_branch, sum_amount, sum_of_cost, sum_amount_2  , sale_code  , item_type as external_chq  , (select doc_format_code from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as doc_format_code  from ic_trans_detail where trans_flag = 405 and last_status = 0  )  , chq_movement as (  select  cb_chq_list.chq_get_date  , ic_trans_detail.doc_date  , case  when ic_trans_detail.trans_flag = 410 then 1  when ic_trans_detail.trans_flag = 411 then 2  when ic_trans_detail.trans_flag = 412 then 3  when ic_trans_detail.trans_flag = 413 then 4  when ic_trans_detail.trans_flag = 416 then 7  when ic_trans_detail.trans_flag = 418 then 8  else -1 end as chq_status , ic_trans_detail.chq_number  , cb_chq_list.chq_due_date  , ic_trans_detail.doc_no , cb_chq_list.ap_ar_code as cust_code   , ic_trans_detail.bank_name as bank_code  , ic_trans_detail.bank_branch  , ic_trans_detail.sum_amount , ic_trans_detail.sum_of_cost, ic_trans_detail.sum_amount_2 , cb_chq_list.person_code as sale_code  , case when ic_trans_detail.trans_flag in (410,411,412) then ic_trans_detail.item_code else '' end as pass_book_code  , cb_chq_list.doc_ref  , cb_chq_list.external_chq  , (select doc_format_code from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as doc_format_code  from ic_trans_detail join cb_chq_list on  cb_chq_list.chq_number = ic_trans_detail.chq_number  and cb_chq_list.doc_ref = ic_trans_detail.doc_ref  where ic_trans_detail.trans_flag in (410, 411, 412, 413, 416) and last_status = 0  union all  select  cb_chq_list.chq_get_date  , ic_trans_detail.doc_date  , 8 as chq_status , ic_trans_detail.item_code as chq_number  , cb_chq_list.chq_due_date  , ic_trans_detail.doc_no  , cb_chq_list.ap_ar_code as cust_code  , ic_trans_detail.bank_name as bank_code  , ic_trans_detail.bank_branch  , ic_trans_detail.sum_amount  , ic_trans_detail.sum_of_cost  , ic_trans_detail.sum_amount_2  , cb_chq_list.person_code as sale_code  , '' as pass_book_code, cb_chq_list.doc_ref, cb_chq_list.external_chq  , (select doc_format_code from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as doc_format_code  from ic_trans_detail join cb_chq_list  on cb_chq_list.chq_number = ic_trans_detail.item_code  and cb_chq_list.doc_ref = ic_trans_detail.doc_ref  where ic_trans_detail.trans_flag in (418) and last_status = 0  ) ");

                // chq_transaction unions receipts and movements into one shape. Receipt rows take
                // their own doc_date as chq_get_date and their doc_no as doc_ref, so a receipt and
                // any movement whose doc_ref equals that doc_no fall into the same (chq_number,
                // doc_ref) partition. This shared key is what the n_date window and the later
                // DISTINCT ON both group by.
                StringBuilder chqTable = new StringBuilder();

                // Customer and bank names come from scalar subqueries, the branch name falls back
                // to the stored branch code when erp_bank_branch has no match, and a status
                // outside 0 to 8 gets an empty label. n_date is the doc_date of the next row in
                // the partition ordered by status, or 9999-12-31 for the last one. For example,
                // status 0 on 01/03 and status 1 on 10/03 give the first row an n_date of 10/03.
                chqTable.Append("  , chq_transaction as (  select chq_get_date, doc_date, status, chq_number, chq_due_date, doc_no, cust_code "
                    + " , (select ar_customer.name_1 from ar_customer where ar_customer.code = chq_trans.cust_code) as  cust_name "
                    + " , bank_code "
                    + ", (select erp_bank.name_1 from erp_bank where erp_bank.code = chq_trans.bank_code limit 1) as bank_name "
                    + " , coalesce((select erp_bank_branch.name_1 from erp_bank_branch where erp_bank_branch.code = chq_trans.bank_branch and erp_bank_branch.bank_code = chq_trans.bank_code limit 1), chq_trans.bank_branch) as  bank_branch "
                    + " , sum_amount as amount, sum_of_cost, sum_amount_2 "
                    + " , sale_code as remark, pass_book_code, doc_ref, external_chq "
                        + " , (case "
                        + " when(status = 0) then 'เช็คในมือ' "
                        + " when(status = 1) then 'เช็คนำฝาก' "
                        + " when(status = 2) then 'เช็คผ่าน' "
                        + " when(status = 3) then 'เช็ครับคืน' "
                        + " when(status = 4) then 'เช็คยกเลิก' "
                        + " when(status = 5) then 'เช็คขายลด' "
                        + " when(status = 6) then 'เช็คคืนนำเข้าใหม่' "
                        + " when(status = 7) then 'เช็คเปลี่ยน' "
                        + " when(status = 8) then 'เช็คตั้งหนี้ใหม่' "
                            + " else ''"
                            + " end ) as status_text "
                        + " , (select form_code_5 from erp_doc_format where erp_doc_format.code = doc_format_code) as doc_start "
                         + " , coalesce(LEAD (doc_date, 1) over ( partition by chq_number, doc_ref order by status), date '9999-12-31') as n_date "
                        + " from ( "
                        + " select doc_date as chq_get_date, doc_date, chq_status as status, chq_number, chq_due_date, doc_no, cust_code, bank_code, bank_branch, sum_amount, sum_of_cost, sum_amount_2 "
                        + " , sale_code "
                        + " , '' as pass_book_code "
                        + " , doc_no as doc_ref "
                        + " , external_chq, doc_format_code "
                            + " from chq_in "
                            + " union all "
                            + " select chq_get_date, doc_date, chq_status as status, chq_number, chq_due_date, doc_no, cust_code, bank_code, bank_branch, sum_amount, sum_of_cost, sum_amount_2 "
                            + " , sale_code "
                            + " , pass_book_code "
                            + " , doc_ref "
                            + " , external_chq, doc_format_code "

                        + " from chq_movement "
                        + " ) as chq_trans "
                        + " order by status, doc_date, chq_number "
                        + " ) ");
                // All three queries below start with this same text, so each one carries and
                // evaluates the whole CTE chain on its own.
                string chqTableSql = middleChqTable.ToString() + chqTable.ToString();


                StringBuilder q1 = new StringBuilder();
                // DISTINCT ON keeps the first row per (chq_number, doc_ref) in the ORDER BY, which
                // is the one with the latest doc_date and, on a tie, the latest n_date. The WHERE
                // runs before this step, so only states passing the as-of and other filters
                // compete. For example, with states on 01/03 and 10/03 and an as-of date of 15/03,
                // only the 10/03 row passes and is kept.
                q1.Append(" select distinct on (chq_number,doc_ref) chq_get_date, doc_date, status, chq_number, chq_due_date, doc_no, cust_code, cust_name, bank_code, bank_name, bank_branch, amount, sum_of_cost, sum_amount_2 "
                    + " , remark, pass_book_code, doc_ref, external_chq, status_text, doc_start, n_date "
                    + " from chq_transaction as t ");



                StringBuilder q2 = new StringBuilder();
                // The distinct state dates drive the outer grouping in _getDataObject, in
                // ascending order.
                q2.Append(" select distinct doc_date "
                    + " from chq_transaction as t ");

                StringBuilder q3 = new StringBuilder();
                // The distinct date and status pairs drive the second grouping level, with the
                // label carried along for the heading. Unlike the cheque query, these read the
                // filtered rows without DISTINCT ON.
                q3.Append(" select distinct doc_date, status, status_text "
                    + " from chq_transaction as t ");

                StringBuilder wsql = new StringBuilder();
                // The same WHERE text is appended to all three queries, so the dates and statuses
                // listed always come from rows that passed the filters.
                if (fullDateChqSql.Length > 0)
                {
                    wsql.Append(" where " + fullDateChqSql.ToString() + " ");
                }

                // DISTINCT ON in PostgreSQL needs its ORDER BY to begin with the same keys,
                // chq_number and doc_ref; the trailing doc_date desc and n_date desc decide which
                // row survives.
                string sql1 = chqTableSql + q1.ToString() + wsql.ToString() + " order by chq_number,doc_ref, doc_date desc, n_date desc";
                string sql2 = chqTableSql + q2.ToString() + wsql.ToString() + " order by doc_date ";
                string sql3 = chqTableSql + q3.ToString() + wsql.ToString() + " order by doc_date ";
                #endregion

                // The three queries run one after another on the same _myFrameWork object, and an
                // exception from any of them falls to the catch below.
                MyLib._myFrameWork _myFrameWork = new _myFrameWork();
                // Each result is the first table of the returned data set; the cheque table is
                // filled first, then the dates, then the status pairs.
                this._chqDataTable = _myFrameWork._queryStream(MyLib._myGlobal._databaseName, sql1.ToString()).Tables[0];
                this._dateDataTable = _myFrameWork._queryStream(MyLib._myGlobal._databaseName, sql2.ToString()).Tables[0];
                this._chqStatusDatatable = _myFrameWork._queryStream(MyLib._myGlobal._databaseName, sql3.ToString()).Tables[0];

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                this._view1._loadDataByThreadSuccess = false;
                return;
            }
            this._view1._loadDataByThreadSuccess = true;
        }

        /// <summary>
        /// Declares the row templates in display order: date heading, status heading, cheque
        /// detail, then the two total styles. The fourth argument is 0 for the date and cheque
        /// rows, 1 for the status row and 2 for both totals. Returns true in every case.
        /// </summary>
        protected override bool _getDetailObject()
        {
            objectRowDocDate = _view1._addObject(_view1._objectList, _objectType.Row, true, 0, true, _columnBorder.Top);
            this._view1._addColumn(objectRowDocDate, 100F, true, _columnBorder.None, _columnBorder.None, "", "วันที่รับเช็ค", "", _cellAlign.Left);

            objectRowChqStatus = _view1._addObject(_view1._objectList, _objectType.Row, true, 1, true, _columnBorder.None);
            this._view1._addColumn(objectRowChqStatus, 100F, true, _columnBorder.None, _columnBorder.None, "", "สถานะเช็ค", "", _cellAlign.Left);

            // Thirteen columns whose widths add up to 98. The indexes 0 to 12 are the ones
            // _getDataObject writes to, so adding or reordering a column means updating those
            // indexes too. The headerless first column holds the (B), (C) or (D) mark, and the
            // column headed "B" holds the bank code.
            objectRowCheque = _view1._addObject(_view1._objectList, _objectType.Row, true, 0, true, _columnBorder.All);
            this._view1._addColumn(objectRowCheque, 3F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            this._view1._addColumn(objectRowCheque, 6F, true, _columnBorder.None, _columnBorder.None, "", "เลขที่เช็ค", "", _cellAlign.Left);
            this._view1._addColumn(objectRowCheque, 9F, true, _columnBorder.None, _columnBorder.None, "", "วันที่ครบกำหนด", "", _cellAlign.Left);
            this._view1._addColumn(objectRowCheque, 10F, true, _columnBorder.None, _columnBorder.None, "", "เลขที่เอกสาร", "", _cellAlign.Left);
            this._view1._addColumn(objectRowCheque, 6F, true, _columnBorder.None, _columnBorder.None, "", "รหัสลูกหนี้", "", _cellAlign.Left);
            this._view1._addColumn(objectRowCheque, 12F, true, _columnBorder.None, _columnBorder.None, "", "ชื่อลูกหนี้", "", _cellAlign.Left);
            this._view1._addColumn(objectRowCheque, 6F, true, _columnBorder.None, _columnBorder.None, "", "B", "", _cellAlign.Left);
            this._view1._addColumn(objectRowCheque, 8F, true, _columnBorder.None, _columnBorder.None, "", "ธนาคาร", "", _cellAlign.Left);
            this._view1._addColumn(objectRowCheque, 8F, true, _columnBorder.None, _columnBorder.None, "", "สาขา", "", _cellAlign.Left);
            this._view1._addColumn(objectRowCheque, 8F, true, _columnBorder.None, _columnBorder.None, "", "จำนวนเงิน", "", _cellAlign.Right);
            this._view1._addColumn(objectRowCheque, 8F, true, _columnBorder.None, _columnBorder.None, "", "ค่าใช้จ่าย", "", _cellAlign.Right);
            this._view1._addColumn(objectRowCheque, 8F, true, _columnBorder.None, _columnBorder.None, "", "คงเหลือ", "", _cellAlign.Right);
            this._view1._addColumn(objectRowCheque, 6F, true, _columnBorder.None, _columnBorder.None, "", "พนักงานขาย", "", _cellAlign.Left);


            // Six columns whose last four widths match the cheque row's last four (8, 8, 8, 6), so
            // the three sums sit in the columns of amount, cost and balance. Both total templates
            // set _show to false, unlike the other three.
            objectRowTotal = _view1._addObject(_view1._objectList, _objectType.Row, true, 2, true, _columnBorder.None);
            objectRowTotal._show = false;
            this._view1._addColumn(objectRowTotal, 1F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            this._view1._addColumn(objectRowTotal, 65F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            this._view1._addColumn(objectRowTotal, 8F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            this._view1._addColumn(objectRowTotal, 8F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            this._view1._addColumn(objectRowTotal, 8F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            this._view1._addColumn(objectRowTotal, 6F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);

            // Three columns for the long T and R breakdown text, which fills the 89-wide middle
            // column.
            objectRowTotal2 = _view1._addObject(_view1._objectList, _objectType.Row, true, 2, true, _columnBorder.None);
            objectRowTotal2._show = false;
            this._view1._addColumn(objectRowTotal2, 1F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            this._view1._addColumn(objectRowTotal2, 89F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            this._view1._addColumn(objectRowTotal2, 6F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);

            return true;

        }
        /// <summary>
        /// Builds the body in three nested levels: each date in _dateDataTable, each status of that
        /// date in _chqStatusDatatable, and the cheques of that date and status in _chqDataTable.
        /// Each status group ends with a total row and optional T and R breakdown lines, whose
        /// figures also roll into two sets of running totals that are printed at the end.
        /// </summary>
        protected override void _getDataObject()
        {
            // The first set accumulates cheques whose doc_start is T, split by type: In for (B),
            // Out for (C) and Draf for (D), with matching amounts plus a combined count and
            // amount.
            int totalCheckIn = 0;
            int totalIn = 0;
            int totalOut = 0;
            int totalDraf = 0;
            decimal totalMoneyIn, totalMoneyOut, totalMoneyD, totalAll;
            totalMoneyIn = totalMoneyOut = totalMoneyD = totalAll = 0M;
            // The second set does the same for cheques whose doc_start is R.
            int totalCheckIn2 = 0;
            int totalIn2 = 0;
            int totalOut2 = 0;
            int totalDraf2 = 0;
            decimal totalMoneyIn2, totalMoneyOut2, totalMoneyD2, totalAll2;
            totalMoneyIn2 = totalMoneyOut2 = totalMoneyD2 = totalAll2 = 0M;


            for (int loop = 0; loop < _dateDataTable.Rows.Count; loop++)
            {
                string dateStr = _dateDataTable.Rows[loop][0].ToString();

                // Filters the status pairs in memory by the date text read back from the date
                // table; a date with no status rows gets no heading.
                DataRow[] rowChqStatus = _chqStatusDatatable.Select(" doc_date = '" + dateStr + "' ");

                if (rowChqStatus.Length > 0)
                {
                    // The date heading is added as soon as the date has any status row, before
                    // checking whether any of those statuses still has cheques.
                    _objectListType rowDocDate = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 0, true, _columnBorder.None);
                    _view1._createEmtryColumn(objectRowDocDate, rowDocDate);

                    this._view1._addDataColumn(objectRowDocDate, rowDocDate, 0, MyLib._myGlobal._convertDateFromQuery(dateStr).ToString("dd/MM/yyyy"), _view1._fontStandard, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                    for (int chqStatusLoop = 0; chqStatusLoop < rowChqStatus.Length; chqStatusLoop++)
                    {
                        string statusCodeStr = rowChqStatus[chqStatusLoop]["status"].ToString();
                        string statusDescStr = rowChqStatus[chqStatusLoop]["status_text"].ToString();

                        // A status pair can come from a state that DISTINCT ON later dropped from
                        // the cheque table; in that case this select finds nothing and the status
                        // heading is skipped.
                        DataRow[] rowCheq = _chqDataTable.Select(" doc_date = '" + dateStr + "' AND status = '" + statusCodeStr + "' ");

                        if (rowCheq.Length > 0)
                        {
                            _objectListType rowChqStatusDate = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 1, true, _columnBorder.None);
                            _view1._createEmtryColumn(objectRowChqStatus, rowChqStatusDate);

                            this._view1._addDataColumn(objectRowChqStatus, rowChqStatusDate, 0, statusDescStr, _view1._fontStandard, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                            // Per-group sums of amount, cost and balance, and per-type counts, all
                            // reset for each status group.
                            decimal totalChequeDecimal = 0M, totalChequeCost = 0M, totalCheque = 0M;
                            int iChqOut = 0;
                            int iChqD = 0;
                            int iChqIn = 0;
                            for (int loopRowCheq = 0; loopRowCheq < rowCheq.Length; loopRowCheq++)
                            {
                                String chqNumber = rowCheq[loopRowCheq]["chq_number"].ToString();

                                // The due date is rewritten as dd/MM/yyyy. Column 3 shows doc_ref,
                                // not doc_no, so a movement row lists the reference it belongs to.
                                String dueDate = MyLib._myGlobal._convertDateFromQuery(rowCheq[loopRowCheq]["chq_due_date"].ToString()).ToString("dd/MM/yyyy");
                                String docNo = rowCheq[loopRowCheq]["doc_ref"].ToString();
                                String custCode = rowCheq[loopRowCheq]["cust_code"].ToString();
                                String custName = rowCheq[loopRowCheq]["cust_name"].ToString();
                                String bankCode = rowCheq[loopRowCheq]["bank_code"].ToString();
                                String bankName = rowCheq[loopRowCheq]["bank_name"].ToString();
                                String bankBranch = rowCheq[loopRowCheq]["bank_branch"].ToString();

                                // The display strings use "#,###,##0.00", so 1234567.5 prints as
                                // 1,234,567.50 and 0 as 0.00, while the sums below add the parsed
                                // decimals rather than these strings.
                                String chqAmount = MyLib._myGlobal._decimalPhase(rowCheq[loopRowCheq]["amount"].ToString()).ToString("#,###,##0.00");
                                String chqCost = MyLib._myGlobal._decimalPhase(rowCheq[loopRowCheq]["sum_of_cost"].ToString()).ToString("#,###,##0.00");
                                String chqBalance = MyLib._myGlobal._decimalPhase(rowCheq[loopRowCheq]["sum_amount_2"].ToString()).ToString("#,###,##0.00");


                                String chqRemark = rowCheq[loopRowCheq]["remark"].ToString();
                                string docStart = rowCheq[loopRowCheq]["doc_start"].ToString();
                                totalChequeDecimal += MyLib._myGlobal._decimalPhase(rowCheq[loopRowCheq]["amount"].ToString());
                                totalChequeCost += MyLib._myGlobal._decimalPhase(rowCheq[loopRowCheq]["sum_of_cost"].ToString());
                                totalCheque += MyLib._myGlobal._decimalPhase(rowCheq[loopRowCheq]["sum_amount_2"].ToString());
                                // external_chq 1 is marked (C) and counted as out, 2 is marked
                                // (D), and any other value, 0 included, is marked (B) and counted
                                // as in.
                                int external_chq = MyLib._myGlobal._intPhase(rowCheq[loopRowCheq]["external_chq"].ToString());
                                string external_chq_str = "";
                                if (external_chq == 1)
                                {
                                    external_chq_str = "(C)";
                                    iChqOut++;
                                }
                                else if (external_chq == 2)
                                {
                                    external_chq_str = "(D)";
                                    iChqD++;
                                }
                                else
                                {
                                    external_chq_str = "(B)";
                                    iChqIn++;
                                }

                                // Each cheque row copies the template's empty columns first, then
                                // fills indexes 0 to 12 in template order; the customer, bank
                                // name, branch and remark cells pass the extra Color.Black and
                                // true arguments.
                                _objectListType rowChqStatusDate1 = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 0, true, _columnBorder.None);
                                _view1._createEmtryColumn(objectRowCheque, rowChqStatusDate1);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 0, external_chq_str, _view1._fontStandard, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 1, chqNumber, _view1._fontStandard, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 2, dueDate, _view1._fontStandard, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 3, docNo, _view1._fontStandard, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 4, custCode, _view1._fontStandard, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String, Color.Black, true);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 5, custName, _view1._fontStandard, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String, Color.Black, true);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 6, bankCode, _view1._fontStandard, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 7, bankName, _view1._fontStandard, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String, Color.Black, true);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 8, bankBranch, _view1._fontStandard, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String, Color.Black, true);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 9, chqAmount, _view1._fontStandard, _cellAlign.Right, 0F, _columnBorder.None, _cellType.String);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 10, chqCost, _view1._fontStandard, _cellAlign.Right, 0F, _columnBorder.None, _cellType.String);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 11, chqBalance, _view1._fontStandard, _cellAlign.Right, 0F, _columnBorder.None, _cellType.String);
                                this._view1._addDataColumn(objectRowCheque, rowChqStatusDate1, 12, chqRemark, _view1._fontStandard, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String, Color.Black, true);

                            }

                            // Label with date, status label and cheque count, followed by per-type
                            // counts only when they are non-zero. For 3 cheques with 2 of type B
                            // and 1 of type C, the draft part is left out.
                            string totalStr = "รวม : " + MyLib._myGlobal._convertDateFromQuery(dateStr).ToString("dd/MM/yyyy") + " " + statusDescStr + " " + rowCheq.Length.ToString() + " ฉบับ" +
                                ((iChqIn > 0) ? " เช็คในเขต " + iChqIn.ToString() + " ฉบับ" : "") + ((iChqOut > 0) ? " เช็คนอกเขต " + iChqOut.ToString() + " ฉบับ" : "") +
                                ((iChqD > 0) ? " ดราฟต์ " + iChqD.ToString() + " ฉบับ" : "");

                            // The three sums are formatted with the company's amount decimal
                            // setting through _formatNumberForReport, unlike the fixed two-decimal
                            // detail cells.
                            string totalStr2 = MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, totalChequeDecimal);
                            _objectListType rowChqStatusDate2 = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 2, true, _columnBorder.None);
                            _view1._createEmtryColumn(objectRowTotal, rowChqStatusDate2);
                            this._view1._addDataColumn(objectRowTotal, rowChqStatusDate2, 0, "", this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                            this._view1._addDataColumn(objectRowTotal, rowChqStatusDate2, 1, totalStr, this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                            this._view1._addDataColumn(objectRowTotal, rowChqStatusDate2, 2, totalStr2, this._fontStandardBold, _cellAlign.Right, 0F, _columnBorder.None, _cellType.Number);
                            this._view1._addDataColumn(objectRowTotal, rowChqStatusDate2, 3, MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, totalChequeCost), this._fontStandardBold, _cellAlign.Right, 0F, _columnBorder.None, _cellType.Number);
                            this._view1._addDataColumn(objectRowTotal, rowChqStatusDate2, 4, MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, totalCheque), this._fontStandardBold, _cellAlign.Right, 0F, _columnBorder.None, _cellType.Number);
                            this._view1._addDataColumn(objectRowTotal, rowChqStatusDate2, 5, "", this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);


                            #region SubTotal1
                            // A second pass over the same group keeps only rows whose doc_start is
                            // 'T'. The type counters are reset and reused, so the group total line
                            // above has to be built before this point.
                            DataRow[] T = _chqDataTable.Select(" doc_date = '" + dateStr + "' AND status = '" + statusCodeStr + "' AND doc_start = 'T' ");
                            if (T.Length > 0)
                            {
                                iChqIn = 0;
                                iChqOut = 0;
                                iChqD = 0;

                                decimal decimalArrIn = 0M;
                                decimal decimalArrOut = 0M;
                                decimal decimalArrD = 0M;
                                decimal decimalArr = 0M;

                                // Only amount is summed here, not cost or balance. For two T
                                // cheques of 1,000.00 (B) and 500.00 (C), the line gives 2 cheques
                                // worth 1,500.00, 1 in at 1,000.00, 1 out at 500.00, and 0 drafts
                                // at 0.00.
                                for (int t = 0; t < T.Length; t++)
                                {
                                    decimal amount = MyLib._myGlobal._decimalPhase(T[t]["amount"].ToString());
                                    int external_chq = MyLib._myGlobal._intPhase(T[t]["external_chq"].ToString());
                                    if (external_chq == 1)
                                    {
                                        iChqOut++;
                                        decimalArrOut += amount;
                                    }
                                    else if (external_chq == 2)
                                    {
                                        iChqD++;
                                        decimalArrD += amount;
                                    }
                                    else
                                    {
                                        iChqIn++;
                                        decimalArrIn += amount;
                                    }
                                    decimalArr += amount;
                                }

                                // Counts go through the placeholders {0} to {3}, while the amounts
                                // are concatenated into the format string already formatted.
                                totalStr = String.Format("เช็ค T จำนวน  {0} ฉบับ มูลค่า " + decimalArr.ToString("#,###,##0.00") + " บาท " +
                                    " ในเขต (B) - {1} ฉบับ มูลค่า " + decimalArrIn.ToString("#,###,##0.00") + " บาท " +
                                    " นอกเขต(C) {2} ฉบับ มูลค่า " + decimalArrOut.ToString("#,###,##0.00") + " บาท " +
                                    " ดร๊าฟ - {3} ฉบับ มูลค่า " + decimalArrD.ToString("#,###,##0.00") + " บาท "
                                    , T.Length, iChqIn, iChqOut, iChqD);


                                _objectListType rowChqStatusDate3 = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 2, true, _columnBorder.None);

                                _view1._createEmtryColumn(objectRowTotal, rowChqStatusDate3);
                                this._view1._addDataColumn(objectRowTotal2, rowChqStatusDate3, 0, "", this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                                this._view1._addDataColumn(objectRowTotal2, rowChqStatusDate3, 1, totalStr, this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                                this._view1._addDataColumn(objectRowTotal2, rowChqStatusDate3, 2, "", this._fontStandardBold, _cellAlign.Right, 0F, _columnBorder.None, _cellType.String);
                                // Adds this group's T figures to the first running set;
                                // totalCheckIn and totalAll are the sums of the three type
                                // buckets.
                                totalIn += iChqIn;
                                totalOut += iChqOut;
                                totalDraf += iChqD;
                                totalCheckIn += iChqIn + iChqOut + iChqD;
                                totalMoneyIn += decimalArrIn;
                                totalMoneyOut += decimalArrOut;
                                totalMoneyD += decimalArrD;
                                totalAll += decimalArrIn + decimalArrOut + decimalArrD;
                            }
                            #endregion
                            #region SubTotal2

                            // The same breakdown for doc_start 'R', feeding the second running
                            // set. Rows with any other doc_start count in the per-group total line
                            // but in neither breakdown nor the grand counts.
                            DataRow[] R = _chqDataTable.Select(" doc_date = '" + dateStr + "' AND status = '" + statusCodeStr + "' AND doc_start = 'R' ");
                            if (R.Length > 0)
                            {
                                iChqIn = 0;
                                iChqOut = 0;
                                iChqD = 0;

                                decimal decimalArrIn = 0M;
                                decimal decimalArrOut = 0M;
                                decimal decimalArrD = 0M;
                                decimal decimalArr = 0M;

                                for (int t = 0; t < R.Length; t++)
                                {
                                    int external_chq = MyLib._myGlobal._intPhase(R[t]["external_chq"].ToString());
                                    decimal sum_amount_3 = MyLib._myGlobal._decimalPhase(R[t]["amount"].ToString());
                                    decimalArr += sum_amount_3;
                                    if (external_chq == 1)
                                    {
                                        iChqOut++;
                                        decimalArrOut += sum_amount_3;
                                    }
                                    else if (external_chq == 2)
                                    {
                                        iChqD++;
                                        decimalArrD += sum_amount_3;
                                    }
                                    else
                                    {
                                        iChqIn++;
                                        decimalArrIn += sum_amount_3;
                                    }

                                }

                                // Here the running R totals are updated before the text is built,
                                // the reverse of the T block; the order does not change any value.
                                totalIn2 += iChqIn;
                                totalDraf2 += iChqD;
                                totalOut2 += iChqOut;
                                totalCheckIn2 += iChqIn + iChqD + iChqOut;
                                totalMoneyIn2 += decimalArrIn;
                                totalMoneyOut2 += decimalArrOut;
                                totalMoneyD2 += decimalArrD;
                                totalAll2 += decimalArrIn + decimalArrOut + decimalArrD;
                                totalStr = String.Format("เช็ค R จำนวน  {0} ฉบับ มูลค่า " + decimalArr.ToString("#,###,##0.00") + " บาท " +
                                    " ในเขต (B) - {1} ฉบับ มูลค่า " + decimalArrIn.ToString("#,###,##0.00") + " บาท " +
                                    " นอกเขต(C) {2} ฉบับ มูลค่า " + decimalArrOut.ToString("#,###,##0.00") + " บาท " +
                                    " ดร๊าฟ - {3} ฉบับ มูลค่า " + decimalArrD.ToString("#,###,##0.00") + " บาท "
                                    , R.Length, iChqIn, iChqOut, iChqD);

                                _objectListType rowChqStatusDate4 = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 2, true, _columnBorder.None);

                                _view1._createEmtryColumn(objectRowTotal, rowChqStatusDate4);
                                this._view1._addDataColumn(objectRowTotal2, rowChqStatusDate4, 0, "", this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                                this._view1._addDataColumn(objectRowTotal2, rowChqStatusDate4, 1, totalStr, this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
                                this._view1._addDataColumn(objectRowTotal2, rowChqStatusDate4, 2, "", this._fontStandardBold, _cellAlign.Right, 0F, _columnBorder.None, _cellType.String);

                            }



                            #endregion
                        }
                    }
                }
            }

            #region GrandTotal
            // The grand count, type counts and amount are the T and R running totals added
            // together, so cheques with another doc_start are not included. For example, 4 T
            // cheques worth 10,000.00 and 1 R cheque worth 2,000.00 give 5 cheques and 12,000.00.
            int grandCount = totalCheckIn + totalCheckIn2;
            int grandIn = totalIn + totalIn2;
            int grandOut = totalOut + totalOut2;
            int grandDraf = totalDraf + totalDraf2;
            decimal grandAll = totalAll + totalAll2;
            // Per-type counts appear only when non-zero, as in the per-group line, and the amount
            // always uses two decimals.
            string grandTotalStr = "รวมทั้งสิ้น : " + grandCount.ToString() + " ฉบับ" +
                ((grandIn > 0) ? " เช็คในเขต " + grandIn.ToString() + " ฉบับ" : "") + ((grandOut > 0) ? " เช็คนอกเขต " + grandOut.ToString() + " ฉบับ" : "") +
                ((grandDraf > 0) ? " ดราฟต์ " + grandDraf.ToString() + " ฉบับ" : "") + " รวมมูลค่า " + grandAll.ToString("#,###,##0.00") + " บาท";
            // The grand total rows are added even when no date produced rows, in which case every
            // count and amount is 0.
            _objectListType rowChqStatusDate5 = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 2, true, _columnBorder.None);
            _view1._createEmtryColumn(objectRowTotal, rowChqStatusDate5);
            this._view1._addDataColumn(objectRowTotal, rowChqStatusDate5, 0, "", this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
            this._view1._addDataColumn(objectRowTotal, rowChqStatusDate5, 1, grandTotalStr, this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
            this._view1._addDataColumn(objectRowTotal, rowChqStatusDate5, 2, "", this._fontStandardBold, _cellAlign.Right, 0F, _columnBorder.None, _cellType.Number);
            this._view1._addDataColumn(objectRowTotal, rowChqStatusDate5, 3, "", this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);

            // The T grand breakdown repeats the per-group format using the first running set.
            grandTotalStr = String.Format("เช็ค T จำนวน  {0} ฉบับ มูลค่า " + totalAll.ToString("#,###,##0.00") + " บาท " +
                           " ในเขต (B) - {1} ฉบับ มูลค่า " + totalMoneyIn.ToString("#,###,##0.00") + " บาท " +
                           " นอกเขต(C) {2} ฉบับ มูลค่า " + totalMoneyOut.ToString("#,###,##0.00") + " บาท " +
                           " ดร๊าฟ - {3} ฉบับ มูลค่า " + totalMoneyD.ToString("#,###,##0.00") + " บาท "
                           , totalCheckIn, totalIn, totalOut, totalDraf);

            _objectListType rowChqStatusDate6 = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 2, true, _columnBorder.None);

            _view1._createEmtryColumn(objectRowTotal, rowChqStatusDate6);
            this._view1._addDataColumn(objectRowTotal2, rowChqStatusDate6, 0, "", this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
            this._view1._addDataColumn(objectRowTotal2, rowChqStatusDate6, 1, grandTotalStr, this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
            this._view1._addDataColumn(objectRowTotal2, rowChqStatusDate6, 2, "", this._fontStandardBold, _cellAlign.Right, 0F, _columnBorder.None, _cellType.String);

            // The R grand breakdown uses the second running set in the same format.
            grandTotalStr = String.Format("เช็ค R จำนวน  {0} ฉบับ มูลค่า " + totalAll2.ToString("#,###,##0.00") + " บาท " +
                           " ในเขต (B) - {1} ฉบับ มูลค่า " + totalMoneyIn2.ToString("#,###,##0.00") + " บาท " +
                           " นอกเขต(C) {2} ฉบับ มูลค่า " + totalMoneyOut2.ToString("#,###,##0.00") + " บาท " +
                           " ดร๊าฟ - {3} ฉบับ มูลค่า " + totalMoneyD2.ToString("#,###,##0.00") + " บาท "
                           , totalCheckIn2, totalIn2, totalOut2, totalDraf2);
            _objectListType rowChqStatusDate7 = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 2, true, _columnBorder.None);

            _view1._createEmtryColumn(objectRowTotal, rowChqStatusDate7);
            this._view1._addDataColumn(objectRowTotal2, rowChqStatusDate7, 0, "", this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
            this._view1._addDataColumn(objectRowTotal2, rowChqStatusDate7, 1, grandTotalStr, this._fontStandardBold, _cellAlign.Left, 0F, _columnBorder.None, _cellType.String);
            this._view1._addDataColumn(objectRowTotal2, rowChqStatusDate7, 2, "", this._fontStandardBold, _cellAlign.Right, 0F, _columnBorder.None, _cellType.String);
            #endregion
        }

    }
}
