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
    // The names that the asset-service downloader reports under.
    Starting = Started,
    InProgress = ProgressChanged,
    Success = FinishedDownloading,
    Failure = Failed,
    Cancelled = Canceled,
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
