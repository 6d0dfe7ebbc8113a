/*
 * Audio effects panel with one ToolItemsViewModel, an Initialize step, and favorite item lookup.
 */
using WPFCommonFiles.Favorites;

namespace WPFCamtasia.ToolPanel.Effects
{
    public interface IToolPanelAudioEffectsViewModel : IFavoriteItemsFinder
    {
        ToolItemsViewModel ToolItemsViewModel { get; }
        void Initialize();
    }
}
