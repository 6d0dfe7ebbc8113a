/*
 * Converts tool order data to and from indented JSON using Newtonsoft.Json. Any JsonException,
 * including a missing required key, is rethrown as ToolOrderSerializationException with the
 * original exception as its inner exception.
 */
using WPFCommonFiles.Interfaces;
using Newtonsoft.Json;

namespace WPFCommonFiles.Tools
{
  public class ToolOrderSerializer : ISerializer<IToolOrderData>
  {
    public string Serialize(IToolOrderData dataObject)
    {
      try
      {
        return JsonConvert.SerializeObject(dataObject, Formatting.Indented);
      }
      catch (JsonException exception)
      {
        throw new ToolOrderSerializationException(exception.Message, exception);
      }
    }

    public IToolOrderData Deserialize(string jsonData)
    {
      IToolOrderData deserializedToolOrder;
      try
      {
        deserializedToolOrder = JsonConvert.DeserializeObject<ToolOrderData>(jsonData);
      }
      catch (JsonException exception)
      {
        throw new ToolOrderSerializationException(exception.Message, exception);
      }
      // JSON text such as "null" deserializes to null without throwing. This check turns that case
      // into the same exception type.
      if (deserializedToolOrder == null)
        throw new ToolOrderSerializationException();
      return deserializedToolOrder;
    }

    public bool HasError { get; }
  }
}
