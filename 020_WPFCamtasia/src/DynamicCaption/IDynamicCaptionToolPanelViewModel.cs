using WPFCommonFiles.Favorites;

namespace WPFCamtasia.DynamicCaption
{
    /// <summary>
    /// Also acts as the favorites finder for the caption tool panel.
    /// </summary>
    public interface IDynamicCaptionToolPanelViewModel : IFavoriteItemsFinder
    {
        /// <summary>
        /// Responsible for owning a <see cref="TranscriptData"/> and managing changes to that data.
        /// </summary>
        TranscriptEditorViewModel TranscriptEditorViewModel { get; }

        /// <summary>
        /// Initialize the DynamicCaption Tool Panel VM.
        /// </summary>
        void Initialize();
    }
}
