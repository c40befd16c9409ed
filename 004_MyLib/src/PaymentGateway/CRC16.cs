using System;
using System.Text;

namespace MyLib.PaymentGateway
{
    /// <summary>
    /// The check of an EMVCo QR payload (tag 63): CRC-16/CCITT-FALSE, polynomial 0x1021, start
    /// 0xFFFF, over the UTF-8 bytes of the payload up to and including "6304".
    /// </summary>
    public class CRC16
    {
        private string _data;

        public CRC16(string data)
        {
            this._data = data ?? "";
        }

        /// <summary>
        /// The CRC of the data given at construction followed by more, in hexadecimal without
        /// leading zeros (the caller pads it to four digits).
        /// </summary>
        public string ComputeChecksum(string more)
        {
            int crc = 0xFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(this._data + (more ?? "")))
            {
                crc ^= b << 8;
                for (int i = 0; i < 8; i++)
                {
                    crc = ((crc & 0x8000) != 0) ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
                }
            }
            return crc.ToString("X");
        }
    }
}
