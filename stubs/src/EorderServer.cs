// Stand-in for the e-order service that 017's FenvoLia._eorderProductSync feeds (setting
// FenbetoEorderUrl, read into MyLib._myGlobal._fenbetoEorderUrl):
// - GET /api/itemsync/shopguid?product_code=..&database_name=..: the shop's key (text), the same
//   for the same product code and database; 400 when either is empty;
// - POST /api/itemsync/store {"data":[items]} and POST /api/itemsync/storeimage {item_code,
//   image_guid, image_file (base64)}, each with the shop's key in header "shopguid": 401 for an
//   unknown key, 400 for an image that is not base64; else the post is kept (Batches, Images)
//   and answered {"success":true}.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class EorderServer : LocalHttpServer
    {
        readonly object _lock = new object();
        readonly HashSet<string> _keys = new HashSet<string>();
        readonly List<JArray> _batches = new List<JArray>();
        readonly List<JObject> _images = new List<JObject>();

        public EorderServer() : this(0)
        {
        }

        public EorderServer(int port) : base(port)
        {
        }

        /// <summary>The item batches posted to /store, in order of arrival.</summary>
        public List<JArray> Batches
        {
            get { lock (this._lock) { return new List<JArray>(this._batches); } }
        }

        /// <summary>The pictures posted to /storeimage, in order of arrival.</summary>
        public List<JObject> Images
        {
            get { lock (this._lock) { return new List<JObject>(this._images); } }
        }

        protected override LocalHttpReply Answer(LocalHttpRequest request)
        {
            string path = request.Path.TrimEnd('/');
            if (request.Method == "GET" && path == "/api/itemsync/shopguid")
            {
                string product = request.Query["product_code"] ?? "";
                string database = request.Query["database_name"] ?? "";
                if (product.Length == 0 || database.Length == 0)
                {
                    return new LocalHttpReply(400, "Bad Request", "product_code and database_name are required");
                }
                string key;
                using (MD5 md5 = MD5.Create())
                {
                    key = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(product + "/" + database))).ToString();
                }
                lock (this._lock)
                {
                    this._keys.Add(key);
                }
                return new LocalHttpReply(200, "OK", key) { ContentType = "text/plain" };
            }
            if (request.Method == "POST" && (path == "/api/itemsync/store" || path == "/api/itemsync/storeimage"))
            {
                string key = request.Headers["shopguid"] ?? "";
                lock (this._lock)
                {
                    if (this._keys.Contains(key) == false)
                    {
                        return new LocalHttpReply(401, "Unauthorized", "{\"success\":false,\"message\":\"unknown shopguid\"}");
                    }
                }
                JObject body = JObject.Parse(request.Body);
                if (path == "/api/itemsync/store")
                {
                    JArray data = body["data"] as JArray;
                    if (data == null)
                    {
                        return new LocalHttpReply(400, "Bad Request", "{\"success\":false,\"message\":\"data is required\"}");
                    }
                    lock (this._lock)
                    {
                        this._batches.Add(data);
                    }
                }
                else
                {
                    try
                    {
                        Convert.FromBase64String((string)body["image_file"] ?? "");
                    }
                    catch (FormatException)
                    {
                        return new LocalHttpReply(400, "Bad Request", "{\"success\":false,\"message\":\"image_file is not base64\"}");
                    }
                    lock (this._lock)
                    {
                        this._images.Add(body);
                    }
                }
                return new LocalHttpReply(200, "OK", "{\"success\":true}");
            }
            return new LocalHttpReply(404, "Not Found", "");
        }
    }
}
