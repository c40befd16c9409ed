/*
 * Builds BCEL payment QR strings and asks BCEL's servers about payments. generateQRPay and
 * generateLaoQRPay each fill a PaymentQRDetail with a payload from genDataQR or genDataLaoQR.
 * These payloads chain id, length and value blocks made by makeMessage, and the generate methods
 * then append a four-character checksum from crc16. The constructor values _mcid and _mcc, and the
 * settable _merchant_name, feed every payload, so _merchant_name must be set before generating for
 * it to appear. _processPaymentResponse fetches a transaction by mcid and uuid and parses it
 * through phasePaymentResponse.
 */
using System;
using System.Net;
using RestSharp;


namespace MyLib.PaymentGateway
{
    public class BCELPayment
    {
        /// <summary>
        /// Used only by _processPayment, which serializes it into a one-field JSON body such as
        /// {"uuid":"..."}.
        /// </summary>
        private class payTransection
        {
            public string uuid { get; set; }
        }
        /// <summary>
        /// Json.NET fills these public fields from the transaction lookup reply; JSON members with
        /// no matching field are ignored and absent ones keep their defaults (0 or null).
        /// </summary>
        public class BCELPaymentResponse
        {
            public int result;
            public int id;
            public string txtime;
            public float age;
            public string name;
            public string phone;
            public string userid;
            public string ticket;
            public string fccref;
            public decimal amount;
            public string ccy;
            public decimal lakamount;
            public string tid;
            public string iid;
            public string uuid;
            public string description;
            public int voidable;
        }
        /// <summary>
        /// Ready-made blocks already in the id, two-digit length, value form that makeMessage
        /// produces; they are concatenated as they stand, so editing a value means keeping its
        /// length digits in step.
        /// </summary>
        const string _PAYLOAD = "000201";
        const string _IIN = "0004BCEL";
        const string _APP_ID = "0106ONEPAY";
        const string _COUNTRY_CODE = "5802LA";
        const string _MERCHANT_CITY = "6003VTE";
        const string TRANSACTION_CURRENCY = "5303418";
        const string _QR_TYPE_STATIC = "010211";
        const string _QR_TYPE_DYNAMIC = "010212";
        const string _LAOQR_BECL_APP_ID = "0016A005266284662577";
        const string _LAOQR_INN = "010827710418";
        const string _LAOAR_PAYMENT_TYPE = "0203002";

        //Transaction Info
        // Setting BcelCheckingPaymentUrl (variable ERP_BCEL_CHECKING_PAYMENT_URL); the default is BCEL's own address.
        static string _BCEL_CHECKING_PAYMENT_URL { get { return _myFrameWork._setting("BcelCheckingPaymentUrl", "ERP_BCEL_CHECKING_PAYMENT_URL", "https://bcel.la:8083/onepay/gettransaction.php?"); } }
        

        /// <summary>
        /// Set once by the constructor; _mcid goes into the merchant block of both QR layouts and
        /// into the lookup query, _mcc into an optional block 52 that is skipped when empty.
        /// </summary>
        private string _mcid = "";
        private string _mcc = "";
        private string _contact = "";
        private decimal _amount = 0;
        /// <summary>
        /// Read only by genDataLaoQR; null or empty leaves the name block out.
        /// </summary>
        public string _merchant_name { get; set; }
        public BCELPayment(String mcid,String mcc,String contact) {
            _mcid = mcid;
            _mcc = mcc;
            _contact = contact;      
        }

        /// <summary>
        /// Any exception while building is swallowed and the method returns null, so callers must
        /// test for null and get no error detail.
        /// </summary>
        public PaymentQRDetail generateQRPay(String transectionID, String billNo, String refNo, decimal amount,String description) {
            
            this._amount = amount;
            //Declare Payment Instance
            PaymentQRDetail _payment;

            //Start
            string _qcData;
            string crcCode;
            string lastData;

            try
            {
                _payment = new PaymentQRDetail(eWalletNameEnum.BCEL, "", billNo, refNo, amount);
                _payment._mcid = this._mcid;
                _payment._mcc = this._mcc;
                _payment._transactionId = transectionID;
                
                //Generate Data
                _qcData = this.genDataQR(transectionID, billNo, refNo, amount,description);

                //Calculate Checksum Key
                crcCode = this.crc16(_qcData);
                // Upper-casing and left-padding keep the checksum text at four characters when the
                // result is shorter, so "a3f" becomes "0A3F".
                lastData = crcCode.ToUpper().PadLeft(4, '0');

                //End
                _payment._qrCode = _qcData + lastData;
                return _payment;

            }
            catch
            {

            }
            return null;
            

            
        }

