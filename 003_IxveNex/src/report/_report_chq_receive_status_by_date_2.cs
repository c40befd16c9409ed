/*
 * Builds a landscape report of received cheques, grouped by the status each cheque held on a
 * chosen date, with totals per status, T and R sub-totals and grand totals. _showConditon shows a
 * condition form and, on OK, asks the view to build the report. _loadDataByThread turns the form
 * values into one WHERE clause and runs it twice over the same chain of common table expressions:
 * once for detail rows and once for the distinct statuses. It reports the outcome through
 * _view1._loadDataByThreadSuccess. _getDataObject walks the status table, takes the matching
 * detail rows from the cheque table and writes them into the row templates that _getDetailObject
 * created, so template column order and data column indexes must stay in step.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

using MyLib;
using SMLReport._report;
namespace IxveNex.report
{
    /// <summary>
    /// Subclass of _viewReport that supplies its condition dialog, data load and row layout through
    /// overrides; every row it produces is added through _view1.
    /// </summary>
    public class _report_chq_receive_status_by_date_2 : _viewReport
    {
        /// <summary>
        /// Created on first use in _showConditon and kept, so later runs show the same form
        /// instance. _loadDataByThread reads every filter from its _screen, so it must be set
        /// before data is loaded.
        /// </summary>
        _conditionReportChqReceivedByStatusForm _condition = null;
        /// <summary>
        /// Filled by the second query in _loadDataByThread with one row per distinct status and its
        /// label; _getDataObject uses it to decide which status groups to print.
        /// </summary>
        DataTable _chqStatusDatatable;
        /// <summary>
        /// Detail rows from the first query; _getDataObject filters it by status for each group and
        /// by doc_start for the T and R sub-totals.
        /// </summary>
        DataTable _chqDataTable;

        /// <summary>
        /// Row templates built in _getDetailObject: status heading, cheque detail, a total with
        /// three amount columns and a text-only total. _getDataObject fills data rows against them
        /// by column index.
        /// </summary>
        _objectListType objectRowChqStatus;
        _objectListType objectRowCheque;
        _objectListType objectRowTotal;
        _objectListType objectRowTotal2;
        /// <summary>
        /// Bold variant of the view's standard font, used for every total line.
        /// </summary>
        private Font _fontStandardBold;

        /// <summary>
        /// Used both as the view's report name and as the title passed to the condition form.
        /// </summary>
        string reportName = "รายงานรายละเอียดเช็ครับ-ตามวันที่-ตามสถานะเช็ค";
        /// <summary>
        /// Sets the report name and header font and switches the page setup to landscape before any
        /// condition is asked.
        /// </summary>
        public _report_chq_receive_status_by_date_2()
        {
            _reportName=reportName;
            _view1._fontHeader1 = new Font("Angsana New", 14, FontStyle.Bold);
            _view1._pageSetupDialog.PageSettings.Landscape = true;
            _fontStandardBold = new Font(_view1._fontStandard, FontStyle.Bold);
        }

        /// <summary>
        /// Shows the condition form and rebuilds the report only when it closes with OK.
        /// </summary>
        protected override void _showConditon()
        {
            // The form is built only once; later calls reuse the same instance.
            if (_condition == null)
            {
                _condition = new _conditionReportChqReceivedByStatusForm(reportName);
            }
            _condition.ShowDialog(_myGlobal._mainForm);
            // Any result other than OK leaves _conditionText and the last built report as they
            // were.
            if (_condition.DialogResult == DialogResult.OK)
            {
                _conditionText = _condition.getConditionText();
                _view1._buildReport(_reportType.viewBuildReport);
            }
        }//protectedvoid_showConditon(){

        /// <summary>
        /// Builds the SQL from the condition screen and loads both tables. It reads
        /// _condition._screen directly, so _showConditon must have created the form first.
        /// </summary>
        protected override void _loadDataByThread()
        {
            try
            {
                // Read with _getDataStr rather than the query form because the text is parsed into
                // a list below, and its items are quoted there.
                string chqNumberList = _condition._screen._getDataStr("pass_book_code");

                // _getDataStrQuery gives text that is pasted straight into the SQL; the checks
                // below treat the text "null" as an unset date.
                string atDate = _condition._screen._getDataStrQuery(_g.d.resource_report._at_date);
                string cqReceiveDateFrom = _condition._screen._getDataStrQuery(_g.d.resource_report._from_receive_date);
                string cqReceiveDateTo = _condition._screen._getDataStrQuery(_g.d.resource_report._to_receive_date);
                string dateFrom = _condition._screen._getDataStrQuery(_g.d.resource_report._from_date);
                string dateTo = _condition._screen._getDataStrQuery(_g.d.resource_report._to_date);
                // Both choices come back as numbers; 0 means no filter, since only values above 0
                // add a clause further down.
                int chqStatus = _myGlobal._intPhase(_condition._screen._getDataNumber("chq_status").ToString());
                int chqType = _myGlobal._intPhase(_condition._screen._getDataNumber("chq_type").ToString());
                // Used further down as a prefix of doc_ref; an empty value adds no clause.
                string docFormatCode = _condition._screen._getDataStr("doc_format_code");

                StringBuilder whereCmd = new StringBuilder();
                // This clause is always present and selects the movement whose period covers the
                // at date: it started on or before that date and the next movement came after
                // it. Every later condition is joined with AND, so whereCmd is never empty
                // after this line and the length checks below always add the AND.
                whereCmd.Append(" (n_date > " + atDate + " and doc_date <= " + atDate + " ) and status not in (7,8) ");
                // Only the from date is checked for "null". A from date given without a to date
                // gives a range open at its end.
                if (cqReceiveDateFrom != "null")
                {
                    whereCmd.Append(" AND ");
                    whereCmd.Append(" chq_get_date between "+cqReceiveDateFrom+" and "+((cqReceiveDateTo != "null") ? cqReceiveDateTo : "date '9999-12-31'")+" ");
                }
                // This range is the due date range of the condition screen and filters
                // chq_due_date, beside the receive-date range on chq_get_date.
                if (dateFrom != "null")
                {
                    if (whereCmd.Length > 0)
                        whereCmd.Append(" AND ");
                    // Both due-date bounds are inclusive, as with any SQL between.
                    whereCmd.Append(" chq_due_date between " + dateFrom + " and " + dateTo + " ");
                }

                // The list is comma separated. An item such as "A:B" becomes a between range and
                // any other item is an exact match. Example: "100,200:250" gives ((pass_book_code
                // between '200' and '250') OR pass_book_code in ('100')). Single quotes are
                // doubled so that a code cannot end the literal.
                if (chqNumberList.Length > 0)
                {
                    StringBuilder chqNumberString = new StringBuilder();
                    StringBuilder rangeChqString = new StringBuilder();
                    // Items are not trimmed, so "100, 200" compares pass_book_code against ' 200'
                    // with its leading space.
                    foreach (string code in chqNumberList.Split(','))
                    {
                        if (code.IndexOf(":") != -1)
                        {
                            // Only the first two parts are used, so "A:B:C" becomes a range from A
                            // to B.
                            string[] codeRange = code.Split(':');
                            if (codeRange.Length > 1)
                            {
                                // Several ranges are joined with OR, so a code has to lie in
                                // one of the ranges given.
                                if (rangeChqString.Length > 0)
                                    rangeChqString.Append(" OR ");
                                rangeChqString.Append(" ( pass_book_code between '" + codeRange[0].Replace("'", "''") + "' and '" + codeRange[1].Replace("'", "''") + "')"); 
                            }
                            else
                            {
                                if (chqNumberString.Length > 0)
                                    chqNumberString.Append(",");
                                chqNumberString.Append("'" + code.Replace("'", "''") + "'");
                            }
                        }
                        else
                        {
                            if (chqNumberString.Length > 0)
                                chqNumberString.Append(",");
                            chqNumberString.Append("'" + code.Replace("'", "''") + "'");
                        }
                    }//foreach
                    // All exact codes go into a single IN list, joined to the ranges with OR, so a
                    // cheque passes if it matches either part.
                    if (chqNumberString.Length > 0)
                    {
                        if (rangeChqString.Length > 0)
                            rangeChqString.Append(" OR ");
                        rangeChqString.Append(" pass_book_code in (" + chqNumberString + ") ");
                    }
                    if (rangeChqString.Length > 0)
                    {
                        if (whereCmd.Length > 0)
                            whereCmd.Append(" AND ");
                        // The outer parentheses keep the OR terms together so they do not loosen
                        // the AND chain around them.
                        whereCmd.Append(" (" + rangeChqString.ToString() + ") ");
                    }
                }

                if (docFormatCode.Length > 0)
                {
                    if (whereCmd.Length > 0)
                    whereCmd.Append(" AND ");
                    // Only single quotes are escaped, so a % or _ in the entered code still acts
                    // as a LIKE wildcard; "IV" matches any doc_ref that starts with IV.
                    whereCmd.Append(" doc_ref like '" + docFormatCode.Replace("'", "''") + "%' ");
                }

                if (chqStatus > 0)
                {

                    string chqStatusCode = "";
                    // Maps the screen choice to the stored status: 1 to 5 become 0 to 4 and 6
                    // becomes 8. For example, choice 3 gives status = 2.
                    switch (chqStatus)
                    {
                        case 1:
                            chqStatusCode = "0";
                            break;
                        case 2:
                            chqStatusCode = "1";
                            break;
                        case 3:
                            chqStatusCode = "2";
                            break;
                        case 4:
                            chqStatusCode = "3";
                            break;
                        case 5:
                            chqStatusCode = "4";
                            break;
                        case 6:
                            chqStatusCode = "8";
                            break;
                    }

                    if (whereCmd.Length > 0)
                        whereCmd.Append(" AND ");
                    whereCmd.Append(" status = " + chqStatusCode + " ");
                }

                if (chqType > 0)
                {
                    if (whereCmd.Length > 0)
                        whereCmd.Append(" AND ");
                    // The screen value is one above the stored code: chqType 1 gives external_chq
                    // = 0, 2 gives 1, 3 gives 2.
                    int type = chqType - 1;
                    whereCmd.Append(" external_chq = " + type.ToString() + " ");
                }

                StringBuilder commandBuilder = new StringBuilder();
                // chq_in collects the receipt of each cheque from two sources, both given status
                // 0: cb_trans_detail rows that pass the flags in its where, and ic_trans_detail
                // rows with trans_flag 405 and last_status 0.
                commandBuilder.Append(" WITH chq_in as ( ");
                commandBuilder.Append(" select doc_date, 0 as chq_status, trans_number as chq_number, chq_due_date, doc_no, ap_ar_code as cust_code ");
                commandBuilder.Append(" , bank_code ");
                // cb_trans_detail rows carry no cost here, so sum_of_cost is 0 and the remaining
                // amount sum_amount_2 equals sum_amount.
                commandBuilder.Append(" , bank_branch, sum_amount, 0 as sum_of_cost, sum_amount as sum_amount_2 ");
                // sale_code comes from ap_ar_trans when trans_flag is 239 or 250 and from ic_trans
                // otherwise, each matched on doc_no and trans_flag.
                commandBuilder.Append(" , case when cb_trans_detail.trans_flag in (239, 250) ");
                commandBuilder.Append(" then (select sale_code from ap_ar_trans where ap_ar_trans.doc_no = cb_trans_detail.doc_no and ap_ar_trans.trans_flag = cb_trans_detail.trans_flag) ");
                commandBuilder.Append(" else (select sale_code from ic_trans where ic_trans.doc_no = cb_trans_detail.doc_no and ic_trans.trans_flag = cb_trans_detail.trans_flag)   end as sale_code ");
                commandBuilder.Append(" , external_chq ");
                // This case lists only 239, so a 250 row takes its doc_format_code from ic_trans
                // while its sale_code came from ap_ar_trans.
                commandBuilder.Append(" , case when cb_trans_detail.trans_flag in (239) ");
                commandBuilder.Append(" then (select doc_format_code from ap_ar_trans where ap_ar_trans.doc_no = cb_trans_detail.doc_no and ap_ar_trans.trans_flag = cb_trans_detail.trans_flag) ");
                commandBuilder.Append(" else (select doc_format_code from ic_trans where ic_trans.doc_no = cb_trans_detail.doc_no and ic_trans.trans_flag = cb_trans_detail.trans_flag) ");
                commandBuilder.Append(" end as doc_format_code ");
                commandBuilder.Append(" from cb_trans_detail where status = 0 and doc_type = 2 and chq_on_hand = 0 and trans_number_type = 1 ");
                commandBuilder.Append(" union all ");
                // In the ic_trans_detail source the cheque number is item_code, the due date is
                // due_date, and item_type is returned as external_chq.
                commandBuilder.Append(" select doc_date, 0 as chq_status, item_code as chq_number, due_date as chq_due_date, doc_no, cust_code ");
                commandBuilder.Append(" , bank_name as bank_code ");
                commandBuilder.Append(" , bank_branch, sum_amount, sum_of_cost, sum_amount_2 ");
                commandBuilder.Append(" , sale_code ");
                commandBuilder.Append(" , item_type as external_chq ");
                commandBuilder.Append(" , (select doc_format_code from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as doc_format_code ");
                commandBuilder.Append(" from ic_trans_detail where trans_flag = 405 and last_status = 0 ");
                commandBuilder.Append(" ) ");
                // chq_movement lists later movements of a cheque, joined back to cb_chq_list for
                // its receive date, due date, customer, person and external_chq.
                commandBuilder.Append(" , chq_movement as ( ");
                commandBuilder.Append(" select ");


                commandBuilder.Append(" cb_chq_list.chq_get_date ");
                commandBuilder.Append(" , ic_trans_detail.doc_date ");
                // trans_flag 410, 411, 412, 413 and 416 map to statuses 1, 2, 3, 4 and 7. Rows
                // with flag 418 get status 8 from the second select below.
                commandBuilder.Append(" , case ");
                commandBuilder.Append(" when ic_trans_detail.trans_flag = 410 then 1 ");
                commandBuilder.Append(" when ic_trans_detail.trans_flag = 411 then 2 ");
                commandBuilder.Append(" when ic_trans_detail.trans_flag = 412 then 3 ");
                commandBuilder.Append(" when ic_trans_detail.trans_flag = 413 then 4 ");
                commandBuilder.Append(" when ic_trans_detail.trans_flag = 416 then 7 ");
                commandBuilder.Append(" when ic_trans_detail.trans_flag = 418 then 8 ");
                commandBuilder.Append(" else -1 end as chq_status");
                commandBuilder.Append(" , ic_trans_detail.chq_number ");
                commandBuilder.Append(" , cb_chq_list.chq_due_date ");
                commandBuilder.Append(" , ic_trans_detail.doc_no , cb_chq_list.ap_ar_code as cust_code ");
                commandBuilder.Append(" , ic_trans_detail.bank_name as bank_code ");
                commandBuilder.Append(" , ic_trans_detail.bank_branch ");
                commandBuilder.Append(" , ic_trans_detail.sum_amount");
                commandBuilder.Append(" , ic_trans_detail.sum_of_cost, ic_trans_detail.sum_amount_2"); 
                commandBuilder.Append(" , cb_chq_list.person_code as sale_code ");
                // Only flags 410 to 412 carry a pass_book_code, taken from item_code. Other
                // movements, like the chq_in rows, give '' and so never match a pass_book_code
                // filter.
                commandBuilder.Append(" , case when ic_trans_detail.trans_flag in (410,411,412) then ic_trans_detail.item_code else '' end as pass_book_code ");
                commandBuilder.Append(" , cb_chq_list.doc_ref ");
                commandBuilder.Append(" , cb_chq_list.external_chq ");
                commandBuilder.Append(" , (select doc_format_code from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as doc_format_code ");
                commandBuilder.Append(" from ic_trans_detail join cb_chq_list on ");
                // The join uses both cheque number and doc_ref, so the same cheque number under
                // another reference stays a separate cheque.
                commandBuilder.Append(" cb_chq_list.chq_number = ic_trans_detail.chq_number  and cb_chq_list.doc_ref = ic_trans_detail.doc_ref ");
                commandBuilder.Append(" where ic_trans_detail.trans_flag in (410, 411, 412, 413, 416) and last_status = 0 ");
                commandBuilder.Append(" union all ");

                // Second part, for trans_flag 418 with status 8. Here the cheque number is read
                // from item_code and joined to cb_chq_list on it, not on chq_number.
                commandBuilder.Append(" select ");
                commandBuilder.Append(" cb_chq_list.chq_get_date ");
                commandBuilder.Append(" , ic_trans_detail.doc_date ");
                commandBuilder.Append(" , 8 as chq_status");
                commandBuilder.Append(" , ic_trans_detail.item_code as chq_number ");
                commandBuilder.Append(" , cb_chq_list.chq_due_date ");
                commandBuilder.Append(" , ic_trans_detail.doc_no ").Append(" , cb_chq_list.ap_ar_code as cust_code ").Append(" , ic_trans_detail.bank_name as bank_code ");
                commandBuilder.Append(" , ic_trans_detail.bank_branch ");
                commandBuilder.Append(" , ic_trans_detail.sum_amount ");
                commandBuilder.Append(" , ic_trans_detail.sum_of_cost ");
                commandBuilder.Append(" , ic_trans_detail.sum_amount_2 ");
                commandBuilder.Append(" , cb_chq_list.person_code as sale_code ");
                commandBuilder.Append(" , '' as pass_book_code, cb_chq_list.doc_ref, cb_chq_list.external_chq ");
                commandBuilder.Append(" , (select doc_format_code from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as doc_format_code ");
                commandBuilder.Append(" from ic_trans_detail join cb_chq_list ");
                commandBuilder.Append(" on cb_chq_list.chq_number = ic_trans_detail.item_code  and cb_chq_list.doc_ref = ic_trans_detail.doc_ref ");
                commandBuilder.Append(" where ic_trans_detail.trans_flag in (418) and last_status = 0 ");

                commandBuilder.Append(" ) ");
                commandBuilder.Append(", chq_transaction as ( ");
                commandBuilder.Append(" select");
                commandBuilder.Append(" chq_get_date, doc_date, status, chq_number, chq_due_date, doc_no, cust_code");
                // Customer name is looked up per row; a cust_code with no ar_customer row gives a
                // null name.
                commandBuilder.Append(" , (select ar_customer.name_1 from ar_customer where ar_customer.code = chq_trans.cust_code) as  cust_name");
                // limit 1 keeps the bank lookup to one row if a code appears more than once.
                commandBuilder.Append(" , bank_code , (select erp_bank.name_1 from erp_bank where erp_bank.code = chq_trans.bank_code limit 1) as bank_name");
                // The branch name falls back to the raw branch code when no erp_bank_branch row
                // matches both bank and branch. amount, remark and the other aliases here are the
                // names that the outer select and _getDataObject read.
                commandBuilder.Append(" , coalesce((select erp_bank_branch.name_1 from erp_bank_branch where erp_bank_branch.code = chq_trans.bank_branch and erp_bank_branch.bank_code = chq_trans.bank_code limit 1), chq_trans.bank_branch) as  bank_branch , sum_amount as amount, sum_of_cost, sum_amount_2 , sale_code as remark, pass_book_code, doc_ref, external_chq");
                // Labels cover statuses 0 to 7; status 8 and any other value get ''.
                commandBuilder.Append(" , (case ");
                commandBuilder.Append(" when(status = 0) then 'เช็คในมือ' ");
                commandBuilder.Append(" when(status = 1) then 'เช็คนำฝาก' ");
                commandBuilder.Append(" when(status = 2) then 'เช็คผ่าน' ");
                commandBuilder.Append(" when(status = 3) then 'เช็ครับคืน' ");
                commandBuilder.Append(" when(status = 4) then 'เช็คยกเลิก' ");
                commandBuilder.Append(" when(status = 5) then 'เช็คขายลด' ");
                commandBuilder.Append(" when(status = 6) then 'เช็คคืนนำเข้าใหม่' " );
                commandBuilder.Append("  when(status = 7) then 'เช็คเปลี่ยน' ");
                commandBuilder.Append(" else '' ");
                commandBuilder.Append(" end ) ");
                commandBuilder.Append("as status_text ");
                // doc_start is form_code_5 of the row's document format; _getDataObject splits its
                // sub-totals on the values 'T' and 'R'.
                commandBuilder.Append(" , (select form_code_5 from erp_doc_format where erp_doc_format.code = doc_format_code) as doc_start ");
                // n_date is the doc_date of the next movement of the same cheque (same chq_number
                // and doc_ref, ordered by status), or 9999-12-31 when there is none. Each row is
                // therefore the state the cheque was in from doc_date up to n_date, which lets the
                // at-date filter pick one state per cheque.
                commandBuilder.Append(" , coalesce(LEAD (doc_date, 1) over ( partition by chq_number, doc_ref order by status), date '9999-12-31') as n_date ");

                commandBuilder.Append(" from ( ");
                // chq_in has no separate receive date or reference, so its doc_date is used as
                // chq_get_date and its doc_no as doc_ref. That doc_ref puts the receipt row in the
                // same LEAD partition as movement rows whose cb_chq_list.doc_ref equals the
                // receipt doc_no.
                commandBuilder.Append(" select doc_date as chq_get_date, doc_date, chq_status as status, chq_number, chq_due_date, doc_no, cust_code, bank_code, bank_branch, sum_amount, sum_of_cost, sum_amount_2");
                commandBuilder.Append(" , sale_code ");
                commandBuilder.Append(" , '' as pass_book_code ");
                commandBuilder.Append(" , doc_no as doc_ref ");
                commandBuilder.Append(" , external_chq, doc_format_code ");
                commandBuilder.Append(" from chq_in ");
                commandBuilder.Append(" union all ");
                // Movement rows pass their own chq_get_date, pass_book_code and doc_ref from
                // chq_movement.
                commandBuilder.Append(" select chq_get_date, doc_date, chq_status as status, chq_number, chq_due_date, doc_no, cust_code, bank_code, bank_branch, sum_amount, sum_of_cost, sum_amount_2");
                commandBuilder.Append(" , sale_code ");
                commandBuilder.Append(" , pass_book_code ");
                commandBuilder.Append(" , doc_ref ");
                commandBuilder.Append(" , external_chq, doc_format_code ");
                commandBuilder.Append(" from chq_movement ");
                // Statuses 7 and 8 are dropped from the listing by the outer filter (whereCmd),
                // so their rows still take part in the LEAD above. They can therefore end the
                // period of an earlier status without being shown themselves.
                commandBuilder.Append(" ) as chq_trans ");
                commandBuilder.Append(" order by status, chq_number");
                commandBuilder.Append(" ) ");

                // The detail query adds the outer select to the shared CTE text. The at-date and
                // other filters act at this outer level, after n_date has been computed over every
                // row.
                string dataCommandText = commandBuilder.ToString() + " select chq_get_date, doc_date" +
                    ", status, chq_number" +
                    ", chq_due_date, doc_no, cust_code" +
                    ", cust_name, bank_code, bank_name" +
                    ", bank_branch, amount, sum_of_cost, sum_amount_2 " +
                    ", remark, pass_book_code, doc_ref, external_chq" +
                    ", status_text, doc_start, n_date" +
                    "  from chq_transaction as t ";
                // whereCmd always starts with the at-date clause, so a where is always added here.
                string dataCommandwhereText = whereCmd.Length == 0 ? "" : " where " + whereCmd.ToString();
                dataCommandText = dataCommandText + dataCommandwhereText;

                // The status query reuses the same CTE text and where. It therefore returns each
                // status, with its label, that has at least one row passing the filters.
                string statusCommandText = commandBuilder.ToString() + "select";
                statusCommandText = statusCommandText + " distinct status, status_text  from chq_transaction as t ";
                string statusCommandWhereText = whereCmd.Length == 0 ? "" : " where " + whereCmd.ToString();
                statusCommandText = statusCommandText + statusCommandWhereText;

                MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
                // The two queries run one after the other, and each evaluates the whole CTE chain;
                // only the first result table of each is kept.
                _chqDataTable = _myFrameWork._queryStream(MyLib._myGlobal._databaseName, dataCommandText.ToString()).Tables[0];
                _chqStatusDatatable = _myFrameWork._queryStream(MyLib._myGlobal._databaseName, statusCommandText.ToString()).Tables[0];
            }
            catch (Exception ex)
            {
                // Any failure while building or running the queries is shown in a message box and
                // flagged as an unsuccessful load; the return skips the success flag below.
                MessageBox.Show(ex.Message);
                this._view1._loadDataByThreadSuccess = false;
                return;
            }
            this._view1._loadDataByThreadSuccess = true;
        }

        /// <summary>
        /// Defines the row templates; the column indexes used in _getDataObject depend on the order
        /// of the columns added here.
        /// </summary>
        protected override bool _getDetailObject()
        {
            // Status heading template: one left-aligned column of width 100.
            objectRowChqStatus = _view1._addObject(_view1._objectList, _objectType.row, true, 0, true, _columnBorder.none);
            _view1._addColumn(objectRowChqStatus, 100, true, _columnBorder.none, _columnBorder.none, "", "สถานะเช็ค", "", _cellAlign.left);

            // Detail template with thirteen columns, bordered top and bottom. In index order 0 to
            // 12 they are: type mark, cheque number, due date, doc_ref, customer code, customer
            // name, bank code, bank name, branch, amount, cost, remaining and sales person.
            objectRowCheque = _view1._addObject(_view1._objectList, _objectType.row, true, 0, true, _columnBorder.topBottom);
            _view1._addColumn(objectRowCheque, 3, true, _columnBorder.none, _columnBorder.none, "", "", "", _cellAlign.left);
            _view1._addColumn(objectRowCheque, 6, true, _columnBorder.none, _columnBorder.none, "", "เลขที่เช็ค", "", _cellAlign.left);
            _view1._addColumn(objectRowCheque, 9, true, _columnBorder.none, _columnBorder.none, "", "วันที่ครบกำหนด", "", _cellAlign.left);
            _view1._addColumn(objectRowCheque, 10, true, _columnBorder.none, _columnBorder.none, "", "เลขที่เอกสาร", "", _cellAlign.left);
            _view1._addColumn(objectRowCheque, 6, true, _columnBorder.none, _columnBorder.none, "", "รหัสลูกหนี้", "", _cellAlign.left);
            _view1._addColumn(objectRowCheque, 12, true, _columnBorder.none, _columnBorder.none, "", "ชื่อลูกหนี้", "", _cellAlign.left);
            _view1._addColumn(objectRowCheque, 6, true, _columnBorder.none, _columnBorder.none, "", "B", "", _cellAlign.left);
            _view1._addColumn(objectRowCheque, 8, true, _columnBorder.none, _columnBorder.none, "", "ธนาคาร", "", _cellAlign.left);
            _view1._addColumn(objectRowCheque, 8, true, _columnBorder.none, _columnBorder.none, "", "สาขา", "", _cellAlign.left);
            _view1._addColumn(objectRowCheque, 8, true, _columnBorder.none, _columnBorder.none, "", "จำนวนเงิน", "", _cellAlign.right);
            _view1._addColumn(objectRowCheque, 8, true, _columnBorder.none, _columnBorder.none, "", "ค่าใช้จ่าย", "", _cellAlign.right);
            _view1._addColumn(objectRowCheque, 8, true, _columnBorder.none, _columnBorder.none, "", "คงเหลือ", "", _cellAlign.right);
            _view1._addColumn(objectRowCheque, 6, true, _columnBorder.none, _columnBorder.none, "", "พนักงานขาย", "", _cellAlign.left);

            // Template for status and grand totals: a label span of 1 plus 65, three right-aligned
            // amount columns of 8 and a closing 6, 96 in all.
            objectRowTotal = _view1._addObject(_view1._objectList, _objectType.row, true, 2, true, _columnBorder.none);
            objectRowTotal._show = false;
            _view1._addColumn(objectRowTotal, 1, true, _columnBorder.none, _columnBorder.none, "", "", "", _cellAlign.left);
            _view1._addColumn(objectRowTotal, 65, true, _columnBorder.none, _columnBorder.none, "", "", "", _cellAlign.left);
            _view1._addColumn(objectRowTotal, 8, true, _columnBorder.none, _columnBorder.none, "", "", "", _cellAlign.right);
            _view1._addColumn(objectRowTotal, 8, true, _columnBorder.none, _columnBorder.none, "", "", "", _cellAlign.right);
            _view1._addColumn(objectRowTotal, 8, true, _columnBorder.none, _columnBorder.none, "", "", "", _cellAlign.right);
            _view1._addColumn(objectRowTotal, 6, true, _columnBorder.none, _columnBorder.none, "", "", "", _cellAlign.left);

            // Text-only total template (1 + 89 + 6), used for the T and R lines.
            objectRowTotal2 = _view1._addObject(_view1._objectList, _objectType.row, true, 2, true, _columnBorder.none);
            objectRowTotal2._show = false;
            _view1._addColumn(objectRowTotal2, 1, true, _columnBorder.none, _columnBorder.none, "", "", "", _cellAlign.left);
            _view1._addColumn(objectRowTotal2, 89, true, _columnBorder.none, _columnBorder.none, "", "", "", _cellAlign.left);
            _view1._addColumn(objectRowTotal2, 6, true, _columnBorder.none, _columnBorder.none, "", "", "", _cellAlign.left);

            return true;
        }//protectedbool_getDetailObject(){

        /// <summary>
        /// Writes the data rows. For each status it writes a heading, one row per cheque, a status
        /// total, and T and R sub-totals when present. Grand totals follow after all statuses.
        /// </summary>
        protected override void _getDataObject()
        {
            //รวม
            int sumChqIn = 0, sumChqInext = 0, sumChqInO = 0, sumChqInD = 0;
            // With the counts above, these gather doc_start T rows over all statuses: the plain
            // names hold (B), the O names hold (C), the D names hold (D), and the ext names hold
            // all three.
            decimal sumChqInAmount = 0;
            decimal sumChqInextAmount = 0;
            decimal sumChqInOAmount = 0;
            decimal sumChqInDAmount = 0;

            // Same set for doc_start R rows; Red and Redamount hold the (D) type.
            int sumChqRe = 0, sumChqReext = 0, sumChqReO = 0, sumChqRed = 0;
            decimal sumChqReamount = 0;
            decimal sumChqReOamount = 0;
            decimal sumChqRedamount = 0;
            decimal sumChqReextamount = 0;

            // One group per distinct status, in the order the status query returned them.
            foreach (DataRow chqStatusCol in _chqStatusDatatable.Select())
            {
                string chqStatus = chqStatusCol["status"].ToString();
                string chqStatusText = chqStatusCol["status_text"].ToString();

                // The status list comes from a separate query, so no rows may match here; the
                // group is then skipped with no heading or totals.
                DataRow[] chqDetailCol = _chqDataTable.Select(" status = '" + chqStatus + "' ");
                
                if (chqDetailCol.Length == 0)
                    continue;
                // Heading row with the status label in its single column.
                _objectListType objectRowContainerData = _view1._addObject(_view1._objectDataList, _objectType.row, true, 0, true, _columnBorder.none);
                _view1._createEmtryColumn(objectRowChqStatus, objectRowContainerData);
                _view1._addDataColumn(objectRowChqStatus, objectRowContainerData, 0, chqStatusText, _view1._fontStandard, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);

                int i;
                // Per-status sums of amount, cost and remaining, plus counts per type: ii5 for
                // (B), ii6 for (C) and ii7 for (D).
                decimal sumAmount = 0;
                decimal sumCost = 0;
                decimal sumBalance = 0;

                int ii5 = 0;
                int ii6 = 0;
                int ii7 = 0;
                for (i = 0; i < chqDetailCol.Length; i++)
                {
                    _objectListType objectRowData = _view1._addObject(_view1._objectDataList, _objectType.row, true, 0, true, _columnBorder.none);

                    // docNo holds the cheque number, which is shown in column 1.
                    string docNo = chqDetailCol[i]["chq_number"].ToString();
                    // The due date is parsed from the query text and shown as dd/MM/yyyy.
                    string dueDate = _myGlobal._convertDateFromQuery(chqDetailCol[i]["chq_due_date"].ToString()).ToString("dd/MM/yyyy");

                    string docRef = chqDetailCol[i]["doc_ref"].ToString();
                    string custCode = chqDetailCol[i]["cust_code"].ToString();
                    string custName = chqDetailCol[i]["cust_name"].ToString();
                    string bankCode = chqDetailCol[i]["bank_code"].ToString();
                    string bankName = chqDetailCol[i]["bank_name"].ToString();
                    string bankBranch = chqDetailCol[i]["bank_branch"].ToString();

                    // Display strings use the pattern #,###,##0.00, so 1234.5 shows as 1,234.50;
                    // the sums below add the parsed values, not these strings.
                    string amount = _myGlobal._decimalPhase(chqDetailCol[i]["amount"].ToString()).ToString("#,###,##0.00");
                    string cost = _myGlobal._decimalPhase(chqDetailCol[i]["sum_of_cost"].ToString()).ToString("#,###,##0.00");
                    string recived = _myGlobal._decimalPhase(chqDetailCol[i]["sum_amount_2"].ToString()).ToString("#,###,##0.00");
                    // remark carries the sale_code or person_code chosen in the query and fills
                    // the sales person column.
                    string person = chqDetailCol[i]["remark"].ToString();
                    string docType = chqDetailCol[i]["doc_start"].ToString();


                    sumAmount = sumAmount + _myGlobal._decimalPhase(chqDetailCol[i]["amount"].ToString());
                    sumCost = sumCost + _myGlobal._decimalPhase(chqDetailCol[i]["sum_of_cost"].ToString());
                    sumBalance = sumBalance + _myGlobal._decimalPhase(chqDetailCol[i]["sum_amount_2"].ToString());

                    // external_chq 1 is marked (C), 2 is marked (D), and any other value, 0
                    // included, falls to (B).
                    int ext = _myGlobal._intPhase(chqDetailCol[i]["external_chq"].ToString());
                    string extCode = "";
                    if (ext == 1)
                    {
                        extCode = "(C)";
                        ii6++;
                    }
                    else if (ext == 2)
                    {
                        extCode = "(D)";
                        ii7++;
                    }
                    else
                    {
                        extCode = "(B)";
                        ii5++;
                    }

                    // Empty cells are created first, then each is filled by index. The customer,
                    // bank name, branch and person cells use the overload that takes a colour and
                    // an extra true flag.
                    _view1._createEmtryColumn(objectRowCheque, objectRowData);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 0, extCode, _view1._fontStandard, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 1, docNo, _view1._fontStandard, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 2, dueDate, _view1._fontStandard, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 3, docRef, _view1._fontStandard, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 4, custCode, _view1._fontStandard, _cellAlign.left, 0, _columnBorder.none, _cellType.normal, Color.Black, true);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 5, custName, _view1._fontStandard, _cellAlign.left, 0, _columnBorder.none, _cellType.normal, Color.Black, true);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 6, bankCode, _view1._fontStandard, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 7, bankName, _view1._fontStandard, _cellAlign.left, 0, _columnBorder.none, _cellType.normal, Color.Black, true);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 8, bankBranch, _view1._fontStandard, _cellAlign.left, 0, _columnBorder.none, _cellType.normal, Color.Black, true);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 9, amount, _view1._fontStandard, _cellAlign.right, 0, _columnBorder.none, _cellType.normal);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 10, cost, _view1._fontStandard, _cellAlign.right, 0, _columnBorder.none, _cellType.normal);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 11, recived, _view1._fontStandard, _cellAlign.right, 0, _columnBorder.none, _cellType.normal);
                    _view1._addDataColumn(objectRowCheque, objectRowData, 12, person, _view1._fontStandard, _cellAlign.left, 0, _columnBorder.none, _cellType.normal, Color.Black, true);
                }
                // Built before the T and R blocks reset ii5 to ii7. Types with a zero count are
                // left out: for 4 cheques of which 3 are (B) and 1 is (D), the text has the total
                // 4, a (B) part with 3 and a (D) part with 1, and no (C) part.
                string chqSumTotalText = "รวม : " + chqStatusText + " " + chqDetailCol.Length.ToString() + " ฉบับ" + (ii5>0? " เช็คในเขต " + ii5.ToString() + " ฉบับ" : "")+ (ii6>0? " เช็คนอกเขต " + ii6.ToString() + " ฉบับ" : "") + (ii7>0? " ดราฟต์ "+ ii7.ToString()+" ฉบับ" : "");
                // Status sums use the company's amount decimal setting, unlike the fixed two-place
                // pattern of the detail cells.
                string sumAmountStringValue = _myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, sumAmount);
                _objectListType objectRowData2 = _view1._addObject(_view1._objectDataList, _objectType.row, true, 2, true, _columnBorder.none);
                _view1._createEmtryColumn(objectRowTotal, objectRowData2);
                _view1._addDataColumn(objectRowTotal, objectRowData2, 0, "", _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
                _view1._addDataColumn(objectRowTotal, objectRowData2, 1, chqSumTotalText, _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
                _view1._addDataColumn(objectRowTotal, objectRowData2, 2, sumAmountStringValue, _fontStandardBold, _cellAlign.right, 0, _columnBorder.none, _cellType.underline);
                _view1._addDataColumn(objectRowTotal, objectRowData2, 3, _myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, sumCost), _fontStandardBold, _cellAlign.right, 0, _columnBorder.none, _cellType.underline);
                _view1._addDataColumn(objectRowTotal, objectRowData2, 4, _myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, sumBalance), _fontStandardBold, _cellAlign.right, 0, _columnBorder.none, _cellType.underline);

                _view1._addDataColumn(objectRowTotal, objectRowData2, 5, "", _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);

                // T sub-total for this status, taken from the detail rows of this status whose
                // doc_start is 'T'.
                DataRow[] chqTColumn = _chqDataTable.Select(" status = '" + chqStatus + "' AND doc_start = 'T' ");

                if (chqTColumn.Length != 0)
                {
                    // Counters are reset because the status loop above left its own counts in
                    // them.
                    ii5 = 0; ii6 = 0; ii7 = 0;
                    decimal sumType5Amount = 0;
                    decimal sumType6Amount = 0;
                    decimal sumType7Amount = 0;
                    decimal sumChqAmount = 0;
                    // Example: three T rows with external_chq 0, 1 and 2 and amounts 1000, 500 and
                    // 200 give ii5 = ii6 = ii7 = 1 and sumChqAmount = 1700.
                    for (i = 0; i < chqTColumn.Length; i++)
                    {
                        int type = _myGlobal._intPhase(chqTColumn[i]["external_chq"].ToString());
                        decimal valueAmount = _myGlobal._decimalPhase(chqTColumn[i]["amount"].ToString());
                        if (type == 1)
                        {
                            ii6++;
                            sumType6Amount = sumType6Amount + valueAmount;
                        }
                        else if (type == 2)
                        {
                            ii7++;
                            sumType7Amount = sumType7Amount + valueAmount;
                        }
                        else
                        {
                            ii5++;
                            sumType5Amount = sumType5Amount + valueAmount;
                        }
                        sumChqAmount = sumChqAmount + valueAmount;
                    }
                    // This status's T counts and amounts are folded into the grand T accumulators;
                    // sumChqInext gets the count of all three types.
                    sumChqIn = sumChqIn + ii5;
                    sumChqInO = sumChqInO + ii6;
                    sumChqInD = sumChqInD + ii7;
                    sumChqInext = sumChqInext + ii5 + ii6 + ii7;

                    sumChqInAmount = sumChqInAmount + sumType5Amount;
                    sumChqInOAmount = sumChqInOAmount + sumType6Amount;
                    sumChqInDAmount = sumChqInDAmount + sumType7Amount;
                    sumChqInextAmount = sumChqInextAmount + sumType5Amount + sumType6Amount + sumType7Amount;

                    // The amounts are concatenated into the format string, and the counts fill {0}
                    // to {3}: all T rows, then (B), (C) and (D).
                    chqSumTotalText = string.Format("เช็ค T จำนวน  {0} ฉบับ มูลค่า " + sumChqAmount.ToString("#,###,##0.00") + " บาท  ในเขต (B) - {1} ฉบับ มูลค่า " + sumType5Amount.ToString("#,###,##0.00") + " บาท  นอกเขต(C) {2} ฉบับ มูลค่า " + sumType6Amount.ToString("#,###,##0.00") + " บาท  ดร๊าฟ - {3} ฉบับ มูลค่า " + sumType7Amount.ToString("#,###,##0.00") + " บาท ", chqTColumn.Length, ii5, ii6, ii7);

                    // Added after the status total, so each status shows its total line, then the
                    // T line, then the R line.
                    _objectListType objectRowData3 = _view1._addObject(_view1._objectDataList, _objectType.row, true, 2, true, _columnBorder.none);
                    _view1._createEmtryColumn(objectRowTotal, objectRowData3);
                    _view1._addDataColumn(objectRowTotal2, objectRowData3, 0, "", _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
                    _view1._addDataColumn(objectRowTotal2, objectRowData3, 1, chqSumTotalText, _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
                    _view1._addDataColumn(objectRowTotal2, objectRowData3, 2, "", _fontStandardBold, _cellAlign.right, 0, _columnBorder.none, _cellType.normal);
                }



                // R sub-total, built the same way as the T block but from rows whose doc_start is
                // 'R'.
                DataRow[] chqRColumn = _chqDataTable.Select(" status = '" + chqStatus + "' AND doc_start = 'R' ");
                if (chqRColumn.Length != 0)
                {
                    ii5 = 0; ii6 = 0; ii7 = 0;
                    decimal sumType5Amount = 0;
                    decimal sumType6Amount = 0;
                    decimal sumType7Amount = 0;
                    decimal sumChqamount = 0;
                    for (i = 0; i < chqRColumn.Length; i++)
                    {
                        int type = _myGlobal._intPhase(chqRColumn[i]["external_chq"].ToString());
                        decimal valueAmount = _myGlobal._decimalPhase(chqRColumn[i]["amount"].ToString());
                        sumChqamount = sumChqamount + valueAmount;
                        if (type == 1)
                        {
                            ii6++;
                            sumType6Amount = sumType6Amount + valueAmount;
                        }
                        else if (type == 2)
                        {
                            ii7++;
                            sumType7Amount = sumType7Amount + valueAmount;
                        }
                        else
                        {
                            ii5++;
                            sumType5Amount = sumType5Amount + valueAmount;
                        }
                    }
                    // This status's R counts and amounts are folded into the grand R accumulators.
                    sumChqRe = sumChqRe + ii5;
                    sumChqReO = sumChqReO + ii6;
                    sumChqRed = sumChqRed + ii7;
                    sumChqReext = sumChqReext + ii5 + ii6 + ii7;

                    sumChqReamount = sumChqReamount + sumType5Amount;
                    sumChqReOamount = sumChqReOamount + sumType6Amount;
                    sumChqRedamount = sumChqRedamount + sumType7Amount;
                    sumChqReextamount = sumChqReextamount + sumType5Amount + sumType6Amount + sumType7Amount;

                    chqSumTotalText = string.Format("เช็ค R จำนวน  {0} ฉบับ มูลค่า " + sumChqamount.ToString("#,###,##0.00") + " บาท  ในเขต (B) - {1} ฉบับ มูลค่า " + sumType5Amount.ToString("#,###,##0.00") + " บาท  นอกเขต(C) {2} ฉบับ มูลค่า " + sumType6Amount.ToString("#,###,##0.00") + " บาท  ดร๊าฟ - {3} ฉบับ มูลค่า " + sumType7Amount.ToString("#,###,##0.00") + " บาท ", chqRColumn.Length, ii5, ii6, ii7);

                    _objectListType objectRowData3 = _view1._addObject(_view1._objectDataList, _objectType.row, true, 2, true, _columnBorder.none);
                    _view1._createEmtryColumn(objectRowTotal, objectRowData3);
                    _view1._addDataColumn(objectRowTotal2, objectRowData3, 0, "", _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
                    _view1._addDataColumn(objectRowTotal2, objectRowData3, 1, chqSumTotalText, _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
                    _view1._addDataColumn(objectRowTotal2, objectRowData3, 2, "", _fontStandardBold, _cellAlign.right, 0, _columnBorder.none, _cellType.normal);
                }



            }

            // Grand counts come only from the T and R accumulators, so a cheque whose doc_start is
            // neither T nor R shows in its status total but not here. The overall count is all T
            // plus all R, and (B), (C) and (D) are each summed over T and R.
            int chqInBigTotalCount = sumChqInext + sumChqReext;
            int chqInextBigTotalCount = sumChqIn + sumChqRe;
            int chqInOextBigTotalCount = sumChqInO + sumChqReO;
            int chqIndextBigTotalCount = sumChqInD + sumChqRed;
            // The grand amount is likewise the T total plus the R total.
            decimal chqBigamount = sumChqInextAmount + sumChqReextamount;
            // Types with a zero count are left out, as in the status totals.
            string chqAllSumTotalText = "รวมทั้งสิ้น : " + chqInBigTotalCount.ToString() + " ฉบับ" + (chqInextBigTotalCount > 0 ? " เช็คในเขต " + chqInextBigTotalCount.ToString() + " ฉบับ" : "") + (chqInOextBigTotalCount > 0 ? " เช็คนอกเขต " + chqInOextBigTotalCount.ToString() + " ฉบับ" : "") + (chqIndextBigTotalCount > 0 ? " ดราฟต์ " + chqIndextBigTotalCount.ToString() + " ฉบับ" : "") + " รวมมูลค่า " + chqBigamount.ToString("#,###,##0.00") + " บาท";

            // Grand total line, followed by the overall T line and the overall R line.
            _objectListType objectRowDataLast2 = _view1._addObject(_view1._objectDataList, _objectType.row, true, 2, true, _columnBorder.none);
            _view1._createEmtryColumn(objectRowTotal, objectRowDataLast2);
            _view1._addDataColumn(objectRowTotal, objectRowDataLast2, 0, "", _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
            _view1._addDataColumn(objectRowTotal, objectRowDataLast2, 1, chqAllSumTotalText, _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
            _view1._addDataColumn(objectRowTotal, objectRowDataLast2, 2, "", _fontStandardBold, _cellAlign.right, 0, _columnBorder.none, _cellType.underline);
            _view1._addDataColumn(objectRowTotal, objectRowDataLast2, 3, "", _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);

            string chqInTotalText = "";
            // Same layout as the per-status T line, filled from the grand T accumulators.
            chqInTotalText = string.Format("เช็ค T จำนวน  {0} ฉบับ มูลค่า " + sumChqInextAmount.ToString("#,###,##0.00") + " บาท  ในเขต (B) - {1} ฉบับ มูลค่า " + sumChqInAmount.ToString("#,###,##0.00") + " บาท  นอกเขต(C) {2} ฉบับ มูลค่า " + sumChqInOAmount.ToString("#,###,##0.00") + " บาท  ดร๊าฟ - {3} ฉบับ มูลค่า " + sumChqInDAmount.ToString("#,###,##0.00") + " บาท ", sumChqInext, sumChqIn, sumChqInO, sumChqInD);

            _objectListType objectRowDataLast3 = _view1._addObject(_view1._objectDataList, _objectType.row, true, 2, true, _columnBorder.none);
            _view1._createEmtryColumn(objectRowTotal, objectRowDataLast3);
            _view1._addDataColumn(objectRowTotal2, objectRowDataLast3, 0, "", _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
            _view1._addDataColumn(objectRowTotal2, objectRowDataLast3, 1, chqInTotalText, _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
            _view1._addDataColumn(objectRowTotal2, objectRowDataLast3, 2, "", _fontStandardBold, _cellAlign.right, 0, _columnBorder.none, _cellType.normal);

            string chqReTotalText = "";
            // Same layout again, filled from the grand R accumulators.
            chqReTotalText = string.Format("เช็ค R จำนวน  {0} ฉบับ มูลค่า " + sumChqReextamount.ToString("#,###,##0.00") + " บาท  ในเขต (B) - {1} ฉบับ มูลค่า " + sumChqReamount.ToString("#,###,##0.00") + " บาท  นอกเขต(C) {2} ฉบับ มูลค่า " + sumChqReOamount.ToString("#,###,##0.00") + " บาท  ดร๊าฟ - {3} ฉบับ มูลค่า " + sumChqRedamount.ToString("#,###,##0.00") + " บาท ", sumChqReext, sumChqRe, sumChqReO, sumChqRed);

            _objectListType objectRowDataLast4 = _view1._addObject(_view1._objectDataList, _objectType.row, true, 2, true, _columnBorder.none);
            _view1._createEmtryColumn(objectRowTotal, objectRowDataLast4);
            _view1._addDataColumn(objectRowTotal2, objectRowDataLast4, 0, "", _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
            _view1._addDataColumn(objectRowTotal2, objectRowDataLast4, 1, chqReTotalText, _fontStandardBold, _cellAlign.left, 0, _columnBorder.none, _cellType.normal);
            _view1._addDataColumn(objectRowTotal2, objectRowDataLast4, 2, "", _fontStandardBold, _cellAlign.right, 0, _columnBorder.none, _cellType.normal);


        }//protectedvoid_getDataObject(){
    }
}
