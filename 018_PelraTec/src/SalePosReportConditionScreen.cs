/*
 * Collects a date range and a connected-customer code as the condition for a POS sale report. Both
 * dates start at today and return to today after the form is cleared. Picking a customer from the
 * lookup loads the full connected-customer record into customerConnected before the code is
 * written back, so callers can read that record after a search.
 */
using System;
using System.Data;
using MyLib;

namespace PelraTec
{
    public class SalePosReportConditionScreen : _myScreen
    {
        /// <summary>
        /// Set only by the customer lookup, and null until a row has been clicked. Each click
        /// replaces it with a new object.
        /// </summary>
        public NorreRel.MasterData.ARCustomerConnected customerConnected;
        public SalePosReportConditionScreen()
        {
            this._table_name = _g.d.ic_resource._table;
            this._addDateBox(0, 0, 1, 1, _g.d.ic_resource._date_begin, 1, true);
            this._addDateBox(0, 1, 1, 1, _g.d.ic_resource._date_end, 1, true);
            this._addTextBox(1, 0, 1, 1, _g.d.ic_resource._ar_code, 2, 15, 1, true, false);
            this._setDataDate(_g.d.ic_resource._date_begin, DateTime.Now);
            this._setDataDate(_g.d.ic_resource._date_end, DateTime.Now);
            this._textBoxSearch += new TextBoxSearchHandler(SalePosReportConditionScreen__textBoxSearch);
            this._afterClear += new AfterClearHandler(SalePosReportConditionScreen__afterClear);

        }

        /// <summary>
        /// Runs after the form is cleared and puts today back into both date boxes, matching the
        /// constructor.
        /// </summary>
        void SalePosReportConditionScreen__afterClear(object sender)
        {
            this._setDataDate(_g.d.ic_resource._date_begin, DateTime.Now);
            this._setDataDate(_g.d.ic_resource._date_end, DateTime.Now);
        }

        void SalePosReportConditionScreen__textBoxSearch(object sender)
        {
            MyLib._myTextBox __myTextBox = (MyLib._myTextBox)sender;
            if (__myTextBox._name.Equals(_g.d.ic_resource._ar_code))
            {
                MyLib._searchDataFull __searchCustomer = new _searchDataFull();
                // The view is named by a literal string, while the column it reads is built from
                // the _g.d.ar_customer_connected names.
                __searchCustomer._dataList._loadViewFormat("screen_ar_customer_connected", 0, false);
                __searchCustomer._dataList._gridData._mouseClick += delegate(object s1, MyLib.GridCellEventArgs e1)
                {
                    string _code = __searchCustomer._dataList._gridData._cellGet(e1._row, _g.d.ar_customer_connected._table + "." + _g.d.ar_customer_connected._ar_code).ToString();
                    this.customerConnected = new NorreRel.MasterData.ARCustomerConnected();
                    // The code from the clicked grid row is used to query the full record. If no
                    // row matches, the box receives the ar_code of a newly constructed, unloaded
                    // object.
                    String _sql = "select "+this.customerConnected.GetFieldList()+" from "+_g.d.ar_customer_connected._table+" where "+_g.d.ar_customer_connected._ar_code+"='"+_code.Replace("'", "''")+"'";
                    DataSet _getSql = new MyLib._myFrameWork()._queryShort(_sql);
                    if(_getSql.Tables.Count>0 && _getSql.Tables[0].Rows.Count>0)
                    {
                        this.customerConnected.LoadFromDataRow(_getSql.Tables[0].Rows[0]);
                    }
                    
                    this._setDataStr(_g.d.ic_resource._ar_code, this.customerConnected.ar_code);
                    __searchCustomer.Close();
                };
                _myGlobal._startSearchBox(this, __myTextBox, __myTextBox._labelName, __searchCustomer, false, true, "");
            }
        }
    }
}
