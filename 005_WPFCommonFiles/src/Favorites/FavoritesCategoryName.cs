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
        // the favorites picker's entry for every category at once
        All,
        // the tool panel and the favorites view name the same categories in the plural, callouts for annotations
        Callout = Annotation,
        Callouts = Annotation,
        Animations = Animation,
        VisualEffects = VisualEffect,
        AudioEffects = AudioEffect,
        CursorEffects = CursorEffect,
        Behaviors = Behavior,
        DynamicCaptions = DynamicCaption
    }
}
