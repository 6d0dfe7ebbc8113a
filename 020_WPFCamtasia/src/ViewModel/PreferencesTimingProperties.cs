/*
 * Carries six default-duration preferences as doubles: transitions, images, callouts, animations,
 * production preview and captions.
 */
namespace WPFCamtasia.ViewModel
{
    public class PreferencesTimingProperties
    {
        public double TransitionDuration { get; set; }

        public double ImageDuration { get; set; }

        public double CalloutDuration { get; set; }

        public double AnimationDuration { get; set; }

        public double ProductionPreviewDuration { get; set; }

        public double CaptionsDuration { get; set; }

    }
}
