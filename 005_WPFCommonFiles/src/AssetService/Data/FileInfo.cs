/*
 * Describes one downloadable file of an asset: frame rate, pixel size, format, a support flag and
 * its links. Newtonsoft reads it from each entry of the asset's "FileInfo" array. The numeric
 * fields ignore JSON nulls, so a file without video data keeps 0 instead of causing a read error.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WPFCommonFiles.AssetService.Data;

public class FileInfo
{
    private const string jsonFrameRateKey = "FrameRate";
    private const string jsonWidthInPixelsKey = "WidthInPixels";
    private const string jsonHeightInPixelsKey = "HeightInPixels";
    private const string jsonLinksKey = "Links";
    private const string jsonFormatKey = "Format";
    private const string jsonIsCamtasiaSupportedKey = "IsCamtasiaSupported";

    [JsonProperty(PropertyName = jsonFrameRateKey, NullValueHandling = NullValueHandling.Ignore)]
    public double FrameRate { get; set; }

    [JsonProperty(PropertyName = jsonWidthInPixelsKey, NullValueHandling = NullValueHandling.Ignore)]
    public int WidthInPixels { get; set; }

    [JsonProperty(PropertyName = jsonHeightInPixelsKey, NullValueHandling = NullValueHandling.Ignore)]
    public int HeightInPixels { get; set; }

    [JsonProperty(PropertyName = jsonFormatKey)]
    public string Format { get; set; }

    [JsonProperty(PropertyName = jsonIsCamtasiaSupportedKey)]
    public bool IsCamtasiaSupported { get; set; }

    /// <summary>
    /// If the key is absent the list stays empty; each Link pairs a label with a URL string.
    /// </summary>
    [JsonProperty(PropertyName = jsonLinksKey)]
    public IEnumerable<Link> Links { get; set; } = new List<Link>();
}
