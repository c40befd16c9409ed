/*
 * A WinForms control that lets the user pick document formats, a date range and a document-number
 * range, then starts processing over those choices. The constructor builds the condition screen,
 * fills a checkbox grid with the document formats that have GL mapping rows or a GL book, and sets
 * the dates to the account period holding the working date. Public setters let other code fill in
 * dates, document numbers and checked formats before calling _processGLByTrans or _procesGLByTemp.
 * Those two entry points set the shared _autoSaveData flag and, for the temp path, _queryDocFormat
 * before they hand off to the processing methods. _addTransData and _addTransDetailData build
 * in-memory header and detail tables from data objects: a call with isCreateNew true replaces the
 * table, and later calls append to it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using MyLib;
using System.Threading;

namespace VELRETEC
{
    public partial class _transProcessUserControl : UserControl
    {
        /// <summary>
        /// Name of the checkbox column in _transTypeGrid. Its cells hold 1 for checked and 0 for
        /// unchecked, as written by _updateCheck, setProcessDoc, setDocProcessAll and
        /// _processGLByTrans.
        /// </summary>
        string _checkFieldName = "Check";
        /// <summary>
        /// Name of the only column that the constructor adds to _resultGrid.
        /// </summary>
        string _resultFieldName = "Process";
        /// <summary>
        /// SQL that selects document formats. The constructor builds it for every format with GL
        /// setup, and _procesGLByTemp overwrites it with a query limited to one format code.
        /// </summary>
        string _queryDocFormat = "";

        // ตัวเก็บผลรวม
        decimal _sumDebit = (decimal)0.0;
        decimal _sumCredit = (decimal)0.0;

        string _transRemark = "";
        /// <summary>
        /// Starts true. _processGLByTrans and _procesGLByTemp both set it to false before they
        /// process, and _procesGLByTemp passes the value on to processWithData.
        /// </summary>
        bool _autoSaveData = true;
        /// <summary>
        /// Format code last given to _procesGLByTemp. The same value is written into that method's
        /// query.
        /// </summary>
        string _docFormatTempProcess = "";

        public bool _processWarning = true; //แสดง จตว

        DataTable _docFormatGL;
        DataTable _docFormat;
        DataTable _icTrans;
        DataTable _icTransDetail;
        DataTable _icInventory;
        DataTable _chatOfAccount;
        DataTable _passBook;
        DataTable _pettyCash;
        DataTable _apSupplier;
        DataTable _arCustomer;
        DataTable _otherExpense;
        DataTable _otherIncome;
        DataTable _bankIncomeAccount;
        DataTable _creditCardAccount;

        DataTable _departmentTable;
        DataTable _projectTable;
        DataTable _allocateTable;
        DataTable _sideTable;
        DataTable _jobsTable;

        DataTable _asset;
        DataTable _wallet;

        Thread _threadWorking;
        private bool _success = false;

        int _transDepartmentTableIdx = -1;
        int _transProjectTableIdx = -1;
        int _transAllocateTableIdx = -1;
        int _transSiteTableIdx = -1;
        int _transJobsTableIdx = -1;

        string _departmentCode = "";
        string _projectCode = "";
        string _allocateCode = "";
        string _siteCode = "";
        string _jobCode = "";

        int _lineNumber = 0;
        int _lineNumberDepartment = 0;

        ArrayList _getData;

        DataTable _icTransDetailDepartment;
        DataTable _icTransDetailProject;
        DataTable _icTransDetailAllocate;
        DataTable _icTransDetailSite;
        DataTable _icTransDetailJobs;

        public event _processMessageEvent processMessageEventArgs;

        List<_glStruct> _glTransTemp;

        private System.ComponentModel.IContainer components;
        private MyLib._myScreen _conditionScreen;
        private System.Windows.Forms.Panel _panel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private MyLib._myGrid _transTypeGrid;
        private MyLib._myGrid _resultGrid;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton _closeButton;
        private MyLib._myPanel panel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button _processButton;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton _selectAllButton;
        private System.Windows.Forms.ToolStripButton _removeSelectAllButton;
        private System.Windows.Forms.Button _stopButton;
        private System.Windows.Forms.Timer _timer;

        public _transProcessUserControl()
        {
            InitializeComponent();
            // Fonts are taken from the global font only outside design mode. In the designer the
            // toolstrips keep their designer fonts.
            if (MyLib._myGlobal._isDesignMode == false)
            {
                this.toolStrip1.Font = new System.Drawing.Font(MyLib._myGlobal._myFont.FontFamily, MyLib._myGlobal._myFont.Size);
                this.toolStrip2.Font = new System.Drawing.Font(MyLib._myGlobal._myFont.FontFamily, MyLib._myGlobal._myFont.Size);
            }

            _conditionScreen._table_name = _g.d.gl_resource._table;
            // The condition screen has two columns. Row 0 holds the begin and end dates, and row 1
            // holds the first and last document numbers.
            _conditionScreen._maxColumn = 2;
            _conditionScreen._addDateBox(0, 0, 1, 0, _g.d.gl_resource._date_begin, 1, true);
            _conditionScreen._addDateBox(0, 1, 1, 0, _g.d.gl_resource._date_end, 1, true);
            _conditionScreen._addTextBox(1, 0, 1, 0, _g.d.gl_resource._doc_begin, 1, 100, 0, true, false);
            _conditionScreen._addTextBox(1, 1, 1, 0, _g.d.gl_resource._doc_end, 1, 100, 0, true, false);
            try
            {
                // The minus one turns the period number returned by _accountPeriodFind into an
                // index for the period begin and end arrays. For example, a result of 3 reads
                // element 2 of each array. Any exception here, such as an index outside the
                // arrays, is swallowed, so the date boxes keep whatever they held before.
                int _period = _g.g._accountPeriodFind(MyLib._myGlobal._workingDate) - 1;
                _conditionScreen._setDataDate(_g.d.gl_resource._date_begin, _g.g._accountPeriodDateBegin[_period]);
                _conditionScreen._setDataDate(_g.d.gl_resource._date_end, _g.g._accountPeriodDateEnd[_period]);
            }
            catch
            {

            }

            _transTypeGrid._table_name = _g.d.erp_doc_format._table;
            _transTypeGrid._isEdit = false;
            _transTypeGrid._addColumn(_checkFieldName, 11, 10, 10);
            _transTypeGrid._addColumn(_g.d.erp_doc_format._code, 1, 100, 20);
            _transTypeGrid._addColumn(_g.d.erp_doc_format._name_1, 1, 100, 40);
            _transTypeGrid._addColumn(_g.d.erp_doc_format._screen_code, 1, 100, 30);
            _resultGrid._addColumn(_resultFieldName, 1, 100, 100);


            // By default the query goes through a framework built with no arguments. When the
            // company profile has a report web service URL, a second framework is built against
            // that URL with the Postgresql type, and the document-format query runs there instead.
            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
            if (_g.g._companyProfile._report_webservice_url.Length > 0)
            {
                _myFrameWork = new MyLib._myFrameWork(_g.g._companyProfile._report_webservice_url, _myGlobal._databaseConfig, _myGlobal._databaseType.Postgresql);
                _myFrameWork.databaseName = _myGlobal._databaseName;
                _myFrameWork._findDatabaseType();
            }
            // Selects code, name, screen code, GL book and GL description of each document format
            // that has at least one row in erp_doc_format_gl or a non-empty GL book, ordered by
            // code. The grid below shows only the first three of these fields.
            _queryDocFormat = "select " + MyLib._myGlobal._fieldAndComma(_g.d.erp_doc_format._code, _g.d.erp_doc_format._name_1, _g.d.erp_doc_format._screen_code, _g.d.erp_doc_format._gl_book, _g.d.erp_doc_format._gl_description) + " from " + _g.d.erp_doc_format._table;
            _queryDocFormat += " where coalesce((select count(*) from " + _g.d.erp_doc_format_gl._table + " where " + _g.d.erp_doc_format_gl._table + "." + _g.d.erp_doc_format_gl._doc_code + "=" + _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._code + "),0) > 0 " +
                " or "+ _g.d.erp_doc_format._gl_book +"<>''" +
                " order by " + _g.d.erp_doc_format._code;
            // Find trans type.
            DataSet _result = _myFrameWork._queryShort(_queryDocFormat);
            // Rows are filled, and the stop button and timer disabled, only when the query returns
            // at least one table. With no table the grid stays empty and those controls keep their
            // designer state.
            if (_result.Tables.Count > 0)
            {
                DataTable _data = _result.Tables[0];
                for (int _row = 0; _row < _data.Rows.Count; _row++)
                {
                    // Each returned format becomes one row that starts unchecked, so nothing is
                    // selected until the user or a setter checks it.
                    int _newRow = _transTypeGrid._addRow();
                    _transTypeGrid._cellUpdate(_newRow, _checkFieldName, 0, false);
                    _transTypeGrid._cellUpdate(_newRow, _g.d.erp_doc_format._code, _data.Rows[_row][_g.d.erp_doc_format._code].ToString(), false);
                    _transTypeGrid._cellUpdate(_newRow, _g.d.erp_doc_format._name_1, _data.Rows[_row][_g.d.erp_doc_format._name_1].ToString(), false);
                    _transTypeGrid._cellUpdate(_newRow, _g.d.erp_doc_format._screen_code, _data.Rows[_row][_g.d.erp_doc_format._screen_code].ToString(), false);
                }
                _transTypeGrid.Invalidate();
                _stopButton.Enabled = false;
                _timer.Stop();
                _timer.Enabled = false;

                if (System.Windows.Forms.SystemInformation.ComputerName.ToLower().IndexOf("devbox8") != -1)
                {
                    _conditionScreen._setDataDate(_g.d.gl_resource._date_begin, new DateTime(2008, 1, 1));
                    _conditionScreen._setDataDate(_g.d.gl_resource._date_end, new DateTime(2013, 12, 31));
                }
            }
        }

        /// <summary>
        /// Writes 1 or 0 into the check cell of every grid row. The grid is repainted once after
        /// the loop rather than once per row.
        /// </summary>
        void _updateCheck(bool status)
        {
            for (int _row = 0; _row < _transTypeGrid._rowData.Count; _row++)
            {
                _transTypeGrid._cellUpdate(_row, _checkFieldName, status == true ? 1 : 0, false);
            }
            _transTypeGrid.Invalidate();
        }

        private void _selectAllButton_Click(object sender, EventArgs e)
        {
            _updateCheck(true);
        }

        private void _removeSelectAllButton_Click(object sender, EventArgs e)
        {
            _updateCheck(false);
        }


        /// <summary>
        /// Parses both date strings with _convertDateFromQuery, so they must be in the form that
        /// method reads. The document-number bounds are stored exactly as given; an empty pair is
        /// passed to the condition screen unchanged.
        /// </summary>
        public void setProcessDate(string fromDate, string toDate, string docBegin, string docEnd)
        {
            DateTime _fromDate = MyLib._myGlobal._convertDateFromQuery(fromDate);
            DateTime _toDate = MyLib._myGlobal._convertDateFromQuery(toDate);
            _conditionScreen._setDataDate(_g.d.gl_resource._date_begin, _fromDate);
            _conditionScreen._setDataDate(_g.d.gl_resource._date_end, _toDate);
            _conditionScreen._setDataStr(_g.d.gl_resource._doc_begin, docBegin);
            _conditionScreen._setDataStr(_g.d.gl_resource._doc_end, docEnd);
        }

        /// <summary>
        /// Checks only the row whose code matches. Other rows keep their state, so repeated calls
        /// add to the selection. When the code is not found nothing is checked, but the grid is
        /// still repainted.
        /// </summary>
        public void setProcessDoc(string docFormatCode)
        {
            int _col = _transTypeGrid._findColumnByName(_g.d.erp_doc_format._code);
            int _row = _transTypeGrid._findData(_col, docFormatCode);
            if (_row != -1)
            {
                _transTypeGrid._cellUpdate(_row, _checkFieldName, 1, false);
            }
            _transTypeGrid.Invalidate();
        }

        /// <summary>
        /// Public form of the same loop as _updateCheck: every row is set to 1 when selected is
        /// true and 0 otherwise.
        /// </summary>
        public void setDocProcessAll(bool selected)
        {
            for (int _row = 0; _row < _transTypeGrid._rowData.Count; _row++)
            {
                _transTypeGrid._cellUpdate(_row, _checkFieldName, selected == true ? 1 : 0, false);
            }
            _transTypeGrid.Invalidate();
        }

        /// <summary>
        /// Looks up the code in the grid's code column. Callers treat -1 as not found.
        /// </summary>
        public int _findDocFormatRow(string docFormatCode)
        {
            int _col = _transTypeGrid._findColumnByName(_g.d.erp_doc_format._code);
            int _row = _transTypeGrid._findData(_col, docFormatCode);
            return _row;
        }

        /// <summary>
        /// Narrows processing to one document. It checks that format's row, sets both dates to
        /// docDate and both document bounds to docNo, turns off auto save and then calls _process.
        /// If the format code is not in the grid, no condition is changed and _process is not
        /// called. Rows checked earlier stay checked, so their formats remain selected too.
        /// </summary>
        public void _processGLByTrans(DateTime docDate, string docNo, string docFormatCode)
        {
            int _row = _findDocFormatRow(docFormatCode);
            if (_row != -1)
            {
                _transTypeGrid._cellUpdate(_row, _checkFieldName, 1, true);
                _transTypeGrid.Invalidate();
                _conditionScreen._setDataDate(_g.d.gl_resource._date_begin, docDate);
                _conditionScreen._setDataDate(_g.d.gl_resource._date_end, docDate);
                _conditionScreen._setDataStr(_g.d.gl_resource._doc_begin, docNo);
                _conditionScreen._setDataStr(_g.d.gl_resource._doc_end, docNo);
                _autoSaveData = false;
                _process();
            }
        }

        /// <summary>
        /// Runs processing for one document format without going through the grid. It stores the
        /// code, rebuilds _queryDocFormat for that code alone, then calls _loadBeforeForProcess and
        /// processWithData with auto save already false.
        /// </summary>
        public void _procesGLByTemp(string docFormatCode)
        {
            _autoSaveData = false;
            // In the query below, a null code is treated as empty and single quotes are doubled,
            // so a code O'K is written as 'O''K'. The parentheses group the GL-row count test with
            // the GL book test; without them the OR would also match every other format that has a
            // GL book.
            _docFormatTempProcess = docFormatCode;
            // เอา Transaction ต้นฉบับ มา
            _queryDocFormat = "select " + MyLib._myGlobal._fieldAndComma(_g.d.erp_doc_format._code, _g.d.erp_doc_format._name_1, _g.d.erp_doc_format._screen_code, _g.d.erp_doc_format._gl_book, _g.d.erp_doc_format._gl_description) + " from " + _g.d.erp_doc_format._table +
                " where "+_g.d.erp_doc_format._code +"='"+(_docFormatTempProcess ?? "").Replace("'", "''")+"' " +
                " and (coalesce((select count(*) from " + _g.d.erp_doc_format_gl._table + " where " + _g.d.erp_doc_format_gl._table + "." + _g.d.erp_doc_format_gl._doc_code + "=" + _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._code + "),0) > 0 " +
                " or " + _g.d.erp_doc_format._gl_book + "<>'')" +
                " order by " + _g.d.erp_doc_format._code;
            _loadBeforeForProcess();
            processWithData(_autoSaveData);
        }

        /// <summary>
        /// With isCreateNew true, a new table named Result with the header columns replaces
        /// _icTrans. Otherwise the row is appended to the existing table. The first call must
        /// therefore pass true, or _icTrans must already hold a table with these columns. Columns
        /// given no type hold strings.
        /// </summary>
        public void _addTransData(_transDataObject trans, bool isCreateNew)
        {
            if (isCreateNew == true)
            {
                DataTable _createTable = new DataTable("Result");
                _createTable.Columns.Add("trans");
                _createTable.Columns.Add(_g.d.ic_trans._vat_type, typeof(int));
                _createTable.Columns.Add(_g.d.ic_trans._tax_doc_no);
                _createTable.Columns.Add(_g.d.ic_trans._cust_name);
                _createTable.Columns.Add(_g.d.ic_trans._cust_code);
                _createTable.Columns.Add(_g.d.ic_trans._remark);
                _createTable.Columns.Add(_g.d.ic_trans._total_amount, typeof(decimal));
                _createTable.Columns.Add("service_amount", typeof(decimal));
                _createTable.Columns.Add(_g.d.ic_trans._total_value, typeof(decimal));
                _createTable.Columns.Add(_g.d.ic_trans._total_before_vat, typeof(decimal));
                _createTable.Columns.Add(_g.d.ic_trans._total_except_vat, typeof(decimal));
                _createTable.Columns.Add(_g.d.ic_trans._total_vat_value, typeof(decimal));
                _createTable.Columns.Add(_g.d.ic_trans._total_discount, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._cash_amount, typeof(decimal));
                _createTable.Columns.Add("tax_at_pay", typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._point_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._coupon_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._card_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._chq_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._tranfer_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._total_income_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._petty_cash_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._discount_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.ic_trans._doc_no);
                _createTable.Columns.Add(_g.d.ic_trans._doc_ref);
                _createTable.Columns.Add(_g.d.ic_trans._doc_date);
                _createTable.Columns.Add(_g.d.ic_trans._doc_time);
                _createTable.Columns.Add(_g.d.ic_trans._doc_format_code);
                _createTable.Columns.Add(_g.d.ic_trans._trans_type, typeof(int));
                _createTable.Columns.Add(_g.d.ic_trans._inquiry_type, typeof(int));
                _createTable.Columns.Add(_g.d.ic_trans._trans_flag, typeof(int));
                _createTable.Columns.Add(_g.d.ic_trans._advance_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._deposit_amount, typeof(decimal));
                _createTable.Columns.Add("credit_card_amount", typeof(decimal));
                _createTable.Columns.Add("credit_card_charge", typeof(decimal));
                _createTable.Columns.Add(_g.d.ic_trans._tax_doc_date);
                _createTable.Columns.Add(_g.d.ic_trans._branch_code);
                _createTable.Columns.Add(_g.d.ic_trans._department_code);
                _createTable.Columns.Add(_g.d.ic_trans._project_code);
                _createTable.Columns.Add(_g.d.ic_trans._allocate_code);
                _createTable.Columns.Add(_g.d.ic_trans._side_code);
                _createTable.Columns.Add(_g.d.ic_trans._job_code);
                _createTable.Columns.Add("vat_next", typeof(decimal));
                _createTable.Columns.Add("total_cost", typeof(decimal));
                _createTable.Columns.Add("total_income_other", typeof(decimal));
                _createTable.Columns.Add("total_expense_other", typeof(decimal));
                _createTable.Columns.Add("vat_no_return", typeof(decimal));
                _createTable.Columns.Add(_g.d.ap_ar_trans._lost_profit_exchange_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._total_other_currency, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._wallet_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans._total_other_currency_charge, typeof(decimal));
                _icTrans = _createTable;
            }
            // Rows.Add matches values to columns by position, so this argument order must stay in
            // step with the column order above. For example, the 47th value, vatBuyNoReturn, lands
            // in column vat_no_return. A value that cannot be converted to its column's type makes
            // the add throw.
            _icTrans.Rows.Add(
                trans.trans,
                trans.vat_type,
                trans.tax_doc_no,
                trans.cust_name,
                trans.cust_code,
                trans.remark,
                trans.total_amount,
                trans.service_amount,
                trans.total_value,
                trans.total_before_vat,
                trans.total_except_vat,
                trans.total_vat_value,
                trans.total_discount,
                trans.cash_amount,
                trans.tax_at_pay,
                trans.point_amount,
                trans.coupon_amount,
                trans.card_amount,
                trans.chq_amount,
                trans.tranfer_amount,
                trans.total_income_amount,
                trans.petty_cash_amount,
                trans.discount_amount,
                trans.doc_no,
                trans.doc_ref,
                trans.doc_date,
                trans.doc_time,
                trans.doc_format_code,
                trans.trans_type,
                trans.inquiry_type,
                trans.trans_flag,
                trans.advance_amount,
                trans.deposit_amount,
                trans.credit_card_amount,
                trans.credit_card_charge,
                trans.tax_doc_date,
                trans.branch_code,
                trans.department_code,
                trans.project_code,
                trans.allocate_code,
                trans.side_code,
                trans.job_code,
                trans.vat_next,
                trans.total_cost,
                trans.total_income_other,
                trans.total_expense_other,
                trans.vatBuyNoReturn,
                trans.lost_profit_exchange_amount,
                trans.total_other_currency,
                trans.wallet_amount,
                trans._total_other_currency_charge
             );
        }

        /// <summary>
        /// With isCreateNew true, a new detail table replaces _icTransDetail. Passing a null
        /// transDetail together with true just gives an empty table. With false, rows are appended,
        /// which needs a table created earlier.
        /// </summary>
        public void _addTransDetailData(_transDetailDataObject transDetail, bool isCreateNew)
        {
            if (isCreateNew == true)
            {
                DataTable _createTable = new DataTable("Result");
                _createTable.Columns.Add(_g.d.ic_trans_detail._item_type, typeof(int));
                _createTable.Columns.Add(_g.d.cb_trans_detail._charge, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans_detail._trans_number);
                _createTable.Columns.Add(_g.d.ic_trans_detail._item_code);
                _createTable.Columns.Add(_g.d.cb_trans_detail._pass_book_code);
                _createTable.Columns.Add(_g.d.ic_trans_detail._doc_no);
                _createTable.Columns.Add(_g.d.ic_trans_detail._price, typeof(decimal));
                _createTable.Columns.Add(_g.d.cb_trans_detail._amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.ic_trans_detail._sum_of_cost, typeof(decimal));
                _createTable.Columns.Add(_g.d.ic_trans_detail._sum_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.ic_trans_detail._sum_amount_exclude_vat, typeof(decimal));
                _createTable.Columns.Add(_g.d.ic_trans_detail._trans_type, typeof(int));
                _createTable.Columns.Add(_g.d.ic_trans_detail._trans_flag, typeof(int));
                _createTable.Columns.Add("doc_type", typeof(int));
                _createTable.Columns.Add("chq_bank_ref");
                _createTable.Columns.Add("credit_card_ref");
                _createTable.Columns.Add(_g.d.ic_trans_detail._remark);
                _createTable.Columns.Add("transfer_amount", typeof(decimal));
                _createTable.Columns.Add("fee_amount", typeof(decimal));
                _createTable.Columns.Add("last_flag", typeof(int));
                _createTable.Columns.Add(_g.d.ic_trans_detail._line_number, typeof(int));
                _createTable.Columns.Add(_g.d.ic_trans_detail._branch_code);
                _createTable.Columns.Add(_g.d.ic_trans_detail._profit_lost_cost_amount, typeof(decimal));
                _createTable.Columns.Add(_g.d.ic_trans_detail._sum_amount_2, typeof(decimal));

                _icTransDetail = _createTable;
            }
            // A null detail adds no row, so the call can be used only to create or keep the table.
            if (transDetail != null)
            {
                // Values are matched to columns by position and must follow the column order
                // above. For example, the 21st value, line_number, fills the line_number column
                // and the 24th fills sum_amount_2.
                _icTransDetail.Rows.Add(
                transDetail.item_type,
                transDetail.charge,
                transDetail.trans_number,
                transDetail.item_code,
                transDetail.pass_book_code,
                transDetail.doc_no,
                transDetail.price,
                transDetail.amount,
                transDetail.sum_of_cost,
                transDetail.sum_amount,
                transDetail.sum_amount_exclude_vat,
                transDetail.trans_type,
                transDetail.trans_flag,
                transDetail.doc_type,
                transDetail.chq_bank_ref,
                transDetail.credit_card_ref,
                transDetail.remark,
                transDetail.transfer_amount,
                transDetail.fee_amount,
                transDetail.last_flag,
                transDetail.line_number,
                transDetail.branch_code,
                transDetail.profit_lost_cost_amount,
                transDetail.sum_amount_2
             );
            }
        }

        /// <summary>
        /// Short form that passes empty strings for both document-number bounds and returns the
        /// four-argument overload's result unchanged.
        /// </summary>
        private string[] _processQuery(string dateStart,string dateStop)
        {
            return _processQuery(dateStart, dateStop, "", "");
        }
    }
}
