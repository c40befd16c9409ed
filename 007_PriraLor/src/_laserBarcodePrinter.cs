/*
 * Shared base for label printers: it keeps the printer settings and resolution, the label
 * configuration, the form design and a lookup table for use by derived classes. It gives them a
 * text measurement graphics and placeholder filling for label text. Both print entry points are
 * virtual and empty here, so calling them on this class does nothing. getTagNameString reads
 * _labelConfig, so that field must be assigned before any tag is filled.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

using SMLReport._design;
using SMLReport._formReport;
using System.Data;

namespace PriraLor
{
    public class _laserBarcodePrinter
    {
        protected PrinterSettings setting;
        /// <summary>
        /// Taken from the horizontal printer resolution; it stays 0 when the parameterless
        /// constructor is used.
        /// </summary>
        protected int dpi; //point per inch

        protected _barcodePrintFormtObj _labelConfig;
        protected _drawPaper _formPaperStruct;
        /// <summary>
        /// Optional per-barcode data, looked up by its barcode column; assigned through the
        /// write-only BarcodeTable property.
        /// </summary>
        protected DataTable _barcodeTable;

        public bool isPrint { set { _isPrint = value; } }
        public DataTable BarcodeTable
        {
            set { _barcodeTable = value; }
        }
        /// <summary>
        /// Starts true; when false, derived printers fall back to the base sending path instead of
        /// raw output.
        /// </summary>
        protected bool _isPrint = true;

        public _laserBarcodePrinter()
        {
        }

        /// <summary>
        /// The settings must not be null, since their resolution is read at once.
        /// </summary>
        public _laserBarcodePrinter(PrinterSettings printerSetting)
        {
            setting = printerSetting;
            dpi = setting.DefaultPageSettings.PrinterResolution.X;            
        }

        public virtual void print(_barcodePrintFormtObj barcodePrintConfig, String printerName, List<_barCodeDetail> barcodes)
        {
        }
        public virtual void printForm(_barcodePrintFormtObj barcodePrintConfig, String printerName, List<_barCodeDetail> barcodes, _drawPaper paperStruct)
        {

        }

        /// <summary>
        /// A graphics that measures text as the printer does, in hundredths of an inch: the
        /// printer's measurement graphics, or where the platform cannot make one (Mono's printing
        /// has none) a bitmap graphics at the printer's resolution.
        /// </summary>
        protected System.Drawing.Graphics _measurementGraphics()
        {
            try
            {
                return setting.CreateMeasurementGraphics();
            }
            catch (NotImplementedException)
            {
                System.Drawing.Bitmap __bitmap = new System.Drawing.Bitmap(1, 1);
                // The fallback bitmap gets at least 100 dpi, so a zero or low resolution still
                // gives a usable measuring surface.
                __bitmap.SetResolution(Math.Max(dpi, 100), Math.Max(dpi, 100));
                System.Drawing.Graphics __graphics = System.Drawing.Graphics.FromImage(__bitmap);
                __graphics.PageUnit = System.Drawing.GraphicsUnit.Inch;
                __graphics.PageScale = 0.01f;
                return __graphics;
            }
        }

        /// <summary>
        /// The placeholders are replaced one after another, so a tag may appear any number of
        /// times. Prices use group separators and two decimals, for example 1234.5 becomes
        /// "1,234.50". Both company tags take the same configured name. A null field value removes
        /// its tag, as String.Replace does with a null replacement.
        /// </summary>
        protected String getTagNameString(String tag, _barCodeDetail barcode)
        {
            return tag.Replace("&item_code&", barcode._itemCode)
                .Replace("&item_name&", barcode._name)
                .Replace("&barcode&", barcode._barCode)
                .Replace("&price&", barcode._price.ToString("#,##0.00"))
                .Replace("&member_price&", barcode._member_price.ToString("#,##0.00"))
                .Replace("&unit_code&", barcode._unitCode)
                .Replace("&ltd_name&", _labelConfig._companyName)
                .Replace("&unit_name&", barcode._unitName)
                .Replace("&barcode_ltd_name&", _labelConfig._companyName)
                ;
        }

        


    }
}
