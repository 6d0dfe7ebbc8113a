using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PluginCommon.Utils;
using Zoom.Cryptography;
using Zoom.ZoomAPI;

namespace Zoom.Authentication
{
    /// <summary>
    /// Signs in to the meeting service with PKCE: the browser opens the service's authorization
    /// page and brings the code back to the redirect address, where this class listens; the code
    /// is then exchanged for tokens at the auth connection. Each token request is sealed with a new
    /// session key, which travels encrypted with the public key that the auth connection
    /// publishes; its answer holds the tokens sealed with the same key. The tokens are kept for
    /// the session only.
    /// </summary>
    public sealed class ZoomAuthenticationManager : IZoomAuthenticationManager
    {
        private readonly IRequestHelper _requestHelper;
        private readonly IPkceFactory _pkceFactory;
        private readonly ISessionKeyCreator _sessionKeyCreator;
        private readonly IEnvelopeCrypto _envelopeCrypto;
        private readonly Func<string, bool> _openBrowser;
        private readonly string _serverEnvironment;
        private PkceCodes _pkceCodes;
        private HttpListener _redirectListener;
        private string _accessToken;
        private string _refreshToken;
        private DateTime _accessTokenExpiry;

        public ZoomAuthenticationManager(IRequestHelper requestHelper, IPkceFactory pkceFactory, ISessionKeyCreator sessionKeyCreator, IEnvelopeCrypto envelopeCrypto, Func<string, bool> openBrowser, string serverEnvironment)
        {
            _requestHelper = requestHelper ?? throw new ArgumentNullException(nameof(requestHelper));
            _pkceFactory = pkceFactory ?? throw new ArgumentNullException(nameof(pkceFactory));
            _sessionKeyCreator = sessionKeyCreator ?? throw new ArgumentNullException(nameof(sessionKeyCreator));
            _envelopeCrypto = envelopeCrypto ?? throw new ArgumentNullException(nameof(envelopeCrypto));
            _openBrowser = openBrowser ?? throw new ArgumentNullException(nameof(openBrowser));
            _serverEnvironment = serverEnvironment;
        }

        public Task InitializeAsync()
        {
            return Task.CompletedTask;
        }

        public bool IsSignedIn()
        {
            return _accessToken != null;
        }

        public bool IsAuthorizationInProgress()
        {
            return _redirectListener != null;
        }

        /// <summary>
        /// Listens at the redirect address, opens the authorization page and exchanges the code
        /// that comes back. False when the browser could not be opened, the wait was ended, no
        /// code came, or the exchange failed.
        /// </summary>
        public async Task<bool> AuthenticateAndSetCredentialsAsync()
        {
            KillAuthorizeThread();
            var listener = new HttpListener();
            listener.Prefixes.Add(new Uri(Constants.RedirectUrl).GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            _redirectListener = listener;
            string code;
            try
            {
                if (!PresentSignInWindow())
                    return false;
                HttpListenerContext context = await listener.GetContextAsync();
                code = context.Request.QueryString["code"];
                byte[] page = Encoding.UTF8.GetBytes(code == null ? "Sign-in failed." : "Signed in. You can close this page.");
                context.Response.ContentLength64 = page.Length;
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
            {
                return false;
            }
            finally
            {
                if (_redirectListener == listener)
                    KillAuthorizeThread();
            }

            return code != null && await RequestTokensAsync(GrantTypes.AuthorizationCode, code);
        }

        /// <summary>
        /// Makes a new PKCE pair and opens the authorization page with its challenge.
        /// </summary>
        public bool PresentSignInWindow()
        {
            _pkceCodes = _pkceFactory.GeneratePkceCodes();
            return _openBrowser(Endpoints.LoginURL(_pkceCodes.CodeChallenge, _serverEnvironment));
        }

        public void SignOut()
        {
            KillAuthorizeThread();
            ClearTSCCredentials();
        }

        /// <summary>
        /// An access token within a minute of its expiry is first refreshed; null when signed out
        /// or when the refresh is refused.
        /// </summary>
        public async Task<string> GetAccessTokenAsync()
        {
            if (_accessToken != null && DateTime.UtcNow.AddSeconds(60) >= _accessTokenExpiry
                && !await RequestTokensAsync(GrantTypes.RefreshToken, _refreshToken))
            {
                ClearTSCCredentials();
            }

            return _accessToken;
        }

        public void ClearTSCCredentials()
        {
            _accessToken = null;
            _refreshToken = null;
        }

        /// <summary>
        /// Ends a wait for the browser's redirect.
        /// </summary>
        public void KillAuthorizeThread()
        {
            HttpListener listener = _redirectListener;
            _redirectListener = null;
            listener?.Close();
        }

        private async Task<bool> RequestTokensAsync(string grantType, string grant)
        {
            if (grant == null)
                return false;
            string publicKeys = await _requestHelper.SendGetRequestAsync(Endpoints.PublicKeyURL(_serverEnvironment));
            if (publicKeys == null)
                return false;
            JToken publicKey = JObject.Parse(publicKeys)["keys"][0];
            byte[] sessionKey = _sessionKeyCreator.CreateSessionKey();
            var fields = new Dictionary<string, string>
            {
                [TokenRequestContentParameters.GrantType] = grantType,
                [TokenRequestContentParameters.EncryptedSessionKey] = _envelopeCrypto.EncryptSessionKey(sessionKey, (string)publicKey["n"], (string)publicKey["e"]),
                [TokenRequestContentParameters.EncryptedPayload] = _envelopeCrypto.EncryptPayload(grant, sessionKey),
                [TokenRequestContentParameters.RedirectUri] = Constants.RedirectUrl
            };
            if (grantType == GrantTypes.AuthorizationCode)
                fields[TokenRequestContentParameters.CodeVerifier] = _pkceCodes.CodeVerifier;

            string answer = await _requestHelper.SendPostRequestAsync(Endpoints.TokenRequestURL(_serverEnvironment), new FormUrlEncodedContent(fields));
            if (answer == null)
                return false;
            JObject tokens = JObject.Parse(_envelopeCrypto.DecryptPayload((string)JObject.Parse(answer)[TokenRequestContentParameters.EncryptedPayload], sessionKey));
            _accessToken = (string)tokens["access_token"];
            _refreshToken = (string)tokens["refresh_token"] ?? _refreshToken;
            _accessTokenExpiry = DateTime.UtcNow.AddSeconds((double?)tokens["expires_in"] ?? 0);
            return _accessToken != null;
        }
    }
}
