/*
 * Wraps a cursor path line type and exposes a display name taken from localized resources, so each
 * Curved or Straight value shows its own text.
 */
using WPFElementsRes.Properties;
using InteropDependencies.CursorPath;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorPathLineTypeItem
    {
        public CursorPathLineType Type { get; }

        public CursorPathLineTypeItem(CursorPathLineType type)
        {
            Type = type;
        }

        /// <summary>
        /// The name is looked up again on each read rather than stored.
        /// </summary>
        public string DisplayName => ToDisplayName();

        string ToDisplayName()
        {
            switch (Type)
            {
                case CursorPathLineType.Curved:
                    return Resources.IDS_Cursor_Path_Line_Type_Curved;
                case CursorPathLineType.Straight:
                    return Resources.IDS_Cursor_Path_Line_Type_Straight;
            }
            // Any type other than Curved or Straight gets an empty name.
            return string.Empty;
        }
    }
}
