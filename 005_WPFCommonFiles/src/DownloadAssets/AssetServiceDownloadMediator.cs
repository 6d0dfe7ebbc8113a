using System;
using System.Linq;
using System.IO;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.AssetService;
using InteropDependencies;
using WPFElementsRes;

namespace WPFCommonFiles.DownloadAssets
{
    /// <summary>
    /// Turns download progress reports into typed events and routes requests to show where finished
    /// assets landed; listeners subscribe to the events, and this class keeps no download state.
    /// </summary>
    public class AssetServiceDownloadMediator : IAssetServiceDownloadMediator
    {
        private readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;

        public AssetServiceDownloadMediator(ISupportedFileExtensionChecker supportedFileExtensionChecker)
        {
            _supportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
        }

        #region Events

        /// <summary>
        /// Triggered when OnDownloadProgress is called with DownloadStatus == RanToCompletion
        /// </summary>
        public event EventHandler<AssetStoreDownloadBaseEventArgs>? AssetDownloadFinished;

        /// <summary>
        /// Triggered when OnDownloadProgress is called with DownloadStatus == Started
        /// </summary>
        public event EventHandler<AssetServiceDownloadStartedEventArgs>? AssetDownloadStarted;

        /// <summary>
        /// Triggered when OnDownloadProgress is called with DownloadStatus == Faulted
        /// </summary>
        public event EventHandler<AssetStoreDownloadBaseEventArgs>? AssetDownloadFailed;

        /// <summary>
        /// Triggered when OnDownloadProgress is called with DownloadStatus == Downloading
        /// </summary>
        public event EventHandler<AssetStoreDownloadProgressChangedEventArgs>? AssetDownloadProgressChanged;

        /// <summary>
        /// Triggered when OnDownloadProgress is called with DownloadStatus == Canceled
        /// </summary>
        public event EventHandler<AssetStoreDownloadBaseEventArgs>? AssetDownloadCanceled;

        /// <summary>
        /// Triggered when ImportFinished is called
        /// </summary>
        public event EventHandler<AssetStoreDownloadImportFinishedEventArgs>? AssetDownloadImported;

        /// <summary>
        /// Triggered when required to locate an library
        /// </summary>
        public event EventHandler<LocateLibraryEventArgs>? LocateLibraryRequested;

        /// <summary>
        /// Triggered when required to locate a tool
        /// </summary>
        public event EventHandler<LocateToolEventArgs>? LocateToolRequested;

        /// <summary>
        /// Triggered when required to locate a template
        /// </summary>
        public event EventHandler<GuidEventArgs>? LocateTemplateRequested;

        /// <summary>
        /// Triggered when required to locate a package
        /// </summary>
        public event EventHandler? LocatePackageRequested;

        /// <summary>
        /// Triggered when required to show the downloads list
        /// </summary>
        public event EventHandler<EventArgs>? ShowDownloadsListRequested;

        /// <summary>
        /// Triggered when we download a device frame
        /// </summary>
        public event EventHandler<AssetStoreDownloadBaseEventArgs>? DeviceFrameDownloaded;

        /// <summary>
        /// Triggered when we download a library
        /// </summary>
        public event EventHandler<AssetStoreDownloadBaseEventArgs>? LibraryAssetDownloaded;

        /// <summary>
        /// Triggered when we download a template
        /// </summary>
        public event EventHandler<AssetStoreDownloadBaseEventArgs>? TemplateDownloaded;

        /// <summary>
        /// Triggered when we download a package
        /// </summary>
        public event EventHandler<AssetStoreDownloadBaseEventArgs>? PackageDownloaded;
        #endregion

