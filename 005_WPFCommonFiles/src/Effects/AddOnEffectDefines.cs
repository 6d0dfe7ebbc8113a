/*
 * Add-on type and category strings. The click categories are lowercase "left" and "right", unlike
 * the capitalized prefixes in EffectCategoryNames.
 */
namespace WPFCommonFiles.Effects
{
    public static class AddOnEffectDefines
    {
        public const string AddOnEffectType = "effect";
        public const string AddOnCursorType = "cursor";
        public const string AddOnClickType = "click";
        public const string RightClickCategory = "right";
        public const string LeftClickCategory = "left";
        public const string VisualCategory = "Visual";
    }
}
