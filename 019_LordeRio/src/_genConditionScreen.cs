/*
 * Builds a search-condition screen bound to the ic_resource table, with two date boxes, an amount
 * box and four text boxes for document format, warehouse and location. It then pre-fills the
 * format and the warehouse/location fields from two database queries run in the constructor. Each
 * query uses only its first returned row, and a query that returns no rows leaves its fields
 * unset.
 */
using System.Windows.Forms;
using System.Data;
using MyLib;

namespace LordeRio
{
    public class _genConditionScreen : MyLib._myScreen
    {
        public _genConditionScreen()
        {
            _table_name = _g.d.ic_resource._table;
            this._addDateBox(0, 0, 0, 1, _g.d.ic_resource._date_begin, 1, true);
            this._addDateBox(0, 1, 0, 1, _g.d.ic_resource._date_end, 1, true);
            this._addNumberBox(1, 0, 1, 1, _g.d.ic_resource._amount, 1, 2, true);
            this._addTextBox(2, 0, 1, 1, _g.d.ic_resource._doc_format_code, 1, 10, 1, true);
            this._addTextBox(2, 1, 1, 1, _g.d.ic_resource._doc_format, 1, 10, 0, true);
            this._addTextBox(3, 0, 1, 1, _g.d.ic_resource._warehouse, 1, 10, 1, true);
            this._addTextBox(3, 1, 1, 1, _g.d.ic_resource._location, 1, 10, 1, true);
            MyLib._myFrameWork _f = new MyLib._myFrameWork();
            // 1. เรียกคำสั่งมาดูบิลปัจจุบัน
            DataSet _docFormatTable = _f._queryShort("select code, format from erp_doc_format where screen_code = 'SI' ");
            if (_docFormatTable.Tables.Count > 0 && _docFormatTable.Tables[0].Rows.Count > 0)
            {
                string _docFormatNumber = _docFormatTable.Tables[0].Rows[0][0].ToString();
                this._setDataStr(_g.d.ic_resource._doc_format_code, _docFormatNumber);
                this._setDataStr(_g.d.ic_resource._doc_format, _docFormatTable.Tables[0].Rows[0][1].ToString());
            }

            // 2. เรียกคำสั่ง ที่เก็บ default สินค้า
            DataSet _locationTable = _f._queryShort("select code, " + _g.d.ic_shelf._whcode + " from ic_shelf ");
            if (_locationTable.Tables.Count > 0 && _locationTable.Tables[0].Rows.Count > 0)
            {
                // Values are read by column name, not by position. This row fills both the
                // warehouse and the location box.
                string _whCode = _locationTable.Tables[0].Rows[0][_g.d.ic_shelf._whcode].ToString();
                this._setDataStr(_g.d.ic_resource._warehouse, _whCode);
                this._setDataStr(_g.d.ic_resource._location, _locationTable.Tables[0].Rows[0][_g.d.ic_shelf._code].ToString());
            }
        }
    }
}
