/*
 * Panel that paints its own background as a vertical gradient from BeginColor to EndColor, with an
 * optional picture pinned to the lower-right corner, and can turn Enter into a move to the next
 * control. Each property setter invalidates so a change shows at once; double buffering and
 * ResizeRedraw repaint the whole gradient on resize instead of only the newly exposed strip.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MyLib
{
    /// <summary>
    /// Panel painted with a vertical gradient from BeginColor to EndColor, with CornerPicture in
    /// its lower right corner.
    /// </summary>
    public class _myPanel : Panel
    {
        Color __beginColor = Color.White;
        Color __endColor = Color.White;
        Image __cornerPicture = null;

        /// <summary>
        /// When on, Enter moves the focus to the next control like Tab.
        /// </summary>
        public bool _switchTabAuto = false;

        public _myPanel()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        public Color BeginColor
        {
            get { return __beginColor; }
            set { __beginColor = value; this.Invalidate(); }
        }

        public Color EndColor
        {
            get { return __endColor; }
            set { __endColor = value; this.Invalidate(); }
        }

        public Image CornerPicture
        {
            get { return __cornerPicture; }
            set { __cornerPicture = value; this.Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // LinearGradientBrush throws on a rectangle with zero width or height, so a collapsed
            // panel paints nothing.
            if (this.Width <= 0 || this.Height <= 0)
            {
                return;
            }
            using (LinearGradientBrush _brush = new LinearGradientBrush(this.ClientRectangle, __beginColor, __endColor, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(_brush, this.ClientRectangle);
            }
            if (__cornerPicture != null)
            {
                // The picture keeps its own size, with its right and bottom edges on the client
                // area's: a 400x300 panel with a 64x48 picture draws it at (336, 252).
                e.Graphics.DrawImage(__cornerPicture, this.ClientSize.Width - __cornerPicture.Width, this.ClientSize.Height - __cornerPicture.Height, __cornerPicture.Width, __cornerPicture.Height);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (_switchTabAuto && keyData == Keys.Enter)
            {
                Control _active = (this.FindForm() == null) ? null : this.FindForm().ActiveControl;
                // Descends through nested containers such as user controls to the control that
                // actually holds the focus.
                while (_active is ContainerControl && ((ContainerControl)_active).ActiveControl != null)
                {
                    _active = ((ContainerControl)_active).ActiveControl;
                }
                // Buttons keep Enter for clicking and multi-line boxes keep it for new lines, so
                // for them the key goes on to base.
                if (_active != null && !(_active is Button) && !(_active is TextBoxBase && ((TextBoxBase)_active).Multiline))
                {
                    // Moves forward over tab-stop controls, nested ones included, wrapping at the
                    // end; returning true stops further handling of the key.
                    this.SelectNextControl(_active, true, true, true, true);
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
