/*
 * JSON entry for one favorite, identified only by a required id.
 */
using Newtonsoft.Json;

namespace WPFCamtasia.Favorites;

public class FavoritesItem
{
    [JsonProperty(Required = Required.Always)]
    public string Id { get; set; }
}
