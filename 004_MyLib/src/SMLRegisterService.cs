/*
 * Client for the license registration REST service. Every public call creates a fresh _restClient
 * on the current base URL, sets a JSON content type, executes one request and maps the HTTP status
 * to a result. Request bodies are serialized and replies deserialized with Newtonsoft.Json. The
 * GET lookups return null on any non-OK status, UpdateLastIP returns a bool, and RegisterSMLServer
 * turns a 500 into a failed response object. The base URL is read from _myFrameWork._setting when
 * the instance is created and can be replaced through RegisterServiceURL.
 */
using System;

using System.Net;

namespace MyLib
{
    public class SMLRegisterService
    {
        // Setting RegisterServiceUrl (variable ERP_REGISTER_SERVICE_URL).
        protected string _smlRegisterServiceUrl = _myFrameWork._setting("RegisterServiceUrl", "ERP_REGISTER_SERVICE_URL", "http://licenses.registry.example/v1");
        /// <summary>
        /// ClientService reads the field on every call, so a new value applies to all later
        /// requests.
        /// </summary>
        public string RegisterServiceURL
        {
            get
            {
                return _smlRegisterServiceUrl;
            }
            set
            {
                _smlRegisterServiceUrl = value;
            }
        }

        public bool UpdateLastIP(string productCode,string ipAddr)
        {
            _restClient client = ClientService();

            client.ContentType = "application/json";
            
            UpdateAddrRequestBody body = new UpdateAddrRequestBody();
            body.product_code = productCode;
            body.address = ipAddr;
            string jsonMessage = Newtonsoft.Json.JsonConvert.SerializeObject(body);
            // The PUT body has the form {"product_code":"A","address":"B"}, and only an OK status
            // counts as success.
            HttpWebResponse response = client.Execute("/sendaddr", HttpVerb.PUT, jsonMessage);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return true;
            }
            else
            {
                // Any other status is written to the console with its description, and the method
                // returns false.
                System.Console.WriteLine(response.StatusCode.ToString() + " : " + response.StatusDescription);
                return false;
            }

        }

        public SMLLicenses FindRegisterCodeFromServerMacAddress(string MACADDRESS)
        {
            _restClient client = ClientService();

            client.ContentType = "application/json";

            // The MAC address is appended as a path segment exactly as given, so "AABB" becomes
            // /serverid/AABB.
            HttpWebResponse response = client.Execute("/serverid/" + MACADDRESS, HttpVerb.GET , "");
            if (response.StatusCode == HttpStatusCode.OK)
            {
                string responseString = client.ReadResponse(response);
                // The reply is read as a bare license record, not as a success/message wrapper.
                SMLLicenses registerData = Newtonsoft.Json.JsonConvert.DeserializeObject<SMLLicenses>(responseString);
                return registerData;
            }
            else return null;
        }

        public ServerAddressResponse FindRegisterCodeFromUserPassword(string userCode, string password)
        {
            _restClient client = ClientService();

            client.ContentType = "application/json";

            // The user code and password fill two path segments, so u1 and p1 become
            // /emrcode/u1/p1.
            HttpWebResponse response = client.Execute("/emrcode/" + userCode + "/" + password, HttpVerb.GET, "");
            if (response.StatusCode == HttpStatusCode.OK)
            {
                string responseString = client.ReadResponse(response);
                // Unlike the server-id lookup, this reply is wrapped in a success flag and message
                // around the address data.
                ServerAddressResponse registerData = Newtonsoft.Json.JsonConvert.DeserializeObject<ServerAddressResponse>(responseString);
                return registerData;
            }
            else return null;
        }

        public RegisterServerResponse RegisterSMLServer(string productCode, string serverid, string address, string user, string pass)
        {
            _restClient client = ClientService();
            client.ContentType = "application/json";

            RegisterServerRequest body = new RegisterServerRequest();
            body.product_code = productCode;
            body.server_id = serverid;
            body.address = address;
            body.emr_user = user;
            body.emr_password = pass;

            string jsonMessage = Newtonsoft.Json.JsonConvert.SerializeObject(body);

            HttpWebResponse response = client.Execute("/registerlicenses", HttpVerb.POST, jsonMessage);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                //ถ้าเปิดได้ให้อ่านข้อความกลับมา
                string responseString = client.ReadResponse(response);
                RegisterServerResponse registerResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<RegisterServerResponse>(responseString);
                return registerResponse;
            }
            else if (response.StatusCode == HttpStatusCode.InternalServerError)
            {
                //เปิดไม่ได้
                RegisterServerResponse registerResponse = new RegisterServerResponse();
                // A 500 becomes a failed response carrying the HTTP status description, so the
                // caller gets success false instead of null; any other non-OK status still returns
                // null.
                registerResponse.success = false;
                registerResponse.message = response.StatusDescription.ToString();
                return registerResponse;
            }
            else return null;
        }


        public void processRegisterProfile()
        {
        }

        /// <summary>
        /// Each call gets its own client, which is why every request method sets ContentType again.
        /// </summary>
        protected _restClient ClientService()
        {
            _restClient cl = new _restClient(_smlRegisterServiceUrl);
            return cl;
        }


        public SMLLicenses GetSMLLicensesProductCode(string code)
        {
            _restClient client = ClientService();

            client.ContentType = "application/json";

            // This follows the same GET pattern as the server-id lookup and returns the bare
            // record, or null when the status is not OK.
            HttpWebResponse response = client.Execute("/productcode/" + code, HttpVerb.GET, "");
            if (response.StatusCode == HttpStatusCode.OK)
            {
                string responseString = client.ReadResponse(response);
                SMLLicenses registerData = Newtonsoft.Json.JsonConvert.DeserializeObject<SMLLicenses>(responseString);
                return registerData;
            }
            else return null;
        }
    }
}
