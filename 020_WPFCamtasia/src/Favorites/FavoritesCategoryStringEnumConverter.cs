/*
 * Converts the category enum to and from its name as a JSON string, so the stored file holds names
 * rather than numbers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using WPFCommonFiles.Favorites;

namespace WPFCamtasia.Favorites;

[ExcludeFromCodeCoverage]
public class FavoritesCategoryStringEnumConverter : JsonConverter
{
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        var favoritesCategoryNameValue = (FavoritesCategoryName)value;
        writer.WriteValue(favoritesCategoryNameValue.ToString());
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
        JsonSerializer serializer)
    {
        // Parsing ignores case, so "video" and "Video" match the same name; an unknown name yields
        // the enum's default value instead of throwing.
        return Enum.TryParse((string)reader.Value, true, out FavoritesCategoryName favoritesCategoryName)
            ? favoritesCategoryName
            : default(FavoritesCategoryName);
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(FavoritesCategoryName);
    }
}
