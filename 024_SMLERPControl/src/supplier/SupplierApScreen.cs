/*
 * Edits supplier records that are kept in two tables: ap_supplier holds code, name and status, and
 * ap_supplier_detail, keyed by ap_code, holds credit days and account. Picking a row in the list
 * runs _loadDataToScreen, which takes the code out of the row and hands it to _load; _load joins
 * both tables into _screen and records the code in _oldCode. _oldCode is the shared state: ""
 * means a new record, otherwise it is the code that _save replaces and _delete removes. After a
 * successful save or delete the list is refreshed and the screen goes back to a new record, and
 * errors go to _message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MyLib;

namespace SMLERPControl.supplier
{
    /// <summary>
    /// Supplier (AP) master: the list of ap_supplier on the left (_myManageData1), the supplier on
    /// the right (code, name, status, credit days and account of ap_supplier_detail) with Save and
    /// Delete, and a Close button (_closeButton) for the host.
    /// </summary>
    public class SupplierApScreen : UserControl
    {
        public MyLib._myManageData _myManageData1;
        public Button _closeButton;
        /// <summary>The supplier being entered or edited.</summary>
        public MyLib._myScreen _screen;
        /// <summary>
        /// "" while entering a new supplier; set by _load, and cleared by _newData.
        /// </summary>
        string _oldCode = "";

        public SupplierApScreen()
        {
            _myManageData1 = new MyLib._myManageData();
            _myManageData1.Dock = DockStyle.Fill;
            _myManageData1._dataList._loadViewFormat(_g.g._search_screen_ap, _myGlobal._userSearchScreenGroup, false);
            // The code is added as a refer field; _loadDataToScreen looks for it among the keys of
            // the clicked row.
            _myManageData1._dataList._referFieldAdd(_g.d.ap_supplier._code, 1);
            _myManageData1._newDataClick += new NewDataEvent(_newData);
            _myManageData1._loadDataToScreen += new LoadDataToScreen(_loadDataToScreen);

            _screen = new MyLib._myScreen();
            _screen._getResource = false;
            _screen._table_name = _g.d.ap_supplier._table;
            // The controls after this are placed by row and column across two columns.
            _screen._maxColumn = 2;
            _screen.Dock = DockStyle.Top;
            _screen.Height = 110;
            _screen._addTextBox(0, 0, 1, 0, _g.d.ap_supplier._code, 1, 25, 0, true, false, false, false, false, "รหัสเจ้าหนี้");
            _screen._addTextBox(0, 1, 1, 0, _g.d.ap_supplier._name_1, 1, 255, 0, true, false, false, false, false, "ชื่อเจ้าหนี้");
            _screen._addComboBox(1, 0, _g.d.ap_supplier._status, true, new string[] { "ปกติ", "ระงับ" }, false, "สถานะ");
            _screen._addNumberBox(1, 1, 1, 0, _g.d.ap_supplier_detail._credit_day, 1, 0, false, null, false, "เครดิต (วัน)");
            _screen._addTextBox(2, 0, 1, 0, _g.d.ap_supplier_detail._account_code, 1, 25, 0, false, false, true, false, false, "รหัสบัญชี");

            ToolStrip _toolStrip = new ToolStrip();
            _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _toolStrip.Dock = DockStyle.Top;
            // The returned strings are ignored here. A failed save has already been reported
            // through _message, but _delete returns without any message when nothing is loaded or
            // when the user declines.
            _toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("บันทึก"), null, delegate { _save(); }));
            _toolStrip.Items.Add(new ToolStripButton(_myGlobal._resource("ลบ"), null, delegate { _delete(); }));

            _closeButton = new Button();
            _closeButton.Text = _myGlobal._resource("ปิดหน้าจอ");
            _closeButton.Dock = DockStyle.Right;
            _closeButton.Width = 100;
            Panel _bottom = new Panel();
            _bottom.Dock = DockStyle.Bottom;
            // Mono leaves a button's Thai text undrawn while the button is lower than its text.
            _bottom.Height = Math.Max(32, TextRenderer.MeasureText(_closeButton.Text, _closeButton.Font).Height + 20);
            _bottom.Padding = new Padding(4);
            _bottom.Controls.Add(_closeButton);

            // WinForms docks the control added last first, so _bottom takes the bottom edge and
            // _toolStrip takes the top, above _screen.
            _myManageData1._form2.Controls.Add(_screen);
            _myManageData1._form2.Controls.Add(_toolStrip);
            _myManageData1._form2.Controls.Add(_bottom);
            this.Controls.Add(_myManageData1);
            this.Size = new Size(900, 600);
            // Starts in new-record mode, with _oldCode "" and the code box editable.
            this._newData();
        }

        void _newData()
        {
            _screen._clear();
            _oldCode = "";
            // The code box is enabled again because it may have been locked while an existing
            // record was shown.
            _screen._enabedControl(_g.d.ap_supplier._code, true);
        }

        /// <summary>
        /// whereString and forEdit are not read; only the code in the row matters.
        /// </summary>
        bool _loadDataToScreen(object rowData, string whereString, bool forEdit)
        {
            string _code = "";
            GridRowData _row = rowData as GridRowData;
            if (_row != null)
            {
                foreach (KeyValuePair<string, object> _pair in _row)
                {
                    // The key may come qualified ("ap_supplier.code" style) or bare, compared
                    // without case; if several keys match, the last one wins. When none matches,
                    // _code stays "" and is passed to _load as it is.
                    if (_pair.Key.Equals(_g.d.ap_supplier._table + "." + _g.d.ap_supplier._code, StringComparison.OrdinalIgnoreCase) || _pair.Key.Equals(_g.d.ap_supplier._code, StringComparison.OrdinalIgnoreCase))
                    {
                        _code = Convert.ToString(_pair.Value);
                    }
                }
            }
            return _load(_code);
        }

        /// <summary>Shows the supplier of a code for edit; false when there is none.</summary>
        public bool _load(string code)
        {
            // The left join still loads a supplier that has no detail row, and the coalesce fills
            // in 0 and ''. A null code is queried as "".
            DataSet _data = _queryParameter._query(_myGlobal._databaseName,
                "select " + _g.d.ap_supplier._table + "." + _g.d.ap_supplier._code + "," + _g.d.ap_supplier._table + "." + _g.d.ap_supplier._name_1 + "," + _g.d.ap_supplier._table + "." + _g.d.ap_supplier._status
                + ",coalesce(" + _g.d.ap_supplier_detail._table + "." + _g.d.ap_supplier_detail._credit_day + ",0) as " + _g.d.ap_supplier_detail._credit_day
                + ",coalesce(" + _g.d.ap_supplier_detail._table + "." + _g.d.ap_supplier_detail._account_code + ",'') as " + _g.d.ap_supplier_detail._account_code
                + " from " + _g.d.ap_supplier._table + " left join " + _g.d.ap_supplier_detail._table + " on " + _g.d.ap_supplier_detail._table + "." + _g.d.ap_supplier_detail._ap_code + "=" + _g.d.ap_supplier._table + "." + _g.d.ap_supplier._code
                + " where " + _g.d.ap_supplier._table + "." + _g.d.ap_supplier._code + "=?", code ?? "");
            // When no row is found, the screen and _oldCode are left as they were.
            if (_data.Tables.Count == 0 || _data.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            _screen._clear();
            _screen._loadData(_data.Tables[0]);
            // The values just loaded count as unchanged.
            _screen._isChange = false;
            // The code is stored exactly as passed, without Trim, and _save compares it with the
            // trimmed screen code.
            _oldCode = code;
            return true;
        }

        /// <summary>Writes the supplier on the screen (a new one, or the loaded one changed); "" when saved, else the reason.</summary>
        public string _save()
        {
            // A non-empty result is the reason the save is refused.
            string _result = _screen._checkEmtryField();
            string _code = _screen._getDataStr(_g.d.ap_supplier._code).Trim();
            // The duplicate check runs for a new record or a changed code; keeping the loaded code
            // skips it, since the row found would be the one being replaced. For example, when S01
            // is loaded, renamed S02, and S02 exists, the save stops with the duplicate message
            // and S02.
            if (_result.Length == 0 && (_oldCode.Length == 0 || !_oldCode.Equals(_code)))
            {
                DataSet _exists = _queryParameter._query(_myGlobal._databaseName, "select 1 from " + _g.d.ap_supplier._table + " where " + _g.d.ap_supplier._code + "=?", _code);
                if (_exists.Tables.Count > 0 && _exists.Tables[0].Rows.Count > 0)
                {
                    _result = _myGlobal._resource("รหัสซ้ำ") + " : " + _code;
                }
            }
            if (_result.Length == 0)
            {
                _queryParameter _batch = new _queryParameter();
                // When editing, the old rows are deleted under _oldCode, detail first, and then
                // inserted under the screen code, so a code change moves the record to the new
                // code.
                if (_oldCode.Length > 0)
                {
                    _batch._add("delete from " + _g.d.ap_supplier_detail._table + " where " + _g.d.ap_supplier_detail._ap_code + "=?", _oldCode);
                    _batch._add("delete from " + _g.d.ap_supplier._table + " where " + _g.d.ap_supplier._code + "=?", _oldCode);
                }
                _batch._add("insert into " + _g.d.ap_supplier._table + " (" + _myGlobal._fieldAndComma(_g.d.ap_supplier._code, _g.d.ap_supplier._name_1, _g.d.ap_supplier._status) + ") values (?,?,?)",
                    _code, _screen._getDataStr(_g.d.ap_supplier._name_1), _myGlobal._intPhase(_screen._getDataStr(_g.d.ap_supplier._status)));
                _batch._add("insert into " + _g.d.ap_supplier_detail._table + " (" + _myGlobal._fieldAndComma(_g.d.ap_supplier_detail._ap_code, _g.d.ap_supplier_detail._credit_day, _g.d.ap_supplier_detail._account_code) + ") values (?,?,?)",
                    _code, _screen._getDataNumber(_g.d.ap_supplier_detail._credit_day), _screen._getDataStr(_g.d.ap_supplier_detail._account_code));
                // A non-empty result from _run is treated as the error text.
                _result = _batch._run(_myGlobal._databaseName);
            }
            if (_result.Length > 0)
            {
                _message(_result);
                return _result;
            }
            _myManageData1._dataList._refreshData();
            // Going back to new mode means the next save inserts, instead of rewriting the record
            // just saved.
            _newData();
            return "";
        }

        /// <summary>Deletes the loaded supplier (after asking, when the program has a main window); "" when deleted.</summary>
        public string _delete()
        {
            // With nothing loaded, the reason is returned without a message.
            if (_oldCode.Length == 0)
            {
                return _myGlobal._resource("ยังไม่ได้เลือกข้อมูล");
            }
            // The user is asked only when a main window exists; without one, the delete goes ahead
            // without asking.
            if (_myGlobal._mainForm != null && MessageBox.Show(_myGlobal._mainForm, _myGlobal._resource("ต้องการลบข้อมูล") + " " + _oldCode, _myGlobal._resource("ยืนยัน"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return _myGlobal._resource("ยกเลิก");
            }
            _queryParameter _batch = new _queryParameter();
            // The detail rows are removed before the supplier, in the same order that _save uses.
            _batch._add("delete from " + _g.d.ap_supplier_detail._table + " where " + _g.d.ap_supplier_detail._ap_code + "=?", _oldCode);
            _batch._add("delete from " + _g.d.ap_supplier._table + " where " + _g.d.ap_supplier._code + "=?", _oldCode);
            string _result = _batch._run(_myGlobal._databaseName);
            if (_result.Length > 0)
            {
                _message(_result);
                return _result;
            }
            _myManageData1._dataList._refreshData();
            _newData();
            return "";
        }

        /// <summary>
        /// Shows a warning owned by the main window, or writes the text to standard error, with the
        /// class name in front, when there is none.
        /// </summary>
        static void _message(string text)
        {
            if (_myGlobal._mainForm != null)
            {
                MessageBox.Show(_myGlobal._mainForm, text, _myGlobal._resource("เตือน"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                Console.Error.WriteLine("SupplierApScreen: " + text);
            }
        }
    }
}
