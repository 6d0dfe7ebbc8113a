/*
 * Vertical text alignments; DefaultAlignment is 0, so it is the unset default.
 */
namespace WPFCommonFiles.DataTypes
{
	public enum FontVerticalAlignment
	{
		DefaultAlignment,
		TopAlignment,
		MiddleAlignment,
		BottomAlignment,
	}
}
