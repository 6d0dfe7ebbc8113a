using WPFElementsRes.Properties;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// property container: advanced args
    /// </summary>
    public class AdvancedArgs
    {
        /// <summary>
        /// Instance values are plain settings with no validation; DaysBetweenCheck accepts any int.
        /// </summary>
        public bool AllowUpgradeCheck { get; set; }

        public int DaysBetweenCheck { get; set; }

        public bool PromptToCheck { get; set; }

        public bool UseGPUScaling { get; set; }

        public bool UseGPUDecoding { get; set; }

        /// <summary>
        /// The static Text_ strings below are read from Resources once, when the type is first
        /// used, so the UI culture must be set before then; later culture changes leave them as
        /// they were.
        /// </summary>
        public bool CopyAssetsToLibrary { get; set; }

        /// <summary>
        /// Text - Copy assets to the library
        /// </summary>
        public static readonly string Text_CopyAssets = Resources.IDS_Copy_To_Library;

        /// <summary>
        /// Text = Link assets to the asset location
        /// </summary>
        public static readonly string Text_LinkAssets = Resources.IDS_Link_To_Asset;

        /// <summary>
        /// Text - Leverage GPU power to process video scaling and decreasing production render times.
        /// </summary>
        public static readonly string Text_GPUScaling = Resources.IDS_GPU_Scaling;

        /// <summary>
        /// Text - Leverage GPU power to speed up playback and reduce CPU utilization when scaling and rendering video.
        /// </summary>
        public static readonly string Text_GPUDecoding = Resources.IDS_GPU_Decoding;

        /// <summary>
        /// Text - The current system's graphics card lacks required features. To maintain stability acceleration is disabled.
        /// </summary>
        public static readonly string Text_GPUNone = Resources.IDS_GPU_None;

        /// <summary>
        /// Cleanup library command.
        /// </summary>
        public System.Windows.Input.ICommand CleanupLibraryCommand { get; set; }

        /// <summary>
        /// Whether to show superscripts tips.
        /// </summary>
        public bool ShowAdvancedToolTips { get; set; }

        /// <summary>
        /// Whether the Hint reset checkbox is selected
        /// </summary>
        public bool? ShowAllTips { get; set; }

        /// <summary>
        /// The temporary datastore folder path
        /// </summary>
        public string TempDataStoreDirectory { get; set; }
    }
}
