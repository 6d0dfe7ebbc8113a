/*
 * Wraps an updater for the application. It points the updater at a server chosen by the current
 * server environment and follows later environment changes. It checks for updates for the running
 * major version, downloads into the temp folder, and relays the updater's completion and error
 * events as its own. A downloaded result can be queued with QueueUpdateOnExit and is installed
 * when the application-exit event is published, unless CancelUpdateOnExit clears it first.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Prism.Events;
using SystemInterface.IO;
using TorroTro;
using WPFCommonFiles.Events;

namespace WPFCommonFiles.CamtasiaHome
{
    public class CamtasiaUpdateService : ICamtasiaUpdateService
    {
        readonly IUpdater _updater;
        readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Null means nothing is installed on exit, and each call to QueueUpdateOnExit replaces the
        /// previous result.
        /// </summary>
        DownloadResult _queuedUpdate;

        public event EventHandler<DownloadCompletedArgs> DownloadCompleted;

        public event EventHandler<DownloadErrorArgs> DownloadError;

        public CamtasiaUpdateService(WPFCommonFiles.EnvironmentTargeting.IServerEnvironmentManager serverEnvironmentManager, IEventAggregator eventAggregator, IUpdater updater)
        {
            if (serverEnvironmentManager == null)
            {
                throw new ArgumentNullException(nameof(serverEnvironmentManager));
            }

            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            // Subscribed in the constructor so that the queued update, if any, is installed
            // whenever ApplicationExitEvent is published.
            _eventAggregator.GetEvent<ApplicationExitEvent>().Subscribe(InstallUpdateOnExit);

            _updater = updater ?? throw new ArgumentNullException(nameof(updater));
            _updater.DownloadCompleted += OnDownloadCompleted;
            _updater.DownloadError += OnDownloadError;

            serverEnvironmentManager.ServerEnvironmentChanged += (sender, args) => SetUpdaterEnvironment(args.Server);

            // The lambda above only handles later changes, so the current environment is applied
            // once here to give the updater a server before any check.
            SetUpdaterEnvironment(serverEnvironmentManager.ServerEnvironment);
        }

        void OnDownloadCompleted(object sender, DownloadCompletedArgs e)
        {
            // The updater's sender is passed through unchanged, not replaced by this service.
            DownloadCompleted?.Invoke(sender, e);
        }

        void OnDownloadError(object sender, DownloadErrorArgs e)
        {
            DownloadError?.Invoke(sender, e);
        }

        void SetUpdaterEnvironment(InteropDependencies.DevStageLive.ServerEnvironment serverEnvironment)
        {
            switch (serverEnvironment)
            {
                // Any environment other than Stage or Dev uses the default server.
                default:
                    _updater.ServerUri = new Uri(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://updater.example/updates/updates.asmx"));
                    break;
                case InteropDependencies.DevStageLive.ServerEnvironment.Stage:
                    _updater.ServerUri = new Uri(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://updater-stage.example/updates/updates.asmx"));
                    break;
                case InteropDependencies.DevStageLive.ServerEnvironment.Dev:
                    _updater.ServerUri = new Uri(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://updater-dev.example/updates/updates.asmx"));
                    break;
            }
        }

        public Task<UpdateResponse> CheckForUpdatesAsync()
        {
            // If the major version string does not parse, the out value stays 0 and the check is
            // made for version 0.0.0; for example, "21" gives version 21.0.0.
            int.TryParse(ThisAssembly.Version.Major, out int camtasiaVersionMajor);
            var productInfo = new ProductInfo(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Camtasia"), new Version(camtasiaVersionMajor, 0, 0));
            return _updater.CheckForUpdatesAsync(productInfo);
        }

        public void StartDownload(UpdateResponse updateResponse, IProgress<int> progress)
        {
            var downloadOptions = new DownloadOptions(System.IO.Path.GetTempPath());
            _updater.StartDownload(downloadOptions, updateResponse, progress);
        }

        void InstallUpdateOnExit()
        {
            if (_queuedUpdate != null)
            {
                try
                {
                    // Only UnableToInstallUpdateException is swallowed; any other exception from
                    // the install escapes the exit handler.
                    _updater.InstallUpdate(_queuedUpdate);
                }
                catch (UnableToInstallUpdateException)
                {
                    // Best effort
                }
            }
        }

        public void QueueUpdateOnExit(DownloadResult downloadResult)
        {
            _queuedUpdate = downloadResult;
        }

        public void CancelUpdateOnExit()
        {
            _queuedUpdate = null;
        }
    }
}
