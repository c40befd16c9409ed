/*
 * Checks the QR payloads and payment status calls of the payment gateways. QR payloads are
 * compared with exact strings or fragments, and _assertCrc recomputes their trailing CRC16. Status
 * calls go to a PaymentGatewayServer, whose MarkPaid moves a reference from unpaid to paid, so
 * each check is made before and after payment. Some gateways read their server address from an
 * environment variable; it is set inside a try and cleared in finally. Bitmaps are decoded back
 * with ZXing to show that the image holds the same text.
 */
using System;
using System.Drawing;
using MyLib.PaymentGateway;
using Stubs;
using Xunit;
using ZXing;

namespace Tests.MyLib
{
    /// <summary>004's payment gateways against the gateway stand-in (stubs/PaymentGatewayServer).</summary>
    public class PaymentGatewayTests
    {
        /// <summary>
        /// The last four characters are a CRC16 over everything before them, including the "6304"
        /// that comes just before them; the result is padded to four characters because a small
        /// checksum prints shorter.
        /// </summary>
        static void _assertCrc(string qr)
        {
            string data = qr.Substring(0, qr.Length - 4);
            Assert.EndsWith("6304", data);
            Assert.Equal(new CRC16(data).ComputeChecksum("").PadLeft(4, '0'), qr.Substring(qr.Length - 4));
        }

        [Fact]
        public void LugentPayQRIsUnpaidUntilThePaymentComesIn()
        {
            using (PaymentGatewayServer server = new PaymentGatewayServer())
            {
                Environment.SetEnvironmentVariable("ERP_LUGENTPAY_URL", server.Url);
                try
                {
                    // No domain given: the setting LugentPayUrl points at the stand-in.
                    LugentPay gateway = new LugentPay("S01", "T01", "SHOP", "AC1", "010555512345601");
                    // The amount 12.349 appears in the QR as 12.34, so it is cut to two decimals
                    // rather than rounded, and MarkPaid later uses that same 12.34.
                    PaymentQRDetail thai = gateway.genThaiQRPayment("INV1", "", 12.349m);
                    Assert.StartsWith("LGN", thai._transactionId);
                    Assert.Equal(eWalletNameEnum.LUGENT_THAIQR, thai._walletName);
                    Assert.Contains("0115010555512345601" + "0204INV1", thai._qrCode);
                    Assert.Contains("540512.34", thai._qrCode);
                    _assertCrc(thai._qrCode);

                    PaymentQRDetail line = gateway.genLinePayQRCode("INV2", "R2", 5m);
                    Assert.Contains("LUGENTLINE", line._qrCode);
                    // Each QR gets its own transaction id, so paying one leaves the other unpaid.
                    Assert.NotEqual(thai._transactionId, line._transactionId);

                    // Before MarkPaid the status code is 99; after it the code is 00, with a
                    // payment id of PAY followed by the transaction id.
                    Assert.Equal("99", gateway._checkQRPayment(thai._transactionId).res_code);
                    server.MarkPaid(thai._transactionId, 12.34m);
                    LugentQRCodeResponse paid = gateway._checkQRPayment(thai._transactionId);
                    Assert.Equal("00", paid.res_code);
                    Assert.Equal("PAY" + thai._transactionId, paid.paymentId);
                    Assert.Equal("99", gateway._checkQRPayment(line._transactionId).res_code);

                    // A 21-character first argument is refused with MaximumDataLengthException
                    // instead of being cut short.
                    Assert.Throws<MaximumDataLengthException>(() => gateway.genThaiQRPayment("123456789012345678901", "", 1m));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("ERP_LUGENTPAY_URL", null);
                }
            }
        }

        [Fact]
        public void BcelQRAndPaymentStatus()
        {
            // These payloads are built without any server, so they are compared as whole strings;
            // any change to field order, lengths or the checksum breaks them.
            BCELPayment bcel = new BCELPayment("MC123", "5411", "");
            PaymentQRDetail wallet = bcel.generateQRPay("T1", "B1", "R1", 12500.6m, "");
            Assert.Equal("00020101021133270004BCEL0106ONEPAY0205MC1235204541153034185405125015802LA6003VTE62310102B10502T10702R10809PAYSMLPOS6304C3E8", wallet._qrCode);
            Assert.Equal("MC123", wallet._mcid);
            // The merchant name is set before the Lao QR is made so that it goes into that
            // payload.
            bcel._merchant_name = "SHOP";
            Assert.Equal("00020101021238480016A00526628466257701082771041802030020305MC12352045411530341854031005802LA5904SHOP6003VTE62170102B10502T10801X63049171",
                bcel.generateLaoQRPay("T1", "B1", "", 100m, "X")._qrCode);
            // A null second argument gives no QR at all, not a payload with an empty field.
            Assert.Null(bcel.generateQRPay("T1", null, "R1", 1m, ""));

            using (PaymentGatewayServer server = new PaymentGatewayServer())
            {
                // The checking address is read from this variable, so it must be set before any
                // status call.
                Environment.SetEnvironmentVariable("ERP_BCEL_CHECKING_PAYMENT_URL", server.Url + "/onepay/gettransaction.php?");
                try
                {
                    // While unpaid the result is 0, whether it comes from _processPaymentResponse
                    // or from _processPayment on the pay address followed by phasePaymentResponse.
                    Assert.Equal(0, bcel._processPaymentResponse("U1").result);
                    Assert.Equal(0, bcel.phasePaymentResponse(bcel._processPayment(server.Url + "/onepay/pay.php", "U1")).result);
                    server.MarkPaid("U1", 12501m);
                    BCELPayment.BCELPaymentResponse paid = bcel._processPaymentResponse("U1");
                    // Once paid, the result is 1, and the amount and uuid come back as the server
                    // holds them.
                    Assert.Equal(1, paid.result);
                    Assert.Equal(12501m, paid.amount);
                    Assert.Equal("U1", paid.uuid);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("ERP_BCEL_CHECKING_PAYMENT_URL", null);
                }
            }
        }

