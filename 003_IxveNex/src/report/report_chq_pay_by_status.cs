/*
 * Builds a landscape report of type-2 cheques joined to their suppliers, grouped by chq_get_date
 * and then by cheque status, with per-group counts and amount totals. _showConditon collects
 * filters in a modal condition form and, on OK, starts the build. _loadDataByThread turns those
 * filters into one SQL query over cb_chq_list and derives two distinct-key tables from the result.
 * _getDetailObject declares the line layouts, and _getDataObject walks dates, then statuses, then
 * cheques to emit lines into them. The condition form and the three data tables are the state
 * shared between these steps, so the loader needs the form to exist and the data pass needs the
 * loader's tables.
 */
using System;
using System.Text;
using System.Windows.Forms;
using SMLReport._report;
using System.Data;
using MyLib;

namespace IxveNex.report
{    
    public class report_chq_pay_by_status : SMLReport._report._viewReport
    {
        /// <summary>
        /// Created on the first _showConditon and kept for later runs; _loadDataByThread reads
        /// every filter value from its _screen.
        /// </summary>
        private _conditionReportChqPayByStatusForm _condition;
        /// <summary>
        /// Distinct chq_get_date values taken from _chqDataTable; it drives the outer loop of
        /// _getDataObject.
        /// </summary>
        private DataTable _dateDataTable;
        /// <summary>
        /// Distinct (chq_get_date, status) pairs, where status is the text label produced by the
        /// query's CASE, not the numeric code.
        /// </summary>
        private DataTable _chqStatusDatatable;
        /// <summary>
        /// Every cheque row returned by the query; the other two tables are derived from it and
        /// filtered back against it.
        /// </summary>
        private DataTable _chqDataTable;
        /// <summary>
        /// Line templates built in _getDetailObject and passed to _addDataColumn in _getDataObject,
        /// which fills cells by column index in the order the columns were added.
        /// </summary>
        private _objectListType objectRowDocDate;
        private _objectListType objectRowChqStatus;
        private _objectListType objectRowCheque;
        private _objectListType objectRowTotal;
        /// <summary>
        /// Bold copy of the view's standard font, used for the subtotal and T/R count lines.
        /// </summary>
        private System.Drawing.Font _fontStandardBold;
        /// <summary>
        /// Used both as the base report name and as the title handed to the condition form.
        /// </summary>
        private string reportName = "รายงานรายละเอียดเช็คจ่าย-ตามวันที่จ่าย-ตามสถานะเช็ค";

        /// <summary>
        /// Sets the title, a 14-point bold Angsana New header font and landscape paper. The bold
        /// font is derived from _view1's standard font, so the total lines keep its face and size.
        /// </summary>
        public report_chq_pay_by_status()
        {
            _reportName = this.reportName;
            _view1._fontHeader1 = new System.Drawing.Font("Angsana New", 14F, System.Drawing.FontStyle.Bold);
            _view1._pageSetupDialog.PageSettings.Landscape = true;
            this._fontStandardBold = new System.Drawing.Font(this._view1._fontStandard, System.Drawing.FontStyle.Bold);
        }

        /// <summary>
        /// เรียกเงื่อนไข ให้สร้างเงื่อนไขก่อนแล้วเรียก - this._conditionText = _condition.getConditionText();
        /// </summary>
        protected override void _showConditon()
        {
            // The form is created once per report instance, so reopening the conditions shows the
            // same form object.
            if (this._condition == null)
                this._condition = new _conditionReportChqPayByStatusForm(this.reportName);
            this._condition.ShowDialog(MyLib._myGlobal._mainForm);
            // Only an OK result sets new condition text and rebuilds; cancelling leaves the
            // current output unchanged.
            if (this._condition.DialogResult == DialogResult.OK)
            {
                this._conditionText = this._condition.getConditionText();
                this._view1._buildReport(SMLReport._report._reportType.ShowDialog);
            }
        }

