/*
 * Turns a remote media URI into a local thumbnail image file. It reads the thumbnail cache,
 * downloads only when the cached entry is missing, gone from disk or expired, grabs a frame from
 * the middle of the downloaded video and caches it with ETag, Last-Modified and max-age expiry.
 * The cached ETag and Last-Modified go to the downloader, and a NotModified status reuses the
 * existing file. A single-permit semaphore lets only one retrieval run at a time per instance,
 * which also keeps cache reads and writes in order. Failed downloads or frame grabs return null
 * and cache nothing.
 */
using SystemInterface.IO;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using ObsaDex.Luma;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Production;
using WPFCommonFiles.Services;
using WPFCommonFiles.AssetService.Data;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.AssetService
{
    public class AssetMediaThumbnailRetriever : IAssetMediaThumbnailRetriever
    {
        private readonly IAssetServiceDownloaderFactory _assetServiceDownloaderFactory;
        private readonly IAssetThumbnailCache _assetThumbnailCache;
        private readonly IProjectInternalCreator _projectInternalCreator;
        private readonly IErrorLogger _errorLogger;
        private readonly IFile _file;
        /// <summary>
        /// One permit, so concurrent RetrieveThumbnailAsync calls wait their turn. It is released
        /// in finally so an exception cannot leave it held.
        /// </summary>
        private readonly SemaphoreSlim _thumbnailSemaphore = new SemaphoreSlim(1, 1);
        
        public AssetMediaThumbnailRetriever(
            IAssetServiceDownloaderFactory assetServiceDownloaderFactory,
            IAssetThumbnailCache assetThumbnailCache,
            IProjectInternalCreator projectInternalCreator,
            IBitmapService bitmapService,
            IErrorLogger errorLogger,
            IFile file)
        {
            _assetServiceDownloaderFactory = assetServiceDownloaderFactory ?? throw new ArgumentNullException(nameof(assetServiceDownloaderFactory));
            _assetThumbnailCache = assetThumbnailCache ?? throw new ArgumentNullException(nameof(assetThumbnailCache));
            _projectInternalCreator = projectInternalCreator ?? throw new ArgumentNullException(nameof(projectInternalCreator));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        public async Task<Uri> RetrieveThumbnailAsync(Uri thumbnailUri)
        {
            await _thumbnailSemaphore.WaitAsync();

            try
            {
                var cachedAssetThumbnail = await _assetThumbnailCache.GetCachedAssetThumbnailAsync(thumbnailUri);
                
                // Don't retrieve thumbnail if there has been no change in the media. If there have been changes see if the
                // ETAG shows a difference. If there has been updated thumbnail, download thumbnail media, convert it to a 
                // thumbnail then save the thumbnail locally
                if (!NeedsRefresh(cachedAssetThumbnail))
                {
                    return new Uri(cachedAssetThumbnail.ThumbnailFilePath);
                }

                // The ETag and LastModified values are null when nothing is cached.
                var downloader = _assetServiceDownloaderFactory.CreateThumbnailDownloader(thumbnailUri, cachedAssetThumbnail?.ETag, cachedAssetThumbnail?.LastModified);
                var downloadedFilePath = await downloader.InitializeDownloadFileLocationAsync(); 
                var status = await downloader.DownloadAsync();
                if (status == Downloads.DownloadStatus.NotModified)
                {
                    return new Uri(cachedAssetThumbnail.ThumbnailFilePath);
                }
                
                // NotNeeded is treated like Completed, so the file at downloadedFilePath is
                // converted in both cases.
                bool downloaded = status is Downloads.DownloadStatus.Completed or Downloads.DownloadStatus.NotNeeded;

                if (downloaded)
                {
                    var thumbnailData = await ConvertVideoToBitmapAsync(downloadedFilePath);

                    if(thumbnailData == null)
                    {
                        // Nothing is cached on a failed conversion, so the next call for this URI
                        // tries again.
                        return null;
                    }

                    // Persist ETAG/Last-Modified headers from the thumbnail download for future cache validation.
                    var thumbnailHeaders = downloader.ResponseHeaders();

                    string eTag = null;
                    DateTime? lastModified = null;
                    DateTime? expiresUtc = null;
                    if (thumbnailHeaders != null)
                    {
                        eTag = thumbnailHeaders[NeverTranslateNS.NeverTranslateClass.NeverTranslate("ETag")];

                        var lastModifiedHeader = thumbnailHeaders[NeverTranslateNS.NeverTranslateClass.NeverTranslate("Last-Modified")];
                        if (!string.IsNullOrEmpty(lastModifiedHeader))
                        {
                            // Parsed and stored in UTC for later cache validation.
                            lastModified = DateTime.Parse(lastModifiedHeader).ToUniversalTime();
                        }

                        var cacheControlHeader = thumbnailHeaders[NeverTranslateNS.NeverTranslateClass.NeverTranslate("Cache-Control")];
                        if (!string.IsNullOrEmpty(cacheControlHeader))
                        {
                            // Case-insensitive search for the directive. Example: "public,
                            // max-age=3600, must-revalidate" puts the start at "3600", and the
                            // next comma ends it, so the expiry is one hour from now. Without a
                            // comma the rest of the header is taken; a non-numeric value leaves no
                            // expiry.
                            var maxAgeIndex = cacheControlHeader.IndexOf("max-age=", StringComparison.OrdinalIgnoreCase);
                            if (maxAgeIndex >= 0)
                            {
                                maxAgeIndex += "max-age=".Length;
                                var maxAgeValueEndIndex = cacheControlHeader.IndexOf(',', maxAgeIndex);
                                var maxAgeString = maxAgeValueEndIndex >= 0
                                    ? cacheControlHeader.Substring(maxAgeIndex, maxAgeValueEndIndex - maxAgeIndex)
                                    : cacheControlHeader.Substring(maxAgeIndex);
                                if (int.TryParse(maxAgeString, out var maxAgeSeconds))
                                {
                                    expiresUtc = DateTime.UtcNow.AddSeconds(maxAgeSeconds);
                                }
                            }
                        }
                    }

                    // The cache returns the stored file path, which becomes the result URI.
                    var cachedData = _assetThumbnailCache.CacheAssetThumbnail(thumbnailUri, thumbnailData, eTag, lastModified, expiresUtc);
                    return new Uri(cachedData);
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                _thumbnailSemaphore.Release();
            }
        }

        /// <summary>
        /// Only an entry whose file exists and whose expiry lies in the future skips the
        /// downloader. An entry without an expiry always goes to the downloader, where a matching
        /// ETag can still give NotModified.
        /// </summary>
        private bool NeedsRefresh(CachedAssetThumbnail cachedAssetThumbnail)
        {
            if (cachedAssetThumbnail == null || 
                string.IsNullOrEmpty(cachedAssetThumbnail.ThumbnailFilePath) ||
                !_file.Exists(cachedAssetThumbnail.ThumbnailFilePath))
            {
                return true;
            }

            if (cachedAssetThumbnail.ExpiresUtc.HasValue)
            {
                return DateTime.UtcNow >= cachedAssetThumbnail.ExpiresUtc.Value;
            }

            return true;
        }

        /// <summary>
        /// Builds a temporary project at edit rate 30 with the canvas sized to the media and the
        /// media placed at time 0. Any exception is logged and turned into null.
        /// </summary>
        private async Task<BitmapSource> ConvertVideoToBitmapAsync(string videoFullFilePath)
        {
            try
            {
                using (var project = _projectInternalCreator.FromEditRate(30))
                using (var track = project.CreateNewTrack())
                using (var media = project.CreateMedia(videoFullFilePath))
                {
                    project.CanvasWidth = media.Width;
                    project.CanvasHeight = media.Height;
                    track.AddMediaAtTime(0, media);

                    using (var grabber = new ProjectFrameGrabber(project))
                    {
                        // take the asset frame from the middle of the video
                        var timeNear = project.Duration / 30d / 2d;
                        // Duration is divided by 30 and then by 2, so a Duration of 300 gives 5.0.
                        using (var bitmap = grabber.FrameAtTime(timeNear))
                        {
                            return BitmapHelper.ToBitmapSource(bitmap);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _errorLogger.LogException(ex);
                return null;
            }
        }
    }
}
