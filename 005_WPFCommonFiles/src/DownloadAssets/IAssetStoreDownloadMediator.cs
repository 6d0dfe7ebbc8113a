/*
 * Contract for a hub between download code and the UI. It exposes lifecycle events for started,
 * progress, finished, failed, canceled and imported downloads, and per-kind events for device
 * frames, library assets, templates and packages. It also raises requests to locate downloaded
 * content or show the downloads list. Callers push progress and import results in through the
 * methods, and subscribers react through the events.
 */
using System;

namespace WPFCommonFiles.DownloadAssets
{
    public interface IAssetStoreDownloadMediator
    {
        event EventHandler<AssetStoreDownloadBaseEventArgs> AssetDownloadFinished;
        event EventHandler<AssetStoreDownloadBaseEventArgs> AssetDownloadStarted;
        event EventHandler<AssetStoreDownloadBaseEventArgs> AssetDownloadFailed;
        event EventHandler<AssetStoreDownloadProgressChangedEventArgs> AssetDownloadProgressChanged;
        event EventHandler<AssetStoreDownloadBaseEventArgs> AssetDownloadCanceled;
        event EventHandler<AssetStoreDownloadImportFinishedEventArgs> AssetDownloadImported;
        event EventHandler<LocateLibraryEventArgs> LocateLibraryRequested;
        event EventHandler<LocateToolEventArgs> LocateToolRequested;
        event EventHandler<GuidEventArgs> LocateTemplateRequested;
        event EventHandler LocatePackageRequested;
        event EventHandler<EventArgs> ShowDownloadsListRequested;
        event EventHandler<AssetStoreDownloadBaseEventArgs> DeviceFrameDownloaded;
        event EventHandler<AssetStoreDownloadBaseEventArgs> LibraryAssetDownloaded;
        event EventHandler<AssetStoreDownloadBaseEventArgs> TemplateDownloaded;
        event EventHandler<AssetStoreDownloadBaseEventArgs> PackageDownloaded;

        void OnDownloadProgress(Downloads.DownloadProgress progress);
        /// <summary>
        /// The download id is passed by read-only reference.
        /// </summary>
        void ImportFinished(in Guid downloadId,
            Downloads.DownloadStatus status,
            string fileName);
        void LocateDownloadedContent(DownloadedAssetViewModel downloadedAssetViewModel);
        void ShowDownloadsList();
    }
}
