/*
 * Imports a recording group from ZoomCloud, a disposable local service set up under a temporary
 * folder, and reads the outcome through an import listener that completes a task. The listener
 * must be handed over through ImportFilesAsync before signing in, and the test awaits the
 * listener's task rather than the import call for the result.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework.Plugins.Import;
using Xunit;
using Zoom.DataTypes;

namespace UnitTests.Zoom
{
    /// <summary>
    /// Shares a collection with the other plug-in test classes, so xUnit runs them one after
    /// another, never in parallel.
    /// </summary>
    [Collection("Zoom service")]
    public class ZoomImportTests
    {
        private sealed class RecordingImportListener : IImportListener
        {
            public TaskCompletionSource<(List<string> paths, bool successful, List<string> specs)> Completed { get; } = new();

            /// <summary>
            /// Only the first completion counts, since TrySetResult ignores any later one, and the
            /// file names passed in are not kept.
            /// </summary>
            public void ImportComplete(IEnumerable<string> filePaths, IEnumerable<string> fileName, bool successful, IEnumerable<string> specs)
                => Completed.TrySetResult((filePaths.ToList(), successful, specs.ToList()));
        }

        [Fact]
        public async Task ARecordingThatFailsToDownloadIsLeftOutAndTheImportReportedUnsuccessful()
        {
            using var cloud = new ZoomCloud(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            var listener = new RecordingImportListener();
            await cloud.Import.ImportFilesAsync(listener);
            cloud.Dialog.ImportType = ImportType.ImportToMediaBin;
            await cloud.Dialog.SignInAsync();
            // The "Review" meeting must have exactly one recording group; Single throws otherwise.
            var group = cloud.Dialog.Meetings.Single(m => m.Topic == "Review").RecordingGroups.Single();

            await cloud.ImportAsync(group);

            var (paths, successful, specs) = await listener.Completed.Task;
            Assert.False(successful);
            var path = Assert.Single(paths);
            Assert.Equal(cloud.Files["gallery.mp4"], File.ReadAllBytes(path));
            // Each spec pairs the recording type with the saved path, joined by " | ".
            Assert.Equal(new[] { "shared_screen_with_gallery_view | " + path }, specs);
            // The first file is finished, and the one that failed is back at ready to download.
            Assert.Equal(new[] { DownloadStatus.DownloadFinished, DownloadStatus.ReadyToDownload }, group.RecordingFiles.Select(f => f.DownloadStatus));
        }

        [Fact]
        public async Task ARefusedListingOfRecordingsIsShownAsOfflineNotAsNoMeetings()
        {
            // The listing of recordings is answered with 401.
            using var cloud = new ZoomCloud(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())) { ListingStatus = 401 };
            await cloud.Import.ImportFilesAsync(new RecordingImportListener());

            await cloud.Dialog.SignInAsync();

            Assert.Equal(ResultState.Offline, cloud.Dialog.ResultState);
        }
    }
}
