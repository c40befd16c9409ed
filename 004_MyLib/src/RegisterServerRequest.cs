/*
 * Data shapes for the registration service's JSON. RegisterServerRequest is serialized as the body
 * of RegisterSMLServer's POST, and the two response classes are deserialized from replies. Each
 * response wraps a success flag and a message around a data payload. Property names match the JSON
 * keys exactly.
 */
namespace MyLib
{
    public class RegisterServerRequest
    {
        public string product_code { get; set; }
        public string server_id { get; set; }
        public string address { get; set; }
        public string emr_user { get; set; }
        public string emr_password { get; set; }
    }

    public class RegisterServerResponse
    {
        public bool success { get; set; }
        public string message { get; set; }
        public SMLLicenses data { get; set; }
    }

    public class ServerAddressResponse
    {
        public bool success { get; set; }
        public string message { get; set; }
        public ServerAddress data { get; set; }
    }

    public class ServerAddress
    {
        public string product_code { get; set; }
        public string id { get; set; }
        public string call_center_id { get; set; }
        public string last_ip { get; set; }
        public string last_ip_update { get; set; }
    }
}
