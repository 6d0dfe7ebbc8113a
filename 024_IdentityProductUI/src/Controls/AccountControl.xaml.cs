using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Identity.Product.UI.ViewModel;
using Microsoft.Web.WebView2.Core;

namespace Identity.Product.UI.Controls
{
    /// <inheritdoc cref="System.Windows.Controls.UserControl" />
    /// <summary>
    /// Interaction logic for AccountControl.xaml
    /// </summary>
    public sealed partial class AccountControl
    {
        /// <summary>
        /// simple normal dependency property
        /// </summary>
        public static readonly DependencyProperty CanSignInProperty = DependencyProperty.Register(
            nameof(CanSignIn),
            typeof(bool),
            typeof(AccountControl),
            new PropertyMetadata(true));

        /// <summary>
        /// Defaults to true through the property metadata.
        /// </summary>
        public bool CanSignIn
        {
            get { return (bool)GetValue(CanSignInProperty); }
            set { SetValue(CanSignInProperty, value); }
        }


        /// <summary>
        /// convenience property that valids we're on the main dispatcher thread to avoid exception
        /// VERY IMPORTANT not to use this.DataContext directly
        /// </summary>
        private ProfileViewModel _viewModel => Dispatcher.CheckAccess() ?
                                             (ProfileViewModel)DataContext :
                                             (ProfileViewModel)Dispatcher.Invoke(() => DataContext);
        public AccountControl()
        {
            InitializeComponent();
            // The web view events are wired here rather than in XAML; each handler reaches the
            // view model through _viewModel, so DataContext must be a ProfileViewModel.
            WebViewDisplay.NavigationStarting += WebViewDisplay_NavigationStarting;
            WebViewDisplay.NavigationCompleted += WebViewDisplay_NavigationCompleted;
            WebViewDisplay.NewWindowRequested += WebViewDisplay_NewWindowRequested;
            WebViewDisplay.MouseEnterWebContent += Content_MouseEnter;
            WebViewDisplay.MouseLeaveWebContent += Content_MouseLeave;
        }

        /// <summary>
        /// Focus goes to the first visible of Sign Out, Sign In, then Help, so keyboard users
        /// always land on an action.
        /// </summary>
        private void AccountControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            if(SignOutButton.Visibility == Visibility.Visible)
                SignOutButton.Focus();
            else if (SignInButton.Visibility == Visibility.Visible)
                SignInButton.Focus();
            else
                AccountHelpButton.Focus();
        }

        private void WebViewDisplay_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // Keep the popup open while the web view is loading
            _viewModel.KeepPopupOpen = true;

            // Links using this scheme are redirects back into the app; the web view cannot load
            // them itself.
            const string redirectSchemeName = "tscredirect";
            // new Uri throws on a relative or malformed address.
            var uri = new Uri(e.Uri);

            if (uri.Scheme == redirectSchemeName)
            {
                // This is a redirect back to the app - cancel the navigation!
                e.Cancel = true;

                // Let the view model handle the redirect target instead of navigating to it.
                _viewModel?.LaunchRedirect(uri.Host);
            }
        }
        private void WebViewDisplay_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            _viewModel.KeepPopupOpen = false;            
        }

        /// <summary>
        /// The popup is closed without checking what the new window is.
        /// </summary>
        private void WebViewDisplay_NewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            // Mouse must have been released if a new window request is coming in
            _viewModel.IsPopupOpen = false;
        }

        private void Content_MouseEnter(object sender, MouseEventArgs e)
        {
            // The mouse is over the web content, so let the content keep the popup open.
            _viewModel.KeepPopupOpen = true;
        }

        private void Content_MouseLeave(object sender, MouseEventArgs e)
        {
            _viewModel.KeepPopupOpen = false;
        }

        /// <summary>
        /// With no connection the subscription message is hidden and the local license details are
        /// shown instead.
        /// </summary>
        private void WebViewDisplay_OnWebView2NoConnectionError(object sender, EventArgs e)
        {
            _viewModel.HasSubscriptionMessageToShow = false;
            _viewModel.ShowLicenseInfo = true;
        }
    }
}
