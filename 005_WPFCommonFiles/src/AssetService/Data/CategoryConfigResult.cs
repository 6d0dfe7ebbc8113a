/*
 * Root object of a category configuration JSON: the supported language codes and a list of
 * category items.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;

namespace WPFCommonFiles.AssetService.Data;

[DebuggerDisplay($"{nameof(CategoryItems)} Count: {{{nameof(CategoryItems)}.{nameof(CategoryItems.Count)}}}")]
public class CategoryConfigResult
{
    private const string supportedLanguagesKey = "supportedLanguages";
    private const string categoryItemsKey = "camtasiaItems";

    [JsonProperty(PropertyName = supportedLanguagesKey)]
    public IEnumerable<string> SupportedLanguages { get; set; } = new List<string>();

    /// <summary>
    /// This property has no setter, so Newtonsoft fills the list it already holds instead of
    /// replacing it.
    /// </summary>
    [JsonProperty(PropertyName = categoryItemsKey)]
    public List<CategoryItemData> CategoryItems { get; } = new();
}
