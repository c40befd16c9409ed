/*
 * Holds the details of one Thai QR payment and produces a PaymentQRDetail carrying the QR payload
 * text and bitmap. Set the properties, through the constructor or the setters, before calling
 * CreateQRPayment. A non-empty BillerId selects a PromptPay bill payment built from biller,
 * merchant, references, amount and terminal. Otherwise a non-empty WalletID selects a credit
 * transfer built from the wallet and amount.
 */
using PromptPayQRCode;
using System;

namespace MyLib.PaymentGateway
{
    public class ThaiQRPayment
    {
        public String WalletID { get; set; }
        public String BillerId { get; set; }
        public String MerchantName { get; set; }
        public String TerminalId { get; set; }
        public String StoreId { get; set; }
        public String Ref1 { get; set; }
        public String Ref2 { get; set; }
        public decimal Amount { get; set; }
        public string TransectionID { get; set; }

        public ThaiQRPayment()
        {

        }

        public ThaiQRPayment(string billerId, string merchantName, string terminalId, string storeId, string ref1, string ref2, decimal amount)
        {
            this.BillerId = billerId;
            this.MerchantName = merchantName;
            this.TerminalId = terminalId;
            this.StoreId = storeId;
            this.Ref1 = ref1;
            this.Ref2 = ref2;
            this.Amount = amount;
        }

        public PaymentQRDetail CreateQRPayment(eWalletNameEnum nameEnum)
        {
            String qrData = "";
            System.Drawing.Bitmap qrImage = null;

            // BillerId takes priority when both ids are set; with neither, the detail gets empty
            // QR text and a null bitmap.
            if (BillerId != null && BillerId.Length > 0)
            {
                PromptPayBillPayment qrGenerator = new PromptPayBillPayment(BillerId, MerchantName, Ref1, Ref2, Amount, TerminalId);
                qrImage = qrGenerator.getQRBitmap();
                qrData = qrGenerator.getQRData();
            }
            else if (WalletID != null && WalletID.Length > 0)
            {
                PromptPayCreditTransfer qrGenerator = new PromptPayCreditTransfer(WalletID, Amount);
                qrImage = qrGenerator.getQRBitmap();
                qrData = qrGenerator.getQRData();
            }

            PaymentQRDetail payment = new PaymentQRDetail(nameEnum, qrData, Ref1, Ref2, Amount);
            // The transaction id is set afterwards because it is not among the constructor
            // arguments.
            payment._transactionId = TransectionID;
            payment.qrBitmap = qrImage;

            return payment;
        }

        /// <summary>
        /// Renders the given data with the PromptPay logo and uses none of this object's
        /// properties.
        /// </summary>
        public System.Drawing.Bitmap WriteQRWithLogo(string data, int size, int margin)
        {
            QRImageGenerate genQR = new QRImageGenerate();
            System.Drawing.Bitmap dg = genQR.CreateQrCodeWithPrompayLogo(data, size, margin);                          

            return dg;
        }

    }
}
