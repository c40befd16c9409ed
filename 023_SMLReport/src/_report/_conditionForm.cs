using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MyLib;

namespace SMLReport._report
{
    /// <summary>
    /// Condition dialog of a report: a title (_label) over a condition screen (_screen) that the
    /// report's subclass fills with its boxes, and the process and close buttons. Process closes
    /// it with DialogResult.OK. The search button of a text box opens the search that
    /// _getSearchName gives for that box.
    /// </summary>
    public class _conditionForm : Form
    {
        public Label _label;
        public _myScreen _screen;
        private Button _buttonProcess;
        private Button _buttonClose;
        private FlowLayoutPanel _buttonPanel;

        public _conditionForm()
        {
            this.Font = _myGlobal._myFont;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;

            this._label = new Label();
            this._label.Dock = DockStyle.Top;
            this._label.Height = 36;
            this._label.TextAlign = ContentAlignment.MiddleCenter;
            this._label.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);

            this._screen = new _myScreen();
            this._screen.Dock = DockStyle.Fill;
            this._screen.AutoScroll = true;
            this._screen._textBoxSearch += new TextBoxSearchHandler(this._screen__textBoxSearch);

            this._buttonProcess = new Button();
            this._buttonProcess.Text = _myGlobal._resource("ประมวลผล");
            this._buttonProcess.AutoSize = true;
            this._buttonProcess.Click += (s, e) =>
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            };
            this._buttonClose = new Button();
            this._buttonClose.Text = _myGlobal._resource("ปิด");
            this._buttonClose.AutoSize = true;
            this._buttonClose.DialogResult = DialogResult.Cancel;
            this._buttonPanel = new FlowLayoutPanel();
            this._buttonPanel.Dock = DockStyle.Bottom;
            this._buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            this._buttonPanel.Height = 40;
            this._buttonPanel.Controls.Add(this._buttonClose);
            this._buttonPanel.Controls.Add(this._buttonProcess);
            this.AcceptButton = this._buttonProcess;
            this.CancelButton = this._buttonClose;

            this.Controls.Add(this._screen);
            this.Controls.Add(this._buttonPanel);
            this.Controls.Add(this._label);
            this.ClientSize = new Size(640, 360);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Fits the dialog to the boxes that the subclass added.
            Size __screen = this._screen.GetPreferredSize(new Size(this.ClientSize.Width, 0));
            int __width = Math.Max(this.ClientSize.Width, __screen.Width + 20);
            int __height = this._label.Height + this._buttonPanel.Height + __screen.Height + 20;
            Rectangle __area = Screen.FromControl(this).WorkingArea;
            this.ClientSize = new Size(Math.Min(__width, __area.Width - 40), Math.Min(Math.Max(__height, 160), __area.Height - 60));
        }

        /// <summary>
        /// The search of a text box: [search screen name, table, extra condition, ...]; an empty
        /// list means the box has no search.
        /// </summary>
        protected virtual ArrayList _getSearchName(string code, string textboxName)
        {
            return new ArrayList();
        }

        void _screen__textBoxSearch(object sender)
        {
            _myTextBox __box = sender as _myTextBox;
            if (__box == null)
            {
                return;
            }
            ArrayList __search = this._getSearchName(__box._name, __box._name);
            if (__search != null && __search.Count > 0 && __search[0] != null && __search[0].ToString().Length > 0)
            {
                // The screen opens the search it holds for the box right after this event.
                string __extraWhere = (__search.Count > 2 && __search[2] != null) ? __search[2].ToString() : "";
                this._screen._setTextboxSearchSceen(__box._name, __search[0].ToString(), __extraWhere);
            }
        }

        /// <summary>
        /// The conditions as the user entered them, for the report header: "label value" of each
        /// box with a value, in screen order (dates as dd/MM/yyyy, a combo box by its text, a
        /// ticked check box by its text).
        /// </summary>
        public string getConditionText()
        {
            List<Control> __controls = new List<Control>();
            foreach (Control __control in this._screen.Controls)
            {
                __controls.Add(__control);
            }
            __controls.Sort((a, b) => (a.Top != b.Top) ? a.Top.CompareTo(b.Top) : a.Left.CompareTo(b.Left));
            List<string> __result = new List<string>();
            foreach (Control __control in __controls)
            {
                _myLabel __label = __control as _myLabel;
                if (__label != null && __label._field_name != null && __label._field_name.Length > 0)
                {
                    string __value = this._valueText(__label._field_name);
                    if (__value.Length > 0)
                    {
                        __result.Add((this._screen._getLabelName(__label._field_name) + " " + __value).Trim());
                    }
                    continue;
                }
                CheckBox __check = __control as CheckBox;
                if (__check != null && __check.Checked)
                {
                    __result.Add(__check.Text);
                }
            }
            return string.Join(" ", __result.ToArray());
        }

        private string _valueText(string fieldName)
        {
            Control __control = this._screen._getControl(fieldName);
            if (__control is _myDateBox)
            {
                DateTime __date = this._screen._getDataDate(fieldName);
                return (__date.Year < 1000) ? "" : __date.ToString("dd/MM/yyyy");
            }
            if (__control is _myNumberBox)
            {
                return this._screen._getDataNumber(fieldName).ToString("#,##0.##");
            }
            if (__control is ComboBox)
            {
                return ((ComboBox)__control).Text;
            }
            return this._screen._getDataStr(fieldName).Trim();
        }
    }
}
