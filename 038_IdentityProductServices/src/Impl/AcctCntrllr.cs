/*
 * Runs account sign-in, token retrieval, software-key retrieval and unlock for a host product, and
 * shows the WPF windows for them, keeping all account state in the shared UserProfile. Sign-in
 * opens a modal identity window; its web content hands an authorization URL to
 * HandleAuthorizationResponse or HandleOrgAuthorizationResponse, which get a token, start key
 * retrieval and fetch user data, and the resulting continuations end in OnUserDataRetrieved or
 * OnUnsuccessfulSignIn. Continuations run off the UI thread and go back through InvokeOnMainThread
 * before touching windows. Key retrieval is guarded by _keyRetrievalInProgress, and window-opening
 * paths can leave a deferred _keyRetrievalDenialAction that OnProductKeysRetrieved runs when no
 * usable key results. Outcomes reach the host through IProductCallback, and the window fields are
 * set to null once their windows close.
 */
#define CODE_ANALYSIS

namespace Identity.Product.Services.Impl
{
    using NeverTranslateNS;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using Identity.Product.Services.Impl.KeyConveyer;
    using Identity.Product.Services.Impl.ServerAccess;
    using Identity.Product.Services.Interfaces;
    using Identity.Product.Services.Model;
    using Identity.Product.UI;
    using Identity.Product.UI.Controls;
    using Identity.Product.UI.Interfaces;
    using Identity.Product.UI.Providers;
    using Identity.Product.UI.ViewModel;
    using Identity.Product.UI.Windows;
    using ObsaDex.Logging;

