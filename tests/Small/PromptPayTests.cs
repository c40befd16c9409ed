/*
 * Builds PromptPay QR payloads for a credit transfer and a bill payment and compares them with
 * fixed strings. The trailing CRC is checked against a separate bit-by-bit CRC. The rendered
 * bitmap is decoded with ZXing to get the same text back.
 */
using System.Text;
using PromptPayQRCode;
using Xunit;
using ZXing;

namespace Tests.Small
{
    public class PromptPayTests
    {
        // CRC-16/CCITT-FALSE computed bit by bit over the message as one long binary division,
        // apart from the payload code (expected payloads were also checked with Python's
        // binascii.crc_hqx(data, 0xFFFF)).
        private static string Crc(string data)
        {
            // A start value of 0xFFFF, the polynomial 0x1021 and no final XOR are the CCITT-FALSE
            // parameters.
            int register = 0xFFFF;
            foreach (byte b in Encoding.ASCII.GetBytes(data))
            {
                for (int bit = 7; bit >= 0; bit--)
                {
                    // The register's top bit is compared with the next message bit, taking the
                    // most significant bit first; when they differ, the polynomial is XORed in
                    // after the shift.
                    bool top = ((register >> 15) & 1) != ((b >> bit) & 1);
                    register = (register << 1) & 0xFFFF;
                    if (top)
                    {
                        register ^= 0x1021;
                    }
                }
            }
            // X4 pads to four upper-case hex digits, the form the payload ends with.
            return register.ToString("X4");
        }

        [Fact]
        public void CreditTransferToPhoneWithAmountGivesPayloadAndCrc()
        {
            // 29B1 is the standard check value of this CRC over "123456789", which confirms the
            // helper before it judges any payload.
            Assert.Equal("29B1", Crc("123456789"));

            PromptPayCreditTransfer transfer = new PromptPayCreditTransfer("081-234-5678", 100.5m);
            string data = transfer.getQRData();

            Assert.Equal("00020101021229370016A0000006770101110113006681234567853037645406100.505802TH6304FFE3", data);
            // The CRC covers everything before its four hex digits, including the tag and length
            // that introduce it.
            Assert.Equal(Crc(data.Substring(0, data.Length - 4)), data.Substring(data.Length - 4));

            using (System.Drawing.Bitmap qr = transfer.getQRBitmap())
            {
                Result read = new BarcodeReader().Decode(qr);
                Assert.Equal(data, read.Text);
            }
        }

        [Fact]
        public void CreditTransferWithoutAmountIsStatic()
        {
            // A static (reusable) code: point of initiation 11 and no tag 54.
            Assert.Equal("00020101021129370016A0000006770101110113006680123456753037645802TH6304" + Crc("00020101021129370016A0000006770101110113006680123456753037645802TH6304"),
                new PromptPayCreditTransfer("0801234567", 0m).getQRData());
        }

        [Fact]
        public void BillPaymentCarriesBillerReferencesMerchantAndTerminal()
        {
            string data = new PromptPayBillPayment("010555012345601", "SHOP", "INV1", "CUST9", 250m, "T01").getQRData();

            Assert.Equal("00020101021230560016A00000067701011201150105550123456010204INV10305CUST953037645406250.005802TH5904SHOP62070703T016304B87A", data);
        }
    }
}