        protected override void _loadDataByThread()
        {
            try
            {
                // All filters are read from the condition form, so this depends on _showConditon
                // having created it. pass_book_code may hold several comma-separated codes.
                string passBookCode = this._condition._screen._getDataStr("pass_book_code");
                string __getFromDate = this._condition._screen._getDataStrQuery(_g.d.resource_report._from_date);
                string __getToDate = this._condition._screen._getDataStrQuery(_g.d.resource_report._to_date);
                // An option of 0 or less means no status filter. Option 1 (cheque in hand) is
                // status 0; the other options are their status.
                int __getChqStatus = _myGlobal._intPhase(this._condition._screen._getDataNumber("chq_status").ToString());
                string docFormat = this._condition._screen._getDataStr("doc_format_code");
                StringBuilder _myCondition = new StringBuilder();

                // The date range is always applied and begins with " and " because the builder is
                // appended directly after "where cb_chq_list.chq_type = 2". Since this clause
                // makes the builder non-empty, every later filter is joined with " AND ".
                _myCondition.Append(" and cb_chq_list.chq_get_date between " + __getFromDate +
                                    " and " + __getToDate + " " );
                
                if (passBookCode.Length > 0)
                {
                    StringBuilder __passbook = new StringBuilder();
                    // Each code is wrapped in single quotes with embedded quotes doubled, without
                    // trimming; for example "A1,B'2" becomes 'A1','B''2'.
                    foreach (String __word in passBookCode.Split(','))
                    {
                        if (__passbook.Length > 0)
                            __passbook.Append(",");
                        __passbook.Append("'" + __word.Replace("'", "''") + "'");
                    }
                    if (_myCondition.Length > 0)
                        _myCondition.Append(" AND ");
                    _myCondition.Append(" cb_chq_list.pass_book_code in (" + __passbook + ") ");
                }
                if (docFormat.Length > 0)
                {
                    if (_myCondition.Length > 0)
                        _myCondition.Append(" AND ");
                    // Prefix match: a format code "PV" keeps cheques whose doc_ref starts with PV.
                    _myCondition.Append(" cb_chq_list.doc_ref like '" + docFormat.Replace("'", "''") + "%' ");
                }
                if (__getChqStatus > 0)
                {
                    if (_myCondition.Length > 0)
                        _myCondition.Append(" AND ");
                    _myCondition.Append(" cb_chq_list.status = " + ((__getChqStatus == 1) ? 0 : __getChqStatus) + " ");
                }
                // The inner join to ap_supplier leaves out cheques whose ap_ar_code has no
                // supplier row. Bank and branch names come from correlated subqueries, and the
                // branch falls back to the raw bank_branch code when no branch row matches. The
                // CASE turns the numeric status into a text label, with codes outside 0–7 becoming
                // an empty string. doc_start is the first character of doc_ref, later used for the
                // T and R counts. Rows are ordered by date, status code and cheque number.
                String __query =
                        "select cb_chq_list.chq_get_date,cb_chq_list.chq_number,cb_chq_list.chq_due_date,cb_chq_list.doc_ref,cb_chq_list.ap_ar_code,cb_chq_list.bank_code,cb_chq_list.pass_book_code, ap_supplier.name_1 as sup_name,(select erp_bank.name_1 from erp_bank where erp_bank.code = cb_chq_list.bank_code limit 1) as bank_name,coalesce((select erp_bank_branch.name_1 from erp_bank_branch where erp_bank_branch.code = cb_chq_list.bank_branch and erp_bank_branch.bank_code = cb_chq_list.bank_code limit 1), cb_chq_list.bank_branch) as bank_branch_name,(case  when(cb_chq_list.status = 0) then 'เช็คในมือ'  when(cb_chq_list.status = 1) then 'เช็คนำฝาก'  when(cb_chq_list.status = 2) then 'เช็คผ่าน'  when(cb_chq_list.status = 3) then 'เช็ครับคืน'  when(cb_chq_list.status = 4) then 'เช็คยกเลิก'  when(cb_chq_list.status = 5) then 'เช็คขายลด'  when(cb_chq_list.status = 6) then 'เช็คคืนนำเข้าใหม่'   when(cb_chq_list.status = 7) then 'เช็คเปลี่ยน'  else ''  end ) as status,cb_chq_list.amount,cb_chq_list.remark,cb_chq_list.external_chq,substr(cb_chq_list.doc_ref, 1, 1) as doc_start  from cb_chq_list  join ap_supplier on  ap_supplier.code = cb_chq_list.ap_ar_code  where cb_chq_list.chq_type = 2 " + _myCondition + " order by cb_chq_list.chq_get_date, cb_chq_list.status, cb_chq_list.chq_number ";
               _myFrameWork __myframework = new _myFrameWork();
               this._chqDataTable = __myframework._queryStream(MyLib._myGlobal._databaseName, __query).Tables[0];
               // One row per date, and one row per date-and-label pair; _getDataObject loops over
               // these and uses them to filter _chqDataTable.
               this._dateDataTable = _dataTableExtension._selectDistinct(this._chqDataTable, "chq_get_date");
               this._chqStatusDatatable = _dataTableExtension._selectDistinct(this._chqDataTable, "chq_get_date, status");
            }
            catch (Exception ex)
            {
                // A failure while reading conditions, querying or deriving the tables is shown to
                // the user and marks the load as failed. The return skips the success flag below.
                MessageBox.Show(ex.Message);
                this._view1._loadDataByThreadSuccess = false;
                return;
            }
            this._view1._loadDataByThreadSuccess = true;
        }

