/*
 * Adapts the identity service to the plugin sign-in contract. Sign-in state, sign-in, access token
 * and forced reauthorization go straight to the service, and its signed-in and signed-out events
 * are raised again as this context's own. Because the constructor subscribes to both service
 * events, the service holds a reference to this object until Dispose removes the handlers.
 */
using System;
using InteropDependencies.DevStageLive;
using InteropDependencies.Registration;
using NeverTranslateNS;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using WPFCommonFiles.Identity;
using IServerEnvironmentManager = WPFCommonFiles.EnvironmentTargeting.IServerEnvironmentManager;

namespace WPFCamtasia.Extensibility.Contexts
{
    public class SignInAppContext : ISignInContext<OAuthAuthenticationInfo>
    {
        private readonly IIdentityService _identityService;
        private readonly IServerEnvironmentManager _serverEnvironmentManager;

        private readonly string _auth0UrlDev = NeverTranslateClass.NeverTranslate("https://login.dev.vendor.example/oauth/token");
        private readonly string _auth0UrlStage = NeverTranslateClass.NeverTranslate("https://login.stage.vendor.example/oauth/token");
        private readonly string _auth0UrlLive = NeverTranslateClass.NeverTranslate("https://login.vendor.example/oauth/token");

        public SignInAppContext(IIdentityService identityService, IServerEnvironmentManager serverEnvironmentManager)
        {
            _identityService = identityService ?? throw new ArgumentNullException("identityService");
            _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException("serverEnvironmentManager");

            _identityService.SignedIn += IdentityServiceSignedIn;
            _identityService.SignedOut += IdentityServiceSignedOut;
        }

        public event EventHandler<EventArgs> UserSignedIn;

        public event EventHandler UserSignedOut;

        /// <summary>
        /// Must be called to detach the two handlers added in the constructor.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _identityService.SignedIn -= IdentityServiceSignedIn;
                _identityService.SignedOut -= IdentityServiceSignedOut;
            }
        }

        public bool IsSignedIn()
        {
            return _identityService.IsSignedIn();
        }

        public void LaunchSignIn()
        {
            _identityService.SignIn();
        }

        public OAuthAuthenticationInfo GetAuthenticationInfo()
        {
            // Builds a new info object on each call, using the token the service returns at that
            // moment.
            return new OAuthAuthenticationInfo { AccessToken = _identityService.GetAccessToken() };
        }

        public void ForceReauthorization()
        {
            // Signs out and then in again, in that order, so a new sign-in replaces the current
            // one.
            _identityService.SignOut(false);
            _identityService.SignIn();
        }

        private void IdentityServiceSignedIn(object sender, SignedInEventArgs e)
        {
            // Raised with EventArgs.Empty, so the service's SignedInEventArgs are not passed on.
            UserSignedIn?.Invoke(this, EventArgs.Empty);
        }

        private void IdentityServiceSignedOut(object sender, EventArgs e)
        {
            // Raised with null event args, so handlers must not read e.
            UserSignedOut?.Invoke(this, null);
        }

        private string GetStsUrl()
        {
            if (_serverEnvironmentManager.ServerEnvironment == ServerEnvironment.U1Dev) return _auth0UrlDev;
            if (_serverEnvironmentManager.ServerEnvironment == ServerEnvironment.U1Stage) return _auth0UrlStage;
            if (_serverEnvironmentManager.ServerEnvironment == ServerEnvironment.U1Live) return _auth0UrlLive;
            return _auth0UrlLive;
        }
    }
}
