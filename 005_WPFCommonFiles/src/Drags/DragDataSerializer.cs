/*
 * Converts DragDataInfo to and from indented JSON with Newtonsoft.Json.
 */
using InteropDependencies.Media;
using Newtonsoft.Json;

namespace WPFCommonFiles.Drags;

public class DragDataSerializer : IDragDataSerializer
{
    public DragDataInfo? Deserialize(string dragData)
    {
        return JsonConvert.DeserializeObject<DragDataInfo>(dragData);
    }

    public string Serialize(DragDataInfo? draggingDataInfo)
    {
        // Any exception from serialization is swallowed, so callers get an empty string instead of
        // an error; Deserialize has no such guard and lets exceptions through.
        var dragData = string.Empty;
        try
        {
            dragData = JsonConvert.SerializeObject(draggingDataInfo, Formatting.Indented);
        }
        catch { }
        return dragData;
    }
}
