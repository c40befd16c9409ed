using System;
using System.Drawing;

namespace PromptPayQRCode
{
    /// <summary>
    /// Thai QR bill payment (tag 30, AID A000000677010112): the biller id (tax id and suffix),
    /// reference 1 and, when given, reference 2; the merchant name in tag 59 and the terminal id as
    /// the terminal label (tag 62, sub-tag 07), each when given.
    /// </summary>
    public class PromptPayBillPayment
    {
        private string _billerId;
        private string _merchantName;
        private string _ref1;
        private string _ref2;
        private decimal _amount;
        private string _terminalId;

        public PromptPayBillPayment(string billerId, string merchantName, string ref1, string ref2, decimal amount, string terminalId)
        {
            this._billerId = billerId;
            this._merchantName = merchantName;
            this._ref1 = ref1;
            this._ref2 = ref2;
            this._amount = amount;
            this._terminalId = terminalId;
        }

        public string getQRData()
        {
            string account = PromptPayPayload._field("00", "A000000677010112")
                + PromptPayPayload._field("01", this._billerId)
                + PromptPayPayload._field("02", this._ref1 ?? "");
            if (!string.IsNullOrEmpty(this._ref2))
            {
                account += PromptPayPayload._field("03", this._ref2);
            }
            string tail = "";
            if (!string.IsNullOrEmpty(this._merchantName))
            {
                tail += PromptPayPayload._field("59", this._merchantName.Length > 25 ? this._merchantName.Substring(0, 25) : this._merchantName);
            }
            if (!string.IsNullOrEmpty(this._terminalId))
            {
                tail += PromptPayPayload._field("62", PromptPayPayload._field("07", this._terminalId));
            }
            return PromptPayPayload._payload("30", account, this._amount, tail);
        }

        public Bitmap getQRBitmap()
        {
            return PromptPayPayload._bitmap(this.getQRData());
        }
    }
}
