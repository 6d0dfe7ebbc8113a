using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Import;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using PluginCommon.Utils;
using Xunit;
using Zoom;
using Zoom.Authentication;
using Zoom.DataTypes;
using Zoom.Factories;
using Zoom.Import;
using Zoom.Properties;
using Zoom.ZoomAPI;

namespace UnitTests.Zoom
{
    internal sealed class SignedInAuthenticationManager : IZoomAuthenticationManager
    {
        public Task InitializeAsync() => Task.CompletedTask;
        public bool IsSignedIn() => true;
        public bool IsAuthorizationInProgress() => false;
        public Task<bool> AuthenticateAndSetCredentialsAsync() => Task.FromResult(true);
        public bool PresentSignInWindow() => true;
        public void SignOut() { }
        public Task<string> GetAccessTokenAsync() => Task.FromResult("token-1");
        public void ClearTSCCredentials() { }
        public void KillAuthorizeThread() { }
    }

    internal sealed class RecordingImportListener : IImportListener
    {
        public TaskCompletionSource<(List<string> paths, bool successful, List<string> specs)> Completed { get; } = new();

        public void ImportComplete(IEnumerable<string> filePaths, IEnumerable<string> fileName, bool successful, IEnumerable<string> specs)
            => Completed.TrySetResult((filePaths.ToList(), successful, specs.ToList()));
    }

    public class ZoomPluginTests
    {
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "zoom-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ThePluginHandsItsImportAndOutputModulesToTheFeatureProvider()
        {
            // The editor's folder scan loads Zoom.dll only where WPF runs (its controls are WPF
            // types); here the plug-in is handed to the provider as the scan hands it on.
            var featureProvider = new FeatureProvider { AppContextProvider = new AppContextProvider() };

            featureProvider.AddFeatures(new IFeature[] { new ZoomPlugin() });

            var import = Assert.Single(featureProvider.GetModules<ObsaDexImport>());
            var output = Assert.Single(featureProvider.GetModules<ObsaDexOutput>());
            Assert.Equal("{6E6C4775-267C-4656-A71C-01F7AD07F1FC}", import.PluginId);
            Assert.Same(import.Plugin, output.Plugin);
            Assert.Equal(import.ModuleId, output.ModuleId);
        }

        [Fact]
        public void PreferencesAreSavedToZoomSettingsXmlAndReadBack()
        {
            string folder = NewFolder();
            PreferencesManager.Initialize(folder);
            PreferencesManager.Preferences.DefaultImportType = ImportType.ImportToMediaBin;
            PreferencesManager.Preferences.ShowMissingMediaWarning = false;
            Assert.True(PreferencesManager.Write());

            PreferencesManager.Initialize(folder);
            Assert.True(PreferencesManager.Preferences.ShowMissingMediaWarning);
            PreferencesManager.Read();

            Assert.True(File.Exists(Path.Combine(folder, "ZoomSettings.xml")));
            Assert.Equal(ImportType.ImportToMediaBin, PreferencesManager.Preferences.DefaultImportType);
            Assert.False(PreferencesManager.Preferences.ShowMissingMediaWarning);

            // Clearing restores the warning and keeps the import type, on disk too.
            PreferencesManager.ClearPreferences();
            PreferencesManager.Initialize(folder);
            PreferencesManager.Read();
            Assert.True(PreferencesManager.Preferences.ShowMissingMediaWarning);
            Assert.Equal(ImportType.ImportToMediaBin, PreferencesManager.Preferences.DefaultImportType);
        }

