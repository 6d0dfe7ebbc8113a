/*
 * Code-behind for the sign-in dialog, which hosts a web browser and a set of view states held in a
 * SignInViewModel taken from the DataContext. Hosts push sign-in and trial data in through Update
 * and UpdateTrial, and learn the sign-in result through the ClientAuthorizationResponse callback,
 * which runs when the browser navigates to the redirect host. The SignInWindowCommands routed
 * commands drive navigation: back prefers browser history and otherwise falls back to the view
 * model's prior view state. A one-second timer, started in the constructor and stopped while
 * closing, makes WPF re-run the commands' CanExecute handlers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Identity.Product.Logging;
using Identity.Product.UI.ViewModel;using Identity.Product.UI.Resources;using WPFCommonControls.Converters;
using Microsoft.Expression.Interactivity.Core;

namespace Identity.Product.UI.Windows
{
    /// <summary>
    /// Interaction logic for SignInWindow.xaml
    /// </summary>
    public partial class SignInWindow
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SignInWindow"/> class.
        /// </summary>
        public SignInWindow()
        {
            InitializeComponent();
            // Must run here, before the window is shown, because WPF rejects changes to
            // AllowsTransparency once the window is visible.
            FixWebBrowserInTransparentWindow();
            // Starts the one-second timer here, and the timer is stopped in Window_OnClosing.
            StartCommandBindingRefreshTimer();
            var tts = Identity.Product.UI.Resources.Resources.TemporaryTestString;
            var bac = new BooleanAndConverter();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The empty-string defaults let a signed-out caller pass only the two flags; the profile
        /// view model gets the same sign-in flag as the window's view model.
        /// </summary>
        public void Update(bool signedin, bool trialExpired, string displayName = "", string email = "", string pictureUrl = "")
        {
            ViewModel.SignedIn = signedin;
            ViewModel.PurchaseVm.TrialExpired = trialExpired;
            ViewModel.ProfileVm.Update(signedin, displayName, email, pictureUrl);
        }

        /// <summary>
        /// Copies the trial figures into the purchase view model, for example a 30-day trial with 5
        /// days left gives TrialLength 30 and DaysRemaining 5.
        /// </summary>
        public void UpdateTrial(int trialLength, int trialDaysLeft, bool trialIsExtended, bool trialExpired)
        {
            ViewModel.PurchaseVm.TrialLength = trialLength;
            ViewModel.PurchaseVm.DaysRemaining = trialDaysLeft;
            ViewModel.PurchaseVm.IsExtendedTrial = trialIsExtended;
            ViewModel.PurchaseVm.TrialExpired = trialExpired;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Plain delegate field rather than an event; when it is null, a successful redirect still
        /// closes the dialog but nobody receives the query string.
        /// </summary>
        public Action<string> ClientAuthorizationResponse = null;

        #endregion

        #region Private Event Handlers

        #region UI Event Handlers

        private void SignInBrowser_OnNavigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            // Does nothing before a DataContext is set or once the user is signed in.
            if (ViewModel == null || ViewModel.SignedIn)
                return;

            // Re-evaluates command availability right away, because the browser's back history may
            // be about to change.
            CommandManager.InvalidateRequerySuggested();
            // Switches to the no-connection view but lets the navigation itself continue.
            if (!Helpers.HaveInternetConnection(false))
            {
                ViewModel.CurrentViewState = "NoConnectionViewState";
                return;
            }

            // GetLeftPart(UriPartial.Path) drops the query and fragment, so the log never holds
            // the authorization data carried in the query.
            Log.Info(String.Format("SignInBrowser navigating to {0}", e.Uri.GetLeftPart(UriPartial.Path)));
            // Only the host is compared; the path and scheme of the redirect may be anything.
            if (e.Uri.Host == new Uri("http://www.signin-redirect.example/").Host)
            {
                if (ClientAuthorizationResponse != null)
                {
                    // The query string is passed with its leading '?'.
                    ClientAuthorizationResponse(e.Uri.Query);
                }
                // Setting DialogResult requires the window to have been opened with ShowDialog,
                // otherwise WPF throws.
                DialogResult = true;
                Close();
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void Window_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is only valid while the left button is down, so other buttons are ignored.
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }

        private void Window_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stopping the timer here ends the per-second requery ticks once the window closes.
            StopCommandBindingRefreshTimer();
            CommandBindings.Clear();
        }
        #endregion

        #region Command Event Handlers

        private void BackCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // handle back for any content - currently only used for webbrowsers
            // since they have nearly flawless forward/time travel behavior inherently
            var webBrowser = e.Parameter as WebBrowser;
            // Browser history wins over the view-state history when both are available.
            if (webBrowser != null
                && webBrowser.CanGoBack)
            {
                webBrowser.GoBack();
                return;
            }
            // handle prior "view" for custom "views"
            if (SignInWindowCommands.PriorViewCommand.CanExecute(null))
            {
                SignInWindowCommands.PriorViewCommand.Execute(null);
            }
        }

        private void CanExecuteBackCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // handle back for any content - currently only used for webbrowsers
            // since they have nearly flawless forward/time travel behavior inherently
            var webBrowser = e.Parameter as WebBrowser;
            // Mirrors BackCommandExecute case by case; when neither case applies, the event stays
            // unhandled so CanExecute remains false and routing continues.
            if (webBrowser != null
                && webBrowser.CanGoBack)
            {
                e.CanExecute = true;
                e.Handled = true;
                return;
            }

            // handle prior "view" for custom "views"
            if (SignInWindowCommands.PriorViewCommand.CanExecute(null))
            {
                e.CanExecute = true;
                e.Handled = true;
            }
        }

        private void CancelCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void CloseCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void CancelEnterKeyCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // handle back (in the UI) for to avoid blink
            if (SignInWindowCommands.BackCommand.CanExecute(null))
            {
                SignInWindowCommands.BackCommand.Execute(null);
            }
            else
            {
                // With no earlier view to return to, the dialog ends with a positive result rather
                // than a cancel.
                DialogResult = true;
                if (SignInWindowCommands.CloseCommand.CanExecute(null))
                {
                    SignInWindowCommands.CloseCommand.Execute(null);
                }
            }
        }

        private void InternalAnchorCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The cast throws for a non-string parameter; a null or unknown anchor matches no case
            // and is ignored.
            var anchor = (string)e.Parameter;
            switch (anchor)
            {
                case "#BuyCommand":
                    if (ViewModel.ProductVm.BuyCommand.CanExecute(null))
                    {
                        ViewModel.ProductVm.BuyCommand.Execute(null);
                    }
                    break;

                case "#EnterKeyCommand":
                    ViewModel.CurrentViewState = "EnterKeyViewState";
                    break;

                case "#SurveyCommand":
                    if (ViewModel.SurveyCommand.CanExecute(null))
                    {
                        ViewModel.SurveyCommand.Execute(null);
                    }
                    break;
            }
        }

        private void PriorViewCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Restores the view recorded as prior; CanExecutePriorViewCommand allows this only
            // when that state is non-empty.
            ViewModel.CurrentViewState = ViewModel.PriorViewState;
        }

        private void CanExecutePriorViewCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(ViewModel.PriorViewState))
            {
                e.CanExecute = true;
                e.Handled = true;
            }
        }

        private void CanAlwaysExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enables every command it is attached to unconditionally and stops further routing.
            e.CanExecute = true;
            e.Handled = true;
        }

        #endregion

        #endregion

        #region Private Properties

        private SignInViewModel ViewModel
        {
            // Yields null before a DataContext is set and throws InvalidCastException if it holds
            // any other type.
            get { return ((SignInViewModel)DataContext); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// There is a problem with the web browser control not seeing any UI (including UI events) when the owning window
        /// is transparent. See http://connect.microsoft.com/VisualStudio/feedback/details/405833/wpf-windows-hosting-a-ie-webbrowser-control-becomes-visible-only-upon-interacting-with-the-control
        /// for more details. This workaround suggested by the submitter of the aforementioned WPF issue is required by this application.
        /// </summary>
        private void FixWebBrowserInTransparentWindow()
        {
            AllowsTransparency = false;
            var windowInteropHelper = new WindowInteropHelper(this);
            // The handle is read but not stored or used afterwards.
            var windowHandle = windowInteropHelper.Handle;
        }

        void StartCommandBindingRefreshTimer()
        {
            _commandBindingRefreshTimer = new DispatcherTimer();
            _commandBindingRefreshTimer.Tick += OnCommandBindingRefreshTimer_Tick;
            _commandBindingRefreshTimer.Interval = new TimeSpan(0, 0, 1);
            _commandBindingRefreshTimer.Start();
        }

        void StopCommandBindingRefreshTimer()
        {
            _commandBindingRefreshTimer.Stop();
            _commandBindingRefreshTimer = null;
        }

        /// <summary>
        /// Static, so the timer's tick delegate holds no reference to the window; each tick makes
        /// WPF re-run every CanExecute handler, including the one reading WebBrowser.CanGoBack,
        /// which has no change notification.
        /// </summary>
        static void OnCommandBindingRefreshTimer_Tick(object sender, EventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }

        #endregion

        private DispatcherTimer _commandBindingRefreshTimer;

        // diagnostics

        private void LogVisualStateGroupChanged(object sender, VisualStateChangedEventArgs args)
        {
            // A missing old or new state is written as "{null}".
            Log.Info(String.Format("--- CurrentStateChanged: {0} --> {1} ---", 
                args.OldState == null ? "{null}" : args.OldState.Name, 
                args.NewState == null ? "{null}" : args.NewState.Name));
        }
    }
}
