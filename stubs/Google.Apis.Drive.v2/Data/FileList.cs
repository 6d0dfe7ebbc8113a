// Stand-in for the Google Drive v2 client library: one page of a file listing.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Google.Apis.Drive.v2.Data
{
    /// <summary>
    /// One page of files; NextPageToken asks for the next page and is empty on the last one.
    /// </summary>
    public class FileList
    {
        [JsonProperty("items")]
        public IList<File> Items { get; set; }

        [JsonProperty("nextPageToken")]
        public string NextPageToken { get; set; }
    }
}
