/*
 * Holds two strings, TeamId and Name, which Newtonsoft.Json reads and writes under those same
 * names and leaves out of output when null.
 */
namespace ObsaDex.Api.PresentationApi
{
    public class TeamResponse
    {
        [Newtonsoft.Json.JsonProperty("TeamId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TeamId { get; set; }

        [Newtonsoft.Json.JsonProperty("Name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    }
}