        /// <summary>
        /// Declares four line layouts: a date heading, a status heading, a twelve-column cheque
        /// line and a four-column total line. _getDataObject addresses columns by the index in
        /// which they are added here, so adding or reordering a column must be mirrored there.
        /// Returns true unconditionally.
        /// </summary>
        protected override bool _getDetailObject()
        {
            objectRowDocDate = this._view1._addObject(this._view1._objectList, _objectType.Line, true, 0, true, _columnBorder.Bottom);
                this._view1._addColumn(objectRowDocDate, 100F, true, _columnBorder.None, _columnBorder.None, "", "วันที่รับเช็ค", "", _cellAlign.DocDate);

            objectRowChqStatus = this._view1._addObject(this._view1._objectList, _objectType.Line, true, 1, true, _columnBorder.None);
                this._view1._addColumn(objectRowChqStatus, 100F, true, _columnBorder.None, _columnBorder.None, "", "สถานะเช็ค", "", _cellAlign.DocDate);

            // Detail widths add up to 98 (3+7+9+10+6+17+3+8+10+10+12+3). The amount column at
            // index 10 is the only currency-aligned one.
            objectRowCheque = this._view1._addObject(this._view1._objectList, _objectType.Line, true, 0, true, _columnBorder.Top | _columnBorder.Bottom | _columnBorder.Left);
                this._view1._addColumn(objectRowCheque, 3F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.DocDate);
                this._view1._addColumn(objectRowCheque, 7F, true, _columnBorder.None, _columnBorder.None, "", "เลขที่เช็ค", "", _cellAlign.DocDate);
                this._view1._addColumn(objectRowCheque, 9F, true, _columnBorder.None, _columnBorder.None, "", "วันที่ครบกำหนด", "", _cellAlign.DocDate);
                this._view1._addColumn(objectRowCheque, 10F, true, _columnBorder.None, _columnBorder.None, "", "เลขที่เอกสาร", "", _cellAlign.DocDate);
                this._view1._addColumn(objectRowCheque, 6F, true, _columnBorder.None, _columnBorder.None, "", "รหัสเจ้าหนี้", "", _cellAlign.DocDate);
                this._view1._addColumn(objectRowCheque, 17F, true, _columnBorder.None, _columnBorder.None, "", "ชื่อเจ้าหนี้", "", _cellAlign.DocDate);
                this._view1._addColumn(objectRowCheque, 3F, true, _columnBorder.None, _columnBorder.None, "", "B", "", _cellAlign.DocDate);
                this._view1._addColumn(objectRowCheque, 8F, true, _columnBorder.None, _columnBorder.None, "", "บัญชีเลขที่", "", _cellAlign.DocDate);
                this._view1._addColumn(objectRowCheque, 10F, true, _columnBorder.None, _columnBorder.None, "", "ธนาคาร", "", _cellAlign.DocDate);
                this._view1._addColumn(objectRowCheque, 10F, true, _columnBorder.None, _columnBorder.None, "", "สาขา", "", _cellAlign.DocDate);
                this._view1._addColumn(objectRowCheque, 12F, true, _columnBorder.None, _columnBorder.None, "", "จำนวนเงิน", "", _cellAlign.Currency);
                this._view1._addColumn(objectRowCheque, 3F, true, _columnBorder.None, _columnBorder.None, "", "หมายเหตุ", "", _cellAlign.DocDate);

            // Its four columns (7+74+12+8) are filled by index 0–3 for every subtotal and T/R
            // count line; only index 2 is currency-aligned.
            objectRowTotal = this._view1._addObject(this._view1._objectList, _objectType.Line, true, 2, true, _columnBorder.None);
                objectRowTotal._show = false;
                this._view1._addColumn(objectRowTotal, 7F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.DocDate);
                this._view1._addColumn(objectRowTotal, 74F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.DocDate);
                this._view1._addColumn(objectRowTotal, 12F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Currency);
                this._view1._addColumn(objectRowTotal, 8F, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.DocDate);
            return true;
        }

