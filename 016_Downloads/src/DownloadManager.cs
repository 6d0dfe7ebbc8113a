/*
 * Keeps a table of downloaders keyed by id and routes links to launchers. DownloadAsync picks the
 * first launcher whose scheme matches the link, asks it for the URL and a downloader, registers
 * that downloader under a fresh id, then runs it. Cancel, retry and the in-progress check all go
 * through the same table. Entries are never removed, so a finished downloader can still be retried
 * by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Downloads;

public class DownloadManager : IDownloadManager
{
    private Dictionary<Guid, IDownloader> _downloads = [];
    private readonly IEnumerable<IDownloadLauncher> _downloadLaunchers;

    /// <summary>
    /// With no launchers, IsDownloadProtocol is always false and DownloadAsync does nothing.
    /// </summary>
    public DownloadManager() : this(Enumerable.Empty<IDownloadLauncher>())
    {
    }

    /// <summary>
    /// The launchers turn a download link into a downloader; the first whose scheme matches a link
    /// handles it.
    /// </summary>
    public DownloadManager(IEnumerable<IDownloadLauncher> downloadLaunchers)
    {
        _downloadLaunchers = downloadLaunchers ?? throw new ArgumentNullException(nameof(downloadLaunchers));
    }

    public bool IsDownloadProtocol(string protocol) => _downloadLaunchers.Any(l => l.IsProtocolSchemeMatching(protocol));

    /// <summary>
    /// Starts the download that a link names under a new id; a link that no launcher takes is ignored.
    /// </summary>
    public async Task DownloadAsync(string protocol)
    {
        IDownloadLauncher launcher = _downloadLaunchers.FirstOrDefault(l => l.IsProtocolSchemeMatching(protocol));
        if (launcher == null)
        {
            return;
        }
        string downloadUrl = await launcher.GetUrlFromProtocol(protocol);
        Guid downloadId = Guid.NewGuid();
        IDownloader downloader = launcher.GetNewDownloader(downloadId, downloadUrl);
        // Registered before the download starts, so CancelDownload and AnyDownloadsInProgress can
        // reach it while it runs.
        RegisterDownloader(downloadId, downloader);
        await downloader.DownloadAsync();
    }

    public void CancelAllDownloads()
    {
        foreach (IDownloader downloadManager in _downloads.Values)
        {
            downloadManager.CancelDownload();
        }
    }

    public void CancelDownload(in Guid downloadId)
    {
        if (_downloads.TryGetValue(downloadId, out IDownloader downloadManager))
        {
            downloadManager.CancelDownload();
        }
    }

    public async Task RetryDownloadAsync(Guid downloadId)
    {
        // Retry reruns the same downloader object; an unknown id is ignored.
        if (_downloads.TryGetValue(downloadId, out IDownloader downloadManager))
        {
            await downloadManager.DownloadAsync();
        }
    }

    public bool AnyDownloadsInProgress() => _downloads.Any(d => d.Value.IsDownloading());

    /// <summary>
    /// A second registration under an existing id replaces the earlier downloader.
    /// </summary>
    public void RegisterDownloader(in Guid downloadId, IDownloader downloader) =>
       _downloads[downloadId] = downloader;

    #region IDownloadManager
    void IDownloadManager.CancelDownload(in Guid downloadId) =>
        CancelDownload(in downloadId);

    void IDownloadManager.RegisterDownloader(in Guid downloadId, IDownloader downloader) =>
                RegisterDownloader(in downloadId, downloader);

    #endregion IDownloadManager
}
