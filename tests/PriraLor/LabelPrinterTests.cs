/*
 * Prints a sample item as barcode labels through the TSC, ZPL and laser printer classes and
 * compares what reaches a CUPS queue's output file with the expected commands. Each test gets a
 * fresh queue from _withPrinter, which hands the queue name and its output file to the test body
 * and removes the queue afterwards. TSPL positions are in dots: at 12 dots a millimetre a 35 mm
 * label is 420 dots wide, so three columns start at 72, 492 and 912, and on a 200 dpi raw queue
 * the same 6 mm margin is 48 dots.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using global::PriraLor;
using SMLReport._design;
using SMLReport._formReport;
using Tests.Pos;
using Xunit;

namespace Tests.Labels
{
    /// <summary>
    /// Barcode labels on a TSC printer (TSPL through TSCLIB), a Zebra printer (ZPL) and the laser
    /// base. The printer is a CUPS queue (300 dpi, so 12 dots a millimetre) whose name the
    /// stand-ins write under.
    /// </summary>
    public class LabelPrinterTests
    {
        /// <summary>
        /// One item priced 1,234.50 a piece; labels is how many labels to print for it, so 7 gives
        /// three rows at three across.
        /// </summary>
        static _barCodeDetail _sugar(int labels)
        {
            return new _barCodeDetail { _itemCode = "A001", _name = "Sugar 1kg", _barCode = "8850000000001", _unitCode = "PCS", _unitName = "Piece", _price = 1234.5M, _stampCount = labels };
        }

        static void _withPrinter(Action<string, string> test, string model = null)
        {
            // A random eight-character suffix keeps queue names apart between tests and runs;
            // model goes to AddQueue, and "raw" gives a queue with no PPD.
            string printer = "t_pos_label_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string file = PosPrinters.AddQueue(printer, model);
            try
            {
                test(printer, file);
            }
            finally
            {
                // The queue is removed even when an assertion in the test body fails.
                PosPrinters.RemoveQueue(printer);
            }
        }

        [Fact]
        public void TscLabelsOfThreeAcrossGiveTsplForEachColumn()
        {
            _withPrinter((printer, file) =>
            {
                // The custom paper of 10.5 by 2.5 becomes the SIZE line of 105 mm by 25 mm; the
                // outputs checked below without custom paper start at DIRECTION and have no SIZE,
                // SPEED, DENSITY or GAP lines.
                _barcodePrintFormtObj config = new _barcodePrintFormtObj { _column = 3, _width = "3.5", _height = "2.5", _customPaperSize = true, _customPaperWidth = 10.5M, _customPaperHeight = 2.5M };
                new tscBarcodePrint().print(config, printer, new List<_barCodeDetail> { _sugar(7) });

                List<string> expected = new List<string> { "SIZE 105 mm, 25 mm", "SPEED 4", "DENSITY 8", "GAP 0 mm, 0 mm", "DIRECTION 1", "CLS" };
                foreach (int x in new[] { 72, 492, 912 })
                {
                    // Each column gets the name at y 0, the EAN-13 barcode 72 dots down and 72
                    // high, and the price with two decimals and the unit code at y 192, which is
                    // 16 mm.
                    expected.Add("TEXT " + x + ",0,\"Tahoma\",0,32,32,\"Sugar 1kg\"");
                    expected.Add("BARCODE " + x + ",72,\"EAN13\",72,0,0,2,2,\"8850000000001\"");
                    expected.Add("TEXT " + x + ",192,\"Tahoma\",0,32,32,\"ราคา 1,234.50/PCS\"");
                }
                // 7 labels three across: 3 rows.
                expected.Add("PRINT 1,3");
                Assert.Equal(expected, File.ReadAllLines(file));
            });
        }

        [Fact]
        public void ADesignedLabelFillsItsTagsAndBarcodeType()
        {
            _withPrinter((printer, file) =>
            {
                _drawPaper paper = new _drawPaper();
                paper._myPageSetup._getPageWidthHOI = 197;
                paper._myPageSetup._getPageHeightHOI = 98;
                _drawPanel panel = new _drawPanel();
                panel._graphicsList.Add(new _drawImageField { X = 39, Y = 39, _width = 150, _height = 40, _typeBarcode = _barcodeType.CODE128_28ตัว, _showBarcodeLabel = false });
                // The tags take the item code, the price formatted as 1,234.50 and the company
                // name from _companyName, giving "A001 1,234.50 ACME".
                panel._graphicsList.Add(new _drawLabel { X = 0, Y = 0, _width = 190, _height = 20, _text = "&item_code& &price& &ltd_name&" });
                paper.Controls.Add(panel);
                _barcodePrintFormtObj config = new _barcodePrintFormtObj { _companyName = "ACME", _column = 1, _formPrint = true, _formCode = "TAG" };
                new tscBarcodePrint().printForm(config, printer, new List<_barCodeDetail> { _sugar(1) }, paper);

                string[] lines = File.ReadAllLines(file);
                Assert.Equal(new[] { "DIRECTION 1", "CLS" }, lines.Take(2));
                Assert.StartsWith("TEXT 0,0,", lines[2]);
                Assert.EndsWith(",\"A001 1,234.50 ACME\"", lines[2]);
                // The designed barcode (10 mm in and 10 mm tall: 120 dots) as Code 128 of the item's barcode.
                Assert.Equal("BARCODE 120,120,\"128\",120,0,0,2,2,\"8850000000001\"", lines[3]);
                Assert.Equal("PRINT 1,1", lines[4]);
            });
        }

        [Fact]
        public void TscLabelOnARawQueueOf200DpiIsPlacedAt8DotsAMillimetre()
        {
            // Mono gives a raw CUPS queue (no PPD) the resolution 200 dpi.
            _withPrinter((printer, file) =>
            {
                _barcodePrintFormtObj config = new _barcodePrintFormtObj { _column = 1, _width = "3.5", _height = "2.5" };
                new tscBarcodePrint().print(config, printer, new List<_barCodeDetail> { _sugar(1) });

                // At 8 dots a millimetre the 6 mm margin is 48 dots, the barcode is 48 high and
                // the price line sits at 128, which is 16 mm as on the 300 dpi queue.
                Assert.Equal(new[] { "DIRECTION 1", "CLS", "TEXT 48,0,\"Tahoma\",0,32,32,\"Sugar 1kg\"", "BARCODE 48,48,\"EAN13\",48,0,0,2,2,\"8850000000001\"",
                    "TEXT 48,128,\"Tahoma\",0,32,32,\"ราคา 1,234.50/PCS\"", "PRINT 1,1" }, File.ReadAllLines(file));
            }, "raw");
        }

        [Fact]
        public void ZplDesignedLabelPrintsEachCutLineOnceAndACode128Barcode()
        {
            _withPrinter((printer, file) =>
            {
                _drawPaper paper = new _drawPaper();
                paper._myPageSetup._getPageWidthHOI = 197;
                paper._myPageSetup._getPageHeightHOI = 98;
                _drawPanel panel = new _drawPanel();
                panel._graphicsList.Add(new _drawImageField { X = 39, Y = 39, _width = 150, _height = 40, _typeBarcode = _barcodeType.CODE128_28ตัว });
                panel._graphicsList.Add(new _drawLabel { X = 0, Y = 0, _width = 190, _height = 20, _text = "&item_code&\n&item_name&" });
                panel._graphicsList.Add(new _drawTextField { X = 0, Y = 50, _width = 190, _height = 20, _asField = "&unit_code&\n&unit_name&" });
                paper.Controls.Add(panel);
                _barcodePrintFormtObj config = new _barcodePrintFormtObj { _column = 1, _formPrint = true, _formCode = "TAG" };
                new _zplBarcodePrinter().printForm(config, printer, new List<_barCodeDetail> { _sugar(1) }, paper);

                string zpl = File.ReadAllText(file);
                // Each cut line holds its own piece of the text, below the line before it.
                Func<string, int> top = text => int.Parse(Regex.Match(zpl, @"\^FO\d+,(\d+)\^FD" + text + @"\^FS").Groups[1].Value);
                Assert.True(top("Sugar 1kg") > top("A001"), zpl);
                Assert.True(top("Piece") > top("PCS"), zpl);
                // The designed barcode (10 mm in and 10 mm tall: 120 dots) as Code 128.
                Assert.Contains("^BY2,2,120^FO120,120^BC^FD8850000000001^FS", zpl);
            });
        }

        [Fact]
        public void AnUnknownPrinterLeavesTheBatchUnprinted()
        {
            string printer = "t_no_queue_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _barcodePrintFormtObj config = new _barcodePrintFormtObj { _column = 1, _width = "5", _height = "2.5" };
            new tscBarcodePrint().print(config, printer, new List<_barCodeDetail> { _sugar(1) });
            new _zplBarcodePrinter().print(config, printer, new List<_barCodeDetail> { _sugar(1) });
            // Neither printer creates the spool file for a queue name that does not exist.
            Assert.False(File.Exists(global::MyLib._rawPrinterSpool._fileName(printer)));
        }

        [Fact]
        public void ZplLabelIsOneFormatSentRawAndTheLaserBasePrintsNothing()
        {
            _withPrinter((printer, file) =>
            {
                _barcodePrintFormtObj config = new _barcodePrintFormtObj { _column = 1, _width = "5", _height = "2.5" };
                new _zplBarcodePrinter().print(config, printer, new List<_barCodeDetail> { _sugar(1) });
                // One ^XA to ^XZ format holding the name field and an EAN-13 (^BE) barcode.
                Assert.Equal("^XA^FO48,48^FDSugar 1kg^FS^BY2,2,144^FO48,72^BE^FD8850000000001^FS^XZ", File.ReadAllText(file));

                // The file is deleted so that its absence after the laser print shows that the
                // laser base sent nothing to the queue.
                File.Delete(file);
                new _laserBarcodePrinter().print(config, printer, new List<_barCodeDetail> { _sugar(1) });
                Assert.False(File.Exists(file));
            });
        }
    }
}
