using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SMLReport._design
{
    /// <summary>Horizontal place of a text or a barcode in its box.</summary>
    public enum _textAlign
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// Barcode symbologies of a form field. The spellings that name the same symbology share a
    /// value (CODE39 and CODE39_28ตัว are Code39, UPC and UPCA_11ตัว are UPC_A, ...).
    /// </summary>
    public enum _barcodeType
    {
        Code39,
        CODE39 = Code39,
        CODE39_28ตัว = Code39,
        Code128,
        CODE128 = Code128,
        CODE128_28ตัว = Code128,
        Code128A,
        UPC_A,
        UPC = UPC_A,
        UPCA_11ตัว = UPC_A,
        EAN13,
        EAN8,
        Standard2of5,
        QRCode
    }

    /// <summary>Where the text of a barcode goes.</summary>
    public enum _barcodeLabelPosition
    {
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomRight
    }

    /// <summary>Kind of a form field: plain text, a number shown with its format, or a barcode.</summary>
    public enum _FieldType
    {
        Text,
        Decimal,
        นัยสำคัญ = Decimal,
        Barcode,
        ฟิลด์บาร์โค๊ด = Barcode
    }

    /// <summary>Text longer than its box: wrapped onto more lines, or cut to the first line (Show, ตัดออก).</summary>
    public enum overFlowType
    {
        Wrap,
        Show,
        ตัดออก = Show
    }

    /// <summary>Label printer settings of a slip (held, not read, by the slip printer).</summary>
    public class _labelConfigClass
    {
    }

    /// <summary>An object of a designed form; position and size in hundredths of an inch.</summary>
    public class _drawObject
    {
        public int X;
        public int Y;
        public int _width;
        public int _height;

        public Rectangle _actualSize
        {
            get { return new Rectangle(this.X, this.Y, this._width, this._height); }
        }
    }

    /// <summary>A fixed text; &amp;tag&amp; parts are filled in when the form prints.</summary>
    public class _drawLabel : _drawObject
    {
        public string _text = "";
        public Font _font = new Font("Tahoma", 9f);
        /// <summary>Extra space after each character.</summary>
        public float _charSpace;
        /// <summary>Width given to each character; 0 keeps the font's own widths.</summary>
        public float _charWidth;
        /// <summary>Space kept free inside the box on each side.</summary>
        public int _padding;
        public overFlowType _overFlow = overFlowType.Wrap;
        public _textAlign _textAlign = _textAlign.Left;

        private static readonly Bitmap _measureBitmap = _newMeasureBitmap();

        private static Bitmap _newMeasureBitmap()
        {
            Bitmap __bitmap = new Bitmap(1, 1);
            __bitmap.SetResolution(100f, 100f);
            return __bitmap;
        }

        /// <summary>Width of a text in hundredths of an inch with the character spacing of a form object.</summary>
        internal static float _textWidth(Graphics graphics, string text, Font font, float charSpace, float charWidth)
        {
            if (text.Length == 0)
            {
                return 0;
            }
            float __width = (charWidth > 0) ? charWidth * text.Length : graphics.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic).Width;
            return __width + charSpace * text.Length;
        }

        /// <summary>Size of a text in hundredths of an inch.</summary>
        internal static SizeF _measure(string text, Font font)
        {
            lock (_measureBitmap)
            {
                using (Graphics __graphics = Graphics.FromImage(_measureBitmap))
                {
                    __graphics.PageUnit = GraphicsUnit.Inch;
                    __graphics.PageScale = 0.01f;
                    return SMLReport._formReport._formPrint._getTextSize(text, font, __graphics);
                }
            }
        }

        /// <summary>
        /// Breaks a text into the lines that fit the width of a box (less its padding), at spaces
        /// where it can and between characters otherwise; line breaks in the text are kept. Gives
        /// at least one line.
        /// </summary>
        public static ArrayList _cutString(string text, Font font, float width, float charSpace, float charWidth, int padding)
        {
            ArrayList __result = new ArrayList();
            float __width = Math.Max(1f, width - 2 * padding);
            lock (_measureBitmap)
            {
                using (Graphics __graphics = Graphics.FromImage(_measureBitmap))
                {
                    __graphics.PageUnit = GraphicsUnit.Inch;
                    __graphics.PageScale = 0.01f;
                    foreach (string __paragraph in (text ?? "").Replace("\r\n", "\n").Split('\n'))
                    {
                        string __rest = __paragraph;
                        while (_textWidth(__graphics, __rest, font, charSpace, charWidth) > __width && __rest.Length > 1)
                        {
                            int __fit = 1;
                            while (__fit < __rest.Length && _textWidth(__graphics, __rest.Substring(0, __fit + 1), font, charSpace, charWidth) <= __width)
                            {
                                __fit++;
                            }
                            int __space = __rest.LastIndexOf(' ', __fit - 1, __fit);
                            int __cut = (__space > 0 && __fit < __rest.Length && __rest[__fit] != ' ') ? __space : __fit;
                            __result.Add(__rest.Substring(0, __cut).TrimEnd());
                            __rest = __rest.Substring(__cut).TrimStart();
                        }
                        __result.Add(__rest);
                    }
                }
            }
            return __result;
        }
    }

    /// <summary>
    /// A data field: its text comes from column _getFieldName of the printed row, or from the
    /// &amp;tag&amp; text in _asField, then its replacement and, for a Decimal, its number format.
    /// </summary>
    public class _drawTextField : _drawLabel
    {
        public string _getFieldName = "";
        public string _asField = "";
        /// <summary>Text replaced in the field's value by _replaceWith (e.g. a separator), none when empty.</summary>
        public string _replaceFind = "";
        public string _replaceWith = "";
        public _FieldType FieldType = _FieldType.Text;
        /// <summary>.NET number format of a Decimal field, e.g. #,##0.00.</summary>
        public string FieldFormat = "";

        public string _getReplaceText(string text)
        {
            return (this._replaceFind.Length == 0) ? text : text.Replace(this._replaceFind, this._replaceWith);
        }
    }

    /// <summary>A picture or barcode field of a form.</summary>
    public class _drawImageField : _drawObject
    {
        public _FieldType FieldType = _FieldType.Barcode;
        public _barcodeType _typeBarcode = _barcodeType.EAN13;
        public bool _showBarcodeLabel = true;
        /// <summary>The field's text (the barcode's value), &amp;tag&amp; parts filled in when printing.</summary>
        public string _text = "";
    }

    /// <summary>The objects of a panel, in drawing order.</summary>
    public class _drawObjectList
    {
        private readonly List<_drawObject> _list = new List<_drawObject>();

        public int _count
        {
            get { return this._list.Count; }
        }

        public _drawObject this[int index]
        {
            get { return this._list[index]; }
        }

        public void Add(_drawObject drawObject)
        {
            this._list.Add(drawObject);
        }
    }

    /// <summary>A panel of a designed form holding its draw objects.</summary>
    public class _drawPanel : Panel
    {
        public _drawObjectList _graphicsList = new _drawObjectList();
    }
}
