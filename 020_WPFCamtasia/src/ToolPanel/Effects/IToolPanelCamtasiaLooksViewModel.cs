using WPFCommonFiles.Favorites;

namespace WPFCamtasia.ToolPanel.Effects
{
    /// <summary>
    /// View model for the camtasia looks tab on the tool panel
    /// </summary>
    public interface IToolPanelCamtasiaLooksViewModel : IFavoriteItemsFinder
    {
        /// <summary>
        /// Fills ToolItemsViewModel from the repository. Repeated calls re-sync the same container.
        /// </summary>
        void Initialize();
        ToolItemsViewModel ToolItemsViewModel { get; }
    }
}
