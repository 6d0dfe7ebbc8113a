/*
 * Plain property bag of six default durations held as doubles. No units or ranges are enforced
 * here.
 */
namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// property container: timing args
    /// </summary>
    public class TimingArgs
    {
        /// <summary>
        /// Values are stored unchecked, so zero or negative durations pass through unchanged.
        /// </summary>
        public double TransitionDuration { get; set; }

        public double ImageDuration { get; set; }

        public double CalloutDuration { get; set; }

        public double AnimationDuration { get; set; }

        public double ProductionPreviewDuration { get; set; }

        public double CaptionsDuration { get; set; }
    }
}
