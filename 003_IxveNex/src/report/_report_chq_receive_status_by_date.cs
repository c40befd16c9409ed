/*
 * Builds a landscape report of received cheques, grouped by receive date and then by cheque
 * status, with a subtotal for each group and separate summary lines for cheques whose document
 * format starts with T or R. _showConditon collects the filters in a dialog and starts the build.
 * _loadDataByThread turns those filters into one WHERE clause over a shared SQL CTE and fills
 * three DataTables: detail rows, distinct receive dates, and distinct date-and-status pairs.
 * _getDetailObject declares the row templates, and _getDataObject walks dates, then statuses, then
 * cheques, emitting rows from those templates. _getDataObject reads the tables and templates the
 * other two methods set, so it relies on both having run first.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using SMLReport._report;

namespace IxveNex.report
{
    /// <summary>
    /// Report view built on _viewReport; the fields below hold the filter form, the loaded tables
    /// and the row templates, and they are reassigned on each run.
    /// </summary>
    public class _report_chq_receive_status_by_date : _viewReport
    {
        /// <summary>
        /// Created on the first _showConditon call and reused after that; its _screen supplies
        /// every filter value read in _loadDataByThread.
        /// </summary>
        _conditionReportChqReceivedByStatusForm _condition;
        /// <summary>
        /// Distinct chq_get_date values that pass the filter; each row drives one pass of the outer
        /// loop in _getDataObject.
        /// </summary>
        DataTable _dateDataTable;
        /// <summary>
        /// Distinct (chq_get_date, status, status_text) rows, searched per date to find which
        /// status groups exist under it.
        /// </summary>
        DataTable _chqStatusDatatable;
        /// <summary>
        /// Full detail rows, searched per date and status for the cheque lines and again for the T
        /// and R summaries.
        /// </summary>
        DataTable _chqDataTable;
        /// <summary>
        /// Template for the receive-date header row (level 0, top border), defined in
        /// _getDetailObject.
        /// </summary>
        _objectListType objectRowDocDate;
        /// <summary>
        /// Template for the status header row (level 1) shown under each date.
        /// </summary>
        _objectListType objectRowChqStatus;
        /// <summary>
        /// Template for one cheque line; its 13 columns are filled by index 0 to 12 in
        /// _getDataObject.
        /// </summary>
        _objectListType objectRowCheque;
        /// <summary>
        /// Total-line template with a text column, amount, cost and balance columns and a trailing
        /// column; reused for every status subtotal and for the grand total.
        /// </summary>
        _objectListType objectRowTotal;
        /// <summary>
        /// Narrower total-line template with one wide text column, used for the T and R summary
        /// sentences.
        /// </summary>
        _objectListType objectRowTotal2;
        /// <summary>
        /// Thai report title, set as the view's _reportName and also passed to the condition form
        /// when it is created.
        /// </summary>
        string reportName = "รายงานรายละเอียดเช็ครับ-ตามวันที่-ตามสถานะเช็ค";

        /// <summary>
        /// Bold variant of the view's standard font, built once in the constructor and used for
        /// every total line.
        /// </summary>
        Font _fontStandardBold;

        /// <summary>
        /// Sets the report name, header font and page orientation before any data is loaded.
        /// </summary>
        public _report_chq_receive_status_by_date()
        {
            _reportName = reportName;
            _view1._fontHeader1 = new Font("Angsana New", 14, FontStyle.Bold);
            // Landscape page setup, which gives room for the 13-column cheque line.
            _view1._pageSetupDialog.PageSettings.Landscape = true;
            // Derived from _view1._fontStandard, so it follows whatever standard font the view has
            // at construction time.
            _fontStandardBold = new System.Drawing.Font(_view1._fontStandard, FontStyle.Bold);
        }

        /// <summary>
        /// Shows the filter dialog modally over the main form. Only on OK does it store the
        /// condition text and ask the view to build the report; on Cancel nothing is rebuilt.
        /// </summary>
        protected override void _showConditon()
        {
            // Lazy creation keeps one form instance, so values entered earlier are still there
            // when the dialog is opened again.
            if (_condition == null)
            {
                _condition = new _conditionReportChqReceivedByStatusForm(reportName);
            }
            _condition.ShowDialog(MyLib._myGlobal._mainForm);
            if (_condition.DialogResult == DialogResult.OK)
            {
                _conditionText = _condition.getConditionText();
                // Starts the build in show mode once the condition text is stored.
                _view1._buildReport(_reportType.show);
            }
        }

        /// <summary>
        /// Reads the filters, composes one WHERE clause and runs three queries that share the same
        /// CTE text and filter, so the date list, status list and detail rows agree with each
        /// other. Any exception is shown in a message box and the load is marked failed; otherwise
        /// success is set after all three tables are assigned.
        /// </summary>
        protected override void _loadDataByThread()
        {
            try
            {
                // Pass book codes are read as raw text rather than through _getDataStrQuery
                // because they are parsed below into a code list and ranges.
                string _passBook = _condition._screen._getDataStr("pass_book_code");
                // _getDataStrQuery values are spliced straight into the SQL as literals; the code
                // treats the text "null" as "not entered".
                string _atDate = _condition._screen._getDataStrQuery(_g.d.resource_report._at_date);
                string _fromReceiveDate = _condition._screen._getDataStrQuery(_g.d.resource_report._from_receive_date);
                string _toReceiveDate = _condition._screen._getDataStrQuery(_g.d.resource_report._to_receive_date);
                string _fromDate = _condition._screen._getDataStrQuery(_g.d.resource_report._from_date);
                string _toDate = _condition._screen._getDataStrQuery(_g.d.resource_report._to_date);
                // Status and type come back as numbers from the screen and are parsed again to
                // int; 0 means no filter for either.
                int _chqStatus = MyLib._myGlobal._intPhase(_condition._screen._getDataNumber("chq_status").ToString());
                int _chqType = MyLib._myGlobal._intPhase(_condition._screen._getDataNumber("chq_type").ToString());
                string _docFormatCode = _condition._screen._getDataStr("doc_format_code");

                // Clauses are joined with AND, and the as-of clause always comes first. n_date is
                // the doc_date of the cheque's next status row, so "n_date > as-of and doc_date <=
                // as-of" keeps the row in force on the as-of date. For example, a cheque with a
                // status-0 row on day 5 and a status-1 row on day 10 shows as status 0 for an
                // as-of day 7 and as status 1 for day 12.
                StringBuilder _where = new StringBuilder();

                // check date for get Chq
                _where.Append(" (n_date > " + _atDate + " and doc_date <= " + _atDate + " ) ");
                // A missing upper receive date is replaced by a far-future literal, so only the
                // from-date is needed. Without a from-date the receive range is skipped even if a
                // to-date is given.
                if (_fromReceiveDate != "null")
                {
                    _where.Append(" AND ");
                    _where.Append(" chq_get_date between " + _fromReceiveDate + " and " + ((_toReceiveDate != "null") ? _toReceiveDate : "date '9999-12-31'") + " ");
                }
                // The due-date range is added only when a from-date is set; the to-date is used as
                // given.
                if (_fromDate != "null")
                {
                    if (_where.Length > 0)
                        _where.Append(" AND ");
                    _where.Append(" chq_due_date between " + _fromDate + " and " + _toDate + " ");
                }

                // Pass book entries are comma-separated, and each is either one code or a from:to
                // range. For example, "001,005:009" yields ( pass_book_code between '005' and
                // '009') OR pass_book_code in ('001'). chq_in rows carry an empty pass_book_code,
                // and chq_movement fills it only for flags 410 to 412.
                if (_passBook.Length > 0)
                {
                    StringBuilder _passBookList = new StringBuilder();
                    StringBuilder _passBookRange = new StringBuilder();
                    foreach (string _book in _passBook.Split(new char[] { ',' }))
                    {
                        // Entries are not trimmed, so a space after a comma becomes part of the
                        // code or range bound.
                        if (_book.IndexOf(":") != -1)
                        {
                            // Only the first two parts are used, so "a:b:c" becomes the range a to
                            // b.
                            string[] _temp = _book.Split(new char[] { ':' });
                            if (_temp.Length > 1)
                            {
                                if (_passBookRange.Length > 0)
                                    _passBookRange.Append(" OR ");
                                // Single quotes are doubled so each code stays inside its SQL
                                // string literal.
                                _passBookRange.Append(" ( pass_book_code between '" + _temp[0].Replace("'", "''") + "' and '" + _temp[1].Replace("'", "''") + "')");
                            }
                            else
                            {
                                if (_passBookList.Length > 0)
                                    _passBookList.Append(",");
                                _passBookList.Append("'" + _book.Replace("'", "''") + "'");
                            }
                        }
                        else
                        {
                            if (_passBookList.Length > 0)
                                _passBookList.Append(",");
                            // Plain codes collect into one comma-separated list of quoted values
                            // for the IN clause.
                            _passBookList.Append("'" + _book.Replace("'", "''") + "'");
                        }

                    }
                    // The IN list joins the ranges as one more alternative (OR), and the group is
                    // ANDed into the filter.
                    if (_passBookList.Length > 0)
                    {
                        if (_passBookRange.Length > 0)
                            _passBookRange.Append(" OR ");
                        _passBookRange.Append(" pass_book_code in (" + _passBookList + ") ");
                    }
                    if (_passBookRange.Length > 0)
                    {
                        if (_where.Length > 0)
                            _where.Append(" AND ");
                        // Parentheses keep the OR group from mixing with the surrounding AND
                        // clauses.
                        _where.Append(" (" + _passBookRange.ToString() + ") ");
                    }
                }

                // The document format filter is a prefix match on doc_ref. A code "RC" matches
                // "RC0001" and "RC-12". For chq_in rows, doc_ref is the document number.
                if (_docFormatCode.Length > 0)
                {
                    if (_where.Length > 0)
                        _where.Append(" AND ");
                    _where.Append(" doc_ref like '" + _docFormatCode.Replace("'", "''") + "%' ");
                }

                // Screen choices 1 to 6 map to stored status codes 0, 1, 2, 3, 4 and 8. For
                // example, choice 3 filters status = 2. Statuses 5, 6 and 7 cannot be chosen here.
                if (_chqStatus > 0)
                {
                    string _filterStatus = "";
                    switch (_chqStatus)
                    {
                        case 1: _filterStatus = "0"; break; //เช็คในมือ
                        case 2: _filterStatus = "1"; break; //เช็คนำฝาก
                        case 3: _filterStatus = "2"; break; //เช็คผ่าน
                        case 4: _filterStatus = "3"; break; //เช็ครับคืน
                        case 5: _filterStatus = "4"; break; //เช็คยกเลิก
                        case 6: _filterStatus = "8"; break; //เช็คตั้งหนี้ใหม่
                    }
                    if (_where.Length > 0)
                        _where.Append(" AND ");
                    _where.Append(" status = " + _filterStatus + " ");
                }

                // The type choice is one above the stored external_chq value: choice 1 gives
                // external_chq = 0 (shown as B), choice 2 gives 1 (C), and choice 3 gives 2 (D).
                if (_chqType > 0)
                {
                    if (_where.Length > 0)
                        _where.Append(" AND ");
                    int _filtType = _chqType - 1;
                    _where.Append(" external_chq = " + _filtType.ToString() + " ");
                }

                // Shared CTE text, prepended to all three queries. chq_in collects receipts from
                // two sources, both forced to status 0. The first is cb_trans_detail rows with
                // status 0, doc_type 2, chq_on_hand 0 and trans_number_type 1; their sale_code
                // comes from ap_ar_trans for flags 239 and 250, and their doc_format_code from
                // ap_ar_trans for flag 239, otherwise both come from ic_trans. The second is
                // ic_trans_detail rows with trans_flag 405. For chq_in rows the receive date later
                // becomes the document date.
                StringBuilder _q = new StringBuilder();
                // chq_movement maps ic_trans_detail flags 410, 411, 412, 413, 416 and 418 to
                // statuses 1, 2, 3, 4, 7 and 8 (flag 412 gives status 3). It joins cb_chq_list on
                // doc_ref and cheque number, where flag 418 takes the number from item_code.
                // chq_transaction unions both sets and looks up customer, bank and branch names (a
                // branch falls back to its code). It also adds status text and doc_start from
                // erp_doc_format.form_code_5. n_date is LEAD over (chq_number, doc_ref) ordered by
                // status, defaulting to far-future; chq_in rows use doc_no as doc_ref.
                _q.Append(" WITH chq_in as (" +
                    " select doc_date, 0 as chq_status, trans_number as chq_number, chq_due_date, doc_no, ap_ar_code as cust_code " +
                    " , bank_code " +
                    " , bank_branch, sum_amount, 0 as sum_of_cost, sum_amount as sum_amount_2 " +
                    " , case when cb_trans_detail.trans_flag in (239, 250) " +
                    " then (select sale_code from ap_ar_trans where ap_ar_trans.doc_no = cb_trans_detail.doc_no and ap_ar_trans.trans_flag = cb_trans_detail.trans_flag) " +
                    " else (select sale_code from ic_trans where ic_trans.doc_no = cb_trans_detail.doc_no and ic_trans.trans_flag = cb_trans_detail.trans_flag) " +
                    "  end as sale_code " +
                    " , external_chq " +
                    " , case when cb_trans_detail.trans_flag in (239) " +
                    " then (select doc_format_code from ap_ar_trans where ap_ar_trans.doc_no = cb_trans_detail.doc_no and ap_ar_trans.trans_flag = cb_trans_detail.trans_flag) " +
                    " else (select doc_format_code from ic_trans where ic_trans.doc_no = cb_trans_detail.doc_no and ic_trans.trans_flag = cb_trans_detail.trans_flag) " +
                    " end as doc_format_code " +
                    " from cb_trans_detail where status = 0 and doc_type = 2 and chq_on_hand = 0 and trans_number_type = 1 " +
                    " union all " +
                    " select doc_date, 0 as chq_status, item_code as chq_number, due_date as chq_due_date, doc_no, cust_code " +
                    " , bank_name as bank_code " +
                    " , bank_branch, sum_amount, sum_of_cost, sum_amount_2 " +
                    " , sale_code " +
                    " , item_type as external_chq " +
                    " , (select doc_format_code from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as doc_format_code " +
                    " from ic_trans_detail where trans_flag = 405 and last_status = 0 " +
                    " ) " +
                    " , chq_movement as (" +
                    " select  cb_chq_list.chq_get_date " +
                    " , ic_trans_detail.doc_date " +
                    " , case " +
                    " when ic_trans_detail.trans_flag = 410 then 1" +
                    " when ic_trans_detail.trans_flag = 411 then 2" +
                    " when ic_trans_detail.trans_flag = 412 then 3" +
                    " when ic_trans_detail.trans_flag = 413 then 4" +
                    " when ic_trans_detail.trans_flag = 416 then 7" +
                    " when ic_trans_detail.trans_flag = 418 then 8" +
                    " else -1 end as chq_status " +
                    " , cb_chq_list.chq_number " +
                    " , cb_chq_list.chq_due_date " +
                    " , ic_trans_detail.doc_no , cb_chq_list.ap_ar_code as cust_code " +
                    " , ic_trans_detail.bank_name as bank_code " +
                    " , ic_trans_detail.bank_branch " +
                    " , ic_trans_detail.sum_amount, ic_trans_detail.sum_of_cost, ic_trans_detail.sum_amount_2 " +
                    " , cb_chq_list.person_code as sale_code " +
                    " , case when ic_trans_detail.trans_flag in (410,411,412) then ic_trans_detail.item_code else '' end as pass_book_code " +
                    " , cb_chq_list.doc_ref " +
                    " , cb_chq_list.external_chq " +
                    " , (select doc_format_code from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as doc_format_code " +
                    " from ic_trans_detail" +
                    " join cb_chq_list on " +
                    " cb_chq_list.chq_number = (case when ic_trans_detail.trans_flag = 418 then ic_trans_detail.item_code else ic_trans_detail.chq_number end) " +
                    " and cb_chq_list.doc_ref = ic_trans_detail.doc_ref " +
                    " where ic_trans_detail.trans_flag in (410, 411, 412, 413, 416, 418) and last_status = 0 " +
                    ") " +
                    " , chq_transaction as (" +
                    " select chq_get_date, doc_date, status, chq_number, chq_due_date, doc_no, cust_code " +
                    " , (select ar_customer.name_1 from ar_customer where ar_customer.code = chq_trans.cust_code) as  cust_name " +
                    " , bank_code " +
                    " , (select erp_bank.name_1 from erp_bank where erp_bank.code = chq_trans.bank_code limit 1) as bank_name " +
                    " , coalesce((select erp_bank_branch.name_1 from erp_bank_branch where erp_bank_branch.code = chq_trans.bank_branch and erp_bank_branch.bank_code = chq_trans.bank_code limit 1), chq_trans.bank_branch) as  bank_branch " +
                    " , sum_amount as amount, sum_of_cost, sum_amount_2 " +
                    " , sale_code as remark, pass_book_code, doc_ref, external_chq " +
                    " , (case " +
                    " when(status = 0) then 'เช็คในมือ' " +
                    " when(status = 1) then 'เช็คนำฝาก' " +
                    " when(status = 2) then 'เช็คผ่าน' " +
                    " when(status = 3) then 'เช็ครับคืน' " +
                    " when(status = 4) then 'เช็คยกเลิก' " +
                    " when(status = 5) then 'เช็คขายลด' " +
                    " when(status = 6) then 'เช็คคืนนำเข้าใหม่' " +
                    " when(status = 7) then 'เช็คเปลี่ยน' " +
                    " when(status = 8) then 'เช็คตั้งหนี้ใหม่' " +
                    " else '' " +
                    " end ) as status_text " +
                    " , (select form_code_5 from erp_doc_format where erp_doc_format.code = doc_format_code) as doc_start " +
                    " , coalesce(LEAD (doc_date, 1) over ( partition by chq_number, doc_ref order by status), date '9999-12-31') as n_date " +
                    " from (" +
                    " select doc_date as chq_get_date, doc_date, chq_status as status, chq_number, chq_due_date, doc_no, cust_code, bank_code, bank_branch, sum_amount, sum_of_cost, sum_amount_2 " +
                    " , sale_code " +
                    " , '' as pass_book_code " +
                    " , doc_no as doc_ref " +
                    " , external_chq, doc_format_code " +
                    " from chq_in " +
                    " union all " +
                    " select chq_get_date, doc_date, chq_status as status, chq_number, chq_due_date, doc_no, cust_code, bank_code, bank_branch, sum_amount, sum_of_cost, sum_amount_2 " +
                    " , sale_code " +
                    " , pass_book_code " +
                    " , doc_ref " +
                    " , external_chq, doc_format_code " +
                    " from chq_movement " +
                    " ) as chq_trans " +
                    " order by status, doc_date, chq_number ) "
                    );

                // Detail query returning every column the cheque lines and summaries read. The
                // WHERE clause can use n_date and chq_get_date because both are chq_transaction
                // columns. None of the outer selects adds an ORDER BY.
                string _mainQuery = _q.ToString() +
                    " select chq_get_date, doc_date, status, chq_number, chq_due_date, doc_no, cust_code, cust_name, bank_code, bank_name, bank_branch, amount, sum_of_cost, sum_amount_2 , remark, pass_book_code, doc_ref, external_chq, status_text, doc_start, n_date " +
                    " from chq_transaction as t " +
                    ((_where.Length > 0) ? " where " + _where.ToString() : "");

                // Distinct receive dates with at least one matching row; each becomes a date
                // header.
                string _orderDateQuery = _q.ToString() +
                    "select distinct chq_get_date " +
                    " from chq_transaction as t " +
                    ((_where.Length > 0) ? " where " + _where.ToString() : "");

                // Distinct date and status pairs under the same filter; these decide which status
                // groups appear under each date.
                string _orderChqStatusQuery = _q.ToString() +
                    "select distinct chq_get_date, status, status_text " +
                    " from chq_transaction as t " +
                    ((_where.Length > 0) ? " where " + _where.ToString() : "");

                // The three queries run one after another on one framework object, and only
                // Tables[0] of each result is used.
                MyLib._myFrameWork _myframework = new MyLib._myFrameWork();
                _chqDataTable = _myframework._queryStream(MyLib._myGlobal._databaseName, _mainQuery.ToString()).Tables[0];
                _dateDataTable = _myframework._queryStream(MyLib._myGlobal._databaseName, _orderDateQuery.ToString()).Tables[0];
                _chqStatusDatatable = _myframework._queryStream(MyLib._myGlobal._databaseName, _orderChqStatusQuery.ToString()).Tables[0];
            }
            catch (Exception _e)
            {
                MessageBox.Show(_e.Message);
                // Returns before the success flag is set, so the view sees a failed load.
                _view1._loadDataByThreadSuccess = false;
                return;
            }
            // Reached only when all three queries have completed and been assigned.
            _view1._loadDataByThreadSuccess = true;
        }

        /// <summary>
        /// Declares the layout templates in _view1._objectList in this order: date header, status
        /// header, cheque line and two total layouts. _getDataObject later creates data rows from
        /// these templates by reference. The method returns true in every case.
        /// </summary>
        protected override bool _getDetailObject()
        {
            // The level argument used here (0, 1 or 2) matches the value passed when data rows of
            // the same kind are added in _getDataObject.
            objectRowDocDate = _view1._addObject(_view1._objectList, _objectType.Text, true, 0, true, _columnBorder.Top);
            _view1._addColumn(objectRowDocDate, 100, true, _columnBorder.None, _columnBorder.None, "", "วันที่รับเช็ค", "", _cellAlign.Center);

            objectRowChqStatus = _view1._addObject(_view1._objectList, _objectType.Text, true, 1, true);
            _view1._addColumn(objectRowChqStatus, 100, true, _columnBorder.None, _columnBorder.None, "", "สถานะเช็ค", "", _cellAlign.Center);

            objectRowCheque = _view1._addObject(_view1._objectList, _objectType.Text, true, 0, true, _columnBorder.TopBottom);
            // The columns are: a 3-wide kind marker (B), (C) or (D), then cheque number, due date,
            // document, customer code and name, bank code (the header "B"), bank name, branch,
            // three right-aligned money columns (amount, cost, balance) and the salesperson, which
            // is filled from remark.
            _view1._addColumn(objectRowCheque, 3, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);
            _view1._addColumn(objectRowCheque, 6, true, _columnBorder.None, _columnBorder.None, "", "เลขที่เช็ค", "", _cellAlign.Center);
            _view1._addColumn(objectRowCheque, 9, true, _columnBorder.None, _columnBorder.None, "", "วันที่ครบกำหนด", "", _cellAlign.Center);
            _view1._addColumn(objectRowCheque, 10, true, _columnBorder.None, _columnBorder.None, "", "เลขที่เอกสาร", "", _cellAlign.Center);
            _view1._addColumn(objectRowCheque, 6, true, _columnBorder.None, _columnBorder.None, "", "รหัสลูกหนี้", "", _cellAlign.Center);
            _view1._addColumn(objectRowCheque, 12, true, _columnBorder.None, _columnBorder.None, "", "ชื่อลูกหนี้", "", _cellAlign.Center);
            _view1._addColumn(objectRowCheque, 6, true, _columnBorder.None, _columnBorder.None, "", "B", "", _cellAlign.Center);
            _view1._addColumn(objectRowCheque, 8, true, _columnBorder.None, _columnBorder.None, "", "ธนาคาร", "", _cellAlign.Center);
            _view1._addColumn(objectRowCheque, 8, true, _columnBorder.None, _columnBorder.None, "", "สาขา", "", _cellAlign.Center);
            // These three right-aligned columns line up with the three 8-wide figure columns of
            // objectRowTotal.
            _view1._addColumn(objectRowCheque, 8, true, _columnBorder.None, _columnBorder.None, "", "จำนวนเงิน", "", _cellAlign.Right);
            _view1._addColumn(objectRowCheque, 8, true, _columnBorder.None, _columnBorder.None, "", "ค่าใช้จ่าย", "", _cellAlign.Right);
            _view1._addColumn(objectRowCheque, 8, true, _columnBorder.None, _columnBorder.None, "", "คงเหลือ", "", _cellAlign.Right);
            _view1._addColumn(objectRowCheque, 6, true, _columnBorder.None, _columnBorder.None, "", "พนักงานขาย", "", _cellAlign.Center);

            objectRowTotal = _view1._addObject(_view1._objectList, _objectType.Text, true, 2, true, _columnBorder.None);
            // The template itself is marked not shown; each printed total comes from a data row
            // created from it in _getDataObject.
            objectRowTotal._show = false;
            _view1._addColumn(objectRowTotal, 1, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);
            // One wide text column covers the area under the descriptive cheque columns, leaving
            // the amount, cost and balance columns free for the figures.
            _view1._addColumn(objectRowTotal, 65, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);
            _view1._addColumn(objectRowTotal, 8, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            _view1._addColumn(objectRowTotal, 8, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            _view1._addColumn(objectRowTotal, 8, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            _view1._addColumn(objectRowTotal, 6, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);

            objectRowTotal2 = _view1._addObject(_view1._objectList, _objectType.Text, true, 2, true, _columnBorder.None);
            objectRowTotal2._show = false;
            _view1._addColumn(objectRowTotal2, 1, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);
            // A single wide column holds the whole T or R summary sentence.
            _view1._addColumn(objectRowTotal2, 89, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);
            _view1._addColumn(objectRowTotal2, 6, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);

            return true;
        }

        /// <summary>
        /// Emits data rows. For each date it adds a date row; for each status under that date it
        /// adds a status row, the cheque lines and a subtotal, then optional T and R summary lines.
        /// After all dates it adds a grand total and overall T and R lines. T summaries feed the
        /// first counter set, and R summaries feed the set ending in 1.
        /// </summary>
        protected override void _getDataObject()
        {
            // ตัวแปร รวม ของเช็ค BCD
            int _chqCountB = 0;
            int _chqCountC = 0;
            int _chqCountD = 0;
            int _chqCountBCD = 0;
            decimal _totalAmountB = 0;
            decimal _totalAmountC = 0;
            decimal _totalAmountD = 0;
            decimal _totalAmountBCD = 0;

            // Second counter set, fed only by R-prefixed cheques; the set above is fed only by
            // T-prefixed cheques.
            int _chqCountB1 = 0;
            int _chqCountC1 = 0;
            int _chqCountD1 = 0;
            int _chqCountBCD1 = 0;
            decimal _totalAmountB1 = 0;
            decimal _totalAmountC1 = 0;
            decimal _totalAmountD1 = 0;
            decimal _totalAmountBCD1 = 0;


            // An empty date table skips the loop and leaves only the grand total rows, showing
            // zero counts and 0.00 values.
            for (int dateListLoop = 0; dateListLoop < _dateDataTable.Rows.Count; dateListLoop++)
            {
                string _dateStr = _dateDataTable.Rows[dateListLoop][0].ToString();
                // The date's string form is matched inside DataTable.Select. A date with no status
                // rows adds nothing, not even its header.
                DataRow[] _foundRow1 = _chqStatusDatatable.Select(" chq_get_date = '" + _dateStr + "' ");
                if (_foundRow1.Length > 0)
                {
                    // The date header is added only after at least one status row is found, so the
                    // header always has content under it.
                    _objectListType _rowObject1 = _view1._addObject(_view1._objectDataList, _objectType.Text, true, 0, true);
                    _view1._createEmtryColumn(objectRowDocDate, _rowObject1);
                    // _convertDateFromQuery turns the stored value back into a DateTime for
                    // dd/MM/yyyy display.
                    _view1._addDataColumn(objectRowDocDate, _rowObject1, 0, MyLib._myGlobal._convertDateFromQuery(_dateStr).ToString("dd/MM/yyyy"), _view1._fontStandard, _cellAlign.Center);

                    for (int statusListLoop = 0; statusListLoop < _foundRow1.Length; statusListLoop++)
                    {
                        string _chqStatusStr = _foundRow1[statusListLoop]["status"].ToString();
                        string _checqStatusTextStr = _foundRow1[statusListLoop]["status_text"].ToString();
                        // The status is compared as quoted text. A status with no detail rows gets
                        // no header and no subtotal.
                        DataRow[] _foundRow2 = _chqDataTable.Select(" chq_get_date = '" + _dateStr + "' AND status = '" + _chqStatusStr + "' ");
                        if (_foundRow2.Length > 0)
                        {
                            _objectListType _rowObject2 = _view1._addObject(_view1._objectDataList, _objectType.Text, true, 1, true);
                            _view1._createEmtryColumn(objectRowChqStatus, _rowObject2);
                            _view1._addDataColumn(objectRowChqStatus, _rowObject2, 0, _checqStatusTextStr, _view1._fontStandard, _cellAlign.Center);

                            // Per-status accumulators, reset for each status group and used for
                            // the subtotal line.
                            decimal _amountTemp = 0;
                            decimal _amountCostTemp = 0;
                            decimal _sumBalanceTemp = 0;
                            int _chqCountTempB = 0;
                            int _chqCountTempC = 0;
                            int _chqCountTempD = 0;
                            for (int _row2Loop = 0; _row2Loop < _foundRow2.Length; _row2Loop++)
                            {
                                string _chqNumberStr = _foundRow2[_row2Loop]["chq_number"].ToString();
                                string _chqDueDateStr = MyLib._myGlobal._convertDateFromQuery(_foundRow2[_row2Loop]["chq_due_date"].ToString()).ToString("dd/MM/yyyy");
                                string _docRef = _foundRow2[_row2Loop]["doc_ref"].ToString();
                                string _custCode = _foundRow2[_row2Loop]["cust_code"].ToString();
                                string _custName = _foundRow2[_row2Loop]["cust_name"].ToString();
                                string _bankCode = _foundRow2[_row2Loop]["bank_code"].ToString();
                                string _bankName = _foundRow2[_row2Loop]["bank_name"].ToString();
                                string _bankBranch = _foundRow2[_row2Loop]["bank_branch"].ToString();
                                // Money columns use "#,###,##0.00": 1234.5 prints as 1,234.50, and
                                // 0 prints as 0.00.
                                string _chqAmountStr = MyLib._myGlobal._decimalPhase(_foundRow2[_row2Loop]["amount"].ToString()).ToString("#,###,##0.00");
                                string _chqSumCostStr = MyLib._myGlobal._decimalPhase(_foundRow2[_row2Loop]["sum_of_cost"].ToString()).ToString("#,###,##0.00");
                                string _chqBalanceStr = MyLib._myGlobal._decimalPhase(_foundRow2[_row2Loop]["sum_amount_2"].ToString()).ToString("#,###,##0.00");
                                string _chqRemarkStr = _foundRow2[_row2Loop]["remark"].ToString();
                                string _chqDocFormatStr = _foundRow2[_row2Loop]["doc_start"].ToString();
                                // The sums are parsed again from the raw column values, not from
                                // the formatted text.
                                _amountTemp = _amountTemp + MyLib._myGlobal._decimalPhase(_foundRow2[_row2Loop]["amount"].ToString());
                                _amountCostTemp = _amountCostTemp + MyLib._myGlobal._decimalPhase(_foundRow2[_row2Loop]["sum_of_cost"].ToString());
                                _sumBalanceTemp = _sumBalanceTemp + MyLib._myGlobal._decimalPhase(_foundRow2[_row2Loop]["sum_amount_2"].ToString());
                                // external_chq 1 marks C and 2 marks D; any other value counts as
                                // B.
                                int _chqKindInt = MyLib._myGlobal._intPhase(_foundRow2[_row2Loop]["external_chq"].ToString());
                                string _ChqKindStr = "";
                                if (_chqKindInt == 1)
                                {
                                    _ChqKindStr = "(C)";
                                    _chqCountTempC++;
                                }
                                else if (_chqKindInt == 2)
                                {
                                    _ChqKindStr = "(D)";
                                    _chqCountTempD++;
                                }
                                else
                                {
                                    _ChqKindStr = "(B)";
                                    _chqCountTempB++;
                                }
                                // Each cheque gets its own data row, with empty columns created
                                // from the cheque template before the values are placed.
                                _objectListType _rowObject3 = _view1._addObject(_view1._objectDataList, _objectType.Text, true, 0, true);
                                _view1._createEmtryColumn(objectRowCheque, _rowObject3);
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 0, _ChqKindStr, _view1._fontStandard, _cellAlign.Center);
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 1, _chqNumberStr, _view1._fontStandard, _cellAlign.Center);
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 2, _chqDueDateStr, _view1._fontStandard, _cellAlign.Center);
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 3, _docRef, _view1._fontStandard, _cellAlign.Center);
                                // The longer overload, ending in true, is used only for customer
                                // code and name, bank name, branch and remark; the other columns
                                // use the short form.
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 4, _custCode, _view1._fontStandard, _cellAlign.Center, 0, _columnBorder.None, _cellType.None, System.Drawing.Color.Black, true);
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 5, _custName, _view1._fontStandard, _cellAlign.Center, 0, _columnBorder.None, _cellType.None, System.Drawing.Color.Black, true);
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 6, _bankCode, _view1._fontStandard, _cellAlign.Center);
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 7, _bankName, _view1._fontStandard, _cellAlign.Center, 0, _columnBorder.None, _cellType.None, System.Drawing.Color.Black, true);
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 8, _bankBranch, _view1._fontStandard, _cellAlign.Center, 0, _columnBorder.None, _cellType.None, System.Drawing.Color.Black, true);
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 9, _chqAmountStr, _view1._fontStandard, _cellAlign.Right);
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 10, _chqSumCostStr, _view1._fontStandard, _cellAlign.Right);
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 11, _chqBalanceStr, _view1._fontStandard, _cellAlign.Right);
                                _view1._addDataColumn(objectRowCheque, _rowObject3, 12, _chqRemarkStr, _view1._fontStandard, _cellAlign.Center, 0, _columnBorder.None, _cellType.None, System.Drawing.Color.Black, true);
                            }
                            // The subtotal text holds the date, status text and total count, then
                            // per-kind counts only when above zero (B in-zone, C out-of-zone, D
                            // draft). For example, 3 cheques with 2 B and 1 C show the total 3
                            // plus parts for 2 and 1, and no draft part.
                            string _totalString1 = "รวม : " + MyLib._myGlobal._convertDateFromQuery(_dateStr).ToString("dd/MM/yyyy") + " " + _checqStatusTextStr + " " + _foundRow2.Length.ToString() + " ฉบับ" +
                                ((_chqCountTempB > 0) ? " เช็คในเขต " + _chqCountTempB.ToString() + " ฉบับ" : "") +
                                ((_chqCountTempC > 0) ? " เช็คนอกเขต " + _chqCountTempC.ToString() + " ฉบับ" : "") +
                                ((_chqCountTempD > 0) ? " ดราฟต์ " + _chqCountTempD.ToString() + " ฉบับ" : "");
                            // Amount, cost and balance subtotals all use _formatNumberForReport
                            // with the company's item amount decimal setting; only the amount goes
                            // through a named string.
                            string _totalString2 = MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, _amountTemp);
                            _objectListType _rowObject4 = _view1._addObject(_view1._objectDataList, _objectType.Text, true, 2, true);
                            _view1._createEmtryColumn(objectRowTotal, _rowObject4);
                            _view1._addDataColumn(objectRowTotal, _rowObject4, 0, "", _fontStandardBold, _cellAlign.Center);
                            _view1._addDataColumn(objectRowTotal, _rowObject4, 1, _totalString1, _fontStandardBold, _cellAlign.Center);
                            _view1._addDataColumn(objectRowTotal, _rowObject4, 2, _totalString2, _fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Number);
                            _view1._addDataColumn(objectRowTotal, _rowObject4, 3, MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, _amountCostTemp), _fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Number);
                            _view1._addDataColumn(objectRowTotal, _rowObject4, 4, MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, _sumBalanceTemp), _fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Number);
                            _view1._addDataColumn(objectRowTotal, _rowObject4, 5, "", _fontStandardBold, _cellAlign.Center);

                            // T summary for this date and status: rows whose doc_start is T,
                            // counted and summed by kind.
                            DataRow[] _foundRow3 = _chqDataTable.Select(" chq_get_date = '" + _dateStr + "' AND status = '" + _chqStatusStr + "' AND doc_start = 'T' ");
                            if (_foundRow3.Length > 0)
                            {
                                // The per-kind counters from the detail loop are reset and reused
                                // here, so the detail counts are no longer needed after the
                                // subtotal line.
                                _chqCountTempB = 0;
                                _chqCountTempC = 0;
                                _chqCountTempD = 0;
                                decimal _chqCountSumB = 0;
                                decimal _chqCountSumC = 0;
                                decimal _chqCountSumD = 0;
                                decimal _chqCountSumBCD = 0;
                                // Example: T rows of 1,000.00 (B) and 500.00 (D) give {0}=2,
                                // {1}=1, {2}=0 and {3}=1, with values 1,500.00, 1,000.00, 0.00 and
                                // 500.00.
                                for (int _row3Loop = 0; _row3Loop < _foundRow3.Length; _row3Loop++)
                                {
                                    decimal _countAmount = MyLib._myGlobal._decimalPhase(_foundRow3[_row3Loop]["amount"].ToString());
                                    int _chqKindInt = MyLib._myGlobal._intPhase(_foundRow3[_row3Loop]["external_chq"].ToString());
                                    if (_chqKindInt == 1)
                                    {
                                        _chqCountTempC++;
                                        _chqCountSumC = _chqCountSumC + _countAmount;
                                    }
                                    else if (_chqKindInt == 2)
                                    {
                                        _chqCountTempD++;
                                        _chqCountSumD = _chqCountSumD + _countAmount;
                                    }
                                    else
                                    {
                                        _chqCountTempB++;
                                        _chqCountSumB = _chqCountSumB + _countAmount;
                                    }
                                    _chqCountSumBCD = _chqCountSumBCD + _countAmount;
                                }
                                // The counts fill placeholders {0} to {3}, while the amounts are
                                // concatenated into the format string after being formatted.
                                _totalString1 = string.Format("เช็ค T จำนวน  {0} ฉบับ มูลค่า " + _chqCountSumBCD.ToString("#,###,##0.00") + " บาท  ในเขต (B) - {1} ฉบับ มูลค่า " + _chqCountSumB.ToString("#,###,##0.00") + " บาท  นอกเขต(C) {2} ฉบับ มูลค่า " + _chqCountSumC.ToString("#,###,##0.00") + " บาท  ดร๊าฟ - {3} ฉบับ มูลค่า " + _chqCountSumD.ToString("#,###,##0.00") + " บาท ", _foundRow3.Length, _chqCountTempB, _chqCountTempC, _chqCountTempD);
                                _objectListType _rowObjectType = _view1._addObject(_view1._objectDataList, _objectType.Text, true, 2, true);
                                _view1._createEmtryColumn(objectRowTotal, _rowObjectType);
                                _view1._addDataColumn(objectRowTotal2, _rowObjectType, 0, "", _fontStandardBold, _cellAlign.Center);
                                _view1._addDataColumn(objectRowTotal2, _rowObjectType, 1, _totalString1, _fontStandardBold, _cellAlign.Center);
                                _view1._addDataColumn(objectRowTotal2, _rowObjectType, 2, "", _fontStandardBold, _cellAlign.Right);
                                // T counts and amounts roll into the first counter set, which the
                                // grand total and the overall T line read later.
                                _chqCountB = _chqCountB + _chqCountTempB;
                                _chqCountD = _chqCountD + _chqCountTempD;
                                _chqCountC = _chqCountC + _chqCountTempC;
                                // The three per-kind counts add up to _foundRow3.Length, because
                                // each row falls into exactly one branch above.
                                _chqCountBCD = _chqCountBCD + _chqCountTempB + _chqCountTempD + _chqCountTempC;
                                _totalAmountB = _totalAmountB + _chqCountSumB;
                                _totalAmountC = _totalAmountC + _chqCountSumC;
                                _totalAmountD = _totalAmountD + _chqCountSumD;
                                _totalAmountBCD = _totalAmountBCD + _chqCountSumB + _chqCountSumC + _chqCountSumD;
                            }

                            // The R summary mirrors the T block, filtering doc_start = 'R' and
                            // rolling into the counters ending in 1.
                            DataRow[] _foundRow4 = _chqDataTable.Select(" chq_get_date = '" + _dateStr + "' AND status = '" + _chqStatusStr + "' AND doc_start = 'R' ");
                            if (_foundRow4.Length > 0)
                            {
                                // Reset again so the R counts do not include the T counts just
                                // taken.
                                _chqCountTempB = 0;
                                _chqCountTempC = 0;
                                _chqCountTempD = 0;
                                decimal _chqCountSumB = 0;
                                decimal _chqCountSumC = 0;
                                decimal _chqCountSumD = 0;
                                decimal _chqCountSumBCD = 0;
                                for (int _row4Loop = 0; _row4Loop < _foundRow4.Length; _row4Loop++)
                                {
                                    int _chqKindInt = MyLib._myGlobal._intPhase(_foundRow4[_row4Loop]["external_chq"].ToString());
                                    decimal _countAmount = MyLib._myGlobal._decimalPhase(_foundRow4[_row4Loop]["amount"].ToString());

                                    _chqCountSumBCD = _chqCountSumBCD + _countAmount;
                                    if (_chqKindInt == 1)
                                    {
                                        _chqCountTempC++;
                                        _chqCountSumC = _chqCountSumC + _countAmount;
                                    }
                                    else if (_chqKindInt == 2)
                                    {
                                        _chqCountTempD++;
                                        _chqCountSumD = _chqCountSumD + _countAmount;
                                    }
                                    else
                                    {
                                        _chqCountTempB++;
                                        _chqCountSumB = _chqCountSumB + _countAmount;
                                    }
                                }
                                // Rolled into the second set before the line text is built; the
                                // text itself uses only the local sums.
                                _chqCountB1 += _chqCountTempB;
                                _chqCountC1 += _chqCountTempC;
                                _chqCountD1 += _chqCountTempD;
                                _chqCountBCD1 += _chqCountTempB + _chqCountTempD + _chqCountTempC;
                                _totalAmountB1 += _chqCountSumB;
                                _totalAmountC1 += _chqCountSumC;
                                _totalAmountD1 += _chqCountSumD;
                                _totalAmountBCD1 += _chqCountSumB + _chqCountSumC + _chqCountSumD;
                                _totalString1 = string.Format("เช็ค R จำนวน  {0} ฉบับ มูลค่า " + _chqCountSumBCD.ToString("#,###,##0.00") + " บาท  ในเขต (B) - {1} ฉบับ มูลค่า " + _chqCountSumB.ToString("#,###,##0.00") + " บาท  นอกเขต(C) {2} ฉบับ มูลค่า " + _chqCountSumC.ToString("#,###,##0.00") + " บาท  ดร๊าฟ - {3} ฉบับ มูลค่า " + _chqCountSumD.ToString("#,###,##0.00") + " บาท ", _foundRow4.Length, _chqCountTempB, _chqCountTempC, _chqCountTempD);
                                _objectListType _rowObjectType = _view1._addObject(_view1._objectDataList, _objectType.Text, true, 2, true);
                                _view1._createEmtryColumn(objectRowTotal, _rowObjectType);
                                _view1._addDataColumn(objectRowTotal2, _rowObjectType, 0, "", _fontStandardBold, _cellAlign.Center);
                                _view1._addDataColumn(objectRowTotal2, _rowObjectType, 1, _totalString1, _fontStandardBold, _cellAlign.Center);
                                _view1._addDataColumn(objectRowTotal2, _rowObjectType, 2, "", _fontStandardBold, _cellAlign.Right);
                            }
                        }
                    }
                }
            }
            // The grand totals add the T and R sets. Cheques whose doc_start is neither T nor R
            // appear in detail lines and subtotals but not in these counts or the value. For
            // example, 4 T and 2 R cheques give a total of 6.
            int _totalChqBCD = _chqCountBCD + _chqCountBCD1;
            int _totalChqB = _chqCountB + _chqCountB1;
            int _totalChqC = _chqCountC + _chqCountC1;
            int _totalChqD = _chqCountD + _chqCountD1;
            decimal _totalBCD = _totalAmountBCD + _totalAmountBCD1;

            // Same layout as a subtotal: per-kind counts appear only when above zero, followed by
            // the combined value.
            string _lastTotalString = "รวมทั้งสิ้น : " + _totalChqBCD.ToString() + " ฉบับ" +
                            ((_totalChqB > 0) ? " เช็คในเขต " + _totalChqB.ToString() + " ฉบับ" : "") +
                            ((_totalChqC > 0) ? " เช็คนอกเขต " + _totalChqC.ToString() + " ฉบับ" : "") +
                            ((_totalChqD > 0) ? " ดราฟต์ " + _totalChqD.ToString() + " ฉบับ" : "") +
                            " รวมมูลค่า " + _totalBCD.ToString("#,###,##0.00") + " บาท";
            // The grand total uses only the text column; its amount and trailing columns are left
            // empty.
            _objectListType _rowObjectTotal1 = _view1._addObject(_view1._objectDataList, _objectType.Text, true, 2, true);
            _view1._createEmtryColumn(objectRowTotal, _rowObjectTotal1);
            _view1._addDataColumn(objectRowTotal, _rowObjectTotal1, 0, "", _fontStandardBold, _cellAlign.Center);
            _view1._addDataColumn(objectRowTotal, _rowObjectTotal1, 1, _lastTotalString, _fontStandardBold, _cellAlign.Center);
            _view1._addDataColumn(objectRowTotal, _rowObjectTotal1, 2, "", _fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Number);
            _view1._addDataColumn(objectRowTotal, _rowObjectTotal1, 3, "", _fontStandardBold, _cellAlign.Center);

            // Overall T line from the first counter set; it is added even when every count is
            // zero.
            string _lastTotalString2 = string.Format("เช็ค T จำนวน  {0} ฉบับ มูลค่า " + _totalAmountBCD.ToString("#,###,##0.00") + " บาท  ในเขต (B) - {1} ฉบับ มูลค่า " + _totalAmountB.ToString("#,###,##0.00") + " บาท  นอกเขต(C) {2} ฉบับ มูลค่า " + _totalAmountC.ToString("#,###,##0.00") + " บาท  ดร๊าฟ - {3} ฉบับ มูลค่า " + _totalAmountD.ToString("#,###,##0.00") + " บาท ", _chqCountBCD, _chqCountB, _chqCountC, _chqCountD);
            _objectListType _rowObjectTotal2 = _view1._addObject(_view1._objectDataList, _objectType.Text, true, 2, true);
            _view1._createEmtryColumn(objectRowTotal, _rowObjectTotal2);
            _view1._addDataColumn(objectRowTotal2, _rowObjectTotal2, 0, "", _fontStandardBold, _cellAlign.Center);
            _view1._addDataColumn(objectRowTotal2, _rowObjectTotal2, 1, _lastTotalString2, _fontStandardBold, _cellAlign.Center);
            _view1._addDataColumn(objectRowTotal2, _rowObjectTotal2, 2, "", _fontStandardBold, _cellAlign.Right);
            // Overall R line from the counter set ending in 1; it is likewise added even when
            // every count is zero.
            string _lastTotalString3 = string.Format("เช็ค R จำนวน  {0} ฉบับ มูลค่า " + _totalAmountBCD1.ToString("#,###,##0.00") + " บาท  ในเขต (B) - {1} ฉบับ มูลค่า " + _totalAmountB1.ToString("#,###,##0.00") + " บาท  นอกเขต(C) {2} ฉบับ มูลค่า " + _totalAmountC1.ToString("#,###,##0.00") + " บาท  ดร๊าฟ - {3} ฉบับ มูลค่า " + _totalAmountD1.ToString("#,###,##0.00") + " บาท ", _chqCountBCD1, _chqCountB1, _chqCountC1, _chqCountD1);
            _objectListType _rowObjectTotal3 = _view1._addObject(_view1._objectDataList, _objectType.Text, true, 2, true);
            _view1._createEmtryColumn(objectRowTotal, _rowObjectTotal3);
            _view1._addDataColumn(objectRowTotal2, _rowObjectTotal3, 0, "", _fontStandardBold, _cellAlign.Center);
            _view1._addDataColumn(objectRowTotal2, _rowObjectTotal3, 1, _lastTotalString3, _fontStandardBold, _cellAlign.Center);
            _view1._addDataColumn(objectRowTotal2, _rowObjectTotal3, 2, "", _fontStandardBold, _cellAlign.Right);
        }
    }
}
