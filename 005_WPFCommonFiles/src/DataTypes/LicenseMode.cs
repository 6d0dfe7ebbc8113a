/*
 * Four license modes, valued from Beta 0 through Normal 3.
 */
namespace WPFCommonFiles.DataTypes
{
	public enum LicenseMode
	{
		Beta,
		Lectora,
		Steam,
		Normal
	}
}
