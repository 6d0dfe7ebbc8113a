using Newtonsoft.Json;
using WPFCommonFiles.Interfaces;

namespace WPFCamtasia.Packaging
{
    /// <summary>
    /// Writes and reads a package's info file (packageInfo.json). Reading fails when the file is
    /// not JSON or lacks the version; the importer reports the package as failed.
    /// </summary>
    public class PackageDataSerializer : ISerializer<PackageData>
    {
        public string Serialize(PackageData dataObject)
        {
            return JsonConvert.SerializeObject(dataObject, Formatting.Indented);
        }

        public PackageData Deserialize(string jsonData)
        {
            return JsonConvert.DeserializeObject<PackageData>(jsonData) ?? throw new JsonSerializationException();
        }
    }
}
