/*
 * Plain record of a downloaded thumbnail's local file path and the HTTP cache details kept with
 * it.
 */
using System;

namespace WPFCommonFiles.AssetService.Data;

public class CachedAssetThumbnail
{
    public Uri Uri { get; set; }
    public string ThumbnailFilePath { get; set; }
    public string ETag { get; set; }
    public DateTime? LastModified { get; set; }
    public DateTime DownloadedUtc { get; set; }
    public DateTime? ExpiresUtc { get; set; }
}