        /// <summary>
        /// Follows the same steps as generateQRPay but builds its payload with genDataLaoQR, and
        /// likewise returns null on any exception.
        /// </summary>
        public PaymentQRDetail generateLaoQRPay(String transectionID, String billNo, String refNo, decimal amount, String description)
        {

            this._amount = amount;
            //Declare Payment Instance
            PaymentQRDetail _payment;

            //Start
            string _qcData;
            string crcCode;
            string lastData;

            try
            {
                _payment = new PaymentQRDetail(eWalletNameEnum.BCEL, "", billNo, refNo, amount);
                _payment._mcid = this._mcid;
                _payment._mcc = this._mcc;
                _payment._transactionId = transectionID;

                //Generate Data
                _qcData = this.genDataLaoQR(transectionID, billNo, refNo, amount, description);

                //Calculate Checksum Key
                crcCode = this.crc16(_qcData);
                lastData = crcCode.ToUpper().PadLeft(4, '0');

                //End
                _payment._qrCode = _qcData + lastData;
                return _payment;

            }
            catch
            {

            }
            return null;



        }

        public string genDataLaoQR(String transectionID, String billNo, String refNo, decimal amount, String description)
        {
            // "{0:#0}" rounds to a whole number with no decimals, so an amount of 1500.60 is
            // written as "1501".
            string _amount = String.Format("{0:#0}", amount);

            // An empty description is replaced so that block 08, and therefore block 62, is never
            // empty.
            if (description == "")
            {
                description = "PAYSMLPOS";
            }

            //Version Information.
            
            string v_00 = BCELPayment._PAYLOAD;

            //Select Mode.
            string v_01 = BCELPayment._QR_TYPE_DYNAMIC;

            //Merchant Information
            string v_mcid = this.makeMessage("03", this._mcid);
            // The merchant id becomes its own "03" sub-block nested in block 38 after three fixed
            // blocks; the outer length counts the whole nested string, headers included.
            string v_38 = this.makeMessage("38", BCELPayment._LAOQR_BECL_APP_ID + BCELPayment._LAOQR_INN + BCELPayment._LAOAR_PAYMENT_TYPE + v_mcid);
            

            //Merchant Attributes.
            string v_mcc = (this._mcc != "") ? this.makeMessage("52", this._mcc) : "";
            string v_amount_currency = BCELPayment.TRANSACTION_CURRENCY;


            //Specify the final transaction amount
            string v_amount_data = amount != 0 ? this.makeMessage("54", _amount) : "";

            string v_amount_country = BCELPayment._COUNTRY_CODE;

            string v_mc_name = (this._merchant_name != null && this._merchant_name.Length>0) ? this.makeMessage("59", this._merchant_name) : "";
            string v_mc_city = BCELPayment._MERCHANT_CITY;


            //Additional Data Fields.
            string v_AdditionalDataFiled = "";
            // Bill number, transaction id and reference each get a sub-block only when non-empty,
            // in this fixed order 01, 05, 07, then 08.
            string v_AdditionalBillNo = (billNo != "") ? this.makeMessage("01", billNo) : ""; 
            string v_AdditionalTransectionID = (transectionID != "") ? this.makeMessage("05", transectionID) : "";
            string v_AdditionalRefNo = (refNo != "") ? this.makeMessage("07", refNo) : "";
            string v_Description = this.makeMessage("08", description);
            v_AdditionalDataFiled = this.makeMessage("62", v_AdditionalBillNo + v_AdditionalTransectionID + v_AdditionalRefNo + v_Description);

            //Verify Code will be added later.
            string v_verify = "6304";
            
            // Block order matters because the checksum is taken over this exact string; the
            // merchant name block sits between the country and city blocks.
            string build_Data = v_00 + v_01 + v_38 + v_mcc + v_amount_currency + v_amount_data + v_amount_country + v_mc_name + v_mc_city + v_AdditionalDataFiled + v_verify;

            return build_Data;
        }
        public string genDataQR(String transectionID, String billNo, String refNo, decimal amount,String description) {
            string _amount =  String.Format("{0:#0}", amount);

            if (description == "") {
                description = "PAYSMLPOS";
            }

            //Version Information.
            string v_00 = BCELPayment._PAYLOAD;

            //Select Mode.
            string v_01 = BCELPayment._QR_TYPE_STATIC;

            //Merchant Information
            string v_mcid = this.makeMessage("02", this._mcid);
            // This layout nests the merchant id as sub-block "02" inside block 33 after _IIN and
            // _APP_ID, where the Lao layout uses "03" inside 38.
            string v_33 = this.makeMessage("33", BCELPayment._IIN + BCELPayment._APP_ID + v_mcid);

            //Merchant Attributes.
            string v_mcc = (this._mcc != "") ? this.makeMessage("52", this._mcc) : "";
            string v_amount_currency = BCELPayment.TRANSACTION_CURRENCY;


            //Specify the final transaction amount
            string v_amount_data = amount != 0 ? this.makeMessage("54", _amount) : "";

            string v_amount_country = BCELPayment._COUNTRY_CODE;

            string v_mc_city = BCELPayment._MERCHANT_CITY;


            //Additional Data Fields.
            string v_AdditionalDataFiled = "";

            string v_AdditionalBillNo = (billNo != "") ? this.makeMessage("01", billNo) : "";
            string v_AdditionalTransectionID = (transectionID != "") ? this.makeMessage("05", transectionID) : "";
            string v_AdditionalRefNo = (refNo != "") ? this.makeMessage("07", refNo) : "";
            string v_Description = this.makeMessage("08", description);

            v_AdditionalDataFiled = this.makeMessage("62", v_AdditionalBillNo + v_AdditionalTransectionID + v_AdditionalRefNo + v_Description);

            //Verify Code will be added later.
            string v_verify = "6304";

            // Same order as genDataLaoQR but with _QR_TYPE_STATIC, block 33 and no merchant-name
            // block.
            string build_Data = v_00 + v_01 + v_33 + v_mcc + v_amount_currency + v_amount_data + v_amount_country + v_mc_city + v_AdditionalDataFiled + v_verify;

            return build_Data;
        }
        //Code[1,2] | Length[3,4] | Data[5,5 + Length]
        public string makeMessage(string blockid, string data) {
            //Convert Block Id
            string _blockid = blockid.PadLeft(2, '0');

            // Length is the character count padded to two digits, e.g. makeMessage("01","INV7")
            // gives "0104INV7"; the nested blocks rely on this, since an outer length includes the
            // inner headers.
            string _length = data.Length.ToString().PadLeft(2, '0');
            return _blockid + _length + data;
        }


