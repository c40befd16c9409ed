/*
 * Opens three payment dialogs on one port name and checks each response text: a declined credit
 * card sale, a Thai QR sale approved while the static approval flag is set, and a lookup by trace
 * number that returns that second sale. The trace number goes up by one for each sale made on the
 * port.
 */
using System;
using System.Windows.Forms;
using PromptPayQRCode.KbankEDC;
using Xunit;

namespace Tests.Small
{
    public class KBankEDCFormTests
    {
        [Fact]
        public void DialogReturnsTheTerminalsAnswer()
        {
            // The port name is new on every run, so the test expects the trace count to start
            // again at 000001.
            string port = "t_small_" + Guid.NewGuid().ToString("N");

            // The terminal stand-in declines unless the test approves.
            using (KBankEDCConnectForm form = new KBankEDCConnectForm(port, 100m, "INV1", "", KBAKNPaymentMode.CREDIT_CARD_SALE))
            {
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                // Amounts print with two decimals, so 100m shows as 100.00, and an empty ref2
                // leaves REF2: with nothing after it.
                Assert.Equal("SALE CREDIT|AMOUNT:100.00|REF1:INV1|REF2:|TRACE:000001|DECLINED", form.PayResponse.ResponseText);
            }

            // The flag is static and every later dialog sees it, so the finally block sets it back
            // to false.
            KBankEDCConnect._approveSales = true;
            try
            {
                using (KBankEDCConnectForm form = new KBankEDCConnectForm(port, 35.5m, "INV2", "R2", KBAKNPaymentMode.THAI_QR_PAYMENT))
                {
                    Assert.Equal(DialogResult.OK, form.ShowDialog());
                    Assert.Equal("SALE THAI QR|AMOUNT:35.50|REF1:INV2|REF2:R2|TRACE:000002|APPROVED", form.PayResponse.ResponseText);
                }
            }
            finally
            {
                KBankEDCConnect._approveSales = false;
            }

            // ref1 carries the trace number in this mode.
            using (KBankEDCConnectForm form = new KBankEDCConnectForm(port, 0m, "000002", "", KBAKNPaymentMode.RETRIEVE_TRANSACTION_BY_TRACE))
            {
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Equal("SALE THAI QR|AMOUNT:35.50|REF1:INV2|REF2:R2|TRACE:000002|APPROVED", form.PayResponse.ResponseText);
            }
        }
    }
}
