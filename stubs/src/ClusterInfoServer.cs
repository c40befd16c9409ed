// Stand-in for the Java web service whose cluster information 004's MyLib._myRESTFrameWork
// reads (the server address it is given, or _myGlobal's first web-service server):
// - GET /SMLJavaWebService/rest/v1: 200, the service is up;
// - GET /SMLJavaWebService/rest/v1/clusterinfo: the cluster as _clusterInfo reads it: its name,
//   its providers ("CODE,Name"), one configuration file per provider ("SMLConfig<CODE>.xml"),
//   and no register code (no licence is held or made here).
using System;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class ClusterInfoServer : LocalHttpServer
    {
        const string _root = "/SMLJavaWebService/rest/v1";

        readonly string _clusterName;
        readonly string[] _providers;

        /// <summary>A cluster named clusterName serving the providers ("PG,PostgreSQL", ...).</summary>
        public ClusterInfoServer(string clusterName, params string[] providers) : base(0)
        {
            this._clusterName = clusterName ?? "";
            this._providers = providers ?? new string[0];
        }

        protected override LocalHttpReply Answer(LocalHttpRequest request)
        {
            if (request.Method != "GET")
            {
                return new LocalHttpReply(405, "Method Not Allowed", "");
            }
            string path = request.Path.TrimEnd('/');
            if (path == _root)
            {
                return new LocalHttpReply(200, "OK", "{\"status\":\"up\"}");
            }
            if (path == _root + "/clusterinfo")
            {
                JArray configs = new JArray();
                foreach (string provider in this._providers)
                {
                    configs.Add("SMLConfig" + provider.Split(',')[0] + ".xml");
                }
                JObject info = new JObject();
                info["clusterName"] = this._clusterName;
                info["hasClusterConfig"] = configs.Count > 0;
                info["registerCode"] = "";
                info["hasRegisterCode"] = false;
                info["configList"] = configs;
                info["providerList"] = new JArray(this._providers);
                info["registerFileData"] = "";
                return new LocalHttpReply(200, "OK", info.ToString());
            }
            return new LocalHttpReply(404, "Not Found", "");
        }
    }
}
