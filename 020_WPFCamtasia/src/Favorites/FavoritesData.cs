/*
 * Root JSON object of the favorites file: a format version, read and written as a version string,
 * and the list of categories; both are required.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WPFCommonFiles.FileAccessor;

namespace WPFCamtasia.Favorites;

public class FavoritesData : IVersioned, IFavoritesData
{
    [JsonProperty(Required = Required.Always)]
    [JsonConverter(typeof(Newtonsoft.Json.Converters.VersionConverter))]
    public Version Version { get; set; }

    [JsonProperty(Required = Required.Always)]
    public IEnumerable<FavoritesCategory> Favorites { get; set; }
}
