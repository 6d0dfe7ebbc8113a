/*
 * Plain data holder for the partner choices: the PowerPoint post-recording prompt and slide-notes
 * import option, and the mobile sharing connection name and temp folder.
 */
using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.ViewModel
{
    public class PreferencesPartnersProperties
    {
        public bool PowerPointPromptAfterRecording { get; set; }
        public PowerPointSlideNotesImportType PowerPointSlideNotesImportChoice { get; set; }

        public string MobileSharingConnectionName { get; set; }

        public string MobileSharingTempDirectory { get; set; }
    }
}
