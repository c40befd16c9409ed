/*
 * Form that paints a vertical gradient behind its content and takes its title from
 * _myGlobal._resource, using ResourceName as the key. The title lookup runs inside OnPaint, and
 * only on the first paint after _myGlobal._language differs from the language last seen, so a
 * language change appears once the form repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace MyLib
{
    public class _myForm : Form
    {
        public _myForm()
        {
            // Double buffering keeps the full-surface gradient fill from flickering on each
            // repaint.
            this.DoubleBuffered = true;
        }
        [CategoryAttribute("_FENBETO"), DescriptionAttribute("Name ใช้ในการหา Resource"), DisplayName("Name ใช้ในการหา Resource")]
        public String ResourceName
        {
            get
            {
                return (_resultFixed);
            }
            set
            {
                _resultFixed = value;
                this.Invalidate();
            }
        }

        [CategoryAttribute("_FENBETO"), DescriptionAttribute("แสดงสีพื้นแบบพิเศษ")]
        public Boolean _colorBackground
        {
            get
            {
                return __colorBackgroundResult;
            }
            set
            {
                __colorBackgroundResult = value;
                this.Invalidate();
            }
        }

        [CategoryAttribute("_FENBETO"), DescriptionAttribute("สีพื้น (เริ่มจาก)")]
        public Color _colorBegin
        {
            get
            {
                return __colorBeginResult;
            }
            set
            {
                __colorBeginResult = value;
                this.Invalidate();
            }
        }

        [CategoryAttribute("_FENBETO"), DescriptionAttribute("สีพื้น (ถึง)")]
        public Color _colorEnd
        {
            get
            {
                return __colorEndResult;
            }
            set
            {
                __colorEndResult = value;
                this.Invalidate();
            }
        }

        Color __colorBeginResult = Color.FromArgb(122, 161, 230);
        Color __colorEndResult = Color.FromArgb(99, 117, 214);
        bool __colorBackgroundResult = true;

        String _resultFixed = "";

        /// <summary>
        /// Starts at _languageEnum.Null so the first paint does the title lookup, unless the global
        /// language is itself Null.
        /// </summary>
        _languageEnum _lastLanguage = _languageEnum.Null;
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_myGlobal._language != _lastLanguage)
            {
                _lastLanguage = _myGlobal._language;
                // An empty or null ResourceName leaves Text untouched, though the new language is
                // still recorded above.
                if (_resultFixed != null && _resultFixed.Length > 0)
                {
                    this.Text = _myGlobal._resource(_resultFixed);
                }
            }
            if (_colorBackground)
            {
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                // The gradient runs from (0,0) to (0,Height): _colorBegin at the top edge,
                // _colorEnd at the bottom, constant across each row.
                LinearGradientBrush _brush = new LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), _colorBegin, _colorEnd);
                Rectangle rec = new Rectangle(0, 0, this.Width, this.Height);
                e.Graphics.FillRectangle(_brush, rec);
                _brush.Dispose();
            }
            // Base OnPaint runs after the fill, so Paint event handlers draw on top of the
            // gradient.
            base.OnPaint(e);
        }
    }
}