        /// <summary>
        /// Emits lines in three nested levels. For each distinct date it adds a date line. For each
        /// status label on that date that has cheques, it adds a status line, one line per cheque
        /// and a subtotal line, then optional lines counting documents that start with T or R.
        /// Lines are appended to _objectDataList in output order, so the loop order sets the
        /// printed order.
        /// </summary>
        protected override void _getDataObject()
        {
            for (int i = 0; i < this._dateDataTable.Rows.Count; i++)
            {
                string dateKey = this._dateDataTable.Rows[i][0].ToString();
                // dateKey is the text form of the distinct date value. It is embedded in quotes
                // for the DataTable filter and also parsed by _convertDateFromQuery for the
                // dd/MM/yyyy display.
                DataRow[] statusRow = this._chqStatusDatatable.Select(" chq_get_date = '" + dateKey + "' ");
                if (statusRow.Length > 0)
                {
                    _objectListType __getObject = this._view1._addObject(this._view1._objectDataList, _objectType.Line, true, 0, true, _columnBorder.None);
                    this._view1._createEmtryColumn(this.objectRowDocDate, __getObject);
                    this._view1._addDataColumn(this.objectRowDocDate, __getObject, 0, MyLib._myGlobal._convertDateFromQuery(dateKey).ToString("dd/MM/yyyy"), this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);

                    for (int _stIndex = 0; _stIndex < statusRow.Length; _stIndex++)
                    {
                        // statusKey is the text label from the query's CASE, so the status line
                        // shows that label and the next filter matches on it rather than on the
                        // numeric code.
                        string statusKey = statusRow[_stIndex]["status"].ToString();
                        DataRow[] chqRow = this._chqDataTable.Select(" chq_get_date = '" + dateKey + "' AND status = '" + statusKey + "' ");
                        if (chqRow.Length > 0)
                        {
                            _objectListType __getChqStatusObject = this._view1._addObject(this._view1._objectDataList, _objectType.Line, true, 1, true, _columnBorder.None);
                            this._view1._createEmtryColumn(this.objectRowChqStatus, __getChqStatusObject);
                            this._view1._addDataColumn(this.objectRowChqStatus, __getChqStatusObject, 0, statusKey, this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                           
                            decimal chqStatusTotalAmount = 0;
                            int k = 0;
                            int p = 0;
                            int m = 0;
                            for (int _chqIndex = 0; _chqIndex < chqRow.Length; _chqIndex++)
                            {
                                string chq_number = chqRow[_chqIndex]["chq_number"].ToString();
                                string chq_due_date = MyLib._myGlobal._convertDateFromQuery(chqRow[_chqIndex]["chq_due_date"].ToString()).ToString("dd/MM/yyyy");
                                string doc_ref = chqRow[_chqIndex]["doc_ref"].ToString();
                                string ap_ar_code = chqRow[_chqIndex]["ap_ar_code"].ToString();
                                string supplier_name = chqRow[_chqIndex]["sup_name"].ToString();
                                string pass_book_code = chqRow[_chqIndex]["pass_book_code"].ToString();
                                string bank_code = chqRow[_chqIndex]["bank_code"].ToString();
                                string bank_name = chqRow[_chqIndex]["bank_name"].ToString();
                                string bank_branch_name = chqRow[_chqIndex]["bank_branch_name"].ToString();
                                // Display text only; 1234.5 shows as "1,234.50". With this custom
                                // format, 0.5 shows as ".50" because the leading # digits are
                                // optional.
                                string amount = MyLib._myGlobal._decimalPhase(chqRow[_chqIndex]["amount"].ToString()).ToString("#,###,###.00");
                                string remark = chqRow[_chqIndex]["remark"].ToString();
                                string doc_start = chqRow[_chqIndex]["doc_start"].ToString();

                                // The subtotal adds the parsed decimal rather than the formatted
                                // text, so cheques of 1000 and 250.50 give 1250.50.
                                chqStatusTotalAmount += _myGlobal._decimalPhase(chqRow[_chqIndex]["amount"].ToString());
                                int external_chq = _myGlobal._intPhase(chqRow[_chqIndex]["external_chq"].ToString());
                                string __extChqStr = "";
                                _objectListType __getObject2 = this._view1._addObject(this._view1._objectDataList, _objectType.Line, true, 0, true, _columnBorder.None);
                                this._view1._createEmtryColumn(this.objectRowCheque, __getObject2);

                                // Column 0 always receives an empty string here. Columns 1–11
                                // follow the detail template order, and the name, code, bank and
                                // remark cells pass an extra colour and a true flag to
                                // _addDataColumn.
                                this._view1._addDataColumn(this.objectRowCheque, __getObject2, 0, __extChqStr, this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowCheque, __getObject2, 1, chq_number, this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowCheque, __getObject2, 2, chq_due_date, this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowCheque, __getObject2, 3, doc_ref, this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowCheque, __getObject2, 4, ap_ar_code, this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None, System.Drawing.Color.Black, true);
                                this._view1._addDataColumn(this.objectRowCheque, __getObject2, 5, supplier_name, this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None, System.Drawing.Color.Black, true);
                                this._view1._addDataColumn(this.objectRowCheque, __getObject2, 6, bank_code, this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowCheque, __getObject2, 7, pass_book_code, this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowCheque, __getObject2, 8, bank_name, this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None, System.Drawing.Color.Black, true);
                                this._view1._addDataColumn(this.objectRowCheque, __getObject2, 9, bank_branch_name, this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None, System.Drawing.Color.Black, true);
                                this._view1._addDataColumn(this.objectRowCheque, __getObject2, 10, amount, this._view1._fontStandard, _cellAlign.Currency, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowCheque, __getObject2, 11, remark, this._view1._fontStandard, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None, System.Drawing.Color.Black, true);
                            }

                            // The subtotal text carries the date, the status label and the cheque
                            // count, so three cheques end in "3 ฉบับ". The amount uses the
                            // company's item-amount decimal setting instead of the detail format.
                            string st_total_str = "รวม : " + MyLib._myGlobal._convertDateFromQuery(dateKey).ToString("dd/MM/yyyy") + " " + statusKey + " " + chqRow.Length + " ฉบับ";
                            String st_str = _myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, chqStatusTotalAmount);

                            _objectListType __stObject = this._view1._addObject(this._view1._objectDataList, _objectType.Line, true, 2, true, _columnBorder.None);
                            this._view1._createEmtryColumn(this.objectRowTotal, __stObject);
                            this._view1._addDataColumn(this.objectRowTotal, __stObject, 0, "", this._fontStandardBold, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                            this._view1._addDataColumn(this.objectRowTotal, __stObject, 1, st_total_str, this._fontStandardBold, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                            this._view1._addDataColumn(this.objectRowTotal, __stObject, 2, st_str, this._fontStandardBold, _cellAlign.Currency, 0, _columnBorder.None, _cellType.String);
                            this._view1._addDataColumn(this.objectRowTotal, __stObject, 3, "", this._fontStandardBold, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);

                            // Counts cheques in this date-and-status group whose doc_ref begins
                            // with T. The line shows only the count, with a blank amount cell, and
                            // no line is added when there are none.
                            DataRow[] tRow = this._chqDataTable.Select(" chq_get_date = '" + dateKey + "' AND status = '" + statusKey + "' AND doc_start = 'T' ");
                            if (tRow.Length > 0)
                            {
                                k = 0;
                                p = 0;
                                m = 0;
                                for (int _chqIndex = 0; _chqIndex < tRow.Length; _chqIndex++)
                                {
                                    int external_chq = _myGlobal._intPhase(tRow[_chqIndex]["external_chq"].ToString());
                                    if (external_chq == 1)
                                    {
                                        p++;
                                    }
                                    else if (external_chq == 2)
                                    {
                                        m++;
                                    }
                                    else
                                    {
                                        k++;
                                    }
                                }
                                st_total_str = String.Format("เช็ค T จำนวน  {0} ฉบับ", tRow.Length);
                                _objectListType __stT = this._view1._addObject(this._view1._objectDataList, _objectType.Line, true, 2, true, _columnBorder.None);
                                this._view1._createEmtryColumn(this.objectRowTotal, __stT);
                                this._view1._addDataColumn(this.objectRowTotal, __stT, 0, "", this._fontStandardBold, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowTotal, __stT, 1, st_total_str, this._fontStandardBold, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowTotal, __stT, 2, "", this._fontStandardBold, _cellAlign.Currency, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowTotal, __stT, 3, "", this._fontStandardBold, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                            }

                            // Same count for doc_ref starting with R; documents with any other
                            // first letter get no count line.
                            DataRow[] rRow = this._chqDataTable.Select(" chq_get_date = '" + dateKey + "' AND status = '" + statusKey + "' AND doc_start = 'R' ");
                            if (rRow.Length > 0)
                            {
                                k = 0;
                                p = 0;
                                m = 0;
                                for (int _chqIndex = 0; _chqIndex < rRow.Length; _chqIndex++)
                                {
                                    int external_chq = _myGlobal._intPhase(rRow[_chqIndex]["external_chq"].ToString());
                                    if (external_chq == 1)
                                    {
                                        p++;
                                    }
                                    else if (external_chq == 2)
                                    {
                                        m++;
                                    }
                                    else
                                    {
                                        k++;
                                    }
                                }
                                st_total_str = String.Format("เช็ค R จำนวน  {0} ฉบับ", rRow.Length);
                                _objectListType __stT = this._view1._addObject(this._view1._objectDataList, _objectType.Line, true, 2, true, _columnBorder.None);
                                this._view1._createEmtryColumn(this.objectRowTotal, __stT);
                                this._view1._addDataColumn(this.objectRowTotal, __stT, 0, "", this._fontStandardBold, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowTotal, __stT, 1, st_total_str, this._fontStandardBold, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowTotal, __stT, 2, "", this._fontStandardBold, _cellAlign.Currency, 0, _columnBorder.None, _cellType.None);
                                this._view1._addDataColumn(this.objectRowTotal, __stT, 3, "", this._fontStandardBold, _cellAlign.DocDate, 0, _columnBorder.None, _cellType.None);
                            }
                        }
                    }
                }
            }
        }
    }
}
