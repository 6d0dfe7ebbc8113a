/*
 * Builds an update service over recorded collaborators and a given IUpdater, records every state
 * it announces, then drives a check, a download, an install queued for exit and the exit event
 * itself. One updater offers a fixed newer version and completes the download inside
 * StartDownload. The other reads a JSON listing from a temporary file, so a listed file that
 * cannot be fetched and a listing that offers an older version can both be tried. The state list
 * is read by index, so the order of announcements is part of what is checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Prism.Events;
using SharedManagedTypes.Logging;
using SystemInterface.IO;
using TorroTro;
using UnitTests.Recorder;
using WPFCommonFiles.Events;
using WPFCommonFiles.Updater;
using WPFCommonFiles.Updater.States;
using WPFSharedFiles.DeploymentTool;
using Xunit;
using IServerEnvironmentManager = WPFCommonFiles.EnvironmentTargeting.IServerEnvironmentManager;

namespace UnitTests.WPFCommonFiles
{
    /// <summary>
    /// The editor's update check, download and install on exit, through CamtasiaUpdateService and
    /// its states, against the update server stand-in or a server that completes a download.
    /// </summary>
    public class UpdaterTests
    {
        private readonly EventAggregator _eventAggregator = new EventAggregator();
        /// <summary>
        /// Every state the service announces, oldest first, across all calls within one test.
        /// </summary>
        private readonly List<IUpdaterState> _states = new List<IUpdaterState>();

        private CamtasiaUpdateService Start(IUpdater updater)
        {
            // Automatic checks are turned on; the deployment-switch provider is a proxy with no
            // answers.
            var config = new UpdaterConfig(CallRecorder.Create<IDeploymentSwitchProvider>().Proxy) { EnableAutomaticUpdateCheck = true };
            var service = new CamtasiaUpdateService(CallRecorder.Create<IServerEnvironmentManager>().Proxy, CallRecorder.Create<IDirectory>().Proxy,
                _eventAggregator, new ErrorLogger(), updater, config, CallRecorder.Create<IUpdaterAnalyticsTracker>().Proxy, new global::WPFCommonFiles.CamtasiaVersionProvider());
            // Subscribed before Initialize so that states announced from Initialize onwards are
            // counted; the indices in the tests rely on this order.
            service.UpdaterStateChanged += (sender, e) => _states.Add(e.UpdaterState);
            service.Initialize();
            return service;
        }

        [Fact]
        public async Task ANewerVersionIsDownloadedQueuedAndInstalledOnExit()
        {
            var server = new CompletingServer();
            var service = Start(server);

            await service.CheckForUpdatesAsync();

            // The first two states come before the download, so index 2 is the download state.
            var downloading = Assert.IsType<DownloadingUpdaterState>(_states[2]);
            Assert.Equal(100, downloading.Progress);
            var ready = Assert.IsType<ReadyToInstallUpdaterState>(_states[3]);
            Assert.Equal(new Version(2023, 0, 0), ready.UpdateVersion);
            // The same DownloadResult object flows from the updater's completed event into the
            // ready state.
            Assert.Same(server.Downloaded, ready.DownloadResult);

            service.QueueUpdateOnExit(ready.DownloadResult);
            // Queuing the install announces the installing state at once, well before the exit.
            Assert.IsType<InstallingUpdateState>(_states[4]);
            // The install runs only when the exit event is published; this publish is what calls
            // InstallUpdate.
            _eventAggregator.GetEvent<ApplicationExitEvent>().Publish();
            Assert.Same(server.Downloaded, server.Installed);
        }

        [Fact]
        public async Task ACancelledInstallIsNotRunOnExit()
        {
            var server = new CompletingServer();
            var service = Start(server);
            await service.CheckForUpdatesAsync();
            service.QueueUpdateOnExit(server.Downloaded);

            service.CancelUpdateOnExit();
            _eventAggregator.GetEvent<ApplicationExitEvent>().Publish();

            // Cancelling goes back to the ready-to-install state, and the exit publish afterwards
            // installs nothing.
            Assert.IsType<ReadyToInstallUpdaterState>(_states[^1]);
            Assert.Null(server.Installed);
        }

        [Fact]
        public async Task AFailedDownloadOrAnOlderVersionReturnsToIdle()
        {
            var listing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Version 2023.0.1 is listed with a file name that does not exist, so the download is
            // expected to fail.
            File.WriteAllText(listing, "[{\"Product\":\"Camtasia\",\"Version\":\"2023.0.1\",\"Ring\":\"Release\",\"File\":\"missing.exe\"}]");
            var service = Start(new UpdateServerUpdater { UpdatesFile = listing });

            await service.CheckForUpdatesAsync();
            Assert.IsType<DownloadingUpdaterState>(_states[2]);
            // A failed download falls straight back to idle, with no ready state in between.
            Assert.IsType<IdleUpdaterState>(_states[3]);

            File.WriteAllText(listing, "[{\"Product\":\"Camtasia\",\"Version\":\"2022.1.1\",\"Ring\":\"Release\",\"File\":\"missing.exe\"}]");
            // With the older 2022.1.1 listed, this second check is expected to go Checking then
            // Idle with no download stage.
            await service.CheckForUpdatesAsync();
            Assert.IsType<CheckingUpdaterState>(_states[4]);
            Assert.IsType<IdleUpdaterState>(_states[5]);
            // Six in all: four up to the end of the first check, two from the second.
            Assert.Equal(6, _states.Count);
        }

        /// <summary>
        /// Offers 2023.0.0 and completes its download at once.
        /// </summary>
        private sealed class CompletingServer : IUpdater
        {
            /// <summary>
            /// One result object, so Assert.Same can follow it through the service to
            /// InstallUpdate.
            /// </summary>
            public DownloadResult Downloaded { get; } = new DownloadResult();

            public DownloadResult Installed { get; private set; }

            public Uri ServerUri { get; set; }

            public event EventHandler<DownloadCompletedArgs> DownloadCompleted;

            public event EventHandler<DownloadErrorArgs> DownloadError;

            /// <summary>
            /// Whatever product is asked about, it offers 2023.0.0.
            /// </summary>
            public Task<UpdateResponse> CheckForUpdatesAsync(ProductInfo productInfo) =>
                Task.FromResult(new UpdateResponse { Version = new Version(2023, 0, 0) });

            public void StartDownload(DownloadOptions downloadOptions, UpdateResponse updateResponse, IProgress<int> progress)
            {
                // Reported before the completed event, which is why the download state the test
                // reads already holds 100.
                progress.Report(100);
                DownloadCompleted?.Invoke(this, new DownloadCompletedArgs(Downloaded));
            }

            /// <summary>
            /// Keeps the result so the tests can see whether, and with what, the install ran; null
            /// means it never ran.
            /// </summary>
            public void InstallUpdate(DownloadResult downloadResult) => Installed = downloadResult;
        }
    }
}
