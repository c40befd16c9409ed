/*
 * Provides two input screens for statement report conditions. _statementConditionPeriodScreen is a
 * grid of twelve from/to date pairs named from_p0 to to_p11. _statementConditionScreen collects a
 * title, a description, a condition type chosen by three radio buttons, twelve date pairs named
 * from_p1 to to_p12 and a report font. Construction and every radio change run
 * conditionTypeChanged to enable only the date boxes the chosen type uses, and LoadDocSetting
 * fills the screen from a _financialDoc.
 */
using System;
using System.Windows.Forms;

namespace VELRETEC.StatementDesign
{
    public class _statementConditionPeriodScreen : MyLib._myScreen
    {
        public _statementConditionPeriodScreen()
            : base()
        {
            this._maxColumn = 2;

            for (int i = 0; i < 12; i++)
            {
                _addDateBox(i, 0, 1, 1, "from_p" + i.ToString(), 1, true, false, true, "จากวันที่");
                _addDateBox(i, 1, 1, 1, "to_p" + i.ToString(), 1, true, false, true, "ถึงวันที่");
            }
        }
    }

    public class _statementConditionScreen : MyLib._myScreen
    {
        public string _titleText = "title";
        public string _descriptionText = "description";
        public string _conditionTypeText = "condition_type";

        public string _fromDateText = "from_p";
        public string _toDateText = "to_p";

        public string _reportFontText = "font";

        public _statementConditionScreen()
            : base()
        {
            this._maxColumn = 2;

            int row = 0;

            // row++ puts the title and description on rows 0 and 1, and a blank row follows before
            // the condition group.
            _addTextBox(row++, 0, 1, 1, this._titleText, 2, 10, 0, true, false, false, true, false, "ชื่องบการเงิน");
            _addTextBox(row++, 0, 2, 1, this._descriptionText, 2, 10, 0, true, false, false, true, false, "รายละเอียด");

            row = row + 1;

            // The three radios are given 0, 1 and 2, the values that conditionTypeChanged switches
            // on.
            MyLib._myGroupBox gbConditionType = _addGroupBox(row, 0, 1, 3, 2, this._conditionTypeText, true, "เงื่อนไขการกำหนดข้อมูล");

            MyLib._myRadioButton condition1 = _addRadioButtonOnGroupBox(0, 0, gbConditionType, "at_date", 0, true, "ถึงวันที่");
            MyLib._myRadioButton condition2 = _addRadioButtonOnGroupBox(0, 1, gbConditionType, "from_to_date", 1, false, "จากวันที่-ถึงวันที่");
            MyLib._myRadioButton condition3 = _addRadioButtonOnGroupBox(0, 2, gbConditionType, "date_period", 2, false, "หลายช่วงวันที่");

            row = row + 2;

            // Pairs are numbered from 1 to match the names used by conditionTypeChanged and
            // LoadDocSetting.
            for (int i = 0; i < 12; i++)
            {
                _addDateBox(row, 0, 1, 1, this._fromDateText + (i + 1).ToString(), 1, true, false, true, "(P" + (i+1).ToString() + ") ช่วงที่ " + (i+1).ToString() + " จากวันที่");
                _addDateBox(row, 1, 1, 1, this._toDateText + (i + 1).ToString(), 1, true, false, true, "ถึงวันที่");
                row++;
            }

            row = row + 1;

            _addTextBox(row++, 0, 1, 1, this._reportFontText, 1, 10, 1, true, false, false, true, false, "Font");
            ((MyLib._myTextBox)this._getControl(this._reportFontText)).IsUpperCase = false;

            _afterClear += new MyLib.AfterClearHandler(_statementConditionScreen__afterClear);

            condition1.CheckedChanged += new EventHandler(Radio_CheckedChanged);
            condition2.CheckedChanged += new EventHandler(Radio_CheckedChanged);
            condition3.CheckedChanged += new EventHandler(Radio_CheckedChanged);

            this._textBoxSearch += new MyLib.TextBoxSearchHandler(_statementConditionScreen__textBoxSearch);

            // Sets the initial enabled state to match the condition type already on the screen.
            conditionTypeChanged();
        }

