/*
 * Wraps the list of entitlements that sits under the "Entitlements" JSON key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WPFCommonFiles.AssetService.Data;

public class EntitlementsResult
{
    private const string jsonDataKey = "Entitlements";

    [JsonProperty(PropertyName = jsonDataKey)]
    public IEnumerable<EntitlementData> Data { get; set; } = new List<EntitlementData>();
}
