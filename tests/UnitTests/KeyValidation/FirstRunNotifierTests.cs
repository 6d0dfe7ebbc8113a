/*
 * Drives the first-run notifier against an HTTP listener on the loopback address and checks what
 * it sends and how it reports each kind of answer. Results arrive only through the StatusChanged
 * event, so SendFirstRunAsync turns the first event that is not StillWorking into a task with a
 * time limit. RefusingActivationServer records the path, body and headers of the last request it
 * served. The tests compare these with the request data and keys given to the notifier. Argument
 * and subscription checks throw before any send.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using ObsaDex.KeyValidation.FirstRun;
using ObsaDex.KeyValidation.Validation;
using Xunit;

namespace UnitTests.KeyValidation
{
    public class FirstRunNotifierTests
    {
        /// <summary>
        /// Shared by every test; its identifier and version are what the first test expects in the
        /// posted JSON.
        /// </summary>
        private static readonly FirstRunRequest Request = new FirstRunRequest("machine-1", "Recorder", "20.0.3");

        [Fact]
        public async Task FirstRunWithKeyIsPostedSignedAndTheRefusalReported()
        {
            // A 200 answer whose JSON has Success false counts as a refusal, reported as Error
            // rather than as a transport failure.
            using var server = new RefusingActivationServer(HttpStatusCode.OK, "{\"Success\":false}");

            var args = await SendFirstRunAsync(server.Url);

            Assert.Equal(FirstRunResult.Error, args.FirstRunResult);
            Assert.Equal("/v/1/activation/FirstRunWithKey", server.Path);
            using var body = JsonDocument.Parse(server.Body);
            Assert.Equal("machine-1", body.RootElement.GetProperty("UniqueIdentifier").GetString());
            Assert.Equal("20.0.3", body.RootElement.GetProperty("ProductVersion").GetString());
            Assert.Equal("public", server.ApiKey);
            // The signature is the Base64 HMAC-SHA256 of the exact body bytes, keyed with the
            // secret given to the constructor, while the public key goes as-is in X-Api-Key.
            Assert.Equal(Convert.ToBase64String(HMACSHA256.HashData(Encoding.UTF8.GetBytes("secret"), Encoding.UTF8.GetBytes(server.Body))), server.Signature);
        }

        [Theory]
        [InlineData(HttpStatusCode.InternalServerError, FirstRunResult.ServerError)]
        [InlineData(HttpStatusCode.ProxyAuthenticationRequired, FirstRunResult.ProxyError)]
        public async Task ErrorAnswersBecomeTheirErrorResult(HttpStatusCode status, FirstRunResult expected)
        {
            // Empty body: only the status code decides the result here.
            using var server = new RefusingActivationServer(status, "");

            var args = await SendFirstRunAsync(server.Url);

            Assert.Equal(expected, args.FirstRunResult);
            // The error text names the exception type the HTTP call raised.
            Assert.Contains("HttpRequestException", args.ErrorInformation);
        }

        [Fact]
        public async Task AnUnreachableServerIsAConnectionError()
        {
            // The port was free when chosen and nothing listens on it, so the connection itself
            // fails.
            var args = await SendFirstRunAsync(new Uri($"http://127.0.0.1:{FreePort()}/"));

            Assert.Equal(FirstRunResult.InternetConnectionError, args.FirstRunResult);
        }

        [Fact]
        public void BadCallsThrowBeforeAnyRequest()
        {
            // Every call below throws synchronously, so this address is never contacted.
            var notifier = new FirstRunNotifier(new LoopbackUrlProvider(new Uri("http://127.0.0.1:1/")), "public", "secret");

            Assert.Throws<InvalidOperationException>(() => notifier.SendFirstRunWithKeyAsync(Request, -1));
            // Subscribing first lets the next call get past the subscriber check to the argument
            // check.
            notifier.StatusChanged += (sender, args) => { };
            // A whitespace-only identifier is refused.
            Assert.Throws<ArgumentException>(() => notifier.SendFirstRunWithKeyAsync(new FirstRunRequest(" ", "Recorder", "20.0.3"), -1));
            // An empty secret is refused already by the constructor.
            Assert.Throws<ArgumentException>(() => new FirstRunNotifier(new LoopbackUrlProvider(new Uri("http://127.0.0.1:1/")), "public", ""));
        }

        private static async Task<FirstRunEventArgs> SendFirstRunAsync(Uri url)
        {
            var result = new TaskCompletionSource<FirstRunEventArgs>();
            var notifier = new FirstRunNotifier(new LoopbackUrlProvider(url), "public", "secret");
            // Events keep arriving while the request runs; StillWorking ones are skipped, and
            // TrySetResult keeps later final events from throwing.
            notifier.StatusChanged += (sender, args) =>
            {
                if (args.FirstRunResult != FirstRunResult.StillWorking)
                {
                    result.TrySetResult(args);
                }
            };

            // The returned task is not awaited: the outcome is taken from the event instead.
            notifier.SendFirstRunWithKeyAsync(Request, 100);

            // Throws TimeoutException if no final status arrives within 20 seconds.
            return await result.Task.WaitAsync(TimeSpan.FromSeconds(20));
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port, and stopping the listener releases it for
            // the caller.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Returns the given URI whatever Server is set to.
        /// </summary>
        private class LoopbackUrlProvider : IUrlProvider
        {
            private readonly Uri _uri;

            public LoopbackUrlProvider(Uri uri)
            {
                _uri = uri;
            }

            public ServerEnvironment Server { get; set; } = ServerEnvironment.Local;

            public Uri GetServerUri() => _uri;
        }

        /// <summary>
        /// The activation service on this machine: answers every request with the same refusal and
        /// keeps the last request it saw.
        /// </summary>
        private sealed class RefusingActivationServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();

            public RefusingActivationServer(HttpStatusCode status, string answer)
            {
                // HttpListener prefixes must end with a slash, which this URI's string does.
                Url = new Uri($"http://127.0.0.1:{FreePort()}/");
                _listener.Prefixes.Add(Url.ToString());
                _listener.Start();
                // Serves requests one at a time on a background task, and each request overwrites
                // the recorded values.
                Task.Run(async () =>
                {
                    while (_listener.IsListening)
                    {
                        var context = await _listener.GetContextAsync();
                        using (var reader = new StreamReader(context.Request.InputStream))
                        {
                            Body = reader.ReadToEnd();
                        }
                        Path = context.Request.Url.AbsolutePath;
                        ApiKey = context.Request.Headers["X-Api-Key"];
                        Signature = context.Request.Headers["X-Api-Signature"];
                        // The status is set before the body is written, since it goes out with the
                        // headers.
                        context.Response.StatusCode = (int)status;
                        var bytes = Encoding.UTF8.GetBytes(answer);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                });
            }

            public Uri Url { get; }

            public string Path { get; private set; }

            public string Body { get; private set; }

            public string ApiKey { get; private set; }

            public string Signature { get; private set; }

            /// <summary>
            /// Closing the listener ends the pending wait for a request and so ends the serving
            /// loop.
            /// </summary>
            public void Dispose() => _listener.Close();
        }
    }
}
