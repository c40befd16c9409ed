/*
 * Draws one page of the view's page list on a scrolling panel at its real size, on a white sheet
 * that is the printable area plus a margin on every side. OnPaint places the sheet, turns its
 * pixel origin into hundredths of an inch and hands it to _drawPage. _drawPage raises the
 * before-draw event, then sets a transform so that one world unit is a hundredth of an inch. It
 * then draws the page either from the engine's positions or stacked top down. Fonts are recreated
 * smaller by the transform's own factor and cached only for that one draw. _pageCurrent is
 * switched to the page being drawn and put back afterward.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SMLReport._report
{
    /// <summary>
    /// Handlers get the page object itself before it is painted, so what they change in it is what
    /// gets drawn.
    /// </summary>
    public delegate void BeforePaperDrawReportEventHandler(_pageListType page);

    /// <summary>
    /// The sheet of paper on screen: draws page _pageCurrent of its view's _pageList at full size,
    /// scrolled inside the control. The same drawing serves the printer.
    /// </summary>
    public class _paperView : Panel
    {
        /// <summary>Raised before a page is drawn (on screen or on the printer); _pageCurrent is that page.</summary>
        public event BeforePaperDrawReportEventHandler _beforePaperDrawReportArgs;
        /// <summary>
        /// Zero-based index of the page shown. During _drawPage it holds the page being drawn, so
        /// event handlers can read it.
        /// </summary>
        public int _pageCurrent;
        /// <summary>
        /// A page count that wins when it is larger than the pages built. It feeds both the total
        /// in the page number display and the page total placeholder.
        /// </summary>
        public int _pageMax;
        /// <summary>Style of the lines of rows and objects.</summary>
        public DashStyle _reportLineStyle = DashStyle.Solid;
        /// <summary>Height of a text line in percent of the font's line height.</summary>
        public float _lineSpaceing = 100f;
        /// <summary>Draw a line under the last row of the last page.</summary>
        public bool _showLineLastPage = true;
        /// <summary>Draw a line under the last row of every page but the last.</summary>
        public bool _bottomLineAllPage = true;

        /// <summary>
        /// Source of the page list, the printable size, the standard font and the page number
        /// display.
        /// </summary>
        private readonly _view _view;
        /// <summary>
        /// Created on the first read of _graphicSystem and freed in Dispose.
        /// </summary>
        private Bitmap _measureBitmap;
        private Graphics _measureGraphics;
        /// <summary>
        /// Gap in hundredths of an inch between the sheet's edge and the printable area, on each
        /// side.
        /// </summary>
        private const float _margin = 20f;
        /// <summary>
        /// Set to 100 / DpiY at the start of each draw.
        /// </summary>
        private float _fontScale = 1f;
        /// <summary>
        /// Fonts made for the current draw, keyed by the font they were made from. They are all
        /// disposed when the page is finished.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<Font, Font> _scaledFonts = new System.Collections.Generic.Dictionary<Font, Font>();

        public _paperView(_view view)
        {
            this._view = view;
            // Lets the sheet scroll when it is larger than the panel. AutoScrollMinSize is set in
            // _updateScrollSize.
            this.AutoScroll = true;
            this.BackColor = Color.DarkGray;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        /// <summary>A graphics in hundredths of an inch for measuring text.</summary>
        public Graphics _graphicSystem
        {
            get
            {
                if (this._measureGraphics == null)
                {
                    this._measureBitmap = new Bitmap(10, 10);
                    // At 100 dpi, with the Inch unit at scale 0.01, one unit is one hundredth of
                    // an inch. This matches the positions and sizes stored on the page objects.
                    this._measureBitmap.SetResolution(100f, 100f);
                    this._measureGraphics = Graphics.FromImage(this._measureBitmap);
                    this._measureGraphics.PageUnit = GraphicsUnit.Inch;
                    this._measureGraphics.PageScale = 0.01f;
                }
                return this._measureGraphics;
            }
        }

        internal void _showPage(int page)
        {
            int __count = this._view._pageList.Count;
            // Clamps the request into range. For example, page 7 of 5 pages shows index 4. With no
            // pages, Min gives -1 and Max lifts it to 0.
            this._pageCurrent = Math.Max(0, Math.Min(page, __count - 1));
            this._updateScrollSize();
            this.Invalidate();
            // Shows the one-based page number, or 0 when there are no pages, against the larger of
            // the built count and _pageMax.
            this._view._showPageNumber(__count == 0 ? 0 : this._pageCurrent + 1, Math.Max(__count, this._pageMax));
        }

        private SizeF _paperSizePixel(Graphics graphics)
        {
            SizeF __area = this._view._printableSize();
            // Converts from hundredths of an inch to device pixels. For example, a printable width
            // of 800 at 96 dpi gives (800 + 40) * 0.96 = 806.4 pixels.
            return new SizeF((__area.Width + 2 * _margin) * graphics.DpiX / 100f, (__area.Height + 2 * _margin) * graphics.DpiY / 100f);
        }

        private void _updateScrollSize()
        {
            using (Graphics __graphics = this.CreateGraphics())
            {
                SizeF __size = this._paperSizePixel(__graphics);
                // The extra 20 pixels cover the 10-pixel offset OnPaint leaves before the sheet
                // and the same space after it.
                this.AutoScrollMinSize = new Size((int)__size.Width + 20, (int)__size.Height + 20);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this._view._pageList.Count == 0)
            {
                return;
            }
            Graphics __graphics = e.Graphics;
            SizeF __paper = this._paperSizePixel(__graphics);
            // AutoScrollPosition is zero or negative, so scrolling moves the sheet up and left.
            float __left = 10 + this.AutoScrollPosition.X;
            float __top = 10 + this.AutoScrollPosition.Y;
            __graphics.FillRectangle(Brushes.White, __left, __top, __paper.Width, __paper.Height);
            __graphics.DrawRectangle(Pens.Black, __left, __top, __paper.Width, __paper.Height);
            // Turns the sheet's pixel corner back into hundredths of an inch and adds the margin.
            // For example, 10 pixels at 96 dpi gives 10.42 + 20 = 30.42.
            this._drawPage(__graphics, this._pageCurrent, (__left * 100f / __graphics.DpiX) + _margin, (__top * 100f / __graphics.DpiY) + _margin);
        }

        /// <summary>
        /// Draws page <paramref name="pageIndex"/> with the top left of the printable area at
        /// (left, top), in hundredths of an inch.
        /// </summary>
        internal void _drawPage(Graphics graphics, int pageIndex, float left, float top)
        {
            if (pageIndex < 0 || pageIndex >= this._view._pageList.Count)
            {
                return;
            }
            _pageListType __page = (_pageListType)this._view._pageList[pageIndex];
            // The old value is kept so the finally block can put it back.
            int __pageCurrent = this._pageCurrent;
            this._pageCurrent = pageIndex;
            if (this._beforePaperDrawReportArgs != null)
            {
                this._beforePaperDrawReportArgs(__page);
            }
            // Saves the unit and transform so the changes below do not reach the caller. The
            // finally block restores them even if drawing throws.
            GraphicsState __state = graphics.Save();
            try
            {
                // Hundredths of an inch as world units. Fonts are sized down by the same factor
                // that the transform scales them up, so text keeps the size it was measured at.
                graphics.PageUnit = GraphicsUnit.Pixel;
                // ScaleTransform comes first and TranslateTransform is prepended to it, so left
                // and top are taken in hundredths of an inch, not pixels.
                graphics.ScaleTransform(graphics.DpiX / 100f, graphics.DpiY / 100f);
                graphics.TranslateTransform(left, top);
                // At 96 dpi the transform shrinks by 0.96, so a 10 point font is recreated at
                // about 10.42 points. It then lands at its measured size of 10/72 inch.
                this._fontScale = 100f / graphics.DpiY;
                                // Used for the page total placeholder and to decide whether this
                                // is the last page.
                                int __pageCount = Math.Max(this._view._pageList.Count, this._pageMax);
                if (__page._positioned)
                {
                    this._drawPositioned(graphics, __page, pageIndex, __pageCount);
                }
                else
                {
                    this._drawFlow(graphics, __page, pageIndex, __pageCount);
                }
            }
            finally
            {
                graphics.Restore(__state);
                // The scaled fonts hold this draw's _fontScale, which can differ on the next
                // graphics, such as a printer. They are therefore dropped after every page.
                foreach (Font __font in this._scaledFonts.Values)
                {
                    __font.Dispose();
                }
                this._scaledFonts.Clear();
                // On screen the page shown stays the current one; the printer moves it back.
                this._pageCurrent = __pageCurrent;
            }
        }

        private static string _pageText(string text, int pageIndex, int pageCount)
        {
            // For example, "Page &page_number& of &page_total&" at index 2 of 5 pages becomes
            // "Page 3 of 5". Null text becomes empty.
            return (text ?? "").Replace(_reportValueDefault._pageNumber, (pageIndex + 1).ToString()).Replace(_reportValueDefault._pageTotal, pageCount.ToString());
        }

        private static StringFormat _format(_cellAlign align, bool wrap)
        {
            StringFormat __format = new StringFormat();
            // Right maps to Far and Center to Center. Left and Default both fall to Near.
            __format.Alignment = (align == _cellAlign.Right) ? StringAlignment.Far : (align == _cellAlign.Center) ? StringAlignment.Center : StringAlignment.Near;
            __format.LineAlignment = StringAlignment.Near;
            if (!wrap)
            {
                // Without wrapping the text stays on one line and is cut at a character where the
                // box ends.
                __format.FormatFlags = StringFormatFlags.NoWrap;
                __format.Trimming = StringTrimming.Character;
            }
            return __format;
        }

        private Pen _pen(Color color, bool lineStyle)
        {
            // With lineStyle false the pen keeps the solid style, whatever _reportLineStyle is.
            Pen __pen = new Pen(color, 1f);
            if (lineStyle)
            {
                __pen.DashStyle = this._reportLineStyle;
            }
            return __pen;
        }

        private void _drawBorder(Graphics graphics, Pen pen, RectangleF rect, _columnBorder border)
        {
            // Each edge flag is tested on its own, so a combined value such as TopBottom draws
            // both lines.
            if ((border & _columnBorder.Top) != 0)
            {
                graphics.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Top);
            }
            if ((border & _columnBorder.Bottom) != 0)
            {
                graphics.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
            }
            if ((border & _columnBorder.Left) != 0)
            {
                graphics.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom);
            }
            if ((border & _columnBorder.Right) != 0)
            {
                graphics.DrawLine(pen, rect.Right, rect.Top, rect.Right, rect.Bottom);
            }
            if ((border & _columnBorder.Circle) != 0 && rect.Width > 4 && rect.Height > 4)
            {
                // The corner arcs use a square of side min(height, 20). For example, a row 15 tall
                // gets 15, and a row 40 tall gets 20. Rects of 4 or less in either direction get
                // no rounded frame.
                float __radius = Math.Min(rect.Height, 20f);
                using (GraphicsPath __path = new GraphicsPath())
                {
                    __path.AddArc(rect.Left, rect.Top, __radius, __radius, 180, 90);
                    __path.AddArc(rect.Right - __radius, rect.Top, __radius, __radius, 270, 90);
                    __path.AddArc(rect.Right - __radius, rect.Bottom - __radius, __radius, __radius, 0, 90);
                    __path.AddArc(rect.Left, rect.Bottom - __radius, __radius, __radius, 90, 90);
                    __path.CloseFigure();
                    graphics.DrawPath(pen, __path);
                }
            }
        }

        private void _drawText(Graphics graphics, string text, Font font, Color color, RectangleF rect, _cellAlign align, bool wrap, bool underline)
        {
            // Empty text or a box with no width draws nothing.
            if (string.IsNullOrEmpty(text) || rect.Width <= 0)
            {
                return;
            }
            using (StringFormat __format = _format(align, wrap))
            using (SolidBrush __brush = new SolidBrush(color))
            {
                // An underlined copy is built, scaled and disposed right after this one string. It
                // is not cached in _scaledFonts.
                if (underline && !font.Underline)
                {
                    using (Font __font = new Font(font, font.Style | FontStyle.Underline))
                    using (Font __scaled = new Font(__font.FontFamily, __font.SizeInPoints * this._fontScale, __font.Style, GraphicsUnit.Point))
                    {
                        graphics.DrawString(text, __scaled, __brush, rect, __format);
                    }
                }
                else
                {
                    graphics.DrawString(text, this._scaledFont(font), __brush, rect, __format);
                }
            }
        }

        private Font _scaledFont(Font font)
        {
            Font __result;
            // The first use of a font in a draw creates its scaled copy, and later uses reuse it
            // until _drawPage clears the cache.
            if (!this._scaledFonts.TryGetValue(font, out __result))
            {
                __result = new Font(font.FontFamily, font.SizeInPoints * this._fontScale, font.Style, GraphicsUnit.Point);
                this._scaledFonts[font] = __result;
            }
            return __result;
        }

        private void _drawPositioned(Graphics graphics, _pageListType page, int pageIndex, int pageCount)
        {
            // Space in hundredths of an inch kept between a cell's edges and its text.
            const float __pad = 2f;
            // Stays -1 when the page has no data row, which turns off the bottom line.
            float __lastRowBottom = -1;
            // Widest object on the page, which sets the length of the bottom line.
            float __width = 0;
            foreach (object __item in page._objectList)
            {
                _objectListType __object = (_objectListType)__item;
                RectangleF __objectRect = new RectangleF(__object._position.X, __object._position.Y, __object._size.Width, __object._size.Height);
                __width = Math.Max(__width, __objectRect.Width);
                using (Pen __pen = this._pen(Color.Black, true))
                {
                    foreach (object __column in __object._columnList)
                    {
                        _columnDataListType __data = __column as _columnDataListType;
                        if (__data != null)
                        {
                            RectangleF __cellRect = new RectangleF(__objectRect.X + __data._x, __objectRect.Y, __data._width, __objectRect.Height);
                            // Table objects frame every cell, whatever border the cell itself has.
                            _columnBorder __border = (__object._type == _objectType.Table) ? _columnBorder.All : __data._border;
                            this._drawBorder(graphics, __pen, __cellRect, __border);
                            // For example, a cell 100 wide with indent 10 starts its text 12 in
                            // and gives it a width of 86. The width never goes below 0.
                            RectangleF __textRect = new RectangleF(__cellRect.X + __pad + __data._indent, __cellRect.Y + 1, Math.Max(0, __cellRect.Width - 2 * __pad - __data._indent), __cellRect.Height);
                            // Data cells wrap unless _fit is set. Cells of the underline type draw
                            // underlined.
                            this._drawText(graphics, _pageText(__data._text, pageIndex, pageCount), __data._font ?? this._view._fontStandard, __data._color, __textRect, __data._align, !__data._fit, __data._type == _cellType.underline);
                            continue;
                        }
                        _columnListType __col = __column as _columnListType;
                        if (__col == null)
                        {
                            continue;
                        }
                        // Column offsets are relative to the object's corner, and each column runs
                        // the object's full height.
                        RectangleF __columnRect = new RectangleF(__objectRect.X + __col._position.X, __objectRect.Y + __col._position.Y, __col._width, __objectRect.Height);
                        _columnBorder __columnBorder = (__object._type == _objectType.Table) ? _columnBorder.All : __col._border;
                        this._drawBorder(graphics, __pen, __columnRect, __columnBorder);
                        foreach (_cellListType __cell in __col._cellList)
                        {
                            // The text box is at least as tall as the cell's measured size;
                            // otherwise it reaches down to the object's bottom.
                            RectangleF __textRect = new RectangleF(__objectRect.X + __cell._position.X + __pad, __objectRect.Y + __cell._position.Y, Math.Max(0, __cell._width - 2 * __pad), Math.Max(__cell._size.Height, __objectRect.Bottom - (__objectRect.Y + __cell._position.Y)));
                            // Fixed cells never wrap, and Default alignment is drawn as Left.
                            this._drawText(graphics, _pageText(__cell._text, pageIndex, pageCount), __cell._font ?? this._view._fontStandard, Color.Black, __textRect, __cell._alignCell == _cellAlign.Default ? _cellAlign.Left : __cell._alignCell, false, __cell._type == _cellType.underline);
                        }
                    }
                    // The object's own border is drawn after its columns, on top of their lines.
                    this._drawBorder(graphics, __pen, __objectRect, __object._border);
                }
                // An object counts as a data row when its first column is a data cell. The lowest
                // such bottom becomes the line's y.
                if (__object._columnList.Count > 0 && __object._columnList[0] is _columnDataListType)
                {
                    __lastRowBottom = Math.Max(__lastRowBottom, __objectRect.Bottom);
                }
            }
            bool __lastPage = pageIndex == pageCount - 1;
            // Needs the page's own flag, at least one data row, and the flag for the last page or
            // for the other pages.
            if (page._drawFooterLineBottomPage && __lastRowBottom >= 0 && (__lastPage ? this._showLineLastPage : this._bottomLineAllPage))
            {
                using (Pen __pen = this._pen(Color.Black, false))
                {
                    graphics.DrawLine(__pen, 0, __lastRowBottom, __width, __lastRowBottom);
                }
            }
        }

        /// <summary>
        /// A page built by its caller: the objects are drawn top down in list order, each column at
        /// its own x and width, each as tall as its row.
        /// </summary>
        private void _drawFlow(Graphics graphics, _pageListType page, int pageIndex, int pageCount)
        {
            // Running top of the next object, from the top of the printable area.
            float __y = 0;
            using (Pen __pen = this._pen(Color.Black, false))
            {
                foreach (object __item in page._objectList)
                {
                    _objectListType __object = (_objectListType)__item;
                    // A row is as tall as the largest of its own height and its columns' heights.
                    float __height = __object._size.Height;
                    foreach (object __column in __object._columnList)
                    {
                        _columnListType __col = __column as _columnListType;
                        if (__col != null)
                        {
                            __height = Math.Max(__height, __col._height);
                        }
                    }
                    if (__height <= 0)
                    {
                        // Only when no height was set are the cells measured, at their own widths.
                        __height = __object.calcHeight(this._graphicSystem);
                    }
                    foreach (object __column in __object._columnList)
                    {
                        _columnListType __col = __column as _columnListType;
                        if (__col == null)
                        {
                            continue;
                        }
                        if (__col._border != _columnBorder.None)
                        {
                            // A flow page draws column borders in each column's own color, not
                            // with the report's dash style.
                            using (Pen __borderPen = new Pen(__col._borderColor, 1f))
                            {
                                this._drawBorder(graphics, __borderPen, new RectangleF(__col._position.X, __y, __col._width, __height), __col._border);
                            }
                        }
                        foreach (_cellListType __cell in __col._cellList)
                        {
                            // A cell with no width of its own takes its column's width.
                            float __cellWidth = (__cell._width > 0) ? __cell._width : __col._width;
                            // The cell's font wins, then the column heading font, then the view's
                            // standard font.
                            Font __font = __cell._font ?? __col._columnHeadFont ?? this._view._fontStandard;
                            this._drawText(graphics, _pageText(__cell._text, pageIndex, pageCount), __font, Color.Black, new RectangleF(__cell._position.X, __y, __cellWidth, __height), __cell._alignCell == _cellAlign.Default ? _cellAlign.Left : __cell._alignCell, true, false);
                        }
                    }
                    // Objects stack with no gap between them.
                    __y += __height;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._measureGraphics != null)
                {
                    this._measureGraphics.Dispose();
                    this._measureBitmap.Dispose();
                    // Clearing the field lets a later read of _graphicSystem build a new bitmap
                    // and graphics.
                    this._measureGraphics = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
