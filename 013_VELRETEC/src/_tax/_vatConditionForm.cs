/*
 * Builds a two-column condition screen: the tax month and year, then VAT type and order, then
 * document format and, when the company uses branches, the branch. Month and year start at the
 * previous month. The form itself never reads these values; the caller reads them from
 * _conditionScreenTop once the dialog closes with _process true. The fields listed by
 * _whereControl come from the caller through _addFieldComboBox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MyLib;

namespace VELRETEC._tax
{
    /// <summary>
    /// Condition dialog of the VAT reports: branch, VAT type, tax month and year, document
    /// formats and order (on resource_report_vat), with a list of the fields an extra condition can
    /// name (_whereControl). _process is true after OK.
    /// </summary>
    public class _vatConditionForm : Form
    {
        public _myScreen _conditionScreenTop;
        public _vatWhereControl _whereControl;
        public bool _process = false;
        _vatConditionType _conditionType;

        /// <summary>VAT types by index: 0 normal, 1 foreign, 2 not claimable, 3 added items.</summary>
        public static string[] _reportVatTypeList = new string[] { "ปกติ", "ต่างประเทศ", "ขอคืนไม่ได้", "เพิ่มเติม" };
        /// <summary>Orders by index: VAT date and number, VAT number, document date, document number.</summary>
        public static string[] _sortByList = new string[] { "วันที่ใบกำกับ", "เลขที่ใบกำกับ", "วันที่เอกสาร", "เลขที่เอกสาร" };

        public _vatConditionForm(_vatConditionType conditionType, string title)
        {
            this._conditionType = conditionType;
            this._conditionScreenTop = new _myScreen();
            this._conditionScreenTop._maxColumn = 2;
            this._conditionScreenTop._table_name = _g.d.resource_report_vat._table;
            this._conditionScreenTop.Dock = DockStyle.Top;
            this._conditionScreenTop.AutoSize = true;
            // Each add without ++ fills column 0; the ++ on the column-1 add moves the next pair
            // to a new row.
            int __row = 0;
            string[] __months = new string[12];
            for (int __month = 0; __month < 12; __month++)
            {
                // Index 0 is the first month, matching the combo index set below as Month - 1.
                __months[__month] = _g.g._monthName()[__month].ToString();
            }
            this._conditionScreenTop._addComboBox(__row, 0, _g.d.resource_report_vat._vat_month, true, __months, false);
            this._conditionScreenTop._addTextBox(__row++, 1, 1, 0, _g.d.resource_report_vat._vat_year, 1, 4, 0, true, false);
            this._conditionScreenTop._addComboBox(__row, 0, _g.d.resource_report_vat._report_vat_type, true, _reportVatTypeList, false);
            this._conditionScreenTop._addComboBox(__row++, 1, _g.d.resource_report_vat._sort_by, true, _sortByList, false);
            this._conditionScreenTop._addTextBox(__row, 0, 1, 0, _g.d.resource_report_vat._doc_type, 1, 255, 1, true, false);
            this._conditionScreenTop._setTextboxSearchSceen(_g.d.resource_report_vat._doc_type, _g.g._search_screen_erp_doc_format, "", true, 0);
            // Without branches, column 1 of the document-format row stays empty.
            if (_g.g._companyProfile._branchStatus == 1)
            {
                this._conditionScreenTop._addTextBox(__row, 1, 1, 0, _g.d.resource_report_vat._branch_code, 1, 255, 1, true, false);
                this._conditionScreenTop._setTextboxSearchSceen(_g.d.resource_report_vat._branch_code, _g.g._search_master_erp_branch_list, "", true, 0);
            }
            // AddMonths crosses the year, so in January this gives December (combo index 11) of
            // the previous year.
            DateTime __lastMonth = DateTime.Now.AddMonths(-1);
            this._conditionScreenTop._setComboBox(_g.d.resource_report_vat._vat_month, __lastMonth.Month - 1);
            this._conditionScreenTop._setDataStr(_g.d.resource_report_vat._vat_year, __lastMonth.Year.ToString());

            this._whereControl = new _vatWhereControl();
            this._whereControl.Dock = DockStyle.Top;

            Button __ok = new Button();
            __ok.Text = _myGlobal._resource("ประมวลผล");
            // _process is set before closing so a caller checking it after ShowDialog sees the
            // choice.
            __ok.Click += (s, e) => { this._process = true; this.DialogResult = DialogResult.OK; this.Close(); };
            Button __cancel = new Button();
            __cancel.Text = _myGlobal._resource("ยกเลิก");
            __cancel.Click += (s, e) => { this._process = false; this.DialogResult = DialogResult.Cancel; this.Close(); };

            this.Controls.Add(this._whereControl);
            // Both dock at the top; the condition screen, added later, docks first and sits above
            // the field list.
            this.Controls.Add(this._conditionScreenTop);
            // The bar makes OK the accept button and cancel the cancel button, so Enter and Escape
            // run the same handlers and set _process.
            VELRETEC._dialogButtons._add(this, __ok, __cancel);
            this.Text = title;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Size = new Size(640, 260);
            // Reset on every showing, so a form shown again does not keep an earlier OK.
            this.Shown += (s, e) => { this._process = false; };
        }
    }

    /// <summary>The fields of a table that an extra condition can name, in a combo box.</summary>
    public class _vatWhereControl : UserControl
    {
        public string _tableName = "";
        ComboBox _fieldComboBox;

        public _vatWhereControl()
        {
            this._fieldComboBox = new ComboBox();
            this._fieldComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._fieldComboBox.Dock = DockStyle.Fill;
            this.Controls.Add(this._fieldComboBox);
            this.Height = 28;
        }

        /// <summary>Lists the fields and selects the one at selectIndex.</summary>
        public void _addFieldComboBox(string[] fields, int selectIndex)
        {
            // Clearing first makes each call replace the list rather than extend it.
            this._fieldComboBox.Items.Clear();
            this._fieldComboBox.Items.AddRange(fields);
            // An index outside the list, such as -1, leaves no field selected.
            if (selectIndex >= 0 && selectIndex < fields.Length)
            {
                this._fieldComboBox.SelectedIndex = selectIndex;
            }
        }
    }
}
