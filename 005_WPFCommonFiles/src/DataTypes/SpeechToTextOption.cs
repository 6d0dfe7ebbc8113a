/*
 * Speech-to-text scope choices; UndefinedOption is 0, the value of an unset field.
 */
namespace WPFCommonFiles.DataTypes
{
	public enum SpeechToTextOption
	{
		UndefinedOption,
		EntireTimeline,
		SelectedMedia
	}
}
