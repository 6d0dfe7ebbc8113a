/*
 * Horizontal text alignments; DefaultAlignment is 0, so it is the unset default.
 */
namespace WPFCommonFiles.DataTypes
{
	public enum FontHorizontalAlignment
	{
		DefaultAlignment,
		LeftAlignment,
		CenterAlignment,
		RightAlignment,
	}
}
