/*
 * Converts saved-color data to and from indented JSON with Newtonsoft.Json, turning JSON errors
 * into MyColorSerializationException so callers catch one type.
 */
namespace WPFCommonFiles.ColorPickers;

using Interfaces;
using Newtonsoft.Json;

public class MyColorsSerializer : ISerializer<MyColorsData>
{
    public string Serialize(MyColorsData dataObject)
    {
        try
        {
            return JsonConvert.SerializeObject(dataObject, Formatting.Indented);
        }
        catch (JsonException ex)
        {
            throw new MyColorSerializationException(ex.Message, ex);
        }
    }

    public MyColorsData Deserialize(string jsonData)
    {
        try
        {
            var myColorsData = JsonConvert.DeserializeObject<MyColorsData>(jsonData);

            // Input such as the JSON literal null deserializes to null rather than throwing, so
            // that case is reported as a serialization failure too.
            if (myColorsData is null)
            {
                throw new MyColorSerializationException();
            }

            return myColorsData;
        }
        catch (JsonException ex)
        {
            throw new MyColorSerializationException(ex.Message, ex);
        }
    }
}
