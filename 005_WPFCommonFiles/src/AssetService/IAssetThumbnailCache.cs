/*
 * Declares a thumbnail cache keyed by video URI. Lookups are asynchronous and may yield null. The
 * store call takes the bitmap with its etag, an optional last-modified time and an optional UTC
 * expiry.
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
    public interface IAssetThumbnailCache
    {
        Task<CachedAssetThumbnail?> GetCachedAssetThumbnailAsync(Uri videoUri);
        string CacheAssetThumbnail(Uri videoUri, BitmapSource bitmapSource, string etag, DateTime? lastModified, DateTime? expiresUTC);
    }
}
