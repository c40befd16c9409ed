/*
 * Holds one record that ties an ar_code to a web service name, provider code, database name and
 * guid, and DocNoFilter returns ar_code as its key text.
 */
using MyLib;

namespace NorreRel.MasterData
{
    public class ARCustomerConnected : SMLDataModelBase
    {

        public string ar_code { get; set; }

        public string ar_webservice_name { get; set; }

        public string ar_provider_code { get; set; }

        public string ar_database_name { get; set; }

        public string guid_code { get; set; }

        public override string DocNoFilter()
        {
            return this.ar_code;
        }
    }
}
