using InteropDependencies.Annotations;
using NeverTranslateNS;
using WPFCommonFiles.DataTypes;
using CalloutStyle = InteropDependencies.Annotations.CalloutStyle;
using CalloutType = InteropDependencies.Annotations.CalloutType;

namespace WPFCamtasia.ToolPanel.Annotations
{
    /// <summary>
    /// Encapsulates methods related to controlling preset behavior from callouts.
    /// </summary>
    public static class CalloutPresetHelper
    {
        /// <summary>
        /// Gets a value indicating whether or not the stipulated <see cref="CalloutType"/>
        /// behaves like a preset, e.g. all callout types except for <see cref="CalloutType.None"/>.
        /// </summary>
        /// <param name="type">
        /// The callout type to determine presetability for.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the type behaves as a preset; <see langword="false"/> otherwise.
        /// </returns>
        public static bool IsPresetableType(CalloutType type)
        {
            // Every type except None counts as a preset, so new enum members become presetable
            // without a change here.
            return type != CalloutType.None;
        }

        /// <summary>
        /// Converts a <see cref="CalloutType"/> to its associated <see cref="CalloutCategory"/>.
        /// </summary>
        /// <param name="type">
        /// The callout type to convert.
        /// </param>
        /// <returns>
        /// The category corresponding to the <paramref name="type"/>.
        /// </returns>
        public static CalloutCategory CalloutTypeToCategory(CalloutType type)
        {
            // Unlisted types, including None, yield Indeterminate, which AnnotationTabConverter
            // rejects with an ArgumentException.
            return type switch
            {
                CalloutType.MotionWithBackground => CalloutCategory.CalloutWith,
                CalloutType.Blur or
                CalloutType.Highlighter or
                CalloutType.Spotlight or
                CalloutType.Pixelate => CalloutCategory.BlurHighlight,
                CalloutType.SVG => CalloutCategory.SketchMotion,
                CalloutType.MotionWithGlow => CalloutCategory.CalloutWithout,
                CalloutType.MotionWithShadow => CalloutCategory.Callout,
                CalloutType.Key => CalloutCategory.KeyboardMouse,
                _ => CalloutCategory.Indeterminate
            };
        }

        /// <summary>
        /// Converts a <see cref="CalloutType"/> to its associated NEEQFS "type" string.
        /// This string is used to request a callout from <see cref="InteropDependencies.Xml.CalloutDef"/>.
        /// </summary>
        /// <param name="type">
        /// The callout type to convert.
        /// </param>
        /// <returns>
        /// The NEEQFS "type" string corresponding to the <paramref name="type"/>.
        /// </returns>
        public static string CalloutTypeToCalloutDefType(CalloutType type)
        {
            // The three Motion types share "remix", so the string alone cannot recover the type.
            // CalloutViewModel.GetCalloutType needs the category to tell them apart. These
            // literals must match those compared in CalloutViewModel.HasGlyph and GetCalloutType.
            // Unlisted types return "None".
            return type switch
            {
                CalloutType.MotionWithShadow or
                CalloutType.MotionWithBackground or
                CalloutType.MotionWithGlow => "remix",
                CalloutType.Blur => "TypeWinBlur",
                CalloutType.Highlighter => "TypeWinHighlighter",
                CalloutType.Pixelate => "TypeWinPixelate",
                CalloutType.Spotlight => "TypeWinSpotlight",
                CalloutType.SVG => "TypeWinSVG",
                CalloutType.Key => "TypeWinKey",
                _ => NeverTranslateClass.NeverTranslate("None")
            };
        }

        /// <summary>
        /// Converts a <see cref="CalloutCategory"/> to its associated <see cref="CalloutStyle"/>.
        /// </summary>
        /// <param name="category">
        /// The category to convert.
        /// </param>
        /// <returns>
        /// The callout style corresponding to the <paramref name="category"/>.
        /// </returns>
        public static CalloutStyle CalloutCategoryToCalloutStyle(CalloutCategory category)
        {
            // SketchMotion, BlurHighlight and KeyboardMouse map to the BlurHighlight style. Every
            // other category, Indeterminate included, maps to SketchMotion.
            return category is CalloutCategory.SketchMotion or
                               CalloutCategory.BlurHighlight or
                               CalloutCategory.KeyboardMouse 
                                    ? CalloutStyle.BlurHighlight
                                    : CalloutStyle.SketchMotion;
        }

        /// <summary>
        /// Gets a value indicating whether the given callout instance is a member of the "remix" family.
        /// </summary>
        /// <param name="type">The callout to analyze.</param>
        /// <returns><see langword="true"/> if "remix" style; <see langword="false"/> otherwise.</returns>
        public static bool IsRemix(CalloutType type)
        {
            // These are the same three types that CalloutTypeToCalloutDefType maps to "remix".
            // Keep the two lists in sync.
            return type is CalloutType.MotionWithShadow or 
                           CalloutType.MotionWithBackground or 
                           CalloutType.MotionWithGlow;
        }
    }
}
