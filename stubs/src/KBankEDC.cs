// Stand-in for the KBank EDC card terminal library (serial-port terminal of the bank, taking
// card sales and Thai QR payments), with what 005's KBankEDCConnectForm calls: KBankEDCConnect,
// KBAKNPaymentMode and KBankEDCResponse. No terminal exists here, so KBankEDCConnect is the
// terminal as well: it accepts each command at once (OnEDCResponseAcceptSaleConnectionEventArgs,
// IsAcceptData) and answers it on the same call (OnEDCResponseSaleMessageEventArgs) with a reply
// made from what it was given: the kind of sale, the amount, ref1, ref2, a trace number of the
// port, and the result. As a payment stand-in it declines every sale (nothing is paid) unless a
// test's own call sets _approveSales. A retrieve by trace number answers the reply this port
// gave under that trace number, or NOT FOUND.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PromptPayQRCode.KbankEDC
{
    public enum KBAKNPaymentMode
    {
        CREDIT_CARD_SALE,
        THAI_QR_PAYMENT,
        RETRIEVE_TRANSACTION_BY_TRACE
    }

    public class KBankEDCResponse
    {
        public KBankEDCResponse(string responseText)
        {
            this.ResponseText = responseText;
        }

        public string ResponseText { get; private set; }
    }

    public delegate void EDCResponseAcceptSaleConnectionEventHandler();

    public delegate void EDCResponseSaleMessageEventHandler(KBankEDCResponse response);

    public class KBankEDCConnect
    {
        /// <summary>Set by a test's own call: the terminal approves sales. Otherwise it declines them.</summary>
        public static bool _approveSales = false;

        private static readonly object _lock = new object();
        private static readonly Dictionary<string, List<string>> _journal = new Dictionary<string, List<string>>();

        private readonly string _portName;
        private bool _connected;

        public event EDCResponseAcceptSaleConnectionEventHandler OnEDCResponseAcceptSaleConnectionEventArgs;
        public event EDCResponseSaleMessageEventHandler OnEDCResponseSaleMessageEventArgs;

        public bool DebugMode { get; set; }
        public bool IsAcceptData { get; private set; }

        public KBankEDCConnect(string portName)
        {
            this._portName = portName ?? "";
        }

        public bool Connect()
        {
            this._connected = this._portName.Trim().Length > 0;
            this.IsAcceptData = false;
            return this._connected;
        }

        public void CloseConnection()
        {
            this._connected = false;
        }

        public void StartSaleCredit(decimal amount, string ref1, string ref2)
        {
            this._sale("SALE CREDIT", amount, ref1, ref2);
        }

        public void StartSaleQRCode(decimal amount, string ref1, string ref2)
        {
            this._sale("SALE THAI QR", amount, ref1, ref2);
        }

        public void StartRetrieveTransactionByTraceNumber(string traceNumber)
        {
            if (!this._accept("RETRIEVE TRACE " + traceNumber))
            {
                return;
            }
            string text = "RETRIEVE|TRACE:" + traceNumber + "|NOT FOUND";
            lock (_lock)
            {
                List<string> journal;
                if (_journal.TryGetValue(this._portName, out journal))
                {
                    int trace;
                    if (int.TryParse(traceNumber, out trace) && trace >= 1 && trace <= journal.Count)
                    {
                        text = journal[trace - 1];
                    }
                }
            }
            this._answer(text);
        }

        private void _sale(string kind, decimal amount, string ref1, string ref2)
        {
            if (!this._accept(kind + " " + amount.ToString("0.00", CultureInfo.InvariantCulture)))
            {
                return;
            }
            string text;
            lock (_lock)
            {
                List<string> journal;
                if (!_journal.TryGetValue(this._portName, out journal))
                {
                    journal = new List<string>();
                    _journal[this._portName] = journal;
                }
                text = kind + "|AMOUNT:" + amount.ToString("0.00", CultureInfo.InvariantCulture) + "|REF1:" + ref1 + "|REF2:" + ref2
                    + "|TRACE:" + (journal.Count + 1).ToString("000000") + "|" + (_approveSales ? "APPROVED" : "DECLINED");
                journal.Add(text);
            }
            this._answer(text);
        }

        private bool _accept(string command)
        {
            if (!this._connected)
            {
                return false;
            }
            if (this.DebugMode)
            {
                Console.WriteLine("EDC " + this._portName + " send : " + command);
            }
            this.IsAcceptData = true;
            if (this.OnEDCResponseAcceptSaleConnectionEventArgs != null)
            {
                this.OnEDCResponseAcceptSaleConnectionEventArgs();
            }
            return true;
        }

        private void _answer(string text)
        {
            if (this.DebugMode)
            {
                Console.WriteLine("EDC " + this._portName + " receive : " + text);
            }
            if (this.OnEDCResponseSaleMessageEventArgs != null)
            {
                this.OnEDCResponseSaleMessageEventArgs(new KBankEDCResponse(text));
            }
        }
    }
}
