// Stand-in for the Google Drive v2 client library: the file resource (a file or a folder).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Google.Apis.Drive.v2.Data
{
    /// <summary>
    /// A file or folder on the drive; a folder has the mime type application/vnd.google-apps.folder.
    /// </summary>
    public class File
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("mimeType")]
        public string MimeType { get; set; }

        /// <summary>
        /// The extension of the title, without the dot; none for folders.
        /// </summary>
        [JsonProperty("fileExtension")]
        public string FileExtension { get; set; }

        [JsonProperty("fileSize")]
        public long? FileSize { get; set; }

        [JsonProperty("modifiedDate")]
        public DateTimeOffset? ModifiedDateDateTimeOffset { get; set; }

        [JsonProperty("sharedWithMeDate")]
        public DateTimeOffset? SharedWithMeDateDateTimeOffset { get; set; }

        [JsonProperty("parents")]
        public IList<ParentReference> Parents { get; set; }

        [JsonProperty("labels")]
        public LabelsData Labels { get; set; }

        /// <summary>
        /// Where the content can be fetched; none for folders.
        /// </summary>
        [JsonProperty("downloadUrl")]
        public string DownloadUrl { get; set; }

        /// <summary>
        /// A link for opening the file.
        /// </summary>
        [JsonProperty("alternateLink")]
        public string AlternateLink { get; set; }

        /// <summary>
        /// Links that convert a native document to other formats, by mime type.
        /// </summary>
        [JsonProperty("exportLinks")]
        public IDictionary<string, string> ExportLinks { get; set; }

        /// <summary>
        /// The permission of the signed-in user on this file.
        /// </summary>
        [JsonProperty("userPermission")]
        public Permission UserPermission { get; set; }

        [JsonProperty("permissions")]
        public IList<Permission> Permissions { get; set; }

        /// <summary>
        /// Labels of a file.
        /// </summary>
        public class LabelsData
        {
            [JsonProperty("trashed")]
            public bool? Trashed { get; set; }
        }
    }
}
