using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

namespace WPFCommonControls
{
    /// <summary>
    /// Shows a web page in a WebView2 browser and passes on its navigation, new window and mouse
    /// events. A navigation that fails for want of a connection raises
    /// <see cref="OnWebView2NoConnectionError"/>.
    /// </summary>
    public class WebView : Decorator
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source),
            typeof(Uri),
            typeof(WebView),
            new PropertyMetadata(null, OnSourceChanged));

        private readonly WebView2 _webView2 = new WebView2();

        public WebView()
        {
            Child = _webView2;
            _webView2.NavigationStarting += (sender, e) => NavigationStarting?.Invoke(this, e);
            _webView2.NavigationCompleted += OnNavigationCompleted;
            _webView2.CoreWebView2InitializationCompleted += OnCoreWebView2InitializationCompleted;
            _webView2.MouseEnter += (sender, e) => MouseEnterWebContent?.Invoke(this, e);
            _webView2.MouseLeave += (sender, e) => MouseLeaveWebContent?.Invoke(this, e);
        }

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        /// <summary>
        /// Raised when the page asks for a new window (a link with a target, window.open).
        /// </summary>
        public event EventHandler<CoreWebView2NewWindowRequestedEventArgs> NewWindowRequested;

        public event MouseEventHandler MouseEnterWebContent;

        public event MouseEventHandler MouseLeaveWebContent;

        /// <summary>
        /// Raised when a navigation fails because the host can't be reached, or when the browser
        /// can't be started.
        /// </summary>
        public event EventHandler OnWebView2NoConnectionError;

        /// <summary>
        /// The address shown.
        /// </summary>
        public Uri Source
        {
            get => (Uri)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        private static void OnSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var webView = (WebView)sender;
            if (e.NewValue is Uri source)
            {
                webView._webView2.Source = source;
            }
        }

        private void OnCoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess)
            {
                OnWebView2NoConnectionError?.Invoke(this, EventArgs.Empty);
                return;
            }

            _webView2.CoreWebView2.NewWindowRequested += (s, args) => NewWindowRequested?.Invoke(this, args);
        }

        private void OnNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            NavigationCompleted?.Invoke(this, e);

            if (!e.IsSuccess && IsConnectionError(e.WebErrorStatus))
            {
                OnWebView2NoConnectionError?.Invoke(this, EventArgs.Empty);
            }
        }

        private static bool IsConnectionError(CoreWebView2WebErrorStatus status)
        {
            switch (status)
            {
                case CoreWebView2WebErrorStatus.Disconnected:
                case CoreWebView2WebErrorStatus.CannotConnect:
                case CoreWebView2WebErrorStatus.HostNameNotResolved:
                case CoreWebView2WebErrorStatus.ConnectionAborted:
                case CoreWebView2WebErrorStatus.ConnectionReset:
                case CoreWebView2WebErrorStatus.ServerUnreachable:
                case CoreWebView2WebErrorStatus.Timeout:
                    return true;
                default:
                    return false;
            }
        }
    }
}
