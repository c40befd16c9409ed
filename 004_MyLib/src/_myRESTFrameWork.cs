/*
 * Retrieves cluster information from a REST web service and deserializes its JSON body into a
 * _clusterInfo. GetClusterInfo first probes the versioned root path through testConnect, then
 * sends a GET to the cluster info path, returning null when the probe fails or the status isn't
 * OK.
 */
using System;


using System.Net;
using Newtonsoft.Json;

namespace MyLib
{
    public class _myRESTFrameWork
    {

        const string REST_CONNECTION_CHECK = "/SMLJavaWebService/rest/v1";

        const string CLUSTER_INFO_ENDPOINT = "/SMLJavaWebService/rest/v1/clusterinfo";

        string _webServiceUrl = "";


        public _myRESTFrameWork(string serverUrl)
        {

            if (!serverUrl.StartsWith("http"))
            {
                serverUrl = "http://" + serverUrl;
            }

            _webServiceUrl = serverUrl;
        }

        public _myRESTFrameWork()
        {
            _webServiceUrl = _myGlobal._getFirstWebServiceServer;
        }

        public _clusterInfo GetClusterInfo()
        {

            if (!testConnect()) return null;


            _restClient rc = new _restClient(_webServiceUrl);
            rc.ContentType = "application/json";

            HttpWebResponse webResponse = rc.Execute(CLUSTER_INFO_ENDPOINT, HttpVerb.GET, "");

            if (webResponse.StatusCode == System.Net.HttpStatusCode.OK)
            {
                string strRet = rc.ReadResponse(webResponse);

                _clusterInfo r = Newtonsoft.Json.JsonConvert.DeserializeObject<_clusterInfo>(strRet);

                return r;
            }

            return null;
        }

        private bool testConnect()
        {
            // The probe targets the version root rather than the cluster info path, so passing it
            // does not ensure the later GET returns OK.
            return _myGlobal._checkConnectionAvailable(_webServiceUrl + REST_CONNECTION_CHECK);
        }
    }
}
