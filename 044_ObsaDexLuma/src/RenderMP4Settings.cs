/*
 * Enumerations for MP4 export settings: video codec, bitrate mode, average audio bitrate, H.264
 * profile and level.
 */
namespace ObsaDex.Luma
{
	public enum MP4VideoCodec
	{
		MP4_VIDEO_CODEC_H264,
	}

	public enum MP4VideoBitrateMode
	{
		MP4_VIDEO_BITRATEMODE_CONSTANT_BITRATE,
		MP4_VIDEO_BITRATEMODE_CONSTANT_QUANTIZER,
		MP4_VIDEO_BITRATEMODE_VARIABLE_BITRATE
	}

	/// <summary>
	/// Values are implicit, from 0 for 6 kbps upward; MP4_AUDIO_FORMAT_MAX comes after the 28
	/// rates, so its value is 28.
	/// </summary>
	public enum MP4AudioBitrateAverage
	{
		MP4_AUDIO_6KBPS,
		MP4_AUDIO_7KBPS,
		MP4_AUDIO_8KBPS,
		MP4_AUDIO_10KBPS,
		MP4_AUDIO_12KBPS,
		MP4_AUDIO_14KBPS,
		MP4_AUDIO_16KBPS,
		MP4_AUDIO_20KBPS,
		MP4_AUDIO_24KBPS,
		MP4_AUDIO_28KBPS,
		MP4_AUDIO_32KBPS,
		MP4_AUDIO_40KBPS,
		MP4_AUDIO_48KBPS,
		MP4_AUDIO_56KBPS,
		MP4_AUDIO_64KBPS,
		MP4_AUDIO_80KBPS,
		MP4_AUDIO_96KBPS,
		MP4_AUDIO_112KBPS,
		MP4_AUDIO_128KBPS,
		MP4_AUDIO_160KBPS,
		MP4_AUDIO_192KBPS,
		MP4_AUDIO_224KBPS,
		MP4_AUDIO_256KBPS,
		MP4_AUDIO_320KBPS,
		MP4_AUDIO_384KBPS,
		MP4_AUDIO_448KBPS,
		MP4_AUDIO_512KBPS,
		MP4_AUDIO_1024KBPS,
		MP4_AUDIO_FORMAT_MAX
	};

	/// <summary>
	/// HIGH is set to 3, so no name has value 2. Each later alias shares a value with MAIN or HIGH.
	/// Converting such a value to a string may return any one of its names.
	/// </summary>
	public enum MP4VideoProfile
	{
		MP4_VIDEO_PROFILE_BASELINE,
		MP4_VIDEO_PROFILE_MAIN,
		MP4_VIDEO_PROFILE_HIGH = 3,
		// the names the exporter's callers use
		MainProfile = MP4_VIDEO_PROFILE_MAIN,
		X264Main32 = MP4_VIDEO_PROFILE_MAIN,
		High = MP4_VIDEO_PROFILE_HIGH,
		HighProfile = MP4_VIDEO_PROFILE_HIGH,
		MP4VideoProfileHigh = MP4_VIDEO_PROFILE_HIGH,
		H264High = MP4_VIDEO_PROFILE_HIGH
	}

	public enum MP4VideoLevel
	{
		/// <summary>
		/// Each level's value is the digits in its name, with a trailing zero for single-digit
		/// levels (2 becomes 20, 31 stays 31); 1b is 16 and AUTO is 100.
		/// </summary>
		MP4_VIDEO_LEVEL_AUTO = 100,
		MP4_VIDEO_LEVEL_1 = 10,
		MP4_VIDEO_LEVEL_1b = 16,
		MP4_VIDEO_LEVEL_11 = 11,
		MP4_VIDEO_LEVEL_12 = 12,
		MP4_VIDEO_LEVEL_13 = 13,
		MP4_VIDEO_LEVEL_2 = 20,
		MP4_VIDEO_LEVEL_21 = 21,
		MP4_VIDEO_LEVEL_22 = 22,
		MP4_VIDEO_LEVEL_3 = 30,
		MP4_VIDEO_LEVEL_31 = 31,
		MP4_VIDEO_LEVEL_32 = 32,
		MP4_VIDEO_LEVEL_4 = 40,
		MP4_VIDEO_LEVEL_41 = 41,
		MP4_VIDEO_LEVEL_42 = 42,
		MP4_VIDEO_LEVEL_5 = 50,
		MP4_VIDEO_LEVEL_51 = 51
	}
}
