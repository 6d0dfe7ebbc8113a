/*
 * Downloads one thumbnail from a fixed URI into a uniquely named file in a temp AssetThumbnails
 * directory, sending a stored ETag for a conditional request. The target path is resolved lazily,
 * once per instance, by InitializeDownloadFileLocationAsync or by the first DownloadAsync, and is
 * then reused. DownloadAsync maps the wrapper's outcome to a DownloadStatus, which IsDownloading
 * reads; a 304 response becomes UsedCachedFile.
 */
using Downloads;
using System;
using System.Net;
using System.Threading.Tasks;
using WPFCommonFiles.Storage;
using WPFSharedFiles;
using SharedManagedTypes.Logging;
using IUniqueNameCreator = SharedManagedTypes.IUniqueNameCreator;

namespace WPFCommonFiles.AssetService
{
    public class AssetThumbnailDownloder : IDownloader
    {
        private readonly Uri _downloadUri;
        private readonly string _etag;
        private readonly DateTime? _lastModified;
        private readonly IHttpClientDownloadWrapper _httpClientDownloadWrapper;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IFilenameFromUrlRetriever _filenameFromUrlRetriever;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        private readonly IErrorLogger _errorLogger;

        /// <summary>
        /// Last status set by DownloadAsync; before the first call it holds the enum's default
        /// value.
        /// </summary>
        private DownloadStatus _downloadStatus;
        private string _assetThumbnailTempDirectory;

        /// <summary>
        /// Empty means the target path has not been resolved yet; both public entry points test
        /// this.
        /// </summary>
        private string _downloadedFilePath = string.Empty;

        public AssetThumbnailDownloder(
            Uri downloadUri,
            string etag,
            DateTime? lastModified,
            IHttpClientDownloadWrapper httpClientDownloadWrapper,
            IUniqueNameCreator uniqueNameCreator,
            IFilenameFromUrlRetriever filenameFromUrlRetriever,
            ITempDirectoryStorageManager tempDirectoryStorageManager,
            IErrorLogger errorLogger)
        {
            _downloadUri = downloadUri;
            _etag = etag;
            _lastModified = lastModified;
            _httpClientDownloadWrapper = httpClientDownloadWrapper ?? throw new ArgumentNullException(nameof(httpClientDownloadWrapper));
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _filenameFromUrlRetriever = filenameFromUrlRetriever ?? throw new ArgumentNullException(nameof(filenameFromUrlRetriever));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        public void CancelDownload()
        {
            _httpClientDownloadWrapper.Cancel();
        }

        public async Task<DownloadStatus> DownloadAsync()
        {
            // The path is resolved before the status is set, so an exception there leaves the
            // status unchanged.
            if (string.IsNullOrEmpty(_downloadedFilePath))
            {
                await SetupAssetThumbnailDownloadDirectoryAsync();
            }

            _downloadStatus = DownloadStatus.InProgress;

            // With an ETag the request carries If-None-Match, so the server may answer 304 Not
            // Modified instead of sending the file again.
            if (!string.IsNullOrEmpty(_etag))
            {
                _httpClientDownloadWrapper.AddRequestHeader("If-None-Match", _etag);
            }

            var result = await _httpClientDownloadWrapper.DownloadAsync(_downloadUri, _downloadedFilePath);
            // Cancelled and Failed are decided from the outcome before the status code is looked
            // at; a failure's exception is logged before Failed is returned.
            if (result.Outcome == DownloadOutcome.Cancelled)
                _downloadStatus = DownloadStatus.UserCancelled;
            else if (result.Outcome == DownloadOutcome.Failed)
                _downloadStatus = LogAndGetFailedStatus(result.Error);
            else
            {
                // A successful 304 means the copy matching the ETag is still current, so it is
                // reported as UsedCachedFile rather than Completed.
                if (result.StatusCode == HttpStatusCode.NotModified)
                    _downloadStatus = DownloadStatus.UsedCachedFile;
                else
                    _downloadStatus = DownloadStatus.Completed;
            }

            return _downloadStatus;
        }

        private DownloadStatus LogAndGetFailedStatus(Exception exception)
        {
            _errorLogger.LogException(exception);
            return DownloadStatus.Failed;
        }

        /// <summary>
        /// Lets a caller get the target path before downloading; repeated calls return the same
        /// path.
        /// </summary>
        public async Task<string> InitializeDownloadFileLocationAsync()
        {
            if (string.IsNullOrEmpty(_downloadedFilePath))
            {
                await SetupAssetThumbnailDownloadDirectoryAsync();
            }

            return _downloadedFilePath;
        }

        /// <summary>
        /// The temp directory is created at most once per instance; the file name comes from the
        /// URI's Content-Disposition lookup and is then passed through GetUniqueFileName inside
        /// that directory.
        /// </summary>
        private async Task SetupAssetThumbnailDownloadDirectoryAsync()
        {
            if (string.IsNullOrEmpty(_assetThumbnailTempDirectory))
            {
                
                _assetThumbnailTempDirectory = _tempDirectoryStorageManager.CreateDirectory(NeverTranslateNS.NeverTranslateClass.NeverTranslate("AssetThumbnails"), true);
            }


            var fileName = await _filenameFromUrlRetriever.GetFilenameWithContentDispositionAsync(_downloadUri);
            var fullFileName = System.IO.Path.Combine(_assetThumbnailTempDirectory, fileName);
            fullFileName = _uniqueNameCreator.GetUniqueFileName(fullFileName);

            _downloadedFilePath = fullFileName;
        }

        public bool IsDownloading()
        {
            // Both InProgress and Waiting count as an active download.
            return (_downloadStatus == DownloadStatus.InProgress) || (_downloadStatus == DownloadStatus.Waiting);
        }

        public WebHeaderCollection ResponseHeaders()
        {
            return _httpClientDownloadWrapper.ResponseHeaders();
        }
    }
}
