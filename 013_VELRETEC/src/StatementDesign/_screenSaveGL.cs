/*
 * Defines a one-column input screen bound to the gl_design_report table, with text boxes for a
 * report's code and two names.
 */
namespace VELRETEC.StatementDesign
{
    public class _screenSaveGL : MyLib._myScreen
    {
        public string _fieldReportCode = "report_code";
        public string _fieldReportName = "report_name";

        public _screenSaveGL()
            : base()
        {
            this._maxColumn = 1;

            this._table_name = _g.d.gl_design_report._table;

            // Rows 0 to 2 each hold one text box, bound by field name to its column.
            _addTextBox(0, 0, 1, 1, _g.d.gl_design_report._code, 1, 20, 0, true, false, false, true, false, _g.d.gl_design_report._code);
            _addTextBox(1, 0, 1, 1, _g.d.gl_design_report._name1, 1, 20, 0, true, false, false, true, false, _g.d.gl_design_report._name1);
            _addTextBox(2, 0, 1, 1, _g.d.gl_design_report._name2, 1, 20, 0, true, false, false, true, false, _g.d.gl_design_report._name2);
        }
    }
}
