/*
 * Edits the account lines of a journal summary, where each row holds an account code, its name and
 * balance mode, and debit/credit pairs for opening balance, period movement, adjustment and total.
 * Picking a code from the chart-of-accounts search form or typing it triggers a lookup that fills
 * the name and balance mode. Editing any input amount then recomputes that row's total pair.
 * CalcSummaryAccount and CalcAccountBalance give callers the same netting outside the edit events.
 */
using MyLib;
using System;
using System.Data;
using System.Windows.Forms;

namespace VELRETEC.JournalSummary
{
    public class JournalSummaryDetailGrid : _myGrid
    {
        /// <summary>
        /// Created once in the constructor and reused for every account code search; its selection
        /// callback writes into whichever row is selected when the choice is made.
        /// </summary>
        private _searchDataMasterForm searchMasterForm;

        public JournalSummaryDetailGrid()
        {
            // Format string built from the company's GL decimal setting and shared by every amount
            // column, so all amounts show the same number of decimals.
            string _get_number_format = _g.g._getFormatNumberStr(_g.g._companyProfile._gl_no_decimal);
            this._table_name = _g.d.gl_journal_summary_detail._table;
            this.WidthByPersent = true;
            _columnTopActive = true;
            this.ShowTotal = true;

            this._addColumn(_g.d.gl_journal_summary_detail._account_code, 1, 10, 10, true, false, true, true);
            this._addColumn(_g.d.gl_journal_summary_detail._account_name, 1, 30, 30, false, false, true);
            this._addColumn(_g.d.gl_journal_summary_detail._balance_mode, 2, 10, 10, false, true, true);

            this._addColumn(_g.d.gl_journal_summary_detail._balance_debit, 3, 8, 8, true, false, true, false, _get_number_format);
            this._addColumn(_g.d.gl_journal_summary_detail._balance_credit, 3, 8, 8, true, false, true, false, _get_number_format);

            this._addColumn(_g.d.gl_journal_summary_detail._debit_amount, 3, 8, 8, true, false, true, false, _get_number_format);
            this._addColumn(_g.d.gl_journal_summary_detail._credit_amount, 3, 8, 8, true, false, true, false, _get_number_format);

            this._addColumn(_g.d.gl_journal_summary_detail._adjust_debit, 3, 8, 8, true, false, true, false, _get_number_format);
            this._addColumn(_g.d.gl_journal_summary_detail._adjust_credit, 3, 8, 8, true, false, true, false, _get_number_format);

            this._addColumn(_g.d.gl_journal_summary_detail._total_debit, 3, 8, 8, false, false, true, false, _get_number_format);
            this._addColumn(_g.d.gl_journal_summary_detail._total_credit, 3, 8, 8, false, false, true, false, _get_number_format);


            // Each top header groups one debit/credit pair found by column name, so these calls
            // must come after the _addColumn calls that create those columns.
            this._addColumnTop(_g.d.gl_journal_summary_detail._balance_summery, this._findColumnByName(_g.d.gl_journal_summary_detail._balance_debit), this._findColumnByName(_g.d.gl_journal_summary_detail._balance_credit));
            this._addColumnTop(_g.d.gl_journal_summary_detail._period_summery, this._findColumnByName(_g.d.gl_journal_summary_detail._debit_amount), this._findColumnByName(_g.d.gl_journal_summary_detail._credit_amount));
            this._addColumnTop(_g.d.gl_journal_summary_detail._adjust_summary, this._findColumnByName(_g.d.gl_journal_summary_detail._adjust_debit), this._findColumnByName(_g.d.gl_journal_summary_detail._adjust_credit));
            this._addColumnTop(_g.d.gl_journal_summary_detail._total_summary, this._findColumnByName(_g.d.gl_journal_summary_detail._total_debit), this._findColumnByName(_g.d.gl_journal_summary_detail._total_credit));


            // Runs after every column exists, because with WidthByPersent set the percentage
            // widths are spread over the full column set.
            this._calcPersentWidthToScatter();


            this._clickSearchButton += JournalSummaryDetailGrid__clickSearchButton;
            this._alterCellUpdate += JournalSummaryDetailGrid__alterCellUpdate;

            //search
            searchMasterForm = new _searchDataMasterForm(_g.g._search_screen_gl_chart_of_account, "", false);
            searchMasterForm._afterSelectedSearch += SearchMasterForm__afterSelectedSearch;
        }

