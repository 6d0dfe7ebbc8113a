/*
 * Extension methods that turn preview context menu item ids and replace options into display text
 * from the string resources, so menus need no switches of their own. Any value without a case
 * here, including enum members added later, gets an empty string rather than an exception.
 */
using InteropDependencies;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Helpers
{
    public static class PreviewContextMenuHelper
    {
        /// <summary>
        /// Maps each point, path, anchor and ruler-guide item to its resource string; the two
        /// ruler-guide items use the general context menu strings rather than the preview ones.
        /// </summary>
        public static string ToDisplayString(this PreviewContextMenuItemID item)
        {
            switch (item)
            {
                case PreviewContextMenuItemID.AddPointItem:
                    return Resources.IDS_Preview_ContextMenu_AddPoint;
                case PreviewContextMenuItemID.DeletePointItem:
                    return Resources.IDS_Preview_ContextMenu_DeletePoint;
                case PreviewContextMenuItemID.ExtendPathItem:
                    return Resources.IDS_Preview_ContextMenu_ExtendPath;
                case PreviewContextMenuItemID.CenterAnchor:
                    return Resources.IDS_Preview_ContextMenu_CenterAnchor;
				case PreviewContextMenuItemID.RemoveRulerGuide:
                    return Resources.IDS_ContextMenu_RemoveRulerGuide;
                case PreviewContextMenuItemID.RemoveAllRulerGuides:
                    return Resources.IDS_ContextMenu_RemoveAllRulerGuides;
				case PreviewContextMenuItemID.AddMediaPathPoint:
                    return Resources.IDS_Preview_ContextMenu_AddMediaPathPoint;
                case PreviewContextMenuItemID.DeleteMediaPathPoint:
                    return Resources.IDS_Preview_ContextMenu_DeleteMediaPathPoint;
                case PreviewContextMenuItemID.ExtendMediaPath:
                    return Resources.IDS_Preview_ContextMenu_ExtendMediaPath;

            }
            // Reached for any id with no case above, so callers get an empty label instead of a
            // failure.
            return string.Empty;
        }

        /// <summary>
        /// Same mapping for the replace choices, from ripple replace through replace with clip
        /// speed.
        /// </summary>
        public static string ToDisplayString(this PreviewReplaceOption item)
        {
            switch (item)
            {
                case PreviewReplaceOption.RippleReplace:
                    return Resources.IDS_Menu_Ripple_Replace;
                case PreviewReplaceOption.Replace:
                    return Resources.IDS_Replace;
                case PreviewReplaceOption.ReplaceFromStart:
                    return Resources.IDS_Menu_Replace_From_Start;
                case PreviewReplaceOption.ReplaceFromEnd:
                    return Resources.IDS_Menu_Replace_From_End;
                case PreviewReplaceOption.ReplaceWithClipSpeed:
                    return Resources.IDS_Menu_Replace_With_Clip_Speed;
            }
            // Unlisted replace options also fall through to an empty label.
            return string.Empty;
        }
    }

}
