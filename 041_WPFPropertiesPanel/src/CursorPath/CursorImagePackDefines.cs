/*
 * Names the cursor image packs as string constants. The recorded-cursors pack is keyed by a fixed
 * identifier string rather than a word.
 */
namespace WPFPropertiesPanel.CursorPath
{
    public static class CursorImagePackDefines
    {
        public const string WindowsCursorsPackName = "Windows";
        public const string MacCursorsPackName = "Mac";
        public const string RecordedCursorsPackName = "2b7b6af1-7a1f-11e2-83d0-0017f200be7f";
        public const string CustomCursorsPackName = "Custom";
    }
}
