/*
 * Tests a download manager that keys downloaders by id, and a parser for download links. A
 * counting downloader records each call, so the asserted counts show which registered downloader
 * each manager call reached. Its Busy flag alone decides whether it reports a download in
 * progress.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Downloads;
using Downloads.Protocol;
using Xunit;

namespace UnitTests.Downloads
{
    public class DownloadManagerTests
    {
        /// <summary>
        /// Counts calls and does no work. DownloadAsync always reports Finished, and CancelDownload
        /// leaves Busy as it was.
        /// </summary>
        private sealed class CountingDownloader : IDownloader
        {
            public int Downloads, Cancels;
            public bool Busy;
            public Task<string> InitializeDownloadFileLocationAsync() => Task.FromResult("file");
            public Task<DownloadStatus> DownloadAsync() { Downloads++; return Task.FromResult(DownloadStatus.Finished); }
            public void CancelDownload() => Cancels++;
            public bool IsDownloading() => Busy;
            public WebHeaderCollection ResponseHeaders() => new WebHeaderCollection();
        }

        [Fact]
        public async Task RegisteredDownloaderIsCancelledAndRetriedByItsId()
        {
            var manager = new DownloadManager();
            var id = Guid.NewGuid();
            var first = new CountingDownloader();
            var second = new CountingDownloader { Busy = true };
            manager.RegisterDownloader(id, first);
            manager.RegisterDownloader(Guid.NewGuid(), second);

            manager.CancelDownload(id);
            await manager.RetryDownloadAsync(id);
            // An id that was never registered is ignored: nothing throws and no counter moves.
            await manager.RetryDownloadAsync(Guid.NewGuid());
            manager.CancelAllDownloads();

            // One cancel by id plus one from CancelAllDownloads gives 2; the retry added a
            // download but no cancel.
            Assert.Equal(2, first.Cancels);
            Assert.Equal(1, first.Downloads);
            Assert.Equal(1, second.Cancels);
            // True because the second downloader still reports Busy after its cancel, so the
            // manager asks its downloaders rather than remembering cancels.
            Assert.True(manager.AnyDownloadsInProgress());
        }

        [Fact]
        public void ProtocolLinkIsParsedAndAMalformedOneIsRefused()
        {
            var values = DownloadProtocolParser.Parse("app://download?asset=12&type=theme");

            Assert.Equal("12", values["asset"]);
            Assert.Equal("theme", values["type"]);
            // The scheme comparison ignores case, so "APP" matches "app".
            Assert.True(DownloadProtocolParser.IsProtocolForScheme("APP://download", "app"));
            Assert.False(DownloadProtocolParser.IsProtocolForScheme("not a link", "app"));
            Assert.Throws<InvalidProtocolException>(() => DownloadProtocolParser.Parse("not a link"));
        }
    }
}
