/*
 * Carries eight hotkey preferences as gesture strings, covering callouts, animations, captions,
 * transitions, markers, quizzes, splits and frame extension.
 */
namespace WPFCamtasia.ViewModel
{
    public class PreferencesHotkeysProperties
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
