using System;
using System.Drawing;

namespace MyLib.PaymentGateway
{
    /// <summary>
    /// One QR payment as a gateway made it: the wallet, the QR text to show, the two references
    /// and the amount; the gateway's transaction id, the merchant's id and category (BCEL) and the
    /// drawn QR (Thai QR) are set after.
    /// </summary>
    public class PaymentQRDetail
    {
        public eWalletNameEnum _walletName = eWalletNameEnum.None;
        public string _mcid = "";
        public string _mcc = "";
        public string _transactionId = "";
        public string _qrCode = "";
        public string _ref1 = "";
        public string _ref2 = "";
        public decimal _amount = 0;
        public Bitmap qrBitmap = null;

        public PaymentQRDetail(eWalletNameEnum walletName, string qrCode, string ref1, string ref2, decimal amount)
        {
            this._walletName = walletName;
            this._qrCode = qrCode;
            this._ref1 = ref1;
            this._ref2 = ref2;
            this._amount = amount;
        }
    }
}
