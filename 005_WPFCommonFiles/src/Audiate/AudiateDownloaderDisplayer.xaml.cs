/*
 * Shows a modal window whose browser loads a redirect URL from the injected gate, or an offline
 * panel when the connection check fails. The constructor builds the browser handler, the
 * connection check and the owner link, then hooks the key and load events. The choice between
 * browser and offline panel is made only on Loaded. AudiateWebBrowserClose, from the web listener
 * interface, closes the window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.Helpers;

namespace WPFCommonFiles.Audiate
{
    public partial class AudiateDownloaderDisplayer : Window, IAudiateDownloaderDisplayer, IAudiateWebListener
    {
        private readonly WebBrowserHostUIHandler _downloaderBrowserHandler;
        private readonly IConnectionStrategy _connectionStrategy;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private AudiateObjectForScripting _audiateObjectForScripting;

        public AudiateDownloaderDisplayer(IUrlLauncherGate urlLauncherGate)
        {
            // A null gate throws before InitializeComponent runs, so no UI is built.
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            InitializeComponent();

            _downloaderBrowserHandler = new WebBrowserHostUIHandler(DownloaderBrowser)
            {
                AllowDragDrop = false,
                IsWebBrowserContextMenuEnabled = false,
                ScriptErrorsSuppressed = true,
                ScrollbarsSuppressed = true
                };
            _connectionStrategy = new WebRequestConnectionStrategy(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://www.vendor.example"));
            Owner = Application.Current.MainWindow;

            KeyDown += OnKeyDown;
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _audiateObjectForScripting = new AudiateObjectForScripting(this);

            if (_connectionStrategy.IsConnectionAvailable())
            {
                // Attached before Source is set, so the page can reach it once navigation
                // completes.
                DownloaderBrowser.ObjectForScripting = _audiateObjectForScripting;
                var redirectUrl = _urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.Audiate);
                DownloaderBrowser.Source = new Uri(redirectUrl);
            }
            else
            {
                // No source is set on this branch, so the browser never navigates while offline.
                OfflineGrid.Visibility = Visibility.Visible;
                DownloaderBrowser.Visibility = Visibility.Collapsed;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Do not pass go; do not collect $200.
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        public void Display()
        {
            // Blocks the caller until the window closes.
            ShowDialog();
        }

        public void AudiateWebBrowserClose()
        {
            Close();
        }
    }
}
