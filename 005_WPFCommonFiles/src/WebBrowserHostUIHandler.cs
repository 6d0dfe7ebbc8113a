/*
 * Customises a WPF WebBrowser by acting as its document's IDocHostUIHandler. After each completed
 * load, the handler installs itself on the document, injects scripts according to AllowDragDrop
 * and ScrollbarsSuppressed, adds the browser event handlers and starts following DPI changes. Each
 * navigation applies ScriptErrorsSuppressed, and unload detaches both the handler and the DPI
 * subscription. Because the settings are read in those handlers, a property change takes effect on
 * the next load or navigation, not on the current page. New-window requests are handled here
 * rather than by the browser.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Navigation;
using NeverTranslateNS;
using SHDocVw;
using WPFCommonFiles.Helpers;

namespace WPFCommonFiles
{
    /// <summary>
    /// Carries a target visibility for show-window notifications.
    /// </summary>
    public class ShowWindowEventArgs : EventArgs
    {
        public Visibility NewVisibility { get; }

        public ShowWindowEventArgs(Visibility newVisibility)
        {
            NewVisibility = newVisibility;
        }
    }

    public sealed partial class WebBrowserHostUIHandler : NativeMethods.IDocHostUIHandler
    {
        const string _script = "execScript";
        const string _scriptLang = "JavaScript";

        readonly WebBrowser _browser;

        public WebBrowserHostUIHandler(WebBrowser browser)
        {
            _browser = browser ?? throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("WebBrowser cannot be null."));
            _browser.LoadCompleted += OnLoadCompleted;
            _browser.Navigated += OnNavigated;
            _browser.Unloaded += OnUnloaded;
        }

        private void OnDpiChanged(object sender, DpiChangedEventArgs e)
        {
            // The zoom is a percentage of the visual's horizontal DPI scale; at 144 DPI the scale
            // is 1.5, which gives a factor of 150.
            var dpi = DPIHelper.GetDpiOfVisual(_browser);
            Zoom((int) (dpi.DpiScaleX * 100));
        }

        private void Zoom(int factor)
        {
            var browser = NativeMethods.GetWebBrowser2Interface(_browser);

            try
            {
                var factorObject = (object) factor;
                // Asks the browser to optically zoom the page to the given percentage without
                // prompting; any COM failure is swallowed by the catch below.
                browser.ExecWB(OLECMDID.OLECMDID_OPTICAL_ZOOM, OLECMDEXECOPT.OLECMDEXECOPT_DONTPROMPTUSER, ref factorObject, new IntPtr());
            }
            catch (Exception)
            {
                // E_FAIL, etc. Still better than an invalid browser pointer
            }
        }

        /// <summary>
        /// Static, so subscribers hear it from every handler instance; it is raised with a null
        /// sender when a new-window URL contains #identifier.
        /// </summary>
        public static event EventHandler LaunchPurchaseCamtasia;

        /// <summary>
        /// When false, a script applied on each load cancels dragover on the document body.
        /// </summary>
        public bool AllowDragDrop
        {
            get;
            set;
        }

        public bool IsWebBrowserContextMenuEnabled
        {
            get;
            set;
        }

        public bool ScriptErrorsSuppressed
        {
            get;
            set;
        }

        public bool ScrollbarsSuppressed
        {
            get;
            set;
        }

        static void SetAllowDragDrop(WebBrowser browser, bool allow)
        {
            // Nothing is done when dragging is allowed or the browser has not loaded, because the
            // script needs a document; script failures are ignored.
            if (!allow && browser.IsLoaded)
            {
                try
                {
                    browser.InvokeScript(_script, NeverTranslateClass.NeverTranslate("if ( document != null && document.body != null ) { document.body.ondragover = function() { window.event.returnValue=false; } }"), _scriptLang);
                }
                catch (Exception)
                {
                    // best effort
                }
            }
        }

        static void SetShowScrollbars(WebBrowser browser, bool show)
        {
            if (!show && browser.IsLoaded)
            {
                try
                {
                    // The three scripts set the body's scroll attribute, the body's overflow and
                    // the documentElement's overflow, so scrollbars are hidden whichever element
                    // owns them.
                    browser.InvokeScript(_script, NeverTranslateClass.NeverTranslate("if ( document != null && document.body != null ) { document.body.scroll = 'no' }"), _scriptLang);
                    browser.InvokeScript(_script, NeverTranslateClass.NeverTranslate("if ( document != null && document.body != null ) { document.body.style.overflow = 'hidden' }"), _scriptLang);
                    browser.InvokeScript(_script, NeverTranslateClass.NeverTranslate("if ( document != null ) { document.documentElement.style.overflow = 'hidden' }"), _scriptLang);
                }
                catch (Exception)
                {
                    // best effort
                }
            }
        }

        static void SetDisplayDialogs(WebBrowser browser, bool display)
        {
            // A null document skips the whole step; a non-null document that does not implement
            // IOleServiceProvider makes the cast throw.
            var serviceProvider = (NativeMethods.IOleServiceProvider) browser.Document;

            if (serviceProvider != null)
            {
                var serviceGuid = new Guid("0002DF05-0000-0000-C000-000000000046");
                var iid = typeof (IWebBrowser2).GUID;

                // Queries the document's service provider for an IWebBrowser2 under the service id
                // above; if the result is anything else, nothing changes.
                serviceProvider.QueryService(ref serviceGuid, ref iid, out object result);

                if (result is IWebBrowser2 browser2)
                {
                    // Silent takes the flag as given, and OnNavigated passes it from
                    // ScriptErrorsSuppressed.
                    browser2.Silent = display;
                }
            }
        }

        private static void OnWebBrowserNewWindow(string url, int flags, string targetFrameName, ref object postData, string headers, ref bool processed)
        {
            bool identifier = url.Contains(NeverTranslateClass.NeverTranslate("#identifier"));
            // Setting processed before any check means the browser never opens its own window for
            // any request.
            processed = true;

            if (identifier)
            {
                LaunchPurchaseCamtasia?.Invoke(null, EventArgs.Empty);
                return;
            }

            // Only absolute http, https and mailto URLs are handed to the shell; a relative URL or
            // any other scheme, such as file, is dropped silently.
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url) { UseShellExecute = true });
            }
        }

        void OnLoadCompleted(object sender, NavigationEventArgs e)
        {
            // The document changes with each navigation, so the UI handler and the drag and
            // scrollbar scripts are reapplied after every load.
            var doc = _browser.Document as NativeMethods.ICustomDoc;
            doc?.SetUIHandler(this);
            SetAllowDragDrop(_browser, AllowDragDrop);
            SetShowScrollbars(_browser, !ScrollbarsSuppressed);
            AddWebBrowserEventHandlers(_browser);
            _browser.DpiChanged += OnDpiChanged;
        }

        private void OnWebBrowserBeforeNavigate(string url, int flags, string targetFrameName, ref object postData, string headers, ref bool cancel)
        {
            // Since it's navigating to a new document we no longer need to deal with events on the current doc
            RemoveWebBrowserEventHandlers(_browser);
        }

        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_browser.Document is NativeMethods.ICustomDoc doc)
            {
                doc.SetUIHandler(null);
            }

            _browser.DpiChanged -= OnDpiChanged;
        }

        void OnNavigated(object sender, NavigationEventArgs e)
        {
            SetDisplayDialogs(_browser, ScriptErrorsSuppressed);
        }

        public uint ShowContextMenu(int dwId, NativeMethods.POINT pt, object pcmdtReserved, object pdispReserved)
        {
            // Returning S_OK tells the browser that the host handled the menu, so none appears;
            // S_FALSE lets the browser show its own menu.
            if (!IsWebBrowserContextMenuEnabled)
            {
                return NativeMethods.S_OK;
            }

            return NativeMethods.S_FALSE;
        }

        public uint GetHostInfo(ref NativeMethods.DOCHOSTUIINFO info)
        {
            // These two flags replace whatever flags info already held.
            info.dwFlags = (int) NativeMethods.DOCHOSTUIFLAG.DPI_AWARE |
                           (int) NativeMethods.DOCHOSTUIFLAG.ENABLE_REDIRECT_NOTIFICATION;

            info.dwDoubleClick = (int) NativeMethods.DOCHOSTUIDBLCLICK.DEFAULT;
            return NativeMethods.S_OK;
        }

        public uint ShowUI(int dwId, object activeObject, object commandTarget, object frame, object doc)
        {
            // This method and the others below that return E_NOTIMPL decline the call, and they
            // set any out parameter to null.
            return NativeMethods.E_NOTIMPL;
        }

        public uint HideUI()
        {
            return NativeMethods.E_NOTIMPL;
        }

        public uint UpdateUI()
        {
            return NativeMethods.E_NOTIMPL;
        }

        public uint EnableModeless(bool fEnable)
        {
            return NativeMethods.E_NOTIMPL;
        }

        public uint OnDocWindowActivate(bool fActivate)
        {
            return NativeMethods.E_NOTIMPL;
        }

        public uint OnFrameWindowActivate(bool fActivate)
        {
            return NativeMethods.E_NOTIMPL;
        }

        public uint ResizeBorder(NativeMethods.COMRECT rect, object doc, bool fFrameWindow)
        {
            return NativeMethods.E_NOTIMPL;
        }

        public uint TranslateAccelerator(ref MSG msg, ref Guid group, int nCmdId)
        {
            // S_FALSE lets the browser process every keystroke itself.
            return NativeMethods.S_FALSE;
        }

        public uint GetOptionKeyPath(string[] pbstrKey, int dw)
        {
            return NativeMethods.E_NOTIMPL;
        }

        public uint GetDropTarget(object pDropTarget, out object ppDropTarget)
        {
            ppDropTarget = null;
            return NativeMethods.E_NOTIMPL;
        }

        public uint GetExternal(out object ppDispatch)
        {
            // Scripts reach window.external through the browser's ObjectForScripting, and a null
            // value is returned as it is.
            ppDispatch = _browser.ObjectForScripting;
            return NativeMethods.S_OK;
        }

        public uint TranslateUrl(int dwTranslate, string strUrlIn, out string pstrUrlOut)
        {
            pstrUrlOut = null;
            return NativeMethods.E_NOTIMPL;
        }

        public uint FilterDataObject(System.Runtime.InteropServices.ComTypes.IDataObject pDo, out System.Runtime.InteropServices.ComTypes.IDataObject ppDoRet)
        {
            ppDoRet = null;
            return NativeMethods.E_NOTIMPL;
        }
    }
}
