// Stand-in for BarcodeLib (Brad Barnhill's barcode image library, not served on NuGet), with what
// 020_BeltaDor's slip printing calls: new Barcode(), IncludeLabel, LabelFont, Alignment,
// LabelPosition, RotateFlipType and Encode(TYPE, data, fore, back, width, height). The bars of
// UPC-A, EAN-13, EAN-8, Code 39 and Code 128 come from ZXing.Net's encoders; Standard
// (industrial) 2 of 5, which ZXing lacks, is encoded here. The image is drawn at whole-pixel
// module widths, placed by Alignment, with the data as a label when IncludeLabel is set.
using System;
using System.Collections.Generic;
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace BarcodeLib
{
    public enum TYPE
    {
        UNSPECIFIED,
        UPCA,
        EAN13,
        EAN8,
        Standard2of5,
        CODE39,
        CODE128
    }

    public enum AlignmentPositions
    {
        CENTER,
        LEFT,
        RIGHT
    }

    public enum LabelPositions
    {
        TOPLEFT,
        TOPCENTER,
        TOPRIGHT,
        BOTTOMLEFT,
        BOTTOMCENTER,
        BOTTOMRIGHT
    }

    public class Barcode
    {
        public bool IncludeLabel { get; set; }
        public Font LabelFont { get; set; }
        public AlignmentPositions Alignment { get; set; }
        public LabelPositions LabelPosition { get; set; }
        public RotateFlipType RotateFlipType { get; set; }

        public Barcode()
        {
            this.LabelFont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            this.Alignment = AlignmentPositions.CENTER;
            this.LabelPosition = LabelPositions.BOTTOMCENTER;
            this.RotateFlipType = RotateFlipType.RotateNoneFlipNone;
        }

        public Image Encode(TYPE iType, string StringToEncode, Color ForeColor, Color BackColor, int Width, int Height)
        {
            bool[] modules;
            switch (iType)
            {
                case TYPE.UPCA:
                    modules = _barcodeModules._zxing(BarcodeFormat.UPC_A, StringToEncode);
                    break;
                case TYPE.EAN13:
                    modules = _barcodeModules._zxing(BarcodeFormat.EAN_13, StringToEncode);
                    break;
                case TYPE.EAN8:
                    modules = _barcodeModules._zxing(BarcodeFormat.EAN_8, StringToEncode);
                    break;
                case TYPE.CODE39:
                    modules = _barcodeModules._zxing(BarcodeFormat.CODE_39, StringToEncode);
                    break;
                case TYPE.CODE128:
                    modules = _barcodeModules._zxing(BarcodeFormat.CODE_128, StringToEncode);
                    break;
                case TYPE.Standard2of5:
                    modules = _barcodeModules._standard2of5(StringToEncode);
                    break;
                default:
                    throw new ArgumentException("Unspecified encoding type.");
            }

            Bitmap image = new Bitmap(Width, Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(BackColor);
                int barTop = 0;
                int barHeight = Height;
                RectangleF labelRect = RectangleF.Empty;
                if (this.IncludeLabel)
                {
                    int labelHeight = this.LabelFont.Height;
                    barHeight = Height - labelHeight;
                    if (this.LabelPosition == LabelPositions.TOPLEFT || this.LabelPosition == LabelPositions.TOPCENTER || this.LabelPosition == LabelPositions.TOPRIGHT)
                    {
                        barTop = labelHeight;
                        labelRect = new RectangleF(0, 0, Width, labelHeight);
                    }
                    else
                    {
                        labelRect = new RectangleF(0, barHeight, Width, labelHeight);
                    }
                }
                _barcodeModules._draw(g, modules, ForeColor, Width, barTop, barHeight, this.Alignment == AlignmentPositions.LEFT ? 0 : this.Alignment == AlignmentPositions.RIGHT ? 2 : 1);
                if (this.IncludeLabel)
                {
                    using (StringFormat format = new StringFormat())
                    using (SolidBrush brush = new SolidBrush(ForeColor))
                    {
                        if (this.LabelPosition == LabelPositions.TOPLEFT || this.LabelPosition == LabelPositions.BOTTOMLEFT)
                        {
                            format.Alignment = StringAlignment.Near;
                        }
                        else if (this.LabelPosition == LabelPositions.TOPRIGHT || this.LabelPosition == LabelPositions.BOTTOMRIGHT)
                        {
                            format.Alignment = StringAlignment.Far;
                        }
                        else
                        {
                            format.Alignment = StringAlignment.Center;
                        }
                        g.DrawString(StringToEncode, this.LabelFont, brush, labelRect, format);
                    }
                }
            }
            image.RotateFlip(this.RotateFlipType);
            return image;
        }
    }

    /// <summary>The bar/space modules of a 1D code and their drawing, shared with BarcoderLib.</summary>
    internal static class _barcodeModules
    {
        /// <summary>The modules of the code with the quiet zones that ZXing's writer puts on each side.</summary>
        public static bool[] _zxing(BarcodeFormat format, string data)
        {
            BitMatrix matrix = new MultiFormatWriter().encode(data, format, 0, 1);
            bool[] modules = new bool[matrix.Width];
            for (int x = 0; x < matrix.Width; x++)
            {
                modules[x] = matrix[x, 0];
            }
            return modules;
        }

        // Narrow/wide bars of each digit; the spaces between bars are narrow.
        private static readonly string[] _digitBars = { "NNWWN", "WNNNW", "NWNNW", "WWNNN", "NNWNW", "WNWNN", "NWWNN", "NNNWW", "WNNWN", "NWNWN" };

        /// <summary>Standard (industrial) 2 of 5: start WWN, five bars a digit, stop WNW; wide = 3 modules; 10 modules of quiet zone a side.</summary>
        public static bool[] _standard2of5(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                throw new ArgumentException("Standard 2 of 5 needs digits.");
            }
            List<bool> modules = new List<bool>(new bool[10]);
            string bars = "WWN";
            foreach (char c in data)
            {
                if (c < '0' || c > '9')
                {
                    throw new ArgumentException("Standard 2 of 5 encodes digits only.");
                }
                bars += _digitBars[c - '0'];
            }
            bars += "WNW";
            foreach (char bar in bars)
            {
                for (int i = 0; i < (bar == 'W' ? 3 : 1); i++)
                {
                    modules.Add(true);
                }
                modules.Add(false);
            }
            modules.AddRange(new bool[9]);
            return modules.ToArray();
        }

        /// <summary>Draws the modules at the widest whole-pixel width that fits; align 0 left, 1 centre, 2 right.</summary>
        public static void _draw(Graphics g, bool[] modules, Color foreColor, int width, int top, int height, int align)
        {
            int moduleWidth = width / modules.Length;
            if (moduleWidth < 1 || height < 1)
            {
                throw new ArgumentException("Image size specified not large enough to draw the barcode.");
            }
            int barsWidth = moduleWidth * modules.Length;
            int left = align == 0 ? 0 : align == 2 ? width - barsWidth : (width - barsWidth) / 2;
            using (SolidBrush brush = new SolidBrush(foreColor))
            {
                for (int i = 0; i < modules.Length; i++)
                {
                    if (modules[i])
                    {
                        g.FillRectangle(brush, left + i * moduleWidth, top, moduleWidth, height);
                    }
                }
            }
        }
    }
}
