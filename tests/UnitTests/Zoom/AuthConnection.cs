using System;
using System.Buffers.Text;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json.Linq;
using Zoom.Cryptography;
using Zoom.Properties;

namespace UnitTests.Zoom
{
    /// <summary>
    /// The auth connection's part: publishes an RSA key, opens each token request with it,
    /// checks the PKCE verifier against the challenge the browser was sent, and answers with
    /// tokens sealed with the request's session key.
    /// </summary>
    internal sealed class AuthConnection : IDisposable
    {
        private readonly RSA _rsa = RSA.Create(2048);
        private readonly LoopbackZoomService _service;

        public AuthConnection(Func<string, string, int?> tokensFor)
        {
            _service = new LoopbackZoomService(request =>
            {
                if (request.Url.AbsolutePath == "/.well-known/jwks.json")
                {
                    var key = _rsa.ExportParameters(false);
                    return (200, Encoding.UTF8.GetBytes(new JObject { ["keys"] = new JArray(new JObject
                        { ["n"] = Base64Url.EncodeToString(key.Modulus), ["e"] = Base64Url.EncodeToString(key.Exponent) }) }.ToString()));
                }
                var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
                byte[] sessionKey = _rsa.Decrypt(Base64Url.DecodeFromChars(form["encrypted_session_key"]), RSAEncryptionPadding.OaepSHA256);
                string grant = new EnvelopeCrypto().DecryptPayload(form["encrypted_payload"], sessionKey);
                bool verified = form["grant_type"] != "authorization_code" ||
                    Base64Url.EncodeToString(SHA256.HashData(Encoding.ASCII.GetBytes(form["code_verifier"]))) == Challenge;
                int? expiresIn = verified ? tokensFor(form["grant_type"], grant) : null;
                if (expiresIn == null)
                    return (400, new byte[0]);
                string tokens = new JObject { ["access_token"] = "access-" + grant, ["refresh_token"] = "refresh-" + grant, ["expires_in"] = expiresIn }.ToString();
                return (200, Encoding.UTF8.GetBytes(new JObject { ["encrypted_payload"] = new EnvelopeCrypto().EncryptPayload(tokens, sessionKey) }.ToString()));
            });
            Settings.Default.AuthConnectionUrl = _service.BaseUrl + "/";
        }

        public string Challenge { get; set; }

        /// <summary>
        /// The browser: points the redirect address at a free loopback port; the user signs in and
        /// the service sends the browser back there with the code.
        /// </summary>
        public Func<string, bool> Browser(string code)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Settings.Default.RedirectUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/zoom/signin";
            probe.Stop();
            return url =>
            {
                Challenge = HttpUtility.ParseQueryString(new Uri(url).Query)["code_challenge"];
                Task.Run(() => new HttpClient().GetAsync(Settings.Default.RedirectUrl + "?code=" + code));
                return true;
            };
        }

        public void Dispose() => _service.Dispose();
    }
}
