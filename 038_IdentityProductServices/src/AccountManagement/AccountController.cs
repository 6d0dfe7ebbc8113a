/*
 * Drives the account workflow for a licensed product: it builds view models from the product data,
 * user profile and color theme, shows sign-in and account windows, and forwards purchase,
 * registration and other actions to the product callback. Sign-in starts with RequestSignIn, which
 * either opens a modal sign-in window through TrialCheck or refreshes an existing session. The
 * window passes its authorization response to GoSignIn, which exchanges or updates tokens
 * asynchronously and copies them into the shared UserProfile. GetAccessToken and GetRefreshToken
 * can block on the static s_returnEvent until that asynchronous step signals. Token work finishes
 * in task continuations, so UI updates are marshalled through each view's Dispatcher, and sign-out
 * can also delete cached cookie entries and end the browser session.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Authentication;
using Identity.Product.Logging;
using Identity.Product.Services;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Model;
using Identity.Product.UI;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Providers;
using Identity.Product.UI.ViewModel;
using Identity.Product.UI.Windows;
using NativeInterop;
using Helpers = Identity.Product.Services.Helpers;
using UIHelpers = Identity.Product.UI.Helpers;

namespace AccountManagement
{
    internal sealed class AccountController : IAccountController
    {
        /// <summary>
        /// Option value passed to InternetSetOption in EndBrowserSession; the native call gets no
        /// buffer, only this option.
        /// </summary>
        private const uint InternetOptionEndBrowserSession = 42;
        /// <summary>
        /// Win32 error code checked after the URL cache enumeration calls to detect that no first
        /// or further entry exists.
        /// </summary>
        private const int ErrorNoMoreItems = 259;

        private readonly ProductData m_product;
        private readonly UserProfile m_userProfile;
        private readonly IProductCallback m_callback;
        private readonly IContentProvider m_customContent;
        /// <summary>
        /// Filled lazily by WorkflowContent, which is why it is not readonly like the custom
        /// provider.
        /// </summary>
        private IContentProvider m_stockContent;

        private readonly ColorTheme m_colors;
        private readonly SignInControl m_signInControl;
        /// <summary>
        /// Non-null only while a sign-in window is open; it is cleared after ShowDialog returns or
        /// when the window is closed, and every update checks it first.
        /// </summary>
        private SignInWindow m_signInWindow;
        /// <summary>
        /// Holds the single modeless account window; OnProfileWindowClosed resets it so
        /// ShowAccountWindow can build a new one.
        /// </summary>
        private AccountWindow m_profileWindow;
        /// <summary>
        /// Native handle made the owner of every window through WindowInteropHelper, because the
        /// WPF Owner property is left null.
        /// </summary>
        private readonly IntPtr m_owner;

        /// <summary>
        /// Set by RequestSignIn and read later by TrialCheck to pick the web view template and
        /// decide what happens offline.
        /// </summary>
        private bool m_plainSignIn;
        private bool m_signInMandatory;

        /// <summary>
        /// Set to true synchronously by GoSignIn and RefreshSignInAsync before their token task
        /// finishes, so the token getters know a result is still coming and must wait on
        /// s_returnEvent.
        /// </summary>
        private bool m_pendingActivation;

        /// <summary>
        /// Shared by all instances. The last continuation of every token exchange or refresh sets
        /// it. The token getters replace it with a fresh unsignaled event before starting a
        /// sign-in, so an earlier Set cannot release their wait.
        /// </summary>
        private static AutoResetEvent s_returnEvent = new AutoResetEvent(false);

        /// <summary>
        /// Falls back to a built-in color theme when none is given. It binds the optional sign-in
        /// control to a profile view model and pushes the current registration and sign-in state
        /// into it. No sign-in is started here.
        /// </summary>
        [SuppressMessage("ReSharper", "CompareNonConstrainedGenericWithNull")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "[[justification]]")]
        public AccountController(ProductData product, UserProfile profile, IProductCallback callback, IContentProvider provider,
            ColorTheme theme, SignInControl signIn, BuyNowControl buyNow, IntPtr owner)
        {
            m_product = product;
            m_userProfile = profile;
            m_callback = callback;
            m_customContent = provider;

            m_colors = theme ?? new ColorTheme
            {
                AccountControlForeground = Colors.Black,
                AccountControlBackground = Colors.White,

                BannerControlForeground = Colors.LightYellow,
                BannerControlBackground = Colors.Salmon,

                SignInControlForeground = Colors.DarkOliveGreen,
                SignInControlBackground = Colors.LightGray
            };

            m_owner = owner;

            m_signInControl = signIn;
            if (m_signInControl != null)
            {
                m_signInControl.DataContext = new ProfileViewModel(this)
                {
                    FirstRun = !m_userProfile.HasAccount,
                    SignInMandatory = false,
                    Loading = false,
                    ShowBuyNow = m_userProfile.CanPurchase,

                    AccountForeground = new SolidColorBrush(m_colors.AccountControlForeground),
                    AccountBackground = new SolidColorBrush(m_colors.AccountControlBackground),

                    SignInControlForeground = new SolidColorBrush(m_colors.SignInControlForeground),
                    SignInControlBackground = new SolidColorBrush(m_colors.SignInControlBackground),
                };
                m_signInControl.SetRegisteredUser(m_userProfile.IsRegistered);
                m_signInControl.Update(m_userProfile.IsSignedIn, m_userProfile.DisplayName, m_userProfile.EmailAddress, m_userProfile.ProfilePictureUrl);
            }

            // Optional control; it only gets a product view model, with no profile state pushed.
            if (buyNow != null)
            {
                buyNow.DataContext = new ProductViewModel(this);
            }
        }

        /// <summary>
        /// Launches appropriate sign-in window and waits for user response.
        /// </summary>
        /// <param name="plain">Indicates template to use in web view</param>
        /// <param name="mandatory">Indicates we're blocking user from existing the application until signed in</param>
        public bool RequestSignIn(bool plain, bool mandatory)
        {
            // Both flags stay on the instance for TrialCheck to read; CloseSignInWindow calls back
            // here with plain true and mandatory false.
            m_plainSignIn = plain;
            m_signInMandatory = mandatory;
            // Plain mode only needs a signed-in session, while the full template needs
            // registration. For example, with plain false a registered but signed-out user skips
            // the window and gets true, whereas with plain true the same user goes to TrialCheck.
            var launchSignInStage = plain ? !m_userProfile.IsSignedIn : !m_userProfile.IsRegistered;
            if (launchSignInStage)
            {
                return TrialCheck();
            }
            // An existing session is refreshed in the background and its result is not awaited, so
            // true comes back at once.
            if (m_userProfile.IsSignedIn)
            {
                RefreshSignInIfOnline();
            }
            return true;
        }

        /// <summary>
        /// Creates the application sign-in (web view) content.
        /// </summary>
        public SignInWebviewControl CreateWebSignInControl()
        {
            // Builds the same data as TrialCheck, but always plain and never mandatory, for
            // embedding in another window. Authorization responses still go to GoSignIn, so the
            // shared profile and s_returnEvent are updated as they are for the modal window.
            var url = new AuthClient(m_product);
            var webSignInViewModel = new SignInViewModel(this)
            {
                PlainSignIn = true,
                SignInContentUri = url.Create(),
                SignedIn = m_userProfile.IsSignedIn,
                Key = m_userProfile.SoftwareKey,
                BannerForeground = new SolidColorBrush(m_colors.BannerControlForeground),
                BannerBackground = new SolidColorBrush(m_colors.BannerControlBackground),
                UserCanRegister = m_userProfile.CanRegister,
                CurrentViewState = string.Empty,
                PriorViewState = string.Empty
            };
            webSignInViewModel.ProductVm.Language = m_product.LanguageCode;
            webSignInViewModel.ProductVm.ProductName = m_product.Name;
            webSignInViewModel.ProductVm.Logo = m_product.Logo;
            webSignInViewModel.ProductVm.InWindowsStartMenu = m_product.InWindowsStartMenu;
            webSignInViewModel.ProductVm.Price = m_product.Price;
            webSignInViewModel.ProfileVm.FirstRun = !m_userProfile.HasAccount;
            webSignInViewModel.ProfileVm.SignInMandatory = false;
            webSignInViewModel.ProfileVm.Loading = false;
            webSignInViewModel.ProfileVm.Registered = m_userProfile.IsRegistered;
            webSignInViewModel.ProfileVm.ShowBuyNow = m_userProfile.CanPurchase;
            webSignInViewModel.ProfileVm.AccountForeground = new SolidColorBrush(m_colors.AccountControlForeground);
            webSignInViewModel.ProfileVm.AccountBackground = new SolidColorBrush(m_colors.AccountControlBackground);
            webSignInViewModel.ProfileVm.SignInControlForeground = new SolidColorBrush(m_colors.SignInControlForeground);
            webSignInViewModel.ProfileVm.SignInControlBackground = new SolidColorBrush(m_colors.SignInControlBackground);
            webSignInViewModel.ProfileVm.Update(m_userProfile.IsSignedIn, m_userProfile.DisplayName, m_userProfile.EmailAddress, m_userProfile.ProfilePictureUrl);

            webSignInViewModel.PurchaseVm.ProductName = m_product.Name;
            webSignInViewModel.PurchaseVm.TrialLength = m_userProfile.TrialLength;
            webSignInViewModel.PurchaseVm.DaysRemaining = m_userProfile.TrialDaysLeft;
            webSignInViewModel.PurchaseVm.TrialExtensionDays = m_userProfile.TrialExtensionDays;
            webSignInViewModel.PurchaseVm.IsExtendedTrial = m_userProfile.TrialIsExtended;
            webSignInViewModel.PurchaseVm.TrialExtensionNoticeCount = m_userProfile.TrialExtensionExpirationNotifications;

            return new SignInWebviewControl
            {
                DataContext = webSignInViewModel,
                ClientAuthorizationResponse = GoSignIn
            };
        }

        /// <summary>
        /// Delegates directly, so sign-out always reports true.
        /// </summary>
        public bool SignOut()
        {
            return SignOutOfAccount();
        }

        public void RefreshSessionIfPossible()
        {
            // A refresh needs both tokens; a profile without a token, or with either value empty,
            // is left as it is rather than cleared.
            if (
                m_userProfile.Token == null ||
                string.IsNullOrEmpty(m_userProfile.Token.AccessToken) ||
                string.IsNullOrEmpty(m_userProfile.Token.RefreshToken))
            {
                return;
            }
            if (UIHelpers.HaveInternetConnection(false))
            {
                // The returned task is not observed; a failure is handled inside
                // RefreshSignInAsync by clearing the profile and restarting sign-in.
                RefreshSignInAsync();
            }
        }

        public bool IsSignedIn()
        {
            return m_userProfile.IsSignedIn;
        }

        /// <summary>
        /// Launches account management.
        /// </summary>
        public bool ShowSignInDialog()
        {
            // Opens the account view instead of the sign-in page. With no content URI and no
            // authorization callback, this window cannot complete a sign-in itself, and GoSignIn
            // is never reached from it.
            var webSignInViewModel = new SignInViewModel(this)
            {
                PlainSignIn = false,
                SignInContentUri = null,
                SignedIn = m_userProfile.IsSignedIn,
                Key = m_userProfile.SoftwareKey,
                BannerForeground = new SolidColorBrush(m_colors.BannerControlForeground),
                BannerBackground = new SolidColorBrush(m_colors.BannerControlBackground),
                UserCanRegister = m_userProfile.CanRegister,
                CurrentViewState = Constants.WorkflowState.VAccount,
                PriorViewState = string.Empty
            };
            webSignInViewModel.ProductVm.Language = m_product.LanguageCode;
            webSignInViewModel.ProductVm.ProductName = m_product.Name;
            webSignInViewModel.ProductVm.Logo = m_product.Logo;
            webSignInViewModel.ProductVm.InWindowsStartMenu = m_product.InWindowsStartMenu;
            webSignInViewModel.ProductVm.Price = m_product.Price;

            m_signInWindow = new SignInWindow
            {
                DataContext = webSignInViewModel,
                Owner = null,
                ClientAuthorizationResponse = null
            };
            // The second argument tells the window whether the trial is over; a TrialDaysLeft of 0
            // or below counts as expired.
            m_signInWindow.Update(m_userProfile.IsSignedIn, m_userProfile.TrialDaysLeft <= 0, m_userProfile.DisplayName, m_userProfile.EmailAddress, m_userProfile.ProfilePictureUrl);

            // The helper is only needed for its initializer: assigning Owner attaches the WPF
            // window to the native host handle m_owner.
            var owner = new WindowInteropHelper(m_signInWindow)
            {
                Owner = m_owner
            };

            // Blocks until the window closes; a null result is logged and treated as false by the
            // return below.
            var result = m_signInWindow.ShowDialog();
            if (!result.HasValue)
            {
                Log.Error("");
            }

            // The field may already be null if a continuation closed the window while the dialog
            // was open, through CloseSignInWindow or SignInToAccountAsync.
            if (m_signInWindow != null)
            {
                m_signInWindow.DataContext = null;
                m_signInWindow = null;
            }

            return result.HasValue && result.Value;
        }

        public void ShowAccountWindow()
        {
            // Only one account window exists at a time; a second request focuses the existing one.
            if (m_profileWindow != null)
            {
                m_profileWindow.Focus();
                return;
            }

            var productViewModel = new ProductViewModel(this);
            productViewModel.Language = m_product.LanguageCode;
            var profileViewModel = new ProfileViewModel(this)
            {
                FirstRun = false,
                SignInMandatory = false,
                Loading = false,
                Registered = m_userProfile.IsRegistered,
                ShowBuyNow = m_userProfile.CanPurchase,
                AccountForeground = new SolidColorBrush(m_colors.AccountControlForeground),
                AccountBackground = new SolidColorBrush(m_colors.AccountControlBackground),
                SignInControlForeground = new SolidColorBrush(m_colors.SignInControlForeground),
                SignInControlBackground = new SolidColorBrush(m_colors.SignInControlBackground)
            };
            profileViewModel.Update(m_userProfile.IsSignedIn, m_userProfile.DisplayName, m_userProfile.EmailAddress, m_userProfile.ProfilePictureUrl);

            m_profileWindow = new AccountWindow
            {
                DataContext = profileViewModel,
                Owner = null
            };

            var owner = new WindowInteropHelper(m_profileWindow)
            {
                Owner = m_owner
            };
            // Show is modeless and returns at once; the Closed handler releases the window so a
            // later call builds a fresh one.
            m_profileWindow.Show();
            m_profileWindow.Closed += OnProfileWindowClosed;
        }

        public string GetAccessToken()
        {
            // When offline, an empty string comes back instead of an exception; callers take an
            // empty string to mean no token.
            if (!UIHelpers.HaveInternetConnection(!IsOwnedByApplication()))
            {
                return string.Empty;
            }
            if (!m_userProfile.IsSignedIn)
            {
                // A new event makes sure WaitOne below returns only for the sign-in started by
                // this call, not for an earlier refresh that already signaled.
                s_returnEvent = new AutoResetEvent(false);
                m_pendingActivation = false;
                // Shows the modal sign-in window. If the user completed it, GoSignIn has set
                // m_pendingActivation, while the token exchange may still be running.
                if (!RequestSignIn(true, false))
                {
                    return string.Empty;
                }
                if (m_pendingActivation)
                {
                    m_pendingActivation = false;
                    // Blocks the calling thread with no timeout until the GoSignIn continuation
                    // calls Set, after the profile has been updated or cleared.
                    if (!s_returnEvent.WaitOne())
                    {
                        return string.Empty;
                    }
                }
                if (!m_userProfile.IsSignedIn) // should have been set by the caller f/GoSignIn...
                {
                    return string.Empty;
                }
            }

            // An already signed-in user reaches this directly, and the token is then requested
            // from the shared profile.
            if (!m_userProfile.IsSignedIn)
            {
                return string.Empty;
            }
            return new AuthClient(m_product).GetAccessTokenForTrustedDomains(m_userProfile);
        }

        public string GetRefreshToken()
        {
            // Same sign-in and wait sequence as GetAccessToken; only the final token request
            // differs.
            if (!UIHelpers.HaveInternetConnection(!IsOwnedByApplication()))
            {
                return string.Empty;
            }
            if (!m_userProfile.IsSignedIn)
            {
                s_returnEvent = new AutoResetEvent(false);
                m_pendingActivation = false;
                if (!RequestSignIn(true, false))
                {
                    return string.Empty;
                }
                if (m_pendingActivation)
                {
                    m_pendingActivation = false;
                    if (!s_returnEvent.WaitOne())
                    {
                        return string.Empty;
                    }
                }
                if (!m_userProfile.IsSignedIn) // should have been set by the caller f/GoSignIn...
                {
                    return string.Empty;
                }
            }

            if (!m_userProfile.IsSignedIn)
            {
                return string.Empty;
            }
            return new AuthClient(m_product).GetRefreshToken(m_userProfile);
        }

        public void SaveProfileCache()
        {
            // Persists the shared profile under the product's cache folder, including tokens
            // copied in by the asynchronous sign-in steps.
            ProfileStorage.SaveToCache(m_userProfile, m_product.ProfileCacheFolder);
        }

        public void LoadProfileCache()
        {
            // Loads into the shared profile instance itself, so every view model built afterwards
            // sees the cached state.
            ProfileStorage.LoadFromCache(m_userProfile, m_product.ProfileCacheFolder);

            if (m_signInControl != null)
            {
                // Invoke runs the update on the control's UI thread, so this method can be called
                // from a background thread.
                m_signInControl.Dispatcher.Invoke(() =>
                {
                    m_signInControl.Update(m_userProfile.IsSignedIn, m_userProfile.DisplayName, m_userProfile.EmailAddress, m_userProfile.ProfilePictureUrl);
                });
            }
        }

        /// <summary>
        /// Exposes the very instance this controller changes, so results of sign-in, refresh and
        /// sign-out are visible through it.
        /// </summary>
        public UserProfile UserProfile => m_userProfile;

        private void GoSignIn(string response)
        {
            var url = new AuthClient(m_product);
            // The authorization code is taken from the raw web view response; it is only used when
            // the user is not yet signed in.
            var readCode = Helpers.ParseAuthorizationCode(response);

            if (m_signInControl != null)
            {
                // Puts the control into its updating state before the asynchronous work;
                // NotifySignIn pushes the final state later.
                m_signInControl.BeginUpdate();
            }

            // A signed-in user gets a token update from the stored profile; otherwise the
            // authorization code is exchanged for new tokens.
            var task = m_userProfile.IsSignedIn
                ? url.UpdateAccountTokenAsync(m_userProfile)
                : url.ExchangeAccessForToken(readCode);
            var tcs = new TaskCompletionSource<bool>();
            var message = string.Empty;
            // Set before the task completes, so GetAccessToken, which reads it after ShowDialog
            // returns, knows to wait on s_returnEvent.
            m_pendingActivation = true;
            task
                .ContinueWith(antecedentTask =>
                {
                    // This first continuation runs whether or not the task failed. A failure turns
                    // into a non-empty message, which the second continuation uses as its failure
                    // signal.
                    if (antecedentTask.IsFaulted)
                    {
                        message = GetMessageFromException(antecedentTask.Exception);
                        tcs.TrySetResult(false);
                    }
                    else
                    {
                        // copy tokens...these will be saved into database later...
                        m_userProfile.MemberwiseCopy(antecedentTask.Result);
                    }
                })
                .ContinueWith(t =>
                {
                    // The second continuation runs only after the first one has finished, so
                    // message has its final value here. It may run off the UI thread, which is why
                    // NotifySignIn dispatches its UI work.
                    if (string.IsNullOrEmpty(message))
                    {
                        NotifySignIn();
                    }
                    else
                    {
                        NotifySignInError(message);
                        // On failure the profile is wiped and the sign-in flow restarted through
                        // CloseSignInWindow.
                        m_userProfile.Clear();
                        CloseSignInWindow();
                    }
                    // Signaled in both outcomes, so a waiting token getter always wakes and then
                    // checks IsSignedIn itself.
                    s_returnEvent.Set();
                });
        }

        /// <summary>
        /// Closing is followed by a new plain, non-mandatory RequestSignIn. A user who is still
        /// signed out gets a fresh sign-in window from TrialCheck; a signed-in user only gets a
        /// background refresh.
        /// </summary>
        private void CloseSignInWindow()
        {
            if (m_signInWindow != null)
            {
                m_signInWindow.Close();
                m_signInWindow.DataContext = null;
                m_signInWindow = null;
            }
            RequestSignIn(true, false);
        }

        /// <summary>
        /// Determines whether we allow the user to progress with their remaining trial days, 
        /// or if we need to require the user to sign in immediately.  Will throw a sign-
        /// in screen at the user.
        /// </summary>
        /// <returns>True to complete trial check, False to go elsewhere</returns>
        private bool TrialCheck()
        {
            // With trial days left and no connection, the user may go on offline unless sign-in is
            // mandatory. An expired trial always reaches the window, even offline.
            if (m_userProfile.TrialDaysLeft > 0)
            {
                // True only for a user without an account or in plain mode, and only when the
                // profile is not application-owned; for example, a user with an account in full
                // mode always gives false.
                var offline = (!m_userProfile.HasAccount || m_plainSignIn) && !IsOwnedByApplication();
                if (!UIHelpers.HaveInternetConnection(offline))
                {
                    return !m_signInMandatory;
                }
            }

            var url = new AuthClient(m_product);
            var webSignInViewModel = new SignInViewModel(this)
            {
                PlainSignIn = m_plainSignIn,
                SignInContentUri = url.Create(),
                SignedIn = m_userProfile.IsSignedIn,
                Key = m_userProfile.SoftwareKey,
                BannerForeground = new SolidColorBrush(m_colors.BannerControlForeground),
                BannerBackground = new SolidColorBrush(m_colors.BannerControlBackground),
                UserCanRegister = m_userProfile.CanRegister,
                CurrentViewState = string.Empty,
                PriorViewState = string.Empty
            };

            webSignInViewModel.ProductVm.Language = m_product.LanguageCode;
            webSignInViewModel.ProductVm.ProductName = m_product.Name;
            webSignInViewModel.ProductVm.Logo = m_product.Logo;
            webSignInViewModel.ProductVm.InWindowsStartMenu = m_product.InWindowsStartMenu;
            webSignInViewModel.ProductVm.Price = m_product.Price;
            webSignInViewModel.ProfileVm.FirstRun = !m_userProfile.HasAccount;
            webSignInViewModel.ProfileVm.SignInMandatory = m_signInMandatory;
            webSignInViewModel.ProfileVm.ShowBuyNow = m_userProfile.CanPurchase;
            webSignInViewModel.ProfileVm.Update(m_userProfile.IsSignedIn, m_userProfile.DisplayName, m_userProfile.EmailAddress, m_userProfile.ProfilePictureUrl);

            webSignInViewModel.PurchaseVm.ProductName = m_product.Name;
            webSignInViewModel.PurchaseVm.TrialLength = m_userProfile.TrialLength;
            webSignInViewModel.PurchaseVm.DaysRemaining = m_userProfile.TrialDaysLeft;
            webSignInViewModel.PurchaseVm.TrialExtensionDays = m_userProfile.TrialExtensionDays;
            webSignInViewModel.PurchaseVm.IsExtendedTrial = m_userProfile.TrialIsExtended;
            webSignInViewModel.PurchaseVm.TrialExtensionNoticeCount = m_userProfile.TrialExtensionExpirationNotifications;

            // Only extended trials count warnings. Each change of CurrentViewState to VWarning
            // adds one to the profile's notification counter, which was handed to the view model
            // above as TrialExtensionNoticeCount.
            if (m_userProfile.TrialIsExtended)
            {
                webSignInViewModel.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == Constants.ViewDataProperty.CurrentViewState &&
                        webSignInViewModel.CurrentViewState == Constants.WorkflowState.VWarning)
                    {
                        m_userProfile.TrialExtensionExpirationNotifications += 1;
                    }
                };
            }

            // Unlike in ShowSignInDialog, this window can complete sign-in, because its
            // authorization response goes to GoSignIn.
            m_signInWindow = new SignInWindow
            {
                DataContext = webSignInViewModel,
                Owner = null,
                ClientAuthorizationResponse = GoSignIn
            };
            m_signInWindow.Update(m_userProfile.IsSignedIn, m_userProfile.TrialDaysLeft <= 0, m_userProfile.DisplayName, m_userProfile.EmailAddress, m_userProfile.ProfilePictureUrl);

            var owner = new WindowInteropHelper(m_signInWindow)
            {
                Owner = m_owner
            };
            // True means the user closed the dialog with a positive result, not that tokens have
            // already arrived; GetAccessToken waits for those separately.
            var result = m_signInWindow.ShowDialog();
            if (!result.HasValue)
            {
                Log.Error("");
            }

            if (m_signInWindow != null)
            {
                m_signInWindow.DataContext = null;
                m_signInWindow = null;
            }
            return result.HasValue && result.Value;
        }

        private void RefreshSignInIfOnline()
        {
            if (UIHelpers.HaveInternetConnection(false))
            {
                RefreshSignInAsync();
            }
        }

        /// <summary>
        /// Pushes the new profile state to whichever views exist, then tells the product and
        /// deletes the cookies left by the web sign-in. Each view's field is checked again inside
        /// the delegate because another path may have cleared it before the dispatched code runs.
        /// </summary>
        private void NotifySignIn()
        {
            if (m_signInWindow != null)
            {
                m_signInWindow.Dispatcher.Invoke(delegate
                {
                    if (m_signInWindow != null)
                    {
                        m_signInWindow.Update(m_userProfile.IsSignedIn, m_userProfile.TrialDaysLeft <= 0, m_userProfile.DisplayName, m_userProfile.EmailAddress, m_userProfile.ProfilePictureUrl);
                    }
                });
            }
            if (m_signInControl != null)
            {
                m_signInControl.Dispatcher.Invoke(() =>
                {
                    if (m_signInControl != null)
                    {
                        m_signInControl.Update(m_userProfile.IsSignedIn, m_userProfile.DisplayName, m_userProfile.EmailAddress, m_userProfile.ProfilePictureUrl);
                    }
                });
            }
            if (m_callback != null)
            {
                m_callback.OnSignedIn();
            }

            // Runs after the callback, so the host learns of the sign-in before the cached cookie
            // entries are removed.
            ClearAuthCookies();
        }

        private void NotifySignInError(string message)
        {
            // The message is logged and forwarded; the caller then clears the profile.
            Log.Warning(message);
            if (m_callback != null)
            {
                m_callback.OnSignInError(message);
            }
        }

        /// <summary>
        /// Flattens an aggregate into one text: a fixed lead line, then each inner exception's
        /// message and its own inner message on new lines. One inner exception "timeout" with inner
        /// "socket closed" gives the lead, then "\ntimeout\nsocket closed". A null aggregate gives
        /// an empty string, which callers read as success.
        /// </summary>
        private static string GetMessageFromException(AggregateException ex)
        {
            if (ex == null)
            {
                return string.Empty;
            }

            var message = "Unexpected authentication status.";

            // Handle the exception.
            ex.Handle(e =>
            {
                Log.Exception(e);
                message += '\n' + e.Message;
                if (e.InnerException != null)
                {
                    message += '\n' + e.InnerException.Message;
                }
                // Returning true marks every inner exception as handled, so Handle never rethrows.
                return true;
            });

            return message;
        }

        private IContentProvider WorkflowContent
        {
            // Created on first use and reused afterwards.
            get { return m_stockContent ?? (m_stockContent = new DefaultContentProvider()); }
        }

        private bool IsOwnedByApplication()
        {
            // Decided by comparing the display name with a fixed literal; sign-out, token getters
            // and TrialCheck branch on this result.
            return m_userProfile.DisplayName == "";
        }

        private static void EndBrowserSession()
        {
            // A failure only logs the Win32 error; nothing is thrown.
            if (!NativeMethods.InternetSetOption(IntPtr.Zero, InternetOptionEndBrowserSession, IntPtr.Zero, 0u))
            {
                var error = Marshal.GetLastWin32Error();
                Log.Warning(string.Format("", error));
            }
        }

        private static void ClearAuthCookies()
        {
            var cookies = new List<string>();
            // The Where runs lazily while the list is being filled, so the Contains test skips
            // URLs already added and each match is deleted once. The null yielded for an empty
            // cache is dropped here.
            foreach (var cookie in EnumerateCookieFiles().Where(c => c != null && !cookies.Contains(c) && (c.Contains("") || c.Contains(""))))
            {
                cookies.Add(cookie);
            }
            foreach (var cookie in cookies)
            {
                // The result of each deletion is ignored.
                NativeMethods.DeleteUrlCacheEntry(cookie);
            }
        }

        private static IEnumerable<string> EnumerateCookieFiles()
        {
            // This first call passes no buffer; its only purpose is to learn the size of the first
            // entry in bufferLength.
            var bufferLength = 0;
            NativeMethods.FindFirstUrlCacheEntry("", IntPtr.Zero, ref bufferLength);
            if (Marshal.GetLastWin32Error() == ErrorNoMoreItems)
            {
                // An empty cache yields a single null, which the caller filters out.
                yield return null;
                yield break;
            }

            var bufferCapacity = bufferLength;
            var buffer = Marshal.AllocHGlobal(bufferCapacity);
            try
            {
                var findHandle = NativeMethods.FindFirstUrlCacheEntry("", buffer, ref bufferLength);
                bool hasMore;
                do
                {
                    var findData = (NativeMethods.CookieFileData)Marshal.PtrToStructure(buffer, typeof(NativeMethods.CookieFileData));
                    // Reset to the real capacity before each call, because the native call
                    // overwrites bufferLength with the size it needs.
                    bufferLength = bufferCapacity;
                    hasMore = NativeMethods.FindNextUrlCacheEntry(findHandle, buffer, ref bufferLength);
                    // findData was marshalled into managed memory before FindNextUrlCacheEntry
                    // reused the buffer, so the yielded URL belongs to the earlier entry.
                    yield return findData.SourceUrlName;

                    // A failure that is not the end of the enumeration but reports a larger needed
                    // size means the buffer was too small: it is grown to that size and the loop
                    // goes on.
                    if (!hasMore && Marshal.GetLastWin32Error() != ErrorNoMoreItems && bufferLength > bufferCapacity)
                    {
                        bufferCapacity = bufferLength;
                        // ReAllocHGlobal may return a new address, so the variable is updated and
                        // the finally block frees the current block.
                        buffer = Marshal.ReAllocHGlobal(buffer, (IntPtr)bufferCapacity);
                        hasMore = true;
                    }
                } while (hasMore);

                // The search handle is closed once the loop ends; the finally block frees the
                // buffer even when the caller stops enumerating early or an exception is thrown.
                NativeMethods.FindCloseUrlCache(findHandle);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        public ContentViewModel GetContent(ContentType type)
        {
            // Default workflow content is copied first and the custom provider's content second,
            // so the custom content is applied on top.
            var concat = new ContentViewModel();

            concat.CopyFrom(WorkflowContent.GetContent(type));
            if (m_customContent != null)
            {
                concat.CopyFrom(m_customContent.GetContent(type));
            }
            return concat;
        }

        public Uri GetHelpLink(AssistanceType type)
        {
            // A custom provider fully decides help links; the fixed fallback is used only when
            // there is none.
            if (m_customContent != null)
            {
                return m_customContent.GetHelpLink(type);
            }

            return new Uri("http://www.obsadex.com/support.html");
        }

        public void PurchaseProduct()
        {
            if (m_callback != null)
            {
                m_callback.Purchase();
            }
        }

        public void RegisterProduct()
        {
            if (m_callback != null)
            {
                m_callback.Register();
            }
        }

        public void SubscribeNewsletter()
        {
            if (m_callback != null)
            {
                m_callback.Subscribe();
            }
        }

        public void TakeSurvey()
        {
            if (m_callback != null)
            {
                m_callback.Survey();
            }
        }

        public void ExtendTrial()
        {
            // Evaluation stops early: without a callback, or when the callback reports no
            // extension, nothing changes.
            if (m_callback != null && m_callback.ExtendTrial())
            {
                if (m_signInWindow != null)
                {
                    m_signInWindow.Update(m_userProfile.IsSignedIn, m_userProfile.TrialDaysLeft <= 0, m_userProfile.DisplayName, m_userProfile.EmailAddress, m_userProfile.ProfilePictureUrl);
                }
                // Closes the window and re-enters RequestSignIn, which for a signed-out user with
                // days left and a connection shows a new sign-in window.
                CloseSignInWindow();
            }
        }

        public Task<bool> SignInToAccountAsync()
        {
            // Captured first; FromCurrentSynchronizationContext throws InvalidOperationException
            // when the caller has no synchronization context, so this method must run on the UI
            // thread.
            var scheduler = TaskScheduler.FromCurrentSynchronizationContext();

            if (!m_userProfile.IsSignedIn)
            {
                // RequestSignIn shows a modal window, so it is scheduled on the UI context instead
                // of the thread pool.
                return Task.Factory.StartNew(() => RequestSignIn(true, false), new CancellationToken(false),
                    TaskCreationOptions.None, scheduler);
            }
            // The signed-in path expects an open sign-in window, which it closes after a
            // successful refresh.
            if (m_signInWindow == null)
            {
                throw new InvalidOperationException("Should not be here when signed in and sign-in control not instantiated and wired-up");
            }

            // The refresh task itself is returned, so callers may see its result before the
            // continuation on the UI scheduler has closed the window.
            var refresh = RefreshSignInAsync();
            refresh
                .ContinueWith(antecedentResult => antecedentResult.Result)
                .ContinueWith(contibuationResult =>
                {
                    // Only success closes the window here; a failure is handled inside
                    // RefreshSignInAsync.
                    if (contibuationResult.Result)
                    {
                        if (m_signInWindow != null)
                        {
                            m_signInWindow.Dispatcher.Invoke(() =>
                            {
                                if (m_signInWindow != null)
                                {
                                    m_signInWindow.Close();
                                    m_signInWindow.DataContext = null;
                                    m_signInWindow = null;
                                }
                            });
                        }
                    }
                    return contibuationResult.Result;
                }, scheduler);

            return refresh;
        }

        /// <summary>
        /// This method ignores offline mode and attempts a sign-in with current credentials.  As it's a
        /// free-standing call, it's performed independently from user requests and may pop user notifications
        /// independently from expected app workflow.
        /// </summary>
        /// <returns>True if the "refresh" was successful, False otherwise</returns>
        public Task<bool> RefreshSignInAsync()
        {
            // Updates the tokens from the stored profile and reports through a
            // TaskCompletionSource: true once the profile holds the new tokens, false for a
            // faulted task. Its continuations follow GoSignIn, including the s_returnEvent signal
            // and the profile reset on failure.
            var url = new AuthClient(m_product);
            if (m_signInControl != null)
            {
                m_signInControl.BeginUpdate();
            }

            var task = url.UpdateAccountTokenAsync(m_userProfile);
            var tcs = new TaskCompletionSource<bool>();
            var message = string.Empty;
            // The token getters set this back to false before starting a sign-in, so a refresh
            // started elsewhere does not make them wait.
            m_pendingActivation = true;
            task
                .ContinueWith(antecedentTask =>
                {
                    if (antecedentTask.IsFaulted)
                    {
                        message = GetMessageFromException(antecedentTask.Exception);
                        tcs.TrySetResult(false);
                    }
                    else
                    {
                        // copy tokens...these will be saved into database later...
                        m_userProfile.MemberwiseCopy(antecedentTask.Result);
                        // The result is set before the second continuation notifies the views, so
                        // awaiting callers can resume before NotifySignIn runs.
                        tcs.TrySetResult(true);
                    }
                })
                .ContinueWith(t =>
                {
                    if (string.IsNullOrEmpty(message))
                    {
                        NotifySignIn();
                    }
                    else
                    {
                        NotifySignInError(message);
                        m_userProfile.Clear();
                        CloseSignInWindow();
                    }
                    s_returnEvent.Set();
                });

            return tcs.Task;
        }

        public bool SignOutOfAccount()
        {
            // The profile is reset first, so the window and control below show the signed-out
            // state.
            m_userProfile.OnSignOut();

            if (m_signInWindow != null)
            {
                m_signInWindow.Update(m_userProfile.IsSignedIn, m_userProfile.TrialDaysLeft <= 0, m_userProfile.DisplayName, m_userProfile.EmailAddress, m_userProfile.ProfilePictureUrl);
            }
            if (m_signInControl != null)
            {
                m_signInControl.Update(m_userProfile.IsSignedIn, m_userProfile.DisplayName, m_userProfile.EmailAddress, m_userProfile.ProfilePictureUrl);
            }

            // Cookies and the browser session are cleared only for profiles that are not
            // application-owned.
            if (!IsOwnedByApplication())
            {
                ClearAuthCookies();
                EndBrowserSession();
            }

            if (m_callback != null)
            {
                m_callback.OnSignedOut();
            }

            return true;
        }

        public bool UnlockProductFromKey(string key)
        {
            // Key checking belongs to the callback; without one this throws instead of returning
            // false.
            if (m_callback == null)
            {
                throw new InvalidOperationException("Callback is null so we cannot test key");
            }

            if (!m_callback.Unlock(key))
            {
                return false;
            }

            if (m_signInWindow != null)
            {
                // The trial display is refreshed for every accepted key, the extension keyword
                // included.
                m_signInWindow.UpdateTrial(m_userProfile.TrialLength, m_userProfile.TrialDaysLeft, m_userProfile.TrialIsExtended, m_userProfile.TrialDaysLeft <= 0);
            }
            // The comparison ignores case: "Extend" and "EXTEND" both become "extend". That
            // keyword counts as a trial extension and is not stored as the software key.
            if (key.ToLower(CultureInfo.InvariantCulture) == "extend")
            {
                return true;
            }

            // Any other accepted key becomes the profile's key, after which the control reads the
            // registered state again.
            m_userProfile.SoftwareKey = key;

            if (m_signInControl != null)
            {
                m_signInControl.SetRegisteredUser(m_userProfile.IsRegistered);
            }

            return true;
        }

        public void ShowPurchaseHistory()
        {
            if (m_callback != null)
            {
                m_callback.GoPurchaseHistory();
            }
        }

        public void ShowAccountInformation()
        {
            if (m_callback != null)
            {
                m_callback.GoAccount();
            }
        }

        public void GetFeedback()
        {
            if (m_callback != null)
            {
                m_callback.GetFeedback();
            }
        }

        public void BlockAutoStart()
        {
            if (m_callback != null)
            {
                m_callback.BlockAutoStart();
            }
        }

        private void OnProfileWindowClosed(object sender, EventArgs e)
        {
            // Releases the view model and the field so ShowAccountWindow creates a new window next
            // time.
            m_profileWindow.DataContext = null;
            m_profileWindow = null;
        }
    }
}
