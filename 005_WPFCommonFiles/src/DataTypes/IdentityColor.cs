/*
 * Six identity color values, numbered 0 through 5 in declaration order.
 */
namespace WPFCommonFiles.DataTypes
{
	public enum IdentityColor
	{
		CamtasiaColor,
		CamtasiaDarkColor,
		CamtasiaBrightColor,
		TextBrightColor,
		TextColor,
		DropShadowColor
	}
}
