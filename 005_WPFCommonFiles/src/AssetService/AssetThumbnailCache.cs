/*
 * Caches asset thumbnails on disk in an AssetThumbnails folder under local app data, one pair of
 * files per source URI. Each pair is a PNG and a JSON metadata record, both named by the hex form
 * of HashComputer.ComputeHashSha256 of the URI text. CacheAssetThumbnail writes the pair.
 * GetCachedAssetThumbnailAsync reads the record back and returns it only when its image file
 * exists and its expiry is set and still in the future. Unreadable, empty, orphaned or expired
 * records all come back as null.
 */
using System;
using Newtonsoft.Json;
using SystemInterface.IO;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using WPFCommonFiles.AssetService.Data;
using WPFCommonFiles.Services;
using System.Linq;
using System.Windows.Media.Imaging;
using System.IO;
using Routines.Utils;
using WPFSharedFiles.Paths;

namespace WPFCommonFiles.AssetService
{
    public class AssetThumbnailCache : IAssetThumbnailCache
    {
        private readonly string _thumbnailCacheDirectory;
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IPath _path;
        private readonly IBitmapService _bitmapService;

        public AssetThumbnailCache(IDirectory directory, IFile file, IPath path, IBitmapService bitmapService)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _path = path ?? throw new ArgumentNullException(nameof(path));
            _bitmapService = bitmapService ?? throw new ArgumentNullException(nameof(bitmapService));

            // The directory is created once here; the read and write methods rely on it existing.
            _thumbnailCacheDirectory = Path.Combine(CamtasiaPathProvider.LocalAppData, NeverTranslateNS.NeverTranslateClass.NeverTranslate("AssetThumbnails"));
            if (!_directory.Exists(_thumbnailCacheDirectory))
            {
                _directory.CreateDirectory(_thumbnailCacheDirectory);
            }
        }

        public async Task<CachedAssetThumbnail?> GetCachedAssetThumbnailAsync(Uri videoUri)
        {
            // Each hash byte becomes two lowercase hex digits; this must match the naming in
            // CacheAssetThumbnail or every lookup misses.
            var hashHex = string.Concat(HashComputer.ComputeHashSha256(videoUri.ToString()).Select(b => b.ToString(NeverTranslateNS.NeverTranslateClass.NeverTranslate("x2"))));
            string jsonFilePath = _path.Combine(_thumbnailCacheDirectory, hashHex + NeverTranslateNS.NeverTranslateClass.NeverTranslate(".json"));
            if (!_file.Exists(jsonFilePath))
                return null;

            CachedAssetThumbnail entry;
            try
            {
                entry = Load(jsonFilePath);
            }
            catch (JsonException)
            {
                return null;   // unreadable metadata, treat as missing
            }
            if (entry == null)
                return null;   // empty metadata, treat as missing
            if (await NeedsRefreshAsync(entry))
                entry = null;   // treat as missing

            return entry;
        }

        private async Task<bool> NeedsRefreshAsync(CachedAssetThumbnail entry)
        {
            if (!_file.Exists(entry.ThumbnailFilePath))  // payload missing
                return true;

            // A record with no ExpiresUtc is always stale, e.g. one cached with expiresUTC null is
            // never served; otherwise it is stale from the expiry instant onward.
            return entry.ExpiresUtc == null || DateTime.UtcNow >= entry.ExpiresUtc;
        }

        private CachedAssetThumbnail Load(string metadataFile)
        {
            return JsonConvert.DeserializeObject<CachedAssetThumbnail>(_file.ReadAllText(metadataFile));
        }

        private void Save(string file, CachedAssetThumbnail entry)
        {
            var txt = JsonConvert.SerializeObject(entry, Formatting.Indented);
            _file.WriteAllText(file, txt);
        }

        /// <summary>
        /// Writes the PNG first and the JSON second, so an exception while saving the image leaves
        /// no new record pointing at it. Returns the image path, built from the same hash as the
        /// record name.
        /// </summary>
        public string CacheAssetThumbnail(Uri videoUri, BitmapSource bitmapSource, string etag, DateTime? lastModified, DateTime? expiresUTC)
        {
            var hashHex = string.Concat(HashComputer.ComputeHashSha256(videoUri.ToString()).Select(b => b.ToString(NeverTranslateNS.NeverTranslateClass.NeverTranslate("x2"))));
            string jsonFilePath = _path.Combine(_thumbnailCacheDirectory, hashHex + NeverTranslateNS.NeverTranslateClass.NeverTranslate(".json"));
            string imageFile = _path.Combine(_thumbnailCacheDirectory, hashHex + NeverTranslateNS.NeverTranslateClass.NeverTranslate(".png"));

            _bitmapService.SaveBitmapToFile(bitmapSource, imageFile);

            var entry = new CachedAssetThumbnail
            {
                Uri = videoUri,
                ThumbnailFilePath = imageFile,
                ETag = etag,
                LastModified = lastModified,
                DownloadedUtc = DateTime.UtcNow,
                ExpiresUtc = expiresUTC
            };

            Save(jsonFilePath, entry);

            return imageFile;
        }
    }
}
