using System.Net;
using System.Threading.Tasks;

namespace Downloads;

/// <summary>
/// Several of these values overlap in meaning, for example Finished and FinishedDownloading.
/// </summary>
public enum DownloadStatus
{
    FinishedDownloading,
    Canceled,
    Failed,
    Started,
    ProgressChanged,
    Downloading,
    Finished,
    NotModified,
    // An import handed back through the asset mediator has finished; compared against by the notification handler.
    Imported,
    NotNeeded,
    Waiting,
    // The names that the asset-service downloader reports under.
    Starting = Started,
    InProgress = ProgressChanged,
    Success = FinishedDownloading,
    Failure = Failed,
    Cancelled = Canceled,
    // The names the asset mediator reads those reports under.
    RanToCompletion = FinishedDownloading,
    Faulted = Failed,
    // The names the importers hand to ImportFinished.
    Completed = Imported,
    Downloaded = Imported,
    ImportComplete = Imported,
    ImportFailed = Failed,
    // The thumbnail downloader's names: a 304 reply, and a cancel.
    UsedCachedFile = NotModified,
    UserCancelled = Canceled,
}

public interface IDownloader
{
    /// <summary>
    /// Resolves where the downloaded file will be written.
    /// </summary>
    Task<string> InitializeDownloadFileLocationAsync();

    Task<DownloadStatus> DownloadAsync();

    void CancelDownload();

    bool IsDownloading();

    WebHeaderCollection ResponseHeaders();
}