        /// <summary>
        /// Must be called to pass the information through to registered listeners
        /// </summary>
        /// <param name="progress">The <see cref="Downloads"/> progress</param>
        public void OnDownloadProgress(Downloads.DownloadProgress progress)
        {
            // Data is positional: index 0 is the download id, 1 the file name, 2 the source, and
            // for Downloading, 3 and 4 are bytes received and total bytes.
            object[] progressData = progress.Data;

            // ElementAtOrDefault yields null when the array is shorter than the index, so a
            // missing slot falls back to an empty Guid, empty name or Unknown source instead of
            // throwing. A slot holding another type still fails the cast.
            Guid downloadId = (Guid)(progressData.ElementAtOrDefault(0) ?? Guid.Empty);
            string fileName = (string)(progressData.ElementAtOrDefault(1) ?? string.Empty);
            DownloadSource downloadSource = (DownloadSource)(progressData.ElementAtOrDefault(2) ?? DownloadSource.Unknown);
            Downloads.DownloadStatus downloadStatus = progress.Status;

            // Statuses without a case, such as Imported, raise nothing here; import results arrive
            // through ImportFinished instead.
            switch (downloadStatus)
            {
                case Downloads.DownloadStatus.Started:
                    var startArgs = new AssetServiceDownloadStartedEventArgs(downloadId, fileName, downloadSource);
                    AssetDownloadStarted?.Invoke(this, startArgs);
                    break;
                case Downloads.DownloadStatus.RanToCompletion:
                    RaiseDownloadFinishedEvent(downloadId, fileName, downloadSource);
                    break;
                case Downloads.DownloadStatus.Faulted:
                    var faultedArgs = new AssetStoreDownloadBaseEventArgs(downloadId, fileName);
                    AssetDownloadFailed?.Invoke(this, faultedArgs);
                    break;
                case Downloads.DownloadStatus.Canceled:
                    var canceledArgs = new AssetStoreDownloadBaseEventArgs(downloadId, fileName);
                    AssetDownloadCanceled?.Invoke(this, canceledArgs);
                    break;
                case Downloads.DownloadStatus.Downloading:
                    // A missing count is reported as 0; with a total of 0 the notification handler
                    // shows 0 percent rather than dividing by zero.
                    long bytesReceived = 0;
                    if (progressData.ElementAtOrDefault(3) != null)
                    {
                        // The slot must hold a boxed long: a boxed int fails this unboxing cast
                        // even though the value would fit.
                        bytesReceived = (long)progressData.ElementAtOrDefault(3)!; 
                    }

                    long totalBytesToBeReceived = 0;
                    if (progressData.ElementAtOrDefault(4) != null)
                    {
                        totalBytesToBeReceived = (long)progressData.ElementAtOrDefault(4)!;
                    }
                    
                    var downloadProgressChangedEventArgs = new AssetStoreDownloadProgressChangedEventArgs(downloadId, fileName, bytesReceived, totalBytesToBeReceived);
                    AssetDownloadProgressChanged?.Invoke(this, downloadProgressChangedEventArgs);
                    break;
            }
        }

        /// <summary>
        /// Notifies that importing a file is finished and calls the Imported event
        /// </summary>
        /// <param name="downloadId">The downloaded file's guid</param>
        /// <param name="status">Final status of the import</param>
        /// <param name="fileName">The file name</param>
        public void ImportFinished(in Guid downloadId, Downloads.DownloadStatus status, string fileName)
        {
            AssetDownloadImported?.Invoke(this, new AssetStoreDownloadImportFinishedEventArgs(downloadId, status, fileName));
        }

