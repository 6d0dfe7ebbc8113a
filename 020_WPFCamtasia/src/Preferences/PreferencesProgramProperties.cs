/*
 * Plain data holder for the program preferences that the program view model's ProgramChoicesFromUI
 * gathers. It has one settable property per setting and does no validation of its own, so any
 * range rules live in the view model.
 */
using InteropDependencies;
using InteropDependencies.Preview;
using InteropDependencies.Animations;

namespace WPFCamtasia.Preferences
{
    public class PreferencesProgramProperties
    {
        public bool TransitionFullOverlap { get; set; }
        public bool AutoApplySmartFocus { get; set; }
        public bool AutoApplySmoothCursor { get; set; }
        public bool MirrorWaveform { get; set; }
        public bool EnableAutoStitch { get; set; }
        public bool SendUsageData { get; set; }
        public CanvasControlSize CanvasControlSize { get; set; }
        public bool ProjectRecoveryEnabled { get; set; }
        public int ProjectRecoveryDuration { get; set; }
        public InterpolaterType InterpolaterType { get; set; }
        public ToolMode ToolMode { get; set; }
        public bool ShowTimelineCursorIndicators { get; set; }
        public int ApplicationThemeIndex { get; set; }

    }
}