        [Fact]
        public void ThaiQRPaymentMakesBillPaymentQR()
        {
            ThaiQRPayment payment = new ThaiQRPayment("010555512345601", "SHOP", "T01", "S01", "INV1", "R2", 100m);
            // The transaction id set here is the one the result carries.
            payment.TransectionID = "X1";
            PaymentQRDetail detail = payment.CreateQRPayment(eWalletNameEnum.THAI_QR_PROMPTPAY);
            Assert.StartsWith("000201010212305", detail._qrCode);
            // The biller id, ref1 and ref2 from the constructor all go into the payload, and the
            // amount 100 is written with two decimals.
            Assert.Contains("0016A000000677010112" + "0115010555512345601" + "0204INV1" + "0302R2", detail._qrCode);
            Assert.Contains("5406100.00", detail._qrCode);
            _assertCrc(detail._qrCode);
            Assert.Equal("X1", detail._transactionId);
            // Decoding qrBitmap gives back exactly the payload text.
            Assert.Equal(detail._qrCode, new BarcodeReader().Decode(detail.qrBitmap).Text);

            ThaiQRPayment wallet = new ThaiQRPayment();
            wallet.WalletID = "0812345678";
            wallet.Amount = 20m;
            // The wallet number 0812345678 appears with its leading 0 replaced by 0066.
            Assert.Contains("01130066812345678", wallet.CreateQRPayment(eWalletNameEnum.THAI_QR_WALLET)._qrCode);

            // A payment with nothing set, asked for as THAI_PROMPTPAY, gives an empty payload and
            // no bitmap rather than an exception.
            PaymentQRDetail none = new ThaiQRPayment().CreateQRPayment(eWalletNameEnum.THAI_PROMPTPAY);
            Assert.Equal("", none._qrCode);
            Assert.Null(none.qrBitmap);
        }

        [Fact]
        public void BillPaymentIsConfirmedOnlyOncePaid()
        {
            // The QR is made before the server exists, with ref1 INV7 and amount 250.5; MarkPaid
            // below is keyed by that ref1.
            PaymentQRDetail detail = new ThaiQRPayment("010555512345601", "SHOP", "T01", "S01", "INV7", "R2", 250.5m).CreateQRPayment(eWalletNameEnum.THAI_QR_PROMPTPAY);
            using (PaymentGatewayServer server = new PaymentGatewayServer())
            {
                SMLQRService service = new SMLQRService(server.Url, "010555512345601");
                Assert.Null(service.CheckPayment(detail));
                // A payment of 250 against a bill of 250.5 is not a confirmation, so CheckPayment
                // still returns null.
                server.MarkPaid("INV7", 250m);
                Assert.Null(service.CheckPayment(detail));
                server.MarkPaid("INV7", 250.5m);
                SMLQRPaymentConfirm confirm = service.CheckPayment(detail);
                // The confirmation id is TX followed by ref1, and it carries the bill's biller id,
                // ref2 and full amount.
                Assert.Equal("TXINV7", confirm.transactionId);
                Assert.Equal("010555512345601", confirm.billerId);
                Assert.Equal("R2", confirm.ref2);
                Assert.Equal(250.5m, confirm.amount);
            }
        }

        [Fact]
        public void QRCodeImagesReadBack()
        {
            QRCodeImage image = new QRCodeImage();
            using (Bitmap qr = image.qrCodeImage("hello"))
            {
                // Without a size argument the image is 150 by 150, and its Base64 JPEG text starts
                // with /9j/, which is how the JPEG start bytes encode.
                Assert.Equal(new Size(150, 150), qr.Size);
                Assert.Equal("hello", new BarcodeReader().Decode(qr).Text);
                Assert.StartsWith("/9j/", image.Base64ImageData(qr));
            }
            byte[] jpeg = image.qrCodeByte("hello", 200, 0);
            // FF D8 is the JPEG start-of-image marker.
            Assert.Equal(0xFF, jpeg[0]);
            Assert.Equal(0xD8, jpeg[1]);
            using (Bitmap logo = new Bitmap(40, 40))
            {
                using (Graphics g = Graphics.FromImage(logo))
                {
                    g.Clear(Color.White);
                }
                using (Bitmap qr = image.qrCodeImageWithLogo("hello", 300, 0, logo))
                {
                    Assert.Equal(300, qr.Width);
                    // The white logo covers point (150, 150), the centre of the 300-pixel code,
                    // and the code still decodes with the logo there.
                    Assert.Equal(Color.White.ToArgb(), qr.GetPixel(150, 150).ToArgb());
                    Assert.Equal("hello", new BarcodeReader().Decode(qr).Text);
                }
            }
        }
    }
}
