/*
 * Creates downloaders for asset and thumbnail files and turns two kinds of asset request into a
 * download URL. A protocol string is parsed into parameters and its download path is resolved
 * against the asset service base URL. The protocol's own token is then traded for the real
 * download URL, and the file name from that URL goes to the protocol verifier. A plain download
 * path uses the identity service's access token and skips the verifier. Every downloader wraps the
 * one injected HttpClient, and only asset downloaders are registered with the download manager.
 */
using System;
using Downloads;
using Downloads.Protocol;
using System.Collections.Specialized;
using System.Net.Http;
using System.Threading.Tasks;
using NeverTranslateNS;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Protocol;
using WPFCommonFiles.Storage;
using WPFSharedFiles;
using SharedManagedTypes.Logging;
using IUniqueNameCreator = SharedManagedTypes.IUniqueNameCreator;


namespace WPFCommonFiles.AssetService
{
    public class AssetServiceDownloaderFactory : IAssetServiceDownloaderFactory
    {
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly AssetStoreDownloadFunction _progressFunc;
        private readonly IIdentityService _identityService;
        private readonly IAssetService _assetService;
        private readonly IDownloadManager _downloadManager;
        private readonly IAssetServiceDownloadProtocolVerifier _assetServiceDownloadProtocolVerifier;
        private readonly IErrorLogger _errorLogger;
        private readonly IFilenameFromUrlRetriever _filenameFromUrlRetriever;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        private readonly HttpClient _httpClient;
        public AssetServiceDownloaderFactory(IUniqueNameCreator uniqueNameCreator,
            AssetStoreDownloadFunction progressFunc,
            IIdentityService identityService,
            IAssetService assetService,
            IDownloadManager downloadManager,
            IAssetServiceDownloadProtocolVerifier assetServiceDownloadProtocolVerifier,
            IErrorLogger errorLogger,
            IFilenameFromUrlRetriever filenameFromUrlRetriever,
            ITempDirectoryStorageManager tempDirectoryStorageManager,
            HttpClient httpClient)
        {
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _progressFunc = progressFunc ?? throw new ArgumentNullException(nameof(progressFunc));
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _assetService = assetService ?? throw new ArgumentNullException(nameof(assetService));
            _downloadManager = downloadManager ?? throw new ArgumentNullException(nameof(downloadManager));
            _assetServiceDownloadProtocolVerifier = assetServiceDownloadProtocolVerifier ?? throw new ArgumentNullException(nameof(assetServiceDownloadProtocolVerifier));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _filenameFromUrlRetriever = filenameFromUrlRetriever ?? throw new ArgumentNullException(nameof(filenameFromUrlRetriever));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
            _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        }

        public IDownloader CreateDownloader(AssetDownloadRequestData downloadRequestData)
        {
            // These are the response timeout (100 ms) and read timeout (one minute) given to the
            // wrapper. Thumbnail downloads repeat the same values, so a change here should be made
            // in both places.
            TimeSpan responseTimeoutInterval = TimeSpan.FromMilliseconds(100);
            TimeSpan readTimeoutInterval = TimeSpan.FromMinutes(1);

            // The progress function is invoked once per downloader, so each download gets whatever
            // object it returns at that moment.
            var assetServiceDownloader = new AssetServiceDownloader(downloadRequestData, _progressFunc.Invoke(), _uniqueNameCreator,
                new HttpClientDownloadWrapper(_httpClient, responseTimeoutInterval, readTimeoutInterval),
                new SystemWrapper.IO.DirectoryWrap(), _errorLogger, _filenameFromUrlRetriever);
            // The manager keeps the downloader under the request's Id; thumbnail downloaders are
            // never registered.
            _downloadManager.RegisterDownloader(downloadRequestData.Id, assetServiceDownloader);

            return assetServiceDownloader;
        }

