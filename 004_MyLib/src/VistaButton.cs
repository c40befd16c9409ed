/*
 * Paints a button as a rounded, vertically shaded shape, with an optional image scaled to fit the
 * height and the text centred to its right. The properties and mouse handlers only store state and
 * call Invalidate, and OnPaint reads that state on each paint. Hover, focus and Enabled choose the
 * colours. When `_drawNewMethod` is set, or either side of the control is under 4 pixels, the base
 * Button painting is used instead.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MyLib
{
    /// <summary>
    /// Button drawn with a glossy gradient, its image (myImage) on the left of ButtonText. With
    /// _drawNewMethod on it paints as a plain button instead.
    /// </summary>
    public class VistaButton : Button
    {
        Image __myImage = null;
        string __buttonText = null;
        bool __drawNewMethod = false;
        /// <summary>
        /// Set on mouse enter and cleared on mouse leave; it picks the light-blue gradient instead
        /// of the grey one.
        /// </summary>
        bool _hover = false;

        public VistaButton()
        {
            this.DoubleBuffered = true;
        }

        /// <summary>The text drawn on the button (the designers set Text apart); Text until set.</summary>
        public string ButtonText
        {
            get { return __buttonText ?? this.Text; }
            set { __buttonText = value; this.Invalidate(); }
        }

        public Image myImage
        {
            get { return __myImage; }
            set { __myImage = value; this.Invalidate(); }
        }

        public bool _drawNewMethod
        {
            get { return __drawNewMethod; }
            set { __drawNewMethod = value; this.Invalidate(); }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _hover = true;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _hover = false;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (__drawNewMethod || this.Width < 4 || this.Height < 4)
            {
                base.OnPaint(e);
                return;
            }
            Graphics _g = e.Graphics;
            _g.SmoothingMode = SmoothingMode.AntiAlias;
            if (this.Parent != null)
            {
                // Clearing first fills the corners outside the rounded path with the parent's
                // colour; a Transparent parent colour falls back to the Control colour.
                _g.Clear(this.Parent.BackColor == Color.Transparent ? SystemColors.Control : this.Parent.BackColor);
            }
            // One pixel is taken off the width and height so the outline drawn along Right and
            // Bottom stays inside the control.
            Rectangle _rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            using (GraphicsPath _path = new GraphicsPath())
            {
                // The radius is 6 but at most half the rectangle height, so a 10-pixel-high button
                // (rectangle height 9) gets radius 4 and the arcs do not overlap.
                int _radius = Math.Min(6, _rect.Height / 2);
                _path.AddArc(_rect.X, _rect.Y, _radius * 2, _radius * 2, 180, 90);
                _path.AddArc(_rect.Right - _radius * 2, _rect.Y, _radius * 2, _radius * 2, 270, 90);
                _path.AddArc(_rect.Right - _radius * 2, _rect.Bottom - _radius * 2, _radius * 2, _radius * 2, 0, 90);
                _path.AddArc(_rect.X, _rect.Bottom - _radius * 2, _radius * 2, _radius * 2, 90, 90);
                _path.CloseFigure();
                Color _top = (this.Enabled) ? ((_hover) ? Color.FromArgb(232, 244, 253) : Color.FromArgb(250, 250, 250)) : SystemColors.Control;
                Color _bottom = (this.Enabled) ? ((_hover) ? Color.FromArgb(170, 214, 245) : Color.FromArgb(214, 222, 232)) : SystemColors.Control;
                using (LinearGradientBrush _brush = new LinearGradientBrush(_rect, _top, _bottom, LinearGradientMode.Vertical))
                {
                    _g.FillPath(_brush, _path);
                }
                using (Pen _pen = new Pen((this.Focused) ? Color.FromArgb(60, 127, 177) : Color.FromArgb(112, 112, 112)))
                {
                    _g.DrawPath(_pen, _path);
                }
            }
            int _textLeft = 4;
            if (__myImage != null)
            {
                // The image is scaled to at most the control height less 6, with its width kept in
                // proportion: a 32x16 image in a 20-pixel button gets height 14 and width 32*14/16
                // = 28.
                int _imageHeight = Math.Min(__myImage.Height, this.Height - 6);
                // A zero-height image gets width 0 instead of dividing by zero.
                int _imageWidth = (__myImage.Height == 0) ? 0 : __myImage.Width * _imageHeight / __myImage.Height;
                _g.DrawImage(__myImage, new Rectangle(4, (this.Height - _imageHeight) / 2, _imageWidth, _imageHeight));
                // The text starts 4 pixels after the image; in the example above that is 8+28 =
                // 36.
                _textLeft = 8 + _imageWidth;
            }
            // The text box stops 4 pixels before the right edge, long text ends in an ellipsis,
            // and a disabled button draws its text in GrayText.
            TextRenderer.DrawText(_g, this.ButtonText, this.Font, new Rectangle(_textLeft, 0, this.Width - _textLeft - 4, this.Height), (this.Enabled) ? this.ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