        private void SearchMasterForm__afterSelectedSearch(string code, string name)
        {
            // Writes the chosen code into the account code cell of the selected row; the name
            // argument from the search is not used here.
            this._cellUpdate(this._selectRow, _g.d.gl_journal_summary_detail._account_code, code, true);
            this.cellFlowNextColumn();
        }

        private void JournalSummaryDetailGrid__alterCellUpdate(object sender, int row, int column)
        {
            

            // Account code branch: looks the code up in the chart of accounts and copies its name
            // and balance mode into the same row.
            if (column == this._findColumnByName(_g.d.gl_journal_summary_detail._account_code))
            {
                string _accountCode = this._cellGet(row, _g.d.gl_journal_summary_detail._account_code).ToString();
                _myFrameWork _cm1 = new _myFrameWork();
                // Single quotes in the typed code are doubled so the value stays inside the SQL
                // string literal, e.g. A'1 is sent as A''1.
                DataSet _ds1 = _cm1._queryShort(@"SELECT code," + _g.d.gl_chart_of_account._name_1 + ","
                    + _g.d.gl_chart_of_account._balance_mode + " from " + _g.d.gl_chart_of_account._table
                    + " WHERE " + _g.d.gl_chart_of_account._code + " ='" + _accountCode.Replace("'", "''") + "' ");

                // No table or no row means the code is not in the chart of accounts; a message box
                // naming the code is shown and the name and balance mode cells keep their old
                // values.
                if (_ds1.Tables.Count > 0 && _ds1.Tables[0].Rows.Count > 0)
                {
                    string _accountName = _ds1.Tables[0].Rows[0][_g.d.gl_chart_of_account._name_1].ToString();
                    // Balance mode is read back as text and parsed to an int before it is stored
                    // in the row.
                    int _balanceMode = MyLib._myGlobal._intPhase(_ds1.Tables[0].Rows[0][_g.d.gl_chart_of_account._balance_mode].ToString());
                    this._cellUpdate(row, _g.d.gl_journal_summary_detail._account_name, _accountName, true);
                    this._cellUpdate(row, _g.d.gl_journal_summary_detail._balance_mode, _balanceMode, true);
                }
                else
                {
                    MessageBox.Show("ไม่พบรายการ " + _accountCode);
                }
            }

            // Only the six input amount columns trigger a recompute; the two total columns are not
            // in this check, so the writes to them below do not match this branch.
            if (column == this._findColumnByName(_g.d.gl_journal_summary_detail._balance_debit) ||
                column == this._findColumnByName(_g.d.gl_journal_summary_detail._balance_credit) ||
                column == this._findColumnByName(_g.d.gl_journal_summary_detail._debit_amount) ||
                column == this._findColumnByName(_g.d.gl_journal_summary_detail._credit_amount) ||
                column == this._findColumnByName(_g.d.gl_journal_summary_detail._adjust_debit) ||
                column == this._findColumnByName(_g.d.gl_journal_summary_detail._adjust_credit))
            {

                int _balanceMode = (int)this._cellGet(row, _g.d.gl_journal_summary_detail._balance_mode);

                decimal balanceDebit = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._balance_debit);
                decimal balanceCredit = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._balance_credit);


