/*
 * Cursor effects panel with three item lists, one per CursorTab value, and the current tab.
 */
using WPFCommonFiles.Favorites;

namespace WPFCamtasia.ToolPanel.Effects
{
    public interface IToolPanelCursorEffectsViewModel : IFavoriteItemsFinder
    {
        /// <summary>
        /// An int form of CursorTab: 0 is cursor, 1 left click, 2 right click.
        /// </summary>
        int CurrentCursorTab { get; set; }
        ToolItemsViewModel CursorEffects { get; }
        ToolItemsViewModel LeftClickCursorEffects { get; }
        ToolItemsViewModel RightClickCursorEffects { get; }
        void Initialize();
        void ShowCursorTab(CursorTab tab);
    }
}
