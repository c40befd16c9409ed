// Helper of the web-service stand-ins below (payment gateways, licence registry, cluster info,
// e-order): a small HTTP server on 127.0.0.1 (a free port, or the one given) that hands each
// request to the stand-in and sends back its answer. The program reaches a stand-in through the
// setting or argument that holds that service's address (see each stand-in).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
    /// <summary>A request as a stand-in sees it: method, path, query, headers and body text.</summary>
    public class LocalHttpRequest
    {
        public string Method = "";
        /// <summary>The path, unescaped, without the query.</summary>
        public string Path = "";
        public NameValueCollection Query = new NameValueCollection();
        public NameValueCollection Headers = new NameValueCollection();
        public string Body = "";
    }

    /// <summary>A stand-in's answer.</summary>
    public class LocalHttpReply
    {
        public int Status = 200;
        public string Description = "OK";
        public string Body = "";
        public string ContentType = "application/json";

        public LocalHttpReply(int status, string description, string body)
        {
            this.Status = status;
            this.Description = description;
            this.Body = body ?? "";
        }
    }

    public abstract class LocalHttpServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly Thread _thread;

        /// <summary>The server's address, "http://127.0.0.1:port" (no trailing slash).</summary>
        public string Url { get; private set; }

        protected LocalHttpServer(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            this.Url = "http://127.0.0.1:" + port.ToString();
            this._listener.Prefixes.Add(this.Url + "/");
            this._listener.Start();
            this._thread = new Thread(this._serve);
            this._thread.IsBackground = true;
            this._thread.Start();
        }

        /// <summary>The stand-in's answer to one request.</summary>
        protected abstract LocalHttpReply Answer(LocalHttpRequest request);

        void _serve()
        {
            while (this._listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = this._listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                LocalHttpReply reply;
                try
                {
                    LocalHttpRequest request = new LocalHttpRequest();
                    request.Method = context.Request.HttpMethod;
                    request.Path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                    request.Query = context.Request.QueryString;
                    request.Headers = context.Request.Headers;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        request.Body = reader.ReadToEnd();
                    }
                    reply = this.Answer(request) ?? new LocalHttpReply(404, "Not Found", "");
                }
                catch (Exception ex)
                {
                    reply = new LocalHttpReply(500, "Internal Server Error", ex.Message);
                }
                try
                {
                    byte[] body = Encoding.UTF8.GetBytes(reply.Body);
                    context.Response.StatusCode = reply.Status;
                    context.Response.StatusDescription = reply.Description;
                    context.Response.ContentType = reply.ContentType + "; charset=utf-8";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        public void Dispose()
        {
            try
            {
                this._listener.Stop();
                this._listener.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
