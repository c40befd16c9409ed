/*
 * Provides an account grid with two amount columns and a total row, whose code search lists only
 * account types 3 and 4. When an account code is entered, the grid asks its host for a date range
 * through two events. It then sends the chart-of-accounts lookup in one batched request, together
 * with a debit and credit sum over gl_journal_detail for that range when both dates are set. The
 * row gets the account's name, balance mode and type, and the net of the sums goes into amount or
 * amount_2 depending on the account type. An empty or unknown code clears the name and both
 * amounts.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MyLib;
using System.Data;
using System.Text;

namespace VELRETEC.JournalProductSaleCost
{
    public class _journalSaleCostPurchaseAccountGrid : _myGrid
    {
        private _searchDataMasterForm searchMasterForm;
        /// <summary>
        /// The host subscribes to these events to supply the period. They are read again on every
        /// code entry, so a changed range applies to the next lookup.
        /// </summary>
        public delegate DateTime processFromDateDateDelegate();
        public event processFromDateDateDelegate processFromDateEventArgs;
        public delegate DateTime processToDateDateDelegate();
        public event processToDateDateDelegate processToDateEventArgs;

        public _journalSaleCostPurchaseAccountGrid()
        {
            string format_number = _g.g._getFormatNumberStr(3);
            this._table_name = _g.d.gl_account_close_detail._table;
            this._total_show = true;
            this._addColumn(_g.d.gl_account_close_detail._account_code, 1, 20, 20, true, false, true, true);
            this._addColumn(_g.d.gl_account_close_detail._account_name, 1, 40, 40, false, false, true, false);
            this._addColumn(_g.d.gl_account_close_detail._amount, 3, 20, 20, true, false, true, true, format_number);
            this._addColumn(_g.d.gl_account_close_detail._amount_2, 3, 20, 20, true, false, true, true, format_number);
            this._addColumn(_g.d.gl_account_close_detail._balance_mode, 2, 10, 10, false, true, true);
            this._addColumn(_g.d.gl_account_close_detail._account_type, 2, 10, 10, false, true, true);
            this._width_by_persent = true;
            this._calcPersentWidthToScatter();
            this._clickSearchButton += new SearchEventHandler(_journalSaleCostProductAccountGrid__clickSearchButton);
            this._alterCellUpdate += new AfterCellUpdateEventHandler(_journalSaleCostProductAccountGrid__alterCellUpdate);
            // The two allowed types are the ones the balance split below tells apart: type 4, and
            // everything else.
            searchMasterForm = new _searchDataMasterForm(_g.g._search_screen_gl_chart_of_account, " account_type in (3,4) ", false);
            searchMasterForm._afterSelectedSearch += new _searchDataMasterForm.afterSelectedSearch(SearchMasterForm__afterSelectedSearch);
            this._afterRemoveRow += new AfterRemoveRowEventHandler(_journalSaleCostPurchaseAccountGrid__afterRemoveRow);
        }

        void _journalSaleCostPurchaseAccountGrid__afterRemoveRow(object sender)
        {
            this._calcTotal(true);
        }

        void _journalSaleCostProductAccountGrid__alterCellUpdate(object sender, int row, int column)
        {
            if (column == this._findColumnByName(_g.d.gl_account_close_detail._account_code))
            {
                string accountCode = this._cellGet(row, _g.d.gl_journal_summary_detail._account_code).ToString();
                // An empty code skips the queries and clears the row's name and both amounts.
                if (accountCode.Length > 0)
                {
                    DateTime fromDate = processFromDate();
                    DateTime toDate = processToDate();

                    _myFrameWork myFrame = new _myFrameWork();
                    // Each query is converted with _convertTextToXmlForQuery and wrapped in one
                    // node element. Both queries therefore go out in a single _queryListGetData
                    // call and come back as one DataSet each, in the same order.
                    StringBuilder sb1 = new StringBuilder(_myGlobal._xmlHeader + "<node>");
                    sb1.Append(_myUtil._convertTextToXmlForQuery("SELECT " + _g.d.gl_chart_of_account._code + "," +
                    _g.d.gl_chart_of_account._name_1 + "," +
                    _g.d.gl_chart_of_account._balance_mode + "," +
                    _g.d.gl_chart_of_account._account_type +
                    " from " + _g.d.gl_chart_of_account._table +
                    " WHERE " + _g.d.gl_chart_of_account._code + " ='" + accountCode.Replace("'", "''") + "' "));
                    // A year above 1901 serves as the test for a set date. An unset default
                    // DateTime has year 1, so without handlers only the lookup query is sent.
                    if (fromDate.Year > 1901 && toDate.Year > 1901)
                    {
                        sb1.Append(_myUtil._convertTextToXmlForQuery(" select sum(debit) as debit, sum(credit) as credit " +
                                                                " from gl_journal_detail " +
                                                                " where account_code = '" + accountCode.Replace("'", "''") + "' " +
                                                                " and doc_date between '" + _myGlobal._convertDateToQuery(fromDate) + "' and '" + _myGlobal._convertDateToQuery(toDate) + "' "));
                    }
                    sb1.Append("</node>");

                    ArrayList ret = myFrame._queryListGetData(_myGlobal._databaseName, sb1.ToString());
                    // If the call returns no DataSets, the row is left untouched.
                    if (ret.Count > 0)
                    {
                        DataSet ds = (DataSet)ret[0];
                        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            string accountName = ds.Tables[0].Rows[0][_g.d.gl_chart_of_account._name_1].ToString();
                            int balance_mode = _myGlobal._intPhase(ds.Tables[0].Rows[0][_g.d.gl_chart_of_account._balance_mode].ToString());
                            int account_type = _myGlobal._intPhase(ds.Tables[0].Rows[0][_g.d.gl_chart_of_account._account_type].ToString());

                            this._cellUpdate(row, _g.d.gl_account_close_detail._account_name, accountName, true);
                            this._cellUpdate(row, _g.d.gl_account_close_detail._balance_mode, balance_mode, true);
                            this._cellUpdate(row, _g.d.gl_account_close_detail._account_type, account_type, true);

                            // This is the same date test used when building the request, so ret[1]
                            // is only read when the sum query was actually sent.
                            if (fromDate.Year > 1901 && toDate.Year > 1901)
                            {
                                DataSet tempDataset1 = (DataSet)ret[1];
                                // A SUM without GROUP BY returns one row even when no journal
                                // lines match the account and range.
                                if (tempDataset1.Tables[0].Rows.Count > 0)
                                {
                                    // The sums are aliased debit and credit in the query, which is
                                    // how they are read here.
                                    decimal _debit_amount = _myGlobal._decimalPhase(tempDataset1.Tables[0].Rows[0]["debit"].ToString());
                                    decimal _credit_amount = _myGlobal._decimalPhase(tempDataset1.Tables[0].Rows[0]["credit"].ToString());
                                    if (account_type == 4) /* type = 4 ต้นทุนขาย */
                                    {
                                        // The balance goes to one amount cell and the other
                                        // amount cell is set to zero.
                                        decimal _balanceAmount = _debit_amount - _credit_amount;
                                        // For type 4, debits of 1000 and credits of 200 give 800
                                        // in amount. A zero balance falls to the else branch and
                                        // writes 0 to both cells.
                                        if (_balanceAmount > 0)
                                        {
                                            this._cellUpdate(row, _g.d.gl_account_close_detail._amount, _balanceAmount, true);
                                            this._cellUpdate(row, _g.d.gl_account_close_detail._amount_2, 0M, true);
                                        }
                                        else
                                        {/* อันนี้น่าจะไม่เกิด */
                                            // Debits of 200 and credits of 500 give -300, which is
                                            // stored as 300 in amount_2.
                                            this._cellUpdate(row, _g.d.gl_account_close_detail._amount_2, _balanceAmount * -1, true);
                                            this._cellUpdate(row, _g.d.gl_account_close_detail._amount, 0M, true);
                                        }

                                    }
                                    else /* ส่วนลด ส่วนลดรับ อื่น ๆ type = 3*/
                                    {
                                        // Other types net credit minus debit, the reverse of type
                                        // 4. Credits of 150 and debits of 50 put 100 in amount_2,
                                        // while a larger debit moves the difference to amount.
                                        decimal _balanceAmount = _credit_amount - _debit_amount;
                                        if (_balanceAmount > 0)
                                        {
                                            this._cellUpdate(row, _g.d.gl_account_close_detail._amount_2, _balanceAmount, true);
                                            this._cellUpdate(row, _g.d.gl_account_close_detail._amount, 0M, true);
                                        }
                                        else
                                        {
                                            this._cellUpdate(row, _g.d.gl_account_close_detail._amount, _balanceAmount * -1, true);
                                            this._cellUpdate(row, _g.d.gl_account_close_detail._amount_2, 0M, true);
                                        }
                                    }

                                }
                            }

                        }
                        else
                        {
                            // For an unknown code, the message is followed by clearing the name
                            // and both amounts. The balance mode and account type cells keep their
                            // previous values, and return ends the handler.
                            System.Windows.Forms.MessageBox.Show("ไม่พบรายการ " + accountCode);
                            this._cellUpdate(row, _g.d.gl_account_close_detail._account_name, "", true);
                            this._cellUpdate(row, _g.d.gl_account_close_detail._amount_2, 0M, true);
                            this._cellUpdate(row, _g.d.gl_account_close_detail._amount, 0M, true);
                            return;
                        }
                    }

                }
                else
                {
                    this._cellUpdate(row, _g.d.gl_account_close_detail._account_name, "", true);
                    this._cellUpdate(row, _g.d.gl_account_close_detail._amount_2, 0M, true);
                    this._cellUpdate(row, _g.d.gl_account_close_detail._amount, 0M, true);
                }


            }
        }

        void SearchMasterForm__afterSelectedSearch(string code, string name)
        {
            // The chosen code is written into the selected row, and then focus moves to the next
            // column.
            this._cellUpdate(this._selectRow, _g.d.gl_account_close_detail._account_code, code, true);
            this.cellFlowNextColumn();
        }
        void _journalSaleCostProductAccountGrid__clickSearchButton(object sender, GridCellEventArgs e)
        {
            if (e._columnName.Equals(_g.d.gl_account_close_detail._account_code))
            {
                this.searchMasterForm.StartSearch(this._inputTextBox, true);
            }
        }
        /// <summary>
        /// With no subscriber this returns the default DateTime, which fails the year test above.
        /// With several subscribers, the multicast delegate returns the last handler's value.
        /// </summary>
        DateTime processFromDate()
        {
            if (this.processFromDateEventArgs != null)
            {
                return this.processFromDateEventArgs();
            }
            else
            {
                return new DateTime();
            }
        }
        /// <summary>
        /// Works like processFromDate, but for the end of the range.
        /// </summary>
        DateTime processToDate()
        {
            if (this.processToDateEventArgs != null)
            {
                return this.processToDateEventArgs();
            }
            else
            {
                return new DateTime();
            }
        }
    }
}
