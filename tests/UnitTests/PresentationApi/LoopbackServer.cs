using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnitTests.PresentationApi
{
    /// <summary>
    /// Stands in for the presentation API server: answers one request at a time on a free
    /// 127.0.0.1 port and keeps what it received.
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public LoopbackServer()
        {
            // Port 0 lets the operating system pick a free port, and the probe is stopped so that
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port;
            // HttpListener prefixes must end in '/', which BaseUrl leaves off.
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Start();
        }

        /// <summary>Without a trailing '/': the client adds it.</summary>
        public string BaseUrl { get; }

        public string Method { get; private set; }
        public string PathAndQuery { get; private set; }
        public NameValueCollection Headers { get; private set; }
        public byte[] Body { get; private set; }
        public string BodyText => Encoding.UTF8.GetString(Body);

        /// <summary>Answers the next request with the given status and body.</summary>
        public async Task AnswerAsync(int status, string body, string contentType = "application/json")
        {
            // Each call accepts exactly one request, and the values recorded below are overwritten
            // by the next call.
            var context = await _listener.GetContextAsync();
            Method = context.Request.HttpMethod;
            PathAndQuery = context.Request.RawUrl;
            Headers = context.Request.Headers;
            using (var received = new MemoryStream())
            {
                await context.Request.InputStream.CopyToAsync(received);
                Body = received.ToArray();
            }

            context.Response.StatusCode = status;
            // With a null body only the status is sent.
            if (body != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = contentType;
                context.Response.ContentLength64 = bytes.Length;
                await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
            }
            // Closing the response completes it for the client.
            context.Response.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
