/*
 * Asks a remote payment service whether a QR bill payment has been made. The service is built with
 * a base URL and a biller id. CheckPayment copies the references and amount from a PaymentQRDetail
 * into a BillPaymentConfirmRequest, serializes it to JSON and POSTs it to the confirm path. An
 * HTTP 200 reply whose responseCode is "000" yields the confirmation data; any other status or
 * code yields null.
 */
using Newtonsoft.Json;
using System;
using System.Web;

namespace MyLib.PaymentGateway
{
    public class SMLQRService 
    {
        String billerId;
        String serviceUrl;
        private const string paymentConfirmContextPath = @"/payment/check/transaction/";

        public SMLQRService(String url, String billerId)
        {
            this.serviceUrl = url;
            this.billerId = billerId;
        }

        public SMLQRPaymentConfirm CheckPayment(PaymentQRDetail paymentQRDetail)
        {
            BillPaymentConfirmRequest requestPayment = new BillPaymentConfirmRequest();
            requestPayment.billerId = billerId;
            requestPayment.ref1 = paymentQRDetail._ref1;
            requestPayment.ref2 = paymentQRDetail._ref2;
            requestPayment.amount = paymentQRDetail._amount;

            return CheckPayment(requestPayment);
        }

        public SMLQRPaymentConfirm CheckPayment(BillPaymentConfirmRequest payload)
        {
            String url = serviceUrl + paymentConfirmContextPath;

            // The client gets only the base URL, and the confirm path is passed separately to
            // Execute.
            _restClient client = new _restClient(serviceUrl);
            client.ContentType = "application/json";

            String jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(payload);

            System.Net.HttpWebResponse response = client.Execute(paymentConfirmContextPath, HttpVerb.POST, jsonData);

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                string strResponse = client.ReadResponse(response);

                SMLPaymentConfirmResponse checkResponse = JsonConvert.DeserializeObject<SMLPaymentConfirmResponse>(strResponse);
                // A 200 reply with any other code still ends in null; a reply without responseCode
                // makes this call throw on null.
                if (checkResponse.responseCode.Equals("000"))
                {
                    return checkResponse.data;
                }
            }

            return null;
        }


    }

    /// <summary>
    /// JSON body for the confirm path; with no naming attributes, Newtonsoft writes the property
    /// names as the keys.
    /// </summary>
    public class BillPaymentConfirmRequest
    {
        public string billerId { get; set; }
        public string ref1 { get; set; }
        public string ref2 { get; set; }
        public decimal amount { get; set; }
    }

    /// <summary>
    /// Details of a confirmed payment, read from the data field of the service reply.
    /// </summary>
    public class SMLQRPaymentConfirm
    {
        public string billerId { get; set; }
        public string transactionId { get; set; }
        public DateTime transactionDate { get; set; }
        public string ref1 { get; set; }
        public string ref2 { get; set; }
        public decimal amount { get; set; }
        public string approvalCode { get; set; }
        public string approvalRef { get; set; }
        public string fromBank { get; set; }
        public string fromName { get; set; }
    }

    /// <summary>
    /// Envelope of the service reply; only responseCode "000" is treated as success.
    /// </summary>
    public class SMLPaymentConfirmResponse
    {
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public SMLQRPaymentConfirm data { get; set; }
    }
}
