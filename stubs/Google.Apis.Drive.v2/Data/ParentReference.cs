// Stand-in for the Google Drive v2 client library: a folder a file sits in.
using Newtonsoft.Json;

namespace Google.Apis.Drive.v2.Data
{
    /// <summary>
    /// The id of a folder that holds a file; "root" is the top of the drive.
    /// </summary>
    public class ParentReference
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
