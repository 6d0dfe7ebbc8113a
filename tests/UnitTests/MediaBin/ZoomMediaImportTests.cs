/*
 * Runs the Zoom media import through the editor's composition container, with the bin importer,
 * bin gate, timeline tabs and bridge launcher replaced by recording objects. Each test gets its
 * own temp folder, and XDG_DOCUMENTS_DIR points at a Documents folder inside it, so meeting
 * folders land there; Dispose restores the old value. One test drives sign-in, listing and
 * download through ZoomCloud. The others call ImportComplete directly with files from Recordings
 * and check where they end up: moved into the bin and timeline, or handed to the bridge as a
 * screen and speaker pair.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Editor;
using InteropDependencies;
using UnitTests.Timeline;
using UnitTests.Zoom;
using WPFCamtasia.Initialization;
using WPFCamtasia.MediaBin;
using WPFCommonFiles.Bridge;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.MediaBin;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.TimelineViewModel;
using Xunit;
using Zoom.DataTypes;
using Zoom.ViewModel;

namespace UnitTests.MediaBin
{
    /// <summary>
    /// Tests in one collection are not run in parallel with each other, which the process-wide
    /// environment variable set below requires.
    /// </summary>
    [Collection("Zoom service")]
    public class ZoomMediaImportTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Kept so Dispose can restore it; null if it was unset, in which case restoring removes
        /// the variable again.
        /// </summary>
        private readonly string _oldDocuments = Environment.GetEnvironmentVariable("XDG_DOCUMENTS_DIR");
        private readonly EditorEngine _engine;
        private readonly Recorder<IMediaBinGate> _bin;
        private readonly Recorder<IBridgeLauncher> _bridge;
        private readonly ZoomMediaImporter _importer;
        private readonly ObjectId _mixerId;

        public ZoomMediaImportTests()
        {
            // Set before the engine and container are built, so the meeting folders checked below
            // are created under this test's folder.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory.CreateDirectory(Path.Combine(_folder, "Documents")).FullName);
            _engine = new EditorEngine(_folder);
            var container = EditorComposition.CreateContainer(_engine.Gates);

            // The bin's importer (its file dialog carries WPF types): it adds what it can import to the
            // engine's bin and returns those; the timeline call the stand-in lacks is recorded.
            var (importer, importerRecorder) = Recorder<IMediaImporter>.Create();
            importerRecorder.Answer("ImportFiles", a =>
            {
                // Only files whose extension is exactly .mp4 are accepted, which is how chat.txt
                // gets refused in the partial-import test.
                var files = ((IEnumerable<string>)a[0]).Where(f => Path.GetExtension(f) == ".mp4").ToArray();
                _engine.MediaBin.AddMediaToBin(files);
                // The returned subset is what later reaches the timeline placement call, as the
                // partial-import test shows.
                return files;
            });
            container.RegisterInstance(importer);
            IMediaBinGate bin;
            (bin, _bin) = Recorder<IMediaBinGate>.Create();
            container.RegisterInstance(bin);
            // The host reports this id as its mixer, and the placement call must receive the same
            // id.
            _mixerId = new ObjectId(7);
            var (host, hostRecorder) = Recorder<IMediaHost>.Create();
            hostRecorder.Answer("get_MixerId", _ => _mixerId);
            var (tabs, tabsRecorder) = Recorder<ITimelineTabContainerViewModel>.Create();
            // The tabs report this host as the active one, which the importer uses for placement.
            tabsRecorder.Answer("get_ActiveMediaHost", _ => host);
            container.RegisterInstance(tabs);
            IBridgeLauncher bridge;
            (bridge, _bridge) = Recorder<IBridgeLauncher>.Create();
            container.RegisterInstance(bridge);

            // Resolved last, so it picks up every instance registered above.
            _importer = container.Resolve<ZoomMediaImporter>();
        }

        public void Dispose() => Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", _oldDocuments);

        private List<string> Recordings(params string[] names)
        {
            // Files are written outside Documents so their move into the meeting folder can be
            // seen; each file holds its own name as content.
            var download = Directory.CreateDirectory(Path.Combine(_folder, "download")).FullName;
            return names.Select(name =>
            {
                var path = Path.Combine(download, name);
                File.WriteAllText(path, name);
                return path;
            }).ToList();
        }

        [Fact]
        public async Task AMeetingSignedInListedAndDownloadedThroughTheZoomImportReachesTheBridgeAsItsScreenAndSpeakerPair()
        {
            using var cloud = new ZoomCloud(Path.Combine(_folder, "Recordings"));
            await cloud.Import.ImportFilesAsync(_importer);
            var dialog = cloud.Dialog;
            // Sends the meeting to the bridge rather than the bin, which is why the bin stays
            // empty below.
            dialog.ImportType = ImportType.ImportToRev;
            // Sixty days gives the two 30-day windows seen in the requests below.
            dialog.SearchDuration = SearchDuration.Last60Days;
            var downloads = new List<DownloadViewModel>();
            // Items are collected as they are added, since the in-progress list is emptied once a
            // download completes.
            dialog.DownloadsInProgress.CollectionChanged += (sender, e) => downloads.AddRange(e.NewItems?.Cast<DownloadViewModel>() ?? Enumerable.Empty<DownloadViewModel>());

            // The sign-in lists the meetings over 30-day windows, following the page token, with its token.
            await dialog.SignInAsync();
            // Dates use the yyyy-MM-dd form and are counted back from today; the second window
            // ends the day before the first begins, so the windows do not overlap.
            string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");
            Assert.Equal(new[]
            {
                $"/v2/users/me/recordings?from={Day(-30)}&to={Day(0)} Bearer access-code-1",
                $"/v2/users/me/recordings?from={Day(-30)}&to={Day(0)}&next_page_token=p2 Bearer access-code-1",
                $"/v2/users/me/recordings?from={Day(-60)}&to={Day(-31)} Bearer access-code-1",
            }, cloud.Requests);
            // The older window's meeting is still processing: left out.
            Assert.Equal(new[] { "Weekly", "Review" }, dialog.Meetings.Select(m => m.Topic));
            // Imports the single recording group of the first meeting.
            await cloud.ImportAsync(dialog.Meetings[0].RecordingGroups.Single());

            Assert.Contains("/rec/screen.mp4 Bearer access-code-1", cloud.Requests);
            // Exactly one download ran, and it finished at 100.
            Assert.Equal(100, Assert.Single(downloads).Progress);
            Assert.Empty(dialog.DownloadsInProgress);
            var launch = _bridge.ArgsOf("LaunchForMultiFiles");
            // launch[1] is the screen file and launch[2] the speaker file, checked by content
            // against what the cloud served.
            Assert.Equal(cloud.Files["screen.mp4"], File.ReadAllBytes((string)launch[1]));
            Assert.Equal(cloud.Files["speaker.mp4"], File.ReadAllBytes((string)launch[2]));
            Assert.Empty(_engine.MediaBin.Sources);
        }

        [Fact]
        public void AZoomMeetingIsMovedIntoItsOwnFolderAddedToTheBinAndPlacedOnNewTracksOfTheActiveTimeline()
        {
            var recordings = Recordings("speaker.mp4", "screen.mp4");

            // true with no specs: the meeting goes to the bin and timeline, not to the bridge.
            _importer.ImportComplete(recordings, recordings.Select(Path.GetFileName), true, Array.Empty<string>());

            // The downloaded files are moved, not copied.
            Assert.All(recordings, r => Assert.False(File.Exists(r)));
            var added = _engine.MediaBin.Sources;
            Assert.Equal(new[] { "speaker.mp4", "screen.mp4" }, added.Select(Path.GetFileName));
            Assert.All(added, a => Assert.True(File.Exists(a)));
            // Each meeting gets its own folder inside Zoom Meetings under Documents, hence the two
            // directory steps up from a file.
            Assert.Equal(Path.Combine(_folder, "Documents", "Camtasia", "Zoom Meetings"), Path.GetDirectoryName(Path.GetDirectoryName(added[0])));
            var placed = _bin.ArgsOf("AddMediaToTimelineOnNewTracks");
            Assert.Equal(_mixerId, placed[0]);
            // The timeline gets exactly the list the bin accepted, in the same order.
            Assert.Equal(added, (List<string>)placed[1]);
            Assert.Contains("MediaBin/ZoomImportSuccess", _engine.AnalyticsGate.Tracked);
        }

        [Fact]
        public void AMeetingWithAFileTheBinRefusesIsTrackedAsAPartialImport()
        {
            var recordings = Recordings("speaker.mp4", "chat.txt");

            _importer.ImportComplete(recordings, recordings.Select(Path.GetFileName), true, Array.Empty<string>());

            // chat.txt is dropped by the importer, so only speaker.mp4 is placed.
            Assert.Equal(new[] { "speaker.mp4" }, ((List<string>)_bin.ArgsOf("AddMediaToTimelineOnNewTracks")[1]).Select(Path.GetFileName));
            // Any refused file turns the tracked event into a partial success.
            Assert.Contains("MediaBin/ZoomImportPartialSuccess", _engine.AnalyticsGate.Tracked);
            Assert.DoesNotContain("MediaBin/ZoomImportSuccess", _engine.AnalyticsGate.Tracked);
        }

        [Fact]
        public void AMeetingForTheBridgeGoesThereAsAScreenAndSpeakerPairAndNotIntoTheBin()
        {
            var recordings = Recordings("a.mp4", "b.mp4", "c.mp4");
            // The first entry marks the import for the bridge; each other entry pairs a view type
            // with a path, matched to the downloaded files by file name ignoring folder and case,
            // so zoom/B.MP4 finds b.mp4.
            var specs = new[] { "importToRev", "active_speaker | zoom/B.MP4", "shared_screen | zoom/a.mp4", "shared_screen_with_gallery_view | c.mp4" };

            _importer.ImportComplete(recordings, recordings.Select(Path.GetFileName), true, specs);

            Assert.Empty(_engine.MediaBin.Sources);
            // The shared-screen file comes at launch[1] and the active-speaker file at launch[2];
            // the gallery-view file c.mp4 is in neither.
            var launch = _bridge.ArgsOf("LaunchForMultiFiles");
            Assert.Equal(new[] { "a.mp4", "b.mp4" }, new[] { (string)launch[1], (string)launch[2] }.Select(Path.GetFileName));
            // The multi-file launch is used instead of the single-file one.
            Assert.DoesNotContain(_bridge.Calls, c => c.Name == "Launch");
        }
    }
}
