using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using MyLib;

namespace IxveNex.QualityControl
{
    /// <summary>
    /// QC settings (the one row of ic_qc_config that _ic_qc_config reads): for quarantine, pass,
    /// reject and in process the transfer document format, the warehouse and the location.
    /// </summary>
    public class _qcConfigScreen : Form
    {
        _myScreen _screen;
        static readonly string[] _stages = { "quarantine", "pass", "reject", "inprocess" };
        static readonly string[] _stageNames = { "กักกัน", "ผ่าน", "ไม่ผ่าน", "ระหว่างตรวจสอบ" };

        public _qcConfigScreen()
        {
            this.Text = _myGlobal._resource("กำหนดค่าระบบตรวจสอบคุณภาพ");
            this.Font = _myGlobal._myFont;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this._screen = new _myScreen();
            this._screen._table_name = _g.d.ic_qc_config._table;
            this._screen._maxColumn = 3;
            this._screen.Dock = DockStyle.Fill;
            this._screen.AutoScroll = true;
            for (int __row = 0; __row < _stages.Length; __row++)
            {
                this._screen._addTextBox(__row, 0, 1, 0, "transfer_" + _stages[__row] + "_doc_format_code", 1, 25, 1, true, false, true, false, false, _myGlobal._resource("เอกสารโอน") + " " + _myGlobal._resource(_stageNames[__row]));
                this._screen._addTextBox(__row, 1, 1, 0, _stages[__row] + "_warehouse_code", 1, 25, 1, true, false, true, false, false, _myGlobal._resource("คลัง"));
                this._screen._addTextBox(__row, 2, 1, 0, _stages[__row] + "_location_code", 1, 25, 1, true, false, true, false, false, _myGlobal._resource("ที่เก็บ"));
                this._screen._setTextboxSearchSceen("transfer_" + _stages[__row] + "_doc_format_code", _g.g._search_screen_erp_doc_format);
                this._screen._setTextboxSearchSceen(_stages[__row] + "_warehouse_code", _g.g._search_master_ic_warehouse);
                this._screen._setTextboxSearchSceen(_stages[__row] + "_location_code", _g.g._search_master_ic_shelf);
            }
            ToolStrip __toolStrip = new ToolStrip();
            __toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            __toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("บันทึก"), global::IxveNex.Properties.Resources.disk_blue, (s, e) =>
            {
                string __result = this._save();
                if (__result.Length > 0)
                {
                    MessageBox.Show(__result, _g.g._productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }));
            __toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("ปิดหน้าจอ"), global::IxveNex.Properties.Resources.error, (s, e) => this.Close()));
            this.Controls.Add(this._screen);
            this.Controls.Add(__toolStrip);
            this.ClientSize = new Size(820, 220);
            DataSet __config = _queryParameter._query(_myGlobal._databaseName, "select * from ic_qc_config order by roworder limit 1");
            if (__config.Tables.Count > 0)
            {
                this._screen._loadData(__config.Tables[0]);
            }
        }

        /// <summary>Keeps the settings on screen as the one row of ic_qc_config; "" or the error text.</summary>
        public string _save()
        {
            object[] __values = new object[_stages.Length * 3];
            for (int __loop = 0; __loop < _stages.Length; __loop++)
            {
                __values[__loop * 3] = this._screen._getDataStr("transfer_" + _stages[__loop] + "_doc_format_code").Trim();
                __values[__loop * 3 + 1] = this._screen._getDataStr(_stages[__loop] + "_warehouse_code").Trim();
                __values[__loop * 3 + 2] = this._screen._getDataStr(_stages[__loop] + "_location_code").Trim();
            }
            _queryParameter __batch = new _queryParameter();
            __batch._add("delete from ic_qc_config");
            __batch._add("insert into ic_qc_config (" + string.Join(", ", Array.ConvertAll(_stages, s => "transfer_" + s + "_doc_format_code, " + s + "_warehouse_code, " + s + "_location_code"))
                + ") values (" + string.Join(", ", new string[__values.Length].Select(s => "?")) + ")", __values);
            return __batch._run(_myGlobal._databaseName);
        }
    }
}
