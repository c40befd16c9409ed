/*
 * Builds a grid of journal lines and wires two grid events to it. When an account code cell
 * changes, one handler looks the code up in the chart of accounts and writes the name into the
 * same row. Before a row is inserted, the other handler sets that row's debit_or_credit flag from
 * its amounts. The two total methods recompute the grid totals before reading a column's _total.
 */
using System;
using System.Windows.Forms;
using MyLib;

namespace TalviTor
{
    /// <summary>
    /// Lines of a general journal: a grid of gl_journal_detail (account, name, description, debit,
    /// credit) with its debit and credit totals shown under it.
    /// </summary>
    public class _glDetail : UserControl
    {
        public _myGrid _glDetailGrid;

        public _glDetail()
        {
            this._glDetailGrid = new _myGrid();
            this._glDetailGrid.Dock = DockStyle.Fill;
            this._glDetailGrid._table_name = _g.d.gl_journal_detail._table;
            this._glDetailGrid.WidthByPersent = true;
            this._glDetailGrid.ShowTotal = true;
            // Debit and credit share one number format, built from the company's GL decimal
            // setting, so both columns show the same precision.
            string __format = _g.g._getFormatNumberStr(_g.g._companyProfile._gl_no_decimal);
            this._glDetailGrid._addColumn(_g.d.gl_journal_detail._account_code, 1, 20, 15, true, false, true, true);
            this._glDetailGrid._addColumn(_g.d.gl_journal_detail._account_name, 1, 100, 25, false, false, true);
            this._glDetailGrid._addColumn(_g.d.gl_journal_detail._description, 1, 255, 30, true, false, true);
            this._glDetailGrid._addColumn(_g.d.gl_journal_detail._debit, 3, 15, 15, true, false, true, false, __format);
            this._glDetailGrid._addColumn(_g.d.gl_journal_detail._credit, 3, 15, 15, true, false, true, false, __format);
            // debit_or_credit gets a width of 0 and is filled only by the insert check below.
            this._glDetailGrid._addColumn(_g.d.gl_journal_detail._debit_or_credit, 2, 1, 0, false, true, true);
            this._glDetailGrid._calcPersentWidthToScatter();
            this._glDetailGrid._alterCellUpdate += _glDetailGrid__alterCellUpdate;
            this._glDetailGrid._queryForInsertCheck += _glDetailGrid__queryForInsertCheck;
            this.Controls.Add(this._glDetailGrid);
        }

        /// <summary>A typed account code brings its name from the chart of accounts.</summary>
        void _glDetailGrid__alterCellUpdate(object sender, int row, int column)
        {
            // Edits of any column arrive here; only the account code column leads to a lookup.
            if (column != this._glDetailGrid._findColumnByName(_g.d.gl_journal_detail._account_code))
            {
                return;
            }
            string __code = this._glDetailGrid._cellGet(row, column).ToString();
            string __name = "";
            // An empty code skips the query, so clearing the code also clears the name.
            if (__code.Length > 0)
            {
                System.Data.DataSet __data = _queryParameter._query(_myGlobal._databaseName, "select " + _g.d.gl_chart_of_account._name_1 + " from " + _g.d.gl_chart_of_account._table + " where " + _g.d.gl_chart_of_account._code + "=?", __code);
                if (__data.Tables.Count > 0 && __data.Tables[0].Rows.Count > 0)
                {
                    __name = __data.Tables[0].Rows[0][0].ToString();
                }
            }
            // The name is written even when empty, so an unknown code replaces a name left from an
            // earlier code.
            this._glDetailGrid._cellUpdate(row, _g.d.gl_journal_detail._account_name, __name, false);
        }

        /// <summary>
        /// Before a line is written, debit_or_credit is set from its amounts: 0 for a debit line,
        /// 1 for a credit line.
        /// </summary>
        bool _glDetailGrid__queryForInsertCheck(_myGrid sender, int row)
        {
            decimal __credit = (decimal)this._glDetailGrid._cellGet(row, _g.d.gl_journal_detail._credit);
            decimal __debit = (decimal)this._glDetailGrid._cellGet(row, _g.d.gl_journal_detail._debit);
            // Credit 500 and debit 0 gives 1, and debit 500 and credit 0 gives 0. A row with both
            // amounts zero or both non-zero also gets 0.
            this._glDetailGrid._cellUpdate(row, _g.d.gl_journal_detail._debit_or_credit, (__credit > 0 && __debit == 0) ? 1 : 0, false);
            return true;
        }

        /// <summary>Sum of the debit column.</summary>
        public decimal _totalDebit()
        {
            // The totals are recalculated first so rows changed since the last calculation count.
            // The column is then found by name, so this does not depend on column order.
            this._glDetailGrid._calcTotal(false);
            return this._glDetailGrid._columnList[this._glDetailGrid._findColumnByName(_g.d.gl_journal_detail._debit)]._total;
        }

        /// <summary>Sum of the credit column.</summary>
        public decimal _totalCredit()
        {
            this._glDetailGrid._calcTotal(false);
            return this._glDetailGrid._columnList[this._glDetailGrid._findColumnByName(_g.d.gl_journal_detail._credit)]._total;
        }
    }
}
