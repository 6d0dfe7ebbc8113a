/*
 * Code-behind for a sign-in window whose texts and logo come from constructor arguments. Clicking
 * sign-in runs the context's flow: re-authorization when already signed in, a fresh sign-in
 * otherwise. The window is closed with a true result only if the context reports signed in
 * afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using ObsaDex.ExtensibilityFramework.Plugins;
using WPFCommonControls.Utilities;

namespace PluginCommon.UI
{
    public sealed partial class SolvofenSignInDialog
    {
        private readonly ISignInContext<OAuthAuthenticationInfo> _signInContext;
        public SolvofenSignInDialog(ISignInContext<OAuthAuthenticationInfo> singInContext,
            string windowTitle,
            string headerText,
            string bodyText,
            string signInButtonText,
            string cancelButtonText,
            Uri logoUri)
        {
            DwmHelper.EnableDwmManagementOfWindow(this);
            // The context is checked before InitializeComponent, so a null context throws
            // ArgumentException before any controls are built.
            _signInContext = singInContext ?? throw new ArgumentException("signInContext is null");
            InitializeComponent();
            TitleTextBlock.Text = windowTitle;
            HeaderTextBlock.Text = headerText;
            BodyTextBlock.Text = bodyText;
            SignInButton.Content = signInButtonText;
            CloseButton.Content = cancelButtonText;
            // The BitmapImage is created here from logoUri, so a null URI throws during
            // construction.
            Logo.Source = new BitmapImage(logoUri);
        }

        private void SignInClicked(object sender, RoutedEventArgs e)
        {
            if (_signInContext.IsSignedIn())
            {
                _signInContext.ForceReauthorization();
            }
            else
            {
                _signInContext.LaunchSignIn();
            }

            // The state is read again after the flow. If the user is still not signed in,
            // DialogResult stays unset and the window remains open for another try.
            if (_signInContext.IsSignedIn())
            {
                DialogResult = true;
            }
        }
    }
}
