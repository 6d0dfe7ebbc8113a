// Stand-in for the Google Drive v2 client library: who may do what with a file.
using Newtonsoft.Json;

namespace Google.Apis.Drive.v2.Data
{
    /// <summary>
    /// A grant on a file: Type (user, anyone, ...), Role (owner, reader, ...), and for link
    /// sharing WithLink.
    /// </summary>
    public class Permission
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("role")]
        public string Role { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("withLink")]
        public bool? WithLink { get; set; }
    }
}
