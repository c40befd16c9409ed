using System;
using System.IO;
using System.Net;
using System.Text;

namespace MyLib
{
    /// <summary>
    /// A small HTTP client for JSON services: a base address and Execute(path, verb, body), or a
    /// full address with its verb and body and MakeRequest(). A 4xx/5xx answer is returned, not
    /// thrown, so callers can test StatusCode.
    /// </summary>
    public class _restClient
    {
        public string EndPoint = "";
        public HttpVerb Method = HttpVerb.GET;
        public string ContentType = "application/json";
        public string PostData = "";

        public _restClient(string endPoint)
        {
            this.EndPoint = endPoint ?? "";
        }

        public _restClient(string endPoint, HttpVerb method, string postData)
        {
            this.EndPoint = endPoint ?? "";
            this.Method = method;
            this.PostData = postData ?? "";
        }

        /// <summary>Sends the request to EndPoint + path; the answer whatever its status.</summary>
        public HttpWebResponse Execute(string path, HttpVerb method, string body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.EndPoint.TrimEnd('/') + ((path == null || path.Length == 0) ? "" : "/" + path.TrimStart('/')));
            request.Method = method.ToString();
            request.ContentType = this.ContentType;
            request.Timeout = 30000;
            if (body != null && body.Length > 0 && method != HttpVerb.GET)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                request.ContentLength = bytes.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            else if (method != HttpVerb.GET)
            {
                request.ContentLength = 0;
            }
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                if (ex.Response is HttpWebResponse)
                {
                    return (HttpWebResponse)ex.Response;
                }
                throw;
            }
        }

        /// <summary>The body of an answer as text.</summary>
        public string ReadResponse(HttpWebResponse response)
        {
            using (Stream stream = response.GetResponseStream())
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>Sends Method with PostData to EndPoint; the body of a success answer, else an exception.</summary>
        public string MakeRequest()
        {
            using (HttpWebResponse response = Execute("", this.Method, this.PostData))
            {
                string text = ReadResponse(response);
                if ((int)response.StatusCode >= 400)
                {
                    throw new WebException("Request failed: " + ((int)response.StatusCode).ToString() + " " + response.StatusDescription + " " + text);
                }
                return text;
            }
        }
    }
}
