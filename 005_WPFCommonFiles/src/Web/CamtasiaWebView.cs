using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using NeverTranslateNS;
using Prism.Events;

namespace WPFCommonFiles.Web
{
    /// <summary>
    /// Shows <see cref="Source"/> in a WebView2 browser. The page's script reaches
    /// <see cref="ObjectForScripting"/> as <c>chrome.webview.hostObjects.external</c>. The window
    /// that hosts the view hears through <see cref="IWebViewEventListener"/> when the connection
    /// fails, the page is not found or the page asks to close; new-window requests (the page's
    /// title and the new address, which opens in the user's browser) and the page's web messages
    /// are published through <see cref="EventAggregator"/>.
    /// </summary>
    public class CamtasiaWebView : Decorator
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(Uri), typeof(CamtasiaWebView), new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty ObjectForScriptingProperty = DependencyProperty.Register(
            nameof(ObjectForScripting), typeof(object), typeof(CamtasiaWebView), new PropertyMetadata(null, OnObjectForScriptingChanged));

        public static readonly DependencyProperty EventAggregatorProperty = DependencyProperty.Register(
            nameof(EventAggregator), typeof(IEventAggregator), typeof(CamtasiaWebView));

        private static readonly string ScriptingObjectName = "external".NeverTranslate();

        private readonly WebView2 _webView2 = new WebView2();

        public CamtasiaWebView()
        {
            Child = _webView2;
            _webView2.CoreWebView2InitializationCompleted += OnCoreWebView2InitializationCompleted;
            _webView2.NavigationCompleted += OnNavigationCompleted;
        }

        public Uri Source
        {
            get => (Uri)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public object ObjectForScripting
        {
            get => GetValue(ObjectForScriptingProperty);
            set => SetValue(ObjectForScriptingProperty, value);
        }

        public IEventAggregator EventAggregator
        {
            get => (IEventAggregator)GetValue(EventAggregatorProperty);
            set => SetValue(EventAggregatorProperty, value);
        }

        private IWebViewEventListener Listener => Window.GetWindow(this) as IWebViewEventListener;

        private static void OnSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is Uri source)
            {
                ((CamtasiaWebView)sender).Navigate(source);
            }
        }

        private static void OnObjectForScriptingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((CamtasiaWebView)sender).AddObjectForScripting();
        }

        /// <summary>
        /// The browser is started first, so the scripting object is in place before the page loads.
        /// </summary>
        private async void Navigate(Uri source)
        {
            try
            {
                await _webView2.EnsureCoreWebView2Async();
            }
            catch (Exception)
            {
                // No browser runtime, or it could not start: the page can't be shown.
                Listener?.ConnectionFailed();
                return;
            }

            _webView2.Source = source;
        }

        private void AddObjectForScripting()
        {
            var coreWebView2 = _webView2.CoreWebView2;
            if (coreWebView2 == null)
            {
                return;
            }

            coreWebView2.RemoveHostObjectFromScript(ScriptingObjectName);
            if (ObjectForScripting != null)
            {
                coreWebView2.AddHostObjectToScript(ScriptingObjectName, ObjectForScripting);
            }
        }

        private void OnCoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess)
            {
                return;
            }

            var coreWebView2 = _webView2.CoreWebView2;
            coreWebView2.NewWindowRequested += OnNewWindowRequested;
            coreWebView2.WindowCloseRequested += (s, args) => Listener?.WindowCloseRequested();
            coreWebView2.WebMessageReceived += (s, args) =>
                EventAggregator?.GetEvent<WebViewWebMessageReceived>().Publish(args.TryGetWebMessageAsString());
            AddObjectForScripting();
        }

        /// <summary>
        /// No second browser window opens: web addresses go to the user's browser.
        /// </summary>
        private void OnNewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            e.Handled = true;
            EventAggregator?.GetEvent<WebViewNewWindowRequested>().Publish((_webView2.CoreWebView2.DocumentTitle, e.Uri));

            if (Uri.TryCreate(e.Uri, UriKind.Absolute, out var uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto))
            {
                Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
            }
        }

        private void OnNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (e.HttpStatusCode == 404)
            {
                Listener?.ContentNotFound();
            }
            else if (!e.IsSuccess && e.HttpStatusCode == 0 && e.WebErrorStatus != CoreWebView2WebErrorStatus.OperationCanceled)
            {
                Listener?.ConnectionFailed();
            }
        }
    }
}
