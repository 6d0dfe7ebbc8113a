/*
 * Search request filter that serializes itself to JSON for the asset service. The defaults fill
 * product, product version, safe search and the current UI language, and they leave keywords,
 * categories and subcategories empty. As a record it compares by value, but the arrays compare by
 * reference, so two filters holding equal yet separate arrays are not equal.
 */
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NeverTranslateNS;

namespace WPFCommonFiles.AssetService;

public record Filter
{

    [JsonProperty("product", NullValueHandling = NullValueHandling.Ignore)]
    public string Product { get; set; } = "Camtasia";

    /// <summary>
    /// Built by joining the literal "20" with GlobalConstants.ShortVersionStringMajorMinorPatch as
    /// text.
    /// </summary>
    [JsonProperty("productVersion", NullValueHandling = NullValueHandling.Ignore)]
    public string ProductVersion { get; set; } =
        $"{NeverTranslateClass.NeverTranslate("20")}{GlobalConstants.ShortVersionStringMajorMinorPatch}";

    [JsonProperty("keywords", NullValueHandling = NullValueHandling.Ignore)]
    public string[] Keywords { get; set; } = [];

    [JsonProperty("categories", NullValueHandling = NullValueHandling.Ignore)]
    public string[] Categories { get; set; } = [];

    [JsonProperty("subcategories", NullValueHandling = NullValueHandling.Ignore)]
    public string[] SubCategories { get; set; } = [];

    [JsonProperty("continuationToken", NullValueHandling = NullValueHandling.Ignore)]
    public string ContinuationToken { get; set; } = string.Empty;

    [JsonProperty("safeSearch", NullValueHandling = NullValueHandling.Ignore)]
    public bool SafeSearch { get; set; } = true;

    /// <summary>
    /// Taken once, when the instance is created; for example an English UI culture gives "en".
    /// </summary>
    [JsonProperty("language", NullValueHandling = NullValueHandling.Ignore)]
    public string Language { get; set; } = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

    /// <summary>
    /// Written as the enum member's name instead of its number. Because it is a value type, the
    /// null handling never drops it.
    /// </summary>
    [JsonProperty("priceFilter", NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public PriceFilter PriceFilter { get; set; }

    /// <summary>
    /// Uses Newtonsoft's default settings; only properties set to null are left out.
    /// </summary>
    public string GetJson() => JsonConvert.SerializeObject(this);

    public override string ToString() => GetJson();
}
