/*
 * Wraps a single AccountControllerImpl, built once in the constructor, and forwards each account
 * operation to it; the wrapper keeps no other state. The public constructor chains to the internal
 * one, which alone lets a browser and a PKCE generator be supplied. Most members pass their
 * arguments through untouched. A few change the call shape, filling in default sign-out flags or
 * waiting on an asynchronous unlock.
 */
using System;
using System.Threading.Tasks;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Interfaces.Window;
using Identity.Product.UI.ViewModel;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;
using Routines.Utils;
using UI.Interfaces;
using UI.ViewModel;

namespace Identity.Product.Services
{
    /// <summary>
    /// The public face of the account engine: the product builds one and drives sign-in, keys and
    /// trials through it; the work is done by AccountControllerImpl, with the default window
    /// factory, server access, browser and message boxes wherever null is passed.
    /// </summary>
    public class AccountController : IAccountController
    {
        /// <summary>
        /// Chooses the server the engine works against; the constructor hands this value to
        /// AccountControllerImpl unchanged.
        /// </summary>
        public enum ServerEnum
        {
            Development,
            Stage,
            Live,
            ObsaDexProduction,
        }

        /// <summary>
        /// Selects which credential GetToken asks the engine for.
        /// </summary>
        public enum TokenEnum
        {
            Access,
            SignIn,
        }

        /// <summary>
        /// Readonly and assigned only in the constructor, so every call on this controller reaches
        /// the same engine instance.
        /// </summary>
        private readonly AccountControllerImpl _impl;

        /// <summary>
        /// Passes a null browser and a new PkceGenerator, so each controller built this way gets
        /// its own generator.
        /// </summary>
        public AccountController(ProductData product, UserProfile profile, ITrialManager trialManager, IUserAction userAction, IUnlocker unlocker, IAccountListener listener, IContentProvider provider, IButtonLabelsProvider buttonLabelsProvider, SignInControl signInControl, IWindowFactory wndFactory, Func<IntPtr> parentWindowProvider, IServerAccess serverAccess, ServerEnum server)
            : this(product, profile, trialManager, userAction, unlocker, listener, provider, buttonLabelsProvider, signInControl, wndFactory, parentWindowProvider, serverAccess, server, null, new PkceGenerator())
        {
        }

        /// <summary>
        /// Internal, so only code in this assembly can supply the browser and the PKCE generator;
        /// both go to the engine as given.
        /// </summary>
        internal AccountController(ProductData product, UserProfile profile, ITrialManager trialManager, IUserAction userAction, IUnlocker unlocker, IAccountListener listener, IContentProvider provider, IButtonLabelsProvider buttonLabelsProvider, SignInControl signInControl, IWindowFactory wndFactory, Func<IntPtr> parentWindowProvider, IServerAccess serverAccess, ServerEnum server, IBrowser browser, IPkceGenerator pkceGenerator)
        {
            // Without labels from the product, the trial labels are used, as the engine's own
            // shorter constructor does.
            _impl = new AccountControllerImpl(product, profile, trialManager, userAction, unlocker, listener, provider, buttonLabelsProvider ?? new TrialButtonLabelsProvider(profile, product), signInControl, wndFactory, parentWindowProvider, serverAccess, server, null, browser, pkceGenerator, null);
        }

        public UserProfile ProfileData => _impl.ProfileData;

        /// <summary>
        /// Returns void and calls the engine's SignInToAccount, so the caller has nothing to await.
        /// </summary>
        public void SignInToAccountAsync() => _impl.SignInToAccount();

        public void SignInToRetrieveKey() => _impl.SignInToRetrieveKey();

        /// <summary>
        /// Same as calling the two-argument overload with signOutOfBrowser true and forceSignOut
        /// false.
        /// </summary>
        public bool SignOutOfAccount() => _impl.SignOutOfAccount(true, false);

        public bool SignOutOfAccount(bool signOutOfBrowser, bool forceSignOut) => _impl.SignOutOfAccount(signOutOfBrowser, forceSignOut);

        /// <summary>
        /// Blocks the calling thread until the asynchronous unlock finishes; GetResult rethrows any
        /// failure as the original exception rather than wrapped in AggregateException.
        /// </summary>
        public bool UnlockProductFromKey(string key) => _impl.UnlockProductFromKeyAsync(key).GetAwaiter().GetResult();

        public bool TrialReset() => _impl.TrialReset();

        public void UnlockProductRequest(IdentityViewModel pvm) => _impl.UnlockProductRequest(pvm);

        public void SignIn() => _impl.SignIn();

        /// <summary>
        /// The browser's sign-in callback hands its authorization code here.
        /// </summary>
        public Task CompleteAuthenticationAsync(string authorizationCode) => _impl.CompleteAuthenticationAsync(authorizationCode);

        /// <summary>
        /// The engine's task is returned directly, so awaiting it is how the caller observes
        /// completion or failure.
        /// </summary>
        public Task RefreshSignInAsync() => _impl.RefreshSignInAsync();

        public bool IsSignedIn() => _impl.IsSignedIn();

        public SecureCredential GetToken(TokenEnum token) => _impl.GetToken(token);

        public Token GetFullAccessToken() => _impl.GetFullAccessToken();

        public void ShowWindow(WindowEnum wnd) => _impl.ShowWindow(wnd);

        public void ShowIdentityWindowAtStartUp() => _impl.ShowIdentityWindowAtStartUp();

        public IIdentity GetIdentityWindow() => _impl.GetIdentityWindow();

        /// <summary>
        /// Returns the engine's task as it is and hands keyDenialAction to the engine untouched.
        /// </summary>
        public Task KeyPollingAsync(Action keyDenialAction) => _impl.KeyPollingAsync(keyDenialAction);

        public bool Activate() => _impl.Activate();

        public void CacheUserProfile() => _impl.CacheUserProfile();

        public void RestoreUserProfileFromCache() => _impl.RestoreUserProfileFromCache();

        public void HandlePurchaseUrl(string url) => _impl.HandlePurchaseUrl(url);

        public void SetSignInControl(SignInControl signInControl) => _impl.SetSignInControl(signInControl);

        public bool HandleOfflineActivation() => _impl.HandleOfflineActivation();
    }
}
