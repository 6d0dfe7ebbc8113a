/*
 * Converts a WINDOWPLACEMENT to and from indented JSON with Json.NET so the window layout can be
 * stored as text and restored later.
 */
using Newtonsoft.Json;
using SharedManagedTypes.Native;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.WindowPlacement
{
    public class WindowPlacementSerializer : ISerializer<WINDOWPLACEMENT>
    {
        public string Serialize(WINDOWPLACEMENT dataObject)
        {
            return JsonConvert.SerializeObject(dataObject, Formatting.Indented);
        }

        public WINDOWPLACEMENT Deserialize(string jsonData)
        {
            return JsonConvert.DeserializeObject<WINDOWPLACEMENT>(jsonData);
        }
    }
}
