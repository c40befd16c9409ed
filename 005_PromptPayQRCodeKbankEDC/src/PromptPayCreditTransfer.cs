using System;
using System.Drawing;
using System.Text;

namespace PromptPayQRCode
{
    /// <summary>
    /// PromptPay credit transfer (tag 29, AID A000000677010111) to a phone number, a citizen or tax
    /// id (13 digits) or an e-wallet id (15 digits). A phone number is written as 0066 and the
    /// number without its leading 0, e.g. 081-234-5678 becomes 0066812345678.
    /// </summary>
    public class PromptPayCreditTransfer
    {
        private string _walletId;
        private decimal _amount;

        public PromptPayCreditTransfer(string walletId, decimal amount)
        {
            this._walletId = walletId;
            this._amount = amount;
        }

        public string getQRData()
        {
            StringBuilder digits = new StringBuilder();
            foreach (char c in this._walletId ?? "")
            {
                if (char.IsDigit(c))
                {
                    digits.Append(c);
                }
            }
            string id = digits.ToString();
            string account = PromptPayPayload._field("00", "A000000677010111");
            if (id.Length >= 15)
            {
                account += PromptPayPayload._field("03", id);
            }
            else if (id.Length == 13)
            {
                account += PromptPayPayload._field("02", id);
            }
            else
            {
                string phone = "66" + (id.StartsWith("0") ? id.Substring(1) : id);
                account += PromptPayPayload._field("01", phone.PadLeft(13, '0'));
            }
            return PromptPayPayload._payload("29", account, this._amount, "");
        }

        public Bitmap getQRBitmap()
        {
            return PromptPayPayload._bitmap(this.getQRData());
        }
    }
}
