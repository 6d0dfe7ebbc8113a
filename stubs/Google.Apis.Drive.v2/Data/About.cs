// Stand-in for the Google Drive v2 client library: the account and its storage quota.
using Newtonsoft.Json;

namespace Google.Apis.Drive.v2.Data
{
    /// <summary>
    /// The signed-in user's name and how much of the storage quota is used.
    /// </summary>
    public class About
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("quotaBytesTotal")]
        public long? QuotaBytesTotal { get; set; }

        [JsonProperty("quotaBytesUsed")]
        public long? QuotaBytesUsed { get; set; }
    }
}
