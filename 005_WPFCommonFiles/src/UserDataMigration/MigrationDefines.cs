/*
 * String names for migrations; each value equals its constant's identifier, so
 * nameof(MigrationDefines.LUTs) and MigrationDefines.LUTs give the same "LUTs" string.
 */
namespace WPFCommonFiles.UserDataMigration;

public static class MigrationDefines
{
    public const string LUTs = "LUTs";
    public const string Annotations = "Annotations";
    public const string AudioEffects = "AudioEffects";
    public const string CursorEffects = "CursorEffects";
    /// <summary>
    /// Left-click and right-click variants are separate names from CursorEffects.
    /// </summary>
    public const string LeftClickCursorEffects = "LeftClickCursorEffects";
    public const string RightClickCursorEffects = "RightClickCursorEffects";
    public const string Behaviors = "Behaviors";
    public const string VisualEffects = "VisualEffects";
    public const string CustomCursors = "CustomCursors";
    public const string DynamicCaptions = "DynamicCaptions";
}