    /// <summary>
    /// SuppressMessageAttribute is conditional on CODE_ANALYSIS, so the define at the top is what
    /// keeps these suppressions attached to the members.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal sealed class AcctCntrllr : IAccountController
    {
        /// <summary>
        /// Win32 error code compared against after the URL-cache enumeration calls in NextCookie to
        /// tell "no entries left" apart from other failures.
        /// </summary>
        private const int ErrorNoMoreItems = 259;

        /// <summary>
        /// Stores the collaborators and sets the static Settings.Server, which every instance
        /// shares. The sign-in control gets its view model here and is synced with the profile at
        /// once. The buy-now option is hidden for organizational logins even when purchase is
        /// allowed.
        /// </summary>
        public AcctCntrllr(ProductData product, UserProfile profile, IProductCallback callback, IContentProvider provider, SignInControl signInControl, BuyNowControl buyControl, IntPtr parentHwnd, AccountController.ServerEnum server)
        {
            _product = product;
            _profile = profile;
            _callback = callback;
            _provider = provider;
            _parentHwnd = parentHwnd;
            Settings.Server = server;
            _keyRetrievalInProgress = false;
            _keyRetrievalDenialAction = null;
            _signInControl = signInControl;
            if (_signInControl != null)
            {
                _signInControl.DataContext = new ProfileViewModel(this)
                {
                    ProductName = _product.Name,
                    SignInMandatory = false,
                    Loading = false,
                    ShowBuyNow = _profile.CanPurchase && !_profile.IsOrganizationalLogin
                };
                UpdateSignInControl();
            }
            if (buyControl != null)
            {
                buyControl.DataContext = new ProductViewModel(this);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void SignInAsync()
        {
            // Any exception, including one from building the sign-in URL, goes to
            // OnUnsuccessfulSignIn, which also releases a thread blocked in
            // GetServerAccessForTokenRetrieval.
            try
            {
                // Already signed in: nothing is shown and no callback fires, so a blocked caller
                // just rechecks IsSignedIn.
                if (_profile.IsSignedIn)
                {
                    return;
                }

                var vm = GetSignInViewModel();
                vm.PlainSignIn = true;
                vm.SignInContentUri = GetSignInContentUrl();
                // Opens the modal window and blocks until it closes; the handler chosen here
                // decides between the code-exchange and org sign-in-token paths.
                ShowIdentityWindow(vm, GetSignInAuthorizationResponseHandler());
            }
            catch (Exception ex)
            {
                OnUnsuccessfulSignIn(HandleException(ex));
            }
        }

        public void RefreshSignInAsync()
        {
            // confirm with user for organizational logins
            if (_profile.IsOrganizationalLogin)
            {
                // For organizational logins the refresh runs only through the confirmation window,
                // which is given StartSignInRefreshAsync as its action.
                ShowRefreshWindow(StartSignInRefreshAsync);
                return;
            }

            StartSignInRefreshAsync();
        }

        /// <summary>
        /// Starts the refresh, which re-fetches user data with the stored tokens; success or
        /// failure is reported through OnUserDataRetrieved or OnUnsuccessfulSignIn, not by this
        /// method.
        /// </summary>
        private void StartSignInRefreshAsync()
        {
            var task = PerformSignInRefreshAsync();
            task?.ContinueWith((antecedentTask) =>
            {
                if (!antecedentTask.IsFaulted)
                {
                    var outcome = antecedentTask.Result;
                    // no additional steps to perform
                }
            });
        }

        public bool SignOut()
        {
            return SignOutOfAccount();
        }

        public bool SignInNeedsRefresh()
        {
            // True when the profile reports its token as refreshable, telling the host to call
            // RefreshSignInAsync.
            return _profile.RefreshableToken;
        }

        public bool IsSignedIn()
        {
            return _profile.IsSignedIn;
        }

        public static bool IsOffline()
        {
            return !UI.Helpers.HaveInternetConnection();
        }

        /// <summary>
        /// Builds an embeddable sign-in control with the same content URL and response handler as
        /// SignInAsync, so an authorization response follows the same path; exceptions are logged
        /// and rethrown, not reported as a sign-in failure.
        /// </summary>
        public SignInWebviewControl GetSignInWebviewControl()
        {
            try
            {
                var vm = GetSignInViewModel();
                vm.PlainSignIn = true;
                vm.SignInContentUri = GetSignInContentUrl();
                return new SignInWebviewControl
                {
                    DataContext = vm,
                    ClientAuthorizationResponse = GetSignInAuthorizationResponseHandler()
                };
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                throw;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public string GetToken(AccountController.TokenEnum token)
        {
            try
            {
                // Returns null when offline, when an interactive sign-in did not succeed, or when
                // the factory yields none; all these cases give an empty string.
                var server = GetServerAccessForTokenRetrieval();
                if (server == null)
                {
                    return string.Empty;
                }

                switch (token)
                {
                    case AccountController.TokenEnum.Access:
                    {
                        // GetAccessToken updates the token stored on the profile, so the value is
                        // read back from _profile afterwards instead of being returned.
                        server.GetAccessToken(_profile);
                        return _profile.Token.AccessToken;
                    }
                    case AccountController.TokenEnum.SignIn:
                    {
                        return server.GetSignInToken(_profile);
                    }
                    default:
                        // Reached for any other enum value; the catch below turns it into an
                        // unsuccessful sign-in report and returns an empty string.
                        throw new NotImplementedException(
                            NeverTranslateClass.NeverTranslate($"GetToken: {token}"));
                }
            }
            catch (Exception ex)
            {
                OnUnsuccessfulSignIn(HandleException(ex));
                return string.Empty;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public Token GetFullAccessTokenFromSignInToken(string signInToken)
        {
            try
            {
                var server = ServerAccess.Factory.CreateServerAccess(_product.Credentials);
                return server?.GetFullAccessTokenFromSignInToken(signInToken);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                return null;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public Token GetFullAccessToken()
        {
            try
            {
                var server = GetServerAccessForTokenRetrieval();
                // When offline or sign-in fails the server is null and no refresh happens, so the
                // token already on the profile is returned as is, which may be stale or empty.
                server?.GetAccessToken(_profile);
                return _profile.Token;
            }
            catch (Exception ex)
            {
                OnUnsuccessfulSignIn(HandleException(ex));
                return null;
            }
        }

        /// <summary>
        /// Static pass-throughs to Crypto, so hosts can store tokens encrypted without a controller
        /// instance.
        /// </summary>
        public static string EncryptToken(string tokenToEncrypt)
        {
            return Crypto.Encrypt(tokenToEncrypt);
        }

        public static string DecryptToken(string encryptedToken)
        {
            return Crypto.Decrypt(encryptedToken);
        }

        public void ShowWindow(AccountController.WindowEnum wnd)
        {
            // Looks up the window action and runs it on the main thread; a value missing from the
            // five entries of WindowExhibitor throws KeyNotFoundException from the indexer.
            InvokeOnMainThread(() => WindowExhibitor[wnd]());
        }

        public void HideWindow(AccountController.WindowEnum wnd)
        {
            // Only the account window can be hidden this way; other values are ignored.
            if (wnd == AccountController.WindowEnum.Account)
            {
                _accountWnd?.Close();
            }
        }

        /// <summary>
        /// Generic picker for host-supplied strings: closes any identity or refresh window first so
        /// the modal picker is not stacked on them. Returns the chosen string, or null on cancel or
        /// when the parent window handle is no longer valid.
        /// </summary>
        public string SelectFromItems(IList<string> items, string label)
        {
            _identityWnd?.Close(IdentityWindow.DialogOutcomeEnum.Accept);
            _identityWnd = null;
            _refreshWnd?.Close();
            _refreshWnd = null;

            var vm = new KeySelectionViewModel
            {
                Keys = new System.Collections.ObjectModel.ObservableCollection<KeyItem>()
            };
            vm.ProductVm.Copy(_product);
            vm.Title = label;
            foreach (string k in items)
            {
                // Items get no logo, unlike the key picker in LetUserChooseKey, which shows the
                // product icon.
                vm.Keys.Add(new KeyItem { Key = k, Logo = null });
            }

            KeySelectionWindow w = new KeySelectionWindow { DataContext = vm };
            if (NativeMethods.IsWindow(_parentHwnd))
            {
                new WindowInteropHelper(w).Owner = _parentHwnd;
                // ShowDialog returns bool?, so only an explicit true counts as a selection; false
                // and null both fall through to return null.
                if (w.ShowDialog() == true)
                {
                    return w.SelectedKey;
                }
            }
            else
            {
                Log.Error(NeverTranslateClass.NeverTranslate(
                    "Identity tried to display a window but the parent handle has become invalid."));
            }

            return null;
        }

        public void KeyPollingAsync()
        {
            // Polling is skipped when signed out, already registered, on an organizational login,
            // when polling was turned off after the user declined a key, or when offline.
            if (!_profile.IsSignedIn ||
                _profile.IsRegistered ||
                _profile.IsOrganizationalLogin ||
                _profile.KeyPollingDisabled ||
                !UI.Helpers.HaveInternetConnection())
            {
                return;
            }
            // Returns at once; the result arrives later in OnProductKeysRetrieved on the main
            // thread.
            RetrieveProductKeysAsync();
        }

        private Dictionary<AccountController.WindowEnum, Action> WindowExhibitor
        {
            get
            {
                // Built on first use and cached; the actions are bound to this instance's private
                // Show methods.
                return _windowExhibitor ?? (_windowExhibitor = new Dictionary<AccountController.WindowEnum, Action>
                {
                    { AccountController.WindowEnum.Account, ShowAccountWindow },
                    { AccountController.WindowEnum.Registration, ShowRegistrationWindow },
                    { AccountController.WindowEnum.SoftwareKey, ShowEnterKeyWindow },
                    { AccountController.WindowEnum.TrialReminder, ShowTrialReminderWindow },
                    { AccountController.WindowEnum.TrialWelcome, ShowTrialWelcomeWindow }
                });
            }
        }

        private void ShowAccountWindow()
        {
            // Only one account window is tracked: a second request focuses it instead of opening
            // another.
            if (_accountWnd != null)
            {
                _accountWnd.Focus();
                return;
            }
            var pmodel = new ProductViewModel(this) { Language = _product.LanguageCode };
            var vm = new ProfileViewModel(this)
            {
                ProductName = _product.Name,
                SignInMandatory = false,
                Loading = false,
                Registered = _profile.IsRegistered,
                ShowBuyNow = _profile.CanPurchase && !_profile.IsOrganizationalLogin
            };
            // Assumes _profile.User and _profile.License are non-null, even when signed out.
            vm.Update(_profile.IsSignedIn, _profile.User.DisplayName, _profile.User.EmailAddress, _profile.User.ProfilePictureUrl, _profile.License.Key);

            _accountWnd = new AccountWindow { DataContext = vm, Owner = null };
            if (NativeMethods.IsWindow(_parentHwnd))
            {
                new WindowInteropHelper(_accountWnd).Owner = _parentHwnd;
                _accountWnd.Show();
                // The Closed handler drops the view model and clears the field so the next request
                // builds a new window.
                _accountWnd.Closed += (obj, args) =>
                {
                    _accountWnd.DataContext = null;
                    _accountWnd = null;
                };
            }
            else
            {
                Log.Error(NeverTranslateClass.NeverTranslate(
                    "Identity tried to display a window but the parent handle has become invalid."));
            }
        }

        private void ShowEnterKeyWindow()
        {
            ShowEnterKeyWindowExecute(null);
        }

        /// <summary>
        /// pvm lets UnlockProductRequest reuse the caller's view model; null means a fresh one.
        /// When signed in and not already polling, the enter-key view is deferred: polling starts
        /// first, and the denial action opens it only if no usable server key is found or chosen.
        /// RetrieveProductKeysAsync sets _keyRetrievalInProgress before returning, so the check
        /// below sees whether polling really started. Example: signed out, so no polling, the flag
        /// stays false and the enter-key window opens at once.
        /// </summary>
        private void ShowEnterKeyWindowExecute(SignInViewModel pvm)
        {
            if (!_keyRetrievalInProgress && _profile.IsSignedIn)
            {
                // Clears an earlier refusal so KeyPollingAsync does not skip polling.
                _profile.KeyPollingDisabled = false;
                // special action after denial from server to find key selection
                _keyRetrievalDenialAction = () =>
                {
                    var vm = pvm ?? GetSignInViewModel();
                    vm.CurrentViewState = SignInViewModel.ViewState.EnterKey;
                    ShowIdentityWindow(vm);
                };
                KeyPollingAsync();
                // if polling was pending and user was not informed, don't open window now
                if (_keyRetrievalInProgress)
                {
                    return;
                }
            }
            // Another poll is running with no deferred action to show the window later, so opening
            // it now would race with that poll's own key-selection UI.
            if (_keyRetrievalInProgress && _keyRetrievalDenialAction == null)
            {
                return;
            }
            var vm2 = pvm ?? GetSignInViewModel();
            vm2.CurrentViewState = SignInViewModel.ViewState.EnterKey;
            ShowIdentityWindow(vm2);
        }

        private void ShowRegistrationWindow()
        {
            // Does nothing when the profile cannot register; otherwise the view is built and shown
            // on the main thread because callers include continuation paths.
            if (_profile.CanRegister)
            {
                InvokeOnMainThread(() =>
                {
                    var vm = GetSignInViewModel();
                    vm.CurrentViewState = SignInViewModel.ViewState.Registration;
                    vm.KeyRegistered = _profile.License.KeyRegistered;
                    vm.KeyTypeIsSingleUser = _profile.License.KeyType == License.KeyTypeEnum.SingleUser;
                    ShowIdentityWindow(vm);
                });
            }
        }

        private void ShowTrialReminderWindow()
        {
            // just close the window if we're signed in and have a serial number (or are trying to get one with polling)
            if (_profile.IsRegistered)
            {
                return;
            }
            // if we're signed in and should poll, check for a registration number, then just go to the window (and show the reason if it was pending)
            if (!_keyRetrievalInProgress && _profile.IsSignedIn)
            {
                // Deferred so the trial window opens only after the poll finds no usable key or
                // the user declines one.
                _keyRetrievalDenialAction = () =>  ShowIdentityWindow(GetSignInViewModel());
                KeyPollingAsync();
            }
            // if polling was pending and user was not informed, don't open window now
            if (!_keyRetrievalInProgress)
            {
                // Also covers the signed-out case, where no polling starts and the window opens
                // directly.
                ShowIdentityWindow(GetSignInViewModel());
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ShowTrialWelcomeWindow()
        {
            try
            {
                var vm = GetSignInViewModel();
                // The welcome variant of the sign-in link is used, and sign-in is marked mandatory
                // in the profile view.
                vm.SignInContentUri = GetSignInContentUrl(true);
                vm.ProfileVm.SignInMandatory = true;
                ShowIdentityWindow(vm, GetSignInAuthorizationResponseHandler());
            }
            catch (Exception ex)
            {
                OnUnsuccessfulSignIn(HandleException(ex));
                // Besides the error report, the host is told sign-in was refused, since the
                // welcome window never opened.
                _callback?.OnSignInRefused();
            }
        }

        /// <summary>
        /// Gets a server access object for token calls, signing in interactively first if needed.
        /// The check treats the test-user profile differently by passing false to
        /// HaveInternetConnection. SignInAsync blocks until its modal window closes; if a user-data
        /// fetch was started during it, this thread then waits on _signInCompletionEvent until
        /// OnUserDataRetrieved or OnUnsuccessfulSignIn sets it.
        /// </summary>
        private IServerAccess GetServerAccessForTokenRetrieval()
        {
            if (!UI.Helpers.HaveInternetConnection(!IsUnitTestRunning()))
            {
                return null;
            }

            if (!_profile.IsSignedIn)
            {
                // A fresh event and a cleared flag are set up so only this sign-in attempt's
                // outcome is observed; RetrieveUserDataAsync sets the flag when a user fetch
                // starts.
                _signInCompletionEvent = new AutoResetEvent(false);
                _signInTaskBegun = false;
                SignInAsync();
                if (_signInTaskBegun)
                {
                    _signInTaskBegun = false;
                    // WaitOne with no timeout only returns once OnUserDataRetrieved or
                    // OnUnsuccessfulSignIn sets the event.
                    if (!_signInCompletionEvent.WaitOne())
                    {
                        return null;
                    }
                }
                // Covers a window cancelled or closed without a user fetch: nothing is waited on
                // and the still-signed-out profile gives null.
                if (!_profile.IsSignedIn)
                {
                    return null;
                }
            }

            if (!_profile.IsSignedIn)
            {
                return null;
            }

            return ServerAccess.Factory.CreateServerAccess(_product.Credentials);
        }

        public void CacheUserProfile()
        {
            // ProfileCache persists and restores the profile under the product's cache folder;
            // restore is followed by a control refresh so the UI shows the restored user and key.
            ProfileCache.Write(_profile, _product.ProfileCacheFolder);
        }

        public void RestoreUserProfileFromCache()
        {
            ProfileCache.Restore(_profile, _product.ProfileCacheFolder);
            UpdateSignInControl();
        }

        public UserProfile ProfileData => _profile;

        /// <summary>
        /// Only acts when signed in; after deleting, runs the key-entry handling with whatever key
        /// the license holds after deletion.
        /// </summary>
        public void ClearKey()
        {
            if (IsSignedIn())
            {
                KeyConveyer.Factory.GetKeyConveyer(_product, _profile).DeleteKey();
                OnSuccessfulKeyEntry(_profile.License.Key);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void HandleAuthorizationResponse(Uri responseUrl)
        {
            // Only the part up to the path is logged, leaving out the query that carries the
            // authorization code.
            Log.Verbose(responseUrl.GetLeftPart(UriPartial.Path));
            var code = Helpers.ParseAuthorizationCode(responseUrl.Query);

            _signInControl?.BeginUpdate();

            try
            {
                var server = ServerAccess.Factory.CreateServerAccess(_product.Credentials);

                // A signed-in profile (re-authorizing) renews its token from the stored profile;
                // otherwise the parsed code is exchanged for a token.
                var getTokenTask = _profile.IsSignedIn
                   ? server?.GetTokenAsync(_profile)
                   : server?.GetTokenAsync(code);

                getTokenTask?.ContinueWith((antecedentTask) =>
                {
                    if (antecedentTask.IsFaulted)
                    {
                        InvokeOnMainThread(() => OnUnsuccessfulSignIn(HandleAggregateException(antecedentTask.Exception)));
                    }
                    else
                    {
                        // The new token is copied into the profile's existing Token object, so
                        // other holders of that reference see the new values.
                        _profile.Token.MemberwiseCopy(antecedentTask.Result);
                        // Key retrieval starts in parallel with the user fetch; it returns early
                        // for registered or organizational profiles.
                        RetrieveProductKeysAsync();

                        // Uses server without a null check, unlike the lines above; the
                        // continuation only runs when a token task existed, so server was
                        // non-null.
                        var getUserTask = server.GetUserAsync(_profile);
                        var getUserDataTask = RetrieveUserDataAsync(getUserTask);
                        getUserDataTask?.ContinueWith(t =>
                        {
                            if (t.IsFaulted)
                            {
                                InvokeOnMainThread(() => OnUnsuccessfulSignIn(HandleAggregateException(t.Exception)));
                            }
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                OnUnsuccessfulSignIn(HandleException(ex));
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void HandleOrgAuthorizationResponse(Uri responseUrl)
        {
            Log.Verbose(responseUrl.GetLeftPart(UriPartial.Path));
            var signInToken = Helpers.ParseSignInToken(responseUrl.Query);

            _signInControl?.BeginUpdate();

            try
            {
                var server = ServerAccess.Factory.CreateServerAccess(_product.Credentials);
                Token token = server?.GetFullAccessTokenFromSignInToken(signInToken);
                _profile.Token.MemberwiseCopy(token);
                // Keeps the scheme, host and port of the response URL as the profile's relay URL.
                _profile.RelayUrl = responseUrl.GetLeftPart(UriPartial.Authority);
                RetrieveProductKeysAsync();

                // A null server gives a null user task, so RetrieveUserDataAsync starts nothing
                // and does not set _signInTaskBegun.
                var getUserTask = server?.GetUserAsync(_profile);
                var getUserDataTask = RetrieveUserDataAsync(getUserTask);
                getUserDataTask?.ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        InvokeOnMainThread(() => OnUnsuccessfulSignIn(HandleAggregateException(t.Exception)));
                    }
                });
            }
            catch (Exception ex)
            {
                OnUnsuccessfulSignIn(HandleException(ex));
            }
        }

        /// <summary>
        /// Turns an already open identity window into the sign-in page, rebinding its response
        /// handler for the current login type; does nothing when no identity window is open.
        /// </summary>
        private void SetSignInViewState()
        {
            if (_identityWnd != null)
            {
                var vm = (SignInViewModel)_identityWnd.DataContext;
                _identityWnd.ClientAuthorizationResponse = GetSignInAuthorizationResponseHandler();
                vm.PlainSignIn = true;
                vm.SignInContentUri = GetSignInContentUrl();
                vm.CurrentViewState = SignInViewModel.ViewState.SignIn;
                vm.KeyTypeIsSingleUser = _profile.License.KeyType == License.KeyTypeEnum.SingleUser;
            }
        }

        /// <summary>
        /// Builds a new view model from the current profile and product for each window, starting
        /// at the Start view with no sign-in URL. KeepOpen is set for organizational logins or when
        /// fewer than one trial day is left, such as 0 or a negative count.
        /// </summary>
        private SignInViewModel GetSignInViewModel()
        {
            var vm = new SignInViewModel(this)
            {
                PlainSignIn = false,
                SignInContentUri = null,
                SignedIn = _profile.IsSignedIn,
                KeepOpen = _profile.IsOrganizationalLogin || _profile.TrialDaysLeft < 1,
                Key = _profile.License.Key,
                KeyRegistered = _profile.License.KeyRegistered,
                KeyTypeIsSingleUser = _profile.License.KeyType == License.KeyTypeEnum.SingleUser,
                UserCanRegister = _profile.CanRegister,
                CurrentViewState = SignInViewModel.ViewState.Start,
                PriorViewState = SignInViewModel.ViewState.Start,
                RunningUnitTests = IsUnitTestRunning()
            };
            vm.ProductVm.Copy(_product);
            vm.ProfileVm.Copy(_profile);
            vm.PurchaseVm.Copy(_product, _profile);
            vm.ProfileVm.ProductName = _product.Name;
            if (_profile.TrialIsExtended)
            {
                // For extended trials, each switch of this view model to the TrialExtended view
                // adds one to the profile's notification counter; the handler lives as long as the
                // view model.
                vm.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == NeverTranslateClass.NeverTranslate("CurrentViewState") && vm.CurrentViewState == SignInViewModel.ViewState.TrialExtended)
                    {
                        _profile.TrialExtensionExpirationNotifications += 1;
                    }
                };
            }

            return vm;
        }

        /// <summary>
        /// Organizational logins take their URL from the server; if the factory returns null, the
        /// result is null. Other logins use the provider's sign-in link or the fixed fallback.
        /// </summary>
        private Uri GetSignInContentUrl(bool welcome=false)
        {
            return _profile.IsOrganizationalLogin
                    ? ServerAccess.Factory.CreateServerAccess(_product.Credentials)?.GetOrgSignInUrl()
                    : GetSignInLink(welcome);
        }

        private Action<Uri> GetSignInAuthorizationResponseHandler()
        {
            // The explicit Action<Uri> gives the conditional a delegate type, since a method group
            // alone in both branches has none.
            return _profile.IsOrganizationalLogin
                ? HandleOrgAuthorizationResponse
                : new Action<Uri>(HandleAuthorizationResponse);
        }

        /// <summary>
        /// Shows the modal identity window and maps its outcome to host callbacks. Clears
        /// RetrieveKeyPending first, so a pending manual retrieval does not carry over into this
        /// window. While the dialog is open, success, error or unlock paths may close it and set
        /// _identityWnd to null, hence the null-conditional checks after ShowDialog returns.
        /// </summary>
        private void ShowIdentityWindow(SignInViewModel vm, Action<Uri> authCodeHandler = null)
        {
            _profile.License.RetrieveKeyPending = false;
            vm.KeyTypeIsSingleUser = _profile.License.KeyType == License.KeyTypeEnum.SingleUser;
            _identityWnd = new IdentityWindow
            {
                DataContext = vm,
                Owner = null,
                ClientAuthorizationResponse = authCodeHandler
            };
            // Pushes profile state into the new window before it is shown; on the main thread this
            // runs at once.
            UpdateIdentityWindow();

            if (NativeMethods.IsWindow(_parentHwnd))
            {
                new WindowInteropHelper(_identityWnd).Owner = _parentHwnd;
                _identityWnd.ShowDialog();
            }
            else
            {
                Log.Error(NeverTranslateClass.NeverTranslate(
                    "Identity tried to display a window but the parent handle has become invalid."));
                return;
            }

            switch (_identityWnd?.DialogOutcome)
            {
                case IdentityWindow.DialogOutcomeEnum.Cancel:
                    // Cancel counts as a sign-in cancel only for windows opened with a response
                    // handler, that is the sign-in flows, not key or trial views.
                    if (authCodeHandler != null)
                    {
                        _callback?.OnSignInCanceled();
                    }
                    break;
                case IdentityWindow.DialogOutcomeEnum.NoKey:
                    _callback?.OnSignInRefused();
                    Log.Warning(NeverTranslateClass.NeverTranslate(
                        "Sign-in (or unlock on trial expiration) refused"));
                    break;
            }

            if (_identityWnd != null)
            {
                _identityWnd.DataContext = null;
                _identityWnd = null;
            }
        }

        /// <summary>
        /// Modal confirmation before refreshing an organizational sign-in; the window gets the
        /// action to run, and its Closed handler clears the field. Closing it elsewhere also nulls
        /// the field directly.
        /// </summary>
        private void ShowRefreshWindow(Action refreshAction)
        {
            var vm = GetSignInViewModel();

            _refreshWnd = new RefreshSignInWindow(refreshAction) { DataContext = vm };
            if (NativeMethods.IsWindow(_parentHwnd))
            {
                new WindowInteropHelper(_refreshWnd).Owner = _parentHwnd;
                _refreshWnd.Closed += (obj, args) =>
                {
                    _refreshWnd.DataContext = null;
                    _refreshWnd = null;
                };
                _refreshWnd.ShowDialog();
            }
            else
            {
                Log.Error(NeverTranslateClass.NeverTranslate(
                    "Identity tried to display a window but the parent handle has become invalid."));
            }
        }

        /// <summary>
        /// Starts an asynchronous fetch of the account's keys unless the profile is registered,
        /// organizational, or a fetch is already running. The in-progress flag is set before the
        /// task starts and cleared either on fault here or at the end of OnProductKeysRetrieved.
        /// </summary>
        private void RetrieveProductKeysAsync()
        {
            if (_profile.IsRegistered || _profile.IsOrganizationalLogin)
            {
                return;
            }

            if (_keyRetrievalInProgress)
            {
                return;
            }
            _keyRetrievalInProgress = true;

            Log.Verbose(NeverTranslateClass.NeverTranslate("Retrieve software key from server"));
            var getKeysTask = KeyConveyer.Factory.GetKeyConveyer(_product, _profile).RetrieveKeysAsync();
            getKeysTask.ContinueWith(antecedentTask =>
            {
                if (antecedentTask.IsFaulted)
                {
                    // A failed fetch is only logged; no UI is shown and the sign-in is not marked
                    // failed.
                    HandleAggregateException(antecedentTask.Exception);
                    _keyRetrievalInProgress = false;
                    return;
                }
                else
                {
                    // Results are handled on the main thread because they may open modal windows.
                    InvokeOnMainThread(() => OnProductKeysRetrieved(antecedentTask.Result));
                }
            });
        }

        /// <summary>
        /// Splits server keys into those accepted by Helpers.MajorVersionGtEq against the product
        /// version and the rest, keeping the rest's key with the lowest KeyVersion as stalestKey.
        /// Example: no compatible keys, two older keys with KeyVersion 3 and 1, no local key and a
        /// manual retrieval pending: the KeyVersion 1 key is passed to ShowKeyNotFoundMessage. The
        /// branches cover both kinds of key, neither, and exactly one; a local key alone without
        /// SendKeyPending changes nothing. The pending flag, flag and deferred action are reset at
        /// the end.
        /// </summary>
        private void OnProductKeysRetrieved(List<License> keys)
        {
            // Set to false when this method hands off to another window (not-found message or
            // deferred action); then RetrieveKeyPending is left as is instead of being cleared
            // below.
            var encounteredRetrieveKeyPending = true;
            List<License> versionCompatibleKeys = new List<License>();
            License stalestKey = null;
            foreach (var key in keys)
            {
                if (Helpers.MajorVersionGtEq(key.ProductVersion, _product.Version))
                {
                    versionCompatibleKeys.Add(key);
                }
                else if (stalestKey == null || stalestKey.KeyVersion > key.KeyVersion)
                {
                    stalestKey = key;
                }
            }
            bool haveServerKeys = versionCompatibleKeys.Count > 0;
            bool haveLocalKey = !String.IsNullOrEmpty(_profile.License.Key);
            Log.Verbose(NeverTranslateClass.NeverTranslate($"Have server ({haveServerKeys}) or local ({haveLocalKey}) keys?"));
            if (haveServerKeys && haveLocalKey)
            {
                // we have both local and server key
                var serverKey = keys.Find(k => k.Key == _profile.License.Key);
                if (serverKey == null)
                {
                    Log.Info(NeverTranslateClass.NeverTranslate($"User has keys in their account which do not match local key '{HelpersImpl.MaskedKey(_profile.License.Key)}'"));
                }
            }
            else if (!haveServerKeys && !haveLocalKey)
            {
                // we have no keys, display a message to the user if it was a manual retrieval
                if (_profile.License.RetrieveKeyPending)
                {
                    ShowKeyNotFoundMessage(_profile.TrialDaysLeft > 0, stalestKey);
                    encounteredRetrieveKeyPending = false;
                }
                else if (_keyRetrievalDenialAction != null)
                {
                    // special case, add new key path
                    _keyRetrievalDenialAction();
                    encounteredRetrieveKeyPending = false;
                }
            }
            else if (_profile.License.SendKeyPending)
            {
                // we have a local key they want to send to the server
                AutoRegisterSoftwareKey();
                UpdateSignInControl();
            }
            else if (haveServerKeys)
            {
                // Offers every returned key, including ones that failed the version check; an
                // empty result means the user declined or the picker could not be shown.
                var key = LetUserChooseKey(keys);
                // Declining turns off future polling until something sets KeyPollingDisabled back
                // to false (enter-key request or purchase).
                _profile.KeyPollingDisabled = string.IsNullOrEmpty(key);
                if (_profile.KeyPollingDisabled)
                {
                    // special action for case where no key chosen
                    _keyRetrievalDenialAction?.Invoke();
                }
                else
                {
                    // unlock using the new key
                    Log.Info(NeverTranslateClass.NeverTranslate($"Chosen server key: '{HelpersImpl.MaskedKey(key)}'"));
                    // Registration UI follows only when the host accepts the key.
                    if (_callback != null && 
                        _callback.Unlock(key))
                    {
                        ShowRegistrationWindow();
                        UpdateSignInControl();
                    }
                }
            }

            if (encounteredRetrieveKeyPending)
            {
                _profile.License.RetrieveKeyPending = false;
            }
            _keyRetrievalInProgress = false;
            _keyRetrievalDenialAction = null;
        }

        /// <summary>
        /// Shows the key picker with the product icon; returns the chosen key, or an empty string
        /// when the list is empty, the dialog is cancelled or the parent handle is gone.
        /// </summary>
        private string LetUserChooseKey(ICollection<License> licenses)
        {
            if (licenses.Count == 0)
            {
                return string.Empty;
            }

            var vm = new KeySelectionViewModel
            {
                Keys = new System.Collections.ObjectModel.ObservableCollection<KeyItem>()
            };
            vm.ProductVm.Copy(_product);
            // The title is the KeysFoundLabel resource formatted with the product name in the
            // current culture.
            vm.Title = string.Format(
                System.Globalization.CultureInfo.CurrentCulture, 
                UI.Resources.Resources.KeysFoundLabel,
                vm.ProductVm.ProductName);
            foreach (License license in licenses)
            {
                vm.Keys.Add(new KeyItem()
                {
                    Key = license.Key,
                    Logo = _product.Icon
                });
            }

            KeySelectionWindow w = new KeySelectionWindow { DataContext = vm };
            if (NativeMethods.IsWindow(_parentHwnd))
            {
                new WindowInteropHelper(w).Owner = _parentHwnd;
                if (w.ShowDialog() == true)
                {
                    return w.SelectedKey;
                }
            }
            // window could fail to display (eg. if the parent window has been closed coincident with
            // the network connection or web api request completing)
            else
            {
                Log.Error(NeverTranslateClass.NeverTranslate(
                    "Identity tried to display a window but the parent handle has become invalid."));
            }

            return string.Empty;
        }

        /// <summary>
        /// Wraps the user fetch in a task that gives true when user data arrived and false on fault
        /// or incomplete data. The sign-in outcome itself is reported on the main thread through
        /// OnUserDataRetrieved or OnUnsuccessfulSignIn.
        /// </summary>
        private Task<bool> RetrieveUserDataAsync(Task<User> getUserTask)
        {
            Log.Verbose(NeverTranslateClass.NeverTranslate("Retrieve user profile data"));
            var tcs = new TaskCompletionSource<bool>();
            if (getUserTask != null)
            {
                // Tells GetServerAccessForTokenRetrieval a sign-in completion will be signalled,
                // so it waits on the event.
                _signInTaskBegun = true;
                getUserTask.ContinueWith(antecedentTask =>
                {
                    // The short-circuit reads Result only when the task did not fault. For an
                    // incomplete user, Exception is null and the reported message is an empty
                    // string.
                    if (antecedentTask.IsFaulted || antecedentTask.Result.Incomplete())
                    {
                        InvokeOnMainThread(() => OnUnsuccessfulSignIn(HandleAggregateException(antecedentTask.Exception)));
                        tcs.SetResult(false);
                    }
                    else
                    {
                        InvokeOnMainThread(() => OnUserDataRetrieved(antecedentTask.Result));
                        tcs.SetResult(true);
                    }
                });
            }
            return tcs.Task;
        }

        /// <summary>
        /// Stores the user, runs the success steps, then releases any thread waiting for sign-in;
        /// the success steps run first so the waiter sees a signed-in profile.
        /// </summary>
        private void OnUserDataRetrieved(User user)
        {
            Log.Verbose(NeverTranslateClass.NeverTranslate("User data retrieved"));
            _profile.User = user;
            OnSuccessfulSignIn();
            _signInCompletionEvent.Set();
        }

        /// <summary>
        /// Marks the profile as having an account, refreshes the UI, notifies the host, and removes
        /// cached third-party authentication cookies. Open windows are closed with Accept, so
        /// ShowIdentityWindow raises no cancel or refusal for them. A key queued by SignInToUnlock
        /// is then registered.
        /// </summary>
        private void OnSuccessfulSignIn()
        {
            Log.Verbose(NeverTranslateClass.NeverTranslate("Successful sign-in"));
            _profile.HasAccount = true;
            UpdateSignInControl();
            _callback?.OnSignedIn();
            DeleteThirdPartyAuthenticationCookies();
            if (_identityWnd != null)
            {
                var view = _identityWnd.DataContext as SignInViewModel;
                if (view != null)
                {
                    view.SignedIn = true;
                }
                _identityWnd.Close(IdentityWindow.DialogOutcomeEnum.Accept);
                _identityWnd = null;
            }
            _refreshWnd?.Close();
            _refreshWnd = null;

            if (_profile.License.SendKeyPending)
            {
                AutoRegisterSoftwareKey();
                UpdateSignInControl();
            }
        }

        /// <summary>
        /// Clears both pending key flags so a later sign-in does not act on them, closes windows
        /// with the Error outcome, reports to the host and releases any waiting thread.
        /// </summary>
        private void OnUnsuccessfulSignIn(string message)
        {
            Log.Warning(NeverTranslateClass.NeverTranslate($"Unsuccessful sign-in: {message}"));
            _profile.License.SendKeyPending = false;
            _profile.License.RetrieveKeyPending = false;
            _identityWnd?.Close(IdentityWindow.DialogOutcomeEnum.Error);
            _identityWnd = null;
            _refreshWnd?.Close();
            _refreshWnd = null;
            _callback?.OnSignInError(message);
            _signInCompletionEvent.Set();
        }

        /// <summary>
        /// A key equal to the reset value, ignoring case via the invariant culture, is a clear
        /// request and needs no further UI. Otherwise a registrable profile or multi-user key goes
        /// to registration, and any other case closes the identity window. Always returns true.
        /// </summary>
        private bool OnSuccessfulKeyEntry(string key)
        {
            if (key.ToLower(System.Globalization.CultureInfo.InvariantCulture) == NeverTranslateClass.NeverTranslate("reset"))
            {
                // no action necessary, activation dialog was closed as part of clearing the license
                return true;
            }
            UpdateSignInControl();
            if (_profile.CanRegister || _profile.License.KeyType == License.KeyTypeEnum.MultiUser)
            {
                AutoRegisterSoftwareKey();
            }
            else
            {
                _identityWnd?.Close(IdentityWindow.DialogOutcomeEnum.Accept);
                _identityWnd = null;
            }
            return true;
        }

        /// <summary>
        /// Sends the local key to the server when signed in, then shows registration state if a key
        /// exists, either in a new registration window or in the identity window already open.
        /// </summary>
        private void AutoRegisterSoftwareKey()
        {
            if (IsSignedIn())
            {
                KeyConveyer.Factory.GetKeyConveyer(_product, _profile).SendKey();
            }
            if (string.IsNullOrEmpty(_profile.License.Key))
            {
                return;
            }
            if (_identityWnd == null)
            {
                ShowRegistrationWindow();
            }
            else
            {
                // if window is already visible just update view model
                // occurs when we are in the middle of unlocking/registering
                // using the key supplied in the browser
                var view = (SignInViewModel)_identityWnd.DataContext;
                view.CurrentViewState = SignInViewModel.ViewState.Registration;
                view.KeyRegistered = _profile.License.KeyRegistered;
                view.KeyTypeIsSingleUser = _profile.License.KeyType == License.KeyTypeEnum.SingleUser;
            }
        }

        /// <summary>
        /// Runs the action now when on the thread that built this controller; otherwise queues it
        /// asynchronously on the first available dispatcher: identity window, sign-in control, then
        /// the main thread's dispatcher. Queued actions run later, so callers must not rely on
        /// their effects right away.
        /// </summary>
        private void InvokeOnMainThread(Action action)
        {
            if (Thread.CurrentThread.ManagedThreadId == _mainThread.ManagedThreadId)
            {
                action();
                return;
            }
            if (_identityWnd != null)
            {
                _identityWnd.Dispatcher.BeginInvoke(action);
                return;
            }
            if (_signInControl != null)
            {
                _signInControl.Dispatcher.BeginInvoke(action);
                return;
            }
            // FromThread returns null when the main thread has no dispatcher created, leading to
            // the direct call below.
            var mainDispatcher = System.Windows.Threading.Dispatcher.FromThread(_mainThread);
            if (mainDispatcher != null)
            {
                mainDispatcher.BeginInvoke(action);
                return;
            }
            // cannot access any dispatcher, so execute the action directly
            action();
        }

        /// <summary>
        /// Tells the user no usable key was found, then may open the enter-key view. With an older
        /// key present, the message is the FoundPrevVersionKey text instead, built from the product
        /// name, the old key's version and two links. When allowCancel is false (trial over) the
        /// enter-key window opens however the message closes; otherwise only when it closes with
        /// true.
        /// </summary>
        public void ShowKeyNotFoundMessage(bool allowCancel, License invalidKey)
        {
            string msg = UI.Resources.Resources.CouldNotFindKeyMessage;
            if (invalidKey != null)
            {
                msg = null;
            }
            InvokeOnMainThread(() =>
            {
                var vm = new BrandedMessageViewModel
                {
                    Title = UI.Resources.Resources.CouldNotFindKeyTitle,
                    Message = msg
                };
                vm.ProductVm.Copy(_product);
                BrandedMessageWindow w = new BrandedMessageWindow() { DataContext = vm };

                if (msg == null)
                {
                    vm.Message = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                      UI.Resources.Resources.FoundPrevVersionKey,
                                      _product.Name,
                                      invalidKey.ProductVersion,
                                      GetUpgradeCenterLink(),
                                      GetPreviousVersionDownloadLink());
                }

                if (NativeMethods.IsWindow(_parentHwnd))
                {
                    new WindowInteropHelper(w).Owner = _parentHwnd;
                    bool? ownerResult = w.ShowDialog();
                    if (!allowCancel || (ownerResult.HasValue && ownerResult.Value))
                    {
                        var svm = GetSignInViewModel();
                        svm.CurrentViewState = SignInViewModel.ViewState.EnterKey;
                        ShowIdentityWindow(svm);
                    }
                }
                else
                {
                    Log.Error(NeverTranslateClass.NeverTranslate(
                        "Identity tried to display a window but the parent handle has become invalid."));
                }
            });
        }

        /// <summary>
        /// Pushes sign-in state, trial-expired status (zero or fewer days left), user details and
        /// key into the open identity window, if any, on the main thread.
        /// </summary>
        private void UpdateIdentityWindow()
        {
            InvokeOnMainThread(() =>
            {
                _identityWnd?.Update(
                    _profile.IsSignedIn, 
                    _profile.TrialDaysLeft <= 0, 
                    _profile.User.DisplayName, 
                    _profile.User.EmailAddress,
                    _profile.User.ProfilePictureUrl,
                    _profile.License.Key);
            });
        }

        /// <summary>
        /// Syncs the embedded sign-in control with the profile on the main thread; both calls are
        /// null-conditional since the control is optional.
        /// </summary>
        private void UpdateSignInControl()
        {
            InvokeOnMainThread(() =>
            {
                _signInControl?.Update(
                    _profile.IsSignedIn, 
                    _profile.User.DisplayName, 
                    _profile.User.EmailAddress, 
                    _profile.User.ProfilePictureUrl, 
                    _profile.License.Key);
                _signInControl?.SetRegisteredUser(_profile.IsRegistered);
            });
        }

        /// <summary>
        /// Handle calls the lambda for each inner exception and, because every call returns true,
        /// does not rethrow. Each call overwrites message, so only the last inner exception's text
        /// is returned. A null aggregate gives an empty string.
        /// </summary>
        private static string HandleAggregateException(AggregateException aggregateEx)
        {
            // expected cref returns "codes that indicate whether the exception was handled" but none are returned,
            // so consuming the aggregate exception in the callback and returning a message as a proxy result
            string message = string.Empty;
            if (aggregateEx != null)
            {
                aggregateEx.Handle((ex) =>
                {
                    message = HandleException(ex);
                    return true;
                });
            }
            return message;
        }

        /// <summary>
        /// Logs the exception and builds a message of the outer text plus one level of inner text.
        /// Example: "Timeout" wrapping "Socket closed" gives "Exception thrown: \nTimeout\nSocket
        /// closed".
        /// </summary>
        private static string HandleException(Exception ex)
        {
            Log.Exception(ex);
            string message = NeverTranslateClass.NeverTranslate($"Exception thrown: \n{ex.Message}");
            if (ex.InnerException != null)
            {
               message += NeverTranslateClass.NeverTranslate("\n") + ex.InnerException.Message;
            }
            return message;
        }

        /// <summary>
        /// Built on first use; supplies the base content that GetContent overlays with the host
        /// provider's content.
        /// </summary>
        private IContentProvider DefaultProvider => _defaultProvider ?? (_defaultProvider = new DefaultContentProvider());

        /// <summary>
        /// Gives an already-completed task, used where the refresh path fails before starting any
        /// work.
        /// </summary>
        private static Task<T> GetCompletedTask<T>(T result)
        {
            var tcs = new TaskCompletionSource<T>();
            tcs.SetResult(result);
            return tcs.Task;
        }

        /// <summary>
        /// Test mode is detected only by the profile's display name matching a fixed string, so it
        /// needs a populated User.
        /// </summary>
        private bool IsUnitTestRunning()
        {
            return _profile.User.DisplayName == NeverTranslateClass.NeverTranslate("identity.common.testuser");
        }

        /// <summary>
        /// Ends the WinINet browser session through InternetSetOption; failure is logged with the
        /// Win32 error and otherwise ignored.
        /// </summary>
        private static void ClearSessionCookies()
        {
            // clear current browsing session cookies otherwise a subsequent
            // browser launch (eg. help) would find existing login session data
            if (!NativeMethods.InternetSetOption(IntPtr.Zero, NativeMethods.INTERNET_OPTION_END_BROWSER_SESSION, IntPtr.Zero, 0))
            {
                var err = Marshal.GetLastWin32Error();
                Log.Warning(NeverTranslateClass.NeverTranslate($"InternetSetOption(INTERNET_OPTION_END_BROWSER_SESSION) failed. Err={err}"));
            }
        }

        /// <summary>
        /// Finds cached cookie entries whose URL contains either of two fixed host substrings and
        /// deletes them.
        /// </summary>
        private static void DeleteThirdPartyAuthenticationCookies()
        {
            var cookies = new List<string>();
            // The filter is lazy and reads the list the loop below fills, so a URL already
            // collected is skipped when it appears again.
            var filteredCookies = NextCookie().Where(cookie =>
            {
                return cookie != null &&
                       !cookies.Contains(cookie) &&
                       (cookie.Contains(NeverTranslateClass.NeverTranslate("google.com")) ||
                        cookie.Contains(NeverTranslateClass.NeverTranslate("twitter.com")));
            });
            foreach (var filteredCookie in filteredCookies)
            {
                cookies.Add(filteredCookie);
            }
            // The empty loop forces the deferred Select, so DeleteUrlCacheEntry is called once for
            // each collected URL; its results are discarded.
            foreach (var cookie in cookies.Select(NativeMethods.DeleteUrlCacheEntry))
            {
            }
        }

        /// <summary>
        /// Iterator over WinINet cookie cache entries that yields each entry's source URL. The
        /// first call with no buffer and zero size only learns the size needed; ErrorNoMoreItems
        /// there means there are no cookie entries. The buffer is freed in finally, which also runs
        /// when a caller stops enumerating early.
        /// </summary>
        private static IEnumerable<string> NextCookie()
        {
            var initialSize = 0;
            NativeMethods.FindFirstUrlCacheEntry(NeverTranslateClass.NeverTranslate("cookie:"), IntPtr.Zero, ref initialSize);
            if (Marshal.GetLastWin32Error() == ErrorNoMoreItems)
            {
                yield break;
            }
            var entrySize = initialSize;
            var entryPtr = Marshal.AllocHGlobal(entrySize);
            try
            {
                var enumHandle = NativeMethods.FindFirstUrlCacheEntry(NeverTranslateClass.NeverTranslate("cookie:"), entryPtr, ref initialSize);
                if (enumHandle != IntPtr.Zero)
                {
                    var finished = false;
                    do
                    {
                        var entry = (NativeMethods.INTERNET_CACHE_ENTRY_INFO)Marshal.PtrToStructure(entryPtr, typeof(NativeMethods.INTERNET_CACHE_ENTRY_INFO));

                        initialSize = entrySize;
                        finished = NativeMethods.FindNextUrlCacheEntry(enumHandle, entryPtr, ref initialSize);
                        // The entry was copied to a managed struct before FindNextUrlCacheEntry
                        // overwrote the buffer, so the yielded URL comes from the previous entry.
                        yield return entry.lpszSourceUrlName;
                        if (!finished)
                        {
                            var lastError = Marshal.GetLastWin32Error();
                            if (lastError != ErrorNoMoreItems && initialSize > entrySize)
                            {
                                entrySize = initialSize;
                                entryPtr = Marshal.ReAllocHGlobal(entryPtr, (IntPtr)entrySize);
                                finished = true;
                            }
                        }
                    }
                    while (finished);
                }
                NativeMethods.FindCloseUrlCache(enumHandle);
            }
            finally
            {
                Marshal.FreeHGlobal(entryPtr);
            }
        }

        /// <summary>
        /// Starts from the default provider's content and copies the host provider's content on top
        /// when one is given; the single-user flag always comes from the current license.
        /// </summary>
        public ContentViewModel GetContent(ContentType contentType)
        {
            var viewModel = new ContentViewModel();
            viewModel.CopyFrom(DefaultProvider.GetContent(contentType));
            if (_provider != null)
            {
                viewModel.CopyFrom(_provider.GetContent(contentType));
            }
            viewModel.SingleUserKey = _profile.License.KeyType == License.KeyTypeEnum.SingleUser;
            return viewModel;
        }

        public Uri GetHelpLink(AssistanceType linkType)
        {
            // Each link getter uses the host provider when present and a fixed fallback URI
            // otherwise.
            return _provider != null ? _provider.GetHelpLink(linkType) : new Uri(NeverTranslateClass.NeverTranslate("http://www.vendor.example"));
        }

        public Uri GetSignInLink(bool welcome)
        {
            return _provider != null ? _provider.GetSignInLink(welcome) : new Uri(NeverTranslateClass.NeverTranslate("https://signin.vendor.example"));
        }

        public Uri GetUpgradeCenterLink()
        {
            return _provider != null ? _provider.GetUpgradeCenterLink() : new Uri(NeverTranslateClass.NeverTranslate("http://www.vendor.example"));
        }

        public Uri GetPreviousVersionDownloadLink()
        {
            return _provider != null ? _provider.GetPreviousVersionDownloadLink() : new Uri(NeverTranslateClass.NeverTranslate("http://www.vendor.example"));
        }

        /// <summary>
        /// Closes the account and identity windows when signed in or the trial is over so the
        /// host's purchase flow is not hidden behind them. Polling is turned back on so the bought
        /// key can be picked up later.
        /// </summary>
        public void PurchaseProduct()
        {
            if (_profile.IsSignedIn || _profile.TrialDaysLeft <= 0)
            {
                HideWindow(AccountController.WindowEnum.Account);
                _identityWnd?.Close(IdentityWindow.DialogOutcomeEnum.Error);
                _identityWnd = null;
            }

            _profile.KeyPollingDisabled = false;

            _callback?.Purchase();
        }

        /// <summary>
        /// Marks the local key for sending after sign-in, which OnSuccessfulSignIn does, then turns
        /// the open window into the sign-in page.
        /// </summary>
        public void SignInToUnlock()
        {
            _profile.License.SendKeyPending = true;
            SetSignInViewState();
        }

        public void SubscribeNewsletter()
        {
            _callback?.Subscribe();
        }

        public void TakeSurvey()
        {
            _callback?.Survey();
        }

        /// <summary>
        /// The identity window is refreshed and closed only when the host reports the trial was
        /// extended.
        /// </summary>
        public void ExtendTrial()
        {
            if (_callback != null)
            {
                if (_callback.ExtendTrial())
                {
                    UpdateIdentityWindow();
                    _identityWnd?.Close(IdentityWindow.DialogOutcomeEnum.Accept);
                    _identityWnd = null;
                }
            }
        }

        public void SignInToAccountAsync()
        {
            SignInAsync();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private Task<bool> PerformSignInRefreshAsync()
        {
            if (!UI.Helpers.HaveInternetConnection())
            {
                OnUnsuccessfulSignIn(string.Empty);
                return GetCompletedTask(false);
            }
            var profile = _profile;
            if (string.IsNullOrEmpty(profile.Token?.AccessToken) || 
                string.IsNullOrEmpty(profile.Token.RefreshToken))
            {
                OnUnsuccessfulSignIn(string.Empty);
                return GetCompletedTask(false);
            }

            _signInControl?.BeginUpdate();

            try
            {
                var server = ServerAccess.Factory.CreateServerAccess(_product.Credentials);
                var getUserTask = server.GetUserAsync(profile);
                return RetrieveUserDataAsync(getUserTask);
            }
            catch (Exception ex)
            {
                OnUnsuccessfulSignIn(HandleException(ex));
                return GetCompletedTask(false);
            }
        }

        /// <summary>
        /// Clears the profile, refreshes both UIs and notifies the host; cookie and browser-session
        /// cleanup is skipped for the test user. Always returns true.
        /// </summary>
        public bool SignOutOfAccount()
        {
            _profile.OnSignOut();
            UpdateIdentityWindow();
            UpdateSignInControl();
            if (!IsUnitTestRunning())
            {
                DeleteThirdPartyAuthenticationCookies();
                ClearSessionCookies();
            }
            _callback?.OnSignedOut();
            return true;
        }

        /// <summary>
        /// Asks the host to unlock with the key; the host callback is required. On failure with a
        /// recorded license version other than the zero version, explains that the key belongs to
        /// an earlier version and clears the license; returns false either way. On success the
        /// identity window's trial display is updated before the key-entry steps run.
        /// </summary>
        public bool UnlockProductFromKey(string key)
        {
            if (_callback == null)
            {
                throw new InvalidOperationException(
                    NeverTranslateClass.NeverTranslate("Client is expected to provide a handler for the IProductCallback.Unlock method"));
            }
            // Only the masked form of the key is logged.
            Log.Info(HelpersImpl.MaskedKey(key));
            var result = _callback.Unlock(key);
            if (result == false)
            {
                if (!String.IsNullOrEmpty(_profile.License.ProductVersion) &&
                    _profile.License.ProductVersion != NeverTranslateClass.NeverTranslate("0.0.0"))
                {
                    var vm = new BrandedMessageViewModel
                    {
                        Title = UI.Resources.Resources.CouldNotFindKeyTitle
                    };
                    vm.ProductVm.Copy(_product);
                    BrandedMessageWindow w = new BrandedMessageWindow() { DataContext = vm };
                    vm.Message = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                      UI.Resources.Resources.KeyEnteredForPrevVersion,
                                      _product.Name,
                                      _profile.License.ProductVersion,
                                      GetUpgradeCenterLink(),
                                      GetPreviousVersionDownloadLink());
                    if (NativeMethods.IsWindow(_parentHwnd))
                    {
                        new WindowInteropHelper(w).Owner = _parentHwnd;
                        w.ShowDialog();
                    }
                    else
                    {
                        Log.Error(NeverTranslateClass.NeverTranslate(
                            "Identity tried to display a window but the parent handle has become invalid."));
                    }
                    _profile.License.Clear();
                }
                return false;
            }
            _identityWnd?.UpdateTrial(
                _profile.TrialLength,
                _profile.TrialDaysLeft,
                _profile.TrialIsExtended,
                _profile.TrialDaysLeft <= 0);
            return OnSuccessfulKeyEntry(key);
        }

        /// <summary>
        /// Closes the current identity window with Accept, so its ShowIdentityWindow call raises no
        /// cancel callback, before starting the enter-key flow with the caller's view model.
        /// </summary>
        public void UnlockProductRequest(SignInViewModel pvm)
        {
            _identityWnd?.Close(IdentityWindow.DialogOutcomeEnum.Accept);
            _identityWnd = null;
            ShowEnterKeyWindowExecute(pvm);
        }

        /// <summary>
        /// Switches to sign-in first, then marks a manual retrieval; ShowIdentityWindow clears this
        /// flag, so it has to be set after any new window is opened. OnProductKeysRetrieved uses it
        /// to show a not-found message.
        /// </summary>
        public void SignInToRetrieveKey()
        {
            SetSignInViewState();
            _profile.License.RetrieveKeyPending = true;
        }

        public void ShowPurchaseHistory()
        {
            _callback?.GoPurchaseHistory();
        }

        public void ShowAccountInformation()
        {
            _callback?.GoAccount();
        }

        public void GetFeedback()
        {
            _callback?.GetFeedback();
        }

        public void BlockAutoStart()
        {
            _callback?.BlockAutoStart();
        }

        /// <summary>
        /// Captured when the instance is built, so the constructing thread counts as the main
        /// thread for InvokeOnMainThread.
        /// </summary>
        private readonly Thread _mainThread = Thread.CurrentThread;

        private readonly ProductData _product;
        private readonly UserProfile _profile;
        private readonly IProductCallback _callback;
        private readonly IContentProvider _provider;
        private readonly SignInControl _signInControl;
        /// <summary>
        /// Tracked windows; they are set to null whenever the window is closed here or its Closed
        /// handler runs, and non-null means a window may still be open.
        /// </summary>
        private IdentityWindow _identityWnd;
        private AccountWindow _accountWnd;
        private RefreshSignInWindow _refreshWnd;
        private readonly IntPtr _parentHwnd;

        /// <summary>
        /// True from the start of RetrieveProductKeysAsync until its fault path or
        /// OnProductKeysRetrieved ends; blocks a second concurrent fetch.
        /// </summary>
        private bool _keyRetrievalInProgress;
        /// <summary>
        /// Deferred UI set by window-opening paths before polling; run when no usable key is found
        /// or none is chosen, and cleared when results are handled.
        /// </summary>
        private Action _keyRetrievalDenialAction;

        private Dictionary<AccountController.WindowEnum, Action> _windowExhibitor;

        /// <summary>
        /// Set when a user-data fetch starts so GetServerAccessForTokenRetrieval knows to wait for
        /// completion.
        /// </summary>
        private bool _signInTaskBegun;
        /// <summary>
        /// Static, so shared by all instances; GetServerAccessForTokenRetrieval replaces it before
        /// each interactive sign-in, and the success and failure handlers set whichever instance is
        /// current.
        /// </summary>
        private static AutoResetEvent _signInCompletionEvent = new AutoResetEvent(false);

        private IContentProvider _defaultProvider;
    }
}