        /// <summary>
        /// Locates a downloaded file in the appropriate path
        /// </summary>
        /// <param name="downloadedAssetViewModel">The downloaded asset view model responsible for know where the data should go</param>
        public void LocateDownloadedContent(DownloadedAssetViewModel downloadedAssetViewModel)
        {
            // Checks run in order, so device frames, templates and packages win over the source
            // test; only other types depend on whether the download came through the protocol.
            if (downloadedAssetViewModel.Type == DownloadableAssetTypes.DeviceFrame)
            {
                LocateToolRequested?.Invoke(this, new LocateToolEventArgs(ToolMode.Smarty));
            }
            else if (downloadedAssetViewModel.Type == DownloadableAssetTypes.Template)
            {
                LocateTemplateRequested?.Invoke(this, new GuidEventArgs(downloadedAssetViewModel.Guid));
            }
            else if (downloadedAssetViewModel.Type == DownloadableAssetTypes.Package)
            {
                LocatePackageRequested?.Invoke(this, EventArgs.Empty);
            }
            else if (downloadedAssetViewModel.DownloadSource == DownloadSource.Protocol)
            {
                LocateToolRequested?.Invoke(this, new LocateToolEventArgs(ToolMode.Editor));
                // The tool switch is raised before the library request so the editor is shown
                // before the named download library is located in it.
                LocateLibraryRequested?.Invoke(this, new LocateLibraryEventArgs(WPFElementsRes.Properties.Resources.IDS_Download_Library_Name));
            }
            else
            {
                LocateToolRequested?.Invoke(this, new LocateToolEventArgs(ToolMode.Recorder));
            }
        }

        /// <summary>
        /// Triggered when the downloads list needs to be shown
        /// </summary>
        public void ShowDownloadsList()
        {
            ShowDownloadsListRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Triggers the appropriate download finished event, based on the downloaded item's type.
        /// This orders the downloads as DeviceFrame -> Library -> Template in the following logic:
        /// If a file's extension:
        /// - Is .tscdf -> DeviceFrame
        /// - Is .libzip -> Library
        /// - Is a supported image, video or audio extension -> Library
        /// - Is .camtemplate -> Template
        /// - Is .campackage -> Package
        /// If non of the above is met, or the download source is not PROTOCOL then only the generic
        /// DownloadFinished event is raised.
        /// </summary>
        /// <param name="downloadId">The GUID that represents the download</param>
        /// <param name="downloadFileName">The file name that the download asset refers</param>
        /// <param name="downloadSource">The source where the download came from</param>
        public void RaiseDownloadFinishedEvent(Guid downloadId, string downloadFileName, DownloadSource downloadSource)
        {
            // Type-specific events always fire before the generic AssetDownloadFinished, and they
            // only fire for protocol downloads; every source gets the generic event.
            var eventArgs = new AssetStoreDownloadBaseEventArgs(downloadId, downloadFileName);

            if (downloadSource == DownloadSource.Protocol)
            {
                // The extension is lower-cased, so "Clip.MP4" and "clip.mp4" take the same branch.
                var fileExtension = Path.GetExtension(eventArgs.DownloadFileName).ToLower();

                // This is a substring test of the extension within the literal, not an equality
                // test, so any extension that appears inside "*.tscdf" also matches. Order
                // matters, because the first match wins.
                if ("*.tscdf".Contains(fileExtension))
                {
                    DeviceFrameDownloaded?.Invoke(this, eventArgs);
                }
                else if (".libzip".Contains(fileExtension) || _supportedFileExtensionChecker.GetSupportedImageExtensions().Any(ext => ext.Contains(fileExtension)) ||
                        _supportedFileExtensionChecker.GetSupportedVideoExtensions().Any(ext => ext.Contains(fileExtension)) ||
                        _supportedFileExtensionChecker.GetSupportedAudioExtensions().Any(ext => ext.Contains(fileExtension)))
                {
                    // Library covers .libzip and every extension the checker reports as a
                    // supported image, video or audio type.
                    LibraryAssetDownloaded?.Invoke(this, eventArgs);
                }
                else if (".camtemplate".Contains(fileExtension))
                {
                    TemplateDownloaded?.Invoke(this, eventArgs);
                }
                else if (".campackage".Contains(fileExtension))
                {
                    PackageDownloaded?.Invoke(this, eventArgs);
                }
            }
            AssetDownloadFinished?.Invoke(this, eventArgs);
        }
    }
}
