/*
 * Loads a designed form from the form_design table when constructed, turning its form_xml into a
 * _drawPaper with one _drawPanel of label, field and image objects, then prints or previews
 * PageCount pages of it. Each page is drawn in hundredths of an inch. Before a text or a barcode
 * value is drawn, it passes through GetDataVariableEvent with the zero-based page index, so a
 * handler can give each page its own values. A field's text then goes through its replace rule
 * and, for a Decimal field with a format, number formatting. A barcode value that can't be encoded
 * is drawn as plain text in its box.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Linq;
using SMLReport._design;

namespace SMLReport._formReport
{
    /// <summary>
    /// Prints a designed label form (table form_design, column form_xml) a given number of pages:
    /// before drawing, each text of the form goes through GetDataVariableEvent with the page
    /// index, so a caller fills its &amp;tag&amp; parts with the values of that page.
    /// </summary>
    /// <remarks>
    /// form_xml: &lt;form width="..." height="..."&gt; (hundredths of an inch) holding
    /// &lt;label&gt;, &lt;field&gt; and &lt;image&gt; elements with x, y, width, height, and for texts
    /// font, size, bold, align (Left/Center/Right), overflow (Wrap/Show), padding, charSpace,
    /// charWidth; a field adds name (data column), type (Text/Decimal), format, replace and with; an
    /// image adds barcode (a _barcodeType name) and showLabel. The element's text is its text.
    /// </remarks>
    public class _formDesignLabelPrint
    {
        /// <summary>
        /// A handler gets the object's designed text and the zero-based page index, and its return
        /// value is drawn in place of that text.
        /// </summary>
        public delegate string GetDataVariable(string text, int page);

        public event GetDataVariable GetDataVariableEvent;
        /// <summary>
        /// Below 1, Print returns without printing or previewing anything; each further page calls
        /// the handler again with the next index.
        /// </summary>
        public int PageCount = 1;

        /// <summary>The form as loaded; null when no form has the code.</summary>
        internal _drawPaper _paper;
        /// <summary>Print controller to use instead of the printer's own (the tests keep the sheets).</summary>
        internal PrintController _printController;
        private readonly string _formCode;
        private readonly string _printerName;

        public _formDesignLabelPrint(string formCode, string printerName)
        {
            // Null arguments become empty strings, so Print can test _printerName.Length and use
            // _formCode as document and paper name without null checks.
            this._formCode = formCode ?? "";
            this._printerName = printerName ?? "";
            // The form is read once, here; an unknown code leaves _paper null, which Print reports
            // with a message, while malformed form_xml throws from XElement.Parse during
            // construction.
            this._paper = _loadForm(this._formCode);
        }

        /// <summary>Reads the form with the code from the program's database.</summary>
        internal static _drawPaper _loadForm(string formCode)
        {
            DataSet __result = MyLib._queryParameter._query(MyLib._myGlobal._databaseName, "select form_xml from form_design where code = ?", formCode);
            // Only the first column of the first row is read; no row, or a value that isn't a
            // string such as DBNull, gives null and so no form.
            string __xml = (__result.Tables.Count > 0 && __result.Tables[0].Rows.Count > 0) ? __result.Tables[0].Rows[0][0] as string : null;
            return (__xml == null) ? null : _readForm(__xml);
        }

        private static int _int(XElement element, string name, int defaultValue)
        {
            XAttribute __attribute = element.Attribute(name);
            int __value;
            // Parsed with the invariant culture, so "12" or "-3" read the same on any locale; a
            // missing or non-integer attribute such as "12.5" gives the default.
            return (__attribute != null && int.TryParse(__attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out __value)) ? __value : defaultValue;
        }

        private static float _float(XElement element, string name, float defaultValue)
        {
            XAttribute __attribute = element.Attribute(name);
            float __value;
            // The decimal point is always '.', so size="8.5" reads as 8.5 even where the locale
            // writes a comma.
            return (__attribute != null && float.TryParse(__attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out __value)) ? __value : defaultValue;
        }

        private static string _string(XElement element, string name)
        {
            XAttribute __attribute = element.Attribute(name);
            return (__attribute == null) ? "" : __attribute.Value;
        }

        private static T _enum<T>(XElement element, string name, T defaultValue) where T : struct
        {
            T __value;
            // Case-insensitive, so align="center" matches _textAlign.Center; a missing attribute
            // passes "" to Enum.TryParse, which fails, so the default is used.
            return Enum.TryParse(_string(element, name), true, out __value) ? __value : defaultValue;
        }

        private static void _readLabel(XElement element, _drawLabel label)
        {
            // XElement.Value joins all text inside the element; &tag& parts stay in it until the
            // page is drawn.
            label._text = element.Value;
            // Defaults are Tahoma, 9 point, regular; bold only when the attribute is exactly 1.
            label._font = new Font(_string(element, "font").Length > 0 ? _string(element, "font") : "Tahoma", _float(element, "size", 9f), _int(element, "bold", 0) == 1 ? FontStyle.Bold : FontStyle.Regular);
            label._textAlign = _enum(element, "align", _textAlign.Left);
            label._overFlow = _enum(element, "overflow", overFlowType.Wrap);
            label._padding = _int(element, "padding", 0);
            label._charSpace = _float(element, "charSpace", 0f);
            label._charWidth = _float(element, "charWidth", 0f);
        }

        /// <summary>The form of a form_xml text: one _drawPanel holding its objects.</summary>
        internal static _drawPaper _readForm(string xml)
        {
            XElement __form = XElement.Parse(xml);
            _drawPaper __paper = new _drawPaper();
            // Without these root attributes the paper is 400 by 200 hundredths of an inch, that is
            // 4 by 2 inches.
            __paper._myPageSetup._getPageWidthHOI = _int(__form, "width", 400);
            __paper._myPageSetup._getPageHeightHOI = _int(__form, "height", 200);
            _drawPanel __panel = new _drawPanel();
            // Children of the root are read in document order, which is also the order they are
            // drawn; any element other than label, field or image reaches the default case and is
            // skipped.
            foreach (XElement __element in __form.Elements())
            {
                _drawObject __object;
                switch (__element.Name.LocalName)
                {
                    case "label":
                        _drawLabel __label = new _drawLabel();
                        _readLabel(__element, __label);
                        __object = __label;
                        break;
                    case "field":
                        _drawTextField __field = new _drawTextField();
                        _readLabel(__element, __field);
                        // A field keeps its designed text in _asField as well as in _text;
                        // _drawPage reads only _text.
                        __field._asField = __field._text;
                        __field._getFieldName = _string(__element, "name");
                        __field.FieldType = _enum(__element, "type", _FieldType.Text);
                        __field.FieldFormat = _string(__element, "format");
                        __field._replaceFind = _string(__element, "replace");
                        __field._replaceWith = _string(__element, "with");
                        __object = __field;
                        break;
                    case "image":
                        _drawImageField __image = new _drawImageField();
                        __image._text = __element.Value;
                        __image._typeBarcode = _enum(__element, "barcode", _barcodeType.Code128);
                        __image._showBarcodeLabel = _int(__element, "showLabel", 1) == 1;
                        __object = __image;
                        break;
                    default:
                        continue;
                }
                // Every kept object gets position (0, 0) and size 100 by 20 unless the element
                // gives them.
                __object.X = _int(__element, "x", 0);
                __object.Y = _int(__element, "y", 0);
                __object._width = _int(__element, "width", 100);
                __object._height = _int(__element, "height", 20);
                __panel._graphicsList.Add(__object);
            }
            // _readForm adds just this one panel, so _drawPage's loop over the paper's controls
            // finds it.
            __paper.Controls.Add(__panel);
            return __paper;
        }

        private string _variable(string text, int page)
        {
            // With no handler the designed text is drawn as it stands, tags included, and null
            // becomes an empty string.
            return (this.GetDataVariableEvent != null) ? this.GetDataVariableEvent(text, page) : (text ?? "");
        }

        /// <summary>Prints PageCount pages of the form on the printer named, or shows them in a preview.</summary>
        public void Print(bool preview)
        {
            if (this._paper == null)
            {
                MessageBox.Show(MyLib._myGlobal._resource("ไม่พบแบบฟอร์ม") + " " + this._formCode);
                return;
            }
            using (PrintDocument __document = new PrintDocument())
            {
                // An empty name leaves PrintDocument on its default printer.
                if (this._printerName.Length > 0)
                {
                    __document.PrinterSettings.PrinterName = this._printerName;
                }
                __document.DocumentName = this._formCode;
                // PaperSize takes hundredths of an inch, the unit of the form, so its width and
                // height pass straight through; the form code serves as the paper size name.
                __document.DefaultPageSettings.PaperSize = new PaperSize(this._formCode, this._paper._myPageSetup._getPageWidthHOI, this._paper._myPageSetup._getPageHeightHOI);
                __document.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                int __page = 0;
                // The counter is reset at every print run, so printing from the preview dialog
                // after previewing starts again at page 0.
                __document.BeginPrint += (s, e) => __page = 0;
                __document.PrintPage += (s, e) =>
                {
                    // Printer graphics start at the printable area, HardMarginX/Y hundredths of an
                    // inch in from the edge; shifting back by that puts form coordinates at the
                    // paper edge. A preview controller already starts at the corner, so no shift.
                    float __left = (__document.PrintController is PreviewPrintController) ? 0 : -e.PageSettings.HardMarginX;
                    float __top = (__document.PrintController is PreviewPrintController) ? 0 : -e.PageSettings.HardMarginY;
                    this._drawPage(e.Graphics, __page, __left, __top);
                    __page++;
                    // Example: PageCount 3 draws pages 0, 1 and 2; after the third, __page is 3
                    // and HasMorePages turns false.
                    e.HasMorePages = __page < this.PageCount;
                };
                // Checked after the handlers are attached but before any printing, so zero or a
                // negative count produces no output.
                if (this.PageCount < 1)
                {
                    return;
                }
                // A controller set here replaces the default one; if it is a
                // PreviewPrintController, the hard-margin shift is skipped as well.
                if (this._printController != null)
                {
                    __document.PrintController = this._printController;
                }
                if (preview)
                {
                    using (PrintPreviewDialog __dialog = new PrintPreviewDialog())
                    {
                        __dialog.Document = __document;
                        __dialog.ShowDialog();
                    }
                }
                else
                {
                    __document.Print();
                }
            }
        }

        /// <summary>Draws one page of the form, in hundredths of an inch from (left, top).</summary>
        private void _drawPage(Graphics graphics, int page, float left, float top)
        {
            graphics.PageUnit = GraphicsUnit.Pixel;
            // One drawing unit becomes one hundredth of an inch: at 600 dpi the scale is 6, so
            // x=100 lands 600 pixels, one inch, from the origin. The translation comes after the
            // scale, so left and top are in hundredths too.
            graphics.ScaleTransform(graphics.DpiX / 100f, graphics.DpiY / 100f);
            graphics.TranslateTransform(left, top);
            // A point-sized font is already converted to pixels by the dpi, and the scale
            // transform would enlarge it again; 100/dpi cancels that. At 600 dpi, 9 pt becomes 1.5
            // pt, 12.5 pixels, then 75 after the transform, which is 9/72 inch.
            float __fontScale = 100f / graphics.DpiY;
            foreach (Control __control in this._paper.Controls)
            {
                _drawPanel __panel = __control as _drawPanel;
                if (__panel == null)
                {
                    continue;
                }
                for (int __index = 0; __index < __panel._graphicsList._count; __index++)
                {
                    _drawObject __object = __panel._graphicsList[__index];
                    // _drawTextField is a _drawLabel, so fields take this branch too and get the
                    // field steps below.
                    if (__object is _drawLabel)
                    {
                        _drawLabel __label = (_drawLabel)__object;
                        string __text = this._variable(__label._text, page);
                        _drawTextField __field = __object as _drawTextField;
                        if (__field != null)
                        {
                            __text = __field._getReplaceText(__text);
                            // Only a Decimal field with both a format and a non-empty text is
                            // reformatted, from the value _myGlobal._decimalPhase gives for the
                            // text; an empty value stays empty.
                            if (__field.FieldType == _FieldType.Decimal && __field.FieldFormat.Length > 0 && __text.Length > 0)
                            {
                                __text = MyLib._myGlobal._decimalPhase(__text).ToString(__field.FieldFormat);
                            }
                        }
                        this._drawText(graphics, __label, __text, __fontScale);
                    }
                    else if (__object is _drawImageField)
                    {
                        _drawImageField __image = (_drawImageField)__object;
                        // A barcode's value goes through the same handler as texts, with the same
                        // page index.
                        this._drawBarcode(graphics, __image, this._variable(__image._text, page), __fontScale);
                    }
                }
            }
        }

        private void _drawText(Graphics graphics, _drawLabel label, string text, float fontScale)
        {
            // Lines come from _drawLabel._cutString given the label's width, character spacing,
            // character width and padding.
            ArrayList __lines = _drawLabel._cutString(text, label._font, label._width, label._charSpace, label._charWidth, label._padding);
            // Show keeps only the first line; Wrap draws every line, each below the last, and
            // nothing in this method stops at the label's height.
            if (label._overFlow == overFlowType.Show && __lines.Count > 1)
            {
                __lines.RemoveRange(1, __lines.Count - 1);
            }
            using (Font __font = new Font(label._font.FontFamily, label._font.SizeInPoints * fontScale, label._font.Style, GraphicsUnit.Point))
            {
                float __y = label.Y;
                foreach (string __line in __lines)
                {
                    // Each line is measured with the label's design font, not the scaled one; an
                    // empty line is measured as a space so it still has a height and moves the
                    // next line down.
                    SizeF __size = _drawLabel._measure(__line.Length == 0 ? " " : __line, label._font);
                    // Example: Right align, width 100, line width 40, padding 2 gives x 58 and y 2
                    // within the label; Center ignores the padding for x.
                    PointF __point = _formPrint._getPointTextAlingDraw(label._width, label._height, __size.Width, __size.Height, label._textAlign, label._padding);
                    graphics.DrawString(__line, __font, Brushes.Black, label.X + __point.X, __y + __point.Y, StringFormat.GenericTypographic);
                    __y += __size.Height;
                }
            }
        }

        private void _drawBarcode(Graphics graphics, _drawImageField image, string value, float fontScale)
        {
            ZXing.BarcodeFormat __format;
            // Code128 and any type without its own case use CODE_128.
            switch (image._typeBarcode)
            {
                case _barcodeType.Code39:
                    __format = ZXing.BarcodeFormat.CODE_39;
                    break;
                case _barcodeType.UPC_A:
                    __format = ZXing.BarcodeFormat.UPC_A;
                    break;
                case _barcodeType.EAN13:
                    __format = ZXing.BarcodeFormat.EAN_13;
                    break;
                case _barcodeType.EAN8:
                    __format = ZXing.BarcodeFormat.EAN_8;
                    break;
                case _barcodeType.QRCode:
                    __format = ZXing.BarcodeFormat.QR_CODE;
                    break;
                default:
                    __format = ZXing.BarcodeFormat.CODE_128;
                    break;
            }
            Rectangle __box = image._actualSize;
            try
            {
                ZXing.BarcodeWriter __writer = new ZXing.BarcodeWriter();
                __writer.Format = __format;
                // The bitmap is made at the box's width and height, at least 1 each so an empty
                // box never gives a zero size, with no quiet margin. PureBarcode drops the printed
                // text when showLabel is off.
                __writer.Options = new ZXing.Common.EncodingOptions { Width = Math.Max(1, __box.Width), Height = Math.Max(1, __box.Height), Margin = 0, PureBarcode = !image._showBarcodeLabel };
                using (Bitmap __bitmap = __writer.Write(value ?? ""))
                {
                    // DrawImage stretches the bitmap over the box, whose numbers are taken in the
                    // page's hundredth-of-an-inch units.
                    graphics.DrawImage(__bitmap, __box);
                }
            }
            catch (Exception)
            {
                // A value the symbology can't hold is printed as text.
                using (Font __font = new Font("Tahoma", 8f * fontScale))
                {
                    // The rectangle form of DrawString wraps the text inside the box, with the
                    // same font scaling as labels.
                    graphics.DrawString(value ?? "", __font, Brushes.Black, __box);
                }
            }
        }
    }
}
