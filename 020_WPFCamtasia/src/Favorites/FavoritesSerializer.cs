/*
 * Turns favorites data into indented JSON and back, wrapping Json.NET failures in
 * FavoritesSerializationException so callers handle one exception type.
 */
using System;
using Newtonsoft.Json;
using WPFCommonFiles.Interfaces;

namespace WPFCamtasia.Favorites;

public class FavoritesSerializationException : Exception
{
    public FavoritesSerializationException()
    {
    }

    public FavoritesSerializationException(string message) : base(message)
    {
    }

    public FavoritesSerializationException(string message, Exception innerException) : base(message, innerException)
    {
    }
}

public class FavoritesSerializer : ISerializer<IFavoritesData>
{
    public string Serialize(IFavoritesData dataObject)
    {
        try
        {
            return JsonConvert.SerializeObject(dataObject, Formatting.Indented);
        }
        catch (JsonException ex)
        {
            throw new FavoritesSerializationException(ex.Message, ex);
        }
    }

    public IFavoritesData Deserialize(string jsonData)
    {
        IFavoritesData favoritesData;
        try
        {
            // Deserializes to the concrete FavoritesData, whose Required.Always attributes make
            // Json.NET throw when a required property is missing or null.
            favoritesData = JsonConvert.DeserializeObject<FavoritesData>(jsonData);
        }
        catch (JsonException ex)
        {
            throw new FavoritesSerializationException(ex.Message, ex);
        }

        // Json.NET returns null for input such as empty text or a literal null, and that is
        // reported as an error as well.
        if (favoritesData == null)
        {
            throw new FavoritesSerializationException();
        }
        
        return favoritesData;
    }

    public bool HasError { get; }
}
