/*
 * Builds a receivables billing statement: it loads open customer documents with a SQL query built
 * from the condition dialog, lists one row per document, and groups rows by salesperson alone or
 * by salesperson, province and customer group. _showConditon runs the dialog and starts the build.
 * _loadDataByThread fills the data and salesperson tables and resets the page counters. The
 * header, detail and footer builders lay out the page objects, and _getDataObject adds the rows
 * and forces page breaks. As each page is built, _view1__beforeBuildNextPage stores its subtotal
 * in _sumList; when that page is drawn, _paper__beforePaperDrawReportArgs writes the stored page
 * number, counts, totals and salesperson name into the page.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Text;
using System.Drawing;

using System.Windows.Forms;
using MyLib;
using SMLReport._report;


namespace IxveNex.report
{
    public class _reportARStatement : _viewReport
    {

        /// <summary>
        /// Report title, passed to the base view and to the condition dialog.
        /// </summary>
        string reportName = "รายงาน Statement ลูกหนี้";

        /// <summary>
        /// Result of the main query, one row per document, in the same order as the rows are laid
        /// out; both page event handlers look documents up in it by doc_no.
        /// </summary>
        DataTable _dataTable = null;

        /// <summary>
        /// Salesperson code, name and area from erp_user, used only to look up the name printed at
        /// the top of each page.
        /// </summary>
        DataTable _saleDataTable = null;
        /// <summary>
        /// Column template for the detail rows, built in _getDetailObject; _getDataObject uses it
        /// to find column indexes and create empty data rows.
        /// </summary>
        _objectListType _reportRow = null;
        _conditionReportARStatement _condition = null;
        Font _reportFont = new System.Drawing.Font("Angsana New", 14, FontStyle.Regular);

        /// <summary>
        /// When true, grouping and paging follow only the salesperson code; when false, a change of
        /// salesperson, province or customer group also starts a new group.
        /// </summary>
        bool _split_bill_bysale = false;

        /// <summary>
        /// Running total of balance amounts within the current group, carried across that group's
        /// pages.
        /// </summary>
        decimal _sumSale = 0;
        /// <summary>
        /// Page number within the current group; it goes back to 1 when the group changes.
        /// </summary>
        int _salePageNumber = 0;
        public Font _fontHeader2 = new System.Drawing.Font("Angsana New", 14, FontStyle.Bold);
        /// <summary>
        /// Running count of documents within the current group.
        /// </summary>
        int _sumRecordToPage = 0;
        /// <summary>
        /// One entry per built page, added in page order by the build handler and read by page
        /// index in the draw handler.
        /// </summary>
        List<saleSumPage> _sumList = null;
        /// <summary>
        /// Time shown in the page header; set when the dialog is confirmed so every page of one
        /// build shows the same time.
        /// </summary>
        DateTime _buildReportDateTime;

        /// <summary>
        /// Group keys of the last page built, compared with the next page's first document to
        /// decide whether the group counters reset.
        /// </summary>
        string _lastSaleCodePage = "";
        string _lastProvincePage = "";
        string _lastCustGroupPage = "";

        /// <summary>
        /// Totals for one built page: the page's own document count and amount, the running count
        /// and amount for its group so far, and its page number within the group.
        /// </summary>
        class saleSumPage
        {
            public int _countRecord;
            public int _countRecordToPage;
            public decimal _sumPage;
            public decimal _sumToPage;
            public int _pageNumber;

            public saleSumPage(decimal sumPage, decimal sumToPage, int pageNumber, int countRecord, int countRecordToPage)
            {
                this._countRecord = countRecord;
                this._countRecordToPage = countRecordToPage;
                this._sumPage = sumPage;
                this._sumToPage = sumToPage;
                this._pageNumber = pageNumber;
            }
        }


        /// <summary>
        /// Subscribes to the page-build and page-draw events; the two handlers cooperate through
        /// _sumList, so the build event must fire for a page before that page is drawn.
        /// </summary>
        public _reportARStatement()
        {
            this._reportName = reportName;
            this._view1._fontHeader1 = new System.Drawing.Font("Angsana New", 14, FontStyle.Bold);
            this._view1._paper._beforePaperDrawReportArgs += _paper__beforePaperDrawReportArgs;
            this._view1._beforeBuildNextPage += _view1__beforeBuildNextPage;
        }

        /// <summary>
        /// Runs once per page as it is built. It sums the page's detail rows and adds one entry to
        /// _sumList.
        /// </summary>
        void _view1__beforeBuildNextPage(int pageNumber, _pageListType pageListType)
        {
            // With no data no entries are added; the draw handler then returns early because
            // _sumList is empty.
            if (_dataTable.Rows.Count == 0)
            {
                return;
            }

            // detail transection
            if (pageListType._objectList.Count >= 5)
            {
                // Only objects whose first column holds data count as detail rows, so header and
                // footer objects add nothing to the page sum or count.
                decimal _tempSum = 0m;
                int _tempCountRecord = 0;

                for (int _detailCount = 0; _detailCount < pageListType._objectList.Count; _detailCount++)
                {
                    if (((_objectListType)pageListType._objectList[_detailCount])._columnList[0].GetType() == typeof(_columnDataListType))
                    {
                        // Column 6 is the balance column, the seventh column added in
                        // _getDetailObject. Its formatted text is parsed back into a decimal.
                        _tempSum = _tempSum + MyLib._myGlobal._decimalPhase(((_columnDataListType)((_objectListType)pageListType._objectList[_detailCount])._columnList[6])._text);
                        _tempCountRecord++;
                    }
                }

                // อ่าน sale code
                DataRow[] _findRow = this._dataTable.Select(" doc_no = '" + ((_columnDataListType)((_objectListType)pageListType._objectList[4])._columnList[1])._text.Replace("'", "''") + "'");
                if (_findRow.Length > 0)
                {
                    string _saleCode = _findRow[0]["sale_code"].ToString();
                    string _provinceCode = _findRow[0]["ar_province"].ToString();
                    string _custGroupCode = _findRow[0]["group_main"].ToString();

                    // The group test matches the page-break test in _getDataObject. Example with
                    // counters at page 2 and total 150 for salesperson A: a page whose first
                    // document belongs to B resets them, so it is stored as page 1 with only its
                    // own sum.
                    if ((_split_bill_bysale == false && (!_lastSaleCodePage.Equals(_saleCode) || !_lastProvincePage.Equals(_provinceCode) || !_lastCustGroupPage.Equals(_custGroupCode))) || (_split_bill_bysale == true && !_lastSaleCodePage.Equals(_saleCode)))
                    {
                        _sumSale = 0;
                        _sumRecordToPage = 0;
                        _salePageNumber = 0;
                    }

                    // Updated on every page, even when unchanged, so the next page compares
                    // against this page's group.
                    _lastSaleCodePage = _saleCode;
                    _lastProvincePage = _provinceCode;
                    _lastCustGroupPage = _custGroupCode;
                }

                // Worked example: pages summing 100 and 50 in one group give entries (100, 100,
                // page 1) and (50, 150, page 2); the counts run the same way.
                _salePageNumber = _salePageNumber + 1;
                _sumSale = _sumSale + _tempSum;
                _sumRecordToPage = _sumRecordToPage + _tempCountRecord;

                // The entry is added at the end of _sumList, so its position is the page's
                // position among the pages that passed the object-count check.
                _sumList.Add(new saleSumPage(_tempSum, _sumSale, _salePageNumber, _tempCountRecord, _sumRecordToPage));
            }
        }

        /// <summary>
        /// Runs before a page is painted. It replaces placeholder texts with values for that page
        /// and moves the two footer rows to sit just under the last detail row.
        /// </summary>
        void _paper__beforePaperDrawReportArgs(_pageListType pageListType)
        {
            try
            {
                if (this._sumList.Count == 0)
                    return;

                // Uses the same first-row lookup as the build handler to find the page's
                // salesperson, province and group.
                if (pageListType._objectList.Count >= 5)
                {
                    // อ่าน sale code
                    DataRow[] _findRow = this._dataTable.Select(" doc_no = '" + ((_columnDataListType)((_objectListType)pageListType._objectList[4])._columnList[1])._text.Replace("'", "''") + "'");
                    if (_findRow.Length > 0)
                    {
                        string _saleCode = _findRow[0]["sale_code"].ToString();
                        // If the salesperson code is not in _saleDataTable, the heading cells keep
                        // the fixed texts set in _getHeaderObject.
                        if (this._saleDataTable != null && this._saleDataTable.Rows.Count > 0)
                        {
                            // search saleman name
                            DataRow[] _saleDataRow = this._saleDataTable.Select(" code = '" + _saleCode.Replace("'", "''") + "'");
                            // Header object 2 is the third header row. Its first cell gets the
                            // heading text plus the salesperson name; its second cell gets
                            // province and customer group only when grouping is not by salesperson
                            // alone.
                            if (_saleDataRow.Length > 0)
                            {
                                ((_cellListType)((_columnListType)((_objectListType)pageListType._objectList[(int)2])._columnList[0])._cellList[0])._text = 
                                    "ใบรับบิลเพื่อการเก็บเงินลูกค้า โดย " + _saleDataRow[0]["name_1"].ToString()
                                    ;

                                ((_cellListType)((_columnListType)((_objectListType)pageListType._objectList[(int)2])._columnList[1])._cellList[0])._text =
                                    (_split_bill_bysale == true ? "" : "เขต/จังหวัด " + _findRow[0]["ar_province"].ToString() + "-" + _findRow[0]["group_main"].ToString())
                                     ;
                            }
                        }
                    }

                    // Reads the totals entry by the paper's current page index, which assumes one
                    // _sumList entry was added for each page in the same order.
                    saleSumPage _findValue = _sumList[(int)_view1._paper._pageCurrent];
                    ((_cellListType)((_columnListType)((_objectListType)pageListType._objectList[(int)0])._columnList[1])._cellList[0])._text = "หน้า : " + _findValue._pageNumber.ToString();
                    // The last two objects are the footer rows from _getFooterObject: j-2 holds
                    // the page totals and j-1 the running totals, with the document count in
                    // column 1 and the amount in column 2.
                    int j = (int)pageListType._objectList.Count;

                    ((_cellListType)((_columnListType)((_objectListType)pageListType._objectList[j - 2])._columnList[1])._cellList[0])._text = _findValue._countRecord.ToString() + " ใบ";

                    ((_cellListType)((_columnListType)((_objectListType)pageListType._objectList[j - 1])._columnList[1])._cellList[0])._text = _findValue._countRecordToPage.ToString() + " ใบ";

                    ((_cellListType)((_columnListType)((_objectListType)pageListType._objectList[j - 2])._columnList[2])._cellList[0])._text = _findValue._sumPage.ToString("#,###,###.00");

                    ((_cellListType)((_columnListType)((_objectListType)pageListType._objectList[j - 1])._columnList[2])._cellList[0])._text = _findValue._sumToPage.ToString("#,###,###.00");

                    // The object before the footers is taken as the last detail row. Its bottom
                    // edge plus one is the top of the first footer, so the footers follow the data
                    // instead of staying at a fixed place.
                    int _tempHeight = ((_objectListType)pageListType._objectList[j - 3])._position.Y + ((_objectListType)pageListType._objectList[j - 3])._size.Height;
                    _tempHeight++;

                    ((_objectListType)pageListType._objectList[j - 2])._position = new Point(((_objectListType)pageListType._objectList[j - 2])._position.X, _tempHeight);

                    // Example: last row at Y 500 with height 20 puts the first footer at 521; a
                    // footer height of 22 puts the second at 544.
                    _tempHeight = _tempHeight + ((_objectListType)pageListType._objectList[j - 2])._size.Height;
                    _tempHeight++;

                    ((_objectListType)pageListType._objectList[j - 1])._position = new Point(((_objectListType)pageListType._objectList[j - 1])._position.X, _tempHeight);
                }

                // Set for every page that reaches this point, including pages with fewer than five
                // objects.
                pageListType._drawFooterLineBottomPage = false;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user instead of being thrown out of the paint step, so
                // the page still draws with whatever cells were already set.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Defines the eight detail columns, in order: run number, document number, document date,
        /// due date, customer code, customer name, balance and an untitled trailing column. Widths
        /// add up to 100. The draw handlers depend on this order: column 1 is the document number
        /// and column 6 the balance.
        /// </summary>
        protected override bool _getDetailObject()
        {
            // group
            _reportRow = this._view1._addObject(this._view1._objectList, _objectType._row, true, 0, true, _columnBorder._bottom, true);
            this._view1._addColumn(_reportRow, 6, true, _columnBorder._none, _columnBorder._none, _g.d.ic_resource._sort_order, _g.d.ic_resource._table + "." + _g.d.ic_resource._sort_order, _g.d.ap_ar_resource._doc_no, _cellAlign._left);
            this._view1._addColumn(_reportRow, 14, true, _columnBorder._none, _columnBorder._none, _g.d.ap_ar_resource._doc_no, _g.d.ap_ar_resource._table + "." + _g.d.ap_ar_resource._doc_no, _g.d.ap_ar_resource._doc_no, _cellAlign._left);
            this._view1._addColumn(_reportRow, 10, true, _columnBorder._none, _columnBorder._none, _g.d.ap_ar_resource._doc_date, _g.d.ap_ar_resource._table + "." + _g.d.ap_ar_resource._doc_date, _g.d.ap_ar_resource._doc_date, _cellAlign._left);
            this._view1._addColumn(_reportRow, 10, true, _columnBorder._none, _columnBorder._none, _g.d.ap_ar_resource._due_date, _g.d.ap_ar_resource._table + "." + _g.d.ap_ar_resource._due_date, _g.d.ap_ar_resource._due_date, _cellAlign._left);
            this._view1._addColumn(_reportRow, 10, true, _columnBorder._none, _columnBorder._none, _g.d.ap_ar_resource._ar_code, _g.d.ap_ar_resource._table + "." + _g.d.ap_ar_resource._ar_code, _g.d.ap_ar_resource._ar_code, _cellAlign._left);
            this._view1._addColumn(_reportRow, 30, true, _columnBorder._none, _columnBorder._none, _g.d.ap_ar_resource._ar_name, _g.d.ap_ar_resource._table + "." + _g.d.ap_ar_resource._ar_name, _g.d.ap_ar_resource._ar_name, _cellAlign._left);
            this._view1._addColumn(_reportRow, 10, true, _columnBorder._none, _columnBorder._none, _g.d.ap_ar_resource._balance_amount, _g.d.ap_ar_resource._table + "." + _g.d.ap_ar_resource._amount, _g.d.ap_ar_resource._balance_amount, _cellAlign._left);
            this._view1._addColumn(_reportRow, 10, true, _columnBorder._none, _columnBorder._none, "", "", _g.d.ap_ar_resource._doc_no, _cellAlign._left);

            // Lines between report rows are drawn dashed.
            this._view1._paper._reportLineStyle = DashStyle.Dash;

            return true;
        }

        /// <summary>
        /// Adds one data row per document. It also sets page breaks, restarts the run number for
        /// each group, and prints repeated customer names as ditto marks.
        /// </summary>
        protected override void _getDataObject()
        {

            if (_dataTable.Rows.Count > 0)
            {
                int _tempRunNumber = 0;
                // Column indexes are looked up once from the template; they follow the order set
                // in _getDetailObject.
                int __sortOrderColumn = this._view1._findColumn(_reportRow, _g.d.ic_resource._sort_order);
                int __docNoColumn = this._view1._findColumn(_reportRow, _g.d.ap_ar_resource._doc_no);
                int __docDateColumn = this._view1._findColumn(_reportRow, _g.d.ap_ar_resource._doc_date);
                int __dueDateColumn = this._view1._findColumn(_reportRow, _g.d.ap_ar_resource._due_date);
                int __arCodeColumn = this._view1._findColumn(_reportRow, _g.d.ap_ar_resource._ar_code);
                int __arNameColumn = this._view1._findColumn(_reportRow, _g.d.ap_ar_resource._ar_name);
                int __balanceAmountColumn = this._view1._findColumn(_reportRow, _g.d.ap_ar_resource._balance_amount);

                string _oldArCode = "";
                string _oldSaleCode = "";
                int _pageCount = 0;
                for (int _row = 0; _row < _dataTable.Rows.Count; _row++)
                {
                    bool _newPage = false;
                    string _docNo = _dataTable.Rows[_row][_g.d.ap_ar_resource._doc_no].ToString();
                    string _docDate = _dataTable.Rows[_row][_g.d.ap_ar_resource._doc_date].ToString();
                    string _dueDate = _dataTable.Rows[_row][_g.d.ap_ar_resource._due_date].ToString();
                    string _arCode = _dataTable.Rows[_row][_g.d.ap_ar_resource._ar_code].ToString();
                    string _arName = _dataTable.Rows[_row][_g.d.ap_ar_resource._ar_name].ToString();
                    string _saleCode = _dataTable.Rows[_row]["sale_code"].ToString();
                    string _custGroup = _dataTable.Rows[_row]["group_main"].ToString();
                    string _provinceCode = _dataTable.Rows[_row]["ar_province"].ToString();

                    // When the customer and salesperson match the previous row, the name is
                    // replaced with centred ditto marks. The check ignores page breaks, so a new
                    // page can open with ditto marks.
                    _cellAlign _arNameAlign = _cellAlign._default;
                    if (_arCode.Equals(_oldArCode) && _saleCode.Equals(_oldSaleCode))
                    {
                        _arName = "\"          \"          \"";
                        _arNameAlign = _cellAlign._center;
                    }

                    // Saved after the comparison, so each row is compared only with the row
                    // directly above it.
                    _oldArCode = _arCode;
                    _oldSaleCode = _saleCode;

                    decimal _balanceAmount = MyLib._myGlobal._decimalPhase(_dataTable.Rows[_row][_g.d.ap_ar_resource._balance_amount].ToString());

                    _objectListType _data = this._view1._addObject(this._view1._objectDataList, _objectType._row, true, 0, true, _columnBorder._none);

                    this._view1._createEmtryColumn(_reportRow, _data);

                    bool _pageBreak = false;
                    // The last row never gets a break, so no empty page follows it.
                    if (_row < (_dataTable.Rows.Count - 1))
                    {
                        // A break comes before the next row when that row's group differs from
                        // this one, using the same keys as the build handler, or when the page
                        // already has 35 rows: _pageCount counts the rows placed earlier on the
                        // page and reaches 34 on the 35th.
                        if ((_split_bill_bysale == false && (!_dataTable.Rows[_row + 1]["sale_code"].ToString().Equals(_saleCode) || !_dataTable.Rows[_row + 1]["group_main"].ToString().Equals(_custGroup) || !_dataTable.Rows[_row + 1]["ar_province"].ToString().Equals(_provinceCode) || _pageCount >= 34))
                            || (_split_bill_bysale == true && (!_dataTable.Rows[_row + 1]["sale_code"].ToString().Equals(_saleCode) || _pageCount >= 34))
                            )
                        {
                            _pageBreak = true;
                            _newPage = true;

                            // A break caused by the row limit clears _newPage, even if the group
                            // changes on that row too, so the run number keeps counting onto the
                            // next page.
                            if (_pageCount >= 34)
                            {
                                _pageCount = 0;
                                _newPage = false;
                            }
                        }
                    }

                    if (_pageBreak == true)
                    {
                        _data._pageBreak = true;
                    }

                    // Counted before the reset below, so after a break the next page starts again
                    // from zero.
                    _pageCount = _pageCount + 1;

                    _tempRunNumber = _tempRunNumber + 1;
                    // กำหนด data row
                    this._view1._addDataColumn(_reportRow, _data, __sortOrderColumn, _tempRunNumber.ToString() + ".", _reportFont, _cellAlign._right);
                    this._view1._addDataColumn(_reportRow, _data, __docNoColumn, _docNo, _reportFont, _cellAlign._default);
                    // Dates come back from the query as text and are parsed and reformatted as
                    // day/month/year.
                    this._view1._addDataColumn(_reportRow, _data, __docDateColumn, MyLib._myGlobal._convertDateFromQuery(_docDate).ToString("dd/MM/yyyy"), _reportFont, _cellAlign._default);
                    this._view1._addDataColumn(_reportRow, _data, __dueDateColumn, MyLib._myGlobal._convertDateFromQuery(_dueDate).ToString("dd/MM/yyyy"), _reportFont, _cellAlign._default);
                    this._view1._addDataColumn(_reportRow, _data, __arCodeColumn, _arCode, _reportFont, _cellAlign._default);
                    this._view1._addDataColumn(_reportRow, _data, __arNameColumn, _arName, _reportFont, _arNameAlign, 0, _columnBorder._none, _cellType._text, Color.Black, true);
                    // The balance is parsed from the query value and printed with the same format
                    // used for the footer totals.
                    this._view1._addDataColumn(_reportRow, _data, __balanceAmountColumn, _balanceAmount.ToString("#,###,###.00"), _reportFont, _cellAlign._right, 0, _columnBorder._none, _cellType._number);

                    if (_pageBreak == true)
                    {
                        // Resets the row count for the next page; the run number resets only when
                        // the break came from a group change.
                        _pageCount = 0;

                        if (_newPage == true)
                        {
                            _tempRunNumber = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds two footer rows, page totals and running totals, each split 65/10/15/10. The "0"
        /// texts are placeholders that the draw handler replaces in columns 1 and 2.
        /// </summary>
        protected override bool _getFooterObject()
        {
            _objectListType _dataFooter = this._view1._addObject(this._view1._objectList, _objectType._footer, false, 0, true, _columnBorder._top);
            int c1 = this._view1._addColumn(_dataFooter, 65, false);
            int c2 = this._view1._addColumn(_dataFooter, 10, false);
            int c3 = this._view1._addColumn(_dataFooter, 15, false);
            int c4 = this._view1._addColumn(_dataFooter, 10, false);
            this._view1._addCell(_dataFooter, c1, false, 1, -1, _cellType._text, "รวมหน้า", _cellAlign._right, _reportFont);
            this._view1._addCell(_dataFooter, c2, false, 1, -1, _cellType._text, "0", _cellAlign._right, _reportFont);
            this._view1._addCell(_dataFooter, c3, false, 1, -1, _cellType._text, "0", _cellAlign._right, _reportFont);
            this._view1._addCell(_dataFooter, c4, false, 1, -1, _cellType._text, "", _cellAlign._right, _reportFont);

            _objectListType _dataFooter2 = this._view1._addObject(this._view1._objectList, _objectType._footer, false, 0, true, _columnBorder._top);
            int d1 = this._view1._addColumn(_dataFooter2, 65, false);
            int d2 = this._view1._addColumn(_dataFooter2, 10, false);
            int d3 = this._view1._addColumn(_dataFooter2, 15, false);
            int d4 = this._view1._addColumn(_dataFooter2, 10, false);
            this._view1._addCell(_dataFooter2, d1, false, 2, -1, _cellType._text, "รวมสะสม", _cellAlign._right, _reportFont);
            this._view1._addCell(_dataFooter2, d2, false, 2, -1, _cellType._text, "0", _cellAlign._right, _reportFont);
            this._view1._addCell(_dataFooter2, d3, false, 2, -1, _cellType._text, "0", _cellAlign._right, _reportFont);
            this._view1._addCell(_dataFooter2, d4, false, 2, -1, _cellType._text, "", _cellAlign._right, _reportFont);

            return true;
        }

        /// <summary>
        /// Loads the report data on the build thread. The counters and _sumList are reset first
        /// because the page handlers add to them and a build can run again with new conditions.
        /// </summary>
        protected override void _loadDataByThread()
        {
            this._sumList = new List<saleSumPage>();
            this._salePageNumber = 0;
            this._sumSale = 0;
            this._sumRecordToPage = 0;

            try
            {
                // รายงานใบรับบิลเพื่อการเก็บเงินลูกค้า
                StringBuilder _queryCommand = new StringBuilder();

                // Reads every filter from the condition screen. Doubling single quotes keeps a
                // quote typed in a value from closing the SQL text literal.
                string _queryBeginDate = this._condition._screen._getDataStrQuery(_g.d.resource_report._from_date);
                string _queryEndDate = this._condition._screen._getDataStrQuery(_g.d.resource_report._to_date);
                string _queryBeginCode = this._condition._screen._getDataStr("from_customer_code").Replace("'", "''");
                string _queryEndCode = this._condition._screen._getDataStr("to_customer_code").Replace("'", "''");
                string _queryBeginSaleCode = this._condition._screen._getDataStr("from_sale_person").Replace("'", "''");
                string _queryEndSaleCode = this._condition._screen._getDataStr("to_sale_person").Replace("'", "''");

                string _queryEndDueDate = MyLib._myGlobal._convertDateToQuery(this._condition._screen._getDataDate("to_due_date"));
                string _queryEndNoteDate = MyLib._myGlobal._convertDateToQuery(this._condition._screen._getDataDate("to_billing_note_date"));

                // cashier_code
                string _queryBeginCashierCode = this._condition._screen._getDataStr("from_cashier_code").Replace("'", "''");
                string _queryEndCashierCode = this._condition._screen._getDataStr("to_cashier_code").Replace("'", "''");

                string _queryBeginSaleAreaCode = this._condition._screen._getDataStr("from_sale_area");
                string _queryEndSaleAreaCode = this._condition._screen._getDataStr("to_sale_area");

                string _queryBeginDepartmentCode = this._condition._screen._getDataStr("from_department_code");
                string _queryEndDepartmentCode = this._condition._screen._getDataStr("to_department_code");

                string _queryBeginCustGroup = this._condition._screen._getDataStr("from_customer_group").Replace("'", "''");
                string _queryEndCustGroup = this._condition._screen._getDataStr("to_customer_group").Replace("'", "''");

                string _queryBeginProvice = this._condition._screen._getDataStr("from_province").Replace("'", "''");
                string _queryEndProvice = this._condition._screen._getDataStr("to_province").Replace("'", "''");

                string _queryDocFormatCode = this._condition._screen._getDataStr("doc_format_code").Replace("'", "''");

                // The screen value "1" selects grouping by salesperson only; this flag drives the
                // query order, the page breaks and the page headings.
                this._split_bill_bysale = (this._condition._screen._getDataStr("sort_bill_user").Equals("1") ? true : false);

                QUAVETRAAPInfo._process _process = new QUAVETRAAPInfo._process();

                string __queryEndDueDate = "";
                // Leaving out the due date filter gives an empty string, the text "null" or an
                // empty date box (year 1), so all are treated as no filter.
                if (_queryEndDueDate.Length > 0 && _queryEndDueDate != "null" && this._condition._screen._getDataDate("to_due_date").Year > 1)
                {
                    __queryEndDueDate = " AND due_date <= '" + _queryEndDueDate + "' ";
                }

                // Base query of open receivables from the shared process class; its rows are
                // filtered and enriched by the outer queries below.
                string _queryAR = _process._createQuery(QUAVETRAAPInfo._apArConditionEnum._byDateTime, 1, "", "", _queryEndDueDate, false, "sale_code ", "");

                // sale person
                string _saleCodeWhere = "";

                // With only a start value the filter is an exact match; with both values it is an
                // inclusive between.
                if (_queryBeginSaleCode.Length > 0)
                {
                    if (_queryEndSaleCode.Length > 0)
                    {
                        _saleCodeWhere = " AND sale_code between '" + _queryBeginSaleCode + "' and '" + _queryEndSaleCode + "' ";
                    }
                    else
                    {
                        _saleCodeWhere = " AND sale_code = '" + _queryBeginSaleCode + "' ";
                    }
                }

                // customer code
                if (_queryBeginCode.Length > 0)
                {
                    // Once a start customer code is given, a range is used when an end code is
                    // also given; with an empty end code only the start code matches.
                    if (_queryEndCode.Length > 0)
                        _saleCodeWhere = _saleCodeWhere + " AND cust_code between '" + _queryBeginCode + "' and '" + _queryEndCode + "' ";
                    else
                        _saleCodeWhere = _saleCodeWhere + " AND cust_code = '" + _queryBeginCode + "' ";
                }

                // cust group , credit_note_date
                StringBuilder _whereInCommand = new StringBuilder();

                // These filters go into the middle query because province, group_main_code and
                // credit_note_date exist only as computed columns of the inner select.
                if (_queryBeginProvice.Length > 0)
                {
                    if (_whereInCommand.Length > 0)
                        _whereInCommand.Append(" AND ");

                    if (_queryEndProvice.Length > 0)
                        _whereInCommand.Append(" province between '" + _queryBeginProvice + "' and '" + _queryEndProvice + "' ");
                    else
                        _whereInCommand.Append(" province = '" + _queryBeginProvice + "' ");
                }

                if (_queryBeginCustGroup.Length > 0)
                {
                    if (_whereInCommand.Length > 0)
                        _whereInCommand.Append(" AND ");

                    if (_queryEndCustGroup.Length > 0)
                        _whereInCommand.Append(" group_main_code between '" + _queryBeginCustGroup + "' and '" + _queryEndCustGroup + "' ");
                    else
                        _whereInCommand.Append(" group_main_code = '" + _queryBeginCustGroup + "' ");
                }

                // "1900-1-1" or an empty date box (year 1) means no credit-note date is chosen.
                if (_queryEndNoteDate.Length > 0 && _queryEndNoteDate != "1900-1-1" && this._condition._screen._getDataDate("to_billing_note_date").Year > 1)
                {
                    if (_whereInCommand.Length > 0)
                        _whereInCommand.Append(" AND ");

                    _whereInCommand.Append(" credit_note_date <= '" + _queryEndNoteDate + "'  ");
                }

                // The document-format code is used as a prefix match on the document number.
                if (_queryDocFormatCode.Length > 0)
                {
                    if (_whereInCommand.Length > 0)
                        _whereInCommand.Append(" AND ");

                    _whereInCommand.Append(" doc_no like '" + _queryDocFormatCode + "%' ");
                }

                // The cashier filter applies to the outermost query, so it tests the sale_code
                // already replaced from the cashier list.
                string _cashierWhere = "";
                if (_queryBeginCashierCode.Length > 0)
                {
                    if (_queryEndCashierCode.Length > 0)
                        _cashierWhere = " WHERE sale_code between '" + _queryBeginCashierCode + "' and '" + _queryEndCashierCode + "' ";
                    else
                        _cashierWhere = " WHERE sale_code = '" + _queryBeginCashierCode + "' ";
                }

                // Inner query: keeps documents with a non-zero balance inside the date range plus
                // the salesperson, customer and due-date filters. For doc types 93, 95 and 97 it
                // shows the referenced document number. It builds the customer name with district
                // and province and adds group, area, province and the latest matching transaction
                // date as credit_note_date.
                string _queryBillAR = "select " +
                    MyLib._myGlobal._fieldAndComma(
                        " case when doc_type in (93,95,97) then ref_doc_no else doc_no end as " + _g.d.ap_ar_resource._doc_no,
                        _g.d.ap_ar_resource._doc_date,
                        _g.d.ap_ar_resource._due_date,
                        "doc_type",
                        "cust_code as " + _g.d.ap_ar_resource._ar_code,
                        "(select name_1 || " +
                            " coalesce((select(case when name_1 like 'เขต%' then ' ' else ' อ.' end) || name_1 from erp_amper where erp_amper.code = ar_customer.amper and erp_amper.province = ar_customer.province), '') || " +
                            " coalesce((select ' จ.' || name_1 from erp_province where erp_province.code = ar_customer.province), '') " +
                            "from ar_customer where ar_customer.code = final.cust_code) as " + _g.d.ap_ar_resource._ar_name,
                        _g.d.ap_ar_resource._balance_amount,
                        "sale_code",
                        "(select name_1 from ar_group where ar_group.code = (select group_main from  ar_customer_detail where ar_customer_detail.ar_code = final.cust_code)) as group_main ",
                        "(select group_main from  ar_customer_detail where ar_customer_detail.ar_code = final.cust_code) as group_main_code ",
                        "(select name_1 from ar_sale_area where ar_sale_area.code = (select area_code from  ar_customer_detail where ar_customer_detail.ar_code = final.cust_code)) as sale_area ",
                        "(select coalesce((select name_1 from erp_province where erp_province.code = ar_customer.province), '') from ar_customer where ar_customer.code = final.cust_code) as ar_province ",
                        "(select ar_customer.province from ar_customer where ar_customer.code = final.cust_code) as province ",
                        " (select ap_ar_trans_detail.doc_date from ap_ar_trans_detail where ap_ar_trans_detail.trans_flag = 235 and ap_ar_trans_detail.billing_no = final.doc_no order by ap_ar_trans_detail.doc_date desc limit 1 ) as credit_note_date "
                        ) + " from (" + _queryAR + " ) as final where balance_amount <> 0 " +
                " and doc_date between " + _queryBeginDate + " and " + _queryEndDate + " " + _saleCodeWhere + " " + __queryEndDueDate;

                // Middle query: when a customer has a row in ar_customer_cashier_list, that row's
                // sale_code takes the place of the document's own.
                _queryCommand.Append(
                    "select " +
                        MyLib._myGlobal._fieldAndComma(
                            "query_sub." + _g.d.ap_ar_resource._doc_no,
                            "query_sub." + _g.d.ap_ar_resource._doc_date,
                            "query_sub." + _g.d.ap_ar_resource._due_date,
                            "query_sub." + _g.d.ap_ar_resource._ar_code,
                            "query_sub." + _g.d.ap_ar_resource._ar_name,
                            "query_sub." + _g.d.ap_ar_resource._balance_amount,
                            "coalesce(ar_customer_cashier_list.sale_code, query_sub.sale_code) as sale_code",
                            "query_sub.group_main ",
                            "query_sub.sale_area ",
                            "query_sub.ar_province"
                            ) + " from (" + _queryBillAR + ") as query_sub" + " " /// detail query
                + " left join ar_customer_cashier_list on ar_customer_cashier_list.ar_code = query_sub.ar_code "
                + (_whereInCommand.Length > 0 ? (" WHERE " + _whereInCommand.ToString()) : "")
                + " order by sale_code, sale_area, group_main, ar_code, ar_province, doc_date, doc_no "
                    );

                // The final order must list rows by the same keys used for page breaks and group
                // resets; otherwise one group could appear in pieces with its page numbers and
                // running totals restarting.
                string _query = "select * from (" + _queryCommand.ToString() + ") as final_query_statement " + _cashierWhere + " order by sale_code" + (_split_bill_bysale == false ? ", ar_province, group_main" : "") + ", ar_code, doc_date, doc_no ";

                MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
                // Replaces the previous data, so each build uses only the current conditions.
                this._dataTable = _myFrameWork._queryStream(MyLib._myGlobal._databaseName, _query).Tables[0];

                // saleman
                this._saleDataTable = _myFrameWork._queryShort(
                    "select code, name_1, " +
                    "coalesce((select name_1 from ar_sale_area where ar_sale_area.code = erp_user.area_code), '') as sale_area " +
                    "from erp_user"
                    ).Tables[0];

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // Reports failure to the base view, which is expected to stop the build.
                this._view1._loadDataByThreadSuccess = false;
                return;
            }

            this._view1._loadDataByThreadSuccess = true;
        }

        /// <summary>
        /// Sets the paper line spacing, shows the condition dialog and, when it is confirmed,
        /// builds the report.
        /// </summary>
        protected override void _showConditon()
        {
            // setting report spacing
            _view1._paper._lineSpaceing = 86f;

            // The dialog is created once and shown again on later runs, so earlier filter values
            // stay in place.
            if (_condition == null)
            {
                _condition = new _conditionReportARStatement(this.reportName);
            }

            this._condition.ShowDialog(MyLib._myGlobal._mainForm);
            if (this._condition.DialogResult == DialogResult.OK)
            {
                // Set before the build because the header cell reads it while the header is
                // created.
                this._buildReportDateTime = DateTime.Now;

                // Condition text shows the date range and, when given, the salesperson code or
                // range in the same single-or-range form used by the query.
                this._conditionText = "จากวันที่ " + this._condition._screen._getDataStr(_g.d.resource_report._from_date) + " ถึงวันที่ " + this._condition._screen._getDataStr(_g.d.resource_report._to_date);

                // sale person
                string _saleCodeBegin = this._condition._screen._getDataStr(_g.d.resource_report._from_sale_person);
                string _saleCodeEnd = this._condition._screen._getDataStr(_g.d.resource_report._to_sale_person);
                if (_saleCodeBegin.Length > 0)
                {
                    if (_saleCodeEnd.Length > 0)
                        this._conditionText = this._conditionText + " จากรหัสพนักงานขาย " + _saleCodeBegin + " ถึง " + _saleCodeEnd;
                    else
                        this._conditionText = this._conditionText + " รหัสพนักงานขาย " + _saleCodeBegin;
                }

                this._view1._buildReport(_reportType._export);
            }
        }

        /// <summary>
        /// Creates three header rows in a fixed order: 0 holds build time and page number, 1 the
        /// company name, 2 the salesperson and province headings. The draw handler addresses rows 0
        /// and 2 by these positions.
        /// </summary>
        protected override bool _getHeaderObject()
        {

            // create column view

            // 0
            _objectListType _headerReportName = this._view1._addObject(this._view1._objectList, _objectType._header, true, 0, true, _columnBorder._none);
            int _columnReportName1 = this._view1._addColumn(_headerReportName, 50);
            int _columnReportName2 = this._view1._addColumn(_headerReportName, 50);

            //1
            _objectListType _headerComName = this._view1._addObject(this._view1._objectList, _objectType._header, true, 0, true, _columnBorder._none);
            int _columnComName = this._view1._addColumn(_headerComName, 100);

            //2
            _objectListType _headerReportName2 = this._view1._addObject(this._view1._objectList, _objectType._header, true, 0, true, _columnBorder._none);
            int _columnReportName3 = this._view1._addColumn(_headerReportName2, 50);
            int _columnReportName4 = this._view1._addColumn(_headerReportName2, 50);

            // create report row

            this._view1._addCell(_headerReportName, _columnReportName1, true, 0, 1, _cellType._text, this._buildReportDateTime.ToString("dd/MM/yy-HH:mm:ss"), _cellAlign._left, this._fontHeader2);
            // The page-number and page-total placeholders are overwritten on each page by the draw
            // handler with the page number within the group.
            this._view1._addCell(_headerReportName, _columnReportName2, true, 0, 2, _cellType._text, "หน้า : " + _reportValueDefault._pageNumber + "/" + _reportValueDefault._pageTotal, _cellAlign._right, this._fontHeader2);

            this._view1._addCell(_headerComName, _columnComName, true, 1, 1, _cellType._text, MyLib._myGlobal._ltdName, _cellAlign._center, this._view1._fontHeader1);

            // Fixed heading texts; the draw handler adds the salesperson name and province/group
            // to them when the salesperson is found.
            this._view1._addCell(_headerReportName2, _columnReportName3, true, 2, 1, _cellType._text, "ใบรับบิลเพื่อการเก็บเงินลูกค้า โดย ", _cellAlign._left, this._fontHeader2);
            this._view1._addCell(_headerReportName2, _columnReportName4, true, 2, 2, _cellType._text, "เขต/จังหวัด ", _cellAlign._left, this._fontHeader2);

            return true;
        }

    }
}
