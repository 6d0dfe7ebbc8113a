/*
 * Tool modes with explicit values from 0 to 13; None, at 0, is the default value.
 */
namespace WPFCommonFiles.DataTypes
{
	public enum ToolMode
	{
		None = 0,
		MediaBin = 1,
		Favorites = 2,
		Library = 3,
		Callouts = 4,
		VisualEffects = 5,
		AudioEffects = 6,
		Transitions = 7,
		CursorEffects = 8,
		Animation = 9,
		VoiceNarration = 10,
		Captions = 11,
		Behaviors = 12,
		AssetService = 13
	}
}
