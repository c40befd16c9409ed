using System;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace PromptPayQRCode
{
    /// <summary>
    /// The EMVCo merchant-presented QR payload as the Thai QR payment standard lays it out: each
    /// field is a two-digit tag, a two-digit length and the value; the payload ends with tag 63,
    /// the CRC-16/CCITT (poly 0x1021, start 0xFFFF) of everything before it including "6304",
    /// written as four upper-case hex digits.
    /// </summary>
    internal static class PromptPayPayload
    {
        public static string _field(string tag, string value)
        {
            if (value.Length > 99)
            {
                throw new ArgumentException("Field " + tag + " is longer than 99 characters.");
            }
            return tag + value.Length.ToString("00") + value;
        }

        /// <summary>Payload format, point of initiation (11 static, 12 with an amount), the account template, currency 764, amount, country TH, then the rest.</summary>
        public static string _payload(string accountTag, string account, decimal amount, string tail)
        {
            StringBuilder data = new StringBuilder();
            data.Append(_field("00", "01"));
            data.Append(_field("01", amount > 0 ? "12" : "11"));
            data.Append(_field(accountTag, account));
            data.Append(_field("53", "764"));
            if (amount > 0)
            {
                data.Append(_field("54", amount.ToString("0.00", CultureInfo.InvariantCulture)));
            }
            data.Append(_field("58", "TH"));
            data.Append(tail);
            data.Append("6304");
            return data.ToString() + _crc16(data.ToString());
        }

        public static string _crc16(string data)
        {
            int crc = 0xFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(data))
            {
                crc ^= b << 8;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 0x8000) != 0 ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
                }
            }
            return crc.ToString("X4");
        }

        public static Bitmap _bitmap(string data)
        {
            return new QRImageGenerate().CreateQrCodeWithPrompayLogo(data, 300, 1);
        }
    }
}
