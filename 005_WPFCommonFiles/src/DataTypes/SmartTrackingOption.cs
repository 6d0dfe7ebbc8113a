/*
 * Smart tracking choices; UndefinedOption is 0, the value of an unset field.
 */
namespace WPFCommonFiles.DataTypes
{
	public enum SmartTrackingOption
	{
		UndefinedOption,
		Merge,
		RemoveAll
	}
}
