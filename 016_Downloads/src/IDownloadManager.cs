/*
 * Contract for tracking downloads by id: starting them from a link, cancelling, retrying,
 * registering and checking whether any still run.
 */
using System;
using System.Threading.Tasks;

namespace Downloads;

public interface IDownloadManager
{
    void CancelAllDownloads();
    void CancelDownload(in Guid downloadId);
    bool AnyDownloadsInProgress();
    void RegisterDownloader(in Guid downloadId, IDownloader downloader);
    Task RetryDownloadAsync(Guid downloadId);
    bool IsDownloadProtocol(string protocol);
    Task DownloadAsync(string protocol);
}