                decimal debitAmout = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._debit_amount);
                decimal creditAmout = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._credit_amount);

                decimal adjustDebit = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._adjust_debit);
                decimal adjustCredit = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._adjust_credit);

                // Each side adds opening balance, period movement and adjustment.
                decimal summaryDebit = balanceDebit + debitAmout + adjustDebit;
                decimal summaryCredit = balanceCredit + creditAmout + adjustCredit;

                decimal totalAmount = 0;

                // Mode 0 nets debit minus credit, any other mode credit minus debit. Example:
                // balance debit 100 and period debit 50 against period credit 200 gives 150 vs
                // 200; mode 0 yields -50 and mode 1 yields 50.
                if (_balanceMode == 0)
                {
                    totalAmount = summaryDebit - summaryCredit;
                    //ถ้าเป็นลบ
                }
                else
                {
                    totalAmount = summaryCredit - summaryDebit;
                }


                decimal _totalDebit = 0, _totalCredit = 0;

                // Whatever the mode, the absolute net lands in the column of the larger side and
                // the other stays 0; in the example above both modes set total credit to 50. Equal
                // sides give 0 in both.
                if (_balanceMode == 0)
                {
                    if (totalAmount < 0)
                    {
                        _totalCredit = totalAmount * -1;
                    }
                    else
                    {
                        _totalDebit = totalAmount;
                    }
                }
                else
                {
                    if (totalAmount < 0)
                    {
                        _totalDebit = totalAmount * -1;
                    }
                    else
                    {
                        _totalCredit = totalAmount;
                    }
                }

                this._cellUpdate(row, _g.d.gl_journal_summary_detail._total_debit, _totalDebit, true);
                this._cellUpdate(row, _g.d.gl_journal_summary_detail._total_credit, _totalCredit, true);

            }
        }

        private void JournalSummaryDetailGrid__clickSearchButton(object sender, GridCellEventArgs e)
        {
            // Only the account code column opens the chart-of-accounts search, attached to the
            // grid's current input text box.
            if (e._columnName.Equals(_g.d.gl_journal_summary_detail._account_code))
            {
                searchMasterForm.StartSearch(this._inputTextBox, true);
            }
        }

        /// <summary>
        /// Recomputes one row's total pair from the period and adjustment amounts only; unlike the
        /// cell-update handler, the opening balance columns are left out. Example: debit 30, credit
        /// 10 and adjust credit 5 give 30 - 15 = 15 in mode 0, written as total debit 15 and total
        /// credit 0.
        /// </summary>
        public void CalcSummaryAccount(int row)
        {
            int _balanceMode = (int)this._cellGet(row, _g.d.gl_journal_summary_detail._balance_mode);
            decimal debitAmout = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._debit_amount);
            decimal creditAmount = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._credit_amount);
            decimal adjustDebit = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._adjust_debit);
            decimal adjustCredit = (decimal)this._cellGet(row, _g.d.gl_journal_summary_detail._adjust_credit);

            decimal _totalDebit = 0;
            decimal _totalCredit = 0;
            decimal _amount = 0;

            if (_balanceMode == 1)
            {
                _amount = (creditAmount + adjustCredit) - (debitAmout + adjustDebit);
                //ถ้าเป็นลบ
                if (_amount < 0)
                {
                    _totalDebit = _amount * -1;
                }
                else
                {
                    _totalCredit = _amount;
                }
            }
            else
            {
                _amount = (debitAmout + adjustDebit) - (creditAmount + adjustCredit);
                //ถ้าเป็นลบ
                if (_amount < 0)
                {
                    _totalCredit = _amount * -1;
                }
                else
                {
                    _totalDebit = _amount;
                }
            }

            // Passes false here, where the cell-update handler passes true for the same two cells.
            this._cellUpdate(row, _g.d.gl_journal_summary_detail._total_debit, _totalDebit, false);
            this._cellUpdate(row, _g.d.gl_journal_summary_detail._total_credit, _totalCredit, false);
        }

        /// <summary>
        /// Returns the signed net without splitting it into columns: debit 40 and credit 100 give
        /// 60 in mode 1 and -60 in any other mode.
        /// </summary>
        public decimal CalcAccountBalance(int balanceMode, decimal debit, decimal credit)
        {
            decimal _total = 0;
            if (balanceMode == 1)
            {
                _total = credit - debit;
            }
            else
            {
                _total = debit - credit;
            }
            return _total;
        }
    }
}
