namespace PriraLor
{
    /// <summary>One thing on a label, in printer dots: a text (font, height) or a barcode (type, height).</summary>
    public class _barcodeDrawObject
    {
        public int X;
        public int Y;
        public int Height;
        public string FontName = "";
        public string FontStyle = "";
        public string Content = "";
        /// <summary>Printer name of the symbology ("EAN13", "39", "128", "UPCA").</summary>
        public string BarcodeType = "";
        public LabelPrintObjectEnum Type = LabelPrintObjectEnum.Text;
        public bool showBarcodeText = false;

        public override string ToString()
        {
            if (this.Type == LabelPrintObjectEnum.Barcode)
            {
                return "Barcode " + this.BarcodeType + " X:" + this.X + " Y:" + this.Y + " H:" + this.Height + (this.showBarcodeText ? " (text)" : "") + " " + this.Content;
            }
            return "Text " + this.FontName + (this.FontStyle.Length > 0 ? " " + this.FontStyle : "") + " X:" + this.X + " Y:" + this.Y + " H:" + this.Height + " " + this.Content;
        }
    }
}
