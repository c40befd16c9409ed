using System;
using System.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.QrCode.Internal;

namespace PromptPayQRCode
{
    /// <summary>
    /// Draws a PromptPay QR code with ZXing at error correction H, the level that leaves room for a
    /// logo over the middle. No PromptPay logo image is in the sources, so none is laid over it.
    /// </summary>
    public class QRImageGenerate
    {
        public Bitmap CreateQrCodeWithPrompayLogo(string data, int size, int margin)
        {
            EncodingOptions options = new EncodingOptions
            {
                Width = size,
                Height = size,
                Margin = margin
            };
            options.Hints.Add(ZXing.EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.H);

            var writer = new BarcodeWriter();
            writer.Format = ZXing.BarcodeFormat.QR_CODE;
            writer.Options = options;

            return writer.Write(data);
        }
    }
}
