/*
 * A dialog window for a web-based download page that provides a scripting object and a redirect
 * URL for its content. It closes when the user presses Escape, or when the page calls back through
 * AudiateWebBrowserClose. The dialog is owned by the application's main window, and its target URL
 * is looked up through the URL launcher gate.
 */
using System.Windows;
using System.Windows.Input;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.Bridge;
using WPFCommonFiles.Extensions;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Web;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCommonFiles.Audiate
{
    public partial class AudiateDownloaderDialog : Window, IAudiateWebListener
    {
        private readonly IConnectionStrategy _connectionStrategy;
        private readonly IUrlLauncherGate _urlLauncherGate;
        public AudiateObjectForScripting AudiateObjectForScripting { get; }

        public AudiateDownloaderDialog(IUrlLauncherGate urlLauncherGate)
        {
            // The scripting object is created before InitializeComponent, so it already exists
            // when the XAML is loaded and its bindings are resolved.
            AudiateObjectForScripting = new AudiateObjectForScripting(this);
            _urlLauncherGate = urlLauncherGate ?? throw new System.ArgumentNullException(nameof(urlLauncherGate));
            InitializeComponent();
            _connectionStrategy = new WebRequestConnectionStrategy(NeverTranslate("https://www.examplesoft.example"));
            Owner = Application.Current.MainWindow;

            KeyDown += OnKeyDown;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// The URL is looked up through the gate again on every read; it is not cached.
        /// </summary>
        public string DialogURL => _urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.WeblibraryAudiateDownloadDialogRedirect);

        public void AudiateWebBrowserClose()
        {
            // The close is queued on the UI dispatcher at Background priority instead of running
            // right away. This lets the call come from any thread, and it returns before the
            // window has actually closed.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                Close();
            }), System.Windows.Threading.DispatcherPriority.Background);
        }
    }
}
