/*
 * One page of search results, plus a flag and a token for requesting the next page.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WPFCommonFiles.AssetService.Data;

public class SearchResult
{
    private const string jsonDataKey = "Data";
    private const string jsonIsMoreDataAvailableKey = "IsMoreDataAvailable";
    private const string jsonContinuationTokenKey = "ContinuationToken";

    [JsonProperty(PropertyName = jsonDataKey)]
    public IEnumerable<AssetData> Data { get; set; } = new List<AssetData>();

    [JsonProperty(PropertyName = jsonIsMoreDataAvailableKey)]
    public bool IsMoreDataAvailable { get; set; }

    /// <summary>
    /// Filter has a ContinuationToken property with the same name.
    /// </summary>
    [JsonProperty(PropertyName = jsonContinuationTokenKey)]
    public string ContinuationToken { get; set; }
}