        //Calculate Check Sum From Data.
        public string crc16(string data) {
            CRC16 crc = new CRC16(data);
            // CRC16 receives the data through its constructor; the string returned here is
            // upper-cased and padded by the callers.
            return crc.ComputeChecksum("");
        }

        //BCEL Online Payment
        public string _processPayment(String sendPayUrl,String uuid) {
            payTransection _transectionUUID = new payTransection();
            _transectionUUID.uuid = uuid;
            var input = Newtonsoft.Json.JsonConvert.SerializeObject(_transectionUUID);

            var client = new RestClient(sendPayUrl);
            var request = new RestRequest(Method.POST);
            

            request.AddHeader("cache-control", "no-cache");
            request.AddHeader("content-type", "application/json");
            
            request.AddParameter("application/json", input.ToString(), ParameterType.RequestBody);
            // Synchronous call; the raw body is returned only on HTTP 200 and null for any other
            // status, leaving parsing to the caller.
            IRestResponse response = client.Execute(request);

            if (response.StatusCode == HttpStatusCode.OK)
            {
                var outputStr = response.Content.ToString();
                return outputStr;
            }
            else
            {
                return null;
            }
        }

        //BCEL Response
        public BCELPaymentResponse _processPaymentResponse(String uuid) {
            // The default setting value ends with "?", so the query string is appended directly;
            // mcid and uuid are concatenated as given.
            var client = new RestClient(BCELPayment._BCEL_CHECKING_PAYMENT_URL+"mcid="+_mcid+"&uuid="+uuid);
            var request = new RestRequest(Method.GET);

            request.AddHeader("cache-control", "no-cache");
            request.AddHeader("content-type", "application/json");
            
            IRestResponse response = client.Execute(request);

            if (response.StatusCode == HttpStatusCode.OK)
            {
                var outputStr = response.Content.ToString();
                // A non-200 status gives null, and a 200 body that cannot be parsed also gives
                // null through phasePaymentResponse.
                return this.phasePaymentResponse(outputStr);
            }
            else
            {
                return null;
            }


        }

        /// <summary>
        /// Any deserialization exception is swallowed and null is returned, so a malformed reply
        /// looks the same to callers as a failed request.
        /// </summary>
        public BCELPaymentResponse phasePaymentResponse(string response) {
            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<BCELPaymentResponse>(response);
            }
            catch {

            }
            return null;
        }
    }
}
