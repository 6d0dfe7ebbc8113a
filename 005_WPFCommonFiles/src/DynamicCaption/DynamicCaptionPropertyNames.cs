/*
 * Property key strings for dynamic caption styling, each starting with "dynamic-caption-". The
 * groups cover the current word, word timing and opacity, the word rectangle, the block transition
 * and the background. Each color has a separate opacity key, formed as the color key plus
 * "-alpha"; for example, "...-word-rectangle-color" pairs with "...-word-rectangle-color-alpha".
 */
namespace WPFCommonFiles.DynamicCaption
{
    public static class DynamicCaptionPropertyNames
    {
        /// <summary>
        /// Anything matching keys by text depends only on these string values. Renaming a constant
        /// leaves its key unchanged, but editing a value changes the key itself.
        /// </summary>
        public const string CWEnabled = "dynamic-caption-current-word-enabled";
        public const string CWColor = "dynamic-caption-current-word-color";
        public const string CWColorOpacity = "dynamic-caption-current-word-color-alpha";
        public const string CWStroke = "dynamic-caption-current-word-stroke-color";
        public const string CWStrokeOpacity = "dynamic-caption-current-word-stroke-color-alpha";
        public const string CWStrokeExtraWidth = "dynamic-caption-current-word-stroke-extra-width";
        public const string CWWordGlow = "dynamic-caption-current-word-glow-radius";
        public const string CWWordScale = "dynamic-caption-current-word-extra-scale";

        public const string WordEasingDuration = "dynamic-caption-word-easing-duration";
        /// <summary>
        /// These two keys end in "-opacity" rather than "-alpha", unlike the color opacity keys in
        /// this class.
        /// </summary>
        public const string PastWordOpacity = "dynamic-caption-past-word-opacity";
        public const string FutureWordOpacity = "dynamic-caption-future-word-opacity";
        public const string PerSentenceParagraph = "dynamic-caption-new-paragraph-for-each-sentence";

        public const string WordRectColor = "dynamic-caption-word-rectangle-color";
        public const string WordRectColorOpacity = "dynamic-caption-word-rectangle-color-alpha";
        public const string WordRectExtraSize = "dynamic-caption-word-rectangle-extra-size";
        public const string WordRectTransitionTime = "dynamic-caption-word-rectangle-transition-time";
        public const string WordRectCornerRadius = "dynamic-caption-word-rectangle-corner-radius";

        public const string TransitionName = "dynamic-caption-block-transition-name";
        public const string TransitionReverse = "dynamic-caption-block-transition-reverse";
        public const string TransitionDuration = "dynamic-caption-block-transition-duration";

        public const string BackgroundFill = "dynamic-caption-background-fill-color";
        public const string BackgroundFillOpacity = "dynamic-caption-background-fill-color-alpha";
        public const string BackgroundCornerRadius = "dynamic-caption-background-corner-radius";
    }
}
