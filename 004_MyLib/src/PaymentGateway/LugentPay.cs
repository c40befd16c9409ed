/*
 * Requests payment QR codes from a LugentPay service and checks whether they were paid. Each of
 * the five QR generators builds the same JSON from the constructor's credentials, the references
 * checked by _checkAN20 and the amount from _getAmountStr. It posts that JSON to its own path
 * through _sendRequest and wraps the reply's QR code and transaction id in a PaymentQRDetail.
 * _checkQRPayment posts a transaction id and returns the parsed reply. _getServiceURL joins the
 * base address chosen in the constructor with each path.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MyLib.PaymentGateway
{
    public class LugentPay
    {

        // Setting LugentPayUrl (variable ERP_LUGENTPAY_URL); the default is the production address.
        private static String LUGENTPAY_SERVICE_URL { get { return _myFrameWork._setting("LugentPayUrl", "ERP_LUGENTPAY_URL", "https://production.lugentpay.com:44083"); } }
        /// <summary>
        /// Used only when isTest is true.
        /// </summary>
        private const String LUGENTPAY_SERVICE_URL_TEST = "https://develop.lugentpay.com:44093";

        private const string JSON_KEY_BILLER_CODE = "billerCode";
        /// <summary>
        /// The biller code is always the same constant, while the biller id falls back to
        /// JSON_VALUE_BILLER_ID when the configured id is blank.
        /// </summary>
        private const string JSON_VALUE_BILLER_CODE = "LGN";

        private const string JSON_KEY_BILLER_ID = "billerID";
        private const string JSON_VALUE_BILLER_ID = "YOUR_BILLER_ID";

        private const string JSON_KEY_STORE_ID = "storeID";
        private const string JSON_KEY_TERMINAL_ID = "terminalID";
        private const string JSON_KEY_MERCHANT_NAME = "merchantName";
        private const string JSON_KEY_ACCESS_CODE = "accessCode";
        private const string JSON_KEY_REF_1 = "ref1";
        private const string JSON_KEY_REF_2 = "ref2";
        private const string JSON_KEY_AMOUNT = "amount";
        private const string JSON_KEY_TRANSECTION_ID = "transactionId";

        
        private const String LUGENTPAY_GENQRCODE_THAIQR_CONTEXT_PATH = "/cubems/msh/rest/lugentpay/thaiqrrequest";
        private const String LUGENTPAY_GENQRCODE_LINEPAY_CONTEXT_PATH = "/cubems/msh/rest/lugentpay/lineqrrequest ";
        private const String LUGENTPAY_GENQRCODE_WAVES_CONTEXT_PATH = "/cubems/msh/rest/lugentpay/wavesqrrequest";
        private const String LUGENTPAY_GENQRCODE_ALIPAY_CONTEXT_PATH = "/cubems/msh/rest/lugentpay/alipayqrrequest";
        private const String LUGENTPAY_GENQRCODE_WECHATPAY_CONTEXT_PATH = "/cubems/msh/rest/lugentpay/wechatpayqrrequest";
        private const String LUGENTPAY_CHECK_QR_PAYMENT = "/cubems/msh/rest/lugentpay/checkpayment";

        /// <summary>
        /// Set once in the constructor; all six are copied into every QR request, but only
        /// _accessCode goes into payment checks.
        /// </summary>
        private String _storeID = "";
        private String _terminalID = "";
        private String _merchantName = "";
        private String _accessCode = "";
        private String _billerID = "";
        private String _domain = "";

        /// <summary>
        /// Nothing in this class sets it, so requests go to _domain unless this is changed.
        /// </summary>
        private Boolean isTest = false;

        public LugentPay(String storeID,String terminalID, String merchantName , String accessCode , String billerID ,  String domain = "") {
            this._storeID = storeID;
            this._terminalID = terminalID;
            this._merchantName = merchantName;
            this._accessCode = accessCode;
            this._billerID = billerID;
            // An empty domain selects the configured or default service address; domain must not
            // be null because .Length is read directly.
            this._domain = domain.Length>0 ? domain : LUGENTPAY_SERVICE_URL;
        }

        /// <summary>
        /// Unlike the other generators, a res_code of "99" returns null here instead of throwing
        /// GenerateQRPaymentException, so callers cannot tell it from a failed request.
        /// </summary>
        public PaymentQRDetail genThaiQRPayment(String ref1, String ref2 , decimal amount) {

            JObject _data = new JObject();
            _data[JSON_KEY_BILLER_CODE] = JSON_VALUE_BILLER_CODE;
            // A whitespace-only biller id counts as blank and is replaced, but a non-blank one is
            // sent untrimmed.
            _data[JSON_KEY_BILLER_ID] = this._billerID.Trim().Length > 0 ?this._billerID :  JSON_VALUE_BILLER_ID;
            _data[JSON_KEY_STORE_ID] = this._storeID;
            _data[JSON_KEY_TERMINAL_ID] = this._terminalID;
            _data[JSON_KEY_MERCHANT_NAME] = this._merchantName;
            _data[JSON_KEY_ACCESS_CODE] = this._accessCode;
            // A reference longer than 20 characters throws MaximumDataLengthException before any
            // request is sent.
            _data[JSON_KEY_REF_1] = this._checkAN20(ref1, JSON_KEY_REF_1);
            _data[JSON_KEY_REF_2] = this._checkAN20(ref2,JSON_KEY_REF_2);
            // Sent as a string with exactly two decimals, cut rather than rounded by
            // _getAmountStr.
            _data[JSON_KEY_AMOUNT] = this._getAmountStr(amount);
            String sendString = _data.ToString();

            //Send Request
            String  response = this._sendRequest(LUGENTPAY_GENQRCODE_THAIQR_CONTEXT_PATH, HttpVerb.POST, sendString);

            // An empty string means _sendRequest already caught and displayed an exception, so the
            // method returns null.
            if (response.Length > 0)
            {
                LugentQRCodeResponse _resp = (LugentQRCodeResponse) JsonConvert.DeserializeObject(response, typeof(LugentQRCodeResponse));
                // Only "99" is treated as a failure; any other res_code produces a payment.
                if(_resp.res_code == "99")
                {
                    return null;
                }

                // Only the QR code and transaction id come from the service; ref1, ref2 and amount
                // are the caller's own values.
                PaymentQRDetail _payment = new PaymentQRDetail(eWalletNameEnum.LUGENT_THAIQR, _resp._qrCode, ref1, ref2, amount);
                _payment._transactionId = _resp.transactionId;
                return _payment;
            }

            return null;
        }

        /// <summary>
        /// Sends the same request as genThaiQRPayment to the LINE Pay path, but a res_code of "99"
        /// throws GenerateQRPaymentException carrying the service's res_desc.
        /// </summary>
        public PaymentQRDetail genLinePayQRCode(String ref1, String ref2, decimal amount)
        {
            JObject _data = new JObject();
            _data[JSON_KEY_BILLER_CODE] = JSON_VALUE_BILLER_CODE;
            _data[JSON_KEY_BILLER_ID] = this._billerID.Trim().Length > 0 ? this._billerID : JSON_VALUE_BILLER_ID;
            _data[JSON_KEY_STORE_ID] = this._storeID;
            _data[JSON_KEY_TERMINAL_ID] = this._terminalID;
            _data[JSON_KEY_MERCHANT_NAME] = this._merchantName;
            _data[JSON_KEY_ACCESS_CODE] = this._accessCode;
            _data[JSON_KEY_REF_1] = this._checkAN20(ref1, JSON_KEY_REF_1);
            _data[JSON_KEY_REF_2] = this._checkAN20(ref2, JSON_KEY_REF_2);
            _data[JSON_KEY_AMOUNT] = this._getAmountStr(amount);
            String sendString = _data.ToString();

            //Send Request
            String response = this._sendRequest(LUGENTPAY_GENQRCODE_LINEPAY_CONTEXT_PATH, HttpVerb.POST, sendString);

            if (response.Length > 0)
            {
                LugentQRCodeResponse _resp = (LugentQRCodeResponse)JsonConvert.DeserializeObject(response, typeof(LugentQRCodeResponse));
                if (_resp.res_code.Equals("99"))
                {
                    throw new GenerateQRPaymentException(_resp.res_desc);
                }
                PaymentQRDetail _payment = new PaymentQRDetail(eWalletNameEnum.LUGENT_LINEPAY, _resp._qrCode, ref1, ref2, amount);
                _payment._transactionId = _resp.transactionId;
                return _payment;
            }

            return null;
        }

        /// <summary>
        /// Same request and failure handling as genLinePayQRCode, sent to the Waves path and tagged
        /// LUGENT_WAVES.
        /// </summary>
        public PaymentQRDetail genWavesQRCode(String ref1, String ref2, decimal amount)
        {
            JObject _data = new JObject();
            _data[JSON_KEY_BILLER_CODE] = JSON_VALUE_BILLER_CODE;
            _data[JSON_KEY_BILLER_ID] = this._billerID.Trim().Length > 0 ? this._billerID : JSON_VALUE_BILLER_ID;
            _data[JSON_KEY_STORE_ID] = this._storeID;
            _data[JSON_KEY_TERMINAL_ID] = this._terminalID;
            _data[JSON_KEY_MERCHANT_NAME] = this._merchantName;
            _data[JSON_KEY_ACCESS_CODE] = this._accessCode;
            _data[JSON_KEY_REF_1] = this._checkAN20(ref1, JSON_KEY_REF_1);
            _data[JSON_KEY_REF_2] = this._checkAN20(ref2, JSON_KEY_REF_2);
            _data[JSON_KEY_AMOUNT] = this._getAmountStr(amount);
            String sendString = _data.ToString();

            //Send Request
            String response = this._sendRequest(LUGENTPAY_GENQRCODE_WAVES_CONTEXT_PATH, HttpVerb.POST, sendString);

            if (response.Length > 0)
            {
                LugentQRCodeResponse _resp = (LugentQRCodeResponse)JsonConvert.DeserializeObject(response, typeof(LugentQRCodeResponse));
                if (_resp.res_code.Equals("99"))
                {
                    throw new GenerateQRPaymentException(_resp.res_desc);
                }
                PaymentQRDetail _payment = new PaymentQRDetail(eWalletNameEnum.LUGENT_WAVES, _resp._qrCode, ref1, ref2, amount);
                _payment._transactionId = _resp.transactionId;
                return _payment;
            }

            return null;
        }

        /// <summary>
        /// Same request and failure handling as genLinePayQRCode, sent to the Alipay path and
        /// tagged LUGENT_ALIPAY.
        /// </summary>
        public PaymentQRDetail genAlipayQRCode(String ref1, String ref2, decimal amount)
        {
            JObject _data = new JObject();
            _data[JSON_KEY_BILLER_CODE] = JSON_VALUE_BILLER_CODE;
            _data[JSON_KEY_BILLER_ID] = this._billerID.Trim().Length > 0 ? this._billerID : JSON_VALUE_BILLER_ID;
            _data[JSON_KEY_STORE_ID] = this._storeID;
            _data[JSON_KEY_TERMINAL_ID] = this._terminalID;
            _data[JSON_KEY_MERCHANT_NAME] = this._merchantName;
            _data[JSON_KEY_ACCESS_CODE] = this._accessCode;
            _data[JSON_KEY_REF_1] = this._checkAN20(ref1, JSON_KEY_REF_1);
            _data[JSON_KEY_REF_2] = this._checkAN20(ref2, JSON_KEY_REF_2);
            _data[JSON_KEY_AMOUNT] = this._getAmountStr(amount);
            String sendString = _data.ToString();

            //Send Request
            String response = this._sendRequest(LUGENTPAY_GENQRCODE_ALIPAY_CONTEXT_PATH, HttpVerb.POST, sendString);

            if (response.Length > 0)
            {
                LugentQRCodeResponse _resp = (LugentQRCodeResponse)JsonConvert.DeserializeObject(response, typeof(LugentQRCodeResponse));
                if (_resp.res_code.Equals("99"))
                {
                    throw new GenerateQRPaymentException(_resp.res_desc);
                }
                PaymentQRDetail _payment = new PaymentQRDetail(eWalletNameEnum.LUGENT_ALIPAY, _resp._qrCode, ref1, ref2, amount);
                _payment._transactionId = _resp.transactionId;
                return _payment;
            }

            return null;
        }

        /// <summary>
        /// Same request and failure handling as genLinePayQRCode, sent to the WeChat Pay path and
        /// tagged LUGENT_WECHAT.
        /// </summary>
        public PaymentQRDetail genWechatPayQRCode(String ref1, String ref2, decimal amount)
        {
            JObject _data = new JObject();
            _data[JSON_KEY_BILLER_CODE] = JSON_VALUE_BILLER_CODE;
            _data[JSON_KEY_BILLER_ID] = this._billerID.Trim().Length > 0 ? this._billerID : JSON_VALUE_BILLER_ID;
            _data[JSON_KEY_STORE_ID] = this._storeID;
            _data[JSON_KEY_TERMINAL_ID] = this._terminalID;
            _data[JSON_KEY_MERCHANT_NAME] = this._merchantName;
            _data[JSON_KEY_ACCESS_CODE] = this._accessCode;
            _data[JSON_KEY_REF_1] = this._checkAN20(ref1, JSON_KEY_REF_1);
            _data[JSON_KEY_REF_2] = this._checkAN20(ref2, JSON_KEY_REF_2);
            _data[JSON_KEY_AMOUNT] = this._getAmountStr(amount);
            String sendString = _data.ToString();

            //Send Request
            String response = this._sendRequest(LUGENTPAY_GENQRCODE_WECHATPAY_CONTEXT_PATH, HttpVerb.POST, sendString);

            if (response.Length > 0)
            {
                LugentQRCodeResponse _resp = (LugentQRCodeResponse)JsonConvert.DeserializeObject(response, typeof(LugentQRCodeResponse));
                if (_resp.res_code.Equals("99"))
                {
                    throw new GenerateQRPaymentException(_resp.res_desc);
                }
                PaymentQRDetail  _payment =  new PaymentQRDetail(eWalletNameEnum.LUGENT_WECHAT, _resp._qrCode, ref1, ref2, amount);
                _payment._transactionId = _resp.transactionId;
                return _payment;
            }

            return null;
        }
        

        /*
         * Thai QR Code Checking QRCode Payment 
         */
        public LugentQRCodeResponse _checkQRPayment(String transectionID) {
            
            // The check carries only the transaction id and access code, without the store,
            // terminal or biller fields.
            JObject _data = new JObject();
            _data[JSON_KEY_TRANSECTION_ID] = transectionID;
            _data[JSON_KEY_ACCESS_CODE] = this._accessCode;
            String sendString = _data.ToString();

            //Send Request
            String response = this._sendRequest(LUGENTPAY_CHECK_QR_PAYMENT, HttpVerb.POST, sendString);

            // The reply is returned whatever its res_code, so interpreting the payment state is
            // left to the caller; an empty response gives null.
            if (response.Length > 0)
            {
                LugentQRCodeResponse _resp = (LugentQRCodeResponse)JsonConvert.DeserializeObject(response, typeof(LugentQRCodeResponse));
                return _resp;
            }

            return null;
        }
 
        //SEND REQUEST DATA VIA HTTP POST
        private String _sendRequest(String context,HttpVerb method,String postData)
        {
            // Stays empty when the request throws, which is what every caller tests for.
            String response = "";
            try
            {
                _restClient _rest = this._getServiceURL(context, HttpVerb.POST, postData);
                response = _rest.MakeRequest();

            }
            catch (Exception e)
            {
                // The exception is shown in a message box and swallowed, so a network failure
                // reaches callers only as an empty string.
                MessageBox.Show(e.Message.ToString());
            }
            return response;
        }


        /*
         * Get Service URL
         * Include Service and Domain 
         */
        public _restClient _getServiceURL(String context, HttpVerb method, String postData)
        {
            // Base address and path are joined by plain concatenation, so each path must start
            // with "/", as all the constants here do.
            _restClient _rest = new _restClient((this.isTest ? LUGENTPAY_SERVICE_URL_TEST : this._domain) + context, method, postData);
            return _rest;
        }

        /*
         * Validate And throw MaximumDataLengthException
         */
        public String _checkAN20(String data, String keyName)
        {
            // 20 is the inclusive maximum: a 20-character value passes, and 21 characters throws
            // with a message such as "ref1 Length Over 20".
            if (data.Length > 20)
            {
                throw new MaximumDataLengthException(String.Format("{0} Length Over {1}", keyName, 20));
            }
            return data;
        }


        /*
         * Get formatted Amount String
         */
        public string _getAmountStr(decimal amount)
        {
            // Truncates to cents with Math.Floor, e.g. 12.349 → 1234.9 → 1234 → 12.34 → "12.34";
            // whole amounts gain ".00", so 5 gives "5.00", and negative amounts move downward, so
            // -1.005 gives "-1.01".
            return String.Format("{0:0.00}", Math.Floor(amount * 100) / 100);
        }

    }

    /// <summary>
    /// Reply shape shared by the QR generators and _checkQRPayment; the fields start as empty
    /// strings.
    /// </summary>
    public class LugentQRCodeResponse
    {
        public String res_code = "";
        public String res_desc = "";
        public String transactionId = "";
        public String _qrCode = "";
        public String paymentId = "";

        public LugentQRCodeResponse(String resCode,String resDesc, String transectioID,String qrCode,String paymentID)
        {
            this.res_code = resCode;
            this.res_desc = resDesc;
            this.transactionId = transectioID;
            this._qrCode = qrCode;
            this.paymentId = paymentID;
        }
        
    }
    /// <summary>
    /// Thrown by _checkAN20 when a reference exceeds 20 characters, before any request is made.
    /// </summary>
    public class MaximumDataLengthException : Exception
    {
        public MaximumDataLengthException(String message) : base(message)
        {

        }
    }
    /// <summary>
    /// Thrown by four of the five QR generators when the service answers with res_code "99"; the
    /// message is the service's res_desc.
    /// </summary>
    public class GenerateQRPaymentException : Exception
    {
        public GenerateQRPaymentException(String message) : base(message)
        {
        }
    }

}
