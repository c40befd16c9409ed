/*
 * Builds a landscape purchase-VAT report for one tax month. A condition dialog collects the month,
 * year, VAT type, branch, document formats and sort order. A background load turns those choices
 * into one SQL query over gl_journal_vat_buy. The overridden layout hooks then lay out a page
 * header, a two-line column heading, one row per VAT record plus a totals row, and a signature
 * footer. The branch row loaded with the data is read later by the header, and the row templates
 * made in _getDetailObject are reused as column layouts by _getDataObject, so both must exist
 * before data rows are filled.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using MyLib;
using SMLReport._report;

namespace VELRETEC._report._tax
{
    /// <summary>
    /// Plugs into the _viewReport build cycle by overriding its header, detail, data, footer, load
    /// and condition hooks.
    /// </summary>
    public class _reportVatBuy : _viewReport
    {
        /// <summary>
        /// Query result cached between builds; null means the next load must run the query again,
        /// which _showConditon forces after each confirmed dialog.
        /// </summary>
        DataTable _dataTable = null;
        /// <summary>
        /// Condition dialog, created on the first call to _showConditon and reused on later calls.
        /// </summary>
        VELRETEC._tax._vatConditionForm _form_condition = null;
        /// <summary>
        /// Upper heading template whose merged columns let one caption span two detail columns.
        /// </summary>
        _objectListType _headerRow1;
        /// <summary>
        /// Detail template with twelve columns that every data row copies and then fills by index 0
        /// to 11.
        /// </summary>
        _objectListType _detailRow;
        /// <summary>
        /// Totals template with six merged columns, filled by index 0 to 5 in the totals row.
        /// </summary>
        _objectListType _reportTotalRow;
        /// <summary>
        /// Branch row read in _loadDataByThread when the company uses branches; the header prefers
        /// its address and code over the system defaults.
        /// </summary>
        DataTable _branchTable = null;
        #region การสร้าง
        public _reportVatBuy()
        {
            this._reportName = "รายงานภาษีซื้อ";
            // The twelve detail columns add up to a width of 100, printed on the wider landscape
            // page.
            _view1._pageSetupDialog.PageSettings.Landscape = true;
        }
        #endregion การสร้าง
        #region การสร้างข้อมูลลง Table
        protected override bool _getHeaderObject()// สร้างส่วนหัว
        {
            // System address with line breaks removed so it fits in one header cell.
            string __address = _myGlobal._ltdAddress.Replace("\n", string.Empty);
            int __branchType = _myGlobal._branch_type;
            string __branchCode = _myGlobal._branch_code;
            // ถ้าเป็น สำนักงานใหญ่ ก็ใช้ ที่อยู่ในค่าระบบ
            if (_g.g._companyProfile._branchStatus == 1)
            {
                // สาขา
                if (this._branchTable != null && this._branchTable.Rows.Count > 0)
                {
                    // Only the first row is used; when no branch row was loaded, the system
                    // address and branch code set above stay.
                    __address = this._branchTable.Rows[0][_g.d.erp_branch_list._address_1].ToString();
                    __branchCode = this._branchTable.Rows[0][_g.d.erp_branch_list._code].ToString();
                }
            }
            _objectListType __listHeader;
            float _pageWidth = 100f;
            // First header block: one full-width column holding the title at row 0 and the
            // optional condition lines.
            __listHeader = _view1._addObject(_view1._objectList, _objectType.Header, true);
            int __widthColumn = _view1._addColumn(__listHeader, _pageWidth);
            _view1._addCell(__listHeader, __widthColumn, true, 0, -1, _cellType.String, _reportName, _cellAlign.Center, _view1._fontHeader2);
            // Row 1 is left empty as a gap, and each optional line moves the next row down by one;
            // with both condition texts set, the company block starts at row 4.
            int __row = 2;
            if (this._conditionText.Trim().Length > 0)
            {
                _view1._addCell(__listHeader, __widthColumn, true, __row, -1, _cellType.String, _conditionText, _cellAlign.Center, _view1._fontStandard);
                __row += 1;
            }
            if (this._conditionTextDetail.Trim().Length > 0)
            {
                _view1._addCell(__listHeader, __widthColumn, true, __row, -1, _cellType.String, _conditionTextDetail, _cellAlign.Center, _view1._fontStandard);
                __row += 1;
            }
            // Header
            _objectListType __listObject2;
            __listObject2 = _view1._addObject(_view1._objectList, _objectType.Header, true);
            // Second header block split 10/70/20 into label, value and right-hand column, sharing
            // the running row counter so it prints below the condition lines.
            int __label = _view1._addColumn(__listObject2, 10);
            int __tax = _view1._addColumn(__listObject2, 70);
            int __page = _view1._addColumn(__listObject2, 20);
            _view1._addCell(__listObject2, __label, true, __row, -1, _cellType.String, "ชื่อผู้ประกอบการ : ", _cellAlign.Right, this._view1._fontStandard);
            _view1._addCell(__listObject2, __tax, true, __row, -1, _cellType.String, _myGlobal._ltdBusinessName.Replace("\n", string.Empty), _cellAlign.Left, this._view1._fontStandard);
            _view1._addCell(__listObject2, __page, true, __row, -1, _cellType.String, "เลขประจำตัวผู้เสียภาษีอากร " + _myGlobal._ltdTax, _cellAlign.Left, this._view1._fontStandard);
            __row += 1;
            _view1._addCell(__listObject2, __label, true, __row, -1, _cellType.String, "ชื่อสถานประกอบการ : ", _cellAlign.Right, this._view1._fontStandard);
            _view1._addCell(__listObject2, __tax, true, __row, -1, _cellType.String, _myGlobal._ltdName.Replace("\n", string.Empty), _cellAlign.Left, this._view1._fontStandard);
            // A branch type of 0 ticks the head-office box and 1 ticks the branch box; an empty
            // branch code prints as 00000.
            _view1._addCell(__listObject2, __page, true, __row, -1, _cellType.String, " [" + (__branchType == 0 ? "x" : " ") + "] สำนักงานใหญ่  [" + (__branchType == 1 ? "x" : " ") + "] สาขาที่ " + (__branchCode == "" ? "00000" : __branchCode), _cellAlign.Left, this._view1._fontStandard);
            __row += 1;
            _view1._addCell(__listObject2, __label, true, __row, -1, _cellType.String, "สถานประกอบการ : ", _cellAlign.Right, this._view1._fontStandard);
            _view1._addCell(__listObject2, __tax, true, __row, -1, _cellType.String, __address, _cellAlign.Left, this._view1._fontStandard);
            // The right-hand cell text is built from _reportValueDefault._pageNumber and
            // _pageTotal.
            _view1._addCell(__listObject2, __page, true, __row, -1, _cellType.String, " หน้า " + _reportValueDefault._pageNumber + "/" + _reportValueDefault._pageTotal, _cellAlign.Right, this._view1._fontStandard);
            return true;
        }

        protected override bool _getDetailObject()
        {
            float __width1 = 5;
            float __width2 = 11;
            float __width3 = 7;
            float __width4 = 11;
            float __width5 = 7;
            float __width6 = 12;
            float __width7 = 10;
            float __width8 = 6;
            float __width9 = 5;
            float __width10 = 8;
            float __width11 = 8;
            float __width12 = 10;

            // Upper heading line: width pairs are merged so one caption spans two detail columns,
            // for example 11+7=18 covers the document date and number printed below.
            _headerRow1 = _view1._addObject(_view1._objectList, _objectType.Row, true, 0, true, _columnBorder.Bottom);
            _view1._addColumn(_headerRow1, __width1, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._ic_unit_code, "", _g.d.ic_resource._location, _cellAlign.Default);
            _view1._addColumn(_headerRow1, __width2 + __width3, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._ic_unit_code, "เอกสารรายวัน", _g.d.ic_resource._location, _cellAlign.Center);
            _view1._addColumn(_headerRow1, __width4 + __width5, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._ic_unit_code, "ใบกำกับภาษี", _g.d.ic_resource._location, _cellAlign.Center);
            _view1._addColumn(_headerRow1, __width6, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._ic_unit_code, "ชื่อผู้ขายสินค้า /", _g.d.ic_resource._location, _cellAlign.Center);
            _view1._addColumn(_headerRow1, __width7, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._ic_unit_code, "เลขประจำตัว", _g.d.ic_resource._location, _cellAlign.Center);
            _view1._addColumn(_headerRow1, __width8 + __width9, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._ic_unit_code, "สถานประกอบการ", _g.d.ic_resource._location, _cellAlign.Center);
            _view1._addColumn(_headerRow1, __width10, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._ic_unit_code, "มูลค่าสินค้า", _g.d.ic_resource._location, _cellAlign.Center);
            _view1._addColumn(_headerRow1, __width11, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._ic_unit_code, "จำนวนเงิน", _g.d.ic_resource._location, _cellAlign.Center);
            _view1._addColumn(_headerRow1, __width12, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._ic_unit_code, "", _g.d.ic_resource._location, _cellAlign.Center);
            // Detail order is sequence, date, number, date, number, and so on. Each date width is
            // placed before its number width, but every pair adds to the same total as the merged
            // span above, so the heading edges still line up.
            _detailRow = _view1._addObject(_view1._objectList, _objectType.Row, true, 0, true, _columnBorder.Left | _columnBorder.Right | _columnBorder.Bottom);
            _view1._addColumn(_detailRow, __width1, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._qty_in, "ลำดับ", _g.d.ic_resource._qty_in, _cellAlign.Center);
            _view1._addColumn(_detailRow, __width3, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._cost_in, "วันที่", _g.d.ic_resource._cost_in, _cellAlign.Center);
            _view1._addColumn(_detailRow, __width2, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._amount_in, "เลขที่เอกสาร", _g.d.ic_resource._amount_in, _cellAlign.Center);
            _view1._addColumn(_detailRow, __width5, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._cost_in, "วันที่", _g.d.ic_resource._cost_in, _cellAlign.Center);
            _view1._addColumn(_detailRow, __width4, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._amount_in, "เลขที่", _g.d.ic_resource._amount_in, _cellAlign.Center);
            _view1._addColumn(_detailRow, __width6, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._amount_in, "ผู้ให้บริการ", _g.d.ic_resource._amount_in, _cellAlign.Center);
            _view1._addColumn(_detailRow, __width7, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._amount_in, "ผู้เสียภาษีอากร", _g.d.ic_resource._amount_in, _cellAlign.Center);
            _view1._addColumn(_detailRow, __width8, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._amount_in, "สำนักงานใหญ่", _g.d.ic_resource._amount_in, _cellAlign.Center);
            _view1._addColumn(_detailRow, __width9, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._amount_in, "สาขาที่", _g.d.ic_resource._amount_in, _cellAlign.Center);
            _view1._addColumn(_detailRow, __width10, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._amount_in, "หรือบริการ", _g.d.ic_resource._amount_in, _cellAlign.Center);
            _view1._addColumn(_detailRow, __width11, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._amount_in, "ภาษีมูลค่าเพิ่ม", _g.d.ic_resource._amount_in, _cellAlign.Center);
            _view1._addColumn(_detailRow, __width12, true, _columnBorder.None, _columnBorder.None, _g.d.ic_resource._qty_in, "หมายเหตุ", _g.d.ic_resource._qty_in, _cellAlign.Center);
            // Totals template merges detail columns: 5+11+7+11+7=41 under the count text, 12 under
            // the label, 10+6+5=21 left empty, then one column for each amount and one for the
            // remark column.
            _reportTotalRow = _view1._addObject(_view1._objectList, _objectType.Row, true, 0, true, _columnBorder.None, false);
            _view1._addColumn(_reportTotalRow, (__width1 + __width2 + __width3 + __width4 + __width5), true, _columnBorder.None, _columnBorder.Left | _columnBorder.Right | _columnBorder.Bottom, "total1", "total1", "total1", _cellAlign.Right, false);
            _view1._addColumn(_reportTotalRow, __width6, true, _columnBorder.None, _columnBorder.Left | _columnBorder.Right | _columnBorder.Bottom, "total1", "total1", "total1", _cellAlign.Right, false);
            _view1._addColumn(_reportTotalRow, (__width7 + __width8 + __width9), true, _columnBorder.None, _columnBorder.Left | _columnBorder.Right | _columnBorder.Bottom, "total1", "total1", "total1", _cellAlign.Right, false);
            _view1._addColumn(_reportTotalRow, __width10, true, _columnBorder.None, _columnBorder.Left | _columnBorder.Right | _columnBorder.Bottom, "total1", "total1", "total1", _cellAlign.Right, false);
            _view1._addColumn(_reportTotalRow, __width11, true, _columnBorder.None, _columnBorder.Left | _columnBorder.Right | _columnBorder.Bottom, "total1", "total1", "total1", _cellAlign.Right, false);
            _view1._addColumn(_reportTotalRow, __width12, true, _columnBorder.None, _columnBorder.Left | _columnBorder.Right | _columnBorder.Bottom, "total1", "total1", "total1", _cellAlign.Right, false);
            return true;
        }

        /// <summary>
        /// Fills one data row per record, then one totals row; nothing is added when the table is
        /// null or has no rows.
        /// </summary>
        protected override void _getDataObject()
        {
            // Number format looked up by the key m02 and used for every amount and both totals.
            string __getFormatNumber = MyLib._myGlobal._getFormatNumber("m02");
            if (_dataTable != null)
            {
                if (_dataTable.Rows.Count > 0)
                {
                    decimal __sum1 = 0;
                    decimal __sum2 = 0;
                    // Running sequence number printed in column 0 and reused as the record count
                    // in the totals row.
                    int __row = 0;

                    for (int __loop = 0; __loop < _dataTable.Rows.Count; __loop++)
                    {
                        __row += 1;
                        // Columns are read by name, so these names must match the aliases in the
                        // query from _loadDataByThread, such as vat_number, base_caltax_amount,
                        // amount and remark.
                        string __docDate = _dataTable.Rows[__loop][_g.d.gl_journal_vat_sale._doc_date].ToString();
                        string __docNo = _dataTable.Rows[__loop][_g.d.gl_journal_vat_sale._doc_no].ToString();
                        string __vatDate = _dataTable.Rows[__loop][_g.d.gl_journal_vat_sale._vat_date].ToString();
                        string __vatDocNo = _dataTable.Rows[__loop][_g.d.gl_journal_vat_sale._vat_number].ToString();
                        string __apCompanyName = _dataTable.Rows[__loop][_g.d.gl_journal_vat_buy._ap_name].ToString();
                        string __taxNo = _dataTable.Rows[__loop][_g.d.gl_journal_vat_sale._tax_no].ToString();
                        string __branchType = _dataTable.Rows[__loop][_g.d.gl_journal_vat_sale._branch_type].ToString();
                        string __branchCode = _dataTable.Rows[__loop][_g.d.gl_journal_vat_sale._branch_code].ToString();
                        string __remark = _dataTable.Rows[__loop]["remark"].ToString();
                        // Both amounts are parsed from their text form with _decimalPhase before
                        // formatting and summing.
                        decimal __amount1 = _myGlobal._decimalPhase(_dataTable.Rows[__loop][_g.d.gl_journal_vat_sale._base_caltax_amount].ToString());
                        decimal __amount2 = _myGlobal._decimalPhase(_dataTable.Rows[__loop][_g.d.gl_journal_vat_sale._amount].ToString());
                        _objectListType __listObject = _view1._addObject(_view1._objectDataList, _objectType.Row);
                        // Empty cells are created from the detail template first, so the calls
                        // below can set each column by its index.
                        _view1._createEmtryColumn(_detailRow, __listObject);
                        _view1._addDataColumn(_detailRow, __listObject, 0, __row.ToString(), null, _cellAlign.Center);
                        // Query dates are converted and printed again as dd/MM/yyyy.
                        _view1._addDataColumn(_detailRow, __listObject, 1, _myGlobal._convertDateToString(MyLib._myGlobal._convertDateFromQuery(__docDate), false, true, "dd/MM/yyyy"), null, _cellAlign.Default);
                        _view1._addDataColumn(_detailRow, __listObject, 2, __docNo, null, _cellAlign.Default);
                        _view1._addDataColumn(_detailRow, __listObject, 3, _myGlobal._convertDateToString(MyLib._myGlobal._convertDateFromQuery(__vatDate), false, true, "dd/MM/yyyy"), null, _cellAlign.Default);
                        _view1._addDataColumn(_detailRow, __listObject, 4, __vatDocNo, null, _cellAlign.Default);
                        _view1._addDataColumn(_detailRow, __listObject, 5, __apCompanyName, null, _cellAlign.Default);
                        _view1._addDataColumn(_detailRow, __listObject, 6, __taxNo, null, _cellAlign.Left, 0, _cellType.Number);

                        // A branch_type of "0" puts 00000 in the head-office column and leaves the
                        // branch column empty; any other value leaves head office empty and prints
                        // the record's branch code. For example, type 1 with code 00002 shows
                        // 00002 under the branch column.
                        _view1._addDataColumn(_detailRow, __listObject, 7, __branchType == "0" ? "00000" : "", null, _cellAlign.Center, 0, _cellType.Number);
                        _view1._addDataColumn(_detailRow, __listObject, 8, __branchType == "0" ? "" : __branchCode, null, _cellAlign.Center, 0, _cellType.Number);
                        // Negative amounts are wrapped in parentheses around the m02-formatted
                        // text; the totals row further down adds no parentheses.
                        _view1._addDataColumn(_detailRow, __listObject, 9, (__amount1 < (decimal)0 ? "(" : "") + string.Format(__getFormatNumber, __amount1) + (__amount1 < (decimal)0 ? ")" : ""), null, _cellAlign.Right, 0, _cellType.Number);
                        _view1._addDataColumn(_detailRow, __listObject, 10, (__amount2 < (decimal)0 ? "(" : "") + string.Format(__getFormatNumber, __amount2) + (__amount2 < (decimal)0 ? ")" : ""), null, _cellAlign.Right, 0, _cellType.Number);
                        _view1._addDataColumn(_detailRow, __listObject, 11, __remark, null, _cellAlign.Right, 0, _cellType.Number);
                        // Sums use the signed values, so negative rows reduce the totals.
                        __sum1 += __amount1;
                        __sum2 += __amount2;
                    }
                    // Totals row, laid out on the six merged columns of _reportTotalRow rather
                    // than on the twelve detail columns.
                    _objectListType __listObject1 = _view1._addObject(_view1._objectDataList, _objectType.Row, true, 0, true, _columnBorder.Bottom);
                    _view1._createEmtryColumn(_reportTotalRow, __listObject1);
                    // Column 0 states the record count taken from __row, for example 25 records
                    // print the count 25.
                    _view1._addDataColumn(_reportTotalRow, __listObject1, 0, "จำนวน " + __row.ToString() + " รายการ", _view1._fontStandard, _cellAlign.Left);
                    _view1._addDataColumn(_reportTotalRow, __listObject1, 1, "รวมทั้งสิ้น", _view1._fontStandard, _cellAlign.Right, 0, _cellType.Number);
                    _view1._addDataColumn(_reportTotalRow, __listObject1, 2, "", _view1._fontStandard, _cellAlign.Right);
                    // Columns 3 and 4 sit under the two amount columns and carry the base and VAT
                    // sums.
                    _view1._addDataColumn(_reportTotalRow, __listObject1, 3, string.Format(__getFormatNumber, __sum1), _view1._fontStandard, _cellAlign.Right, 0, _cellType.Number);
                    _view1._addDataColumn(_reportTotalRow, __listObject1, 4, string.Format(__getFormatNumber, __sum2), _view1._fontStandard, _cellAlign.Right, 0, _cellType.Number);
                    _view1._addDataColumn(_reportTotalRow, __listObject1, 5, "", _view1._fontStandard, _cellAlign.Right);
                }
            }
        }
        /// <summary>
        /// จบการสร้างข้อมูลส่วนท้าย
        /// </summary>
        protected override bool _getFooterObject()
        {
            // Footer: a 4-wide spacer column, then two 24-wide columns for the preparer and
            // checker signature blocks, three lines each.
            _objectListType __list = _view1._addObject(_view1._objectList, _objectType.Footer, true);
            _view1._addColumn(__list, 4);
            int __col1 = _view1._addColumn(__list, 24);
            int __col3 = _view1._addColumn(__list, 24);
            _view1._addCell(__list, __col1, true, 0, -1, _cellType.String, "ลงชื่อ ......................................................", _cellAlign.Left, _view1._fontStandard);
            _view1._addCell(__list, __col3, true, 0, -1, _cellType.Number, "ลงชื่อ ......................................................", _cellAlign.Left, _view1._fontStandard);
            _view1._addCell(__list, __col1, true, 1, -1, _cellType.String, "วันที่ยื่น ......................................................", _cellAlign.Left, _view1._fontStandard);
            _view1._addCell(__list, __col3, true, 1, -1, _cellType.String, "วันที่ตรวจ ......................................................", _cellAlign.Left, _view1._fontStandard);
            _view1._addCell(__list, __col1, true, 2, -1, _cellType.String, "ผู้ทำ", _cellAlign.Center, _view1._fontStandard);
            _view1._addCell(__list, __col3, true, 2, -1, _cellType.String, "ผู้ตรวจ", _cellAlign.Center, _view1._fontStandard);
            return true;
        }
        #endregion การสร้างข้อมูลลง Table
        #region Private
        /// <summary>
        /// Queries only when _dataTable is null; a table kept from an earlier build is reused
        /// without going to the database.
        /// </summary>
        protected override void _loadDataByThread()
        {
            if (this._dataTable == null)
            {
                try
                {
                    _myFrameWork __myframework = new _myFrameWork();
                    // หา Branch
                    string _getBranch = "";
                    // The branch lookup runs only when the company profile has branch status 1.
                    if (_g.g._companyProfile._branchStatus == 1)
                    {
                        // The branch chosen on the condition screen comes first. An empty choice
                        // falls back to the company's own branch code, so the branch filter below
                        // applies whenever either of them is set.
                        _getBranch = _form_condition._conditionScreenTop._getDataStr(_g.d.resource_report_vat._branch_code);
                        if (_getBranch.Length == 0)
                        {
                            _getBranch = _g.g._companyProfile._branch_code;
                        }
                        // Quotes are doubled before the code goes into the SQL text. The whole
                        // text is compared as one code, so a comma list finds no row, and the
                        // header keeps the system address.
                        string __queryBranch = "select * from " + _g.d.erp_branch_list._table + " where " + _g.d.erp_branch_list._code + "='" + _getBranch.Replace("'", "''") + "'";
                        DataSet __ds = __myframework._queryShort(__queryBranch);
                        if (__ds.Tables.Count > 0)
                        {
                            this._branchTable = __ds.Tables[0];
                        }
                    }
                    // Report type read as a number; it picks the vat_type filter below.
                    decimal _vatType = _form_condition._conditionScreenTop._getDataNumber(_g.d.resource_report_vat._report_vat_type);
                    // The month field holds a zero-based index, which _showConditon also uses
                    // directly into the month names, so 1 is added to get the period; a stored 0
                    // becomes period 1.
                    int _month = (int)_myGlobal._decimalPhase(_form_condition._conditionScreenTop._getDataStr(_g.d.resource_report_vat._vat_month)) + 1;
                    int _year = (int)_myGlobal._decimalPhase(_form_condition._conditionScreenTop._getDataStr(_g.d.resource_report_vat._vat_year));
                    StringBuilder __query = new StringBuilder();
                    __query.Append("select ");
                    __query.Append("doc_date, doc_no");
                    __query.Append(",vat_doc_no as vat_number, vat_date");
                    __query.Append(",ap_name, tax_no, branch_type, branch_code");
                    // Both amounts are multiplied by the row's vat_calc column inside the query.
                    __query.Append(", (vat_base_amount*" + _g.d.gl_journal_vat_buy._vat_calc + ") as base_caltax_amount, (vat_amount*" + _g.d.gl_journal_vat_buy._vat_calc + ") as amount");
                    // The remark comes from the doc_reason of the ic_trans row with the same
                    // document number and trans_flag.
                    __query.Append(", (select doc_reason from  ic_trans where ic_trans.doc_no = gl_journal_vat_buy.doc_no and ic_trans.trans_flag = gl_journal_vat_buy.trans_flag )  as remark ");
                    __query.Append(" from  " + _g.d.gl_journal_vat_buy._table);
                    // Records are selected by effective VAT year and period, not by document date.
                    __query.Append(" where " + _g.d.gl_journal_vat_buy._vat_effective_year + " = " + _year.ToString() + " and " + _g.d.gl_journal_vat_buy._vat_effective_period + " = " + _month.ToString());
                    // Report type 2 selects vat_type 1; any other type selects vat_type 0.
                    if (_vatType == 2)
                    {
                        __query.Append(" AND " + _g.d.gl_journal_vat_buy._vat_type + "=1");
                    }
                    else
                    {
                        __query.Append(" AND " + _g.d.gl_journal_vat_buy._vat_type + "=0");
                    }
                    // The branch of each record is read from ap_ar_trans when trans_flag is 239 or
                    // 19, from gl_journal when it is 1999, and from ic_trans otherwise. That
                    // branch is then matched against the chosen codes.
                    if (_getBranch.Length > 0)
                    {
                        __query.Append(" and  (case when gl_journal_vat_buy.trans_flag not in (239,19" +
                            ") then (case when gl_journal_vat_buy.trans_flag = 1999 then (select branch_code from gl_journal where gl_journal.doc_no = gl_journal_vat_buy.doc_no )  " +
                            "else (select branch_code from ic_trans where ic_trans.doc_no = gl_journal_vat_buy.doc_no and trans_flag = gl_journal_vat_buy.trans_flag )end)  " +
                            "else (select branch_code from ap_ar_trans where ap_ar_trans.doc_no = gl_journal_vat_buy.doc_no and ap_ar_trans.trans_flag = gl_journal_vat_buy.trans_flag ) end) in (" + this._whereInPack(_getBranch) + ") ");
                    }
                    string _getDocFormat = _form_condition._conditionScreenTop._getDataStr(_g.d.resource_report_vat._doc_type).ToString();
                    if (_getDocFormat.Length > 0)
                    {
                        // The document format code is read the same way: from ap_ar_trans for
                        // flags 239 and 19, and from ic_trans for every other flag.
                        __query.Append(" AND (case when gl_journal_vat_buy.trans_flag not in (239,19" +
                            ") then (select doc_format_code from ic_trans where ic_trans.doc_no = gl_journal_vat_buy.doc_no and trans_flag = gl_journal_vat_buy.trans_flag ) " +
                            "else (select doc_format_code from ap_ar_trans where ap_ar_trans.doc_no = gl_journal_vat_buy.doc_no and ap_ar_trans.trans_flag = gl_journal_vat_buy.trans_flag ) end) in (" + this._whereInPack(_getDocFormat) + ") ");
                    }

                    // Type 3 also keeps only rows with is_add = 1; since 3 is not 2, the vat_type
                    // 0 filter above applies as well.
                    if (_form_condition._conditionScreenTop._getDataStr(_g.d.resource_report_vat._report_vat_type).ToString() == "3")
                    {
                        __query.Append(" and is_add = 1 ");
                    }

                    decimal _orderType = _form_condition._conditionScreenTop._getDataNumber(_g.d.resource_report_vat._sort_by);
                    // Sort values 0 to 3 choose the ORDER BY; any other value appends none,
                    // leaving the row order to the database.
                    switch ((int)_orderType)
                    {
                        case (0):
                            __query.Append(" order by vat_date, vat_doc_no ");
                            break;
                        case (1):
                            __query.Append(" order by vat_doc_no ");
                            break;
                        case (2):
                            __query.Append(" order by doc_date");
                            break;
                        case (3):
                            __query.Append(" order by doc_no");
                            break;
                    }
                    // Only the first table of the result is kept.
                    DataSet _queryDataSet = __myframework._queryStream(_myGlobal._databaseName, __query.ToString());
                    this._dataTable = _queryDataSet.Tables[0];
                }
                catch (Exception __ex)
                {
                    // Errors are shown in a message box and _dataTable stays null, so
                    // _getDataObject adds no rows.
                    MessageBox.Show(__ex.Message.ToString());
                }
            }
            // Set on both the success path and the failure path.
            this._view1._loadDataByThreadSuccess = true;
        }

        /// <summary>
        /// Turns a comma-separated condition value into the body of an SQL IN list, each item
        /// quoted with its single quotes doubled. An item containing a colon emits its first two
        /// colon-separated parts as two separate literals; A01:A05,B02 gives 'A01','A05','B02'.
        /// </summary>
        private string _whereInPack(string value)
        {
            string[] __split = value.Split(',');
            StringBuilder __result = new StringBuilder();
            foreach (string __getString in __split)
            {
                // A comma goes before every item except the first.
                if (__result.Length > 0)
                {
                    __result.Append(",");
                }
                if (__getString.IndexOf(':') != -1)
                {
                    __result.Append("'" + __getString.Split(':')[0].Replace("'", "''") + "'," + "'" + __getString.Split(':')[1].Replace("'", "''") + "'");
                }
                else
                {
                    __result.Append("'" + __getString.Replace("'", "''") + "'");
                }
            }
            return __result.ToString();
        }

        /// <summary>
        /// Creates the condition form once. After each confirmed dialog it drops the cached data,
        /// sets the header condition text and rebuilds the report.
        /// </summary>
        protected override void _showConditon()
        {
            if (this._form_condition == null)
            {
                _form_condition = new VELRETEC._tax._vatConditionForm(VELRETEC._tax._vatConditionType.ภาษีซื้อ, "รายงานภาษีซื้อ");
                string[] queryField = new string[] {
                "\""+_g.d.gl_journal_vat_sale._table+"."+_g.d.gl_journal_vat_sale._doc_no+"\"",
                "\'"+_g.d.gl_journal_vat_sale._table+"."+_g.d.gl_journal_vat_sale._doc_date+"\""};
                // Points the where control at the VAT sale table and loads the field list into its
                // combo box.
                this._form_condition._whereControl._tableName = _g.d.gl_journal_vat_sale._table;
                this._form_condition._whereControl._addFieldComboBox(queryField, 0);
            }
            this._form_condition.ShowDialog();
            // When the dialog closes without processing, the earlier data and condition text stay
            // as they were.
            if (this._form_condition._process == true)
            {
                // Clearing the cache makes _loadDataByThread query again with the new conditions.
                _dataTable = null;
                int __month = _myGlobal._intPhase(this._form_condition._conditionScreenTop._getDataStr(_g.d.resource_report_vat._vat_month));
                // Header condition text: the month name resource found through the zero-based
                // month index, followed by the year field.
                this._conditionText = "เดือนภาษี " + MyLib._myResource._findResource(_g.d.resource_report_vat._table + "." + _g.g._monthName()[__month].ToString())._str + " ปี " + this._form_condition._conditionScreenTop._getDataStr(_g.d.resource_report_vat._vat_year);
                this._processReportBuild();
            }
        }
        #endregion
    }
}
