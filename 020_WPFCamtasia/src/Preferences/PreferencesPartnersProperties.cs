/*
 * Plain data holder for the partner preferences that the partners view model collects from the UI,
 * with no logic of its own.
 */
using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.Preferences
{
    public class PreferencesPartnersProperties
    {
        public bool PowerPointPromptAfterRecording { get; set; }
        public PowerPointSlideNotesImportType PowerPointSlideNotesImportChoice { get; set; }
        public string? MobileSharingConnectionName { get; set; }
        public string? MobileSharingTempDirectory { get; set; }

    }
}
