using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;

namespace MyLib
{
    /// <summary>
    /// A slip drawn on a white canvas (_g on _bitmap, _width wide) and sent to a receipt printer
    /// as raw ESC/POS: the drawn part (_height, set by the caller after drawing) as a raster
    /// image, or raw bytes as they are. The printer is reached by name through the print spooler
    /// (MyLib._rawPrinterSpool).
    /// </summary>
    public class _printRaw
    {
        public Bitmap _bitmap;
        public Graphics _g;
        public float _width;
        /// <summary>Height of the drawn part; what is printed or saved.</summary>
        public float _height;

        /// <summary>A canvas tall enough for a long slip.</summary>
        public _printRaw(int width) : this(width, 9600)
        {
        }

        public _printRaw(int width, int height)
        {
            width = Math.Max(8, width);
            height = Math.Max(1, height);
            _bitmap = new Bitmap(width, height);
            _g = Graphics.FromImage(_bitmap);
            _g.Clear(Color.White);
            // Thermal printers print black or nothing: text without grey edges stays sharp.
            _g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            _g.SmoothingMode = SmoothingMode.None;
            _width = width;
            _height = height;
        }

        /// <summary>
        /// The drawn part as an ESC/POS raster image (GS v 0): bytes per row, rows, then the rows,
        /// 8 pixels a byte from the left, a set bit for a dark pixel.
        /// </summary>
        public byte[] _getDataBytes()
        {
            int _pixelWidth = Math.Min(_bitmap.Width, (int)Math.Ceiling(_width));
            int _rows = Math.Max(0, Math.Min(_bitmap.Height, (int)Math.Ceiling(_height)));
            int _rowBytes = (_pixelWidth + 7) / 8;
            byte[] _result = new byte[8 + _rowBytes * _rows];
            _result[0] = 0x1D;
            _result[1] = 0x76;
            _result[2] = 0x30;
            _result[3] = 0x00;
            _result[4] = (byte)(_rowBytes & 0xFF);
            _result[5] = (byte)((_rowBytes >> 8) & 0xFF);
            _result[6] = (byte)(_rows & 0xFF);
            _result[7] = (byte)((_rows >> 8) & 0xFF);
            for (int _y = 0; _y < _rows; _y++)
            {
                for (int _x = 0; _x < _pixelWidth; _x++)
                {
                    Color _pixel = _bitmap.GetPixel(_x, _y);
                    // Dark: below half brightness (a transparent pixel counts as paper).
                    if (_pixel.A >= 128 && (_pixel.R * 299 + _pixel.G * 587 + _pixel.B * 114) < 128000)
                    {
                        _result[8 + _y * _rowBytes + _x / 8] |= (byte)(0x80 >> (_x % 8));
                    }
                }
            }
            return _result;
        }

        /// <summary>Prints the drawn part: printer reset, the raster image, a line feed.</summary>
        public void _print(string printerName)
        {
            byte[] _raster = _getDataBytes();
            byte[] _document = new byte[_raster.Length + 3];
            _document[0] = 0x1B;
            _document[1] = 0x40;
            Array.Copy(_raster, 0, _document, 2, _raster.Length);
            _document[_document.Length - 1] = 0x0A;
            _print(printerName, _document);
        }

        /// <summary>Sends bytes as they are (printer commands such as the paper cut).</summary>
        public void _print(string printerName, byte[] raw)
        {
            if (!_rawPrinterSpool._sendBytes(printerName, raw ?? new byte[0]))
            {
                throw new IOException("printer " + printerName + " cannot be reached");
            }
        }

        public void _dispose()
        {
            _g.Dispose();
            _bitmap.Dispose();
        }
    }
}
