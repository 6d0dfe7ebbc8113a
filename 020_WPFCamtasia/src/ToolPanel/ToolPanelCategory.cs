/*
 * Effect groups of the tool panel.
 */
namespace WPFCamtasia.ToolPanel
{
    public enum ToolPanelCategory
    {
        /// <summary>
        /// None takes 0, so the real categories start at 1.
        /// </summary>
        None = 0,
        VisualEffects,
        AudioEffects,
        Behaviors,
        CursorEffects,
        LeftClickCursorEffects,
        RightClickCursorEffects,
        DynamicCaptions,
    }
}
