using Newtonsoft.Json;

namespace Zoom.DataTypes
{
    /// <summary>
    /// The signed-in user's name and picture.
    /// </summary>
    public class SummaryResponse
    {
        [JsonProperty("display_name")]
        public string DisplayName { get; set; }

        [JsonProperty("pic_url")]
        public string ProfilePicURL { get; set; }
    }
}
