// Stand-in for the payment gateways' servers that 004's MyLib.PaymentGateway classes call:
// - LugentPay (LugentPay): POST /cubems/msh/rest/lugentpay/{thaiqr,lineqr,wavesqr,alipayqr,
//   wechatpayqr}request with the store's credentials, ref1, ref2 and amount gives a transaction
//   id and the QR text to show; POST .../checkpayment {transactionId, accessCode} tells whether
//   it was paid (res_code "00") or not (res_code "99").
// - BCEL OnePay (BCELPayment): GET /onepay/gettransaction.php?mcid=..&uuid=.. gives the
//   transaction of that uuid (result 1 with the amount when paid, result 0 with no amount when
//   not); a POST {"uuid":..} to any /onepay/ address answers the same way.
// - The bill-payment confirmation service (SMLQRService): POST /payment/check/transaction/
//   {billerId, ref1, ref2, amount} gives responseCode "000" and the payment when a payment of
//   that amount came in for ref1, else responseCode "001" and no data.
// Nothing is ever paid here: every transaction is unpaid until a test's own call of MarkPaid
// says a payment came in. Point the program at it through the gateway addresses: LugentPay's
// domain (argument, or setting LugentPayUrl), BCEL's status address (setting
// BcelCheckingPaymentUrl = Url + "/onepay/gettransaction.php?"), SMLQRService's url.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class PaymentGatewayServer : LocalHttpServer
    {
        const string _lugentPath = "/cubems/msh/rest/lugentpay/";

        readonly object _lock = new object();
        /// <summary>Payments that came in: reference (LugentPay transaction id, BCEL uuid, bill ref1) and amount.</summary>
        readonly Dictionary<string, decimal> _payments = new Dictionary<string, decimal>();
        /// <summary>LugentPay transactions issued: id and the request that made it.</summary>
        readonly Dictionary<string, JObject> _transactions = new Dictionary<string, JObject>();
        int _lastTransaction = 0;

        public PaymentGatewayServer() : this(0)
        {
        }

        public PaymentGatewayServer(int port) : base(port)
        {
        }

        /// <summary>
        /// A payment of amount came in for reference: a LugentPay transaction id, a BCEL uuid or a
        /// bill payment's ref1.
        /// </summary>
        public void MarkPaid(string reference, decimal amount)
        {
            lock (this._lock)
            {
                this._payments[reference] = amount;
            }
        }

        bool _paid(string reference, out decimal amount)
        {
            lock (this._lock)
            {
                return this._payments.TryGetValue(reference ?? "", out amount);
            }
        }

        protected override LocalHttpReply Answer(LocalHttpRequest request)
        {
            if (request.Path.StartsWith(_lugentPath))
            {
                return this._lugentPay(request.Path.Substring(_lugentPath.Length), JObject.Parse(request.Body));
            }
            if (request.Path.StartsWith("/onepay/"))
            {
                string uuid = (request.Method == "GET") ? request.Query["uuid"] : (string)JObject.Parse(request.Body)["uuid"];
                return this._bcel(request.Query["mcid"] ?? "", uuid ?? "");
            }
            if (request.Path.TrimEnd('/') == "/payment/check/transaction" && request.Method == "POST")
            {
                return this._billPayment(JObject.Parse(request.Body));
            }
            return new LocalHttpReply(404, "Not Found", "");
        }

        LocalHttpReply _lugentPay(string route, JObject body)
        {
            JObject reply = new JObject();
            if (route == "checkpayment")
            {
                string transactionId = (string)body["transactionId"] ?? "";
                JObject issued;
                lock (this._lock)
                {
                    this._transactions.TryGetValue(transactionId, out issued);
                }
                decimal amount;
                reply["transactionId"] = transactionId;
                if (issued == null || (string)issued["accessCode"] != (string)body["accessCode"])
                {
                    reply["res_code"] = "99";
                    reply["res_desc"] = "transaction not found";
                }
                else if (this._paid(transactionId, out amount) && amount == _amount((string)issued["amount"]))
                {
                    reply["res_code"] = "00";
                    reply["res_desc"] = "paid";
                    reply["paymentId"] = "PAY" + transactionId;
                }
                else
                {
                    reply["res_code"] = "99";
                    reply["res_desc"] = "unpaid";
                }
                return new LocalHttpReply(200, "OK", reply.ToString());
            }
            if (route.EndsWith("qrrequest") == false)
            {
                return new LocalHttpReply(404, "Not Found", "");
            }
            string wallet = route.Substring(0, route.Length - "qrrequest".Length).ToUpperInvariant();
            foreach (string key in new string[] { "billerID", "storeID", "terminalID", "accessCode", "ref1", "amount" })
            {
                if (string.IsNullOrEmpty((string)body[key]))
                {
                    reply["res_code"] = "99";
                    reply["res_desc"] = key + " is required";
                    return new LocalHttpReply(200, "OK", reply.ToString());
                }
            }
            string id;
            lock (this._lock)
            {
                this._lastTransaction++;
                id = "LGN" + DateTime.Now.ToString("yyyyMMdd") + this._lastTransaction.ToString("000000");
                this._transactions[id] = body;
            }
            reply["res_code"] = "00";
            reply["res_desc"] = "success";
            reply["transactionId"] = id;
            reply["qrCode"] = _qrPayload(wallet, (string)body["billerID"], (string)body["ref1"], (string)body["ref2"],
                (string)body["amount"], (string)body["merchantName"], (string)body["terminalID"]);
            return new LocalHttpReply(200, "OK", reply.ToString());
        }

        LocalHttpReply _bcel(string mcid, string uuid)
        {
            JObject reply = new JObject();
            decimal amount;
            reply["uuid"] = uuid;
            if (this._paid(uuid, out amount))
            {
                reply["result"] = 1;
                reply["txtime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                reply["amount"] = amount;
                reply["ccy"] = "LAK";
                reply["lakamount"] = amount;
                reply["ticket"] = "T" + uuid;
                reply["description"] = "paid to " + mcid;
            }
            else
            {
                reply["result"] = 0;
                reply["description"] = "unpaid";
            }
            return new LocalHttpReply(200, "OK", reply.ToString());
        }

        LocalHttpReply _billPayment(JObject body)
        {
            JObject reply = new JObject();
            string ref1 = (string)body["ref1"] ?? "";
            decimal requested = (decimal)body["amount"];
            decimal amount;
            if (this._paid(ref1, out amount) && amount == requested)
            {
                reply["responseCode"] = "000";
                reply["responseMessage"] = "paid";
                JObject data = new JObject();
                data["billerId"] = body["billerId"];
                data["transactionId"] = "TX" + ref1;
                data["transactionDate"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                data["ref1"] = ref1;
                data["ref2"] = body["ref2"];
                data["amount"] = amount;
                data["approvalCode"] = "A" + ref1;
                data["approvalRef"] = "R" + ref1;
                data["fromBank"] = "000";
                data["fromName"] = "PAYER";
                reply["data"] = data;
            }
            else
            {
                reply["responseCode"] = "001";
                reply["responseMessage"] = "unpaid";
            }
            return new LocalHttpReply(200, "OK", reply.ToString());
        }

        static decimal _amount(string text)
        {
            decimal value;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// The QR text a gateway hands out: an EMVCo payload with the wallet and biller (tag 30),
        /// the references, amount, merchant name and terminal, ending with its CRC-16.
        /// </summary>
        static string _qrPayload(string wallet, string billerId, string ref1, string ref2, string amount, string merchantName, string terminalId)
        {
            string aid = (wallet == "THAI") ? "A000000677010112" : "LUGENT" + wallet;
            string account = _field("00", aid) + _field("01", billerId) + _field("02", ref1) + (string.IsNullOrEmpty(ref2) ? "" : _field("03", ref2));
            StringBuilder data = new StringBuilder();
            data.Append(_field("00", "01")).Append(_field("01", "12")).Append(_field("30", account));
            data.Append(_field("53", "764")).Append(_field("54", amount)).Append(_field("58", "TH"));
            if (string.IsNullOrEmpty(merchantName) == false)
            {
                data.Append(_field("59", merchantName));
            }
            if (string.IsNullOrEmpty(terminalId) == false)
            {
                data.Append(_field("62", _field("07", terminalId)));
            }
            data.Append("6304");
            int crc = 0xFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(data.ToString()))
            {
                crc ^= b << 8;
                for (int i = 0; i < 8; i++)
                {
                    crc = ((crc & 0x8000) != 0) ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
                }
            }
            return data.ToString() + crc.ToString("X4");
        }

        static string _field(string tag, string value)
        {
            return tag + value.Length.ToString("00") + value;
        }
    }
}
