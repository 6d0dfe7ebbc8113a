/*
 * Wraps one path string; ToString returns it and the implicit conversion builds one from a string,
 * so values round-trip through JSON via ToStringJsonSerializerConverter.
 */
using Theming.Model.JsonConversion;

using Newtonsoft.Json;

namespace Theming.Model
{
	[JsonConverter(typeof(ToStringJsonSerializerConverter))]
	public class MediaSource : IMediaSource
	{
		public MediaSource(string sourcePath)
		{
			SourcePath = sourcePath;
		}

		public string SourcePath { get; set; }

		public static implicit operator MediaSource(string inputString)
		{
			var newMediaSource = new MediaSource(inputString);
			return newMediaSource;
		}

		/// <summary>
		/// A null MediaSource throws here, since ToString is called on it.
		/// </summary>
		public static explicit operator string(MediaSource mediaSource)
		{
			return mediaSource.ToString();
		}

		public override string ToString()
		{
			return SourcePath;
		}
	}
}
