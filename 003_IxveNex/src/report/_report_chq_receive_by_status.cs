/*
 * Produces a landscape report of received cheques, grouped by receive date and then by cheque
 * status. _showConditon shows a condition dialog and starts a build. _loadDataByThread reads that
 * dialog's screen and runs one SQL query over cb_chq_list limited to chq_type = 1 plus the chosen
 * filters. It then derives a table of distinct dates and a table of distinct date/status pairs
 * from the result. _getDetailObject defines four row templates (date heading, status heading,
 * cheque line, summary line), and _getDataObject walks the dates and statuses to emit rows from
 * them. Loading reads _condition._screen, so the dialog must have been created by _showConditon
 * first.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using SMLReport._report;
using MyLib;

namespace IxveNex.report
{
    public class _report_chq_receive_by_status : _viewReport
    {
        string reportName = "รายงานรายละเอียดเช็ครับ-ตามวันที่รับ-ตามสถานะเช็ค";
        /// <summary>
        /// Created on the first _showConditon call and kept, so values entered in the dialog carry
        /// over to the next run.
        /// </summary>
        _conditionReportChqReceivedByStatusForm _condition;
        /// <summary>
        /// One row per distinct chq_get_date in _chqDataTable; this drives the outer loop of
        /// _getDataObject.
        /// </summary>
        DataTable _dateDataTable;
        /// <summary>
        /// Distinct (chq_get_date, status) pairs. Status here is the text label produced by the
        /// query's CASE, not the numeric code.
        /// </summary>
        DataTable _chqStatusDatatable;
        /// <summary>
        /// Full query result; _getDataObject filters it repeatedly with DataTable.Select for each
        /// date/status group.
        /// </summary>
        DataTable _chqDataTable;

        /// <summary>
        /// The four templates below are built in _getDetailObject and passed to _createEmtryColumn
        /// and _addDataColumn as the layout for each data row.
        /// </summary>
        _objectListType objectRowDocDate;
        _objectListType objectRowChqStatus;
        _objectListType objectRowCheque;

        _objectListType objectRowTotal;
        /// <summary>
        /// Bold version of the view's standard font, used for every cell of the summary rows.
        /// </summary>
        Font _fontStandardBold;

        /// <summary>
        /// Sets the title, a bold 14-point header font and landscape paper. The bold font is
        /// derived from _view1._fontStandard, so it follows whatever size that font has.
        /// </summary>
        public _report_chq_receive_by_status()
        {
            _reportName = reportName;
            _view1._fontHeader1 = new Font("Angsana New", 14, FontStyle.Bold);
            this._view1._pageSetupDialog.PageSettings.Landscape = true;

            _fontStandardBold = new Font(_view1._fontStandard, FontStyle.Bold);
        }

        /// <summary>
        /// The build runs only when the dialog returns OK. _conditionText is taken from the dialog
        /// before _buildReport is called.
        /// </summary>
        protected override void _showConditon()
        {
            if (_condition == null)
                _condition = new _conditionReportChqReceivedByStatusForm(reportName);
            if (_condition.ShowDialog(_g.g._mainForm) == DialogResult.OK)
            {
                _conditionText = _condition.getConditionText();
                this._view1._buildReport(_reportType.show);
            }
        }

        /// <summary>
        /// Reads every filter from the dialog, builds the SQL text, runs it and splits the result
        /// into grouping tables. Any exception is shown in a message box and marks the load as
        /// failed. Success is set only after the whole try block completes.
        /// </summary>
        protected override void _loadDataByThread()
        {
            try
            {
                // Comma-separated list of passbook codes; an empty string means no passbook
                // filter.
                string passbook = (_condition._screen._getDataStr("pass_book_code"));
                // These values go into the SQL exactly as returned, with no added quotes, so
                // _getDataStrQuery must already supply them in query-literal form.
                string fromDocDate = _condition._screen._getDataStrQuery(_g.d.resource_report._from_date);
                string toDocDate = _condition._screen._getDataStrQuery(_g.d.resource_report._to_date);
                // Combo selections arrive as numbers; 0 (the first entry) means no filter for both
                // status and type.
                int chqStatus = _g.g._intPhase(_condition._screen._getDataNumber("chq_status").ToString());
                int chqType = _g.g._intPhase(_condition._screen._getDataNumber("chq_type").ToString());
                string docFormatCode = _condition._screen._getDataStr("doc_format_code");

                // whereString starts with the receive-date clause, so it is never empty. Every
                // Length > 0 check below is therefore true, and each later filter is joined with
                // AND.
                StringBuilder whereString = new StringBuilder();
                whereString.Append(" and chq_get_date between " + fromDocDate + " and " + toDocDate + " ");

                if (passbook.Length > 0)
                {
                    StringBuilder tmpPassbook = new StringBuilder();

                    // Each piece is quoted separately with its single quotes doubled. For example,
                    // "A,B" becomes 'A','B'. Spaces are not trimmed, so "A, B" gives 'A',' B'.
                    string[] passBookSplit = passbook.Split(',');
                    for (int row = 0; row < passBookSplit.Length; row++)
                    {
                        if (tmpPassbook.Length > 0)
                            tmpPassbook.Append(",");
                        tmpPassbook.Append("'" + passBookSplit[row].Replace("'", "''") + "'");
                    }

                    if (whereString.Length > 0)
                        whereString.Append(" AND ");
                    whereString.Append(" pass_book_code in (" + tmpPassbook + ") ");
                }

                if (docFormatCode.Length > 0)
                {
                    if (whereString.Length > 0)
                        whereString.Append(" AND ");
                    // Prefix match on doc_ref; for example, a code of "RV" matches doc_ref values
                    // such as "RV001".
                    whereString.Append(" doc_ref like '" + docFormatCode.Replace("'", "''") + "%' ");
                }

                if (chqStatus > 0)
                {
                    if (whereString.Length > 0)
                        whereString.Append(" AND ");

                    // Options 1 to 5 are statuses 0 to 4 and option 6 is status 8, as in the other
                    // cheque reports.
                    whereString.Append(" status = " + ((chqStatus == 6) ? 8 : chqStatus - 1) + " ");
                }

                // Option 1 maps to external_chq 0, option 2 to 1 and option 3 to 2, following
                // chequeType = chqType - 1. _getDataObject labels those values (B), (C) and (D).
                if (chqType > 0)
                {
                    if (whereString.Length > 0)
                        whereString.Append(" AND ");
                    int chequeType = chqType - 1;
                    whereString.Append(" external_chq = " + (chequeType) + " ");
                }

                // SQL fragment giving "salesCode/name" for each cheque. For trans_flag 239 it
                // looks up the sale code in ap_ar_trans; for any other flag it uses ic_trans. In
                // both cases the document is matched on doc_ref and the same trans_flag. The
                // result is aliased as remark and shown in the last cheque column.
                string _sale_name_merge = " case " +
                    " when trans_flag in (239) " +
                    " then (select ap_ar_trans.sale_code || '/' || erp_user.name_1 from ap_ar_trans join erp_user on erp_user.code = ap_ar_trans.sale_code where ap_ar_trans.trans_flag = cb_chq_list.trans_flag and cb_chq_list.doc_ref = ap_ar_trans.doc_no) " +
                    " else (select ic_trans.sale_code || '/' || erp_user.name_1 from ic_trans join erp_user on erp_user.code = ic_trans.sale_code where ic_trans.trans_flag = cb_chq_list.trans_flag and cb_chq_list.doc_ref = ic_trans.doc_no) " +
                    " end ";

                // The CASE turns numeric status 0–7 into text labels, and any other code gets an
                // empty label. The WHERE clause still filters on the raw numeric column. doc_start
                // holds the first character of doc_ref and is used later for the T and R
                // summaries.
                string[] whereQuery = {
                "select chq_get_date,chq_number,chq_due_date,doc_ref,ap_ar_code,bank_code,pass_book_code, " +
                " (select ar_customer.name_1 from ar_customer where ar_customer.code = cb_chq_list.ap_ar_code) as sup_name," +
                " (select erp_bank.name_1 from erp_bank where erp_bank.code = cb_chq_list.bank_code limit 1) as bank_name, " +
                " coalesce((select erp_bank_branch.name_1 from erp_bank_branch where erp_bank_branch.code = cb_chq_list.bank_branch and erp_bank_branch.bank_code = cb_chq_list.bank_code limit 1), cb_chq_list.bank_branch) as bank_branch_name," +
                " (case " +
                " when(status = 0) then 'เช็คในมือ' " +
                " when(status = 1) then 'เช็คนำฝาก' " +
                " when(status = 2) then 'เช็คผ่าน' " +
                " when(status = 3) then 'เช็ครับคืน' " +
                " when(status = 4) then 'เช็คยกเลิก' " +
                " when(status = 5) then 'เช็คขายลด' " +
                " when(status = 6) then 'เช็คคืนนำเข้าใหม่' " +
                " when(status = 7) then 'เช็คเปลี่ยน' " +
                " else '' " +
                " end " +
                " ) as status," +
                " amount," +
                _sale_name_merge +
                " as remark, external_chq , substr(doc_ref, 1, 1) as doc_start " +
                " from cb_chq_list " +
                " where chq_type = 1 " +
                whereString +
                " order by chq_get_date, status, chq_number " };

                // whereQuery has a single element, so Concat just yields that one query string.
                string _query = String.Concat(whereQuery);

                MyLib._myFrameWork _myFrameWork = new _myFrameWork();
                // Only the first table of the returned DataSet is used.
                _chqDataTable = _myFrameWork._queryStream(_g.g._databaseName, _query).Tables[0];

                // Both tables come from the in-memory result, so each date in _dateDataTable has
                // at least one pair in _chqStatusDatatable.
                _dateDataTable = _chqDataTable._selectDistinct("chq_get_date");
                _chqStatusDatatable = _chqDataTable._selectDistinct("chq_get_date, status");

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                _view1._loadDataByThreadSuccess = false;
                return;
            }
            _view1._loadDataByThreadSuccess = true;
        }
        /// <summary>
        /// Defines the row templates and their column widths. The fourth argument of _addObject (0,
        /// 1, 0, 2) is repeated by _getDataObject when it creates matching data rows.
        /// </summary>
        protected override bool _getDetailObject()
        {
            objectRowDocDate = this._view1._addObject(_view1._objectList, _objectType.Row, true, 0, true, _columnBorder.Solid);
            _view1._addColumn(objectRowDocDate, 100, true, _columnBorder.None, _columnBorder.None, "", "วันที่รับเช็ค", "", _cellAlign.Left);

            objectRowChqStatus = this._view1._addObject(_view1._objectList, _objectType.Row, true, 1, true);
            _view1._addColumn(objectRowChqStatus, 100, true, _columnBorder.None, _columnBorder.None, "", "สถานะเช็ค", "", _cellAlign.Left);

            // Eleven columns: type tag, cheque number, due date, document, customer code and name,
            // bank code, bank name, branch, amount (right-aligned) and salesperson. _getDataObject
            // fills them by index 0–10 in this order.
            objectRowCheque = this._view1._addObject(_view1._objectList, _objectType.Row, true, 0, true, _columnBorder.Bottom);
            _view1._addColumn(objectRowCheque, 3, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            _view1._addColumn(objectRowCheque, 7, true, _columnBorder.None, _columnBorder.None, "", "เลขที่เช็ค", "", _cellAlign.Left);
            _view1._addColumn(objectRowCheque, 9, true, _columnBorder.None, _columnBorder.None, "", "วันที่ครบกำหนด", "", _cellAlign.Left);
            _view1._addColumn(objectRowCheque, 10, true, _columnBorder.None, _columnBorder.None, "", "เลขที่เอกสาร", "", _cellAlign.Left);
            _view1._addColumn(objectRowCheque, 6, true, _columnBorder.None, _columnBorder.None, "", "รหัสลูกหนี้", "", _cellAlign.Left);
            _view1._addColumn(objectRowCheque, 17, true, _columnBorder.None, _columnBorder.None, "", "ชื่อลูกหนี้", "", _cellAlign.Left);

            _view1._addColumn(objectRowCheque, 6, true, _columnBorder.None, _columnBorder.None, "", "B", "", _cellAlign.Left);
            _view1._addColumn(objectRowCheque, 10, true, _columnBorder.None, _columnBorder.None, "", "ธนาคาร", "", _cellAlign.Left);
            _view1._addColumn(objectRowCheque, 10, true, _columnBorder.None, _columnBorder.None, "", "สาขา", "", _cellAlign.Left);
            _view1._addColumn(objectRowCheque, 12, true, _columnBorder.None, _columnBorder.None, "", "จำนวนเงิน", "", _cellAlign.Right);
            _view1._addColumn(objectRowCheque, 8, true, _columnBorder.None, _columnBorder.None, "", "พนักงานขาย", "", _cellAlign.Left);


            // Summary template with four columns. Column 1 holds the summary text and column 2 the
            // group amount. Its _show is false, so the template itself gives no heading line and
            // only shapes the rows added in _getDataObject.
            objectRowTotal = _view1._addObject(_view1._objectList, _objectType.Row, true, 2, true);
            objectRowTotal._show = false;
            _view1._addColumn(objectRowTotal, 1, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            _view1._addColumn(objectRowTotal, 79, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            _view1._addColumn(objectRowTotal, 12, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            _view1._addColumn(objectRowTotal, 8, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);

            return true;
        }

        /// <summary>
        /// Emits, for each receive date, a date row, then for each status a status row, its cheque
        /// rows and a summary row. Optional T and R summary rows follow when the group has matching
        /// doc_ref prefixes.
        /// </summary>
        protected override void _getDataObject()
        {
            for (int dateRow = 0; dateRow < _dateDataTable.Rows.Count; dateRow++)
            {
                // The date is kept in the string form the DataTable gives it. That form is reused
                // in every Select filter below and converted for display only.
                string chqGetDate = _dateDataTable.Rows[dateRow][0].ToString();

                DataRow[] _chqStatusRows = _chqStatusDatatable.Select(" chq_get_date = '" + chqGetDate + "' ");
                // Skips a date with no pairs, so no empty date heading is printed.
                if (_chqStatusRows.Length == 0)
                    continue;

                _objectListType Row = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 0, true, _columnBorder.None);

                _view1._createEmtryColumn(objectRowDocDate, Row);
                _view1._addDataColumn(objectRowDocDate, Row, 0, _g.g._convertDateFromQuery(chqGetDate).ToString("dd/MM/yyyy"), _view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);

                for (int chqStatusRow = 0; chqStatusRow < _chqStatusRows.Length; chqStatusRow++)
                {
                    // This is the CASE label, so the next Select matches on label text. Two codes
                    // with the same label would fall into one group.
                    string status = _chqStatusRows[chqStatusRow]["status"].ToString();

                    DataRow[] _chqDetails = _chqDataTable.Select(" chq_get_date = '" + chqGetDate + "' AND status = '" + status + "' ");
                    if (_chqDetails.Length == 0)
                        continue;


                    _objectListType RowSub = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 1, true, _columnBorder.None);

                    _view1._createEmtryColumn(objectRowChqStatus, RowSub);
                    _view1._addDataColumn(objectRowChqStatus, RowSub, 0, status, _view1._fontStandard, _cellAlign.Left,0, _columnBorder.None, _cellType.Text);


                    // Totals and the three type counters are reset for each status group, so they
                    // cover only the cheques listed under it.
                    decimal totalAmount = 0;

                    int countInder = 0;
                    int countOuter = 0;
                    int countDraft = 0;

                    for (int chqRow = 0; chqRow < _chqDetails.Length; chqRow++)
                    {
                        string chqNumber = _chqDetails[chqRow]["chq_number"].ToString();
                        string dueDate = _g.g._convertDateFromQuery(_chqDetails[chqRow]["chq_due_date"].ToString()).ToString("dd/MM/yyyy");
                        string docNo = _chqDetails[chqRow]["doc_ref"].ToString();
                        string cusCode = _chqDetails[chqRow]["ap_ar_code"].ToString();
                        string cusName = _chqDetails[chqRow]["sup_name"].ToString();
                        string bankCode = _chqDetails[chqRow]["bank_code"].ToString();
                        string bankName = _chqDetails[chqRow]["bank_name"].ToString();
                        string bankBranch = _chqDetails[chqRow]["bank_branch_name"].ToString();
                        // "#,###,###.00" forces no digit before the decimal point: 1234.5 shows as
                        // "1,234.50", but 0.5 shows as ".50".
                        string amount = _g.g._decimalPhase(_chqDetails[chqRow]["amount"].ToString()).ToString("#,###,###.00");
                        string remark = _chqDetails[chqRow]["remark"].ToString();
                        string docStart = _chqDetails[chqRow]["doc_start"].ToString();

                        totalAmount += _g.g._decimalPhase(_chqDetails[chqRow]["amount"].ToString());

                        int chqType = _g.g._intPhase(_chqDetails[chqRow]["external_chq"].ToString());
                        string chqTypeStr = "";

                        // external_chq 1 counts as (C) and 2 as (D). Any other value, including 0
                        // or text that _intPhase cannot parse, falls into (B).
                        if (chqType == 1)
                        {
                            chqTypeStr = "(C)";
                            countOuter++;
                        }
                        else if (chqType == 2)
                        {
                            chqTypeStr = "(D)";
                            countDraft++;
                        }
                        else
                        {
                            chqTypeStr = "(B)";
                            countInder++;
                        }


                        _objectListType Item = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 0, true, _columnBorder.None);

                        _view1._createEmtryColumn(objectRowCheque, Item);
                        _view1._addDataColumn(objectRowCheque, Item, 0, chqTypeStr, _view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                        _view1._addDataColumn(objectRowCheque, Item, 1, chqNumber, _view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                        _view1._addDataColumn(objectRowCheque, Item, 2, dueDate, _view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                        _view1._addDataColumn(objectRowCheque, Item, 3, docNo, _view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                        _view1._addDataColumn(objectRowCheque, Item, 4, cusCode, _view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text, Color.Black, true);
                        _view1._addDataColumn(objectRowCheque, Item, 5, cusName, _view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text, Color.Black, true);
                        _view1._addDataColumn(objectRowCheque, Item, 6, bankCode, _view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                        _view1._addDataColumn(objectRowCheque, Item, 7, bankName, _view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text, Color.Black, true);
                        _view1._addDataColumn(objectRowCheque, Item, 8, bankBranch, _view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text, Color.Black, true);
                        _view1._addDataColumn(objectRowCheque, Item, 9, amount, _view1._fontStandard, _cellAlign.Right, 0, _columnBorder.None, _cellType.Text);
                        _view1._addDataColumn(objectRowCheque, Item, 10, remark, _view1._fontStandard, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text, Color.Black, true);
                    }
                    // Lists the date, the status label and the total count, then only the type
                    // counts above zero. For example, two type-0 cheques and one type-1 cheque
                    // give a count of 3, then 2 for (B) and 1 for (C), with no draft part.
                    string strStatus = "รวม : " + _g.g._convertDateFromQuery(chqGetDate).ToString("dd/MM/yyyy") + " " + status + " " + _chqDetails.Length.ToString() + " ฉบับ" +
                           (countInder > 0 ? " เช็คในเขต " + countInder + " ฉบับ" : "") +
                            (countOuter > 0 ? " เช็คนอกเขต " + countOuter + " ฉบับ" : "") +
                            (countDraft > 0 ? " ดราฟต์ " + countDraft + " ฉบับ" : "");

                    // The group total uses the company's configured amount decimals, unlike the
                    // fixed formats used for each cheque line.
                    string totalStr = _g.g._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, totalAmount);

                    // Summary row for the status group, created at level 2 to match
                    // objectRowTotal; column 2 carries the amount as a Money cell.
                    _objectListType totalRow = this._view1._addObject(_view1._objectDataList, _objectType.Row, true, 2, true);
                    _view1._createEmtryColumn(objectRowTotal, totalRow);

                    _view1._addDataColumn(objectRowTotal, totalRow, 0, "", _fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                    _view1._addDataColumn(objectRowTotal, totalRow, 1, strStatus, _fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                    _view1._addDataColumn(objectRowTotal, totalRow, 2, totalStr, _fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Money);
                    _view1._addDataColumn(objectRowTotal, totalRow, 3, "", _fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);


                    //เช็ค T
                    DataRow[] _selectRow = _chqDataTable.Select(" chq_get_date = '" + chqGetDate + "' AND status = '" + status + "' AND doc_start = 'T' ");
                    // Rows of the same date and status whose doc_ref starts with T are selected
                    // through the doc_start column. The counters are reset and reused here, with a
                    // separate amount per type.
                    if (_selectRow.Length > 0)
                    {
                        countInder = 0;
                        countOuter = 0;
                        countDraft = 0;
                        decimal _totalAmountInder = 0;
                        decimal _totalAmountOuter = 0;
                        decimal _totalAmountDraft = 0;

                        decimal totalAmountT = 0;

                        for (int i = 0; i < _selectRow.Length; i++)
                        {
                            decimal _amount = _g.g._decimalPhase(_selectRow[i]["amount"].ToString());
                            int chqType = _g.g._intPhase(_selectRow[i]["external_chq"].ToString());
                            if (chqType == 1)
                            {
                                countOuter++;
                                _totalAmountOuter += _amount;
                            }
                            else if (chqType == 2)
                            {
                                countDraft++;
                                _totalAmountDraft += _amount;
                            }
                            else
                            {
                                countInder++;
                                _totalAmountInder += _amount;
                            }
                            totalAmountT += _amount;
                        }
                        // Unlike the group summary, this text always lists all three types even at
                        // zero. Amounts use "#,###,##0.00", so zero prints as "0.00".
                        strStatus =
                            "เช็ค T" +
                            " จำนวน " + " " +
                             _selectRow.Length.ToString() + " " +
                             "ฉบับ" + " " +
                             "มูลค่า " + totalAmountT.ToString("#,###,##0.00") + " " +
                             "บาท" + " " +
                             " " +
                             "ในเขต" + " " +
                             "(B)" + " - " +
                              countInder.ToString() + " " +
                             "ฉบับ" + " " +
                         "มูลค่า " + _totalAmountInder.ToString("#,###,##0.00") + " " +
                             "บาท" + " " +
                             " " +
                             "นอกเขต" +
                             "(C)" + " " +
                             countOuter.ToString() + " " +
                             "ฉบับ" + " " +
                         "มูลค่า " + _totalAmountOuter.ToString("#,###,##0.00") + " " +
                             "บาท" + " " +
                             " " +
                             "ดร๊าฟ" + " " +
                             "-" + " " +
                             countDraft.ToString() + " " +
                             "ฉบับ" + " " +
                             "มูลค่า " + _totalAmountDraft.ToString("#,###,##0.00") + " " +
                             "บาท" + " ";


                        // The amount column stays empty; all figures for the T summary are inside
                        // the text.
                        totalRow = this._view1._addObject(_view1._objectDataList, _objectType.Row, true, 2, true);
                        _view1._createEmtryColumn(objectRowTotal, totalRow);

                        _view1._addDataColumn(objectRowTotal, totalRow, 0, "", _fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                        _view1._addDataColumn(objectRowTotal, totalRow, 1, strStatus, _fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                        _view1._addDataColumn(objectRowTotal, totalRow, 2, "", _fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Text);
                        _view1._addDataColumn(objectRowTotal, totalRow, 3, "", _fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);

                    }


                    //เช็ค R
                    _selectRow = _chqDataTable.Select(" chq_get_date = '" + chqGetDate + "' AND status = '" + status + "' AND doc_start = 'R' ");
                    // Same breakdown as the T block, for doc_ref values starting with R. It shows
                    // up as a separate summary line after the T line.
                    if (_selectRow.Length > 0)
                    {
                        countInder = 0;
                        countOuter = 0;
                        countDraft = 0;
                        decimal _totalAmountInder = 0;
                        decimal _totalAmountOuter = 0;
                        decimal _totalAmountDraft = 0;
                        decimal totalAmountR = 0;

                        for (int i = 0; i < _selectRow.Length; i++)
                        {
                            int chqType = _g.g._intPhase(_selectRow[i]["external_chq"].ToString());
                            decimal _amount = _g.g._decimalPhase(_selectRow[i]["amount"].ToString());
                            totalAmountR += _amount;
                            if (chqType == 1)
                            {
                                countOuter++;
                                _totalAmountOuter += _amount;
                            }
                            else if (chqType == 2)
                            {
                                countDraft++;
                                _totalAmountDraft += _amount;
                            }
                            else
                            {
                                countInder++;
                                _totalAmountInder += _amount;
                            }
                        }
                        // Built in the same order as the T text: total count and value, then (B),
                        // (C) and draft counts with their values, each printed even when zero.
                        strStatus =
                            "เช็ค R" + " " +
                            "จำนวน" + " " + " " +
                             _selectRow.Length.ToString() + " " +
                             "ฉบับ" + " " +
                            "มูลค่า" + " " +
                             totalAmountR.ToString("#,###,##0.00") + " " +
                             "บาท" + " " +
                             " " +
                             "ในเขต" + " " +
                             "(B)" + " - " +
                              countInder.ToString() + " " +
                             "ฉบับ" + " " +
                             "มูลค่า" + " " +
                             _totalAmountInder.ToString("#,###,##0.00") + " " +
                             "บาท" + " " +
                             " " +
                             "นอกเขต" +
                             "(C)" + " " +
                             countOuter.ToString() + " " +
                             "ฉบับ" + " " +
                             "มูลค่า" + " " +
                             _totalAmountOuter.ToString("#,###,##0.00") + " " +
                             "บาท" + " " +
                             " " +
                             "ดร๊าฟ" + " " +
                             "-" + " " +
                             countDraft.ToString() + " " +
                             "ฉบับ" + " " +
                             "มูลค่า" + " " +
                             _totalAmountDraft.ToString("#,###,##0.00") + " " +
                             "บาท" + " ";
                        // Like the T row, this summary leaves the amount column blank and carries
                        // its numbers in the text.
                        totalRow = this._view1._addObject(_view1._objectDataList, _objectType.Row, true, 2, true);
                        _view1._createEmtryColumn(objectRowTotal, totalRow);

                        _view1._addDataColumn(objectRowTotal, totalRow, 0, "", _fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                        _view1._addDataColumn(objectRowTotal, totalRow, 1, strStatus, _fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                        _view1._addDataColumn(objectRowTotal, totalRow, 2, "", _fontStandardBold, _cellAlign.Right, 0, _columnBorder.None, _cellType.Text);
                        _view1._addDataColumn(objectRowTotal, totalRow, 3, "", _fontStandardBold, _cellAlign.Left, 0, _columnBorder.None, _cellType.Text);
                    }

                }

            }

        }

        private void printDataObjectChqStatus()
        {

        }
    }
}