        [Fact]
        public async Task CloudRecordingsAreListedOverThirtyDayWindowsFollowingPageTokens()
        {
            string Page(string token, string status, long id) =>
                "{\"next_page_token\":\"" + token + "\",\"meetings\":[{\"uuid\":\"u" + id + "\",\"id\":" + id +
                ",\"topic\":\"T" + id + "\",\"start_time\":\"2026-01-02T10:00:00Z\",\"recording_files\":[{\"id\":\"f" + id +
                "\",\"file_size\":10,\"recording_start\":\"2026-01-02T10:00:00Z\",\"recording_type\":\"shared_screen_with_speaker_view(CC)\"," +
                "\"file_extension\":\"MP4\",\"file_type\":\"MP4\",\"download_url\":\"http://127.0.0.1/f\",\"status\":\"" + status + "\"}]}]}";
            using var service = new LoopbackZoomService(request =>
            {
                string body = request.QueryString["next_page_token"] == "p2" ? Page("", "completed", 2)
                    : request.QueryString["to"] == DateTime.Today.ToString("yyyy-MM-dd") ? Page("p2", "Completed", 1)
                    : Page("", "processing", 3);
                return (200, Encoding.UTF8.GetBytes(body));
            });
            Settings.Default.ZoomApiUrl = service.BaseUrl;
            var windows = new List<List<MeetingWithRecordings>>();

            await new RecordingsAPI(new SignedInAuthenticationManager(), new RequestHelper())
                .GetMeetingsAsync(SearchDuration.Last60Days, windows.Add, CancellationToken.None);

            string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");
            Assert.Equal(new[]
            {
                $"/v2/users/me/recordings?from={Day(-30)}&to={Day(0)} Bearer token-1",
                $"/v2/users/me/recordings?from={Day(-30)}&to={Day(0)}&next_page_token=p2 Bearer token-1",
                $"/v2/users/me/recordings?from={Day(-60)}&to={Day(-31)} Bearer token-1",
            }, service.Requests);
            // One callback for the first window with both pages; the second window's meeting is
            // still processing, so it is left out and no callback follows.
            var meetings = Assert.Single(windows);
            Assert.Equal(new long[] { 1, 2 }, meetings.Select(m => m.Id));
            var recording = meetings[0].Recordings.Single();
            Assert.Equal(RecordingType.shared_screen_with_speaker_viewCC, recording.RecordingType);
            Assert.Equal("mp4", recording.FileExtension);
        }

        [Fact]
        public async Task AMeetingsRecordingsDownloadThroughTheQueueWithProgressAndAFailureIsReported()
        {
            byte[] video = Enumerable.Range(0, 300000).Select(i => (byte)i).ToArray();
            using var service = new LoopbackZoomService(request =>
                request.Url.AbsolutePath == "/rec/a.mp4" ? (200, video) : (404, new byte[0]));
            string folder = NewFolder();
            var downloader = new Downloader(new DownloadJobFactory(
                new DownloadAPI(new SignedInAuthenticationManager(), new RequestHelper()),
                new CreatedFilesAndDirectories(folder)));
            var import = new ZoomImport(new ZoomPlugin(), null, "zoom", downloader);
            var listener = new RecordingImportListener();
            await import.ImportFilesAsync(listener);
            var progress = new ConcurrentQueue<int>();
            downloader.DownloadingProgress += (sender, percentage) => progress.Enqueue(percentage);
            var started = new TaskCompletionSource<int>();
            downloader.DownloadingStarted += (sender, e) => started.TrySetResult(import.DownloadManager.DownloadsInProgress.Count);

            downloader.QueueForDownloading(new DownloadInformationSet
            {
                GroupId = "g1",
                ImportType = ImportType.ImportToRev,
                DownloadInformations =
                {
                    new DownloadInfomation { FileId = "a", DownloadURL = service.BaseUrl + "/rec/a.mp4", FileNameNoPath = "a.mp4" },
                    new DownloadInfomation { FileId = "b", DownloadURL = service.BaseUrl + "/rec/b.mp4", FileNameNoPath = "b.mp4" },
                }
            });

            var (paths, successful, specs) = await listener.Completed.Task.WaitAsync(TimeSpan.FromSeconds(20));
            Assert.False(successful);
            Assert.Equal(video, File.ReadAllBytes(Assert.Single(paths)));
            Assert.Equal(new[] { "importToRev" }, specs);
            Assert.Equal(1, await started.Task);
            Assert.Equal(100, progress.Last());
            Assert.Empty(import.DownloadManager.DownloadsInProgress);
            Assert.Contains(service.Requests, r => r == "/rec/a.mp4 Bearer token-1");
        }
    }
}
