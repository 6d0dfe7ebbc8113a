/*
 * Callout color properties; FillColor is 0 and BorderColor is 1.
 */
namespace WPFCommonFiles.DataTypes
{
	public enum CalloutPropertyType
	{
		FillColor,
		BorderColor,
	}
}
