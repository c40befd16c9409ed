/*
 * Checks that Newtonsoft.Json works by turning a fixed JSON license record into an SMLLicenses
 * object. The test passes when deserialization gives back a non-null object.
 */
using System;
using MyLib.PaymentGateway;
using Newtonsoft.Json;

namespace MyLib.LibraryTest
{
    public class jsonNewTonSoftTests : ILibTests
    {
        /// <summary>
        /// Label this test reports itself under.
        /// </summary>
        public String processName
        {
            get
            { return "JSON.newtonsoft"; }
        }

        public Boolean doTest()
        {
            String json = @"{   ""roworder"": 53,  ""product_code"": ""222222222222"",  ""id"": """",  ""company"": ""ร้านทดสอบ"",  ""call_center_id"": ""0987"",  ""max_user"": ""10"",  ""last_ip"": ""203.0.113.15"",  ""user_code"": ""USER_CODE"",  ""user_password"": ""USER_PASSWORD"",  ""last_ip_update"": ""2020-04-16T01:33:32.973645Z"",  ""version_code"": ""999"",  ""keyword"": """",  ""purchase_date"": ""0001-01-01T00:00:00Z"",  ""last_ma"": ""0001-01-01T00:00:00Z""}";

            SMLLicenses deserializedProduct = JsonConvert.DeserializeObject<SMLLicenses>(json);

            // No field values are compared, so only a null result fails; malformed JSON makes
            // DeserializeObject throw instead of returning false.
            return deserializedProduct != null;
        }
    }
}
