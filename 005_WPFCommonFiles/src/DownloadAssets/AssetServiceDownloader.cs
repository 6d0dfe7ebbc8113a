/*
 * Downloads one asset from a URL into a new per-asset folder and reports each stage through an
 * IProgress<DownloadProgress>. SetupAssetDownloadDirectoryAsync works out the target path once and
 * caches it in _downloadedFilePath. It runs either through InitializeDownloadFileLocationAsync or
 * at the start of DownloadAsync. DownloadAsync listens to the HTTP wrapper's progress event only
 * while the transfer runs, maps the wrapper's outcome to a DownloadStatus, and deletes the folder
 * on failure. _downloadStatus is shared by DownloadAsync, the progress handler and IsDownloading.
 */
using Downloads;
using System;
using NeverTranslateNS;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using SystemInterface.IO;
using WPFCommonFiles.AssetService;
using WPFSharedFiles;
using SharedManagedTypes.Logging;
using IUniqueNameCreator = SharedManagedTypes.IUniqueNameCreator;

namespace WPFCommonFiles.DownloadAssets
{
    public class AssetServiceDownloader : IDownloader
    {
        /// <summary>
        /// Limit on the saved file's name without its extension; longer names are cut in
        /// SetupAssetDownloadDirectoryAsync.
        /// </summary>
        private const int _downloadFileNameMaxLength = 100;
        private readonly AssetDownloadRequestData _assetDownloadRequestData;
        private readonly IProgress<DownloadProgress> _progress;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IHttpClientDownloadWrapper _httpClientDownloadWrapper;
        private readonly IDirectory _directory;
        private readonly IErrorLogger _errorLogger;
        private readonly IFilenameFromUrlRetriever _filenameFromUrlRetriever;
        /// <summary>
        /// Empty means no path has been worked out yet; CleanupIncompleteDownload resets it to
        /// empty so the next call builds a fresh folder.
        /// </summary>
        private string _downloadedFilePath = string.Empty;
        private DownloadStatus _downloadStatus;

        public AssetServiceDownloader(AssetDownloadRequestData assetDownloadRequestData, 
            IProgress<DownloadProgress> progress, 
            IUniqueNameCreator uniqueNameCreator,
            IHttpClientDownloadWrapper httpClientDownloadWrapper,
            IDirectory directory,
            IErrorLogger errorLogger,
            IFilenameFromUrlRetriever filenameFromUrlRetriever)
        {
            _assetDownloadRequestData = assetDownloadRequestData ?? throw new ArgumentNullException(nameof(assetDownloadRequestData));
            _progress = progress ?? throw new ArgumentNullException(nameof(progress));
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _httpClientDownloadWrapper = httpClientDownloadWrapper ?? throw new ArgumentNullException(nameof(httpClientDownloadWrapper));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _filenameFromUrlRetriever = filenameFromUrlRetriever ?? throw new ArgumentNullException(nameof(filenameFromUrlRetriever));
        }
        /// <summary>
        /// Builds the folder and path only on the first call and returns the cached path after
        /// that; unlike DownloadAsync, setup exceptions propagate to the caller here.
        /// </summary>
        public async Task<string> InitializeDownloadFileLocationAsync()
        {
            if (string.IsNullOrEmpty(_downloadedFilePath))
            {
                await SetupAssetDownloadDirectoryAsync();
            }

            return _downloadedFilePath;
        }
        public void CancelDownload()
        {
            _httpClientDownloadWrapper.Cancel();
        }
        
        /// <summary>
        /// Deletes the whole folder that holds the file, recursively; that folder is the unique one
        /// made by setup. Errors are swallowed, and the path is cleared either way.
        /// </summary>
        private void CleanupIncompleteDownload()
        {
            try
            {
                var directory = Path.GetDirectoryName(_downloadedFilePath);
                if (_directory.Exists(directory))
                {
                    _directory.Delete(directory, true);
                }
            }
            catch
            {
                // ignored because it doesn't matter if it fails
            }

            _downloadedFilePath = string.Empty;
        }

