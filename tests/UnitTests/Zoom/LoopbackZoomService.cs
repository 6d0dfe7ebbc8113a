using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UnitTests.Zoom
{
    /// <summary>
    /// Loopback stand-in for the meeting service: answers each request with what the test's
    /// handler gives, and keeps the requested paths and queries.
    /// </summary>
    internal sealed class LoopbackZoomService : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<HttpListenerRequest, (int status, byte[] body)> _handler;

        public LoopbackZoomService(Func<HttpListenerRequest, (int status, byte[] body)> handler)
        {
            _handler = handler;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = $"http://127.0.0.1:{port}";
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public string BaseUrl { get; }

        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                Requests.Enqueue(context.Request.Url.PathAndQuery + " " + context.Request.Headers["Authorization"]);
                var (status, body) = _handler(context.Request);
                context.Response.StatusCode = status;
                context.Response.ContentLength64 = body.Length;
                await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            // Close alone: after Stop, Close looks the port up again and fails if another test now holds it.
            _listener.Close();
        }
    }
}
