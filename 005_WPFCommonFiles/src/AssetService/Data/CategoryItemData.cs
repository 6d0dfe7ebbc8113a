/*
 * One category entry from the category configuration, with its id, a single-media flag, titles per
 * language and the search parameters for that category.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;

namespace WPFCommonFiles.AssetService.Data;

[DebuggerDisplay($"{nameof(ID)}: {{{nameof(ID)}}}")]
public class CategoryItemData
{
    private const string idKey = "id";
    private const string isSingleMediaKey = "isSingleMedia";
    private const string titlesKey = "titles";
    private const string searchParametersKey = "searchParameters";

    [JsonProperty(PropertyName = isSingleMediaKey)]
    public bool IsSingleMedia { get; set; }

    [JsonProperty(PropertyName = idKey)]
    public string ID { get; set; } = string.Empty;

    /// <summary>
    /// Keys are language codes and values are titles. The dictionary has no setter, so Newtonsoft
    /// adds the entries into this instance.
    /// </summary>
    [JsonProperty(PropertyName = titlesKey)]
    public Dictionary<string, string> MapLangCodeToTitle { get; } = new();

    [JsonProperty(PropertyName = searchParametersKey)]
    public SearchParametersData SearchParameters { get; set; } = new();
}
