using System;
using System.Drawing;
using System.IO;
using Xunit;
using ZXing;

namespace Tests.Small
{
    /// <summary>The outside libraries that stubs/ stands in for, as 007, 013 and 020 call them.</summary>
    public class StandInTests
    {
        [Fact]
        public void ExpressionEvaluatesStatementFormulas()
        {
            // Shapes that 013's formula cells produce once references are replaced by amounts.
            Assert.Equal(130m, (decimal)new Evaluant.Calculator.Expression("100-(-30)").Evaluate());
            Assert.Equal(-20m, (decimal)new Evaluant.Calculator.Expression("10+-30").Evaluate());
            Assert.Equal(14.5m, (decimal)new Evaluant.Calculator.Expression(" (1.5 + 2) * 4 + 1 / 2 ").Evaluate());
            Assert.Equal(-4m, (decimal)new Evaluant.Calculator.Expression("2-3*2").Evaluate());
            Assert.Throws<System.FormatException>(() => new Evaluant.Calculator.Expression("10+").Evaluate());
        }

        [Fact]
        public void BarcodeImagesDecodeBackToTheirData()
        {
            BarcodeLib.Barcode barcode = new BarcodeLib.Barcode();
            barcode.IncludeLabel = true;
            barcode.LabelPosition = BarcodeLib.LabelPositions.BOTTOMCENTER;
            using (Bitmap image = (Bitmap)barcode.Encode(BarcodeLib.TYPE.CODE128, "INV-0042", Color.Black, Color.White, 300, 80))
            {
                Assert.Equal(new Size(300, 80), image.Size);
                Assert.Equal("INV-0042", new BarcodeReader().Decode(image).Text);
            }

            using (Bitmap image = (Bitmap)new BarcoderLib.BarcodeEAN13().Encode("590123412345", 300, 30))
            {
                Result read = new BarcodeReader().Decode(image);
                Assert.Equal(BarcodeFormat.EAN_13, read.BarcodeFormat);
                Assert.Equal("5901234123457", read.Text);
            }
            // 020 passes a document GUID and catches the failure.
            Assert.ThrowsAny<ArgumentException>(() => new BarcoderLib.BarcodeEAN13().Encode(Guid.NewGuid().ToString(), 300, 30));
        }

        [Fact]
        public void PrinterOutputLandsInThePrintersFile()
        {
            string name = "t_small_" + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Path.GetTempPath(), "erp_printer");

            PriraLor.TSCLIB_DLL.openport(@"c:\labels\" + name);
            PriraLor.TSCLIB_DLL.setup("50", "30", "4", "8", "0", "0", "0");
            PriraLor.TSCLIB_DLL.sendcommand("DIRECTION 1");
            PriraLor.TSCLIB_DLL.clearbuffer();
            PriraLor.TSCLIB_DLL.barcode("10", "20", "EAN13", "50", "1", "0", "2", "2", "590123412345");
            PriraLor.TSCLIB_DLL.printlabel("1", "2");
            PriraLor.TSCLIB_DLL.closeport();
            string tscFile = Path.Combine(folder, "c", "labels", name + ".prn");
            Assert.Equal("SIZE 50 mm, 30 mm\r\nSPEED 4\r\nDENSITY 8\r\nGAP 0 mm, 0 mm\r\nDIRECTION 1\r\nCLS\r\n"
                + "BARCODE 10,20,\"EAN13\",50,1,0,2,2,\"590123412345\"\r\nPRINT 1,2\r\n", File.ReadAllText(tscFile));

            Assert.True(PriraLor.RawPrinterHelper.sendPrint(name, "^XA^FO10,20^FDhi^FS^XZ"));
            string rawFile = Path.Combine(folder, name + ".prn");
            Assert.Equal("^XA^FO10,20^FDhi^FS^XZ", File.ReadAllText(rawFile));

            File.Delete(tscFile);
            File.Delete(rawFile);
        }
    }
}
