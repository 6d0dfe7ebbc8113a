/*
 * Runs AssetServiceDownloader end to end against a LoopbackServer, with PlainHttpDownload doing
 * the transfer and SyncProgress recording each reported status in _reported. A download makes two
 * requests of the server, and each is answered on a background task while DownloadAsync is in
 * flight. A 404 on the first request ends the download with no status reported and no folder made.
 * _folder is a unique temp download root that the downloader creates and Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Downloads;
using SharedManagedTypes;
using SharedManagedTypes.Logging;
using SystemWrapper.IO;
using UnitTests.PresentationApi;
using WPFCommonFiles;
using WPFCommonFiles.AssetService;
using WPFCommonFiles.DownloadAssets;
using Xunit;

namespace UnitTests.WPFCommonFiles
{
    public class AssetServiceDownloaderTests : IDisposable
    {
        /// <summary>
        /// The N-format GUID gives each test instance its own root, and nothing in the test itself
        /// creates the folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "asset-dl-" + Guid.NewGuid().ToString("N"));
        private readonly List<DownloadStatus> _reported = new List<DownloadStatus>();

        public void Dispose()
        {
            // The not-found test leaves no folder behind, so Dispose must tolerate the folder's
            // absence.
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        // Built as AssetServiceDownloaderFactory builds it, but for the transfer: HttpClientDownloadWrapper's
        // progress timer is a WPF DispatcherTimer, which does not run here.
        private AssetServiceDownloader Downloader(AssetDownloadRequestData request) =>
            new AssetServiceDownloader(request, new SyncProgress(p => _reported.Add(p.Status)),
                new UniqueNameCreator(new DirectoryWrap(), new FileWrap()),
                new PlainHttpDownload(),
                new DirectoryWrap(), new ErrorLogger(), new FilenameFromUrlRetriever());

        private sealed class PlainHttpDownload : IHttpClientDownloadWrapper
        {
            public event EventHandler<DownloadProgressEventArgs> DownloadProgressChanged;

            public async Task<DownloadResult> DownloadAsync(Uri downloadUrl, string destination)
            {
                // Every exception, including the HttpRequestException that EnsureSuccessStatusCode
                // throws on a 500, comes back as a Failed result rather than escaping.
                try
                {
                    using var client = new HttpClient();
                    using var response = await client.GetAsync(downloadUrl);
                    response.EnsureSuccessStatusCode();
                    // The body is buffered whole and written in one call, so a failure earlier in
                    // the method writes no file at the destination.
                    await File.WriteAllBytesAsync(destination, await response.Content.ReadAsByteArrayAsync());
                    return DownloadResult.Completed(response.StatusCode);
                }
                catch (Exception e)
                {
                    return DownloadResult.Failed(e);
                }
            }

            public void Cancel() { }
            public System.Net.WebHeaderCollection ResponseHeaders() => new System.Net.WebHeaderCollection();
            public void AddRequestHeader(string header, string value) { }
        }

        /// <summary>
        /// Reports synchronously on the caller's thread, unlike Progress&lt;T&gt;, which posts to a
        /// captured context, so _reported is complete by the time DownloadAsync returns.
        /// </summary>
        private sealed class SyncProgress(Action<DownloadProgress> report) : IProgress<DownloadProgress>
        {
            public void Report(DownloadProgress value) => report(value);
        }

        [Fact]
        public async Task ItemIsDownloadedIntoItsOwnFolderUnderTheRequestedName()
        {
            using var server = new LoopbackServer();
            var id = Guid.NewGuid();
            var request = new AssetDownloadRequestData(id, new Uri(server.BaseUrl + "/media/clip.mp4"), _folder, "my/clip", DownloadSource.ToolPanel);
            Task answers = Task.Run(async () =>
            {
                await server.AnswerAsync(200, "video bytes", "video/mp4");
                await server.AnswerAsync(200, "video bytes", "video/mp4");
            });

            var downloader = Downloader(request);
            DownloadStatus status = await downloader.DownloadAsync();
            await answers;

            // The requested "my/clip" becomes "my_clip", takes .mp4 from the URL and lands in a
            // subfolder named after the request id.
            string expected = Path.Combine(_folder, id.ToString(), "my_clip.mp4");
            Assert.Equal(DownloadStatus.Success, status);
            Assert.Equal("video bytes", File.ReadAllText(expected));
            // Starting comes first and Success last; any statuses reported between them are left
            // unchecked.
            Assert.Equal(DownloadStatus.Starting, _reported[0]);
            Assert.Equal(DownloadStatus.Success, _reported[^1]);
            Assert.False(downloader.IsDownloading());
        }

        [Fact]
        public async Task FailedTransferReportsFailureAndRemovesThePartialFolder()
        {
            using var server = new LoopbackServer();
            var id = Guid.NewGuid();
            var request = new AssetDownloadRequestData(id, new Uri(server.BaseUrl + "/clip.mp4"), _folder, string.Empty, DownloadSource.Protocol);
            Task answers = Task.Run(async () =>
            {
                // The first request succeeds, so the download goes ahead; the 500 then fails the
                // transfer, and the id folder the download had started must be gone afterwards.
                await server.AnswerAsync(200, "x", "video/mp4");
                await server.AnswerAsync(500, "broken", "text/plain");
            });

            DownloadStatus status = await Downloader(request).DownloadAsync();
            await answers;

            Assert.Equal(DownloadStatus.Failure, status);
            Assert.Equal(DownloadStatus.Failure, _reported[^1]);
            Assert.False(Directory.Exists(Path.Combine(_folder, id.ToString())));
        }

        [Fact]
        public async Task ANotFoundAnswerFailsBeforeAnyFolderIsMade()
        {
            using var server = new LoopbackServer();
            var request = new AssetDownloadRequestData(Guid.NewGuid(), new Uri(server.BaseUrl + "/gone.mp4"), _folder, string.Empty, DownloadSource.Protocol);
            // Only one answer is queued, because the 404 must end the download at its first
            // request.
            Task answer = server.AnswerAsync(404, "missing", "text/plain");

            DownloadStatus status = await Downloader(request).DownloadAsync();
            await answer;

            Assert.Equal(DownloadStatus.Failure, status);
            // Not even Starting is reported, and the download root itself was never created.
            Assert.Empty(_reported);
            Assert.False(Directory.Exists(_folder));
        }
    }
}
