// ReSharper disable CheckNamespace
namespace WPFCommonFiles.Favorites
{
    /// <summary>
    /// Favorites are grouped by category, and an ID only has to be unique within its category.
    /// </summary>
    public enum FavoritesCategoryName
    {
        None,
        Annotation,
        Transition,
        Behavior,
        Animation,
        VisualEffect,
        AudioEffect,
        CursorEffect,
        DynamicCaption,
        // the tool panel's effect lists name the same categories in the plural
        VisualEffects = VisualEffect,
        AudioEffects = AudioEffect,
        CursorEffects = CursorEffect,
        Behaviors = Behavior,
        DynamicCaptions = DynamicCaption
    }
}
