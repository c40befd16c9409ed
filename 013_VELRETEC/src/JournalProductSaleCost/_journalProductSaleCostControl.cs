/*
 * Edits, saves, loads and deletes a cost-of-sales closing document together with the
 * general-ledger journal that posts it. The top screen holds the document header, and three grids
 * hold stock and purchase rows. Whenever a grid total changes, calcTotal recomputes the summary
 * figures on the bottom screen and then processGLEntry rebuilds the journal lines on the GL tab
 * from the grid rows. Any text change on the top or bottom screen copies the header fields onto
 * the journal screen. saveData writes the header, the grid rows, the journal header and the
 * journal lines in one XML query batch, and loadToScreen reads them back in the same order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MyLib;
using System.Collections;
namespace VELRETEC.JournalProductSaleCost
{
    public class _journalProductSaleCostControl : _ManageTransData
    {
        /// <summary>
        /// Bottom summary screen. calcTotal writes the four computed totals here, and
        /// processGLEntry reads the cost-of-sales account code and its display name from it.
        /// </summary>
        private _journalSaleCostScreenBottom _journalSaleCostScreenBottom1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private MyLib._myLabel _myLabel1;
        /// <summary>
        /// Grid whose rows are saved with ref_doc_type 0. Its amount total is the first term of the
        /// cost-of-sales sum.
        /// </summary>
        private _journalSaleCostProductAccountGrid _productCostBalanceGrid;
        private System.ComponentModel.IContainer components;
        private MyLib._myLabel _myLabel3;
        /// <summary>
        /// Grid whose rows are saved with ref_doc_type 2. Its amount total is subtracted in the
        /// cost-of-sales sum.
        /// </summary>
        private _journalSaleCostProductAccountGrid _productCostNextGrid;
        private MyLib._myLabel _myLabel2;
        /// <summary>
        /// Grid whose rows are saved with ref_doc_type 1. It has two amount columns: amount is
        /// added and amount_2 is subtracted.
        /// </summary>
        private _journalSaleCostPurchaseAccountGrid _productPurchaseGrid;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private MyLib._myTabControl _myTabControl1;
        private System.Windows.Forms.TabPage tab_detail;
        private System.Windows.Forms.TabPage tab_gl;
        /// <summary>
        /// Journal header screen. Its date, document number and book code are locked in the
        /// constructor, so they only change through the handlers below.
        /// </summary>
        private TalviTor._journalScreen _journalScreen;
        /// <summary>
        /// Holds the journal line grid that processGLEntry clears and refills on every
        /// recalculation, and that saveData inserts from.
        /// </summary>
        private TalviTor._glDetail _glDetail;
        /// <summary>
        /// Header screen. It supplies the document number, date and period, the from/to dates used
        /// by the purchase grid, and the gl_entry_type that selects the journal layout.
        /// </summary>
        private _journalSaleCostScreenTop _journalSaleCostScreenTop1;

        /// <summary>
        /// Wires three chains. Each grid's total event goes to calcTotal. The purchase grid gets
        /// its date range on demand from the top screen. Text changes on both screens go to
        /// screenTextboxChange. The handlers can only be attached after InitializeComponent has
        /// created the controls.
        /// </summary>
        public _journalProductSaleCostControl()
        {
            this.InitializeComponent();
            this._productCostBalanceGrid._afterCalcTotal += new AfterCalcTotalEventHandler(_accountGridAfterCalcTotal);
            this._productPurchaseGrid._afterCalcTotal += new AfterCalcTotalEventHandler(_accountGridAfterCalcTotal);
            this._productPurchaseGrid.processFromDateEventArgs += new _journalSaleCostPurchaseAccountGrid.processFromDateDateDelegate(_productPurchaseGrid_processFromDateEventArgs);
            this._productPurchaseGrid.processToDateEventArgs += new _journalSaleCostPurchaseAccountGrid.processToDateDateDelegate(_productPurchaseGrid_processToDateEventArgs);
            this._productCostNextGrid._afterCalcTotal += new AfterCalcTotalEventHandler(_accountGridAfterCalcTotal);
            this._journalSaleCostScreenTop1._textBoxChanged += new TextBoxChangedHandler(screenTextboxChange);
            this._journalSaleCostScreenTop1.setAccountBookCodeEventArgs += new _journalSaleCostScreenTop.setBookCode(_journalSaleCostScreenTop1_setAccountBookCodeEventArgs);
            this._journalSaleCostScreenBottom1._textBoxChanged += new TextBoxChangedHandler(screenTextboxChange);
            // Disables direct-transaction editing and locks the date, document number and book
            // code fields on the journal screen. The user sets them on the top screen, and the
            // handlers copy them across.
            this._journalScreen._enableTransDirect(false);
            this._journalScreen._enabedControl(_g.d.gl_journal._doc_date, false);
            this._journalScreen._enabedControl(_g.d.gl_journal._doc_no, false);
            this._journalScreen._enabedControl(_g.d.gl_journal._book_code, false);
        }

        /// <summary>
        /// Raised by the top screen when its book code is set. The value is pushed straight into
        /// the journal screen's locked book_code field.
        /// </summary>
        void _journalSaleCostScreenTop1_setAccountBookCodeEventArgs(string bookCode)
        {
            this._journalScreen._setDataStr(_g.d.gl_journal._book_code, bookCode);
        }

        /// <summary>
        /// Purchase-grid callback for the end of its date range. It reads the to_date field of the
        /// top screen each time it is called, so the current screen value is always used.
        /// </summary>
        DateTime _productPurchaseGrid_processToDateEventArgs()
        {
            return this._journalSaleCostScreenTop1._getDataDate(_g.d.gl_account_close._to_date);
        }

        /// <summary>
        /// Purchase-grid callback for the start of its date range, taken from the top screen's
        /// from_date field.
        /// </summary>
        DateTime _productPurchaseGrid_processFromDateEventArgs()
        {
            return this._journalSaleCostScreenTop1._getDataDate(_g.d.gl_account_close._from_date);
        }

        /// <summary>
        /// Keeps the journal header in step with the top screen. It runs on any text change of
        /// either screen, whatever field name is passed.
        /// </summary>
        void screenTextboxChange(Object sender, String name)
        {
            // The document date text is converted through _myGlobal._convertDate before it is set,
            // because the journal field takes a date object rather than the raw string.
            this._journalScreen._setDataDate(_g.d.gl_journal._doc_date, (Object)(_myGlobal._convertDate(this._journalSaleCostScreenTop1._getDataStr(_g.d.gl_account_close._doc_date))));
            this._journalScreen._setDataStr(_g.d.gl_journal._doc_no, this._journalSaleCostScreenTop1._getDataStr(_g.d.gl_account_close._doc_no));
            this._journalScreen._setDataStr(_g.d.gl_journal._doc_format_code, this._journalSaleCostScreenTop1._getDataStr(_g.d.gl_account_close._doc_format_code));
            this._journalScreen._setDataStr(_g.d.gl_journal._account_period, this._journalSaleCostScreenTop1._getDataStr(_g.d.gl_account_close._account_period));
            this._journalScreen._setDataStr(_g.d.gl_journal._account_year, this._journalSaleCostScreenTop1._getDataStr(_g.d.gl_account_close._account_year));
            // Looks up the accounting period that contains the document date. When one is found,
            // its number and year overwrite the account_year copied just above. When none is
            // found, the copied year stays and period_number is left unchanged.
            _g.g._accountPeriodClass accountPeriodClass = _g.g._accountPeriodClassFind(this._journalSaleCostScreenTop1._getDataDate(_g.d.gl_account_close._doc_date));
            if (accountPeriodClass != null)
            {
                this._journalScreen._setDataStr(_g.d.gl_journal._period_number, accountPeriodClass._number.ToString());
                this._journalScreen._setDataStr(_g.d.gl_journal._account_year, accountPeriodClass._year.ToString());
            }
            // Every document built here is marked as a direct transaction and given journal type
            // index 2, whatever the user chose before.
            this._journalScreen._setCheckBox(_g.d.gl_journal._trans_direct, true);
            this._journalScreen._setComboBox(_g.d.gl_journal._journal_type, 2);
            this._journalScreen.Invalidate();
            // The journal lines carry the cost-of-sales account, so a change of it rebuilds them
            // as a change of a grid total does.
            if (name.Equals(_g.d.gl_account_close._sale_cost_account))
            {
                this.processGLEntry();
            }
        }

        /// <summary>
        /// Shared handler for all three grids' total events. The sender is ignored because
        /// calcTotal always rereads every grid.
        /// </summary>
        void _accountGridAfterCalcTotal(object sender)
        {
            this.calcTotal();
        }

        /// <summary>
        /// Example: a balance total of 1000, a purchase amount of 500, a purchase amount_2 of 100
        /// and a next total of 300 give purchaseAmount 400 and saleCost 1000 + 400 - 300 = 1100.
        /// </summary>
        void calcTotal()
        {
            // Each total is read by resolving the column name to an index in _columnList and
            // taking that column's _total. An empty grid therefore contributes whatever its column
            // total holds, normally zero.
            decimal productBalanceAmount = ((_myGrid._columnType)this._productCostBalanceGrid._columnList[this._productCostBalanceGrid._findColumnByName(_g.d.gl_account_close_detail._amount)])._total;
            decimal purchaseAmount11 = ((_myGrid._columnType)this._productPurchaseGrid._columnList[this._productPurchaseGrid._findColumnByName(_g.d.gl_account_close_detail._amount)])._total;
            decimal purchaseAmount12 = ((_myGrid._columnType)this._productPurchaseGrid._columnList[this._productPurchaseGrid._findColumnByName(_g.d.gl_account_close_detail._amount_2)])._total;
            decimal productNextAmount = ((_myGrid._columnType)this._productCostNextGrid._columnList[this._productCostNextGrid._findColumnByName(_g.d.gl_account_close_detail._amount)])._total;
            decimal purchaseAmount = (purchaseAmount11 - purchaseAmount12);
            decimal saleCost = (productBalanceAmount + purchaseAmount - productNextAmount);

            this._journalSaleCostScreenBottom1._setDataNumber(_g.d.gl_account_close._product_balance_amount, productBalanceAmount);
            this._journalSaleCostScreenBottom1._setDataNumber(_g.d.gl_account_close._purchase_amount, purchaseAmount);
            this._journalSaleCostScreenBottom1._setDataNumber(_g.d.gl_account_close._product_next_amount, productNextAmount);
            this._journalSaleCostScreenBottom1._setDataNumber(_g.d.gl_account_close._sale_cost, saleCost);

            // The journal lines are rebuilt after every total change, so the GL tab always matches
            // the grids.
            this.processGLEntry();
        }

        /// <summary>
        /// Builds journal lines in memory and then replaces the GL grid contents. Grid rows are
        /// skipped when their account code is empty or their amount is zero or negative. Each row's
        /// amount cell must hold a boxed decimal, or the unboxing cast throws InvalidCastException.
        /// </summary>
        void processGLEntry()
        {
            string saleCostAccount = this._journalSaleCostScreenBottom1._getDataStr(_g.d.gl_account_close._sale_cost_account);
            string saleCostAccountName = ((MyLib._myTextBox)this._journalSaleCostScreenBottom1._getControl(_g.d.gl_account_close._sale_cost_account))._textSecond;
            decimal productBalanceAmount = ((_myGrid._columnType)this._productCostBalanceGrid._columnList[this._productCostBalanceGrid._findColumnByName(_g.d.gl_account_close_detail._amount)])._total;
            decimal purchaseAmount11 = ((_myGrid._columnType)this._productPurchaseGrid._columnList[this._productPurchaseGrid._findColumnByName(_g.d.gl_account_close_detail._amount)])._total;
            decimal purchaseAmount12 = ((_myGrid._columnType)this._productPurchaseGrid._columnList[this._productPurchaseGrid._findColumnByName(_g.d.gl_account_close_detail._amount_2)])._total;
            decimal productNextAmount = ((_myGrid._columnType)this._productCostNextGrid._columnList[this._productCostNextGrid._findColumnByName(_g.d.gl_account_close_detail._amount)])._total;


            // put to gl gridrow.
            string description1 = "ปิดบัญชีเข้าต้นทุนขาย";
            // description1 labels the lines that move amounts into the cost-of-sales account, and
            // description2 labels the lines that move them back out. Only the type-0 layout
            // assigns these descriptions.
            string description2 = "ปิดบัญชีต้นทุนขายเข้าสินค้าคงเหลือปลายงวด";

            System.Collections.Generic.List<_glDetailStruct> glStructs = new System.Collections.Generic.List<_glDetailStruct>();
            // The entry type from the top screen selects between two journal layouts. Only 0 gives
            // the gross two-stage layout, and any other value gives the single netted layout in
            // the else branch.
            int glEntryType = Convert.ToInt32(this._journalSaleCostScreenTop1._getDataNumber(_g.d.gl_account_close._gl_entry_type));
            // Gross layout, traced with the numbers above. The sale-cost account is debited 1500
            // (1000 + 500), and the balance and purchase rows are credited 1000 and 500. The next
            // rows are then debited 300 and the purchase amount_2 rows 100, and the sale-cost
            // account is credited 400, leaving it at 1100 net.
            if (glEntryType == 0)
            {
                // 0.ปิดบัญชีเข้าต้นทุนขาย           
                glStructs.Add(new _glDetailStruct()
                {
                    _accountCode = saleCostAccount,
                    _accountName = saleCostAccountName,
                    _debit = (productBalanceAmount + purchaseAmount11),
                    _accountDescription = description1
                });
                for (int i = 0; i < this._productCostBalanceGrid._rowData.Count; i++)
                {
                    string accountCode = this._productCostBalanceGrid._cellGet(i, _g.d.gl_account_close_detail._account_code).ToString();
                    string accountName = this._productCostBalanceGrid._cellGet(i, _g.d.gl_account_close_detail._account_name).ToString();
                    decimal amount = (decimal)this._productCostBalanceGrid._cellGet(i, _g.d.gl_account_close_detail._amount);
                    if (accountCode.Length > 0 && amount > 0)
                    {
                        glStructs.Add(new _glDetailStruct()
                        {
                            _accountCode = accountCode,
                            _accountName = accountName,
                            _credit = amount,
                            _accountDescription = description1
                        });
                    }
                }
                for (int i = 0; i < this._productPurchaseGrid._rowData.Count; i++)
                {
                    string accountCode = this._productPurchaseGrid._cellGet(i, _g.d.gl_account_close_detail._account_code).ToString();
                    string accountName = this._productPurchaseGrid._cellGet(i, _g.d.gl_account_close_detail._account_name).ToString();
                    decimal amount = (decimal)this._productPurchaseGrid._cellGet(i, _g.d.gl_account_close_detail._amount);
                    if (accountCode.Length > 0 && amount > 0)
                    {
                        glStructs.Add(new _glDetailStruct()
                        {
                            _accountCode = accountCode,
                            _accountName = accountName,
                            _credit = (amount),
                            _accountDescription = description1
                        });
                    }
                }
                for (int i = 0; i < this._productCostNextGrid._rowData.Count; i++)
                {
                    string accountCode = this._productCostNextGrid._cellGet(i, _g.d.gl_account_close_detail._account_code).ToString();
                    string accountName = this._productCostNextGrid._cellGet(i, _g.d.gl_account_close_detail._account_name).ToString();
                    decimal amount = (decimal)this._productCostNextGrid._cellGet(i, _g.d.gl_account_close_detail._amount);
                    if (accountCode.Length > 0 && amount > 0)
                    {
                        glStructs.Add(new _glDetailStruct()
                        {
                            _accountCode = accountCode,
                            _accountName = accountName,
                            _debit = amount,
                            _accountDescription = description2
                        });
                    }
                }
                for (int i = 0; i < this._productPurchaseGrid._rowData.Count; i++)
                {
                    string accountCode = this._productPurchaseGrid._cellGet(i, _g.d.gl_account_close_detail._account_code).ToString();
                    string accountName = this._productPurchaseGrid._cellGet(i, _g.d.gl_account_close_detail._account_name).ToString();
                    decimal amount = (decimal)this._productPurchaseGrid._cellGet(i, _g.d.gl_account_close_detail._amount_2);
                    if (accountCode.Length > 0 && amount > 0)
                    {
                        glStructs.Add(new _glDetailStruct()
                        {
                            _accountCode = accountCode,
                            _accountName = accountName,
                            _debit = amount,
                            _accountDescription = description2
                        });
                    }
                }
                glStructs.Add(new _glDetailStruct()
                {
                    _accountCode = saleCostAccount,
                    _accountName = saleCostAccountName,
                    _credit = (purchaseAmount12 + productNextAmount),  //ยอดคงเหลือปลายงวด   + ซื้อ-ส่งคืน
                    _accountDescription = description2
                });
            }
            else
            {
                for (int i = 0; i < this._productCostNextGrid._rowData.Count; i++)
                {
                    string accountCode = this._productCostNextGrid._cellGet(i, _g.d.gl_account_close_detail._account_code).ToString();
                    string accountName = this._productCostNextGrid._cellGet(i, _g.d.gl_account_close_detail._account_name).ToString();
                    decimal amount = (decimal)this._productCostNextGrid._cellGet(i, _g.d.gl_account_close_detail._amount);
                    if (accountCode.Length > 0 && amount > 0)
                    {
                        glStructs.Add(new _glDetailStruct()
                        {
                            _accountCode = accountCode,
                            _accountName = accountName,
                            _debit = amount
                        });
                    }
                }
                for (int i = 0; i < this._productPurchaseGrid._rowData.Count; i++)
                {
                    string accountCode = this._productPurchaseGrid._cellGet(i, _g.d.gl_account_close_detail._account_code).ToString();
                    string accountName = this._productPurchaseGrid._cellGet(i, _g.d.gl_account_close_detail._account_name).ToString();
                    decimal amount = (decimal)this._productPurchaseGrid._cellGet(i, _g.d.gl_account_close_detail._amount_2);
                    if (accountCode.Length > 0 && amount > 0)
                    {
                        glStructs.Add(new _glDetailStruct()
                        {
                            _accountCode = accountCode,
                            _accountName = accountName,
                            _debit = amount
                        });
                    }
                }
                // With the example numbers, sumDebitAmount = 1000 + 500 - (100 + 300) = 1100, so
                // the line is a debit of 1100. A result of -200 gives a credit of 200 instead. A
                // result of 0 gives a line with neither amount set.
                decimal sumDebitAmount = (productBalanceAmount + purchaseAmount11 - (purchaseAmount12 + productNextAmount));
                glStructs.Add(new _glDetailStruct()
                {
                    _accountCode = saleCostAccount,
                    _accountName = saleCostAccountName,
                    _debit = (sumDebitAmount > 0) ? sumDebitAmount : 0,
                    _credit = (sumDebitAmount < 0) ? (-1 * sumDebitAmount) : 0
                });
                for (int i = 0; i < this._productCostBalanceGrid._rowData.Count; i++)
                {
                    string accountCode = this._productCostBalanceGrid._cellGet(i, _g.d.gl_account_close_detail._account_code).ToString();
                    string accountName = this._productCostBalanceGrid._cellGet(i, _g.d.gl_account_close_detail._account_name).ToString();
                    decimal amount = (decimal)this._productCostBalanceGrid._cellGet(i, _g.d.gl_account_close_detail._amount);
                    if (accountCode.Length > 0 && amount > 0)
                    {
                        glStructs.Add(new _glDetailStruct()
                        {
                            _accountCode = accountCode,
                            _accountName = accountName,
                            _credit = amount
                        });
                    }
                }
                for (int i = 0; i < this._productPurchaseGrid._rowData.Count; i++)
                {
                    string accountCode = this._productPurchaseGrid._cellGet(i, _g.d.gl_account_close_detail._account_code).ToString();
                    string accountName = this._productPurchaseGrid._cellGet(i, _g.d.gl_account_close_detail._account_name).ToString();
                    decimal amount = (decimal)this._productPurchaseGrid._cellGet(i, _g.d.gl_account_close_detail._amount);
                    if (accountCode.Length > 0 && amount > 0)
                    {
                        glStructs.Add(new _glDetailStruct()
                        {
                            _accountCode = accountCode,
                            _accountName = accountName,
                            _credit = amount
                        });
                    }
                }

            }
            // The grid is emptied first so repeated recalculations replace the lines instead of
            // appending to them. The list order becomes the row order.
            this._glDetail._glDetailGrid._clear();
            foreach (_glDetailStruct glDetailStruct in glStructs)
            {
                int row = this._glDetail._glDetailGrid._addRow();
                this._glDetail._glDetailGrid._cellUpdate(row, _g.d.gl_journal_detail._account_code, glDetailStruct._accountCode, false);
                this._glDetail._glDetailGrid._cellUpdate(row, _g.d.gl_journal_detail._account_name, glDetailStruct._accountName, false);
                this._glDetail._glDetailGrid._cellUpdate(row, _g.d.gl_journal_detail._description, glDetailStruct._accountDescription, false);
                // Only positive amounts are written. The opposite column of each row, and both
                // columns of a zero line, are left untouched.
                if (glDetailStruct._debit > 0)
                    this._glDetail._glDetailGrid._cellUpdate(row, _g.d.gl_journal_detail._debit, glDetailStruct._debit, false);
                if (glDetailStruct._credit > 0)
                    this._glDetail._glDetailGrid._cellUpdate(row, _g.d.gl_journal_detail._credit, glDetailStruct._credit, false);
            }

        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string. For example, a'b becomes a''b.
        /// </summary>
        static string escapeQuote(string value)
        {
            return (value == null) ? "" : value.Replace("'", "''");
        }

        protected override string getViewFormat()
        {
            // View format name that the base class uses for this screen's document list.
            return "screen_sale_cost_product_closing";
        }

        /// <summary>
        /// Declares doc_no, with data type 1, as the field used to refer to a record in the list.
        /// deleteData and loadToScreen read the same key from the row dictionary.
        /// </summary>
        protected override _myGlobal._referFieldType[] referFieldList()
        {
            List<_myGlobal._referFieldType> fieldList = new List<MyLib._myGlobal._referFieldType>();
            var referField = new _myGlobal._referFieldType()
            {
                _fieldName = _g.d.gl_account_close._doc_no,
                _fieldDataType = 1

            };
            fieldList.Add(referField);
            return fieldList.ToArray();
        }

        /// <summary>
        /// Resets both screens, all three grids, the journal header and the journal lines. saveData
        /// calls it after a successful save.
        /// </summary>
        protected override void clearScreen()
        {
            this._journalSaleCostScreenTop1._clear();
            this._journalSaleCostScreenBottom1._clear();
            this._productCostBalanceGrid._clear();
            this._productCostNextGrid._clear();
            this._productPurchaseGrid._clear();
            this._journalScreen._clear();
            this._glDetail._glDetailGrid._clear();
        }

        /// <summary>
        /// Every selected document is removed from four tables in one batch: header, detail rows,
        /// journal header and journal lines, all matched by doc_no. A document with no journal rows
        /// still has its other rows deleted.
        /// </summary>
        protected override void deleteData(GridRowData[] rowDatas)
        {
            _myFrameWork myFrameWork = new _myFrameWork();
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            query.Append(MyLib._myGlobal._xmlHeader + "<node>");
            foreach (MyLib.GridRowData row in rowDatas)
            {
                // Rows are read by the gl_account_close table and doc_no key names, as in loading;
                // they must match the list columns for the lookup to succeed.
                string docNo = escapeQuote(((Dictionary<string, object>)row)[_g.d.gl_account_close._table + "." + _g.d.gl_account_close._doc_no].ToString());
                // The template goes through _convertTextToXmlForQuery before AppendFormat fills in
                // the table name and the where clause.
                query.AppendFormat(MyLib._myUtil._convertTextToXmlForQuery("delete from {0} {1}"), _g.d.gl_account_close._table, " where " + _g.d.gl_account_close._doc_no + "='" + docNo + "' ");
                query.AppendFormat(MyLib._myUtil._convertTextToXmlForQuery("delete from {0} {1}"), _g.d.gl_account_close_detail._table, " where " + _g.d.gl_account_close_detail._doc_no + "='" + docNo + "' ");

                query.Append(MyLib._myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal._table + " where " + _g.d.gl_journal._doc_no + "='" + docNo + "'"));
                query.Append(MyLib._myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal_detail._table + " where " + _g.d.gl_journal_detail._doc_no + "='" + docNo + "'"));

            }
            query.Append("</node>");
            // The code treats an empty result string as success. Any other text is shown to the
            // user as the error, and the list is left unrefreshed.
            string result = myFrameWork._queryList(MyLib._myGlobal._databaseName, query.ToString());
            if (result.Length == 0)
            {
                MyLib._myGlobal._displayWarning(0, null);
                this._dataList._refreshData();
            }
            else
            {
                MessageBox.Show(result, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true once the query batch runs, even if no datasets come back. Any exception,
        /// including a header query that returns no rows when Rows[0] is read, is written to the
        /// console and gives false.
        /// </summary>
        protected override Boolean loadToScreen(GridRowData rowData, String whereString, Boolean forEdit)
        {
            try
            {
                // The loaded document number is kept in _oldDocNo. saveData in edit mode deletes
                // by this number, so changing the number on screen still replaces the old records.
                this._oldDocNo = ((Dictionary<string, object>)rowData)[_g.d.gl_account_close._table + "." + _g.d.gl_account_close._doc_no].ToString();
                string docNoQuery = escapeQuote(this._oldDocNo);


                StringBuilder myQuery = new StringBuilder();
                myQuery.Append(MyLib._myGlobal._xmlHeader + "<node>");
                myQuery.Append(MyLib._myUtil._convertTextToXmlForQuery("SELECT * FROM " + _g.d.gl_account_close._table + " WHERE doc_no = '" + docNoQuery + "' "));
                // The three detail queries differ only in ref_doc_type 0, 1 and 2. These are the
                // values saveData writes for the balance, purchase and next grids, so each set of
                // rows returns to the same grid.
                myQuery.Append(MyLib._myUtil._convertTextToXmlForQuery("SELECT * FROM " + _g.d.gl_account_close_detail._table + " WHERE doc_no = '" + docNoQuery + "'  AND " + _g.d.gl_account_close_detail._ref_doc_type + @"=0  order by line_number"));
                myQuery.Append(MyLib._myUtil._convertTextToXmlForQuery("SELECT * FROM " + _g.d.gl_account_close_detail._table + " WHERE doc_no = '" + docNoQuery + "'  AND " + _g.d.gl_account_close_detail._ref_doc_type + @"=1  order by line_number"));
                myQuery.Append(MyLib._myUtil._convertTextToXmlForQuery("SELECT * FROM " + _g.d.gl_account_close_detail._table + " WHERE doc_no = '" + docNoQuery + "'  AND " + _g.d.gl_account_close_detail._ref_doc_type + @"=2  order by line_number"));
                myQuery.Append(MyLib._myUtil._convertTextToXmlForQuery("SELECT * FROM " + _g.d.gl_journal._table + " WHERE doc_no = '" + docNoQuery + "' "));
                myQuery.Append(MyLib._myUtil._convertTextToXmlForQuery("SELECT * FROM " + _g.d.gl_journal_detail._table + " WHERE doc_no = '" + docNoQuery + "' order by line_number"));
                myQuery.Append(@"</node>");
                _myFrameWork _mComproS = new _myFrameWork();
                // The datasets come back in query order. The index-based reads below depend on
                // that order: 0 header, 1 to 3 detail sets, 4 journal header, 5 journal lines.
                ArrayList dataList = _mComproS._queryListGetData(_myGlobal._databaseName, myQuery.ToString());
                if (dataList.Count > 0)
                {
                    DataTable dataTable = ((DataSet)dataList[0]).Tables[0];
                    DataTable productPurchaseTable = ((DataSet)dataList[1]).Tables[0];
                    DataTable productPurchaseTable11 = ((DataSet)dataList[2]).Tables[0];
                    DataTable productPurchaseTable12 = ((DataSet)dataList[3]).Tables[0];
                    DataTable journalTable = ((DataSet)dataList[4]).Tables[0];
                    DataTable journalDetailTable = ((DataSet)dataList[5]).Tables[0];

                    this._journalSaleCostScreenTop1._loadData(dataTable);
                    this._journalSaleCostScreenBottom1._loadData(dataTable);

                    this._productCostBalanceGrid._loadFromDataTable(productPurchaseTable);
                    this._productPurchaseGrid._loadFromDataTable(productPurchaseTable11);
                    this._productCostNextGrid._loadFromDataTable(productPurchaseTable12);

                    this._journalScreen._loadData(journalTable);
                    this._glDetail._glDetailGrid._loadFromDataTable(journalDetailTable);
                    this._journalSaleCostScreenBottom1._searchAll();

                    // The creator code and creation time are kept for saveData, which rewrites
                    // them on edit. A creation value that is not a DateTime, such as a database
                    // null, becomes an empty string, and saveData then inserts null.
                    this._lastCreaterCode = dataTable.Rows[0][_g.d.ic_trans._creator_code].ToString();
                    this._createDateTime = (dataTable.Rows[0][_g.d.ic_trans._create_datetime] is DateTime) ? _myGlobal._convertDateTimeToQuery((DateTime)dataTable.Rows[0][_g.d.ic_trans._create_datetime]) : "";
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return false;
        }


        /// <summary>
        /// Saving replaces the document: in edit mode (2) the old rows are deleted and everything
        /// is inserted again in the same batch, so either all statements or none run together as
        /// one request.
        /// </summary>
        protected override void saveData()
        {
            // _checkEmtryField returns message text. Any non-empty text stops the save before a
            // query is built.
            string results = this._journalSaleCostScreenTop1._checkEmtryField();
            if (results.Length > 0)
            {
                MessageBox.Show(results, "ผิดพลาด", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            StringBuilder myQueryStringBuilder = new StringBuilder(_myGlobal._xmlHeader + "<node>");
            // Each _createQueryForDatabase result is used as a pair: element 0 is a comma list of
            // field names and element 1 the matching values.
            ArrayList top1QueryValues = this._journalSaleCostScreenTop1._createQueryForDatabase();
            ArrayList bottomQueryValues = this._journalSaleCostScreenBottom1._createQueryForDatabase();
            ArrayList journalQueryValues = this._journalScreen._createQueryForDatabase();
            string varCreateField = "";
            string varCreateData = "";
            if (this._mode == 2)
            {
                string oldDocNoQuery = escapeQuote(this._oldDocNo);
                myQueryStringBuilder.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.gl_account_close._table + " WHERE " + _g.d.gl_account_close._doc_no + " ='" + oldDocNoQuery + "' "));
                myQueryStringBuilder.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.gl_account_close_detail._table + " WHERE " + _g.d.gl_account_close_detail._doc_no + " ='" + oldDocNoQuery + "' "));
                // creator, date 
                varCreateField = "," + _g.d.gl_account_close._creator_code + "," + _g.d.gl_account_close._create_datetime + "," + _g.d.gl_account_close._last_editor_code + "," + _g.d.gl_account_close._lastedit_datetime;
                // Edit mode keeps the original creator and creation time, and stamps the current
                // user and now() as the last editor.
                varCreateData = ",'" + escapeQuote(this._lastCreaterCode) + "', " + (this._createDateTime.Length == 0 ? "null" : "'" + escapeQuote(this._createDateTime) + "'") + " ,'" + escapeQuote(_myGlobal._userCode) + "', now()";

                myQueryStringBuilder.Append(MyLib._myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal._table + " where " + _g.d.gl_journal._doc_no + "='" + oldDocNoQuery + "'"));
                myQueryStringBuilder.Append(MyLib._myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal_detail._table + " where " + _g.d.gl_journal_detail._doc_no + "='" + oldDocNoQuery + "'"));

            }
            else
            {
                // Any mode other than 2 records the current user as creator with the database's
                // now().
                varCreateField = "," + _g.d.gl_account_close._creator_code + "," + _g.d.gl_account_close._create_datetime;
                varCreateData = ",'" + escapeQuote(_myGlobal._userCode) + "', now()";
            }
            // The header row combines the top and bottom screen columns with the creator columns.
            // Their field and value lists must stay in the same order.
            myQueryStringBuilder.Append(MyLib._myUtil._convertTextToXmlForQuery("INSERT INTO " + _g.d.gl_account_close._table + "(" + top1QueryValues[0].ToString() + "," + bottomQueryValues[0].ToString() + varCreateField + ") VALUES (" + top1QueryValues[1].ToString() + "," + bottomQueryValues[1].ToString() + varCreateData + ") "));
            //Detail Save
            this._productCostBalanceGrid._updateRowIsChangeAll(true);
            this._productPurchaseGrid._updateRowIsChangeAll(true);
            this._productCostNextGrid._updateRowIsChangeAll(true);
            // These four document columns come from the top screen and are put before each detail
            // row's own columns.
            string field = _myGlobal._fieldAndComma(_g.d.gl_account_close_detail._doc_date, _g.d.gl_account_close_detail._doc_time, _g.d.gl_account_close_detail._doc_no, _g.d.gl_account_close_detail._doc_format_code) + ",";
            string data = _myGlobal._fieldAndComma(this._journalSaleCostScreenTop1._getDataStrQuery(_g.d.gl_account_close_detail._doc_date), this._journalSaleCostScreenTop1._getDataStrQuery(_g.d.gl_account_close_detail._doc_time), this._journalSaleCostScreenTop1._getDataStrQuery(_g.d.gl_account_close_detail._doc_no), this._journalSaleCostScreenTop1._getDataStrQuery(_g.d.gl_account_close_detail._doc_format_code)) + ",";
            // The ref_doc_type values 0, 1 and 2 set here are what loadToScreen filters on to fill
            // the matching grid.
            myQueryStringBuilder.Append(this._productCostBalanceGrid._createQueryForInsert(_g.d.gl_account_close_detail._table, field + _g.d.gl_account_close_detail._ref_doc_type + ",", data + "0,", false, true));
            myQueryStringBuilder.Append(this._productPurchaseGrid._createQueryForInsert(_g.d.gl_account_close_detail._table, field + _g.d.gl_account_close_detail._ref_doc_type + ",", data + "1,", false, true));
            myQueryStringBuilder.Append(this._productCostNextGrid._createQueryForInsert(_g.d.gl_account_close_detail._table, field + _g.d.gl_account_close_detail._ref_doc_type + ",", data + "2,", false, true));


            int debitColumn = this._glDetail._glDetailGrid._findColumnByName(_g.d.gl_journal_detail._debit);
            int creditColumn = this._glDetail._glDetailGrid._findColumnByName(_g.d.gl_journal_detail._credit);
            // The period number is recomputed from the top screen's document date here rather than
            // read from the journal screen, and it is stamped on every journal line.
            int periodNumber = _g.g._accountPeriodFind(this._journalSaleCostScreenTop1._getDataDate(_g.d.gl_account_close._doc_date));
            // The journal header's debit and credit are the GL grid column totals, so they reflect
            // the lines processGLEntry built.
            string dataJournal = ((MyLib._myGrid._columnType)this._glDetail._glDetailGrid._columnList[debitColumn])._total.ToString() + "," + ((MyLib._myGrid._columnType)this._glDetail._glDetailGrid._columnList[creditColumn])._total.ToString() + "," + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.บัญชี_การขาย_ปิดบัญชีต้นทุนขาย).ToString();
            string fieldJournal = _g.d.gl_journal._debit + "," + _g.d.gl_journal._credit + "," + _g.d.gl_journal._trans_flag;
            myQueryStringBuilder.Append(MyLib._myUtil._convertTextToXmlForQuery("insert into " + _g.d.gl_journal._table + " (" + journalQueryValues[0].ToString() + "," + fieldJournal + ") values (" + journalQueryValues[1].ToString() + "," + dataJournal + ")"));

            // GL Detail
            this._glDetail._glDetailGrid._updateRowIsChangeAll(true);
            // Each journal line is prefixed with the journal screen's date, book code and document
            // number, plus the computed period, the journal type and the same trans flag as the
            // header.
            string fieldDetail = _g.d.gl_journal._doc_date + "," + _g.d.gl_journal._book_code + "," + _g.d.gl_journal._doc_no + "," + _g.d.gl_journal._period_number + "," + _g.d.gl_journal._journal_type + "," + _g.d.gl_journal._trans_flag + ",";
            string dataDetail = this._journalScreen._getDataStrQuery(_g.d.gl_journal._doc_date) + "," + this._journalScreen._getDataStrQuery(_g.d.gl_journal._book_code) + "," + this._journalScreen._getDataStrQuery(_g.d.gl_journal._doc_no) + "," + periodNumber.ToString() + "," + this._journalScreen._getDataStr(_g.d.gl_journal._journal_type) + "," + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.บัญชี_การขาย_ปิดบัญชีต้นทุนขาย).ToString() + ",";
            myQueryStringBuilder.Append(this._glDetail._glDetailGrid._createQueryForInsert(_g.d.gl_journal_detail._table, fieldDetail, dataDetail));

            myQueryStringBuilder.Append("</node>");
            _myFrameWork _mComproS = new _myFrameWork();
            // The whole batch is sent as a single request. The same empty-result-means-success
            // rule as in deleteData applies.
            string result = _mComproS._queryList(_myGlobal._databaseName, myQueryStringBuilder.ToString());
            if (result.Length == 0)
            {
                MyLib._myGlobal._displayWarning(1, null);
                // Mode 1 reports an insert and any other mode an update. The screen is then
                // cleared and focus returns to the top screen for the next document.
                if (this._mode == 1)
                    this._afterInsertData();
                else
                    this._afterUpdateData();
                this.clearScreen();
                this._journalSaleCostScreenTop1._focusFirst();
            }
            else
                MessageBox.Show(result, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Builds the layout. The top screen sits docked at the top of the main panel, with the tab
        /// control filling the rest. The detail tab holds the bottom screen and two nested
        /// horizontal split containers that stack the three grids. The GL tab holds the journal
        /// screen above the journal line grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._journalSaleCostScreenTop1 = new _journalSaleCostScreenTop();
            this._journalSaleCostScreenBottom1 = new _journalSaleCostScreenBottom();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this._productCostBalanceGrid = new _journalSaleCostProductAccountGrid();
            this._myLabel1 = new MyLib._myLabel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this._productPurchaseGrid = new _journalSaleCostPurchaseAccountGrid();
            this._myLabel3 = new MyLib._myLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this._productCostNextGrid = new _journalSaleCostProductAccountGrid();
            this._myLabel2 = new MyLib._myLabel();
            this._myTabControl1 = new MyLib._myTabControl();
            this.tab_detail = new System.Windows.Forms.TabPage();
            this.tab_gl = new System.Windows.Forms.TabPage();
            this._glDetail = new TalviTor._glDetail();
            this._journalScreen = new TalviTor._journalScreen();
            this._mainPanel.SuspendLayout();
            this._form1.SuspendLayout();
            this._form2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this._myTabControl1.SuspendLayout();
            this.tab_detail.SuspendLayout();
            this.tab_gl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainPanel
            // 
            this._mainPanel.Controls.Add(this._myTabControl1);
            this._mainPanel.Controls.Add(this._journalSaleCostScreenTop1);
            this._mainPanel.Size = new System.Drawing.Size(664, 727);
            // 
            // _dataList
            // 
            this._dataList.Size = new System.Drawing.Size(80, 752);
            // 
            // _form1
            // 
            this._form1.ClientSize = new System.Drawing.Size(80, 752);
            // 
            // _form2
            // 
            this._form2.ClientSize = new System.Drawing.Size(664, 752);
            // 
            // _dock
            // 
            this._dock.Size = new System.Drawing.Size(747, 771);
            // 
            // _journalSaleCostScreenTop1
            // 
            this._journalSaleCostScreenTop1._isChange = false;
            this._journalSaleCostScreenTop1.AutoSize = true;
            this._journalSaleCostScreenTop1.BackColor = System.Drawing.Color.Transparent;
            this._journalSaleCostScreenTop1.Dock = System.Windows.Forms.DockStyle.Top;
            this._journalSaleCostScreenTop1.Location = new System.Drawing.Point(3, 3);
            this._journalSaleCostScreenTop1.Name = "_journalSaleCostScreenTop1";
            this._journalSaleCostScreenTop1.Size = new System.Drawing.Size(658, 89);
            this._journalSaleCostScreenTop1.TabIndex = 0;
            // 
            // _journalSaleCostScreenBottom1
            // 
            this._journalSaleCostScreenBottom1._isChange = false;
            this._journalSaleCostScreenBottom1.AutoSize = true;
            this._journalSaleCostScreenBottom1.BackColor = System.Drawing.Color.Transparent;
            this._journalSaleCostScreenBottom1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._journalSaleCostScreenBottom1.Location = new System.Drawing.Point(3, 511);
            this._journalSaleCostScreenBottom1.Name = "_journalSaleCostScreenBottom1";
            this._journalSaleCostScreenBottom1.Size = new System.Drawing.Size(642, 89);
            this._journalSaleCostScreenBottom1.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(642, 508);
            this.splitContainer1.SplitterDistance = 168;
            this.splitContainer1.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._productCostBalanceGrid);
            this.panel1.Controls.Add(this._myLabel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.panel1.Size = new System.Drawing.Size(642, 168);
            this.panel1.TabIndex = 2;
            // 
            // _productCostBalanceGrid
            // 
            this._productCostBalanceGrid._extraWordShow = true;
            this._productCostBalanceGrid._selectRow = -1;
            this._productCostBalanceGrid.AllowImportDataToGrid = true;
            this._productCostBalanceGrid.BackColor = System.Drawing.SystemColors.Window;
            this._productCostBalanceGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._productCostBalanceGrid.ColumnBackground = System.Drawing.Color.FromArgb(250, 251, 252);
            this._productCostBalanceGrid.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(214, 217, 227);
            this._productCostBalanceGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._productCostBalanceGrid.Font = new System.Drawing.Font("Tahoma", 9F);
            this._productCostBalanceGrid.Location = new System.Drawing.Point(0, 21);
            this._productCostBalanceGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._productCostBalanceGrid.Name = "_productCostBalanceGrid";
            this._productCostBalanceGrid.ShowTotal = true;
            this._productCostBalanceGrid.Size = new System.Drawing.Size(642, 147);
            this._productCostBalanceGrid.TabIndex = 1;
            this._productCostBalanceGrid.TabStop = false;
            // 
            // _myLabel1
            // 
            this._myLabel1.AutoSize = true;
            this._myLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this._myLabel1.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this._myLabel1.Location = new System.Drawing.Point(0, 3);
            this._myLabel1.Name = "_myLabel1";
            this._myLabel1.ResourceName = "รายการสินค้า(ต้นงวด)";
            this._myLabel1.Size = new System.Drawing.Size(139, 18);
            this._myLabel1.TabIndex = 0;
            this._myLabel1.Text = "รายการสินค้า(ต้นงวด)";
            // 
            // splitContainer2
            // 
            this.splitContainer2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.panel2);
            this.splitContainer2.Panel2.Controls.Add(this.panel3);
            this.splitContainer2.Size = new System.Drawing.Size(642, 336);
            this.splitContainer2.SplitterDistance = 162;
            this.splitContainer2.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this._productPurchaseGrid);
            this.panel2.Controls.Add(this._myLabel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.panel2.Size = new System.Drawing.Size(642, 162);
            this.panel2.TabIndex = 5;
            // 
            // _productPurchaseGrid
            // 
            this._productPurchaseGrid._extraWordShow = true;
            this._productPurchaseGrid._selectRow = -1;
            this._productPurchaseGrid.AllowImportDataToGrid = true;
            this._productPurchaseGrid.BackColor = System.Drawing.SystemColors.Window;
            this._productPurchaseGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._productPurchaseGrid.ColumnBackground = System.Drawing.Color.FromArgb(250, 251, 252);
            this._productPurchaseGrid.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(214, 217, 227);
            this._productPurchaseGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._productPurchaseGrid.Font = new System.Drawing.Font("Tahoma", 9F);
            this._productPurchaseGrid.Location = new System.Drawing.Point(0, 21);
            this._productPurchaseGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._productPurchaseGrid.Name = "_productPurchaseGrid";
            this._productPurchaseGrid.ShowTotal = true;
            this._productPurchaseGrid.Size = new System.Drawing.Size(642, 141);
            this._productPurchaseGrid.TabIndex = 4;
            this._productPurchaseGrid.TabStop = false;
            // 
            // _myLabel3
            // 
            this._myLabel3.AutoSize = true;
            this._myLabel3.Dock = System.Windows.Forms.DockStyle.Top;
            this._myLabel3.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this._myLabel3.Location = new System.Drawing.Point(0, 3);
            this._myLabel3.Name = "_myLabel3";
            this._myLabel3.ResourceName = "รายการซื้อ";
            this._myLabel3.Size = new System.Drawing.Size(71, 18);
            this._myLabel3.TabIndex = 3;
            this._myLabel3.Text = "รายการซื้อ";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this._productCostNextGrid);
            this.panel3.Controls.Add(this._myLabel2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.panel3.Size = new System.Drawing.Size(642, 170);
            this.panel3.TabIndex = 4;
            // 
            // _productCostNextGrid
            // 
            this._productCostNextGrid._extraWordShow = true;
            this._productCostNextGrid._selectRow = -1;
            this._productCostNextGrid.AllowImportDataToGrid = true;
            this._productCostNextGrid.BackColor = System.Drawing.SystemColors.Window;
            this._productCostNextGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._productCostNextGrid.ColumnBackground = System.Drawing.Color.FromArgb(250, 251, 252);
            this._productCostNextGrid.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(214, 217, 227);
            this._productCostNextGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._productCostNextGrid.Font = new System.Drawing.Font("Tahoma", 9F);
            this._productCostNextGrid.Location = new System.Drawing.Point(0, 21);
            this._productCostNextGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._productCostNextGrid.Name = "_productCostNextGrid";
            this._productCostNextGrid.ShowTotal = true;
            this._productCostNextGrid.Size = new System.Drawing.Size(642, 149);
            this._productCostNextGrid.TabIndex = 3;
            this._productCostNextGrid.TabStop = false;
            // 
            // _myLabel2
            // 
            this._myLabel2.AutoSize = true;
            this._myLabel2.Dock = System.Windows.Forms.DockStyle.Top;
            this._myLabel2.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this._myLabel2.Location = new System.Drawing.Point(0, 3);
            this._myLabel2.Name = "_myLabel2";
            this._myLabel2.ResourceName = "รายการสินค้า(ปลายงวด)";
            this._myLabel2.Size = new System.Drawing.Size(155, 18);
            this._myLabel2.TabIndex = 2;
            this._myLabel2.Text = "รายการสินค้า(ปลายงวด)";
            // 
            // _myTabControl1
            // 
            this._myTabControl1.Controls.Add(this.tab_detail);
            this._myTabControl1.Controls.Add(this.tab_gl);
            this._myTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myTabControl1.Font = new System.Drawing.Font("Tahoma", 9F);
            this._myTabControl1.Location = new System.Drawing.Point(3, 92);
            this._myTabControl1.Multiline = true;
            this._myTabControl1.Name = "_myTabControl1";
            this._myTabControl1.SelectedIndex = 0;
            this._myTabControl1.Size = new System.Drawing.Size(658, 632);
            this._myTabControl1.TabIndex = 3;
            this._myTabControl1.TableName = "gl_account_close";
            // 
            // tab_detail
            // 
            this.tab_detail.BackColor = System.Drawing.Color.LightCyan;
            this.tab_detail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tab_detail.Controls.Add(this.splitContainer1);
            this.tab_detail.Controls.Add(this._journalSaleCostScreenBottom1);
            this.tab_detail.Location = new System.Drawing.Point(4, 23);
            this.tab_detail.Name = "tab_detail";
            this.tab_detail.Padding = new System.Windows.Forms.Padding(3);
            this.tab_detail.Size = new System.Drawing.Size(650, 605);
            this.tab_detail.TabIndex = 0;
            this.tab_detail.Text = "tab_detail";
            // 
            // tab_gl
            // 
            this.tab_gl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tab_gl.Controls.Add(this._glDetail);
            this.tab_gl.Controls.Add(this._journalScreen);
            this.tab_gl.Location = new System.Drawing.Point(4, 23);
            this.tab_gl.Name = "tab_gl";
            this.tab_gl.Padding = new System.Windows.Forms.Padding(3);
            this.tab_gl.Size = new System.Drawing.Size(650, 605);
            this.tab_gl.TabIndex = 1;
            this.tab_gl.Text = "tab_gl";
            this.tab_gl.UseVisualStyleBackColor = true;
            // 
            // _glDetail
            // 
            this._glDetail.BackColor = System.Drawing.Color.Transparent;
            this._glDetail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._glDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this._glDetail.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this._glDetail.Location = new System.Drawing.Point(3, 183);
            this._glDetail.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._glDetail.Name = "_glDetail";
            this._glDetail.Size = new System.Drawing.Size(642, 417);
            this._glDetail.TabIndex = 1;
            // 
            // _journalScreen
            // 
            this._journalScreen._isChange = false;
            this._journalScreen.AutoSize = true;
            this._journalScreen.BackColor = System.Drawing.Color.Transparent;
            this._journalScreen.Dock = System.Windows.Forms.DockStyle.Top;
            this._journalScreen.Location = new System.Drawing.Point(3, 3);
            this._journalScreen.Name = "_journalScreen";
            this._journalScreen.Size = new System.Drawing.Size(642, 180);
            this._journalScreen.TabIndex = 0;
            // 
            // _journalProductSaleCostControl
            // 
            this.Name = "_journalProductSaleCostControl";
            this._mainPanel.ResumeLayout(false);
            this._mainPanel.PerformLayout();
            this._form1.ResumeLayout(false);
            this._form1.PerformLayout();
            this._form2.ResumeLayout(false);
            this._form2.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this._myTabControl1.ResumeLayout(false);
            this.tab_detail.ResumeLayout(false);
            this.tab_detail.PerformLayout();
            this.tab_gl.ResumeLayout(false);
            this.tab_gl.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
