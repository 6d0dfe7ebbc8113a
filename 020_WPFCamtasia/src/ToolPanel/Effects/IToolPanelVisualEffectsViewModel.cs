/*
 * Visual effects panel with two item lists, effects and filters, plus Initialize and favorite
 * lookup.
 */
using WPFCommonFiles.Favorites;

namespace WPFCamtasia.ToolPanel.Effects
{
    public interface IToolPanelVisualEffectsViewModel : IFavoriteItemsFinder
    {
        ToolItemsViewModel EffectToolItemsViewModel { get; }
        ToolItemsViewModel FilterToolItemsViewModel { get; }
        void Initialize();
    }
}
