/*
 * Plain property bag holding eight keyboard gesture strings, one for each editing action. Nothing
 * here parses or validates them.
 */
namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// property container: hotkey args
    /// </summary>
    public class HotkeyArgs
    {
        /// <summary>
        /// Each gesture is stored as raw text. Any format rules belong to the code that reads or
        /// writes these values.
        /// </summary>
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
