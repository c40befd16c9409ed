// Stand-in for the licence registry service that 004's MyLib.SMLRegisterService calls
// (setting RegisterServiceUrl). It holds no licence and registers nothing, so it refuses every
// request, each the way its route answers a refusal:
// - PUT /sendaddr {product_code, address}: 403, "product not registered";
// - GET /serverid/{id} and GET /productcode/{code}: 404, no licence for that id or code;
// - GET /emrcode/{user}/{password}: 200 {"success":false,"message":..}, no data;
// - POST /registerlicenses {product_code, server_id, ...}: 500 with the status text
//   "Registration refused: <product_code>".
// No key is ever made or handed out.
using System;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class LicenseRegistryServer : LocalHttpServer
    {
        /// <summary>The base path the registry serves under, as in its address ".../v1".</summary>
        public const string BasePath = "/v1";

        public LicenseRegistryServer() : this(0)
        {
        }

        public LicenseRegistryServer(int port) : base(port)
        {
        }

        /// <summary>The address to put in setting RegisterServiceUrl.</summary>
        public string RegistryUrl
        {
            get { return this.Url + BasePath; }
        }

        protected override LocalHttpReply Answer(LocalHttpRequest request)
        {
            if (request.Path.StartsWith(BasePath + "/") == false)
            {
                return new LocalHttpReply(404, "Not Found", "");
            }
            string[] route = request.Path.Substring(BasePath.Length + 1).Split('/');
            switch (route[0])
            {
                case "sendaddr":
                    if (request.Method == "PUT")
                    {
                        return new LocalHttpReply(403, "Forbidden", _refusal("product not registered: " + (string)JObject.Parse(request.Body)["product_code"]));
                    }
                    break;
                case "serverid":
                case "productcode":
                    if (request.Method == "GET" && route.Length == 2)
                    {
                        return new LocalHttpReply(404, "Not Found", _refusal("no licence for " + route[1]));
                    }
                    break;
                case "emrcode":
                    if (request.Method == "GET" && route.Length == 3)
                    {
                        return new LocalHttpReply(200, "OK", _refusal("no licence registered for user " + route[1]));
                    }
                    break;
                case "registerlicenses":
                    if (request.Method == "POST")
                    {
                        string product = (string)JObject.Parse(request.Body)["product_code"];
                        return new LocalHttpReply(500, "Registration refused: " + product, _refusal("registration refused: " + product));
                    }
                    break;
            }
            return new LocalHttpReply(404, "Not Found", "");
        }

        static string _refusal(string message)
        {
            JObject reply = new JObject();
            reply["success"] = false;
            reply["message"] = message;
            return reply.ToString();
        }
    }
}
