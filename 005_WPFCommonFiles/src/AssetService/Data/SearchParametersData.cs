/*
 * Category and subcategory names used when searching for one category's items, read from the
 * category configuration JSON.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;

namespace WPFCommonFiles.AssetService.Data;

[DebuggerDisplay($"{nameof(Categories)} count: {{{nameof(Categories)}.{nameof(Categories.Count)}}}; " +
                 $"{nameof(SubCategories)} count: {{{nameof(SubCategories)}.{nameof(SubCategories.Count)}}}")]
public class SearchParametersData
{
    private const string categoriesKey = "categories";
    private const string subcategoriesKey = "subcategories";

    [JsonProperty(PropertyName = categoriesKey)]
    public List<string> Categories { get; } = new();

    /// <summary>
    /// With nulls ignored, a "subcategories": null entry leaves this list empty instead of failing
    /// to assign to a property that has no setter.
    /// </summary>
    [JsonProperty(PropertyName = subcategoriesKey, NullValueHandling = NullValueHandling.Ignore)]
    public List<string> SubCategories { get; } = new();
}
