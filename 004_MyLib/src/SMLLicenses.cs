/*
 * SMLLicenses is the license record that the product-code and server-id lookups deserialize
 * directly, and that RegisterServerResponse carries as its data. SMLClientActive describes one
 * client's activity. It can be built empty and filled through its setters, or built by a
 * constructor that copies its arguments and stores the active time as formatted text.
 */
using System;

namespace MyLib
{
    public class SMLLicenses
    {
        public int roworder { get; set; }
        public string product_code { get; set; }
        public string id { get; set; }
        public string company { get; set; }
        public string call_center_id { get; set; }
        public int max_user { get; set; }
        public string last_ip { get; set; }
        public string user_code { get; set; }
        public string user_password { get; set; }
        public string last_ip_update { get; set; }
        public string version_code { get; set; }
        public string keyword { get; set; }
        public string purchase_date { get; set; }
        public string last_ma { get; set; }
    }

    public class SMLClientActive
    {
        public string computer_name { get; set; }
        public string product_code { get; set; }
        public string os_name { get; set; }
        public string database_name { get; set; }
        public string active_time { get; set; }
          public string service_url { get; set; }
        public string program_name { get; set; }

        /// <summary>
        /// An empty instance can be filled property by property, which is how a serializer
        /// populates objects.
        /// </summary>
        public SMLClientActive()
        {

        }

        public SMLClientActive(string computerName, string productCode, string osName, string databaseName,DateTime activeTime , string serviceUrl , string programName)
        {
            System.Globalization.CultureInfo cultureinfo = new System.Globalization.CultureInfo("th-TH");
            computer_name = computerName;
            product_code = productCode;
            os_name = osName;
            database_name = databaseName;
            // The custom format writes the date and time with a literal T between them, followed
            // by the UTC offset from zzz, such as +07:00.
            active_time = activeTime.ToString("yyyy-MM-ddTHH:mm:sszzz");
            service_url = serviceUrl;
            program_name = programName;
        }
    }
}
