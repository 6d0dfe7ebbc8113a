/*
 * Json.NET converter for AudioBitRateOption. It writes the enum member name as a string. On read
 * it first tries an enum name, then maps the four Media Foundation AAC constant strings. Any other
 * string falls back to 192 kbps.
 */
using Newtonsoft.Json;
using System;

namespace WPFCommonFiles.Exporter.Presets
{
	public class AudioBitRateOptionJsonConverter : JsonConverter
	{
		private const string _mf96Kbps = "MF_AAC_AUDIO_96KBPS";
		private const string _mf128Kbps = "MF_AAC_AUDIO_128KBPS";
		private const string _mf160Kbps = "MF_AAC_AUDIO_160KBPS";
		private const string _mf192Kbps = "MF_AAC_AUDIO_192KBPS";

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			var audioBitRateOption = (AudioBitRateOption)value;
			writer.WriteValue(audioBitRateOption.ToString());
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var enumValueAsString = (string)reader.Value;
			AudioBitRateOption audioBitRateOption;
			try
			{
				// If the string matches no enum name, it goes to the Media Foundation string
				// mapping instead.
				if (!Enum.TryParse(enumValueAsString, out audioBitRateOption))
				{
					audioBitRateOption = MediaFoundationToAudioBitRateOption(enumValueAsString);
				}
			}
			catch (ArgumentException)
			{
				// ArgumentException from the parse or the mapping is also treated as 192 kbps, the
				// same default the mapping uses.
				audioBitRateOption = AudioBitRateOption.AAC_AUDIO_192KBPS;
			}

			return audioBitRateOption;
		}

		public AudioBitRateOption MediaFoundationToAudioBitRateOption(string mediaFoundationEnumString)
		{
			// A string other than the four constants also yields 192 kbps.
			return mediaFoundationEnumString switch
			{
				_mf96Kbps => AudioBitRateOption.AAC_AUDIO_96KBPS,
				_mf128Kbps => AudioBitRateOption.AAC_AUDIO_128KBPS,
				_mf160Kbps => AudioBitRateOption.AAC_AUDIO_160KBPS,
				_mf192Kbps => AudioBitRateOption.AAC_AUDIO_192KBPS,
				_ => AudioBitRateOption.AAC_AUDIO_192KBPS
			};
		}

		public override bool CanConvert(Type objectType)
		{
			// The type is compared exactly, so a nullable AudioBitRateOption does not match it.
			return objectType == typeof(AudioBitRateOption);
		}
	}
}
