/*
 * Turns label designs into flat lists of text and barcode draw objects and sends them to a printer
 * as ZPL command text. printFormBarcodeColumn walks the designed form in _formPaperStruct and
 * builds one object per cut text line and per barcode field. Text fields come from _barcodeTable
 * when a row matches, and from placeholder templates otherwise. printBarcodeColumn builds a fixed
 * two-object layout instead. _sendPrinter wraps each object's command between a label start and a
 * label end command and sends the string raw, unless _isPrint has been cleared, in which case the
 * base class sends the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using SMLReport._formReport;
using SMLReport._design;
using BarcoderLib;

namespace PriraLor
{
    public class _zplBarcodePrinter : tscBarcodePrint
    {
        /// <summary>
        /// ^FS closes a field; ^FD starts its data.
        /// </summary>
        private const String _fieldSeparator = "^FS";
        private const String _fieldData = "^FD";

        protected override List<_barcodeDrawObject> printFormBarcodeColumn(_barCodeDetail barcode, Size labelSize, Point startPoint)
        {
            List<_barcodeDrawObject> objectList = new List<_barcodeDrawObject>();

            // Only barcode fields add this left margin; text objects are placed without it.
            int marginLeft = convertCMtoMM(_labelConfig._leftMargin);

            // Used only to measure text, so line cutting and alignment match the printer's own
            // measurement.
            Graphics g = _measurementGraphics();

            foreach (Control ctrl in _formPaperStruct.Controls)
            {
                // The exact type must match, so subclasses of _drawPanel and other controls are
                // skipped.
                if (ctrl.GetType() == typeof(_drawPanel))
                {

                    _drawPanel drawPanel = (_drawPanel)ctrl;

                    // The list is walked from its last item to its first, so objects are emitted
                    // in reverse list order.
                    for (int i = drawPanel._graphicsList._count - 1; i >= 0; i--)
                    {

                        _drawObject obj = drawPanel._graphicsList[i];

                        // Each branch tests the exact type; objects of any other kind add nothing
                        // to the label.
                        if (obj.GetType() == typeof(_drawLabel))
                        {
                            String printText = "";
                            _drawLabel objLabel = (_drawLabel)obj;
                            
                            printText = getTagNameString(objLabel._text, barcode);                            

                            // The text is split into pieces that fit the object width, and each
                            // piece is emitted as its own line.
                            System.Collections.ArrayList al = _drawLabel._cutString(printText, objLabel._font, objLabel._actualSize.Width, objLabel._charSpace, objLabel._charWidth, objLabel._padding); ;

                            // With overflow shown, only the first piece is kept. This needs the
                            // cut list to hold at least one entry.
                            if (objLabel._overFlow == overFlowType.Show)
                            {
                                String al0 = (String)al[0];
                                al = new System.Collections.ArrayList();
                                al.Add(al0);
                            }
                            for (int s = 0; s < al.Count; s++)
                            {

                                SizeF textSize = _formPrint._getTextSize((String)al[s], objLabel._font, g);

                                PointF cutPortion = _formPrint._getPointTextAlingDraw(objLabel._actualSize.Width, (float)objLabel._actualSize.Height, textSize.Width, textSize.Height, objLabel._textAlign, objLabel._padding);

                                // Plain labels ignore the alignment offset and use the whole
                                // object box. Each cut line carries its own piece of the text and
                                // sits one text height below the previous line.
                                Rectangle rec = new Rectangle(calcMMToPoint(startPoint.X) + obj.X, calcMMToPoint(startPoint.Y) + obj.Y + (int)(s * textSize.Height), obj._width, obj._height);

                                // Type is not set here, and no font size or width is carried, only
                                // position, box height, font family and text.
                                _barcodeDrawObject newObj = new _barcodeDrawObject();
                                newObj.X = rec.X;
                                newObj.Y = rec.Y;
                                newObj.Height = rec.Height;
                                newObj.FontName = objLabel._font.FontFamily.Name;
                                newObj.Content = (String)al[s];

                                objectList.Add(newObj);

                            }
                        }
                        else if (obj.GetType() == typeof(_drawTextField))
                        {
                            String text = "";
                            _drawTextField objLabel = (_drawTextField)obj;
                                                        
                            // Any failure in the lookup, such as a missing column, is swallowed,
                            // and the text stays empty, which leads to the template fallback
                            // below.
                            try
                            {

                                if (_barcodeTable != null && _barcodeTable.Rows.Count > 0)
                                {
                                    DataRow[] foundRows;
                                    //ค้นหาเลือกฟิวย์ ที่ต้องการ
                                    foundRows = _barcodeTable.Select("barcode='" + (barcode._barCode ?? "").Replace("'", "''") + "'");

                                    if (foundRows != null && foundRows.Length > 0)
                                    {
                                        text = foundRows[0][objLabel._getFieldName].ToString();
                                    }

                                }
                            }
                            catch { }
                            // Empty table text, whether from no row, an empty cell or an error,
                            // falls back to the field's tag template.
                            if (text.Length == 0)
                            {
                                text = getTagNameString(objLabel._asField, barcode);
                            }
                            if (text.Length > 0)
                            {
                                text = objLabel._getReplaceText(text);
                                // Decimal fields with a format string are reformatted after the
                                // replacements; without a format the text is left as it is.
                                if ((objLabel.FieldType == _FieldType.Decimal))
                                {
                                    if (objLabel.FieldFormat.Length > 0)
                                    {
                                        text = MyLib._myGlobal._decimalPhase(text).ToString(objLabel.FieldFormat);
                                    }
                                    
                                }
                            }


                            System.Collections.ArrayList al = _drawLabel._cutString(text, objLabel._font, objLabel._actualSize.Width, objLabel._charSpace, objLabel._charWidth, objLabel._padding); ;

                            if (objLabel._overFlow == overFlowType.Show)
                            {
                                String al0 = (String)al[0];
                                al = new System.Collections.ArrayList();
                                al.Add(al0);
                            }
                            for (int s = 0; s < al.Count; s++)
                            {

                                // Rounding to whole units keeps every emitted coordinate an
                                // integer.
                                Size textSize = Size.Round(_formPrint._getTextSize((String)al[s], objLabel._font, g));

                                Point cutPortion = Point.Round(_formPrint._getPointTextAlingDraw(objLabel._actualSize.Width, (float)objLabel._actualSize.Height, (float)textSize.Width, (float)textSize.Height, objLabel._textAlign, objLabel._padding));

                                // Unlike plain labels, text fields add the alignment offset. Each
                                // line sits one rounded text height lower: with a height of 20,
                                // the third line (s = 2) starts 40 below the first. The object
                                // height is the text height, not the box height.
                                Rectangle rec = new Rectangle(calcMMToPoint(startPoint.X) + obj.X + cutPortion.X,
                                    calcMMToPoint(startPoint.Y) + obj.Y + cutPortion.Y + s * textSize.Height, obj._width, textSize.Height);

                                _barcodeDrawObject newObj = new _barcodeDrawObject();
                                newObj.X = rec.X;
                                newObj.Y = rec.Y;
                                newObj.Height = rec.Height;
                                newObj.FontName = objLabel._font.FontFamily.Name;
                                newObj.Content = (String)al[s];

                                objectList.Add(newObj);

                            }
                        }
                        else if (obj.GetType() == typeof(_drawImageField))
                        {
                            #region BarcodeItem
                            _drawImageField objImageField = (_drawImageField)obj;
                            // Image fields of any other field type emit nothing.
                            if (objImageField.FieldType == _FieldType.Barcode)
                            {
                                
                                // Types not listed, including EAN13 itself, print as EAN13.
                                // Code128 and Code128A both map to the same 128 command.
                                String barcodeType = "EAN13";
                                switch (objImageField._typeBarcode)
                                {
                                    case _barcodeType.Code39:
                                        barcodeType = "39";
                                        break;                                    
                                    case _barcodeType.Code128:
                                        barcodeType = "128";
                                        break;
                                    case _barcodeType.Code128A:
                                        barcodeType = "128";
                                        break;
                                    case _barcodeType.UPC_A:
                                        barcodeType = "UPCA";
                                        break;
                                }

                                // X adds the start point and left margin before conversion, in the
                                // same units as the converted position. Y takes no start-point
                                // offset, so every column gets the same vertical position. Height
                                // comes from the field's actual height.
                                Rectangle rec = new Rectangle(
                                    calcMMToPoint(hoi2mm(Convert.ToInt32(objImageField.X)) + startPoint.X + marginLeft),
                                    calcMMToPoint(hoi2mm(Convert.ToInt32(objImageField.Y))),
                                    objImageField._width,
                                    calcMMToPoint(hoi2mm(Convert.ToInt32(objImageField._actualSize.Height))));
                                
                                _barcodeDrawObject newObj;
                                newObj = new _barcodeDrawObject();
                                newObj.X = rec.X;
                                newObj.Y = rec.Y;
                                newObj.Height = rec.Height;
                                newObj.BarcodeType = barcodeType;
                                // The barcode value is always the item's barcode, whatever the
                                // field is bound to.
                                newObj.Content = barcode._barCode;
                                newObj.Type = LabelPrintObjectEnum.Barcode;

                                objectList.Add(newObj);
                            }
                            #endregion
                        }
                    }
                }
            }

            return objectList;
        }
        /// <summary>
        /// A fixed layout with no form design: the item name at (start X + 4, 4) and an EAN13
        /// barcode 12 high at (start X + 4, 6), all converted through calcMMToPoint. The rectangle
        /// widths are not passed on.
        /// </summary>
        protected override List<_barcodeDrawObject> printBarcodeColumn(_barCodeDetail barcode, Size labelSize, Point startPoint)
        {
            List<_barcodeDrawObject> objectList = new List<_barcodeDrawObject>();

            Rectangle rec = new Rectangle(calcMMToPoint(startPoint.X + 4), calcMMToPoint(4), calcMMToPoint(26), calcMMToPoint(3));

            _barcodeDrawObject newObj = new _barcodeDrawObject();
            newObj.X = rec.X;
            newObj.Y = rec.Y;
            newObj.Height = rec.Height;
            newObj.FontName = "Tahoma";
            newObj.Content = barcode._name;

            objectList.Add(newObj);

            
            rec = new Rectangle(calcMMToPoint(startPoint.X + 4), calcMMToPoint(6), calcMMToPoint(26), calcMMToPoint(12));
            newObj = new _barcodeDrawObject();
            newObj.X = rec.X;
            newObj.Y = rec.Y;
            newObj.Type = LabelPrintObjectEnum.Barcode;
            newObj.Height = rec.Height;
            newObj.BarcodeType = "EAN13";
            newObj.Content = barcode._barCode; 

            objectList.Add(newObj);

            return objectList;

        }
        protected override void _sendPrinter(string printerName, LabelBarcodeDocument barcodeDocument)
        {
            // With printing switched off, the base class handles the document and no raw command
            // text is built.
            if (!_isPrint)
            {
                base._sendPrinter(printerName, barcodeDocument);
                return;
            }
            
            StringBuilder textSendToPrinter = new StringBuilder();

            textSendToPrinter.Append("^XA");
            // Objects are written in document order inside a single label-start and label-end
            // pair, so the whole document prints as one label.
            foreach (_barcodeDrawObject obj in barcodeDocument)
            {
                switch (obj.Type)
                {
                    case LabelPrintObjectEnum.Text:
                        textSendToPrinter.Append(getCommandText(obj));
                        break;
                    case LabelPrintObjectEnum.Barcode:
                        textSendToPrinter.Append(getCommandBarcode(obj));
                        break;
                }
            }
            textSendToPrinter.Append("^XZ");

            RawPrinterHelper.sendPrint(printerName, textSendToPrinter.ToString());

            
        }
        /// <summary>
        /// ^FO sets the field origin from the object's X and Y.
        /// </summary>
        private const String fieldPosition = "^FO";
        /// <summary>
        /// For X 50, Y 30 and content ABC the command is ^FO50,30^FDABC^FS. No font command is
        /// written, so the printer's current font is used.
        /// </summary>
        private String getCommandText(_barcodeDrawObject textObject)
        {
            return fieldPosition + textObject.X.ToString() + "," + textObject.Y.ToString() + _fieldData + textObject.Content + _fieldSeparator;
        }
        private String getCommandBarcode(_barcodeDrawObject barcodeObject)
        {

            StringBuilder cmdText = new StringBuilder();

            String barcodeType = "";
            // Each supported type gets its barcode command. Other types produce a field with no
            // barcode command at all.
            if (barcodeObject.BarcodeType == "EAN13")
            {
                barcodeType = "^BE";
            }
            else if (barcodeObject.BarcodeType == "39")
            {
                barcodeType = "^B3";
            }
            else if (barcodeObject.BarcodeType == "128")
            {
                barcodeType = "^BC";
            }
            else if (barcodeObject.BarcodeType == "UPCA")
            {
                barcodeType = "^BU";
            }

            // ^BY sets a module width of 2, a wide-to-narrow ratio of 2 and the bar height from
            // the object. For a height of 80 at (40,60) with EAN13 content 123, the output is
            // ^BY2,2,80^FO40,60^BE^FD123^FS.
            cmdText.Append("^BY2,2," + barcodeObject.Height.ToString());
            cmdText.Append(fieldPosition + barcodeObject.X.ToString() + "," + barcodeObject.Y.ToString() + barcodeType + _fieldData + barcodeObject.Content + _fieldSeparator);

            return cmdText.ToString();
        }
    }
}
