/*
 * Label and URL string for one file link; the URL is kept as plain text, not parsed.
 */
using Newtonsoft.Json;

namespace WPFCommonFiles.AssetService.Data;

public class Link
{
    private const string jsonLabelKey = "Label";
    private const string jsonUrlKey = "Url";

    [JsonProperty(PropertyName = jsonLabelKey)]
    public string Label { get; set; }

    [JsonProperty(PropertyName = jsonUrlKey)]
    public string Url { get; set; }
}
