// Stand-in for the Google Drive v2 client library: the permissions of a file.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Google.Apis.Drive.v2.Data
{
    /// <summary>
    /// The permissions granted on a file.
    /// </summary>
    public class PermissionList
    {
        [JsonProperty("items")]
        public IList<Permission> Items { get; set; }
    }
}
