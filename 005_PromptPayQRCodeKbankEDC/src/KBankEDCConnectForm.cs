/*
 * Runs one payment or trace-lookup exchange with a KBankEDCConnect device while this dialog is
 * open, and reports the outcome through DialogResult and PayResponse. Loading the form calls
 * SendSaleMessage, which connects, sends the command chosen by mode, and starts a one-shot 3
 * second timer. When the timer fires, if no accept has been seen and the dialog is still open, the
 * command is sent again. Device events can arrive off the UI thread: an accept disables Cancel,
 * and a later response ends the dialog with OK. Closing the form closes the connection.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace PromptPayQRCode.KbankEDC
{
    public partial class KBankEDCConnectForm : Form
    {
        public delegate void DebugMessageDelegate(string message);
        public event DebugMessageDelegate OnDebugMessageEventArgs;

        KBankEDCConnect kbankEdc;
        KBankEDCResponse response;
        public KBankEDCResponse PayResponse { get { return response; } }
        KBAKNPaymentMode mode;
        decimal amount;
        string ref1;
        string ref2;

        public bool Debug { get; set; }
        /// <summary>
        /// Label updates are posted to the UI thread with BeginInvoke when needed, but the event is
        /// raised on the caller's thread.
        /// </summary>
        public void DisplayDebugMessage(string message)
        {
            if (label1.InvokeRequired)
            {
                label1.BeginInvoke(new MethodInvoker(delegate
                {
                    label1.Text = message;
                }));
            }
            else
            {
                label1.Text = message;
            }
            if (OnDebugMessageEventArgs != null)
            {
                OnDebugMessageEventArgs(message);
            }
        }
        public KBankEDCConnectForm(string portName,decimal amount,string ref1,string ref2,KBAKNPaymentMode mode)
        {
            InitializeComponent();

            this.amount = amount;
            this.ref1 = ref1;
            this.ref2 = ref2;

            kbankEdc = new KBankEDCConnect(portName);

            kbankEdc.OnEDCResponseAcceptSaleConnectionEventArgs += KbankEdc_OnEDCResponseAcceptSaleConnectionEventArgs;
            kbankEdc.OnEDCResponseSaleMessageEventArgs += KbankEdc_OnEDCResponseSaleMessageEventArgs;

            this.mode = mode;
            this.Load += _payKBankEDCForm_Load;
            this.FormClosing += _payKBankEDCForm_FormClosing;
        }

        /// <summary>
        /// Once the device accepts the command, Cancel stays disabled for the rest of the exchange.
        /// </summary>
        private void KbankEdc_OnEDCResponseAcceptSaleConnectionEventArgs()
        {
            if (_cancelButton.InvokeRequired)
            {
                _cancelButton.BeginInvoke(new MethodInvoker(delegate
                {
                    _cancelButton.Enabled = false;
                }));
            }
            else
            {
                _cancelButton.Enabled = false;
            }
        }

        /// <summary>
        /// Only a response that arrives after IsAcceptData is set ends the dialog; earlier messages
        /// are just logged.
        /// </summary>
        private void KbankEdc_OnEDCResponseSaleMessageEventArgs(KBankEDCResponse response)
        {
            Console.WriteLine("Receive : " + response.ResponseText);
            if (Debug)
                this.DisplayDebugMessage("Receive : " + response.ResponseText + ", is Accept "+kbankEdc.IsAcceptData.ToString());
            if (kbankEdc.IsAcceptData)
            {
                this.kbankEdc.CloseConnection();
                this.response = response;
                this.DialogResult = DialogResult.OK;
            }
        }


        void _payKBankEDCForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.kbankEdc.CloseConnection();
        }
        void _payKBankEDCForm_Load(object sender, EventArgs e)
        {
            this.SendSaleMessage();
        }
        /// <summary>
        /// If Connect returns false, no command is sent and no timer starts, so the dialog stays
        /// open until cancelled. A mode outside the three listed still connects and starts the
        /// timer but sends nothing.
        /// </summary>
        private void SendSaleMessage()
        {
            this.kbankEdc.DebugMode = Debug;
            if (this.kbankEdc.Connect())
            {
                if (this.mode == KBAKNPaymentMode.CREDIT_CARD_SALE)
                {
                this.kbankEdc.StartSaleCredit(amount, ref1, ref2);
                }
                else if (this.mode == KBAKNPaymentMode.THAI_QR_PAYMENT)
                {
                    this.kbankEdc.StartSaleQRCode(amount, ref1, ref2);
                }
                else if (this.mode == KBAKNPaymentMode.RETRIEVE_TRANSACTION_BY_TRACE)
                {
                    this.StartRetrieveTransactionByTraceNumber(ref1);
                }
                // The single-argument constructor passes the timer itself as state, and a period
                // of 0 makes it fire once, at 3000 ms.
                System.Threading.Timer timer = new System.Threading.Timer(CheckEDCSaleAccept);
                timer.Change(3000, 0);
            }
        }

        private void StartRetrieveTransactionByTraceNumber(string traceNumber)
        {
            this.kbankEdc.StartRetrieveTransactionByTraceNumber(traceNumber);
        }
        /// <summary>
        /// Runs on a thread-pool thread and disposes its own timer. Each resend creates a new
        /// timer, so retries repeat about every 3 seconds until an accept arrives or DialogResult
        /// is set.
        /// </summary>
        private void CheckEDCSaleAccept(object state)
        {
            if (Debug)
            {
                this.DisplayDebugMessage(DateTime.Now.ToString() + ": Check EDC Accept Message");
            }

            ((System.Threading.Timer)state).Dispose();

            if (this.DialogResult == DialogResult.None && !this.kbankEdc.IsAcceptData)
            {
                Console.WriteLine(DateTime.Now.ToString()+": EDC Not Accept Send Command Agein");
                if (Debug)
                {
                    this.DisplayDebugMessage(DateTime.Now.ToString() + ": EDC Not Accept Send Command Agein");
                }
                this.SendSaleMessage();
            }
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            // No is the default button, so pressing Enter keeps the connection open.
            if (MessageBox.Show("ต้องการยกเลิกการเชื่อมต่อหรือไม่", "ยืนยัน", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }
    }
}
