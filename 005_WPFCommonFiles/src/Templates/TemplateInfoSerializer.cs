using Newtonsoft.Json;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Templates;

/// <summary>
/// Reads and writes a template's info file as indented JSON.
/// </summary>
public class TemplateInfoSerializer : ISerializer<TemplateSerializationData>
{
    public TemplateSerializationData Deserialize(string jsonData)
    {
        return JsonConvert.DeserializeObject<TemplateSerializationData>(jsonData);
    }

    public string Serialize(TemplateSerializationData dataObject)
    {
        return JsonConvert.SerializeObject(dataObject, Formatting.Indented);
    }
}
