/*
 * Plain property bag for integration settings: a prompt flag, a slide-notes import choice, a
 * connection name and temporary folder paths.
 */
using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// property container: partners args
    /// </summary>
    public class PartnersArgs
    {
        public bool PowerPointPromptAfterRecording { get; set; }

        public PowerPointSlideNotesImportType PowerPointSlideNotesImportChoice { get; set; }

        public string MobileSharingConnectionName { get; set; }

        /// <summary>
        /// Folder paths are stored exactly as given. Nothing here checks that they exist or are
        /// writable.
        /// </summary>
        public string MobileSharingTempDirectory { get; set; }

        public string GoogleDriveTempDirectory { get; set; }
    }
}
