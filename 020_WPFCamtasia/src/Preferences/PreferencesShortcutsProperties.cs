/*
 * Plain holder of eight gesture strings, one for each timeline action, with no behavior of its
 * own.
 */
namespace WPFCamtasia.Preferences
{
	public class PreferencesShortcutsProperties
	{
		public string CalloutGesture { get; set; }
		public string AnimationGesture { get; set; }
		public string CaptionGesture { get; set; }
		public string TransitionGesture { get; set; }
		public string MarkerGesture { get; set; }
		public string QuizGesture { get; set; }
		public string SplitGesture { get; set; }
		public string ExtendFrameGesture { get; set; }
	}
}
