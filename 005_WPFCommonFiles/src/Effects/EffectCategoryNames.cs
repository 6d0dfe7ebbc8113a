// ReSharper disable CheckNamespace

namespace WPFCommonFiles.Effects
{
    /// <summary>
    /// Category identifier strings; most values begin with "category".
    /// </summary>
    public static class EffectCategoryNames
    {
        public const string VisualEffects = "categoryVisualEffects";
        public const string AudioEffects = "categoryAudioEffects";
        public const string CursorEffects = "categoryCursorEffects";
        public const string CursorClickEffects = "categoryClickEffects";
        public const string Behaviors = "categoryBehaviors";
        /// <summary>
        /// This value lacks the "category" prefix, so a check for that prefix misses it.
        /// </summary>
        public const string DynamicCaptions = "caption";
        /// <summary>
        /// Capitalized, unlike the lowercase click categories in AddOnEffectDefines. Click effect
        /// values in EffectNames, such as "LeftClickRings", begin with these prefixes.
        /// </summary>
        public const string LeftCursorClickEffectPrefix = "Left";
        public const string RightCursorClickEffectPrefix = "Right";
    }
}
