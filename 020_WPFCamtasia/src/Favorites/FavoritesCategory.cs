/*
 * JSON shape of one favorites category: its name, written as text through a custom converter, and
 * its items; both must be present when reading.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using WPFCommonFiles.Favorites;

namespace WPFCamtasia.Favorites;

public class FavoritesCategory : IFavoritesCategory
{
    [JsonProperty(Required = Required.Always)]
    [JsonConverter(typeof(FavoritesCategoryStringEnumConverter))]
    public FavoritesCategoryName Category { get; set; }

    [JsonProperty(Required = Required.Always)]
    public IEnumerable<FavoritesItem> Items { get; set; }
}
