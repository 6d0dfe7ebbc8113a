/*
 * Plain data holder for the program preferences values: timeline, Smart Focus, waveform,
 * stitching, usage data, canvas size, autosave, interpolation, tool mode, cursor indicators, theme
 * and transcription. It also carries a command slot for opening the autosave folder. Nothing here
 * validates or raises change notifications; values are stored and returned as given.
 */
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.Animations;
using InteropDependencies.Preview;
using WPFCamtasia.ViewModel.Properties;
using WPFCommonFiles;
using WPFCommonFiles.Colors;
using WPFCommonViewModel.Command;

namespace WPFCamtasia.ViewModel
{
    public class PreferencesProgramProperties
    {
        public bool TransitionFullOverlap { get; set; }

        public bool AutoApplySmartFocus { get; set; }

        public bool LockSmartFocusToMaxScale { get; set; }

        public bool MirrorWaveform { get; set; }

        public bool EnableAutoStitch { get; set; }

        public bool SendUsageData { get; set; }

        public CanvasControlSize CanvasControlSize { get; set; }

        public bool AutoSaveEnabled { get; set; }

        public int AutoSaveDuration { get; set; }

        public ICommand OpenAutoSaveFolderCommand { get; set; }

        public InterpolaterType InterpolaterType { get; set; }

        public InteropDependencies.ToolMode ToolMode { get; set; }

        public bool ShowTimelineCursorIndicators { get; set; }
        /// <summary>
        /// No range check is done here, so any int is kept as the theme index.
        /// </summary>
        public int ApplicationThemeIndex { get; set; }

        public bool AllowWhisperTranscription { get; set; }
    }
}
