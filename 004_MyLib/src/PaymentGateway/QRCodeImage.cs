/*
 * Renders text as square QR code bitmaps with ZXing's BarcodeWriter, can stamp a logo in the
 * centre, and turns images into JPEG bytes or Base64 text. Each method builds its own
 * EncodingOptions from the requested size and margin, so calls share no state and can come in any
 * order. The methods set different hints: the plain image asks for UTF-8, the logo version asks
 * for the highest error correction, and the byte version sets neither.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ZXing;
using ZXing.Common;
using ZXing.QrCode.Internal;

namespace MyLib.PaymentGateway
{
    public class QRCodeImage
    {
        public Bitmap qrCodeImage(string data)
        {
            // Defaults to a 150-pixel square with no quiet-zone margin.
            return qrCodeImage(data, 150, 0);
        }

        public Bitmap qrCodeImage(string data, int size, int margin)
        {
            EncodingOptions options = new EncodingOptions
            {
                Width = size,
                Height = size,
                Margin = margin
            };
            // UTF-8 lets non-ASCII text be encoded into the code.
            options.Hints.Add(ZXing.EncodeHintType.CHARACTER_SET, "UTF-8");

            var writer = new BarcodeWriter();
            writer.Format = ZXing.BarcodeFormat.QR_CODE;
            writer.Options = options;

            Bitmap bitmap = writer.Write(data);

            return bitmap;
        }

        public Bitmap qrCodeImageWithLogo(string data, int size, int margin, Bitmap logo)
        {
            EncodingOptions options = new EncodingOptions
            {
                Width = size,
                Height = size,
                Margin = margin
            };
            // Level H, the highest, lets scanners recover the modules hidden under the logo.
            options.Hints.Add(ZXing.EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.H);

            var writer = new BarcodeWriter();
            writer.Format = ZXing.BarcodeFormat.QR_CODE;
            writer.Options = options;

            Bitmap qrcode = writer.Write(data);
            // Half of each size difference centres the logo: a 150-pixel code and a 50-pixel logo
            // give differences of 100, so the logo is drawn at (50, 50).
            int heightOfQrcode = qrcode.Height - logo.Height;
            int widthOfQrcode = qrcode.Width - logo.Width;

            Graphics g = Graphics.FromImage(qrcode);
            g.DrawImage(logo, new Point(widthOfQrcode / 2, heightOfQrcode / 2));

            return qrcode;
        }

        public byte[] qrCodeByte(string data, int size, int margin)
        {
            EncodingOptions options = new EncodingOptions
            {
                Width = size,
                Height = size,
                Margin = margin
            };

            var writer = new BarcodeWriter();
            writer.Format = ZXing.BarcodeFormat.QR_CODE;
            writer.Options = options;

            Bitmap img = writer.Write(data);

            Byte[] dout;
            using (MemoryStream ms = new MemoryStream())
            {
                // JPEG is lossy, so the bytes are a compressed copy of the rendered bitmap.
                img.Save(ms, ImageFormat.Jpeg);
                dout = ms.ToArray();
            }
            return dout;
        }

        public string Base64ImageData(Bitmap bitmap)
        {
            MemoryStream ms = new MemoryStream();
            // Encodes the JPEG bytes, not raw pixels, as Base64 so the image can be carried as
            // text.
            bitmap.Save(ms, ImageFormat.Jpeg);
            byte[] byteImage = ms.ToArray();
            string base64String = System.Convert.ToBase64String(byteImage);
            return base64String;
        }
    }

}
