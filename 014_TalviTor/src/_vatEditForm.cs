/*
 * Builds an edit dialog from the visible columns of a grid and works on one row of it. Each
 * column's "table.field" name is cut down to the field, which serves as the box name. The
 * constructor creates the boxes and then loads the row into them. The OK click writes every box
 * back through _saveRow before closing. Cancel and Esc close without writing, so the grid row
 * changes only on OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MyLib;

namespace TalviTor
{
    /// <summary>
    /// Edits one row of a VAT grid (gl_journal_vat_buy columns) in a form: one box per shown
    /// column of the grid, the branch type as a combo box. OK writes the boxes back into the row;
    /// Esc or Cancel leaves the row as it was.
    /// </summary>
    public class _vatEditForm : Form
    {
        protected _myScreen _screen;
        protected _myGrid _grid;
        protected int _editRow;
        Button _okButton;
        Button _cancelButton;

        /// <summary>Branch types by index: 0 head office, 1 branch.</summary>
        public static string[] _branchTypeList = new string[] { "สำนักงานใหญ่", "สาขา" };

        /// <summary>
        /// editRow is the index of the grid row that is loaded and, on OK, overwritten.
        /// </summary>
        public _vatEditForm(_myGrid grid, int editRow)
        {
            this._grid = grid;
            this._editRow = editRow;
            this._screen = new _myScreen();
            this._screen._maxColumn = 1;
            this._screen._table_name = _g.d.gl_journal_vat_buy._table;
            this._screen.Dock = DockStyle.Fill;
            int __row = 0;
            // Hidden columns are skipped here, in _loadRow and in _saveRow alike, so every visible
            // column has exactly one box.
            foreach (_myGrid._columnType __column in grid._columnList)
            {
                if (__column._isHide)
                {
                    continue;
                }
                string __name = _fieldName(__column._name);
                // branch_type is tested before the column type, so it gets a combo box whatever
                // its type code is.
                if (__name.Equals(_g.d.gl_journal_vat_buy._branch_type))
                {
                    this._screen._addComboBox(__row++, 0, __name, true, _branchTypeList, false);
                }
                else if (__column._type == 3)
                {
                    this._screen._addNumberBox(__row++, 0, 1, 1, __name, 1, 2, true);
                }
                else if (__column._type == 4)
                {
                    this._screen._addDateBox(__row++, 0, 1, 1, __name, 1, true);
                }
                else
                {
                    this._screen._addTextBox(__row++, 0, 1, 0, __name, 1, 255, 0, true, false);
                }
            }
            // The boxes must already exist when the row values are set into them.
            this._loadRow();

            this._okButton = new Button();
            this._okButton.Text = _myGlobal._resource("ตกลง");
            // The row is saved before DialogResult is set, so the grid already holds the new
            // values when the caller sees OK.
            this._okButton.Click += (s, e) => { this._saveRow(); this.DialogResult = DialogResult.OK; this.Close(); };
            this._cancelButton = new Button();
            this._cancelButton.Text = _myGlobal._resource("ยกเลิก");
            this._cancelButton.Click += (s, e) => { this.DialogResult = DialogResult.Cancel; this.Close(); };
            FlowLayoutPanel __buttons = new FlowLayoutPanel();
            __buttons.Dock = DockStyle.Bottom;
            __buttons.FlowDirection = FlowDirection.RightToLeft;
            __buttons.Height = 36;
            // Sized to their text: Mono leaves a Thai text undrawn in a lower button.
            this._okButton.AutoSize = this._cancelButton.AutoSize = true;
            // With right-to-left flow, the first control added sits at the right edge, so Cancel
            // ends up right of OK.
            __buttons.Controls.Add(this._cancelButton);
            __buttons.Controls.Add(this._okButton);

            this.Controls.Add(this._screen);
            this.Controls.Add(__buttons);
            // Enter clicks OK, which saves. CancelButton does not save.
            this.AcceptButton = this._okButton;
            this.CancelButton = this._cancelButton;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // The height grows by 30 per box. For example, 6 boxes give 80 + 180 = 260.
            this.Size = new Size(520, 80 + (__row * 30));
        }

        /// <summary>A grid column named "table.field" is the field.</summary>
        static string _fieldName(string columnName)
        {
            int __dot = columnName.LastIndexOf('.');
            // Only the text after the last dot is kept: "a.b.c" gives "c", and a name without a
            // dot is used as it is.
            return (__dot == -1) ? columnName : columnName.Substring(__dot + 1);
        }

        void _loadRow()
        {
            foreach (_myGrid._columnType __column in this._grid._columnList)
            {
                if (__column._isHide)
                {
                    continue;
                }
                string __name = _fieldName(__column._name);
                object __value = this._grid._cellGet(this._editRow, __column._name);
                if (__name.Equals(_g.d.gl_journal_vat_buy._branch_type))
                {
                    // The branch type index is parsed from the cell's text, with null read as "".
                    this._screen._setComboBox(__name, _myGlobal._intPhase((__value ?? "").ToString()));
                }
                else if (__value is decimal)
                {
                    // The setter is chosen by the runtime type of the cell value, not the column
                    // type. Values that are neither decimal nor DateTime, including null, go to
                    // the text box.
                    this._screen._setDataNumber(__name, (decimal)__value);
                }
                else if (__value is DateTime)
                {
                    this._screen._setDataDate(__name, __value);
                }
                else
                {
                    this._screen._setDataStr(__name, (__value ?? "").ToString());
                }
            }
        }

        /// <summary>Writes the boxes back into the grid row.</summary>
        protected void _saveRow()
        {
            foreach (_myGrid._columnType __column in this._grid._columnList)
            {
                if (__column._isHide)
                {
                    continue;
                }
                string __name = _fieldName(__column._name);
                object __value;
                // Values are read back by the column's type code, which is the same test that
                // chose the box kind in the constructor.
                if (__column._type == 3)
                {
                    __value = this._screen._getDataNumber(__name);
                }
                else if (__column._type == 4)
                {
                    __value = this._screen._getDataDate(__name);
                }
                else
                {
                    __value = this._screen._getDataStr(__name);
                }
                // Every visible column is written back, including fields the user did not change.
                this._grid._cellUpdate(this._editRow, __column._name, __value, true);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // ProcessCmdKey sees Esc before the focused box does. Returning true marks the key as
            // handled.
            if (keyData == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
