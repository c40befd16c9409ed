/*
 * Lays out price labels for a TSC label printer and sends them through TSCLIB_DLL. print resolves
 * the printer settings and resolution and computes the label size. It then calls printBarcode for
 * each barcode, which builds a fresh LabelBarcodeDocument with one set of draw objects per label
 * column and passes it to _sendPrinter with a copy count. Column objects come from either a fixed
 * name/barcode/price layout or the configured form design. Positions are kept in millimetres and
 * turned into printer dots by calcMMToPoint, after design coordinates in hundredths of an inch
 * pass through hoi2mm.
 */
using BarcoderLib;
using MyLib;
using _formReport = SMLReport._formReport;
using SMLReport._design;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PriraLor
{
    public class tscBarcodePrint : _laserBarcodePrinter
    {
        /// <summary>
        /// Dots per millimetre for printers below 300 dpi; 8 dots/mm is roughly 203 dpi.
        /// </summary>
        private const float pointRatio1 = 8.0f;
        /// <summary>
        /// Dots per millimetre for printers of 300 dpi and up.
        /// </summary>
        private const float pointRatio2 = 12.0f;
        /// <summary>
        /// Rebuilt by printBarcode for every barcode, so it holds only the label currently being
        /// sent.
        /// </summary>
        private LabelBarcodeDocument barcodeDocument;

        /// <summary>
        /// Set by print and read by printBarcode when it hands the document to _sendPrinter.
        /// </summary>
        private string printerName="";
        public tscBarcodePrint(PrinterSettings printerSetting) : base(printerSetting)
        {
        }
        /// <summary>
        /// With this constructor print builds the printer settings from the printer name whenever
        /// setting is null.
        /// </summary>
        public tscBarcodePrint()
        {
        }

        /// <summary>
        /// Prints every barcode in the list as its own print job. Printer settings and dpi are
        /// resolved here only when setting is null, so settings given to the constructor are kept
        /// as they are.
        /// </summary>
        public override void print(_barcodePrintFormtObj barcodePrintConfig, string printerName, List<_barCodeDetail> barcodes)
        {
            this._labelConfig = barcodePrintConfig;
            this.printerName = printerName;
            if (setting == null)
            {
                setting = new PrinterSettings();
                try
                {
                    setting.PrinterName = printerName;
                }
                catch (NullReferenceException)
                {
                    // Mono throws here for a printer that isn't installed; IsValid below says so.
                }
                // An unknown printer name ends the call without printing anything and without an
                // error.
                if (setting.IsValid == false)
                    return;

                dpi = setting.DefaultPageSettings.PrinterResolution.X;
            }
            // The label size is computed once and shared by all barcodes, because it depends only
            // on the configuration.
            Size labelsize = getLabelSzie();
            foreach (_barCodeDetail barcode in barcodes)
            {
                // One printed row holds _column labels, so the copy count is the stamp count
                // divided by the columns, rounded up: 5 stamps on 3 columns gives ceil(1.67) = 2
                // copies, and 0 stamps gives 0. _column must be positive, since the count is also
                // used as the column loop bound.
                var rowPrint = Convert.ToInt32(Math.Ceiling((float)barcode._stampCount / (float)barcodePrintConfig._column));
                printBarcode(barcode, labelsize, rowPrint);
            }
        }

        /// <summary>
        /// Sends one row of labels as a single TSC job. When _isPrint is false the draw objects are
        /// only written to the console, which makes this a dry run with no port access. The TSC
        /// calls follow a fixed order: open the port, set media and direction, clear the buffer,
        /// draw, print, then close.
        /// </summary>
        protected virtual void _sendPrinter(string printerName, LabelBarcodeDocument barcodeDocument)
        {
            if (this._isPrint)
            {
                //open port
                TSCLIB_DLL.openport(printerName);
                // Custom paper sizes are configured in centimetres, but setup is given millimetres
                // through convertCMtoMM, so 5.0 cm becomes "50".
                if (barcodeDocument.LabelConfig._customPaperSize == true)
                {
                    //Setup the media size and sensor type info
                    TSCLIB_DLL.setup(this.convertCMtoMM(barcodeDocument.LabelConfig._customPaperWidth.ToString()).ToString(), this.convertCMtoMM(barcodeDocument.LabelConfig._customPaperHeight.ToString()).ToString(), "4", "8", "0", "0", "0");
                }

                //Set the print direction
                TSCLIB_DLL.sendcommand("DIRECTION 1");
                //clear image buffer
                TSCLIB_DLL.clearbuffer();
            }

            // Objects are drawn in the order the column builders added them, column by column from
            // left to right.
            foreach (_barcodeDrawObject printObject in barcodeDocument)
            {
                if (this._isPrint == false)
                {
                    Console.WriteLine(printObject.ToString());
                    continue;
                }
                switch (printObject.Type)
                {
                    case LabelPrintObjectEnum.Text:
                        var fontStyle = 0;
                        // Only the style name "bold", in any letter case, selects TSC font style
                        // 2; anything else, including null, draws regular text.
                        if (printObject.FontStyle != null && printObject.FontStyle.ToLower().CompareTo("bold") == 0)
                        {
                            fontStyle = 2;
                        }
                        //draw text
                        TSCLIB_DLL.windowsfont(Convert.ToInt32(printObject.X), Convert.ToInt32(printObject.Y), Convert.ToInt32(printObject.Height), 0, fontStyle, 0, printObject.FontName, printObject.Content);
                        break;
                    // The fifth argument turns the human-readable text under the bars on or off
                    // according to showBarcodeText.
                    case LabelPrintObjectEnum.Barcode:
                        //draw barcode
                        TSCLIB_DLL.barcode(printObject.X.ToString(), printObject.Y.ToString(), printObject.BarcodeType, printObject.Height.ToString(), printObject.showBarcodeText == true ? "1" : "0", "0", "2", "2", printObject.Content);

                        break;
                }
            }
            // printlabel prints one set and repeats it PrintCopy times, which is the row count
            // computed in print.
            if (this._isPrint)
            {
                //print label
                TSCLIB_DLL.printlabel("1", barcodeDocument.PrintCopy.ToString());
                TSCLIB_DLL.closeport();
            }
        }


        /// <summary>
        /// Entry point for form-based layouts: the paper structure must be stored before print
        /// runs, because getLabelSzie and printBarcode read _formPaperStruct.
        /// </summary>
        public override void printForm(_barcodePrintFormtObj barcodePrintConfig, string printerName, List<_barCodeDetail> barcodes, _formReport._drawPaper paperStruct)
        {
            this._formPaperStruct = paperStruct;
            this.print(barcodePrintConfig, printerName, barcodes);
        }
        /// <summary> พิมพ์ Barcode 1 ชุดที่ Setup 1-3 ช่อง</summary>
        private void printBarcode(_barCodeDetail barcode, Size labelSize, int rowPrint)
        {
            // Tracks the left edge of the current column in millimetres and is converted to dots
            // only inside the column builders.
            Point currentPoint = new Point(0, 0);
            this.barcodeDocument = new LabelBarcodeDocument();
            this.barcodeDocument.LabelConfig = this._labelConfig;
            this.barcodeDocument.PrintCopy = rowPrint;
            for (int i = 0; i < _labelConfig._column; i++)
            {
                // The form design is used only when form printing is on, a form code is set and
                // printForm supplied a paper structure; otherwise the fixed layout is drawn.
                if (this._labelConfig._formPrint && this._labelConfig._formCode.Length > 0 && this._formPaperStruct != null)
                {
                    this.barcodeDocument.AddRange(this.printFormBarcodeColumn(barcode, labelSize, currentPoint));
                }
                else
                {
                    this.barcodeDocument.AddRange(this.printBarcodeColumn(barcode, labelSize, currentPoint));
                }
                // Moves to the next column by one label width in millimetres: a 35 mm label on 3
                // columns starts the columns at 0, 35 and 70 mm.
                currentPoint.Offset(labelSize.Width, 0);
            }
            this._sendPrinter(this.printerName, this.barcodeDocument);
        }

        /// <summary> ส่วนข้อมูล ใส่ Objectต่างๆ ลงไปใน Barcode</summary>
        protected virtual List<_barcodeDrawObject> printBarcodeColumn(_barCodeDetail barcode, Size labelSize, Point startPoint)
        {
            List<_barcodeDrawObject> barcodeObjects = new List<_barcodeDrawObject>();

            // The name is cut to the part of its first line that fits the label width in Tahoma 8,
            // measured in hundredths of an inch.
            var name = MyLib._myUtil._cutStringFirstRow(_measurementGraphics(), barcode._name, new Font("Tahoma", 8f), _mmToHOI(labelSize.Width));
            var marginLeft = convertCMtoMM(_labelConfig._leftMargin);
            // Together with the +2 below, each object sits 6 mm right of the configured left
            // margin: a 0.2 cm margin gives 2 + 4 + 2 = 8 mm, which is 64 dots at 8 dots/mm.
            marginLeft += 4;
            // The height of 32 is used as the font height in dots when _sendPrinter calls
            // windowsfont.
            Rectangle rec = new Rectangle(this.calcMMToPoint(marginLeft + startPoint.X + 2), this.calcMMToPoint(convertCMtoMM(_labelConfig._topMargin) + startPoint.Y), labelSize.Width, 32);
            _barcodeDrawObject printObj = new _barcodeDrawObject();
            printObj.X = rec.X;
            printObj.Y = rec.Y;
            printObj.Height = rec.Height;
            printObj.FontName = "Tahoma";
            printObj.Content = name;
            barcodeObjects.Add(printObj);

            // The barcode is 6 mm tall, which is 48 dots at 8 dots/mm. Only X, Y and Height of
            // this rectangle are copied into the draw object, so the width has no effect on
            // printing.
            Rectangle bcodeRect = new Rectangle(calcMMToPoint(marginLeft + startPoint.X + 2), calcMMToPoint(startPoint.Y + 6), calcMMToPoint(convertCMtoMM(_labelConfig._width.ToString()) - 4), calcMMToPoint(6));
            _barcodeDrawObject barobjects = new _barcodeDrawObject();
            barobjects.X = bcodeRect.X;
            barobjects.Y = bcodeRect.Y;
            barobjects.Type = LabelPrintObjectEnum.Barcode;
            barobjects.Height = bcodeRect.Height;
            barobjects.BarcodeType = "EAN13";
            barobjects.Content = barcode._barCode;
            barcodeObjects.Add(barobjects);

            StringBuilder price = new StringBuilder();
            // The price is formatted with thousands grouping and two decimals, so 1234.5 prints as
            // "1,234.50". The unit name or the unit code follows, depending on _useUnitName.
            price.Append("ราคา " + string.Format("{0:0,0.00}", barcode._price) + "/" + (this._labelConfig._useUnitName ? barcode._unitName : barcode._unitCode));
            var priceStr = MyLib._myUtil._cutStringFirstRow(this._measurementGraphics(), price.ToString(), new Font("Tahoma", 8f), this._mmToHOI(labelSize.Width));

            // The price line is placed at a fixed 16 mm from the top of the label, whatever the
            // top margin or the column's Y.
            Rectangle priceRect = new Rectangle(this.calcMMToPoint(marginLeft + startPoint.X + 2), this.calcMMToPoint(16), labelSize.Width, 32);
            _barcodeDrawObject priceObj = new _barcodeDrawObject();
            priceObj.X = priceRect.X;
            priceObj.Y = priceRect.Y;
            priceObj.Height = priceRect.Height;
            priceObj.FontName = "Tahoma";
            priceObj.Content = priceStr;
            barcodeObjects.Add(priceObj);

            return barcodeObjects;
        }

        /// <summary>
        /// Converts the form design into draw objects for one column. It handles text labels,
        /// barcode image fields and data text fields found on _drawPanel controls, and shifts every
        /// object right by the column's X in millimetres. The Y positions come from the design
        /// only.
        /// </summary>
        protected virtual List<_barcodeDrawObject> printFormBarcodeColumn(_barCodeDetail barcode, Size labelSize, Point startDrawPoint)
        {
            List<_barcodeDrawObject> printObjects = new List<_barcodeDrawObject>();
            // Always zero here, so it adds nothing to the text X positions.
            var dWidth = 0;
            if (!this._isPrint)
                Console.WriteLine("Start Print Point X: " + startDrawPoint.X.ToString() + " Y: " + startDrawPoint.Y.ToString());
            Graphics measureGraphics = _measurementGraphics();
            foreach (Control panel in this._formPaperStruct.Controls)
            {
                if (panel.GetType() == typeof(_drawPanel))
                {
                    _drawPanel dp = (_drawPanel)panel;
                    // The graphics list is walked from its last entry to its first, which is the
                    // order the objects are sent to the printer.
                    for (var i = dp._graphicsList._count - 1; i >= 0; i--)
                    {
                        _drawObject cObject = dp._graphicsList[i];
                        if (cObject.GetType() == typeof(_drawLabel))
                        {
                            // Add to Print String Point
                            _drawLabel cl = (_drawLabel)cObject;
                            // Tag names in the label text are replaced with this barcode's values
                            // before the date placeholder is handled.
                            var printText = this.getTagNameString(cl._text, barcode);
                            System.Text.RegularExpressions.Regex dateRegex = new System.Text.RegularExpressions.Regex("&date\\[(.*)\\]&");
                            // A placeholder of the form &date[format]& becomes the current date
                            // and time, formatted with the text in brackets and the application's
                            // culture.
                            if (dateRegex.IsMatch(printText))
                            {
                                System.Text.RegularExpressions.Match match = dateRegex.Match(printText);
                                if (match.Success)
                                {
                                    string date = match.Groups[1].Value;
                                    DateTime thisDate = DateTime.Now;
                                    printText = dateRegex.Replace(printText, thisDate.ToString(date, MyLib._myGlobal._cultureInfo()));
                                }
                            }

                            RectangleF bound = (RectangleF)cObject._actualSize;

                            // The design bounds are in hundredths of an inch; converting them to
                            // millimetres makes them match the column offset and calcMMToPoint.
                            var bp = new Point(hoi2mm((int)(bound.X)), hoi2mm((int)(bound.Y)));
                            // The text is split into lines that fit the bound width, using the
                            // label's character spacing, character width and padding.
                            ArrayList textString = _drawLabel._cutString(printText, cl._font, bound.Width, cl._charSpace, cl._charWidth, cl._padding);
                            // With the overFlowType.ตัดออก setting, only the first line is kept
                            // and the rest is dropped.
                            if (cl._overFlow == overFlowType.ตัดออก)
                            {
                                string firstString = (string)textString[0];
                                textString = new ArrayList() { firstString };
                            }

                            for (var j = 0; j < textString.Count; j++)
                            {
                                SizeF strSize = _formReport._formPrint._getTextSize((string)textString[j], cl._font, measureGraphics);
                                // Returns the offset within the bound that gives the label's
                                // alignment, which is added to the bound's X.
                                PointF dPoint = _formReport._formPrint._getPointTextAlingDraw(bound.Width, bound.Height, strSize.Width, strSize.Height, cl._textAlign, cl._padding);
                                Rectangle r = new Rectangle(
                                    this.calcMMToPoint(hoi2mm(Convert.ToInt32(dPoint.X)) + bp.X + startDrawPoint.X + dWidth), this.calcMMToPoint(bp.Y)
                                    , cObject._width, this.calcMMToPoint(hoi2mm(Convert.ToInt32(strSize.Height)))
                                );
                                // วาด Text
                                _barcodeDrawObject printObj = new _barcodeDrawObject();
                                printObj.X = r.X;
                                printObj.Y = r.Y;
                                printObj.Height = r.Height;
                                printObj.FontName = cl._font.FontFamily.Name;
                                printObj.Content = (string)textString[j];
                                printObjects.Add(printObj);

                                // Offset y ถัดไป
                                bp.Y += hoi2mm(Convert.ToInt32(strSize.Height));
                            }
                        }
                        else if (cObject.GetType() == typeof(_drawImageField))
                        {
                            _drawImageField fileImage = (_drawImageField)cObject;
                            // Image fields other than barcode fields produce nothing on the label.
                            if (fileImage.FieldType == _FieldType.ฟิลด์บาร์โค๊ด)
                            {
                                // Maps the design's barcode type to a TSC type name; any type not
                                // listed stays EAN13, and QRCode is printed as a Code 128 barcode.
                                string barcodeType = "EAN13";
                                switch (fileImage._typeBarcode)
                                {
                                    case _barcodeType.CODE39_28ตัว:
                                        barcodeType = "39";
                                        break;
                                    case _barcodeType.CODE128_28ตัว:
                                        barcodeType = "128";
                                        break;
                                    case _barcodeType.QRCode:
                                        barcodeType = "128";
                                        break;
                                    case _barcodeType.UPCA_11ตัว:
                                        barcodeType = "UPCA";
                                        break;
                                }

                                Rectangle r = new Rectangle(
                                   this.calcMMToPoint(hoi2mm(Convert.ToInt32(fileImage.X)) + startDrawPoint.X), calcMMToPoint(hoi2mm(Convert.ToInt32(fileImage.Y)))
                                    , fileImage._width, calcMMToPoint(hoi2mm(Convert.ToInt32(fileImage._actualSize.Height))));

                                _barcodeDrawObject barobjects = new _barcodeDrawObject();
                                barobjects.X = r.X;
                                barobjects.Y = r.Y;
                                barobjects.Height = r.Height;
                                barobjects.BarcodeType = barcodeType;
                                // The printed data is always the item's barcode, whatever field
                                // the design names.
                                barobjects.Content = barcode._barCode;
                                barobjects.Type = LabelPrintObjectEnum.Barcode;
                                barobjects.showBarcodeText = fileImage._showBarcodeLabel;
                                printObjects.Add(barobjects);
                            }
                        }
                        else if (cObject.GetType() == typeof(_drawTextField))
                        {
                            _drawTextField cl = (_drawTextField)cObject;

                            var printText = "";
                            try
                            {
                                // A data text field first looks up the first row of _barcodeTable
                                // whose barcode column equals this item's barcode, with single
                                // quotes doubled for the Select filter. Any failure in the lookup,
                                // such as a missing column, is ignored and leaves the text empty.
                                if (this._barcodeTable != null)
                                {
                                    if (this._barcodeTable.Rows.Count > 0)
                                    {
                                        DataRow[] mRows = this._barcodeTable.Select("barcode='" + (barcode._barCode ?? "").Replace("'", "''") + "'");
                                        if (mRows != null && mRows.Length > 0)
                                        {
                                            printText = mRows[0][cl._getFieldName].ToString();
                                        }
                                    }
                                }

                            }
                            catch
                            {
                            }
                            // When the table gives nothing, the field's _asField text is filled
                            // from the barcode's tag values instead.
                            if (printText.Length == 0)
                            {
                                printText = this.getTagNameString(cl._asField, barcode);
                            }
                            // A field that is still empty draws nothing at all.
                            if (printText.Length > 0)
                            {
                                printText = cl._getReplaceText(printText);
                                // When the field type is นัยสำคัญ and a format is given, the text
                                // is parsed as a decimal and reformatted with FieldFormat.
                                if (cl.FieldType == _FieldType.นัยสำคัญ)
                                {
                                    if (cl.FieldFormat.Length > 0)
                                    {
                                        printText = _myGlobal._decimalPhase(printText).ToString(cl.FieldFormat);
                                    }
                                }
                                RectangleF bound = (RectangleF)cObject._actualSize;

                                var bp = new Point(hoi2mm((int)(bound.X)), hoi2mm((int)(bound.Y)));
                                ArrayList textString = _drawLabel._cutString(printText, cl._font, bound.Width, cl._charSpace, cl._charWidth, cl._padding);
                                if (cl._overFlow == overFlowType.ตัดออก)
                                {
                                    string firstString = (string)textString[0];
                                    textString = new ArrayList() { firstString };
                                }
                                for (var j = 0; j < textString.Count; j++)
                                {
                                    SizeF strSize = _formReport._formPrint._getTextSize((string)textString[j], cl._font, measureGraphics);
                                    PointF dPoint = _formReport._formPrint._getPointTextAlingDraw(bound.Width, bound.Height, strSize.Width, strSize.Height, cl._textAlign, cl._padding);

                                    Rectangle r = new Rectangle(
                                this.calcMMToPoint(hoi2mm(Convert.ToInt32(dPoint.X)) + bp.X + startDrawPoint.X + dWidth), this.calcMMToPoint(bp.Y)
                                , cObject._width, this.calcMMToPoint(hoi2mm(Convert.ToInt32(strSize.Height)))
                            );

                                    _barcodeDrawObject printObj = new _barcodeDrawObject();
                                    printObj.X = r.X;
                                    printObj.Y = r.Y;
                                    // Data text fields carry the bold flag to _sendPrinter, while
                                    // plain labels leave FontStyle unset and print in regular
                                    // weight.
                                    printObj.FontStyle = cl._font.Bold ? "Bold" : "";
                                    printObj.Height = r.Height;
                                    printObj.FontName = cl._font.FontFamily.Name;
                                    printObj.Content = (string)textString[j];
                                    printObjects.Add(printObj);

                                    // Offset y ถัดไป
                                    bp.Y += hoi2mm(Convert.ToInt32(strSize.Height));
                                }
                            }
                        }
                    }
                }

            }
            // The measurement graphics are created once per column and shared by every text
            // measurement above.
            measureGraphics.Dispose();
            return printObjects;
        }

        /// <summary>
        /// Returns the label width and height in millimetres. With form printing on, the page size
        /// of the form design replaces the configured size: a page 150 hundredths of an inch wide
        /// gives 38 mm.
        /// </summary>
        protected virtual Size getLabelSzie()
        {
            var widthBarcode = this.convertCMtoMM(_labelConfig._width);
            var heightBarcode = this.convertCMtoMM(_labelConfig._height);
            if (_labelConfig._formPrint)
            {
                var barCodeHeightPage = this._formPaperStruct._myPageSetup._getPageHeightHOI;
                var barCodeWeightPage = this._formPaperStruct._myPageSetup._getPageWidthHOI;
                widthBarcode = hoi2mm(Convert.ToInt32(barCodeWeightPage));
                heightBarcode = hoi2mm(Convert.ToInt32(barCodeHeightPage));
            }
            Size labelsize = new Size(widthBarcode, heightBarcode);
            return labelsize;
        }
        protected int convertCMtoMM(String cm)
        {
            float result = 0;
            // TryParse uses the current culture, and text that does not parse gives 0 mm instead
            // of an error.
            if (float.TryParse(cm, out result))
            {
                return this.convertCMtoMM(result);
            }
            else
            {
                return 0;
            }
        }
        protected int convertCMtoMM(float cm)
        {
            // Convert.ToInt32 rounds halves to even, so 0.25 cm gives 2 mm and 0.35 cm gives 4 mm.
            return Convert.ToInt32(cm * 10);
        }
        protected Size calcTextSize(string text, Font font, int width)
        {
            // Measures with the printer's own graphics and typographic format, so the result
            // matches printer metrics rather than screen metrics.
            SizeF result = this.setting.CreateMeasurementGraphics().MeasureString(text, font, width, StringFormat.GenericTypographic);
            return Size.Round(result);
        }
        /// <summary>
        /// Converts millimetres to printer dots. From 300 dpi up it uses 12 dots per mm; below
        /// that, or when the printer reports no numeric resolution, it uses 8. Example: 25 mm at
        /// 203 dpi becomes 200 dots.
        /// </summary>
        protected int calcMMToPoint(int mm)
        {
            if (dpi >= 300)
            {
                return Convert.ToInt32(mm * pointRatio2);
            }
            else
            {
                return Convert.ToInt32(mm * pointRatio1);
            }
        }
        /// <summary>
        /// Converts centimetres to hundredths of an inch, truncating toward zero: 2.54 cm gives
        /// 100. A result outside the Int16 range falls back to 100.
        /// </summary>
        protected int _cmToHOI(decimal value)
        {
            var result = 100;
            try
            {
                result = decimal.ToInt16(value * 39.3700787m);
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// Converts millimetres to hundredths of an inch the same way: 50 mm is 5 cm, which gives
        /// 196.85 and becomes 196. Out-of-range values give 100.
        /// </summary>
        protected int _mmToHOI(decimal value)
        {
            var result = 100;
            try
            {
                result = decimal.ToInt16((value / 10) * 39.3700787m);
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// Converts hundredths of an inch to whole millimetres, rounding halves to even: 150 gives
        /// 38.1, which becomes 38.
        /// </summary>
        protected int hoi2mm(int point)
        {
            return Convert.ToInt32(point / 100f * 25.4f);
        }
    }
}
