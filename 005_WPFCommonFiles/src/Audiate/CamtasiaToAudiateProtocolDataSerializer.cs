/*
 * Converts protocol data to and from indented JSON using Json.NET defaults, so the data class's
 * attributes decide property names, required fields and whether ContinuousEditing is written.
 */
using Newtonsoft.Json;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Audiate
{
    public class CamtasiaToAudiateProtocolDataSerializer : ISerializer<CamtasiaToAudiateProtocolData>
    {
        public CamtasiaToAudiateProtocolData Deserialize( string jsonData )
        {
            return JsonConvert.DeserializeObject<CamtasiaToAudiateProtocolData>( jsonData );
        }

        public string Serialize( CamtasiaToAudiateProtocolData dataObject )
        {
            return JsonConvert.SerializeObject( dataObject, Formatting.Indented );
        }
    }
}
