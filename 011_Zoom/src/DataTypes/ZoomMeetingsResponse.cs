/*
 * Maps the service's JSON list of recordings with Newtonsoft attributes. A page holds its meetings
 * and a token for the next page, and each meeting holds its recording files. The enum fields go
 * through a converter that reads unknown names as the zero member, so an unknown name does not
 * fail the whole page.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zoom.DataTypes
{
    /// <summary>
    /// One page of the service's list of the user's cloud recordings.
    /// </summary>
    public class ZoomMeetingsResponse
    {
        [JsonProperty("next_page_token")]
        public string NextPageToken { get; set; }

        [JsonProperty("meetings")]
        public List<ZoomMeeting> Meetings { get; set; }
    }

    public class ZoomMeeting
    {
        [JsonProperty("uuid")]
        public string Uuid { get; set; }

        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("topic")]
        public string Topic { get; set; }

        [JsonProperty("start_time")]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Initialized to an empty list, so a meeting whose JSON has no recording_files property
        /// still has an empty list.
        /// </summary>
        [JsonProperty("recording_files")]
        public List<ZoomRecordingFile> RecordingFiles { get; set; } = new List<ZoomRecordingFile>();
    }

    public class ZoomRecordingFile
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Nullable, so a file listed without a size reads as null instead of failing.
        /// </summary>
        [JsonProperty("file_size")]
        public long? FileSize { get; set; }

        [JsonProperty("recording_start")]
        public DateTime RecordingStart { get; set; }

        /// <summary>
        /// Nullable, so a missing or null end time reads as null.
        /// </summary>
        [JsonProperty("recording_end")]
        public DateTime? RecordingEnd { get; set; }

        [JsonProperty("recording_type"), JsonConverter(typeof(UnknownAsDefaultEnumConverter))]
        public RecordingType RecordingType { get; set; }

        [JsonProperty("file_extension")]
        public string FileExtension { get; set; }

        [JsonProperty("file_type"), JsonConverter(typeof(UnknownAsDefaultEnumConverter))]
        public FileType FileType { get; set; }

        [JsonProperty("download_url")]
        public string DownloadUrl { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// Reads an enum as StringEnumConverter does, except that a value the enum does not name reads
    /// as the enum's zero member (other, OTHER).
    /// </summary>
    internal class UnknownAsDefaultEnumConverter : StringEnumConverter
    {
        /// <summary>
        /// base.ReadJson throws JsonSerializationException for a name the enum lacks, and the catch
        /// then returns the enum's default value, which is zero. For example, an unknown
        /// recording_type string reads as the zero member. Other serialization errors for the
        /// token, such as a value of the wrong kind, also read as zero.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
            catch (JsonSerializationException)
            {
                return Activator.CreateInstance(objectType);
            }
        }
    }
}
