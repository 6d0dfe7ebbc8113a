/*
 * Cursor tabs 0 to 2; IToolPanelCursorEffectsViewModel shows one through ShowCursorTab.
 */
namespace WPFCamtasia.ToolPanel.Effects
{
    public enum CursorTab
    {
        Cursor = 0,
        LeftClick,
        RightClick
    }
}
