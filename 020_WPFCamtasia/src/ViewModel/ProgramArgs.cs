using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// property container: program args 
    /// </summary>
    public class ProgramArgs
    {
        /// <summary>
        /// Plain holder: no property validates or raises change notifications, so ranges such as
        /// AutoSaveDuration must be enforced by whoever fills it.
        /// </summary>
        public bool TransitionFullOverlap { get; set; }

        public bool AutoApplySmartFocus { get; set; }

        public bool LockSmartFocusToMaxScale { get; set; }

        public bool MirrorWaveform { get; set; }

        /// <summary>
        /// Whether auto stitch is enabled.
        /// </summary>
        public bool EnableAutoStitch { get; set; }

        /// <summary>
        /// Whether to sent anonymous usage data.
        /// </summary>
        public bool SendUsageData { get; set; }

        /// <summary>
        /// Enables auto save
        /// </summary>
        public bool AutoSaveEnabled { get; set; }

        /// <summary>
        /// Selected interval for auto saving.
        /// </summary>
        public int AutoSaveDuration { get; set; }

        /// <summary>
        /// Open Auto Save folder command.
        /// </summary>
        public System.Windows.Input.ICommand OpenAutoSaveFolderCommand { get; set; }
    }
}
