/*
 * Builds a summary panel for the cost-of-sales close. It has four number boxes for product
 * balance, purchases, next product balance and sale cost, all disabled for typing. It also has a
 * sale cost account box whose search lists only account_type 4. Each change to that box looks the
 * code up and writes back the code with its account name.
 */
using System;
using MyLib;
using System.Data;

namespace VELRETEC.JournalProductSaleCost
{
    public class _journalSaleCostScreenBottom : _myScreen
    {

        public _journalSaleCostScreenBottom()
        {
            this._maxColumn = 2;
            this._table_name = _g.d.gl_account_close._table;
            // r advances after each number box, so each of these amounts gets its own row.
            int r = 0;
            this._addNumberBox(r++, 1, 1, 1, _g.d.gl_account_close._product_balance_amount, 1, _g.g._companyProfile._gl_no_decimal, true);
            this._addNumberBox(r++, 1, 1, 1, _g.d.gl_account_close._purchase_amount, 1, _g.g._companyProfile._gl_no_decimal, true);
            this._addNumberBox(r++, 1, 1, 1, _g.d.gl_account_close._product_next_amount, 1, _g.g._companyProfile._gl_no_decimal, true);
            // r isn't advanced here, so the account box sits in column 0 of the same row as the
            // sale cost number in column 1.
            this._addTextBox(r, 0, 1, 1, _g.d.gl_account_close._sale_cost_account, 1, 10, 1, true);
            this._addNumberBox(r++, 1, 1, 1, _g.d.gl_account_close._sale_cost, 1, _g.g._companyProfile._gl_no_decimal, true);
            this._enabedControl(_g.d.gl_account_close._product_balance_amount, false);
            this._enabedControl(_g.d.gl_account_close._purchase_amount, false);
            this._enabedControl(_g.d.gl_account_close._product_next_amount, false);
            this._enabedControl(_g.d.gl_account_close._sale_cost, false);
            this._setTextboxSearchSceen(_g.d.gl_account_close._sale_cost_account, _g.g._search_screen_gl_chart_of_account, _g.d.gl_chart_of_account._account_type + "=4");
            
            this._textBoxChanged += new TextBoxChangedHandler(_journalSaleCostScreenBottom__textBoxChanged);
        }

        void _journalSaleCostScreenBottom__textBoxChanged(object sender, string name)
        {
            if (name.Equals(_g.d.gl_account_close._sale_cost_account))
            {
                this._searchAll();
            }
        }
        public void _searchAll()
        {
            string getSqlAccount = "select " + _g.d.gl_chart_of_account._code + "," +
                _g.d.gl_chart_of_account._name_1 +
                " from " + _g.d.gl_chart_of_account._table +
                " where " + _g.d.gl_chart_of_account._code + "='" + this._getDataStr(_g.d.gl_account_close._sale_cost_account).Replace("'", "''") + "'";
            _myFrameWork _my = new _myFrameWork();
            DataSet dataSet = _my._queryShort(getSqlAccount);
            // With no match, the box keeps what was typed and gets no name.
            if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                // Values are read by position, matching the select order: code first, then name.
                string _code2 = dataSet.Tables[0].Rows[0][0].ToString();
                string _name2 = dataSet.Tables[0].Rows[0][1].ToString();
                this._setDataStr(_g.d.gl_account_close._sale_cost_account, _code2, _name2, true);
            }
        }
    }
}
