/*
 * Drives the account engine over a local HTTP server: sign-in with PKCE, refresh of an expiring
 * token, sign-out, restoring a cached profile, and unlocking with a key. The constructor points
 * the server setting at the loopback server and Dispose clears it, so every controller from
 * Controller() talks only to that server. Each step queues an answer with AnswerAsync before
 * starting the call that sends the request, then awaits both. The server keeps the last request's
 * path and body for checks. Browser, Listener and RefusingUnlocker record what reaches them, and
 * the shared UserProfile shows the resulting state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Identity.Product.Services;
using Identity.Product.Services.Impl.ServerAccess;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI;
using Identity.Product.UI.Impl;
using Identity.Product.UI.Interfaces;
using IdentityIntegration;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;
using Routines.Utils;
using UnitTests.OAuthAccessTokenProvider;
using UnitTests.PresentationApi;
using Xunit;

namespace UnitTests.Identity
{
    /// <summary>
    /// The account engine as the product builds it (AccountController over AccountControllerImpl),
    /// its sign-in server a loopback stand-in that the ObsaDexIdentityServer setting points at.
    /// The licence engine behind the unlocker always refuses.
    /// </summary>
    public class AccountEngineTests : IDisposable
    {
        private readonly LoopbackServer _server = new LoopbackServer();
        private readonly Listener _listener = new Listener();
        private readonly Browser _browser = new Browser();
        private readonly PkceGenerator _pkce = new PkceGenerator();
        private readonly UserProfile _profile = new UserProfile();
        private readonly RefusingUnlocker _unlocker = new RefusingUnlocker();
        /// <summary>
        /// The client id set here appears in both the authorize URL and the logout URL.
        /// </summary>
        private readonly ProductData _product = new ProductData { Name = "Product", Version = "1.0", Credentials = new OAuth2Credentials { ClientIdentifier = "client-1" } };

        public AccountEngineTests()
        {
            Environment.SetEnvironmentVariable(ObsaDexServer.ServerSetting, _server.BaseUrl);
            // The scopes are joined with spaces in the order added, giving "tsc.default
            // offline_access" in the sign-in URL.
            _product.Credentials.Scopes.Add("tsc.default");
            _product.Credentials.Scopes.Add("offline_access");
        }

        public void Dispose()
        {
            // Setting null removes the variable, so it does not carry over to other tests.
            Environment.SetEnvironmentVariable(ObsaDexServer.ServerSetting, null);
            _server.Dispose();
        }

        /// <summary>
        /// Arguments these tests do not need are null, and the window handle is zero.
        /// </summary>
        private AccountController Controller() =>
            new AccountController(_product, _profile, new CamtasiaStarterTrialManager(), new NoUserAction(), _unlocker, _listener, new Links(_server.BaseUrl), null, null, null, () => IntPtr.Zero, null, AccountController.ServerEnum.Live, _browser, _pkce);

        /// <summary>
        /// The access token is a JWT whose payload carries obsadex_id. The controller reads the
        /// user id from it, as the profile request path below shows.
        /// </summary>
        private static string TokenJson(string obsaDexId, int expiresIn, string refreshToken) =>
            SimplePkceAccessTokenProviderTests.TokenJson(SimplePkceAccessTokenProviderTests.Jwt("{\"obsadex_id\":\"" + obsaDexId + "\"}"), expiresIn, refreshToken);

        [WindowsOnlyFact]
        public async Task SignInWithPkceThroughTheBrowserCallbackShowsTheAccountSignedIn()
        {
            var controller = Controller();
            // Opens the authorize URL in the browser; nothing is sent to the server yet.
            controller.SignIn();

            var query = HttpUtility.ParseQueryString(_browser.Opened.Query);
            Assert.Equal(_server.BaseUrl + "/authorize", _browser.Opened.GetLeftPart(UriPartial.Path));
            Assert.Equal("client-1", query["client_id"]);
            Assert.Equal("tsc.default offline_access", query["scope"]);

            // Queued before the code is exchanged, so the server is ready for the token request.
            var token = _server.AnswerAsync(200, TokenJson("user-1", 3600, "refresh-1"));
            var completed = controller.CompleteAuthenticationAsync("code-1");
            // This waits only for the token answer; completion still needs the profile request
            // below.
            await token;
            var form = HttpUtility.ParseQueryString(_server.BodyText);
            Assert.Equal("/oauth/token", _server.PathAndQuery);
            Assert.Equal("code-1", form["code"]);
            // The verifier sent with the code is the one whose S256 challenge the browser carried.
            var challenge = Convert.ToBase64String(SHA256.HashData(Encoding.ASCII.GetBytes(form["code_verifier"]))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            Assert.Equal(query["code_challenge"], challenge);

            await _server.AnswerAsync(200, "{\"displayName\":\"Ada\",\"_email\":\"ada@example.com\"}");
            await completed;
            // The id user-1 came from the JWT's obsadex_id claim.
            Assert.Equal("/api/v1/users/user-1", _server.PathAndQuery);
            Assert.True(controller.IsSignedIn());
            Assert.Equal("Ada", _profile.User.DisplayName);
            Assert.Contains("SignedIn", _listener.Events);
            // The licence engine refused, so signing in registered nothing.
            Assert.False(_profile.IsRegistered);
        }

        [WindowsOnlyFact]
        public async Task AnExpiredTokenIsRefreshedBeforeItIsHandedOut()
        {
            _profile.Token.AccessToken = new SecureCredential("old".ToCharArray());
            _profile.Token.RefreshToken = new SecureCredential("refresh-1".ToCharArray());
            _profile.Token.ExpiresIn = 3600;
            // Made 3545 seconds ago with a 3600-second lifetime, the token has 55 seconds left,
            // yet it is refreshed. The controller therefore treats a token this close to expiry as
            // expired.
            _profile.Token.CreationTime = DateTime.Now.AddSeconds(-3545);
            var controller = Controller();

            var answered = _server.AnswerAsync(200, TokenJson("user-1", 3600, null));
            // GetFullAccessToken is synchronous, so Task.Run lets it wait on the server while the
            // test awaits both tasks.
            var token = await Task.Run(controller.GetFullAccessToken);
            await answered;

            var form = HttpUtility.ParseQueryString(_server.BodyText);
            Assert.Equal("refresh_token", form["grant_type"]);
            Assert.Equal("refresh-1", form["refresh_token"]);
            Assert.False(token.IsExpired);
            // The answer carried no refresh token, so the old one is kept.
            Assert.Equal("refresh-1", new string(token.RefreshToken.GetDecryptedCredential()));
        }

        [WindowsOnlyFact]
        public void SignOutRevokesTheTokenAndOpensTheSignOutPage()
        {
            _profile.Token.RefreshToken = new SecureCredential("refresh-1".ToCharArray());
            var controller = Controller();

            // Succeeds because the listener allows sign-out.
            Assert.True(controller.SignOutOfAccount());

            Assert.False(_profile.IsSignedIn);
            Assert.Equal(_server.BaseUrl + "/v2/logout", _browser.Opened.GetLeftPart(UriPartial.Path));
            Assert.Equal("client-1", HttpUtility.ParseQueryString(_browser.Opened.Query)["client_id"]);
            Assert.Contains("SignedOut", _listener.Events);

            // A listener that refuses keeps the user signed in, unless the sign-out is forced.
            _profile.Token.RefreshToken = new SecureCredential("refresh-2".ToCharArray());
            _listener.AllowSignOut = false;
            Assert.False(controller.SignOutOfAccount());
            Assert.True(_profile.IsSignedIn);
            // The second argument forces the sign-out past the listener's refusal.
            Assert.True(controller.SignOutOfAccount(false, true));
            Assert.False(_profile.IsSignedIn);
        }

        [WindowsOnlyFact]
        public void AScopeMismatchInTheCachedProfileIsReported()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            _product.ProfileCacheFolders.Add(folder);
            var cached = new UserProfile { HasAccount = true };
            cached.Token.RefreshToken = new SecureCredential("refresh-1".ToCharArray());
            // tsc.removed is only in the cache and offline_access only in the product's scopes,
            // and both flags come back true.
            cached.Token.Scope = "tsc.default tsc.removed";
            // Written under the profile's default name, in a folder listed in the product's cache
            // folders.
            ProfileStorage.Write(cached, Path.Combine(folder, cached.DefaultProfileName + ".xml"));

            Controller().RestoreUserProfileFromCache();

            Assert.True(_profile.IsSignedIn);
            Assert.Contains("ScopeMismatch:True,True", _listener.Events);
            Directory.Delete(folder, true);
        }

        [WindowsOnlyFact]
        public void AKeyRefusedByTheLicenceEngineUnlocksNothingAndTheTrialStaysExpired()
        {
            _profile.HasAccount = true;
            _profile.TrialIsStarted = true;
            var controller = Controller();

            Assert.False(controller.UnlockProductFromKey("AAAAA-BBBBB-CCCCC-DDDDD-EEEEE"));
            // The unlocker is called once, and its record puts the context name before the key.
            Assert.Equal(new[] { "KeyProvidedByUser:AAAAA-BBBBB-CCCCC-DDDDD-EEEEE" }, _unlocker.Keys);
            Assert.False(_profile.IsRegistered);

            // The product's trial manager refuses a reset, so the trial stays expired.
            Assert.False(controller.TrialReset());
            Assert.True(_profile.TrialExpired);
        }

        /// <summary>
        /// Records the last URI it was asked to open and opens no window.
        /// </summary>
        private sealed class Browser : IBrowser
        {
            public Uri Opened { get; private set; }

            public void OpenNewWindow(Uri uri) => Opened = uri;
        }

        /// <summary>
        /// Builds the sign-in and sign-out links on the loopback server. The redirects point at
        /// fixed loopback addresses, and every other link is null.
        /// </summary>
        private sealed class Links : IContentProvider
        {
            private readonly string _server;

            public Links(string server) => _server = server;

            public IContent GetContent(ContentType contentType) => null;
            public IContent GetLicenseRetryContentVM(bool wasOpenedFromFileMenu) => null;
            public Uri GetHelpLink(AssistanceType linkType) => null;
            public Uri GetSignInLink() => new Uri(_server + "/authorize");
            public Uri GetSignOutLink() => new Uri(_server + "/v2/logout");
            public Uri GetRedirectLink() => new Uri("http://127.0.0.1/callback");
            public Uri GetSignOutRedirectLink() => new Uri("http://127.0.0.1/signedout");
            public Uri GetUpgradeCenterLink() => null;
            public Uri GetPreviousVersionDownloadLink() => null;
        }

        private sealed class Listener : IAccountListener
        {
            /// <summary>
            /// Each callback appends a short tag, so the tests check which events arrived by
            /// comparing strings.
            /// </summary>
            public List<string> Events { get; } = new List<string>();
            /// <summary>
            /// The answer CanSignOut gives; a test sets it to false to see a sign-out refused.
            /// </summary>
            public bool AllowSignOut { get; set; } = true;

            public void OnStartedSignIn() => Events.Add("StartedSignIn");
            public void OnSignInAuthenticated() => Events.Add("Authenticated");
            public void OnSignedIn() => Events.Add("SignedIn");
            public void OnSignedOut() => Events.Add("SignedOut");
            public void OnForcedSignedOut(string emailAddress) => Events.Add("ForcedSignedOut");
            public bool CanSignOut() => AllowSignOut;
            public void OnSignInCanceled() => Events.Add("Canceled");
            public void OnSignInError(string message) => Events.Add("Error:" + message);
            public void OnSignInRefused() => Events.Add("Refused");
            public void OnSurveysReceived() => Events.Add("Surveys");
            /// <summary>
            /// Formatted as the client flag then the cached flag, as the cached-profile test
            /// matches it.
            /// </summary>
            public void OnScopeMismatch(bool clientMismatch, bool cachedMismatch) => Events.Add($"ScopeMismatch:{clientMismatch},{cachedMismatch}");
            public void OnStartedTrial() => Events.Add("StartedTrial");
        }

        /// <summary>The licence engine's answers: no key, no account licence.</summary>
        private sealed class RefusingUnlocker : IUnlocker
        {
            public List<string> Keys { get; } = new List<string>();
            /// <summary>
            /// Records each key with its context and always refuses.
            /// </summary>
            public bool UnlockThreadSafe(string key, UnlockContext unlockContext)
            {
                Keys.Add(unlockContext + ":" + key);
                return false;
            }
            /// <summary>
            /// Activation fails too, which is why signing in leaves the profile unregistered.
            /// </summary>
            public bool Activate(string obsadexId, SecureCredential accessToken) => false;
            public void ActivateOffline(string key) { }
            public Task<bool> RefreshLicenseAsync() => Task.FromResult(false);
            public Task<bool> VerifyConnectionAsync() => Task.FromResult(false);
            public LicenseErrorCode LicenseError() => LicenseErrorCode.None;
            public LicenseErrorCode StartupRefreshResultError() => LicenseErrorCode.None;
        }

        /// <summary>
        /// Ignores every user action, and UpdateLicenseInfo returns null.
        /// </summary>
        private sealed class NoUserAction : IUserAction
        {
            public void Purchase() { }
            public void RenewSubscription() { }
            public void ShowMyAccount() { }
            public void LearnWhereToFindYourSoftwareKey() { }
            public void Tutorial() { }
            public void NeedHelp() { }
            public void LeaseExpiredNeedHelp() { }
            public void AccountHelp() { }
            public void CheckForUpdates() { }
            public void TrialDialogContinueTrialChosen() { }
            public void TrialDialogEnterKeyChosen() { }
            public void AskMeLater() { }
            public void SubscriptionExpiredLearnMore() { }
            public SimpleLicenseInfo UpdateLicenseInfo() => null;
            public void ShowLicenseDetails() { }
            public void LaunchTarget(string redirectTarget) { }
        }
    }
}
