using System;
using System.Drawing;
using SMLReport._design;

namespace SMLReport._formReport
{
    /// <summary>Measuring and placing the texts of a designed form.</summary>
    public static class _formPrint
    {
        /// <summary>Size of a text drawn without the font's extra side spacing, in the graphics' units.</summary>
        public static SizeF _getTextSize(string text, Font font, Graphics graphics)
        {
            return graphics.MeasureString(text ?? "", font, PointF.Empty, StringFormat.GenericTypographic);
        }

        /// <summary>
        /// Where a text of size (textWidth, textHeight) starts inside a box of size (width,
        /// height): after the padding on the left, before it on the right, or centred; the top
        /// after the padding.
        /// </summary>
        public static PointF _getPointTextAlingDraw(float width, float height, float textWidth, float textHeight, _textAlign align, int padding)
        {
            float __x = padding;
            if (align == _textAlign.Right)
            {
                __x = width - textWidth - padding;
            }
            else if (align == _textAlign.Center)
            {
                __x = (width - textWidth) / 2f;
            }
            return new PointF(__x, padding);
        }
    }
}
