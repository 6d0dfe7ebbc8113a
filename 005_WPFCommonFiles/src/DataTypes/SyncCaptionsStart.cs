/*
 * Caption sync start points; None is 0, the value of an unset field.
 */
namespace WPFCommonFiles.DataTypes
{
	public enum SyncCaptionsStart
	{
		None,
		Playhead,
		Beginning
	}
}
