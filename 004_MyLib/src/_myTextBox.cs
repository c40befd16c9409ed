using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MyLib
{
    /// <summary>
    /// Input box of the screens and of the grid editor: a TextBox (the code, _textFirst), an
    /// optional description beside it (_textSecond, _textLast) and an icon button
    /// (_iconNumber 0 = none; a search button otherwise).
    /// </summary>
    public class _myTextBox : UserControl
    {
        public TextBox textBox;
        /// <summary>
        /// The screen label of this box; null for a box that is not on a _myScreen.
        /// </summary>
        public _myLabel _label;
        /// <summary>
        /// Field name of the box.
        /// </summary>
        public string _name = "";

        /// <summary>
        /// The icon button was pressed.
        /// </summary>
        internal event EventHandler _iconClick;
        /// <summary>
        /// The user changed the value and then left the box or pressed Enter.
        /// </summary>
        internal event EventHandler _valueCommitted;

        /// <summary>
        /// Icon button that never takes the focus, so pressing it leaves the text box in edit.
        /// </summary>
        class _iconButton : Button
        {
            public _iconButton()
            {
                this.SetStyle(ControlStyles.Selectable, false);
            }
        }

        Button _button;
        Label _secondLabel;
        int __iconNumber = 0;
        string __textSecond = "";
        string __textLast = "";
        string _valueOnEnter = null;
        bool _committing = false;

        public _myTextBox()
        {
            textBox = new TextBox();
            _button = new _iconButton();
            _button.Paint += new PaintEventHandler(_button_Paint);
            _button.TabStop = false;
            _button.Visible = false;
            _button.Click += new EventHandler(_button_Click);
            _secondLabel = new Label();
            _secondLabel.AutoEllipsis = true;
            _secondLabel.TextAlign = ContentAlignment.MiddleLeft;
            _secondLabel.ForeColor = Color.DarkBlue;
            _secondLabel.Visible = false;
            textBox.Enter += new EventHandler(textBox_Enter);
            textBox.Leave += new EventHandler(textBox_Leave);
            textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
            this.Controls.Add(textBox);
            this.Controls.Add(_secondLabel);
            this.Controls.Add(_button);
            this.Height = textBox.PreferredHeight;
        }

        /// <summary>
        /// 0 no icon; any other number shows the icon button (1 search, ...).
        /// </summary>
        public int _iconNumber
        {
            get { return __iconNumber; }
            set
            {
                __iconNumber = value;
                _button.Visible = value != 0;
                this.PerformLayout();
                this.Invalidate();
            }
        }

        internal virtual string _iconText
        {
            get { return "..."; }
        }

        public string _textFirst
        {
            get { return textBox.Text; }
            set { textBox.Text = value ?? ""; }
        }

        /// <summary>
        /// Description shown beside the code, such as the name of the chosen code.
        /// </summary>
        public string _textSecond
        {
            get { return __textSecond; }
            set { __textSecond = value ?? ""; _showSecond(); }
        }

        /// <summary>
        /// Text shown after the description.
        /// </summary>
        public string _textLast
        {
            get { return __textLast; }
            set { __textLast = value ?? ""; _showSecond(); }
        }

        /// <summary>
        /// Text of the screen label, "" without one.
        /// </summary>
        public string _labelName
        {
            get { return (_label == null) ? "" : _label.Text; }
        }

        public bool IsUpperCase
        {
            get { return textBox.CharacterCasing == CharacterCasing.Upper; }
            set { textBox.CharacterCasing = (value) ? CharacterCasing.Upper : CharacterCasing.Normal; }
        }

        void _showSecond()
        {
            string _text = (__textSecond + " " + __textLast).Trim();
            _secondLabel.Text = _text;
            _secondLabel.Visible = _secondShown;
            this.PerformLayout();
        }

        bool _secondShown
        {
            get { return (__textSecond + __textLast).Trim().Length > 0 && !textBox.Multiline; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Visible reads false until the form is shown, so the layout goes by the settings.
            int _buttonWidth = (__iconNumber != 0) ? Math.Min(22, this.Width / 3) : 0;
            int _width = this.Width - _buttonWidth;
            int _textWidth = (_secondShown) ? Math.Max(40, _width * 2 / 5) : _width;
            int _height = (textBox.Multiline) ? this.Height : textBox.PreferredHeight;
            textBox.SetBounds(0, 0, Math.Max(10, _textWidth), _height);
            _secondLabel.SetBounds(_textWidth + 2, 0, Math.Max(0, _width - _textWidth - 2), textBox.PreferredHeight);
            _button.SetBounds(_width, 0, _buttonWidth, textBox.PreferredHeight);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (!textBox.Focused)
            {
                textBox.Focus();
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            _button.Enabled = this.Enabled;
        }

        /// <summary>
        /// The value compared when deciding whether the user changed it.
        /// </summary>
        internal virtual string _valueText()
        {
            return textBox.Text;
        }

        /// <summary>
        /// Text put in the box while the user edits it.
        /// </summary>
        internal virtual void _beginTyping()
        {
        }

        /// <summary>
        /// Tidies the text after the user leaves the box.
        /// </summary>
        internal virtual void _endTyping()
        {
        }

        void textBox_Enter(object sender, EventArgs e)
        {
            _valueOnEnter = _valueText();
            _beginTyping();
        }

        void textBox_Leave(object sender, EventArgs e)
        {
            _commit();
            _endTyping();
            _valueOnEnter = null;
        }

        void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && !textBox.Multiline)
            {
                _commit();
            }
        }

        /// <summary>
        /// Raises _valueCommitted when the value differs from the one the user started from.
        /// </summary>
        void _commit()
        {
            if (_valueOnEnter == null || _committing)
            {
                return;
            }
            if (!_valueText().Equals(_valueOnEnter))
            {
                _committing = true;
                try
                {
                    if (_valueCommitted != null)
                    {
                        _valueCommitted(this, EventArgs.Empty);
                    }
                }
                finally
                {
                    _committing = false;
                }
                // What the handlers wrote is the new starting point, not a change of the user's.
                _valueOnEnter = (textBox.Focused) ? _valueText() : null;
            }
        }

        /// <summary>
        /// A value set by code while the user is in the box is not a change of the user's.
        /// </summary>
        internal void _valueSetByCode()
        {
            if (_valueOnEnter != null)
            {
                _valueOnEnter = _valueText();
            }
        }

        /// <summary>
        /// Reports a change made through the icon (such as a date picked in the calendar).
        /// </summary>
        internal void _raiseValueCommitted()
        {
            if (_valueOnEnter != null)
            {
                _valueOnEnter = _valueText();
            }
            if (_valueCommitted != null)
            {
                _valueCommitted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Takes the current value as the one the user starts from (after a value set by code).
        /// </summary>
        internal void _acceptValue()
        {
            if (_valueOnEnter != null)
            {
                _valueOnEnter = _valueText();
            }
        }

        internal virtual void _iconPressed()
        {
            if (_iconClick != null)
            {
                _iconClick(this, EventArgs.Empty);
            }
        }

        void _button_Paint(object sender, PaintEventArgs e)
        {
            // The glyph is drawn here: a button this narrow clips its own text.
            TextRenderer.DrawText(e.Graphics, _iconText, this.Font, _button.ClientRectangle, (_button.Enabled) ? SystemColors.ControlText : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }

        void _button_Click(object sender, EventArgs e)
        {
            _iconPressed();
        }
    }

    /// <summary>
    /// Date box: the text is a day/month/year date; the icon opens a calendar.
    /// </summary>
    public class _myDateBox : _myTextBox
    {
        public _myDateBox()
        {
            _iconNumber = 3;
        }

        internal override string _iconText
        {
            get { return "\u25BC"; }
        }

        /// <summary>
        /// The date in the box; DateTime.MinValue when it is empty or not a date.
        /// </summary>
        internal DateTime _dateValue
        {
            get { return _parseDate(textBox.Text); }
            set { textBox.Text = _dateText(value); }
        }

        internal static string _dateText(DateTime value)
        {
            return (value.Year < 1000) ? "" : value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        static readonly string[] _dateFormats = new string[] { "dd/MM/yyyy", "d/M/yyyy", "d/M/yy", "ddMMyyyy", "ddMMyy", "yyyy-MM-dd", "d-M-yyyy", "d.M.yyyy" };

        /// <summary>
        /// Reads a typed date (day/month/year, ddMMyyyy, yyyy-MM-dd, or what the database gives);
        /// DateTime.MinValue when the text is empty or no date.
        /// </summary>
        internal static DateTime _parseDate(string text)
        {
            text = (text ?? "").Trim();
            if (text.Length == 0)
            {
                return new DateTime();
            }
            DateTime _result;
            if (DateTime.TryParseExact(text, _dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out _result))
            {
                return _result.Date;
            }
            try
            {
                return _myGlobal._convertDateFromQuery(text);
            }
            catch (Exception)
            {
                return new DateTime();
            }
        }

        internal override string _valueText()
        {
            return _dateText(_dateValue);
        }

        internal override void _endTyping()
        {
            DateTime _date = _dateValue;
            textBox.Text = _dateText(_date);
        }

        internal override void _iconPressed()
        {
            MonthCalendar _calendar = new MonthCalendar();
            _calendar.MaxSelectionCount = 1;
            DateTime _date = _dateValue;
            if (_date.Year >= 1000)
            {
                _calendar.SetDate(_date);
            }
            ToolStripDropDown _dropDown = new ToolStripDropDown();
            ToolStripControlHost _host = new ToolStripControlHost(_calendar);
            _host.Margin = Padding.Empty;
            _host.Padding = Padding.Empty;
            _dropDown.Padding = Padding.Empty;
            _dropDown.Items.Add(_host);
            _calendar.DateSelected += delegate (object sender, DateRangeEventArgs e)
            {
                _dropDown.Close();
                textBox.Text = _dateText(e.Start);
                _raiseValueCommitted();
                textBox.Focus();
            };
            _dropDown.Show(this, new Point(0, this.Height));
        }
    }

    /// <summary>
    /// Number box: shows its value with _format (grouped) and takes plain numbers while typing.
    /// </summary>
    public class _myNumberBox : _myTextBox
    {
        internal string _format = "#,##0.00";

        public _myNumberBox()
        {
            textBox.TextAlign = HorizontalAlignment.Right;
            textBox.Text = _numberValue.ToString(_format, CultureInfo.InvariantCulture);
        }

        internal decimal _numberValue
        {
            get { return _myGlobal._decimalPhase(textBox.Text.Replace(",", "")); }
            set { textBox.Text = (textBox.Focused) ? value.ToString(CultureInfo.InvariantCulture) : value.ToString(_format, CultureInfo.InvariantCulture); }
        }

        internal override string _valueText()
        {
            return _numberValue.ToString(CultureInfo.InvariantCulture);
        }

        internal override void _beginTyping()
        {
            decimal _value = _numberValue;
            textBox.Text = (_value == 0M) ? "" : _value.ToString(CultureInfo.InvariantCulture);
            textBox.SelectAll();
        }

        internal override void _endTyping()
        {
            textBox.Text = _numberValue.ToString(_format, CultureInfo.InvariantCulture);
        }
    }
}