        public IDownloader CreateThumbnailDownloader(Uri thumbnailUri, string? etag, DateTime? lastModified)
        {
            TimeSpan responseTimeoutInterval = TimeSpan.FromMilliseconds(100);
            TimeSpan readTimeoutInterval = TimeSpan.FromMinutes(1);

            return new AssetThumbnailDownloder(thumbnailUri, etag, lastModified,
                new HttpClientDownloadWrapper(_httpClient, responseTimeoutInterval, readTimeoutInterval),
                _uniqueNameCreator, _filenameFromUrlRetriever, _tempDirectoryStorageManager, _errorLogger);
        }

        public bool IsProtocolSchemeMatching(string protocol)
        {
            return ProtocolParser.IsProtocolForPath(protocol, AssetServiceDownloadProtocolParameters.DownloadProtocolPath);
        }

        public async Task<Uri?> GetUrlFromProtocolAsync(string protocol)
        {
            NameValueCollection protocolInformation;
            try
            {
                // A string the parser rejects ends the request with null and nothing is logged.
                // Any other exception thrown by Parse is not caught here.
                protocolInformation = ProtocolParser.Parse(protocol);
            }
            catch (InvalidProtocolException)
            {
                return null;
            }

            Uri? downloadUrl;

            try
            {
                // When the relative string is itself an absolute URL, combining it with the base
                // Uri gives that URL unchanged. The host comparison therefore refuses any result
                // whose host differs from the asset service's.
                Uri downloadPath = new Uri(_assetService.GetAssetServiceAPIBaseUrl(), protocolInformation[AssetServiceDownloadProtocolParameters.DownloadPathKey]);
                if (downloadPath.Host != _assetService.GetAssetServiceAPIBaseUrl().Host)
                {
                    _errorLogger.LogError(NeverTranslateClass.NeverTranslate($"Download path of ${downloadPath} is not the same host as expected"));
                    return null;
                }

                // A missing token entry makes ToCharArray throw a NullReferenceException, which
                // the catch below logs before returning null.
                char[]? tokenChars = protocolInformation[AssetServiceDownloadProtocolParameters.TokenKey].ToCharArray();
                Routines.Utils.SecureCredential protocolToken = new Routines.Utils.SecureCredential(tokenChars);

                // The token carried in the protocol string authorizes this request, not the
                // signed-in user's token.
                downloadUrl = await _assetService.GetDownloadUrlAsync(downloadPath, protocolToken, "Camtasia Editor 2027");

                Routines.Utils.SecureCredential.ClearDecryptedCredential(tokenChars);
            }
            catch (Exception ex)
            {
                // Any exception raised while resolving the URL, whether a network error or a
                // failed request, is logged and mapped to null.
                _errorLogger.LogException(ex);
                return null;
            }

            // This step runs outside the try, so an exception from getting the file name or from
            // verifying reaches the caller unlogged. When the verifier returns false, it has
            // already shown its own dialog.
            var filename = _filenameFromUrlRetriever.GetFilenameFromUrl(downloadUrl);

            if (!_assetServiceDownloadProtocolVerifier.ValidateProtocol(protocolInformation, filename))
                return null;
                
            return downloadUrl;
        }

        public async Task<Uri?> GetUrlFromDownloadPathAsync(string downloadPath)
        {
            Uri? downloadUrl;

            try
            {
                // This uses the same host guard as the protocol path. Here the identity service's
                // access token authorizes the call, and the URL is returned without the verifier's
                // version and type checks.
                Uri path = new Uri(_assetService.GetAssetServiceAPIBaseUrl(), downloadPath);
                if (path.Host != _assetService.GetAssetServiceAPIBaseUrl().Host)
                {
                    _errorLogger.LogError(string.Format(NeverTranslateClass.NeverTranslate("Download path of ${0} is not the same host as expected"), path));
                    return null;
                }

                Routines.Utils.SecureCredential accessToken = _identityService.GetAccessToken();
                downloadUrl = await _assetService.GetDownloadUrlAsync(path, accessToken, "Camtasia Editor 2027");
            }
            catch (Exception ex)
            {
                _errorLogger.LogException(ex);
                return null;
            }

            return downloadUrl;
        }

    }
}
