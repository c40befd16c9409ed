/*
 * Builds a condition form over the ic_resource table with an end date, a begin-to-end code range,
 * two document format codes, the format text of the first code, and a show-all check box. Changing
 * the first format code looks up its format and fills the format field.
 */
using System ;
using System.Data ;
using System.Windows.Forms ;
using MyLib ;

namespace LordeRio
{
    public class StockLotAdjustConditionControl : _myScreen
    {
        public StockLotAdjustConditionControl()
        {
            _table_name = _g.d.ic_resource._table;
            _maxColumn = 2;

            // _c goes unchanged to the first control of each pair and is post-incremented on the
            // second, so paired controls share one value; the date box increments it by itself.
            int _c = 0;
            this._addDateBox(_c++, 0, 1, 0, _g.d.ic_resource._date_end, 1, true);
            this._addTextBox(_c, 0, 0, 0, _g.d.ic_resource._ic_code_begin, 1, 25, 1, true, false, false);
            this._addTextBox(_c++, 1, 0, 0, _g.d.ic_resource._ic_code_end, 1, 25, 1, true, false, false);
            this._addTextBox(_c, 0, 1, 1, _g.d.ic_resource._doc_format_code, 1, 25, 1, true, false);
            this._addTextBox(_c++, 1, 1, 1, _g.d.ic_resource._doc_format, 1, 20, 0, true, false, false, false, true, _g.d.ic_resource._doc_format);
            this._addTextBox(_c, 0, 1, 1, _g.d.ic_resource._doc_format_code_adjust_down, 1, 25, 1, true, false);
            this._addCheckBox(_c++, 1, _g.d.ic_resource._show_all, false, true);
            this._setTextboxSearchSceen(_g.d.ic_resource._ic_code_begin, _g.g._search_screen_ic_inventory, "", false, 0);
            this._setTextboxSearchSceen(_g.d.ic_resource._ic_code_end, _g.g._search_screen_ic_inventory, "", false, 0);
            // Both format-code searches open the same screen but filter it by different
            // screen_code values, 'IA' here and 'IS' for the adjust-down code.
            this._setTextboxSearchSceen(_g.d.ic_resource._doc_format_code, _g.g._screen_erp_doc_format, _g.d.erp_doc_format._screen_code + "='IA'", false, 0);
            this._setTextboxSearchSceen(_g.d.ic_resource._doc_format_code_adjust_down, _g.g._screen_erp_doc_format, _g.d.erp_doc_format._screen_code + "='IS'", false, 0);

            this._textBoxChanged += StockLotAdjustConditionControl__textBoxChanged;            
        }

        void StockLotAdjustConditionControl__textBoxChanged(object sender, string name)
        {
            if (name.Equals(_g.d.ic_resource._doc_format_code))
            {
                string _docCode = this._getDataStr(_g.d.ic_resource._doc_format_code);

                // Single quotes are doubled to keep the code inside the SQL literal, and a null
                // code becomes an empty string.
                string _q = "select " + _g.d.erp_doc_format._format +" from " + _g.d.erp_doc_format._table + " where code = '" + (_docCode ?? "").Replace("'", "''") + "' ";
                DataSet _ds = new _myFrameWork()._query(_myGlobal._databaseName, _q);
                // When no row matches, the format field keeps its previous value instead of being
                // cleared.
                if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
                {
                    this._setDataStr(_g.d.ic_resource._doc_format, _ds.Tables[0].Rows[0][0].ToString());
                }
            }
        }
    }
}
