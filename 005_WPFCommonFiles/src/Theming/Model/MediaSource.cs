/*
 * Wraps a media path string so that a string converts to MediaSource implicitly and back to string
 * explicitly. ToString returns SourcePath unchanged, and JSON handling goes through
 * ToStringJsonSerializerConverter.
 */
using Newtonsoft.Json;
using Theming.Model.JsonConversion;

namespace Theming.Model
{
    [JsonConverter(typeof(ToStringJsonSerializerConverter))]
    public class MediaSource : IMediaSource
    {
        public string SourcePath { get; set; }

        public MediaSource(string sourcePath)
        {
            SourcePath = sourcePath;
        }

        /// <summary>
        /// A null string still yields a MediaSource object, one whose SourcePath is null.
        /// </summary>
        public static implicit operator MediaSource(string sourcePath) => FromString(sourcePath);
        /// <summary>
        /// Casting a null MediaSource throws NullReferenceException, since ToString is called on
        /// it.
        /// </summary>
        public static explicit operator string(MediaSource mediaSource) => mediaSource.ToString();

        public static MediaSource FromString(string sourcePath)
        {
            return new MediaSource(sourcePath);
        }

        public override string ToString()
        {
            return SourcePath;
        }
    }
}
