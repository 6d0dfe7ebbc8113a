namespace Identity.Product.Services.Impl
{
    using Identity.Product.Services.Impl.Activation;
    using Identity.Product.Services.Interfaces;
    using Identity.Product.Services.Model;
    using Identity.Product.UI;
    using Identity.Product.UI.Controls;
    using Identity.Product.UI.Interfaces;
    using Identity.Product.UI.Interfaces.Window;
    using Identity.Product.UI.ViewModel;
    using global::UI.Interfaces;
    using global::UI.ViewModel;
    using Routines.Utils;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;
    using ObsaDex.CloudServices.OAuthAccessTokenProvider;
    using ObsaDex.Logging;
    using static NeverTranslateNS.NeverTranslateClass;

    /// <summary>
    /// This class handles the rendering of the Identity UI
    /// and their associated callbacks. The concrete IWindow factory
    /// may be passed in so the specific UI implementation can be used
    /// at run-time.
    /// </summary>
    internal sealed class AccountControllerImpl : IAccountControllerImpl, IProductAction, ITrialManager
    {
        private readonly IServerAccess _server;
        private readonly WindowAccess<IAccount> _accountWindow;
        private readonly WindowAccess<IIdentity> _identityWindow;
        private readonly IMessageDisplayer _messageDisplayer;
        private readonly WindowAccess<ISelection> _selectionWindow;
        private readonly IUserAction _userAction;
        private readonly ITrialManager _trialManager;
        private readonly IUnlocker _unlocker;
        private readonly ProductData _product;
        private readonly UserProfile _profile;
        private readonly IAccountListener _accountListener;
        private readonly IContentProvider _provider;
        private readonly IButtonLabelsProvider _buttonLabelsProvider;
        private readonly IKeyConveyor _keyConveyor;
        private readonly IPkceGenerator _pkceGenerator;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ViewStateController _viewStateController;
        private Uri _redirectUri;
        private readonly IBrowser _browser;
        private readonly KeyPollingMonitor _keyPollingMonitor;
        private SignInControl _signInControl;
        private bool _shouldHandleKeyNotFound;
        private bool _isSignInCancelled;
        private readonly LicenseChecker _licenseChecker;
        private IProductUpdateNotifier _productUpdateNotifier;
        private Dictionary<WindowEnum, Action> _windowExhibitor;
        private bool _signInTaskBegun;
        /// <summary>
        /// Captured at construction, so this object must be created on the UI thread.
        /// InvokeOnMainThread compares against this thread to decide whether to run an action
        /// directly or dispatch it.
        /// </summary>
        private readonly Thread _mainThread = Thread.CurrentThread;

        private static string NeverTranslate(string s) => NeverTranslateNS.NeverTranslateClass.NeverTranslate(s);

        public AccountControllerImpl(
            ProductData product,
            UserProfile profile,
            ITrialManager trialManager,
            IUserAction userAction,
            IUnlocker unlocker,
            IAccountListener listener,
            IContentProvider provider,
            SignInControl signInControl, // should go away - should register control with UI factory
            IWindowFactory wndFactory,
            Func<IntPtr> parentWindowProvider,
            IServerAccess serverAccess,
            AccountController.ServerEnum server,
            IKeyConveyor keyConveyor,
            IBrowser browser,
            IPkceGenerator pkceGenerator,
            IMessageDisplayer messageDisplayer)
            : this(product, profile, trialManager, userAction, unlocker, listener, provider, new TrialButtonLabelsProvider(profile, product), signInControl, wndFactory, parentWindowProvider, serverAccess, server, keyConveyor, browser, pkceGenerator, messageDisplayer)
        {
        }

        public AccountControllerImpl(
            ProductData product,
            UserProfile profile,
            ITrialManager trialManager,
            IUserAction userAction,
            IUnlocker unlocker,
            IAccountListener listener,
            IContentProvider provider,
            IButtonLabelsProvider buttonLabelsProvider,
            SignInControl signInControl, // should go away - should register control with UI factory
            IWindowFactory wndFactory,
            Func<IntPtr> parentWindowProvider,
            IServerAccess serverAccess,
            AccountController.ServerEnum server,
            IKeyConveyor keyConveyor,
            IBrowser browser,
            IPkceGenerator pkceGenerator,
            IMessageDisplayer messageDisplayer)
        {
            _trialManager = trialManager ?? throw new ArgumentNullException(nameof(trialManager));
            _userAction = userAction ?? throw new ArgumentNullException(nameof(userAction));
            _unlocker = unlocker ?? throw new ArgumentNullException(nameof(unlocker));
            _pkceGenerator = pkceGenerator ?? throw new ArgumentNullException(nameof(pkceGenerator));
            _product = product ?? throw new ArgumentNullException(nameof(product));
            _profile = profile ?? throw new ArgumentNullException(nameof(profile));
            _accountListener = listener;
            _provider = provider;
            _buttonLabelsProvider = buttonLabelsProvider ?? throw new ArgumentNullException(nameof(buttonLabelsProvider));

            if (wndFactory == null)
            {
                wndFactory = new WindowFactory();
            }

            _httpClientFactory = new HttpClientFactory();
            _viewStateController = new ViewStateController(_profile, _product);

            _accountWindow = new WindowAccess<IAccount>(wndFactory, WindowType.Account, parentWindowProvider, true);
            _identityWindow = new WindowAccess<IIdentity>(wndFactory, WindowType.Identity, parentWindowProvider, false);

            // Message boxes are parented to the identity window while it is open, so they appear
            // above it. Otherwise they fall back to the product's parent window.
            Func<IntPtr> identityParentProvider = () =>
                {
                    if (!_identityWindow.HasWindow)
                    {
                        return parentWindowProvider();
                    }

                    return new WindowInteropHelper((Window)_identityWindow.Window).Handle;
                };

            _messageDisplayer = messageDisplayer ?? new MessageDisplayer(_provider, identityParentProvider, product);

            _selectionWindow = new WindowAccess<ISelection>(wndFactory, WindowType.Selection, parentWindowProvider, false);

            // Settings.Server is set before any server access is created.
            // UsingOAuthWorkAroundAccessToken and SetServerEnvironment both read it.
            Settings.Server = server;
            _server = serverAccess ?? new Impl.ServerAccess.ObsaDexServer(_product.Credentials, new JwtToModelTokenConverter(new JwtSecurityTokenWrapper()), _httpClientFactory);
            // Stays null when the product does not allow key polling. The key paths check
            // AllowKeyPolling or IsRegistered before using it.
            _keyConveyor = _product.AllowKeyPolling ? (keyConveyor ?? Impl.KeyConveyor.Factory.GetKeyConveyor(_product, _profile, _httpClientFactory)) : null;
            _keyPollingMonitor = new KeyPollingMonitor();
            _browser = browser ?? new Browser();

            // Ensure culture info is updated with ProductData language code passed through (if any is given)
            if (!string.IsNullOrEmpty(_product.LanguageCode))
            {
                // The view model is built only for its Language setter, which updates the culture.
                // The instance itself is discarded.
                var productViewModel = new ProductViewModel(this);
                productViewModel.Language = _product.LanguageCode;
            }

            // Must run after the product and profile fields are set, because SetSignInControl
            // builds a ProfileViewModel from them and refreshes the control.
            SetSignInControl(signInControl);

            _licenseChecker = new LicenseChecker(this, _unlocker, profile, _identityWindow);
        }

        /// <summary>
        /// This function must be called from the main UI thread.
        /// Opens the browser sign-in page unless the user is already signed in.
        /// </summary>
        public void SignIn()
        {
            Log.Verbose(NeverTranslate("SignIn"));

            // Ignore sign in requests when user is signed in
            //  because this can cause a sign-in loop when a sign-in cancel request is wrongly handled
            if (_profile.IsSignedIn)
            {
                Log.Warning(NeverTranslate("Already signed in"));
                return;
            }

            // Return if using browser workaround for sign in
            if (UsingOAuthWorkAroundAccessToken())
            {
                return;
            }

            // The sign in process begins with a OAuth2 request to open a browser page
            _accountListener.OnStartedSignIn();
            // Cleared for every new attempt. Otherwise a cancel from an earlier attempt would make
            // CompleteAuthenticationAsync drop this attempt's authorization code.
            _isSignInCancelled = false;

            // Create response url - This will be the page shown to user after they log in
            _redirectUri = _provider.GetRedirectLink();
            // Without a client-supplied link, the redirect points at the loopback address. Port 0
            // is passed to UriBuilder as given.
            if (_redirectUri == null)
            {
                // If the client app did not provide a redirect URI, create a default one
                _redirectUri = new UriBuilder
                {
                    Host = IPAddress.Loopback.ToString(),
                    Port = 0
                }.Uri;
            }

            // Generate PKCE validation params
            var codeChallenge = _pkceGenerator.GetCodeChallenge(_pkceGenerator.GetCodeVerifier());

            // Launch a browser
            var uriBuilder = new UriBuilder(_provider.GetSignInLink());

            // Scopes are sent space-separated. CheckScopeMismatch accepts either spaces or commas
            // in the granted scope string.
            var scopeSeparator = NeverTranslate(" ");
            // Parameters already present in the sign-in link are kept. Only the ones set below are
            // added or overwritten.
            var queryParams = HttpUtility.ParseQueryString(uriBuilder.Query);
            queryParams[NeverTranslate("client_id")] = _product.Credentials.ClientIdentifier;
            queryParams[NeverTranslate("ui_locales")] = CultureInfo.CurrentUICulture.Name;
            queryParams[NeverTranslate("redirect_uri")] = _redirectUri.ToString();
            queryParams[NeverTranslate("code_challenge")] = codeChallenge;
            queryParams[NeverTranslate("scope")] = string.Join(scopeSeparator, _product.Credentials.Scopes);
            // The collection returned by ParseQueryString URL-encodes values when turned into a
            // string, so the redirect URI and scope list arrive encoded.
            uriBuilder.Query = queryParams.ToString();

            _browser.OpenNewWindow(uriBuilder.Uri);
            Log.Info(NeverTranslate("Browser sign in launched"));
        }

        public bool SignInNeedsRefresh()
        {
            // Token can be refreshed without signing in or a data refresh
            return _profile.RefreshableToken;
        }

        public bool IsSignedIn()
        {
            return _profile.IsSignedIn;
        }

        public bool HasAccount()
        {
            return _profile.HasAccount;
        }

        public bool IsOffline()
        {
            return !_server.Available();
        }

        public void CancelIdentitySignIn(bool shouldShutdown)
        {
            Log.Verbose(NeverTranslate("CancelIdentitySignIn"));

            _isSignInCancelled = true;
            if (_identityWindow.HasWindow)
            {
                _identityWindow.Window.ModalResult = Outcome.Cancel;
            }

            if (shouldShutdown)
            {
                _identityWindow?.Shutdown(Outcome.Cancel);
            }

            OnUnsuccessfulSignIn();
        }

        public void WaitForLicense()
        {
            ShowIdentityWindow(WindowEnum.WaitingForLicense);
            CheckForLicense(false);
        }

        public void CheckForLicense(bool doPreliminaryCheck)
        {
            _licenseChecker?.CheckForLicense(doPreliminaryCheck);
        }

        public void CancelCheckingForLicense()
        {
            Log.Verbose(NeverTranslate("CancelCheckingForLicense"));

            _licenseChecker?.Cancel();

            var vm = GetIdentityViewModel();

            // When the window was opened to update to the latest version,
            // we shutdown this window instead of moving onto another view
            if (vm != null && vm.InitialViewState == LicensingUIViewStates.ViewState.UpdateToLatestVersion)
            {
                _identityWindow?.Shutdown(Outcome.Logout);
                return;
            }

            vm.CurrentViewState = _viewStateController.NextViewAfterSignIn(LicensingUIViewStates.ViewState.WaitForLicense);
            ShowIdentityWindow(vm);
        }

        public void HandleCheckForLicenseFailed()
        {
            Log.Verbose(NeverTranslate("HandleCheckForLicenseFailed"));

            // When we fail to check for the license, we show the Identity Window with the RetryLicensingWindow for the state
            ShowIdentityWindow(WindowEnum.LicenseRetry);
        }

        public SecureCredential GetToken(AccountController.TokenEnum token)
        {
            Log.Verbose(NeverTranslate($"{nameof(GetToken)}: {token}"));

            try
            {
                var server = GetServerAccessForTokenRetrieval();
                // A null server means the server is offline or sign-in did not complete. The
                // cached access token is returned as is, and it may be stale or empty.
                if (server == null) // user isn't signed in
                {
                    return _profile.Token.AccessToken;
                }

                // Access refreshes the token through the server before returning it. Any other
                // value except SignIn throws, and that exception ends up in the general catch
                // below.
                switch (token)
                {
                    case AccountController.TokenEnum.Access:
                        server.GetAccessToken(_profile);
                        return _profile.Token.AccessToken;
                    case AccountController.TokenEnum.SignIn: // should be removed - should not be ever used
                        return null;
                    default:
                        throw new NotSupportedException(NeverTranslate($"GetToken: {token}"));
                }
            }
            catch (AggregateException ex) when (ex.InnerExceptions.Any(x => x is InvalidGrantException))
            {
                OnForceSignOut(HandleException(ex));
            }
            catch (InvalidGrantException ex)
            {
                OnForceSignOut(HandleException(ex));
            }
            catch (Exception ex)
            {
                // Every other failure revokes the profile token and closes the identity window
                // through OnUnsuccessfulSignIn.
                OnUnsuccessfulSignIn(HandleException(ex));
            }

            return null;
        }

        public Token GetFullAccessToken()
        {
            Log.Verbose(NeverTranslate(nameof(GetFullAccessToken)));

            try
            {
                // This may block while waiting for a browser sign-in (see
                // GetServerAccessForTokenRetrieval). When the server is unavailable, the cached
                // token is returned unchanged.
                GetServerAccessForTokenRetrieval()?.GetAccessToken(_profile);
                return _profile.Token;
            }
            catch (AggregateException ex) when (ex.InnerExceptions.Any(x => x is InvalidGrantException))
            {
                OnForceSignOut(HandleException(ex));
            }
            catch (InvalidGrantException ex)
            {
                OnForceSignOut(HandleException(ex));
            }
            catch (Exception ex)
            {
                OnUnsuccessfulSignIn(HandleException(ex));
            }

            return null;
        }

        public void ShowWindow(WindowEnum wnd)
        {
            Log.Verbose(NeverTranslate($"{nameof(ShowWindow)}: {wnd}"));

            // A value with no entry in WindowExhibitor, such as NO_WINDOW, throws
            // KeyNotFoundException from the dictionary lookup.
            InvokeOnMainThread(() => WindowExhibitor[wnd]());
        }

        public void HideWindow(WindowEnum wnd)
        {
            // Only the account window can be hidden this way. Other values are ignored.
            if (wnd == WindowEnum.Account)
            {
                _accountWindow.Shutdown(Outcome.Logout);
            }
        }

        public string SelectFromItems(IList<string> items)
        {
            // The identity window is closed first so the modal selection window is the only dialog
            // shown.
            _identityWindow.Shutdown(Outcome.Logout);

            var vm = new ItemSelectionViewModel(_userAction);
            vm.ProductVm.Copy(_product);
            foreach (string key in items)
            {
                vm.Items.Add(new Item { Name = key });
            }

            _selectionWindow.Window.ViewModel = vm;
            // The selection is returned only when ShowModal reports true. A dismissed dialog
            // yields null.
            var key2 = _selectionWindow.Window.ShowModal() ? _selectionWindow.Window.SelectedItem : null;
            _selectionWindow.Shutdown(Outcome.Logout);

            return key2;
        }

        /// <summary>
        /// Should be called by the product on a periodic basis to retrieve
        /// pre-registered product keys. Keys are auto-registered.
        /// This function returns quickly, but the display of errors or
        /// success are forth-comeing if a pregisterd key was found.
        /// </summary>
        public async Task KeyPollingAsync(Action keyDenialAction)
        {
            Log.Verbose(NeverTranslate($"{nameof(KeyPollingAsync)}"));

            // Polling only runs for a signed-in, unregistered user of a product that allows it,
            // with polling not switched off and the server reachable. In every other case it
            // returns immediately.
            if (!_profile.IsSignedIn ||
                _profile.IsRegistered ||
                !_product.AllowKeyPolling ||
                _profile.KeyPollingDisabled ||
                !_server.Available())
            {
                return;
            }

            // Wait for a key to be retrieved - process will give a consistent
            // experience if multiple crossplatfom products are running at the same time
            await RetrieveProductKeysAsync(keyDenialAction);
        }

        public async Task GetSurveysWantedAsync()
        {
            if (!IsSignedIn() || IsOffline())
            {
                return;
            }

            await RetrieveSurveyDataAsync();
        }

        public async Task<bool> SendSurveyAsync()
        {
            Log.Verbose(NeverTranslate($"{nameof(SendSurveyAsync)}"));

            // A survey needs a name and at least one response before it is sent. Otherwise false
            // is returned without contacting the server.
            if (_profile.Survey == null || string.IsNullOrWhiteSpace(_profile.Survey.Name) || _profile.Survey.SurveyResponses.Count == 0)
            {
                return false;
            }

            // Check if the user is signed in and that we have an internet connection
            if (!IsSignedIn() || IsOffline())
            {
                Log.Warning(NeverTranslate("User not signed in or is offline"));
                return false;
            }

            Log.Verbose(NeverTranslate("Send survey data '" + _profile.Survey.Name + "'"));

            try
            {
                // Wait for server to receive the request
                if (!await _server.SendSurveyAsync(_product, _profile).ConfigureAwait(false))
                {
                    // Ignore the failure because the only registered action is record it as an error
                    Log.Error(NeverTranslate("Send survey task failed."));
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            // True means a send was attempted. A server failure or exception is only logged and
            // still returns true.
            return true;
        }

        public async Task<bool> SendEmailAsync()
        {
            Log.Verbose(NeverTranslate($"{nameof(SendEmailAsync)}"));

            if (!IsSignedIn() || IsOffline())
            {
                Log.Warning(NeverTranslate("User not signed in or is offline"));
                return false;
            }

            try
            {
                // Wait for server to receive the request
                if (!await _server.SendEmailAsync(_product, _profile).ConfigureAwait(false))
                {
                    // Ignore the failure because the only registered action is record it as an error
                    Log.Error(NeverTranslate("Send email task failed."));
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            // As with surveys, true means the request was attempted, not that the server accepted
            // it.
            return true;
        }

        public async Task RefreshSignInAsync()
        {
            Log.Verbose(NeverTranslate($"{nameof(RefreshSignInAsync)}"));

            // Without an Access or Refresh token, no need to bother with an update request
            if (SecureCredential.IsNullOrEmpty(_profile.Token?.AccessToken) || SecureCredential.IsNullOrEmpty(_profile.Token?.RefreshToken))
            {
                Log.Warning(NeverTranslate("Missing Access or Refresh token"));
                OnUnsuccessfulSignIn();
                return;
            }

            // Reflect update ongoing state on sign-in control
            _signInControl?.BeginUpdate();

            // Specifically ignore invalid grant exceptions to make a sign-in request
            try
            {
                // If the server is not available, that is not an issue
                // because we can continue on our merry-way assume we are signed in
                if (!await CheckServerAvailableAsync())
                {
                    Log.Warning(NeverTranslate("Server unavailable"));

                    // If the web call comes back too fast (e.g. no internet), we may be finished
                    // with our sign-out UI before it is initialized. In this case, we must use
                    // BeginInvoke to run the method regardless of whether the UI has been initialized.
                    // General problem: BeginInvoke should always be used unless it is guaranteed that
                    // the UI has been initialized.
                    InvokeOnMainThread(OnUnsuccessfulSignIn);
                    return;
                }

                // On failure RetrieveUserDataAsync has already dispatched the sign-out or error
                // handling, so nothing more is done here.
                if (!await RetrieveUserDataAsync())
                {
                    Log.Warning(NeverTranslate("User data retrieval failed in RefreshSignInAsync"));
                    return;
                }
            }
            catch (AggregateException ex) when (ex.InnerExceptions.Any(x => x is InvalidGrantException))
            {
                OnForceSignOut(HandleException(ex));
            }
            catch (InvalidGrantException ex)
            {
                OnForceSignOut(HandleException(ex));
            }
            catch (Exception ex)
            {
                OnUnsuccessfulSignIn(HandleException(ex));
            }
        }

        private Task<bool> CheckServerAvailableAsync()
        {
            // Available is run on the thread pool so the caller's thread is not blocked while it
            // checks the server.
            return Task.Run(_server.Available);
        }

        /// <summary>
        /// Built once on first use. The lambdas capture this instance, so every entry calls back
        /// into this controller.
        /// </summary>
        private Dictionary<WindowEnum, Action> WindowExhibitor
            => _windowExhibitor ?? (_windowExhibitor = new Dictionary<WindowEnum, Action>
            {
                { WindowEnum.Account,                       ShowAccountWindow },
                { WindowEnum.Registration,                  () => ShowIdentityWindow(WindowEnum.Registration) },
                { WindowEnum.SoftwareKey,                   ShowEnterKeyWindow },
                { WindowEnum.TrialReminder,                 () => ShowTrialStateWindow(LicensingUIViewStates.ViewState.TransitionToTrialReminder) },
                { WindowEnum.TrialWelcome,                  ShowTrialWelcomeWindow },
                { WindowEnum.SignedInWelcome,               () => ShowIdentityWindow(WindowEnum.SignedInWelcome) },
                { WindowEnum.TrialEnded,                    () => ShowTrialStateWindow(LicensingUIViewStates.ViewState.TrialEnded) },
                { WindowEnum.TrialExpired,                  () => ShowTrialStateWindow(LicensingUIViewStates.ViewState.TransitionToTrialExpired) },
                { WindowEnum.WaitingForLicense,             () => ShowIdentityWindow(WindowEnum.WaitingForLicense) },
                { WindowEnum.LicenseRetry,                  () => ShowIdentityWindow(WindowEnum.LicenseRetry) },
                { WindowEnum.LeaseExpired,                  () => ShowIdentityWindow(WindowEnum.LeaseExpired) },
                { WindowEnum.LeaseExpiredNoInternet,        () => ShowIdentityWindow(WindowEnum.LeaseExpiredNoInternet) },
                { WindowEnum.SubscriptionExpired,           () => ShowIdentityWindow(WindowEnum.SubscriptionExpired) },
                { WindowEnum.SubscriptionExpiredPassive,    () => ShowIdentityWindow(WindowEnum.SubscriptionExpiredPassive) },
                { WindowEnum.OfflineActivationKeyInput,     () => ShowIdentityWindow(WindowEnum.OfflineActivationKeyInput) },
                { WindowEnum.TokenIssuerUnreachable,        () => ShowIdentityWindow(WindowEnum.TokenIssuerUnreachable) },
            });

        /// <summary>
        /// Show identity window based on pre-defined window enumerator
        /// </summary>
        /// <param name="windowEnum">The pre-defined window to be shown</param>
        private void ShowIdentityWindow(WindowEnum windowEnum)
        {
            Log.Verbose(NeverTranslate($"{nameof(ShowIdentityWindow)}: {windowEnum}"));

            // Determine the modelview state based on the window enum specified
            var modelViewState = ViewStateController.WindowEnumToLicensingUIViewStates(windowEnum);
            Log.Info(NeverTranslate($"Licensing view state: {modelViewState}"));

            var vm = this.GetIdentityViewModel();
            vm.CurrentViewState = modelViewState;

            // Show the resulting window
            this.ShowIdentityWindow(vm);
        }

        /// <summary>
        /// Show the window for a given trial view state. A trial reminder is replaced by the
        /// trial ended or trial expired state when the trial has expired, depending on whether
        /// the trial was extended.
        /// </summary>
        /// <param name="viewState">View state</param>
        private void ShowTrialStateWindow(LicensingUIViewStates.ViewState viewState)
        {
            Log.Verbose(NeverTranslate(nameof(ShowTrialStateWindow)));

            if (viewState == LicensingUIViewStates.ViewState.TransitionToTrialReminder)
            {
                // An expired reminder is replaced by TrialEnded when the trial was ever extended,
                // and by TransitionToTrialExpired otherwise. With no profile or no expiry, the
                // reminder stays as given.
                viewState = _profile?.TrialExpired == true ? _profile.TrialExtended switch
                {
                    TrialExtendedEnum.PreviouslyExtendedTrial or TrialExtendedEnum.CurrentlyExtendedTrial => LicensingUIViewStates.ViewState.TrialEnded,
                    _ => LicensingUIViewStates.ViewState.TransitionToTrialExpired
                } : viewState;
            }

            ShowTrialWindow(viewState);
        }

        private void ShowAccountWindow()
        {
            Log.Verbose(NeverTranslate(nameof(ShowAccountWindow)));

            if (_accountWindow.HasWindow)
            {
                return;
            }

            // The account window is modeless and opened at most once. A call while it is open
            // returns above.
            var vm = new ProfileViewModel(this, _userAction)
            {
                ProductName = _product.Name,
                Loading     = false,
            };

            // The corner colour is applied only when the product defines one. Otherwise the view
            // model keeps its default brush.
            if (_product.ProductColors.AccountDropdownCornerColorBrush.HasValue)
            {
                vm.ProductColor = new SolidColorBrush(_product.ProductColors.AccountDropdownCornerColorBrush.Value);
            }

            vm.Update(
                _profile.IsSignedIn,
                _profile.User.DisplayName,
                _profile.User.EmailAddress,
                _profile.User.ProfilePictureUrl,
                _userAction?.UpdateLicenseInfo());

            _accountWindow.Window.ViewModel = vm;
            _accountWindow.Window.ShowModeless();
        }

        private void ShowEnterKeyWindow()
        {
            // The key-entry action is passed to the monitor as a deferred denial action, so the
            // key window can also be shown later from a monitor callback.
            void ShowEnterKeyWndAction() { ShowIdentityWindow(WindowEnum.SoftwareKey); }

            Log.Verbose(NeverTranslate(nameof(ShowEnterKeyWindow)));

            // Perform retrieval for customer who may not have a key injected in its ZIP
            // The keyDenialAction action will be skipped if the current KeyPollingMonitor.Active is true and will be traversed after
            // the current KeyPollingMonitor.Active becomes false. The Key Entry window will display during that traversal so
            // as to not have two key found dialogs appear at the same time. If this is an immediate poll, active is false and will
            // go right through to display the Key Entry if KeyPollingAsync() fails.
            if (!_keyPollingMonitor.Active && _profile.IsSignedIn)
            {
                // Polling is re-enabled because opening key entry is an explicit request to look
                // for a key.
                _profile.KeyPollingDisabled = false;
                // Not awaited. The synchronous part of RetrieveProductKeysAsync sets Active before
                // its first await, and the check below relies on that to see whether a poll is now
                // running.
                KeyPollingAsync(ShowEnterKeyWndAction);

                if (_keyPollingMonitor.Active)
                {
                    return;
                }
            }

            // Register action with monitor so that it can be run later, when KeyPollingMonitor.Active becomes false
            // if one was not already started by KeyPollingAsync() above.
            _keyPollingMonitor.RegisterDenialAction(ShowEnterKeyWndAction);

            // First check if Key is currently being retrieved. ShowEnterKeyWndAction() will be called if ths true and
            // if ths false, there is not current Key retrieval and monitor did not shut down the window.
            // This happens when the KeyPollingMonitor is already running, but retrieval fails for some reason. For example
            // if licensing servers are down when the software is launched.
            if (!_keyPollingMonitor.Active)
            {
                ShowEnterKeyWndAction();
            }
        }

        /// <summary>
        /// Shows the identity window in the given trial view state.
        /// Nothing is shown when the product is registered.
        /// </summary>
        private void ShowTrialWindow(LicensingUIViewStates.ViewState viewiewState)
        {
            Log.Verbose(NeverTranslate(nameof(ShowTrialWindow)));

            // No trial window displayed when the user has a registered copy of the product
            if (_profile.IsRegistered)
            {
                return;
            }

            // Perform retrieval for customer who may not have a key injected in its ZIP (i.e. portable)
            // The keyDenialAction action will be skipped if the current KeyPollingMonitor.Active is true and will be traversed after
            // the current KeyPollingMonitor.Active becomes false. The trial state control (IdentityViewModel)
            // will ultimately display if KeyPollingAsync() fails.
            // If a registered key is found, the KeyPollingAsync() will handle the new state.
            // We could register a closure with the monitor, but showing the same window in reaction to the monitor
            // completion is the same.
            if (!_keyPollingMonitor.Active && _profile.IsSignedIn)
            {
                // Not awaited, for the same reason as in ShowEnterKeyWindow. The trial window
                // below is shown immediately whether or not a poll started.
                KeyPollingAsync(null);
            }

            var vm = GetIdentityViewModel();
            vm.CurrentViewState = viewiewState;

            this.ShowIdentityWindow(vm);
        }

        private void ShowTrialWelcomeWindow()
        {
            Log.Verbose(NeverTranslate($"{nameof(ShowTrialWelcomeWindow)}"));

            try
            {
                ShowIdentityWindow(WindowEnum.TrialWelcome);
            }
            catch (AggregateException ex) when (ex.InnerExceptions.Any(x => x is InvalidGrantException))
            {
                OnForceSignOut(HandleException(ex));
            }
            catch (InvalidGrantException ex)
            {
                OnForceSignOut(HandleException(ex));
            }
            catch (Exception ex)
            {
                OnUnsuccessfulSignIn(HandleException(ex));
                _accountListener?.OnSignInRefused();
            }
        }

        // This function will return an access token if
        //  the user is already signed-in
        //  OR
        //  the user has signed-in since the last call to GetServerAccessForTokenRetrival
        //  OR
        //  the user signs in during the call to GetServerAccessForTokenRetrival
        //
        // The function will return null if the user is not signed-in.
        //
        // !!! do not call from main thread !!!
        private IServerAccess GetServerAccessForTokenRetrieval()
        {
            Log.Verbose(NeverTranslate($"{nameof(GetServerAccessForTokenRetrieval)}"));

            if (!_server.Available())
            {
                Log.Warning(NeverTranslate("Server unavailable"));
                return null;
            }

            // If user is not signed in, launch the sign-in process and wait
            // for a sign-in to complete
            if (!_profile.IsSignedIn)
            {
                Log.Info(NeverTranslate("User not signed in, launching sign-in"));
                // Each sign-in gets a fresh event. The WaitOne below blocks this thread, so this
                // method must not run on the UI thread that completes sign-in.
                _signInCompletionEvent = new AutoResetEvent(false);

                // The wait only happens when _signInTaskBegun is true after SignIn returns. If it
                // stays false, the signed-in check below decides at once.
                _signInTaskBegun = false;

                SignIn();

                // WAIT FOR SIGNIN
                if (_signInTaskBegun)
                {
                    _signInTaskBegun = false;
                    if (!_signInCompletionEvent.WaitOne())
                    {
                        // failed to signin
                        return null;
                    }
                }

                if (!_profile.IsSignedIn)
                {
                    return null;
                }
            }

            // If user is not signed in still, return error
            if (!_profile.IsSignedIn)
            {
                return null;
            }

            return _server;
        }

        public void CacheUserProfile()
        {
            Log.Verbose(NeverTranslate($"{nameof(CacheUserProfile)}"));

            // The profile is written for this product, so a later RestoreUserProfileFromCache can
            // restore it.
            ProfileCache.Write(_profile, _product);
        }

        public void DeleteCachedUserProfile()
        {
            Log.Verbose(NeverTranslate($"{nameof(DeleteCachedUserProfile)}"));

            // We check for this, because while the trial is running we want to be able
            // to immediately get back to the status we were in when it started. Our trial
            // manager is built to get all our data from disk, so for that to work we need
            // to NOT delete the user's profile data here.
            if (_profile.TrialIsStarted)
            {
                Log.Warning(NeverTranslate("Cache not deleted because user started trial"));
                return;
            }

            ProfileCache.DeleteProfile(_profile, _product);
            // The profile object is kept but its user is replaced with an empty one, so code that
            // reads User fields does not meet null.
            _profile.User = new User();
            _profile.HasAccount = false;
        }

        public void RestoreUserProfileFromCache()
        {
            Log.Verbose(NeverTranslate($"{nameof(RestoreUserProfileFromCache)}"));

            ProfileCache.Restore(_profile, _product);
            CheckScopeMismatch();
            UpdateSignInControl();
        }

        private void CheckScopeMismatch()
        {
            Log.Verbose(NeverTranslate($"{nameof(CheckScopeMismatch)}"));

            if (!_profile.IsSignedIn)
            {
                return;
            }

            var missingScopes = false;
            var extraScopes = false;

            // An empty granted scope counts as missing only if the product asks for at least one
            // scope. It is never reported as extra.
            if (string.IsNullOrEmpty(_profile.Token.Scope))
            {
                missingScopes = _product.Credentials.Scopes.Any();
            }
            else
            {
                char[] splitCharacters = {',', ' '};
                // A granted scope of "read write" or "read,write" is split into the two names read
                // and write before being compared with the requested scopes.
                var grantedScopes = _profile.Token.Scope.Split(splitCharacters);
                missingScopes = _product.Credentials.Scopes.Except(grantedScopes).Any();
                extraScopes = grantedScopes.Except(_product.Credentials.Scopes).Any();
            }

            if (missingScopes || extraScopes)
            {
                // This is reported only when the requested and granted scope sets differ in at
                // least one direction. Each flag says which direction.
                _accountListener?.OnScopeMismatch(missingScopes, extraScopes);
            }
        }

        public UserProfile ProfileData => _profile;

        private IdentityViewModel GetIdentityViewModel()
        {
            if (_identityWindow.HasWindow)
            {
                // The open window's view model is reused so that view-state changes made by
                // callers apply to the window already on screen.
                return (IdentityViewModel)_identityWindow.Window.ViewModel;
            }

            var vm = new IdentityViewModel(
                _provider,
                _buttonLabelsProvider,
                this,
                this,
                _userAction,
                _viewStateController)
            {
                SignedIn          = _profile.IsSignedIn,
                Key               = _profile.License.Key,
                OriginalKey       = _profile.License.Key,
                ActivationType    = _profile.License.ActivationType,
                CurrentViewState  = LicensingUIViewStates.ViewState.Undefined
            };

            // The copies are taken from the profile at creation time. A view model made here
            // reflects the profile only as of this call.
            vm.ProductVm.Copy(_product);
            vm.ProfileVm.Copy(_profile);
            vm.PurchaseVm.Copy(_profile);
            vm.PurchaseVm.EnabledLimitedAccess = EnabledLimitedAccess;
            vm.ProfileVm.ProductName = _product.Name;

            return vm;
        }
        public IIdentity GetIdentityWindow()
        {
            return _identityWindow.HasWindow ? _identityWindow.Window : null;
        }

        private void ShowIdentityWindow(IdentityViewModel vm)
        {
            Log.Verbose(NeverTranslate($"{nameof(ShowIdentityWindow)}"));

            // Only one identity window is shown at a time. With one open, this returns at once and
            // the caller's changes to a view model from GetIdentityViewModel act on that window.
            if (_identityWindow.HasWindow)
            {
                return;
            }

            _identityWindow.Window.ViewModel = vm;
            UpdateIdentityWindow();
            // Key entry's back closes the window only when the window opened in key entry.
            vm.InitialViewState = vm.CurrentViewState;

            var window = _identityWindow.Window;
            // ShowModal blocks until the window closes, so everything below runs only after the
            // user has finished with it.
            window.ShowModal();
            switch (window.ModalResult)
            {
                case Outcome.Canceled: // the identity window's cancel command ends it so
                case Outcome.Cancel:
                    // A cancel is treated as "continue trial" only when the window was showing the
                    // trial reminder.
                    if (vm.CurrentViewState == LicensingUIViewStates.ViewState.TransitionToTrialReminder)
                    {
                        _userAction?.TrialDialogContinueTrialChosen();
                    }
                    break;

                case Outcome.Failure: // Old Hello Dialog flow: Canceled sign-in process
                    _accountListener?.OnSignInRefused();
                    Log.Warning(NeverTranslate("Sign-in (or unlock on trial expiration) refused"));
                    break;
            }

            // The limited-access choice made in the window is copied back before shutdown, so
            // EnabledLimitedAccess outlives the window.
            EnabledLimitedAccess = vm.PurchaseVm.EnabledLimitedAccess;

            _identityWindow.Shutdown(Outcome.Logout);
        }

        private async Task RetrieveAccessTokenAsync(string authcode, Uri redirectUri, string codeVerifier)
        {
            try
            {
                var token = await _server
                    .RetrieveAccessTokenAsync(authcode, redirectUri, codeVerifier);

                _profile.Token.Copy(token);

                // Runs only after the token has been stored in the profile, because the user-data
                // request reads the token from there.
                await OnAccessTokenRetrievedAsync();
            }
            catch (AggregateException ex) when (ex.InnerExceptions.Any(x => x is InvalidGrantException))
            {
                // Errors are handled on the UI thread because they close windows and update the
                // sign-in control.
                InvokeOnMainThread(() => OnForceSignOut(HandleException(ex)));
            }
            catch (InvalidGrantException ex)
            {
                InvokeOnMainThread(() => OnForceSignOut(HandleException(ex)));
            }
            catch (Exception ex)
            {
                var message = HandleException(ex);
                InvokeOnMainThread(() => OnUnsuccessfulSignIn(message));
            }
        }

        private async Task OnAccessTokenRetrievedAsync()
        {
            Log.Verbose(NeverTranslate($"{nameof(OnAccessTokenRetrievedAsync)}"));

            // A retrieved token is enough to mark the profile as having an account, even if the
            // user data below fails.
            _profile.HasAccount = true;

            // On failure, RetrieveUserDataAsync has called OnForceSignOut,
            // OnForceSignOut or OnUnsuccessfulSignIn
            if (!await RetrieveUserDataAsync() && !_profile.IsSignedIn)
            {
                Log.Warning(NeverTranslate("User data retrieval failed and user is no longer signed in"));
                return;
            }

            // The license is checked only for an unregistered profile. A registered one goes
            // straight to updating the window.
            if (!_profile.IsRegistered)
            {
                Log.Info(NeverTranslate("User not registered - checking license"));
                await _licenseChecker.CheckLicenseAsync(null);
            }

            UpdateIdentityWindowOnSuccessfulSignIn();
        }

        public async Task SendKeyAsync()
        {
            Log.Verbose(NeverTranslate($"{nameof(SendKeyAsync)}"));

            if (!IsSignedIn() || !_profile.IsRegistered)
            {
                return;
            }

            try
            {
                // The key is sent only for a signed-in, registered profile. With polling not
                // allowed, _keyConveyor is null.
                await _keyConveyor?.SendKeyAsync();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// !!!DOES NOT!!! retrieve the user's name, email and user-picture
        /// Retrieves software keys from TSExtranet + entire array of keys from function
        /// thats being polled from and the server registration key
        private async Task RetrieveProductKeysAsync(Action keyDenialAction)
        {
            Log.Verbose(NeverTranslate($"{nameof(RetrieveProductKeysAsync)}"));

            if (!_product.AllowKeyPolling || _profile.KeyPollingDisabled)
            {
                Log.Info(NeverTranslate("Key polling disabled"));
                return;
            }

            // The caller's action is registered before the Active check, so a caller arriving
            // during a running poll still gets its action run when that poll is denied.
            _keyPollingMonitor.RegisterDenialAction(keyDenialAction);

            // Denial handler will handle the case of a ShowEnterKeyWindow while the monitor is active when there is a failure somewhere in the code below
            if (_keyPollingMonitor.Active)
            {
                return;
            }

            // Set before the first await so concurrent callers see a poll in progress. KeyFound
            // and KeyNotFound clear it through Reset or Denied.
            _keyPollingMonitor.Active = true;

            Log.Verbose(NeverTranslate("Retrieve software key from server"));
            try
            {
                var keys = await _keyConveyor?.RetrieveKeysAsync();
                OnProductKeysRetrieved(keys);
            }
            catch (Exception ex)
            {
                // A failed retrieval leaves Active set and runs no denial action.
                HandleException(ex); // Record it - user could be offline
            }
        }

        private void OnProductKeysRetrieved(List<License> keys)
        {
            Log.Verbose(NeverTranslate($"{nameof(OnProductKeysRetrieved)}"));

            // Keys are split by version. Valid keys lead to activation; otherwise the
            // highest-version invalid key, if any, is passed on so the UI can say only older keys
            // were found.
            var validKeys = KeyFilterer.ValidKeysForVersion(keys, _product.Version);

            if (validKeys.Count > 0)
            {
                InvokeOnMainThread(() => KeyFound(validKeys));
            }
            else
            {
                var invalidKey = KeyFilterer.InvalidKeyWithHighestVersion(keys, _product.Version);
                InvokeOnMainThread(() => KeyNotFound(invalidKey));
            }

            // The flag lasts for a single retrieval. It is set by SignInToRetrieveKey and cleared
            // after the result has been dispatched.
            _shouldHandleKeyNotFound = false;
        }

        private void KeyFound(IReadOnlyCollection<License> validKeys)
        {
            Log.Verbose(NeverTranslate(nameof(KeyFound)));

            // A single valid key is used automatically. Several valid keys are offered to the user
            // to choose from.
            var serverKeyFound = validKeys.Count == 1;
            var serverKey = serverKeyFound ? validKeys.First().Key : LetUserChooseKey(validKeys);
            var unlockContext = serverKeyFound ? UnlockContext.KeyFromServerAuto : UnlockContext.KeyFromServerUser;

            // An empty choice, such as a dismissed selection dialog, turns polling off and runs
            // the denial actions instead of unlocking.
            _profile.KeyPollingDisabled = string.IsNullOrEmpty(serverKey);
            if (_profile.KeyPollingDisabled)
            {
                _keyPollingMonitor.Denied();
                return;
            }

            // Only the masked form of the key is logged.
            Log.Info(NeverTranslate("Chosen server key: '" + HelpersImpl.MaskedKey(serverKey) + "'"));

            if (_unlocker != null)
            {
                if (_unlocker.UnlockThreadSafe(serverKey, unlockContext))
                {
                    UpdateSignInControl();
                    _keyPollingMonitor.Reset();
                    // IsRegistered is set after Reset, so a poll requested from this point is
                    // skipped by the IsRegistered gate in KeyPollingAsync.
                    _profile.IsRegistered = true;

                    var window = GetIdentityViewModel();
                    window.IsUnlocked = true;
                    if (unlockContext == UnlockContext.KeyFromServerAuto)
                    {
                        window.ActivatedWithFoundKeyAutomatically = true;
                    }

                    // In some cases we desire the IdentityViewModel to remain open e.g. for showing
                    // the user whether a key change applied.
                    var currentViewState = window.CurrentViewState;
                    // The change-key view stays open so it can show the result of the key change.
                    // Any other open identity window is closed.
                    if (_identityWindow.HasWindow && currentViewState != LicensingUIViewStates.ViewState.EnterANewProductKey)
                    {
                        _identityWindow.Shutdown(Outcome.Logout);
                    }
                }
                else
                {
                    // A failed unlock queues the license-state window as a denial action, so the
                    // user sees the current license state after the monitor runs its actions.
                    _keyPollingMonitor.RegisterDenialAction(ShowIdentityLicenseWindow);
                    _keyPollingMonitor.Denied();
                }
            }
            else
            {
                // Without an unlocker, the monitor is only reset and no unlock is attempted.
                _keyPollingMonitor.Reset();
            }
        }

        private void KeyNotFound(License invalidKey)
        {
            Log.Verbose(NeverTranslate(nameof(KeyNotFound)));

            // The not-found UI appears only for a retrieval the user asked for with
            // SignInToRetrieveKey. Background polls just deny.
            if (_shouldHandleKeyNotFound)
            {
                _keyPollingMonitor.Reset();

                var vm = GetIdentityViewModel();

                var showedMessage = false;
                // With no key at all a message is shown. With only older keys the view model is
                // flagged instead and no message appears.
                if (invalidKey == null)
                {
                    showedMessage = ShowKeyNotFoundMessage();
                }
                else
                {
                    vm.OnlyFoundOlderKeys = true;
                }

                //  if product at end of trial or we showed the message
                if (_profile.TrialExpired || showedMessage)
                {
                    // Show the key entry view to request a key
                    vm.CurrentViewState = LicensingUIViewStates.ViewState.ProductKeyEntry;
                    ShowIdentityWindow(vm);
                }
            }
            else
            {
                _keyPollingMonitor.Denied();
            }
        }

        private string LetUserChooseKey(IReadOnlyCollection<License> licenses)
        {
            // An empty list gives an empty string, which KeyFound treats as "no key chosen".
            if (!licenses.Any())
            {
                return string.Empty;
            }

            var vm = new ItemSelectionViewModel(_userAction);
            vm.ProductVm.Copy(_product);
            foreach (var license in licenses)
            {
                vm.Items.Add(new Item { Name = license.Key });
            }

            _selectionWindow.Window.ViewModel = vm;
            // Here a dismissed dialog yields an empty string rather than null, matching the
            // string.IsNullOrEmpty check in KeyFound.
            var key = _selectionWindow.Window.ShowModal() ? _selectionWindow.Window.SelectedItem : string.Empty;
            _selectionWindow.Shutdown(Outcome.Logout);

            return key;
        }

        private async Task RetrieveSurveyDataAsync()
        {
            // Products that want no surveys never contact the server for them.
            if (!_product.SurveysWanted.Any())
            {
                return; // Do not retrieve surveys if not interested in seeing any
            }

            Log.Verbose(NeverTranslate("Retrieve survey data"));

            try
            {
                _profile.Survey = await _server.GetSurveyAsync(_product, _profile);
                InvokeOnMainThread(() => _accountListener?.OnSurveysReceived());
            }
            catch (Exception ex)
            {
                // On failure the survey is replaced with an empty one. SendSurveyAsync then
                // returns false for it, because it has no name.
                _profile.Survey = new Survey();
                HandleException(ex); // Notify server communicator
            }
        }

        private async Task<bool> RetrieveUserDataAsync()
        {
            Log.Verbose(NeverTranslate($"{nameof(RetrieveUserDataAsync)}"));

            try
            {
                var user = await _server.GetUserDataAsync(_profile);

                // On MacOS, this causes a crash if invoked out of main thread.
                InvokeOnMainThread(() => OnUserDataRetrieved(user));
                return true;
            }
            catch (AggregateException ex) when (ex.InnerExceptions.Any(x => x is InvalidGrantException))
            {
                // An invalid grant signs the user out. Every other failure revokes the token and
                // reports a sign-in error. The method returns false in all failure cases.
                InvokeOnMainThread(() => OnForceSignOut(HandleException(ex)));
            }
            catch (InvalidGrantException ex)
            {
                InvokeOnMainThread(() => OnForceSignOut(HandleException(ex)));
            }
            catch (Exception ex)
            {
                InvokeOnMainThread(() => OnUnsuccessfulSignIn(HandleException(ex)));
            }

            return false;
        }

        private void OnUserDataRetrieved(User user)
        {
            Log.Verbose(NeverTranslate("User data retrieved"));

            _profile.User = user;

            Log.Verbose(NeverTranslate("Successful sign-in"));

            UpdateSignInControl();
            _accountListener?.OnSignedIn();
        }

        private void UpdateIdentityWindowOnSuccessfulSignIn()
        {
            Log.Verbose(NeverTranslate($"{nameof(UpdateIdentityWindowOnSuccessfulSignIn)}"));

            // Check to see if we should close or update a licensing window
            if (!_profile.IsSignedIn || !_identityWindow.HasWindow)
            {
                Log.Warning(NeverTranslate("User not signed in or no window"));
                return;
            }

            var vm = (IdentityViewModel)_identityWindow.Window.ViewModel;
            vm.ProfileVm.Copy(_profile);
            vm.SignedIn = true;

            LicensingUIViewStates.ViewState nextView = _viewStateController.NextViewAfterSignIn(vm.InitialViewState);
            Log.Info(NeverTranslate($"NextView: {nextView}"));

            // With no follow-up view the window is closed after sign-in, unless the user is on the
            // change-key view.
            if (nextView == LicensingUIViewStates.ViewState.Undefined)
            {
                if (vm.CurrentViewState != LicensingUIViewStates.ViewState.EnterANewProductKey)
                {
                    _identityWindow.Shutdown(Outcome.Logout);
                }
            }
            else
            {
                // Must sign-in to trial when a product unlock dialog is showing
                // since we will check for an error via OnSuccessfulKeyEntry
                // and leave the dialog open for the user to try again if there
                // was a failure.
                if (vm.CurrentViewState != LicensingUIViewStates.ViewState.ProductKeyEntry)
                {
                    vm.CurrentViewState = nextView;
                }
                else if (!_profile.TrialIsStarted)
                {
                    vm.PriorViewState = LicensingUIViewStates.ViewState.CommercialTrialRequest;
                }

                _identityWindow.Window.BringToFront();
            }

            UpdateSignInControl();
        }

        private void OnForceSignOut(string errorMessage)
        {
            Log.Warning(NeverTranslate("Forced to sign-out: " + errorMessage));
            // A forced sign-out skips the listener's CanSignOut check and does not open the
            // browser sign-out page.
            SignOutOfAccount(false, true);
        }

        private void OnUnsuccessfulSignIn()
        {
            Log.Warning(NeverTranslate("Sign-in canceled"));
            _accountListener?.OnSignInCanceled();
            UpdateSignInControl();
        }

        private void OnUnsuccessfulSignIn(string message)
        {
            Log.Warning(NeverTranslate("Unsuccessful sign-in: " + message));
            // Unlike the overload without a message, this closes the identity window with an error
            // and revokes the token.
            _identityWindow.Shutdown(Outcome.Error);
            _accountListener?.OnSignInError(message);
            _profile.Token.Revoke();
            UpdateSignInControl();
        }

        private bool OnSuccessfulKeyEntry(string key)
        {
            Log.Verbose(NeverTranslate(nameof(OnSuccessfulKeyEntry)));

            // "reset", in any letter case, is reserved for the trial reset entry and never counts
            // as a successful key.
            if (key.ToLower(CultureInfo.InvariantCulture) == "reset")
            {
                return false;
            }

            // Assumes an identity window is open, since its view model is cast directly.
            var vm = (IdentityViewModel)_identityWindow.Window.ViewModel;
            vm.OriginalKey = _profile.License.Key;
            vm.IsUnlocked = true;
            UpdateSignInControl();

            // If we are showing the Change Key window, we want to avoid closing the window
            if (vm.CurrentViewState != LicensingUIViewStates.ViewState.EnterANewProductKey)
            {
                _identityWindow.Shutdown(Outcome.Logout);
            }

            return true; // Everything is ok.
        }

        private void OnProductUpdateAvailableChanged(object? sender, ProductUpdateAvailableChangedEventArgs e)
        {
            // Only have one point of entry, update the profile view model
            if (_signInControl?.DataContext is ProfileViewModel pvm)
            {
                pvm.IsProductUpdateAvailable = e.UpdateAvailable;
            }
        }

        private void InvokeOnMainThread(Action action)
        {
            // Fallback order: run directly on the UI thread, then dispatch through the identity
            // window, then the sign-in control's dispatcher, then the application dispatcher. The
            // last two are asynchronous.
            if (Environment.CurrentManagedThreadId == _mainThread.ManagedThreadId)
            {
                action();
            }
            else if (_identityWindow.HasWindow)
            {
                _identityWindow.Window.InvokeOnMainThread(action);
            }
            else if (_signInControl != null)
            {
                _signInControl.Dispatcher.BeginInvoke(action);
            }
            else if (Application.Current?.Dispatcher != null)
            {
                Application.Current.Dispatcher.BeginInvoke(action);
            }
            else
            {
                // If by chance there are no windows, just "invoke" it
                action();
            }
        }

        public bool ShowKeyNotFoundMessage()
        {
            return _messageDisplayer.ShowKeyNotFoundMessage();
        }

        public void SetServerEnvironment(AccountController.ServerEnum server)
        {
            // Changing servers ends the current session, because its tokens belong to the previous
            // server. The sign-out is not forced, so the listener may refuse it while the new
            // server setting stays.
            if (server != Settings.Server)
            {
                Settings.Server = server;
                SignOutOfAccount(false, false);
            }
        }

        public void SetSignInControl(SignInControl signInControl)
        {
            // Passing null or the control already in use does nothing.
            if (signInControl == null || signInControl.Equals(_signInControl))
            {
                return;
            }

            // The unlocker may auto-unlock early in the startup process, so
            // keep the meaningful IsRegistered state
            var pvm = (ProfileViewModel)_signInControl?.DataContext;
            _signInControl = signInControl;

            var productVm = new ProductViewModel();
            productVm.Copy(_product);

            if (pvm == null)
            {
                pvm = new ProfileViewModel(this, _userAction)
                {
                    ProductName = _product.Name,
                    ProductColor = productVm.Colors?.AccountDropdownCornerColorBrush,
                    Loading = false
                };
            }

            // The update option is shown only after a notifier has been set through
            // SetProductUpdateNotifier.
            pvm.CanCheckForUpdates = _productUpdateNotifier != null;

            _signInControl.DataContext = pvm;
            UpdateSignInControl();
        }

        public int TrialDaysRemaining => _profile.TrialDaysLeft;

        private void UpdateIdentityWindow()
        {
            if (_identityWindow.HasWindow)
            {
                InvokeOnMainThread(
                    () => _identityWindow.Window.Update(
                        _profile.IsSignedIn,
                        _profile.TrialDaysLeft <= 0,
                        _profile.User.DisplayName,
                        _profile.User.EmailAddress,
                        _profile.User.ProfilePictureUrl));
            }
        }

        private void UpdateSignInControl()
        {
            _signInControl?.Update(
                _profile.IsSignedIn,
                _profile.User.DisplayName,
                _profile.User.EmailAddress,
                _profile.User.ProfilePictureUrl,
                _userAction?.UpdateLicenseInfo());
        }

        private static string HandleException(Exception ex)
        {
            if (ex == null)
            {
                // A null exception yields an empty message and nothing is logged.
                return string.Empty;
            }

            Log.Exception(ex);

            // Get message
            string msg = NeverTranslate("Exception thrown: " + Environment.NewLine + ex.Message);
            if (ex.InnerException != null)
            {
                msg += Environment.NewLine + ex.InnerException.Message;
            }

            return msg;
        }

        public async Task<bool> RefreshLicenseAsync()
        {
            Log.Verbose(NeverTranslate(nameof(RefreshLicenseAsync)));

            var result = await _unlocker.RefreshLicenseAsync();
            // The identity window is closed on success so that the next time it is shown it is
            // built from the updated license state.
            if (result)
            {
                // Identity Window is needed to be refreshed if successful (state is updated)
                _identityWindow.Shutdown(Outcome.Logout);
            }

            // State will now be handled to direct appropriate view direction
            if (_unlocker.LicenseError() == LicenseErrorCode.RefreshCallFailed &&
                _unlocker.StartupRefreshResultError() == LicenseErrorCode.LeaseExpired)
            {
                var vm = GetIdentityViewModel();

                // User did not successfully connect if Lease has expired and user has never recorded a prior successful lease
                // There is a subtle timing issue here since the Unlocker uses a task to perform RefreshLicense
                // by the initialization of the app in App.xaml.c.  We only recheck for the lease condition
                // (and perform the prior unlock that occurred at startup) when the Lease has expired and an
                // error occurred where the original unlock was from the RefreshLicense at startup (which also checks
                // for connectivity. There could be a second race condition here between the end of RefreshLicense and
                // the reading of the result error-state from the app member.
                if (await _unlocker.VerifyConnectionAsync())
                {
                    vm.CurrentViewState = LicensingUIViewStates.ViewState.TransitionToLeaseExpiredNoInternet;
                    ShowIdentityWindow(vm);
                }
            }

            return result;
        }

        public bool Activate()
        {
            Log.Verbose(NeverTranslate(nameof(Activate)));

            // Activation uses the current ObsaDexId and access token. With no unlocker, the
            // result is false.
            var unlocked = _unlocker?.Activate(_profile?.Token?.ObsaDexId, _profile?.Token?.AccessToken) ?? false;
            // The unlocker's error codes are copied into the profile after every activation
            // attempt, whether it succeeded or not.
            _profile.LicenseError = _unlocker.LicenseError();
            _profile.StartupRefreshErrorCode = _unlocker.StartupRefreshResultError();
            return unlocked;
        }

        public void SignInToAccount()
        {
            Log.Verbose(NeverTranslate(nameof(SignInToAccount)));

            // With the identity window already open, it is marked successful and the browser
            // sign-in starts. No second window is opened.
            if (_identityWindow?.HasWindow == true)
            {
                _identityWindow.Window.ModalResult = Outcome.Success;
                SignIn();
                return;
            }

            SignIn();

            // Otherwise the browser is launched first and the window then blocks in the
            // prompt-for-login view until closed.
            var vm = GetIdentityViewModel();
            vm.InitialViewState = LicensingUIViewStates.ViewState.PromptForLoginWindow;
            vm.CurrentViewState = LicensingUIViewStates.ViewState.PromptForLoginWindow;

            ShowIdentityWindow(vm);
        }

        public void SignInToRetrieveKey()
        {
            Log.Verbose(NeverTranslate(nameof(SignInToRetrieveKey)));

            _profile.KeyPollingDisabled = false;

            // Customer is pressing a button to retrieve a key - version checking will occur
            _shouldHandleKeyNotFound = true;

            // User is already signed-in, process the new key search
            if (_profile.IsSignedIn)
            {
                if (!_server.Available())
                {
                    _messageDisplayer.ShowNoInternetMessage();
                    return;
                }
                // Not awaited. The result arrives through KeyFound or KeyNotFound on the UI
                // thread.
                KeyPollingAsync(null);
                return;
            }

            // User is not signed in, launch the sign-in process and then
            // automatically process the new key search
            SignIn();
        }

        public bool SignOutOfAccount(bool signOutOfBrowser, bool forceSignOut)
        {
            Log.Verbose(NeverTranslate(nameof(SignOutOfAccount)));

            // The listener can refuse a normal sign-out. A forced one always proceeds.
            if (!forceSignOut && !_accountListener.CanSignOut())
            {
                Log.Warning(NeverTranslate("Unable to sign out"));
                return false;
            }

            // The profile is cleared before the windows and sign-in control are refreshed, so they
            // show the signed-out state.
            _profile.OnSignOut();
            UpdateIdentityWindow();
            UpdateSignInControl();

            // If the user does not need to sign out of sign-in provider (OA client application disconnected, user cancel, etc.)
            //  don't launch a browser window for the sign-out along with 'Account Disconnected' window
            if (signOutOfBrowser)
            {
                var uriBuilder = new UriBuilder(_provider.GetSignOutLink());
                var logoutRedirectUri = _provider.GetSignOutRedirectLink();

                var queryParams = HttpUtility.ParseQueryString(uriBuilder.Query);
                queryParams[NeverTranslate("client_id")] = _product.Credentials.ClientIdentifier;
                queryParams[NeverTranslate("returnTo")] = logoutRedirectUri.ToString();
                uriBuilder.Query = queryParams.ToString();

                // Starting a URI in a browser with a valid path
                if (!string.IsNullOrEmpty(uriBuilder.Uri.AbsolutePath))
                {
                    Log.Info(NeverTranslate("Launched sign-out browser window"));
                    _browser.OpenNewWindow(uriBuilder.Uri);
                }
            }

            if (forceSignOut)
            {
                // A forced sign-out reports the email address still held by the profile after
                // OnSignOut. A normal one reports no details.
                _accountListener?.OnForcedSignedOut(_profile.User.EmailAddress);
            }
            else
            {
                _accountListener?.OnSignedOut();
            }

            return true;
        }

        /// <summary>
        /// Unlocks the product with a key entered by the user.
        /// On failure the license state window is shown and false is returned.
        /// On success the trial state of the identity window is updated.
        ///
        /// Called from account control thread (or main, during testing)
        /// </summary>
        public async Task<bool> UnlockProductFromKeyAsync(string key)
        {
            Log.Verbose(NeverTranslate(nameof(UnlockProductFromKeyAsync)));
            // Only the masked key is logged.
            Log.Info(HelpersImpl.MaskedKey(key));

            // The unlock runs on the thread pool so the calling thread is not blocked.
            var success = await Task.Run(() => _unlocker.UnlockThreadSafe(key, UnlockContext.KeyProvidedByUser));
            if (!success)
            {
                // A failed unlock shows the window for the current license state and returns
                // false.
                ShowIdentityLicenseWindow();
                return false;
            }

            // The trial display is refreshed only when an identity window exists. A trial counts
            // as extended whether the extension is previous or current.
            if (_identityWindow?.Window is { } window)
            {
                window.UpdateTrial(
                    _profile.TrialLength,
                    _profile.TrialDaysLeft,
                    _profile.TrialExtended is TrialExtendedEnum.PreviouslyExtendedTrial or TrialExtendedEnum.CurrentlyExtendedTrial,
                    _profile.TrialDaysLeft <= 0);
            }

            return OnSuccessfulKeyEntry(key);
        }

        private void ShowIdentityLicenseWindow()
        {
            Log.Verbose(NeverTranslate(nameof(ShowIdentityLicenseWindow)));

            var licenseStateWindow = _viewStateController.LicenseStateWindowType();
            Log.Info(NeverTranslate($"WindowType {licenseStateWindow}"));
            // NO_WINDOW means there is nothing to show. Any other value must have an entry in
            // WindowExhibitor.
            if (licenseStateWindow != WindowEnum.NO_WINDOW)
            {
                WindowExhibitor[licenseStateWindow]();
            }
        }

        public void UnlockProductRequest(IdentityViewModel pvm)
        {
            Log.Verbose(NeverTranslate($"{nameof(UnlockProductRequest)}"));

            // view model will contain window for product view if window is shown
            // this is called after sign-in if user from identity window
            // if not window is shown, then it must be called from main window
            var vm = pvm ?? GetIdentityViewModel();

            vm.CurrentViewState = LicensingUIViewStates.ViewState.ProductKeyEntry;
        }

        public bool TrialReset()
        {
            Log.Info(NeverTranslate($"User has entered special trial reset \"reset\""));
            // The trial display is refreshed only when the reset succeeds and a window is open.
            if (_trialManager.TrialReset())
            {
                var window = _identityWindow.Window;
                window?.UpdateTrial(
                    _profile.TrialLength,
                    _profile.TrialDaysLeft,
                    _profile.TrialExtended is TrialExtendedEnum.PreviouslyExtendedTrial or TrialExtendedEnum.CurrentlyExtendedTrial,
                    _profile.TrialDaysLeft <= 0);

                return true;
            }

            return false;
        }

        /// <summary>
        /// True only for HasExtendedTrial. The other extended states used elsewhere are not counted
        /// here.
        /// </summary>
        public bool TrialExtended => _profile.TrialExtended == TrialExtendedEnum.HasExtendedTrial;

        public bool ExtendTrial()
        {
            Log.Verbose(NeverTranslate(nameof(ExtendTrial)));

            if (_trialManager == null)
            {
                return false;
            }

            // The identity window is refreshed before shutdown, so its final state reflects the
            // extension.
            _trialManager.ExtendTrial();

            UpdateIdentityWindow();

            _identityWindow.Shutdown(Outcome.Logout);
            
            return true;
        }

        public void OnTrialWelcomeComplete()
        {
        }

        public void ContinueLimitedAccess()
        {
            Log.Verbose(NeverTranslate(nameof(ContinueLimitedAccess)));

            if (_trialManager == null)
            {
                return;
            }

            _trialManager.ContinueLimitedAccess();

            UpdateIdentityWindow();

            _identityWindow.Shutdown(Outcome.Logout);
        }

        public void Purchase()
        {
            PurchaseOrRenew(false);
        }

        public void HandlePurchaseUrl(string url)
        {
            Log.Verbose(NeverTranslate(nameof(HandlePurchaseUrl)));

            if (WaitForLicenseUrlChecker.UrlContainsWaitForLicenseParam(url))
            {
                WaitForLicense();
            }
        }

        public void RenewSubscription()
        {
            PurchaseOrRenew(true);
        }

        public void PurchaseOrRenew(bool isSubscription)
        {
            Log.Verbose(NeverTranslate($"{nameof(PurchaseOrRenew)}: {isSubscription}"));

            // Polling is re-enabled so that a key bought or renewed now can be picked up.
            _profile.KeyPollingDisabled = false;

            if (isSubscription)
            {
                _userAction?.RenewSubscription();
            }
            else
            {
                _userAction?.Purchase();
            }

            // Wait to see if we receive a new key
            if (_profile.IsSignedIn)
            {
                ShowWindow(WindowEnum.WaitingForLicense);
            }
        }

        public void ShowAccountDropdown(string forcedSubscriptionUrl)
        {
            // The dropdown is shown through the sign-in control's view model, and only while the
            // account window is closed.
            if (!_accountWindow.HasWindow)
            {
                (_signInControl?.DataContext as ProfileViewModel)?.ShowAccountPopup(forcedSubscriptionUrl);
            }
        }

        public bool HandleOfflineActivation()
        {
            Log.Verbose(NeverTranslate("HandleOfflineActivation"));

            // Offline activation is refused while the server is reachable. In that case a message
            // is shown and true is returned.
            if (_server.Available())
            {
                _messageDisplayer.ShowOfflineActivationDisabledMessage();
                return true;
            }

            return false;
        }

        public void ActivateOffline(string key)
        {
            _unlocker.ActivateOffline(key);
        }

        public async Task CompleteAuthenticationAsync(string authorizationCode)
        {
            Log.Verbose(NeverTranslate($"{nameof(CompleteAuthenticationAsync)}"));

            // A code arriving after the user cancelled is dropped, and the sign-in control is not
            // updated.
            if (_isSignInCancelled)
            {
                // Covers the case where the user cancels sign-in and the application somehow does not report it.
                Log.Verbose(NeverTranslate("Access token was retrieved but user cancelled sign-in"));
                return;
            }

            // Updates the UI of the sign-in control regardless of authentication success
            InvokeOnMainThread(() =>
            {
                _signInControl?.BeginUpdate();
                _accountListener?.OnSignInAuthenticated();
            });

            // This must be the verifier whose challenge was sent by SignIn, or the token exchange
            // fails to validate.
            var codeVerifier = _pkceGenerator.CurrentCodeVerifier;

            // Sign-in process to adapt when using technology where redirect is complicated to satisfy
            if (UsingOAuthWorkAroundAccessToken())
            {
                // The token comes from the user-level environment variable read in
                // UsingOAuthWorkAroundAccessToken. No code exchange takes place.
                _profile.Token.Copy(_server.GetDebugEnvironmentToken(TokenConstants.Auth0AccessTokenEnvVariable));

                // Clear the environment variable after using it
                Environment.SetEnvironmentVariable(TokenConstants.Auth0AccessTokenEnvVariable, null);

                await OnAccessTokenRetrievedAsync();
            }
            else
            {
                // The stored redirect URI is passed because the token exchange must repeat the
                // redirect_uri sent with the authorization request.
                await RetrieveAccessTokenAsync(authorizationCode, _redirectUri, codeVerifier);
            }
        }

        // UI has determined user wants to start the trial.
        // If done, we should not be signed in.
        public void StartTrial()
        {
            Log.Verbose(NeverTranslate($"{nameof(StartTrial)}"));

            if (_identityWindow.HasWindow)
            {
                _identityWindow.Shutdown(Outcome.Logout);
            }

            _profile.TrialIsStarted = true;

            // Not awaited, so starting the trial does not wait for the email. Failures are only
            // logged.
            SendEmailAsync(); // send email with connect ID to support addess
            _accountListener.OnStartedTrial();
        }

        /// <summary>
        /// Called by ViewMode to initially determine if we need to display a
        /// product related window.  Logic used to know if we show the Trial dialog
        /// below our main window on Windows
        /// </summary>
        public void ShowIdentityWindowAtStartUp()
        {
            Log.Verbose(NeverTranslate($"{nameof(ShowIdentityWindowAtStartUp)}"));

            var windowType = _viewStateController.StartUpWindowType();
            Log.Info(NeverTranslate($"Window Type {windowType}"));
            // NO_WINDOW means the product starts without a licensing window.
            if (windowType != WindowEnum.NO_WINDOW)
            {
                WindowExhibitor[windowType]();
            }
        }

        private bool UsingOAuthWorkAroundAccessToken()
        {
            // The workaround applies only against the production server and only when the
            // user-level access-token variable is non-empty.
            return (Settings.Server == AccountController.ServerEnum.ObsaDexProduction &&
                   !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(TokenConstants.Auth0AccessTokenEnvVariable, EnvironmentVariableTarget.User)));
        }

        /// <summary>
        /// Static, so it is shared by every instance of this controller.
        /// GetServerAccessForTokenRetrieval replaces it at each sign-in wait.
        /// </summary>
        private static AutoResetEvent _signInCompletionEvent = new AutoResetEvent(false);
        public bool EnabledLimitedAccess { get; private set;}

        public void SetProductUpdateNotifier(IProductUpdateNotifier productUpdateNotifier)
        {
            // The previous notifier is unsubscribed first, so replacing the notifier never leaves
            // two handlers attached.
            if (_productUpdateNotifier != null)
            {
                _productUpdateNotifier.ProductUpdateAvailableChanged -= OnProductUpdateAvailableChanged;
            }

            _productUpdateNotifier = productUpdateNotifier;

            if (_productUpdateNotifier != null)
            {
                _productUpdateNotifier.ProductUpdateAvailableChanged += OnProductUpdateAvailableChanged;
            }

            // This keeps the update option in step with whether a notifier is present, including
            // when it is set to null.
            if (_signInControl?.DataContext is ProfileViewModel pvm)
            {
                pvm.CanCheckForUpdates = _productUpdateNotifier != null;
            }
        }
    }
}
