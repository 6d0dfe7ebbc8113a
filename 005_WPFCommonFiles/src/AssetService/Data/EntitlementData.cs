/*
 * One entitlement record as Newtonsoft reads it, holding a product, a status, an expiration date
 * and a flag named Expires.
 */
using System;
using Newtonsoft.Json;

namespace WPFCommonFiles.AssetService.Data;

public class EntitlementData
{
    private const string jsonProductKey = "product";
    private const string jsonStatusKey = "status";
    private const string jsonExpirationDataKey = "expirationDate";
    private const string jsonExpiresKey = "expires";
    
    [JsonProperty(PropertyName = jsonProductKey)]
    public string Product { get; set; }

    [JsonProperty(PropertyName = jsonStatusKey)]
    public string Status { get; set; }

    /// <summary>
    /// The JSON key is "expirationDate"; only the constant's name says Data.
    /// </summary>
    [JsonProperty(PropertyName = jsonExpirationDataKey)]
    public DateTime ExpirationDate { get; set; }

    [JsonProperty(PropertyName = jsonExpiresKey)]
    public bool Expires { get; set; }
}
