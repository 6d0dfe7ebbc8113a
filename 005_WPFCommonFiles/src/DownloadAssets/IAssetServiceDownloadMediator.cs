/*
 * The link between download handling and the asset store. Callers push progress through
 * OnDownloadProgress and import outcomes through ImportFinished. Listeners subscribe to lifecycle
 * events: started, progress changed, finished, failed, canceled and imported. Further events
 * report device frames, library assets, templates and packages as they are downloaded. Separate
 * calls and events carry requests to locate downloaded content or to show the downloads list.
 */
using System;
using EventArgs = System.EventArgs;
using GuidEventArgs = WPFCommonFiles.DownloadAssets.GuidEventArgs;

// ReSharper disable CheckNamespace

namespace WPFCommonFiles.DownloadAssets;

/// <summary>
/// The interface for the mediator between the Downloads and the Asset Store.
/// </summary>
public interface IAssetServiceDownloadMediator
{
    event EventHandler<AssetStoreDownloadBaseEventArgs> AssetDownloadFinished;
    event EventHandler<AssetServiceDownloadStartedEventArgs> AssetDownloadStarted;
    event EventHandler<AssetStoreDownloadBaseEventArgs> AssetDownloadFailed;
    event EventHandler<AssetStoreDownloadProgressChangedEventArgs> AssetDownloadProgressChanged;
    event EventHandler<AssetStoreDownloadBaseEventArgs> AssetDownloadCanceled;
    event EventHandler<AssetStoreDownloadImportFinishedEventArgs> AssetDownloadImported;
    event EventHandler<LocateLibraryEventArgs> LocateLibraryRequested;
    event EventHandler<LocateToolEventArgs> LocateToolRequested;
    event EventHandler<GuidEventArgs> LocateTemplateRequested;
    /// <summary>
    /// Declared as a plain EventHandler, so it carries no payload. Locating a template, by
    /// contrast, carries a GuidEventArgs.
    /// </summary>
    event EventHandler LocatePackageRequested;
    event EventHandler<EventArgs> ShowDownloadsListRequested;
    event EventHandler<AssetStoreDownloadBaseEventArgs> DeviceFrameDownloaded;
    event EventHandler<AssetStoreDownloadBaseEventArgs> LibraryAssetDownloaded;
    event EventHandler<AssetStoreDownloadBaseEventArgs> TemplateDownloaded;
    event EventHandler<AssetStoreDownloadBaseEventArgs> PackageDownloaded;
    void OnDownloadProgress(Downloads.DownloadProgress progress);
    /// <summary>
    /// The Guid is passed as an in parameter, by read-only reference, so the method cannot reassign
    /// the caller's value.
    /// </summary>
    void ImportFinished(in Guid downloadId, Downloads.DownloadStatus status, string fileName);
    void LocateDownloadedContent(DownloadedAssetViewModel downloadedAssetViewModel);
    void ShowDownloadsList();
}
