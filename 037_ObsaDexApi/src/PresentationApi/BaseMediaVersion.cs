/*
 * Holds one string, VersionId, which Newtonsoft.Json maps under that name and leaves out of output
 * when null.
 */
namespace ObsaDex.Api.PresentationApi
{
    public class BaseMediaVersion
    {
        [Newtonsoft.Json.JsonProperty("VersionId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VersionId { get; set; }
    }
}
