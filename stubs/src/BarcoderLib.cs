// Stand-in for BarcoderLib (a small EAN-13 image library, not served on NuGet), with what
// 020_BeltaDor's slips call: new BarcodeEAN13().Encode(data, width, height). The bars come from
// ZXing.Net's EAN-13 encoder (12 digits, or 13 with a right check digit; anything else throws,
// as the callers expect), drawn black on white at the widest whole-pixel module width.
using System.Drawing;
using ZXing;

namespace BarcoderLib
{
    public class BarcodeEAN13
    {
        public Image Encode(string data, int width, int height)
        {
            bool[] modules = BarcodeLib._barcodeModules._zxing(BarcodeFormat.EAN_13, data);
            Bitmap image = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                BarcodeLib._barcodeModules._draw(g, modules, Color.Black, width, 0, height, 1);
            }
            return image;
        }
    }
}
