/*
 * Data model that Newtonsoft.Json fills from one asset entry in a search response. Each property
 * is bound to a fixed JSON key held in a private constant, so renaming a C# property does not
 * change the wire format. The defaults only apply when a key is absent from the JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WPFCommonFiles.AssetService.Data;

public class AssetData
{
    private const string jsonIdKey = "Id";
    private const string jsonNameKey = "Name";
    private const string jsonCategoryKey = "Category";
    private const string jsonPreviewUrlKey = "PreviewUrl";
    private const string jsonThumbnailUrlKey = "ThumbnailUrl";
    private const string jsonFileInfoKey = "FileInfo";
    private const string jsonDurationInSecondsKey = "DurationInSeconds";
    private const string jsonIsPaidAssetKey = "IsPaidAsset";

    [JsonProperty(PropertyName = jsonIdKey)]
    public string Id { get; set; } = string.Empty;

    [JsonProperty(PropertyName = jsonNameKey)]
    public string Name { get; set; } = string.Empty;

    [JsonProperty(PropertyName = jsonCategoryKey)]
    public string Category { get; set; }

    /// <summary>
    /// The C# name says Uri but the JSON key says Url; Newtonsoft converts the string to a Uri
    /// while reading.
    /// </summary>
    [JsonProperty(PropertyName = jsonPreviewUrlKey)]
    public Uri PreviewUri { get; set; }

    [JsonProperty(PropertyName = jsonThumbnailUrlKey)]
    public Uri ThumbnailUri { get; set; }

    [JsonProperty(PropertyName = jsonFileInfoKey)]
    public IEnumerable<FileInfo> FileInfos { get; set; } = new List<FileInfo>();

    /// <summary>
    /// A JSON null is skipped here and DurationInSeconds stays 0, since null cannot be assigned to
    /// a long.
    /// </summary>
    [JsonProperty(PropertyName = jsonDurationInSecondsKey, NullValueHandling = NullValueHandling.Ignore)]
    public long DurationInSeconds { get; set; }

    [JsonProperty(PropertyName = jsonIsPaidAssetKey)]
    public bool IsPaidAsset { get; set; }
}
