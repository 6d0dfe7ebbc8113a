/*
 * Values come from member order alone, so None is 0 and each later name is one more than the name
 * above it.
 */
namespace InteropDependencies.Annotations
{
    /// <summary>
    /// The kinds of annotation (callout) the engine draws. The k-prefixed names are the engine's older names.
    /// </summary>
    public enum CalloutType
    {
        None,
        SVG,
        Text,
        Simple,
        Line,
        Arrow,
        Overlay,
        Blur,
        Highlighter,
        Spotlight,
        Pixelate,
        SpotlightOrPixelate,
        Hotspot,
        Keystroke,
        Key,
        MotionWithBackground,
        MotionWithGlow,
        MotionWithShadow,
        SketchMotion,
        /// <summary>
        /// C# names are case-sensitive, so Remix (19) and REMIX (20) are two separate members with
        /// different values.
        /// </summary>
        Remix,
        REMIX,
        RemixCallout,
        RemixLineArrow,
        RemixShape,
        RichLite,
        Connector,
        /// <summary>
        /// Counting on from Connector, kCalloutTypeNone is 26, not 0 like None; inserting a member
        /// anywhere above shifts it and every later value.
        /// </summary>
        kCalloutTypeNone,
        kCalloutTypeBlur,
        kCalloutTypeBrush,
        kCalloutTypeDynamicCaption,
        kCalloutTypeKeystroke,
        kCalloutTypeMouseHighlight,
        kCalloutTypePixelate,
        kCalloutTypePointer,
        kCalloutTypeRemix,
        kCalloutTypeSpotlight
    }
}