        /// <summary>
        /// Only the font box reacts; the chosen font is stored as text through the Font type
        /// converter, the same conversion used on clear and on load.
        /// </summary>
        private void _statementConditionScreen__textBoxSearch(object sender)
        {
            if (((MyLib._myTextBox)sender)._name.Equals(this._reportFontText))
            {
                FontDialog fontDialog = new FontDialog();
                if (fontDialog.ShowDialog() == DialogResult.OK)
                {
                    var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
                    string fontStr = converter.ConvertToString(fontDialog.Font);

                    this._setDataStr(this._reportFontText, fontStr);
                }
            }
        }

        private void Radio_CheckedChanged(object sender, EventArgs e)
        {
            conditionTypeChanged();
        }

        /// <summary>
        /// After a clear, the condition type returns to 0 and the font box gets a default 16-point
        /// font.
        /// </summary>
        private void _statementConditionScreen__afterClear(object sender)
        {
            this._setDataStr(this._conditionTypeText, "0");

            var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
            string fontStr = converter.ConvertToString(new System.Drawing.Font("Angsana New", 16));

            this._setDataStr(this._reportFontText, fontStr);
        }

        /// <summary>
        /// "1" enables from_p1 and to_p1, and "2" enables all twelve pairs. Any other value,
        /// including "0", enables only to_p1. Pairs 2 to 12 are disabled in both cases other than
        /// "2".
        /// </summary>
        private void conditionTypeChanged()
        {
            string value = this._getDataStr(this._conditionTypeText);

            switch (value)
            {
                default:
                    this._enabedControl(this._fromDateText + "1", false);
                    this._enabedControl(this._toDateText + "1", true);

                    for (int i = 2; i <= 12; i++)
                    {
                        this._enabedControl(this._fromDateText + i.ToString(), false);
                        this._enabedControl(this._toDateText + i.ToString(), false);
                    }
                    break;
                case "1":
                    this._enabedControl(this._fromDateText + "1", true);
                    this._enabedControl(this._toDateText + "1", true);

                    for (int i = 2; i <= 12; i++)
                    {
                        this._enabedControl(this._fromDateText + i.ToString(), false);
                        this._enabedControl(this._toDateText + i.ToString(), false);
                    }
                    break;
                case "2":
                    for (int i = 1; i <= 12; i++)
                    {
                        this._enabedControl(this._fromDateText + i.ToString(), true);
                        this._enabedControl(this._toDateText + i.ToString(), true);
                    }
                    break;
            }

            this.Invalidate();
        }

        /// <summary>
        /// The font box is set only when fontName is not null. Conditions map in order to pairs 1,
        /// 2 and so on, and a from or to date with year 1901 or earlier is skipped, leaving that
        /// box as it was.
        /// </summary>
        public void LoadDocSetting(_financialDoc doc)
        {
            this._setDataStr(this._titleText, doc.title);

            this._setDataStr(this._descriptionText, doc.description);

            this._setGroupbox(this._conditionTypeText, doc.conditionMode.ToString());

            if (doc.fontName != null)
            {
                System.Drawing.Font reportFont = new System.Drawing.Font(doc.fontName, doc.fontSize);
                var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
                string fontStr = converter.ConvertToString(reportFont);

                this._setDataStr(this._reportFontText, fontStr);
            }

            int i = 0;
            foreach (StatementCondition con in doc.conditions)
            {
                i++;

                DateTime fromDate = MyLib._myGlobal._convertDateFromQuery(con.fromDate);
                DateTime toDate = MyLib._myGlobal._convertDateFromQuery(con.toDate);

                if (fromDate.Year > 1901)
                {
                    this._setDataDate(this._fromDateText + i.ToString(), fromDate);
                }

                if (toDate.Year > 1901)
                {
                    this._setDataDate(this._toDateText + i.ToString(), toDate);
                }
            }
        }
    }
}
