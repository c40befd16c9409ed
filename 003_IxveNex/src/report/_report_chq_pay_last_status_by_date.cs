/*
 * Builds a landscape report of outgoing cheques that shows, for each cheque, the movement in force
 * on a chosen as-of date, grouped first by that movement's date and then by status. The user picks
 * filters in a condition dialog. _loadDataByThread turns those filters into a WHERE clause, runs
 * three queries over one shared CTE and stores the results in three DataTable fields.
 * _getDetailObject stores the row layouts in fields. _getDataObject then walks the date table, the
 * status table and the cheque table in that nesting, adding date rows, status headers, cheque rows
 * and subtotals, and ends with grand totals built from the T and R subsets.
 */
namespace IxveNex.report
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using SMLReport._report;

    /// <summary>
    /// Report view that overrides the base report's condition, data-loading and layout hooks; the
    /// shared state between those hooks is held in the fields below.
    /// </summary>
    public class _report_chq_pay_last_status_by_date : SMLReport._report._viewReport
    {

        /// <summary>
        /// Created on the first call to _showConditon and kept, so the same dialog instance and its
        /// screen are reused on later runs and read by _loadDataByThread.
        /// </summary>
        private _report_chq_pay_status_by_date_condition _condition;
        /// <summary>
        /// Distinct movement dates that drive the outer loop of _getDataObject, ordered by
        /// doc_date.
        /// </summary>
        DataTable _dateDataTable;
        /// <summary>
        /// Distinct (doc_date, status, status_text) rows used to find the status groups inside each
        /// date.
        /// </summary>
        DataTable _chqStatusDatatable;
        /// <summary>
        /// One row per cheque and doc_ref, the movement picked for the as-of date; _getDataObject
        /// filters it by date, status and doc_start.
        /// </summary>
        DataTable _chqDataTable;
        /// <summary>
        /// Row layouts created in _getDetailObject; _getDataObject passes them when it adds data
        /// rows, so they must be set before it runs.
        /// </summary>
        private _objectListType objectRowDocDate;
        private _objectListType objectRowChqStatus;
        private _objectListType objectRowCheque;
        private _objectListType objectRowTotal;
        private _objectListType objectRowTotal2;

        /// <summary>
        /// Title given both to the base report name and to the condition dialog.
        /// </summary>
        private string reportName = "รายงานรายละเอียดเช็คจ่าย - ณ วันที่";
        /// <summary>
        /// Bold variant of the view's standard font, used for every subtotal and grand-total cell.
        /// </summary>
        private Font _fontStandardBold;

        public _report_chq_pay_last_status_by_date()
        {
            // The constructor only sets presentation: the report name, a bold 14-point header
            // font, landscape paging, and a bold copy of the standard font.
            this._reportName = this.reportName;
            this._view1._fontHeader1 = new Font("Angsana New", 14, FontStyle.Bold);
            this._view1._pageSetupDialog.PageSettings.Landscape = true;
            this._fontStandardBold = new System.Drawing.Font(this._view1._fontStandard, FontStyle.Bold);
        }

        /// <summary>
        /// Shows the condition dialog modally over the main form and builds the report only when
        /// the user confirms with OK; cancelling leaves the current report as it is.
        /// </summary>
        protected override void _showConditon()
        {
            // เงื่อนไข
            if (this._condition == null)
            {
                this._condition = new _report_chq_pay_status_by_date_condition(this.reportName);
            }
            this._condition.ShowDialog(MyLib._myGlobal._mainForm);
            if (this._condition.DialogResult == DialogResult.OK)
            {
                // The condition text is copied before the build so the report shows the filters
                // that produced it.
                this._conditionText = this._condition.getConditionText();
                // ให้สร้างรายงาน
                this._view1._buildReport(_reportType.Continuse);
            }
        }

        /// <summary>
        /// Runs the three queries and sets _loadDataByThreadSuccess. On any exception the message
        /// is shown, the flag is set false, and the three tables keep whatever the previous run
        /// left in them.
        /// </summary>
        protected override void _loadDataByThread()
        {
            try
            {
                // where
                string passBook = this._condition._screen._getDataStr("pass_book_code");
                // Dates come back already formatted as SQL literals by _getDataStrQuery, so they
                // are concatenated into the SQL without quoting.
                string atDate = this._condition._screen._getDataStrQuery(_g.d.resource_report._at_date);
                string fromReceiveDate = this._condition._screen._getDataStrQuery(_g.d.resource_report._from_receive_date);
                string toReceiveDate = this._condition._screen._getDataStrQuery(_g.d.resource_report._to_receive_date);
                string fromDocDate = this._condition._screen._getDataStrQuery(_g.d.resource_report._from_date);
                string toDocDate = this._condition._screen._getDataStrQuery(_g.d.resource_report._to_date);
                // The combo values are read as numbers and converted to int; 0 means no filter for
                // both status and chqType.
                int status = MyLib._myGlobal._intPhase(this._condition._screen._getDataNumber("chq_status").ToString());
                int chqType = MyLib._myGlobal._intPhase(this._condition._screen._getDataNumber("chq_type").ToString());
                string docFormat = this._condition._screen._getDataStr("doc_format_code");
                StringBuilder whereStr = new StringBuilder();

                // This as-of test picks, for each cheque, the movement in force on atDate: that
                // movement is dated on or before atDate, and the next movement comes after it.
                // Example: a cheque is issued on 1 Jan and passed on 10 Jan. Run at 5 Jan, the
                // issue row matches (n_date is 10 Jan, which is after 5 Jan). Run at 15 Jan, only
                // the pass row matches, because it has no next movement. This clause is always added,
                // so whereStr is never empty after this line and the later length checks always
                // add " AND ".
                whereStr.Append(" (n_date > " + atDate + " and doc_date <= " + atDate + " ) ");

                // _getDataStrQuery returns the text "null" for an empty date, so the range is
                // added only when the from-date was entered. An empty to-date leaves it open.
                if (fromReceiveDate != "null")
                {
                    // An open upper bound is closed with date '9999-12-31'. Example: from 1 Mar
                    // with no to-date gives chq_get_date between the 1 Mar literal and 9999-12-31.
                    whereStr.Append(" AND ");
                    whereStr.Append(" chq_get_date between " + fromReceiveDate + " and " + ((toReceiveDate != "null") ? toReceiveDate : "date '9999-12-31'") + " ");
                }

                // This due date range is tested against chq_due_date.
                if (fromDocDate != "null")
                {
                    // Because the as-of clause is always present, this length check is always
                    // true; the same holds for every later check on whereStr.
                    if (whereStr.Length > 0)
                        whereStr.Append(" AND ");

                    whereStr.Append(" chq_due_date between " + fromDocDate + " and " + toDocDate + " ");
                }

                // The pass book field is a comma list in which an item holding ':' is a range.
                // Example: "A01,B01:B09" produces ( ( pass_book_code between 'B01' and 'B09') OR
                // pass_book_code in ('A01') ).
                if (passBook.Length > 0)
                {
                    StringBuilder passBookStr = new StringBuilder();
                    StringBuilder passBookStr2 = new StringBuilder();
                    // Single quotes in each code are doubled so that the code stays inside its SQL
                    // string literal.
                    foreach (string m in passBook.Split(','))
                    {
                        if (m.IndexOf(":") != -1)
                        {
                            string[] range = m.Split(':');
                            if (range.Length > 1)
                            {
                                // Ranges are joined with OR. Two ranges therefore keep
                                // codes that fall inside either.
                                if (passBookStr2.Length > 0)
                                    passBookStr2.Append(" OR ");
                                passBookStr2.Append(" ( pass_book_code between '" + range[0].Replace("'", "''") + "' and '" + range[1].Replace("'", "''") + "')");
                            }
                            else
                            {
                                if (passBookStr.Length > 0)
                                    passBookStr.Append(",");
                                passBookStr.Append("'" + m.Replace("'", "''") + "'");
                            }
                        }
                        else
                        {
                            if (passBookStr.Length > 0)
                                passBookStr.Append(",");
                            passBookStr.Append("'" + m.Replace("'", "''") + "'");
                        }
                    }

                    // When both plain codes and ranges are given, they are alternatives (OR), so a
                    // code may match either the IN list or a range.
                    if (passBookStr.Length > 0)
                    {
                        if (passBookStr2.Length > 0)
                            passBookStr2.Append(" OR ");
                        // The IN list is appended after the ranges, so it is the last alternative
                        // inside the group.
                        passBookStr2.Append(" pass_book_code in (" + passBookStr + ") ");
                    }

                    if (passBookStr2.Length > 0)
                    {
                        if (whereStr.Length > 0)
                            whereStr.Append(" AND ");
                        // The whole pass book group is wrapped in parentheses so that its ORs do
                        // not bind with the surrounding ANDs.
                        whereStr.Append(" (" + passBookStr2.ToString() + ") ");
                    }

                }


                // A prefix match: doc_format_code "PO" keeps doc_ref values such as "PO0001".
                if (docFormat.Length > 0)
                {
                    if (whereStr.Length > 0)
                        whereStr.Append(" AND ");
                    whereStr.Append(" doc_ref like '" + docFormat.Replace("'", "''") + "%' ");
                }

                // The dialog's status choices 1 to 6 map to stored status codes 0, 1, 2, 3, 4 and
                // 8 in that order. Example: choice 3 gives " status = 2 ".
                if (status > 0)
                {
                    string _status = "";
                    switch (status)
                    {
                        case 1: // ค้าง
                            _status = "0";
                            break;
                        case 2: // ผ่าน
                            _status = "1";
                            break;
                        case 3: // รับคืน
                            _status = "2";
                            break;
                        case 4: // ยกเลิก
                            _status = "3";
                            break;
                        case 5: //เปลี่ยน
                            _status = "4";
                            break;
                        case 6: // เอา
                            _status = "8";
                            break;
                    }

                    if (whereStr.Length > 0)
                        whereStr.Append(" AND ");

                    whereStr.Append(" status = " + _status + " ");
                }


                if (chqType > 0) // Bank,:Country,Draff
                {
                    if (whereStr.Length > 0)
                        whereStr.Append(" AND ");

                    // The cheque type choice is shifted down by one to the stored external_chq
                    // code. Example: choice 2 gives external_chq = 1, which _getDataObject shows
                    // as (C).
                    int c_type = chqType - 1;

                    whereStr.Append(" external_chq = " + c_type.ToString() + " ");
                }

                // One CTE text is reused as the prefix of all three queries, because each query
                // runs as a separate statement and needs its own WITH.
                StringBuilder chqDetailCte = new StringBuilder();
                // chq_in collects issued cheques, all given status 0, from two sources:
                // cb_trans_detail and ic_trans_detail with trans_flag 406. sale_code and
                // doc_format_code are taken from ap_ar_trans for trans_flag 19, and from ic_trans
                // otherwise. chq_movement collects later movements, mapping trans_flag 451, 453,
                // 452 and 456 to status 2, 3, 4 and 7; any other flag gives -1. In
                // chq_transaction, n_date is the doc_date of the next row for the same cheque and
                // doc_ref, ordered by status. The last movement gets no end (9999-12-31), so a
                // cheque's latest status stays open at any later date. The as-of filter relies on
                // status order following date order within a cheque.
                chqDetailCte.Append(@" WITH chq_in as (
 select doc_date, 0 as chq_status, trans_number as chq_number, chq_due_date, doc_no, ap_ar_code as cust_code
  , bank_code
  , bank_branch, sum_amount, 0 as sum_of_cost, sum_amount as sum_amount_2
  , case when cb_trans_detail.trans_flag in (19) 
  then (select sale_code from ap_ar_trans where ap_ar_trans.doc_no = cb_trans_detail.doc_no and ap_ar_trans.trans_flag = cb_trans_detail.trans_flag)
  else (select sale_code from ic_trans where ic_trans.doc_no = cb_trans_detail.doc_no and ic_trans.trans_flag = cb_trans_detail.trans_flag)  
  end as sale_code
  , external_chq
  , case when cb_trans_detail.trans_flag in (19) 
  then (select doc_format_code from ap_ar_trans where ap_ar_trans.doc_no = cb_trans_detail.doc_no and ap_ar_trans.trans_flag = cb_trans_detail.trans_flag)
  else (select doc_format_code from ic_trans where ic_trans.doc_no = cb_trans_detail.doc_no and ic_trans.trans_flag = cb_trans_detail.trans_flag) 
  end as doc_format_code
 from cb_trans_detail where status = 0 and doc_type = 2 and chq_on_hand = 0 and trans_number_type = 2
 union all
 select doc_date, 0 as chq_status, item_code as chq_number, due_date as chq_due_date, doc_no, cust_code 
  , bank_name as bank_code
  , bank_branch, sum_amount, sum_of_cost, sum_amount_2 
  , sale_code 
  , item_type as external_chq
  , (select doc_format_code from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as doc_format_code
 from ic_trans_detail where trans_flag = 406 and last_status = 0 
 )
 , chq_movement as (
 select 
 cb_chq_list.chq_get_date
 , ic_trans_detail.doc_date
 , case 
 when ic_trans_detail.trans_flag = 451 then 2
 when ic_trans_detail.trans_flag = 453 then 3
 when ic_trans_detail.trans_flag = 452 then 4
 when ic_trans_detail.trans_flag = 456 then 7
 else -1 end as chq_status 
 , ic_trans_detail.chq_number
 , cb_chq_list.chq_due_date
 , ic_trans_detail.doc_no 
 , cb_chq_list.ap_ar_code as cust_code 
 , ic_trans_detail.bank_name as bank_code
 , ic_trans_detail.bank_branch 
 , ic_trans_detail.sum_amount
 , ic_trans_detail.sum_of_cost
 , ic_trans_detail.sum_amount_2
 , cb_chq_list.person_code as sale_code 
 , case when ic_trans_detail.trans_flag in (451,453) then ic_trans_detail.item_code else '' end as pass_book_code
 , cb_chq_list.doc_ref 
 , cb_chq_list.external_chq
 , (select doc_format_code from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as doc_format_code
 from ic_trans_detail join cb_chq_list on 
 cb_chq_list.chq_number = ic_trans_detail.chq_number 
 and cb_chq_list.doc_ref = ic_trans_detail.doc_ref 
 where ic_trans_detail.trans_flag in (451, 452, 453, 456) and last_status = 0
 )
 
 , chq_transaction as (
 select chq_get_date, doc_date, status, chq_number, chq_due_date, doc_no, cust_code
 , (select ap_supplier.name_1 from ap_supplier where ap_supplier.code = chq_trans.cust_code) as  cust_name
 , bank_code
 , (select erp_bank.name_1 from erp_bank where erp_bank.code = chq_trans.bank_code limit 1) as bank_name
 , coalesce((select erp_bank_branch.name_1 from erp_bank_branch where erp_bank_branch.code = chq_trans.bank_branch and erp_bank_branch.bank_code = chq_trans.bank_code limit 1), chq_trans.bank_branch) as  bank_branch
 , sum_amount as amount, sum_of_cost, sum_amount_2
 , sale_code as remark, pass_book_code, doc_ref, external_chq
 , (case 
 when(status = 0) then 'เช็คจ่าย' 
 when(status = 1) then 'เช็คนำฝาก' 
 when(status = 2) then 'เช็คจ่ายผ่าน' 
 when(status = 3) then 'เช็คจ่ายรับคืน' 
 when(status = 4) then 'เช็คจ่ายยกเลิก' 
 when(status = 5) then 'เช็คขายลด' 
 when(status = 6) then 'เช็คคืนนำเข้าใหม่' 
 
 when(status = 7) then 'เช็คจ่ายเปลี่ยนเช็ค'
 when(status = 8) then 'เช็คตั้งหนี้ใหม่'
 else ''
 end
 ) as status_text
 ,  (select form_code_5 from erp_doc_format where erp_doc_format.code = doc_format_code) as doc_start
 , coalesce(LEAD (doc_date, 1) over ( partition by chq_number, doc_ref order by status), date '9999-12-31') as n_date
 from ( "); // chq_in
                // The issue rows from chq_in take doc_date as chq_get_date, an empty
                // pass_book_code and their own doc_no as doc_ref. This lets them share a partition
                // with the movement rows from cb_chq_list that carry that doc_ref.
                chqDetailCte.Append(@"select doc_date as chq_get_date, doc_date, chq_status as status, chq_number, chq_due_date, doc_no, cust_code, bank_code, bank_branch, sum_amount, sum_of_cost, sum_amount_2, sale_code 
 , '' as pass_book_code 
 , doc_no as doc_ref 
 , external_chq, doc_format_code
 from chq_in 
 union all
 select chq_get_date, doc_date, chq_status as status, chq_number, chq_due_date, doc_no, cust_code, bank_code, bank_branch, sum_amount, sum_of_cost, sum_amount_2, sale_code 
 , pass_book_code 
 , doc_ref 
 , external_chq, doc_format_code
 from chq_movement ) as chq_trans order by status, doc_date, chq_number ) ");

                // PostgreSQL DISTINCT ON keeps the first row of each (chq_number, doc_ref) in the
                // ORDER BY order. With doc_date desc, n_date desc, that is the latest movement
                // that passed the WHERE clause.
                string chqQuery = " select distinct on (chq_number, doc_ref) chq_get_date, doc_date, status, chq_number, chq_due_date, doc_no, cust_code, cust_name, bank_code, bank_name, bank_branch, amount, sum_of_cost, sum_amount_2 " +
                    " , remark, pass_book_code, doc_ref, external_chq, status_text, doc_start, n_date " +
                    " from chq_transaction as t ";

                // The ORDER BY must start with the DISTINCT ON columns. This order also becomes
                // the row order of _chqDataTable, and Select in _getDataObject keeps that order
                // for the cheque rows.
                string cheqQueryReportStr = chqDetailCte.ToString() + chqQuery + ((whereStr.Length > 0) ? " where " + whereStr : "") +
                    " order by chq_number, doc_ref, doc_date desc, n_date desc ";

                // Runs the same filter without DISTINCT ON, so it can list a date whose cheque
                // rows were all dropped by DISTINCT ON; _getDataObject skips such dates.
                string withGroupByDate = " select distinct doc_date " +
                    " from chq_transaction as t ";

                string chqDateQueryReportStr = chqDetailCte.ToString() + withGroupByDate + ((whereStr.Length > 0) ? " where " + whereStr : "") +
                    " order by doc_date ";

                // Gives the status groups per date under the same filter; status_text is carried
                // along so that the header does not need another lookup.
                string withGroupBySatus = " select distinct doc_date, status, status_text " +
                    " from chq_transaction as t ";
                string chqStatusQueryReportStr = chqDetailCte.ToString() + withGroupBySatus + ((whereStr.Length > 0) ? " where " + whereStr : "") +
                    " order by doc_date ";

                // รายงาน
                MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();

                // _queryStream returns a DataSet, and only its first table is used. The three
                // loads run in sequence, so an exception in any of them skips the later ones.
                this._chqDataTable = _myFrameWork._queryStream(MyLib._myGlobal._databaseName, cheqQueryReportStr.ToString()).Tables[0];
                this._dateDataTable = _myFrameWork._queryStream(MyLib._myGlobal._databaseName, chqDateQueryReportStr.ToString()).Tables[0];
                this._chqStatusDatatable = _myFrameWork._queryStream(MyLib._myGlobal._databaseName, chqStatusQueryReportStr.ToString()).Tables[0]; /// ตามสถาณะเช็คจ่าย
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                this._view1._loadDataByThreadSuccess = false;
                return;
            }
            // Reached only when all three tables were loaded.
            this._view1._loadDataByThreadSuccess = true;
        }

        /// <summary>
        /// Turns the three tables into report rows. The outer loop runs over dates, the middle loop
        /// over the statuses found on that date, and the inner loop over cheques with that date and
        /// status. Each status group ends with a summary row, an optional T row and an optional R
        /// row, and the grand totals sum only the T and R rows.
        /// </summary>
        protected override void _getDataObject()
        {
            // The grand-total accumulators. The "Out" counters and totals collect the T subsets,
            // and the "Cancel" ones collect the R subsets.
            int chqOutTransAll = 0, chqOutTransBank = 0, chqOutTransCountry = 0, chqOutTransDraff = 0;
            decimal totalAllBank = 0, totalAllCountry = 0, totalAllDraff = 0, totalAll = 0;

            int chqCancelTransAll = 0, chqCancelTransBank = 0, chqCancelTransCountry = 0, chqCancelTransDraff = 0;
            decimal totalCancelAllBank = 0, totalCancelAllCountry = 0, totalCancelAllDraff = 0, totalCancelAll = 0;

            /// day loop
            for (int i = 0; i < this._dateDataTable.Rows.Count; i++)
            {
                // The date text read here is placed as a quoted literal in each Select filter
                // below, so matching depends on DataTable.Select parsing it back to the same
                // doc_date value.
                string docDate = this._dateDataTable.Rows[i][0].ToString();
                DataRow[] findDate = this._chqStatusDatatable.Select(" doc_date = '" + docDate + "' ");

                // Dates with no status group add no row at all, not even an empty date heading.
                if (findDate.Length == 0)
                    continue;

                _objectListType rowDay = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 0, true) ;
                this._view1._createEmtryColumn(objectRowDocDate, rowDay);
                this._view1._addDataColumn(objectRowDocDate, rowDay, 0, MyLib._myGlobal._convertDateFromQuery(docDate).ToString("dd/MM/yyyy"), this._view1._fontStandard, _cellAlign.Center, 0);
                /// หา status group ตามวันที่
                for (int ca = 0; ca < findDate.Length; ca++)
                {
                    // chqGetDate holds the status code of this group, not a date; it is used as
                    // the status value in every Select below.
                    string chqGetDate = findDate[ca]["status"].ToString();
                    string chqStatusText = findDate[ca]["status_text"].ToString();

                    DataRow[] findChqStatus = this._chqDataTable.Select(" doc_date = '" + docDate + "' AND status = '" + chqGetDate + "' ");

                    // Because the status list was built without DISTINCT ON, a status can be
                    // listed that no kept cheque row has; such a group adds no header.
                    if (findChqStatus.Length == 0)
                        continue;

                    /// header status
                    _objectListType headerStatusColumn = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 1, true);
                    this._view1._createEmtryColumn(objectRowChqStatus, headerStatusColumn);

                    this._view1._addDataColumn(objectRowChqStatus, headerStatusColumn, 0, chqStatusText, this._view1._fontStandard, _cellAlign.Center, 0);

                    // last row
                    decimal sumTotalAmount = 0, sumTotalCost = 0, sumTotalAmount2 = 0;
                    int chqZoneCount = 0, chqBackCount = 0, chqBankCount = 0;

                    /// chqoutgroup loop
                    for (int cp = 0; cp < findChqStatus.Length; cp++)
                    {
                        string chqNumber = findChqStatus[cp]["chq_number"].ToString();
                        // The due date is reformatted as dd/MM/yyyy through _convertDateFromQuery
                        // for display; the amount columns are parsed and re-rendered with two
                        // decimals.
                        string chqDueDate = MyLib._myGlobal._convertDateFromQuery(findChqStatus[cp]["chq_due_date"].ToString()).ToString("dd/MM/yyyy");
                        string chqDocRef = findChqStatus[cp]["doc_ref"].ToString();
                        string chqCustCode = findChqStatus[cp]["cust_code"].ToString();
                        string chqCustName = findChqStatus[cp]["cust_name"].ToString();

                        string chqBankCode = findChqStatus[cp]["bank_code"].ToString();
                        string chqBankName = findChqStatus[cp]["bank_name"].ToString();
                        string chqBranch = findChqStatus[cp]["bank_branch"].ToString();
                        string chqAmount = MyLib._myGlobal._decimalPhase(findChqStatus[cp]["amount"].ToString()).ToString("#,###,##0.00");
                        string chqCost = MyLib._myGlobal._decimalPhase(findChqStatus[cp]["sum_of_cost"].ToString()).ToString("#,###,##0.00");
                        string chqAmount2 = MyLib._myGlobal._decimalPhase(findChqStatus[cp]["sum_amount_2"].ToString()).ToString("#,###,##0.00");
                        string chqRemark = findChqStatus[cp]["remark"].ToString();
                        string docStart = findChqStatus[cp]["doc_start"].ToString();

                        // The amounts are parsed again from the raw column values instead of from
                        // the formatted strings above, since those strings contain thousands
                        // separators.
                        sumTotalAmount += MyLib._myGlobal._decimalPhase(findChqStatus[cp]["amount"].ToString());
                        sumTotalCost += MyLib._myGlobal._decimalPhase(findChqStatus[cp]["sum_of_cost"].ToString());
                        sumTotalAmount2 += MyLib._myGlobal._decimalPhase(findChqStatus[cp]["sum_amount_2"].ToString());

                        // external_chq picks the flag shown in the first column: 1 gives (C), 2
                        // gives (D), and any other value, including an empty one that parses to 0,
                        // gives (B).
                        int externalChq = MyLib._myGlobal._intPhase(findChqStatus[cp]["external_chq"].ToString());
                        string flagType = "";
                        if (externalChq == 1) // ต่างประเทศ
                        {
                            flagType = "(C)";
                            chqZoneCount++;
                        }
                        else if (externalChq == 2) // Draff
                        {
                            flagType = "(D)";
                            chqBackCount++;
                        }
                        else // ในเขต
                        {
                            flagType = "(B)";
                            chqBankCount++;
                        }

                        // detail
                        _objectListType rowDetail = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 0, true);
                        this._view1._createEmtryColumn(objectRowCheque, rowDetail);
                        this._view1._addDataColumn(objectRowCheque, rowDetail, 0, flagType, this._view1._fontStandard, _cellAlign.Center, 0);
                        this._view1._addDataColumn(objectRowCheque, rowDetail, 1, chqNumber, this._view1._fontStandard, _cellAlign.Center, 0);
                        this._view1._addDataColumn(objectRowCheque, rowDetail, 2, chqDueDate, this._view1._fontStandard, _cellAlign.Center, 0);
                        this._view1._addDataColumn(objectRowCheque, rowDetail, 3, chqDocRef, this._view1._fontStandard, _cellAlign.Center, 0);
                        // The customer, name, bank name and branch cells pass the extra trailing
                        // true argument, unlike the code, date and amount cells.
                        this._view1._addDataColumn(objectRowCheque, rowDetail, 4, chqCustCode, this._view1._fontStandard, _cellAlign.Center, 0, _columnBorder.None, _cellType.String, Color.Black, true);
                        this._view1._addDataColumn(objectRowCheque, rowDetail, 5, chqCustName, this._view1._fontStandard, _cellAlign.Center, 0, _columnBorder.None, _cellType.String, Color.Black, true);
                        this._view1._addDataColumn(objectRowCheque, rowDetail, 6, chqBankCode, this._view1._fontStandard, _cellAlign.Center, 0);
                        this._view1._addDataColumn(objectRowCheque, rowDetail, 7, chqBankName, this._view1._fontStandard, _cellAlign.Center, 0, _columnBorder.None, _cellType.String, Color.Black, true);
                        this._view1._addDataColumn(objectRowCheque, rowDetail, 8, chqBranch, this._view1._fontStandard, _cellAlign.Center, 0, _columnBorder.None, _cellType.String, Color.Black, true);
                        this._view1._addDataColumn(objectRowCheque, rowDetail, 9, chqAmount, this._view1._fontStandard, _cellAlign.Right, 0);
                        this._view1._addDataColumn(objectRowCheque, rowDetail, 10, chqCost, this._view1._fontStandard, _cellAlign.Right, 0);
                        this._view1._addDataColumn(objectRowCheque, rowDetail, 11, chqAmount2, this._view1._fontStandard, _cellAlign.Right, 0);
                    }

                    // last row
                    string totalDetail = "รวม : " + MyLib._myGlobal._convertDateFromQuery(docDate).ToString("dd/MM/yyyy") + " " + chqStatusText + " " + findChqStatus.Length.ToString() + " ฉบับ" +
                        ((chqBankCount > 0) ? " เช็คในเขต " + chqBankCount.ToString() + " ฉบับ" : "") +
                        ((chqZoneCount > 0) ? " เช็คนอกเขต " + chqZoneCount.ToString() + " ฉบับ" : "") +
                        ((chqBackCount > 0) ? " ดราฟต์ " + chqBackCount.ToString() + " ฉบับ" : "");
                    // The subtotal amounts use the company's item decimal setting through
                    // _formatNumberForReport, while the cheque rows above use a fixed two-decimal
                    // format.
                    string totalAmountText = MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, sumTotalAmount);
                    _objectListType rowTotalDetail = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true);
                    this._view1._createEmtryColumn(objectRowTotal, rowTotalDetail);
                    this._view1._addDataColumn(objectRowTotal, rowTotalDetail, 0, "", this._fontStandardBold, _cellAlign.Center, 0);
                    this._view1._addDataColumn(objectRowTotal, rowTotalDetail, 1, totalDetail, this._fontStandardBold, _cellAlign.Center, 0);
                    this._view1._addDataColumn(objectRowTotal, rowTotalDetail, 2, totalAmountText, this._fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Number);
                    this._view1._addDataColumn(objectRowTotal, rowTotalDetail, 3, MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, sumTotalCost), this._fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Number);
                    this._view1._addDataColumn(objectRowTotal, rowTotalDetail, 4, MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, sumTotalAmount2), this._fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Number);
                    this._view1._addDataColumn(objectRowTotal, rowTotalDetail, 5, "", this._fontStandardBold, _cellAlign.Center, 0);

                    /// ส่วนของ T ออก
                    DataRow[] findchqIn = this._chqDataTable.Select(" doc_date = '" + docDate + "' AND status = '" + chqGetDate + "' AND doc_start = 'T' ");

                    if (findchqIn.Length > 0)
                    {
                        // The three counters are reused here with other meanings: chqBackCount
                        // counts external_chq 1, chqBankCount counts 2, and chqZoneCount counts
                        // any other value. They are reset because the detail loop counted with
                        // different meanings.
                        chqZoneCount = 0;
                        chqBackCount = 0;
                        chqBankCount = 0;
                        decimal totalAmount = 0m;
                        decimal sumBank = 0;
                        decimal sumCountry = 0;
                        decimal sumDraff = 0;

                        //รวมสถานะเลยวันที่
                        for (int ch = 0; ch < findchqIn.Length; ch++)
                        {
                            decimal amount = MyLib._myGlobal._decimalPhase(findchqIn[ch]["amount"].ToString());
                            int externalChq = MyLib._myGlobal._intPhase(findchqIn[ch]["external_chq"].ToString());

                            if (externalChq == 1) // ต่างประเทศ
                            {
                                chqBackCount += 1;
                                sumCountry += amount;
                            }
                            else if (externalChq == 2) // Draff
                            {
                                chqBankCount += 1;
                                sumDraff += amount;
                            }
                            else // ในเขต
                            {
                                chqZoneCount += 1;
                                sumBank += amount;
                            }
                            // totalAmount always equals sumBank + sumCountry + sumDraff, since
                            // each row adds to exactly one of them.
                            totalAmount += amount;
                        }

                        // The amounts are concatenated into the format string, and the counts fill
                        // the placeholders. {0} is the row count, {1} is chqZoneCount (other
                        // values, B), {2} is chqBackCount (1, C) and {3} is chqBankCount (2,
                        // draft), so each count sits beside its matching sum.
                        totalDetail = String.Format("เช็ค T จำนวน  {0} ฉบับ มูลค่า " + totalAmount.ToString("#,###,##0.00") + " บาท  ในเขต (B) - {1} ฉบับ มูลค่า " + sumBank.ToString("#,###,##0.00") + " บาท  นอกเขต(C) {2} ฉบับ มูลค่า " + sumCountry.ToString("#,###,##0.00") + " บาท  ดร๊าฟ - {3} ฉบับ มูลค่า " + sumDraff.ToString("#,###,##0.00") + " บาท ",
                       findchqIn.Length,
                        chqZoneCount,
                        chqBackCount,
                        chqBankCount
                    );

                        // The T summary row goes directly after the status group's summary row and
                        // only when at least one T row exists.
                        _objectListType rowTotalDetail2 = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true);
                        this._view1._createEmtryColumn(objectRowTotal, rowTotalDetail2);
                        this._view1._addDataColumn(objectRowTotal2, rowTotalDetail2, 0, "", this._fontStandardBold, _cellAlign.Center, 0);
                        this._view1._addDataColumn(objectRowTotal2, rowTotalDetail2, 1, totalDetail, this._fontStandardBold, _cellAlign.Center, 0);
                        this._view1._addDataColumn(objectRowTotal2, rowTotalDetail2, 2, "", this._fontStandardBold, _cellAlign.Right, 0);

                        /// จำนวนเช็คออก
                        chqOutTransAll += chqBankCount + chqBackCount + chqZoneCount;
                        chqOutTransCountry += chqBackCount;
                        chqOutTransDraff += chqBankCount;
                        chqOutTransBank += chqZoneCount;
                        /// จำนวนเงินเช็คออก
                        totalAllCountry += sumCountry;
                        totalAllDraff += sumDraff;
                        totalAllBank += sumBank;
                        totalAll += totalAmount;
                    }
                    /// ส่วนของ R คืน

                    DataRow[] findchqOut = this._chqDataTable.Select(" doc_date = '" + docDate + "' AND status = '" + chqGetDate + "' AND doc_start = 'R' ");

                    if (findchqOut.Length > 0)
                    {
                        // The reset is needed because the T block may have left counts in these
                        // variables for this same group.
                        chqZoneCount = 0;
                        chqBackCount = 0;
                        chqBankCount = 0;
                        decimal sumBank = 0;
                        decimal sumCountry = 0;
                        decimal sumDraff = 0;
                        decimal totalAmount2 = 0;
                        //รวมสถานะเลยวันที่
                        for (int ch = 0; ch < findchqOut.Length; ch++)
                        {
                            int externalChq = MyLib._myGlobal._intPhase(findchqOut[ch]["external_chq"].ToString());
                            decimal amount = MyLib._myGlobal._decimalPhase(findchqOut[ch]["amount"].ToString());
                            totalAmount2 += amount;

                            if (externalChq == 1) // ต่างประเทศ
                            {
                                chqBackCount += 1;
                                sumCountry += amount;
                            }
                            else if (externalChq == 2) // Draff
                            {
                                chqBankCount += 1;
                                sumDraff += amount;
                            }
                            else // ในเขต
                            {
                                chqZoneCount += 1;
                                sumBank += amount;
                            }
                        }

                        /// จำนวนเช็คคืน
                        chqCancelTransAll += chqBankCount + chqBackCount + chqZoneCount;
                        chqCancelTransCountry += chqBackCount;
                        chqCancelTransDraff += chqBankCount;
                        chqCancelTransBank += chqZoneCount;
                        /// จำนวนเงินเช็คคืน
                        totalCancelAllCountry += sumCountry;
                        totalCancelAllDraff += sumDraff;
                        totalCancelAllBank += sumBank;
                        totalCancelAll += totalAmount2;

                        // last row
                        totalDetail = String.Format("เช็ค R จำนวน  {0} ฉบับ มูลค่า " + totalAmount2.ToString("#,###,##0.00") + " บาท  ในเขต (B) - {1} ฉบับ มูลค่า " + sumBank.ToString("#,###,##0.00") + " บาท  นอกเขต(C) {2} ฉบับ มูลค่า " + sumCountry.ToString("#,###,##0.00") + " บาท  ดร๊าฟ - {3} ฉบับ มูลค่า " + sumDraff.ToString("#,###,##0.00") + " บาท ",
                            findchqOut.Length,
                            chqZoneCount,
                            chqBackCount,
                            chqBankCount
                        );

                        // The R row follows the T row when both exist. A group with neither adds
                        // only its own summary row.
                        _objectListType rowTotalDetail3 = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true);
                        this._view1._createEmtryColumn(objectRowTotal, rowTotalDetail3);
                        this._view1._addDataColumn(objectRowTotal2, rowTotalDetail3, 0, "", this._fontStandardBold, _cellAlign.Center, 0);
                        this._view1._addDataColumn(objectRowTotal2, rowTotalDetail3, 1, totalDetail, this._fontStandardBold, _cellAlign.Center, 0);
                        this._view1._addDataColumn(objectRowTotal2, rowTotalDetail3, 2, "", this._fontStandardBold, _cellAlign.Right, 0);
                    }
                }
            }

            // last rowAll
            int totalAllCall = chqOutTransAll + chqCancelTransAll;
            int totalAllBankCall = chqOutTransBank + chqCancelTransBank;
            int totalAllCountryCall = chqOutTransCountry + chqCancelTransCountry;
            int totalAllDraffCall = chqOutTransDraff + chqCancelTransDraff;
            decimal totalAllCalc = totalAll + totalCancelAll;
            // As in the per-status row, each type's count is added only when it is above zero, and
            // the combined amount is always shown.
            string totalDetailAll = "รวมทั้งสิ้น : " + totalAllCall.ToString() + " ฉบับ" +
                ((totalAllBankCall > 0) ? " เช็คในเขต " + totalAllBankCall.ToString() + " ฉบับ" : "") +
                ((totalAllCountryCall > 0) ? " เช็คนอกเขต " + totalAllCountryCall.ToString() + " ฉบับ" : "") +
                ((totalAllDraffCall > 0) ? " ดราฟต์ " + totalAllDraffCall.ToString() + " ฉบับ" : "") + " รวมมูลค่า " + totalAllCalc.ToString("#,###,##0.00") + " บาท";

            // Only columns 0 to 3 of the six-column total layout are written for this row.
            _objectListType rowTotalDetailAll = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true);
            this._view1._createEmtryColumn(objectRowTotal, rowTotalDetailAll);
            this._view1._addDataColumn(objectRowTotal, rowTotalDetailAll, 0, "", this._fontStandardBold, _cellAlign.Center, 0);
            this._view1._addDataColumn(objectRowTotal, rowTotalDetailAll, 1, totalDetailAll, this._fontStandardBold, _cellAlign.Center, 0);
            this._view1._addDataColumn(objectRowTotal, rowTotalDetailAll, 2, "", this._fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Number);
            this._view1._addDataColumn(objectRowTotal, rowTotalDetailAll, 3, "", this._fontStandardBold, _cellAlign.Center, 0);

            // The grand T line uses the same format as the per-group T line, but its arguments are
            // in Bank, Country, Draff order, which matches the B, C and draft placeholders.
            string totalDetailAllIn = String.Format("เช็ค T จำนวน  {0} ฉบับ มูลค่า " + totalAll.ToString("#,###,##0.00") + " บาท  ในเขต (B) - {1} ฉบับ มูลค่า " + totalAllBank.ToString("#,###,##0.00") + " บาท  นอกเขต(C) {2} ฉบับ มูลค่า " + totalAllCountry.ToString("#,###,##0.00") + " บาท  ดร๊าฟ - {3} ฉบับ มูลค่า " + totalAllDraff.ToString("#,###,##0.00") + " บาท ",
                       chqOutTransAll,
                        chqOutTransBank,
                        chqOutTransCountry,
                        chqOutTransDraff
                    );

            _objectListType rowTotalDetailAllIn = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true);
            this._view1._createEmtryColumn(objectRowTotal, rowTotalDetailAllIn);
            this._view1._addDataColumn(objectRowTotal2, rowTotalDetailAllIn, 0, "", this._fontStandardBold, _cellAlign.Center, 0);
            this._view1._addDataColumn(objectRowTotal2, rowTotalDetailAllIn, 1, totalDetailAllIn, this._fontStandardBold, _cellAlign.Center, 0);
            this._view1._addDataColumn(objectRowTotal2, rowTotalDetailAllIn, 2, "", this._fontStandardBold, _cellAlign.Right, 0);

            // The grand R line mirrors the grand T line, using the Cancel accumulators.
            string totalDetailAllOut = String.Format("เช็ค R จำนวน  {0} ฉบับ มูลค่า " + totalCancelAll.ToString("#,###,##0.00") + " บาท  ในเขต (B) - {1} ฉบับ มูลค่า " + totalCancelAllBank.ToString("#,###,##0.00") + " บาท  นอกเขต(C) {2} ฉบับ มูลค่า " + totalCancelAllCountry.ToString("#,###,##0.00") + " บาท  ดร๊าฟ - {3} ฉบับ มูลค่า " + totalCancelAllDraff.ToString("#,###,##0.00") + " บาท ",
                       chqCancelTransAll,
                        chqCancelTransBank,
                        chqCancelTransCountry,
                        chqCancelTransDraff
                    );

            _objectListType rowTotalDetailAllOut = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true);
            this._view1._createEmtryColumn(objectRowTotal, rowTotalDetailAllOut);
            this._view1._addDataColumn(objectRowTotal2, rowTotalDetailAllOut, 0, "", this._fontStandardBold, _cellAlign.Center, 0);
            this._view1._addDataColumn(objectRowTotal2, rowTotalDetailAllOut, 1, totalDetailAllOut, this._fontStandardBold, _cellAlign.Center, 0);
            this._view1._addDataColumn(objectRowTotal2, rowTotalDetailAllOut, 2, "", this._fontStandardBold, _cellAlign.Right, 0);
        }

        /// <summary>
        /// Defines the row layouts used by _getDataObject and stores them in the fields; it returns
        /// true, which the base report receives as the result of this step.
        /// </summary>
        protected override bool _getDetailObject()
        {
            /// Header Row
            objectRowDocDate = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 0, true, _columnBorder.Bottom) ;
            this._view1._addColumn(objectRowDocDate, 100f, true, _columnBorder.None, _columnBorder.None, "", "วันที่จ่ายเช็ค", "", _cellAlign.Center);

            // The status heading row is a single 100-wide column at level 1, used by each status
            // group's header.
            objectRowChqStatus = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 1, true);
            this._view1._addColumn(objectRowChqStatus, 100f, true, _columnBorder.None, _columnBorder.None, "", "สถานะเช็ค", "", _cellAlign.Center);

            /// detail Row
            objectRowCheque = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 0, true, _columnBorder.Circle) ;
            this._view1._addColumn(objectRowCheque, 3f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);
            this._view1._addColumn(objectRowCheque, 6f, true, _columnBorder.None, _columnBorder.None, "", "เลขที่เช็ค", "", _cellAlign.Center);
            this._view1._addColumn(objectRowCheque, 9f, true, _columnBorder.None, _columnBorder.None, "", "วันที่ครบกำหนด", "", _cellAlign.Center);
            this._view1._addColumn(objectRowCheque, 10f, true, _columnBorder.None, _columnBorder.None, "", "เลขที่เอกสาร", "", _cellAlign.Center);
            this._view1._addColumn(objectRowCheque, 6f, true, _columnBorder.None, _columnBorder.None, "", "รหัสเจ้าหนี้", "", _cellAlign.Center);
            this._view1._addColumn(objectRowCheque, 18f, true, _columnBorder.None, _columnBorder.None, "", "ชื่อเจ้าหนี้", "", _cellAlign.Center);
            this._view1._addColumn(objectRowCheque, 6f, true, _columnBorder.None, _columnBorder.None, "", "B", "", _cellAlign.Center);
            this._view1._addColumn(objectRowCheque, 8f, true, _columnBorder.None, _columnBorder.None, "", "ธนาคาร", "", _cellAlign.Center);
            this._view1._addColumn(objectRowCheque, 8f, true, _columnBorder.None, _columnBorder.None, "", "สาขา", "", _cellAlign.Center);
            this._view1._addColumn(objectRowCheque, 8f, true, _columnBorder.None, _columnBorder.None, "", "จำนวนเงิน", "", _cellAlign.Right);
            this._view1._addColumn(objectRowCheque, 8f, true, _columnBorder.None, _columnBorder.None, "", "ค่าใช้จ่าย", "", _cellAlign.Right);
            this._view1._addColumn(objectRowCheque, 8f, true, _columnBorder.None, _columnBorder.None, "", "คงเหลือ", "", _cellAlign.Right);

            /// total row
            objectRowTotal = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 2, true);
            objectRowTotal._show = false;
            this._view1._addColumn(objectRowTotal, 1f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);
            this._view1._addColumn(objectRowTotal, 65f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);
            this._view1._addColumn(objectRowTotal, 8f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            this._view1._addColumn(objectRowTotal, 8f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            this._view1._addColumn(objectRowTotal, 8f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            this._view1._addColumn(objectRowTotal, 6f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);

            // The second total layout has three columns with a wide 89 text cell; the T and R
            // lines write their single text into index 1.
            objectRowTotal2 = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 2, true);
            objectRowTotal2._show = false;
            this._view1._addColumn(objectRowTotal2, 1f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);
            this._view1._addColumn(objectRowTotal2, 89f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);
            this._view1._addColumn(objectRowTotal2, 6f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Center);

            return true;
        }
    }
}
