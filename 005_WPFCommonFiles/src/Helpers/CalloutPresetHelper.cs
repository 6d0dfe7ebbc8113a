using WPFCommonFiles.DataTypes;
using static NeverTranslateNS.NeverTranslateClass;
using CalloutType = InteropDependencies.Annotations.CalloutType;
using CalloutStyle = InteropDependencies.Annotations.CalloutStyle;

namespace WPFCommonFiles.Helpers
{
    /// <summary>
    /// This class is to help keep callout related information grouped
    /// together.
    /// </summary>
    public static class CalloutPresetHelper
    {
        /// <summary>
        /// returns true if the callout type has presets
        /// </summary>
        /// <param name="type">CalloutType to be checked.</param>
        /// <returns>True if the CalloutType has presets, false otherwise.</returns>
        public static bool IsPresetableType(CalloutType type)
        {
            // Any type not listed here, including values added to the enum later, counts as
            // presetable.
            switch (type)
            {
                case CalloutType.None:
                case CalloutType.Text:
                case CalloutType.Simple:
                case CalloutType.Line:
                case CalloutType.Arrow:
                case CalloutType.Overlay:
                case CalloutType.Hotspot:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// returns what Callout Category from the given Callout Type
        /// </summary>
        /// <param name="type">The Callout Type used for determining the Category.</param>
        /// <returns>The Callout Category</returns>
        public static CalloutCategory CalloutTypeToCategory(CalloutType type)
        {
            switch (type)
            {
                case CalloutType.RemixLineArrow:
                    return CalloutCategory.ArrowAndLine;
                case CalloutType.Blur:
                case CalloutType.Spotlight:
                case CalloutType.Pixelate:
                // Hotspot maps to a category here even though it is not presetable, so these two
                // methods do not cover the same set of types.
                case CalloutType.Hotspot:
                case CalloutType.Highlighter:
                    return CalloutCategory.BlurAndHighlight;
                case CalloutType.RemixShape:
                    return CalloutCategory.Shape;
                case CalloutType.SVG:
                    return CalloutCategory.SketchMotion;
                case CalloutType.RemixCallout:
                    return CalloutCategory.ShapeWithText;
                case CalloutType.Keystroke:
                    return CalloutCategory.Keystroke;
                default:
                    // Indeterminate makes the category checks and the category generation throw.
                    return CalloutCategory.Indeterminate;
            }
        }

        /// <summary>
        /// returns the callout def type given the callout type.
        /// </summary>
        /// <param name="type">The callout type.</param>
        /// <returns>The callout def type.</returns>
        public static string CalloutTypeToCalloutDefType(CalloutType type)
        {
            switch (type)
            {
                case CalloutType.RemixShape:
                case CalloutType.RemixLineArrow:
                case CalloutType.RemixCallout:
                    // All three remix types share one definition name, so the definition name
                    // alone cannot tell them apart.
                    return "remix";
                case CalloutType.Blur:
                    return "TypeWinBlur";
                case CalloutType.Highlighter:
                    return "TypeWinHighlighter";
                case CalloutType.Pixelate:
                    return "TypeWinPixelate";
                case CalloutType.Spotlight:
                    return "TypeWinSpotlight";
                case CalloutType.SVG:
                    return "TypeWinSVG";
                case CalloutType.Keystroke:
                    return "TypeWinKey";
                case CalloutType.Hotspot:
                    return "TypeWinHotspot";
                case CalloutType.Text:
                    return "TypeWinText";
                case CalloutType.Overlay:
                case CalloutType.Arrow:
                    // Overlay and Arrow share the same definition name.
                    return "TypeWinXML";
                case CalloutType.Line:
                    return "TypeWinLine";
                case CalloutType.Simple:
                    return "TypeWinSimple";
            }

            // None and any type that is not listed, all fall through to this value.
            return NeverTranslate("None");
        }

        /// <summary>
        /// Matches a callout category to the callout style used for filtering based on recording type
        /// </summary>
        /// <param name="category">The Callout Category</param>
        /// <returns>The Callout Style</returns>
        public static CalloutStyle CalloutCategoryToCalloutStyle(CalloutCategory category)
        {
            // These categories are the ones taken from the non-remix source folder, and they are
            // offered for every recording type; the remix-based ones are limited to the user
            // style.
            if (category == CalloutCategory.SketchMotion
                || category == CalloutCategory.BlurAndHighlight
                || category == CalloutCategory.Keystroke)
            {
                return CalloutStyle.All;
            }

            return CalloutStyle.User;
        }

        public static bool IsRemix(CalloutType type)
        {
            return type == CalloutType.RemixCallout
                || type == CalloutType.RemixLineArrow
                || type == CalloutType.RemixShape;
        }
    }
}