        public async Task<DownloadStatus> DownloadAsync()
        {
            if (string.IsNullOrEmpty(_downloadedFilePath))
            {
                // A setup failure is logged and cleaned up, and Failure is returned without
                // sending any progress report.
                try
                {
                    await SetupAssetDownloadDirectoryAsync();
                }
                catch (Exception exception)
                {
                    _errorLogger.LogException(exception);
                    CleanupIncompleteDownload();
                    return DownloadStatus.Failure;
                }
            }

            var downloadFilePath = _downloadedFilePath;

            _downloadStatus = DownloadStatus.Starting;
            // The Starting report carries only the file name, while the later reports carry the
            // full path.
            _progress?.Report(new DownloadProgress(DownloadStatus.Starting, _assetDownloadRequestData.Id, Path.GetFileName(downloadFilePath), _assetDownloadRequestData.Source));
            // The handler is attached before the await so early progress events are seen, and
            // removed afterwards so a reused wrapper stops reporting for this asset.
            _httpClientDownloadWrapper.DownloadProgressChanged += OnDownloadProgressChanged;
            var downloadResult = await _httpClientDownloadWrapper.DownloadAsync(_assetDownloadRequestData.DownloadUrl, downloadFilePath);
            _httpClientDownloadWrapper.DownloadProgressChanged -= OnDownloadProgressChanged;

            // Only Failure removes the folder; Cancelled and any unlisted outcome leave it and its
            // partial file on disk.
            switch (downloadResult.Outcome)
            {
                case DownloadOutcome.Success:
                    _downloadStatus = DownloadStatus.Success;
                    _progress.Report(new DownloadProgress(DownloadStatus.Success, _assetDownloadRequestData.Id, _downloadedFilePath, _assetDownloadRequestData.Source));
                    break;
                case DownloadOutcome.Failure:
                    _errorLogger.LogException(downloadResult.Error);
                    _downloadStatus = DownloadStatus.Failure;
                    _progress.Report(new DownloadProgress(DownloadStatus.Failure, _assetDownloadRequestData.Id, _downloadedFilePath, _assetDownloadRequestData.Source));
                    // Cleanup runs after the report so that the report still carries the path
                    // before it is cleared.
                    CleanupIncompleteDownload();
                    break;
                case DownloadOutcome.Cancelled:
                default:
                    _downloadStatus = DownloadStatus.Cancelled;
                    _progress.Report(new DownloadProgress(DownloadStatus.Cancelled, _assetDownloadRequestData.Id, _downloadedFilePath, _assetDownloadRequestData.Source));
                    break;
            }

            return _downloadStatus;
        }

        private string ReplaceInvalidFilenameCharacters(string filename)
        {
            // Splits on every invalid character and joins with an underscore, so each one becomes
            // a single "_": "a:b?" gives "a_b_".
            return string.Join(NeverTranslateClass.NeverTranslate("_"), filename.Split(Path.GetInvalidFileNameChars()));
        }

        private async Task SetupAssetDownloadDirectoryAsync()
        {
            var filenameFromUrlRetrieverResult = await _filenameFromUrlRetriever.GetFilenameWithContentDispositionAsync(_assetDownloadRequestData.DownloadUrl);

            // A requested name replaces the server's name but keeps the server's extension, e.g.
            // requested "report" with "data.pdf" gives "report.pdf".
            if (!string.IsNullOrEmpty(_assetDownloadRequestData.RequestedFilename))
            {
                filenameFromUrlRetrieverResult = Path.ChangeExtension(
                    ReplaceInvalidFilenameCharacters(_assetDownloadRequestData.RequestedFilename), Path.GetExtension(filenameFromUrlRetrieverResult));
            }

            // The folder sits under DownloadDirectory/Id and is made unique, so repeat downloads
            // of the same Id do not share a folder.
            var uniqueDownloadFolder = _uniqueNameCreator.GetUniqueDirectory(
                Path.Combine(_assetDownloadRequestData.DownloadDirectory, _assetDownloadRequestData.Id.ToString()), null);

            _directory.CreateDirectory(uniqueDownloadFolder);

            // Only the name without its extension is measured: a 120-character name with ".zip"
            // becomes its first 100 characters plus ".zip".
            var desiredFilename = Path.GetFileNameWithoutExtension(filenameFromUrlRetrieverResult);

            if (desiredFilename.Length > _downloadFileNameMaxLength)
            {
                filenameFromUrlRetrieverResult = desiredFilename.Substring(0, _downloadFileNameMaxLength) + Path.GetExtension(filenameFromUrlRetrieverResult);
            }

            // Also made unique within the folder before it is cached.
            _downloadedFilePath = _uniqueNameCreator.GetUniqueFileName(Path.Combine(uniqueDownloadFolder, filenameFromUrlRetrieverResult));
        }

        /// <summary>
        /// The first event moves Starting to InProgress, which IsDownloading counts as active.
        /// Reports use the Downloading status, and the byte counts are null when the event args are
        /// null.
        /// </summary>
        private void OnDownloadProgressChanged(object sender, DownloadProgressEventArgs downloadProgressChangedEventArgs)
        {
            if (_downloadStatus == DownloadStatus.Starting)
            {
                _downloadStatus = DownloadStatus.InProgress;
            }

            _progress.Report(new DownloadProgress(DownloadStatus.Downloading, _assetDownloadRequestData.Id,
                _downloadedFilePath, _assetDownloadRequestData.Source,
                downloadProgressChangedEventArgs?.BytesReceived,
                downloadProgressChangedEventArgs?.TotalBytesToReceive));
        }
        /// <summary>
        /// True only from the Starting report until DownloadAsync sets the final outcome.
        /// </summary>
        public bool IsDownloading()
        {
            return _downloadStatus == DownloadStatus.Starting ||
                _downloadStatus == DownloadStatus.InProgress;
        }

        /// <summary>
        /// Passes straight through to the wrapper's headers.
        /// </summary>
        public WebHeaderCollection ResponseHeaders() => _httpClientDownloadWrapper.ResponseHeaders();
    }
}
