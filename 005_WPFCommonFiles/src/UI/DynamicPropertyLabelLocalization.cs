/*
 * Three lookup tables turn internal identifiers into localized display text. One is for effect
 * property names, one for effect names, and one for dynamic caption setting keys. Each table is a
 * static readonly dictionary filled once, when the class's static fields are initialized, with
 * whatever the generated resource properties return at that moment; the tables are not refilled
 * later. Callers look up a raw identifier and get a resource string back. A lookup through the
 * indexer with an unlisted key throws KeyNotFoundException, so callers that may meet unknown names
 * need TryGetValue or ContainsKey.
 */
using System;
using System.Collections.Generic;

using NeverTranslateNS;
using WPFCommonFiles;

namespace WPFCommonFiles.UI
{
    /// <summary>
    /// The class holds only data: it has no methods, and the three fields do not depend on one
    /// another. The readonly modifier fixes only the field references, so the dictionary contents
    /// stay writable through the public fields.
    /// </summary>
    public static class DynamicPropertyLabelLocalization
    {
        /// <summary>
        /// Maps property identifiers to label strings. The comparer is OrdinalIgnoreCase, so
        /// "angle", "Angle" and "ANGLE" all find the same entry; this makes the lowercase
        /// "clickDuration" key match "ClickDuration" as well. Entries are added with index
        /// initializers, which call the indexer setter, so two keys that differ only by case would
        /// not throw: the later one silently replaces the earlier. Adding "Offset.X", for example,
        /// would overwrite "Offset.x". Several identifiers share one label. "Number", "NumBlinds"
        /// and "Count" all give IDS_PropertyLabel_Count, "clickDuration" and "Duration" both give
        /// IDS_PropertyLabel_Duration, and "Random" gives IDS_PropertyLabel_Randomize.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyLabelDictionary = new(StringComparer.OrdinalIgnoreCase) {
            // Standard Properties
            [NeverTranslateClass.NeverTranslate("Amount")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Amount,
            [NeverTranslateClass.NeverTranslate("Amplitude")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Amplitude,
            [NeverTranslateClass.NeverTranslate("Angle")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Angle,
            [NeverTranslateClass.NeverTranslate("AngularDensity")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_AngularDensity,
            [NeverTranslateClass.NeverTranslate("Aspect")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Aspect,
            [NeverTranslateClass.NeverTranslate("Background")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Background,
            [NeverTranslateClass.NeverTranslate("BackgroundColor")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_BackgroundColor,
            [NeverTranslateClass.NeverTranslate("BarHeight")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_BarHeight,
            [NeverTranslateClass.NeverTranslate("BarWidth")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_BarWidth,
            [NeverTranslateClass.NeverTranslate("BgIntensity")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_BgIntensity,
            [NeverTranslateClass.NeverTranslate("BgSpeed")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_BgSpeed,
            [NeverTranslateClass.NeverTranslate("Blend")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Blend,
            [NeverTranslateClass.NeverTranslate("Blue")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Blue,
            [NeverTranslateClass.NeverTranslate("Blur")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Blur,
            [NeverTranslateClass.NeverTranslate("BokehBrightness")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_BokehBrightness,
            [NeverTranslateClass.NeverTranslate("BokehDensity")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_BokehDensity,
            [NeverTranslateClass.NeverTranslate("BokehSize")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_BokehSize,
            [NeverTranslateClass.NeverTranslate("Bottom")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Bottom,
            [NeverTranslateClass.NeverTranslate("Brightness")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Brightness,
            [NeverTranslateClass.NeverTranslate("CameraTilt")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_CameraTilt,
            [NeverTranslateClass.NeverTranslate("CameraY")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_CameraY,
            [NeverTranslateClass.NeverTranslate("ChromaticShift")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_ChromaticShift,
            [NeverTranslateClass.NeverTranslate("CircularGradient")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_CircularGradient,
            [NeverTranslateClass.NeverTranslate("clickDuration")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Duration,
            [NeverTranslateClass.NeverTranslate("Clockwise")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Clockwise,
            [NeverTranslateClass.NeverTranslate("Color")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Color,
            [NeverTranslateClass.NeverTranslate("ColorDist")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_ColorDist,
            [NeverTranslateClass.NeverTranslate("Columns")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Columns,
            [NeverTranslateClass.NeverTranslate("CornerRadius")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_CornerRadius,
            [NeverTranslateClass.NeverTranslate("Count")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Count,
            [NeverTranslateClass.NeverTranslate("Depth")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Depth,
            [NeverTranslateClass.NeverTranslate("Direction")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Direction,
            [NeverTranslateClass.NeverTranslate("Distance")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Distance,
            [NeverTranslateClass.NeverTranslate("Distortion")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Distortion,
            [NeverTranslateClass.NeverTranslate("Duration")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Duration,
            [NeverTranslateClass.NeverTranslate("End")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_End,
            [NeverTranslateClass.NeverTranslate("Feather")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Feather,
            [NeverTranslateClass.NeverTranslate("Feathering")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Feathering,
            [NeverTranslateClass.NeverTranslate("FlipX")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_FlipX,
            [NeverTranslateClass.NeverTranslate("FlipY")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_FlipY,
            [NeverTranslateClass.NeverTranslate("Frequency")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Frequency,
            [NeverTranslateClass.NeverTranslate("Glare")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Glare,
            [NeverTranslateClass.NeverTranslate("Glow")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Glow,
            [NeverTranslateClass.NeverTranslate("Green")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Green,
            [NeverTranslateClass.NeverTranslate("Grid")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Grid,
            [NeverTranslateClass.NeverTranslate("GridBrightness")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_GridBrightness,
            [NeverTranslateClass.NeverTranslate("Height")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Height,
            [NeverTranslateClass.NeverTranslate("HueShift")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_HueShift,
            [NeverTranslateClass.NeverTranslate("InnerRadius")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_InnerRadius,
            [NeverTranslateClass.NeverTranslate("Intensity")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Intensity,
            [NeverTranslateClass.NeverTranslate("Iterations")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Iterations,
            [NeverTranslateClass.NeverTranslate("Jaggedness")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Jaggedness,
            [NeverTranslateClass.NeverTranslate("Length")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Length,
            [NeverTranslateClass.NeverTranslate("Left")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Left,
            [NeverTranslateClass.NeverTranslate("Magnification")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Magnification,
            [NeverTranslateClass.NeverTranslate("Margin")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Margin,
            [NeverTranslateClass.NeverTranslate("MaxFrequency")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_MaxFrequency,
            [NeverTranslateClass.NeverTranslate("MidPoint")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_MidPoint,
            [NeverTranslateClass.NeverTranslate("MidPointX")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_MidPointX,
            [NeverTranslateClass.NeverTranslate("MidPointY")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_MidPointY,
            [NeverTranslateClass.NeverTranslate("MinFrequency")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_MinFrequency,
            [NeverTranslateClass.NeverTranslate("MirrorX")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_MirrorX,
            [NeverTranslateClass.NeverTranslate("MirrorY")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_MirrorY,
            [NeverTranslateClass.NeverTranslate("Number")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Count,
            [NeverTranslateClass.NeverTranslate("NumBlinds")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Count,
            [NeverTranslateClass.NeverTranslate("Offset")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Offset,
            [NeverTranslateClass.NeverTranslate("Offset.x")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_OffsetX,
            [NeverTranslateClass.NeverTranslate("Offset.y")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_OffsetY,
            [NeverTranslateClass.NeverTranslate("OuterRadius")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_OuterRadius,
            [NeverTranslateClass.NeverTranslate("Opacity")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Opacity,
            [NeverTranslateClass.NeverTranslate("Quality")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Quality,
            [NeverTranslateClass.NeverTranslate("Panning")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Panning,
            [NeverTranslateClass.NeverTranslate("Position")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Position,
            [NeverTranslateClass.NeverTranslate("Power")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Power,
            [NeverTranslateClass.NeverTranslate("Pulse")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Pulse,
            [NeverTranslateClass.NeverTranslate("RadialDensity")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_RadialDensity,
            [NeverTranslateClass.NeverTranslate("Radius")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Radius,
            [NeverTranslateClass.NeverTranslate("Random")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Randomize,
            [NeverTranslateClass.NeverTranslate("Red")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Red,
            [NeverTranslateClass.NeverTranslate("Right")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Right,
            [NeverTranslateClass.NeverTranslate("Roundness")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Roundness,
            [NeverTranslateClass.NeverTranslate("Rows")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Rows,
            [NeverTranslateClass.NeverTranslate("Samples")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Samples,
            [NeverTranslateClass.NeverTranslate("Scale")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Scale,
            [NeverTranslateClass.NeverTranslate("ScanlineBrightness")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_ScanlineBrightness,
            [NeverTranslateClass.NeverTranslate("ScanlineSpacing")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_ScanlineSpacing,
            [NeverTranslateClass.NeverTranslate("Shadow")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Shadow,
            [NeverTranslateClass.NeverTranslate("Shift")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Shift,
            [NeverTranslateClass.NeverTranslate("ShowCursor")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_ShowCursor,
            [NeverTranslateClass.NeverTranslate("Size")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Size,
            [NeverTranslateClass.NeverTranslate("Smear")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Smear,
            [NeverTranslateClass.NeverTranslate("Spacing")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Spacing,
            [NeverTranslateClass.NeverTranslate("Speed")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Speed,
            [NeverTranslateClass.NeverTranslate("StarColor")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_StarColor,
            [NeverTranslateClass.NeverTranslate("StarDensity")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_StarDensity,
            [NeverTranslateClass.NeverTranslate("StarSize")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_StarSize,
            [NeverTranslateClass.NeverTranslate("Start")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Start,
            [NeverTranslateClass.NeverTranslate("Taper")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Taper,
            [NeverTranslateClass.NeverTranslate("Texture")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Texture,
            [NeverTranslateClass.NeverTranslate("Thickness")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Thickness,
            [NeverTranslateClass.NeverTranslate("Tilt")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Tilt,
            [NeverTranslateClass.NeverTranslate("Top")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Top,
            [NeverTranslateClass.NeverTranslate("Twist")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Twist,
            [NeverTranslateClass.NeverTranslate("VignetteIntensity")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_VignetteIntensity,
            [NeverTranslateClass.NeverTranslate("VignetteShape")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_VignetteShape,
            [NeverTranslateClass.NeverTranslate("Wavelength")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Wavelength,
            [NeverTranslateClass.NeverTranslate("Waviness")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Waviness,
            [NeverTranslateClass.NeverTranslate("Width")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Width,
            [NeverTranslateClass.NeverTranslate("Warp")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Warp,
            [NeverTranslateClass.NeverTranslate("Zoom")] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Zoom
        };

        /// <summary>
        /// Maps effect names to localized effect titles, covering visual effects first and then
        /// cursor and click effects. Unlike the property table, this one uses the default string
        /// comparer, so a lookup must match case and spacing exactly. "CRT Monitor" is found, but
        /// "crt monitor" or "CRTMonitor" is not. Keys are passed through
        /// NeverTranslateClass.NeverTranslate just like the property keys. Because index
        /// initializers are used, a repeated key replaces the earlier value instead of raising an
        /// error.
        /// </summary>
        public static readonly Dictionary<string, string> EffectNameDictionary = new() {
            // Visual Effects
            [NeverTranslateClass.NeverTranslate("CRT Monitor")] = WPFElementsRes.Properties.Resources.IDS_Effect_CrtMonitor,
            [NeverTranslateClass.NeverTranslate("Static Noise")] = WPFElementsRes.Properties.Resources.IDS_Effect_StaticNoise,
            [NeverTranslateClass.NeverTranslate("Torn Edge")] = WPFElementsRes.Properties.Resources.IDS_Effect_TornEdge,
            [NeverTranslateClass.NeverTranslate("Vignette")] = WPFElementsRes.Properties.Resources.IDS_Effect_Vignette,

            // Cursor Effects
            [NeverTranslateClass.NeverTranslate("Cursor Isolation")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_CursorIsolation,
            [NeverTranslateClass.NeverTranslate("Gradient")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_Gradient,
            [NeverTranslateClass.NeverTranslate("Lens")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_Lens,
            [NeverTranslateClass.NeverTranslate("Negative")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_Negative,
            [NeverTranslateClass.NeverTranslate("LeftClickBurst1")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_LeftClickBurst1,
            [NeverTranslateClass.NeverTranslate("LeftClickBurst2")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_LeftClickBurst2,
            [NeverTranslateClass.NeverTranslate("LeftClickBurst3")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_LeftClickBurst3,
            [NeverTranslateClass.NeverTranslate("LeftClickBurst4")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_LeftClickBurst4,
            [NeverTranslateClass.NeverTranslate("LeftClickZoom")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_LeftClickZoom,
            [NeverTranslateClass.NeverTranslate("RightClickBurst1")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_RightClickBurst1,
            [NeverTranslateClass.NeverTranslate("RightClickBurst2")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_RightClickBurst2,
            [NeverTranslateClass.NeverTranslate("RightClickBurst3")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_RightClickBurst3,
            [NeverTranslateClass.NeverTranslate("RightClickBurst4")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_RightClickBurst4,
            [NeverTranslateClass.NeverTranslate("RightClickZoom")] = WPFElementsRes.Properties.Resources.IDS_Effect_Cursor_RightClickZoom,
        };

        /// <summary>
        /// Maps dynamic caption setting keys to the labels shown beside each setting. The keys are
        /// plain hyphenated literals, not wrapped in NeverTranslateClass.NeverTranslate, and the
        /// default comparer makes matching case-sensitive. Many settings share a generic label, so
        /// the label alone does not identify the setting. All four "-alpha" keys give IDS_Opacity,
        /// both "extra-scale" and "rectangle-extra-size" give IDS_Scale, and the word rectangle and
        /// caption background colors both give IDS_Bridge_Tool_Background. Where several settings
        /// share a label, the label is not unique on screen, and the surrounding UI grouping must
        /// tell them apart.
        /// </summary>
        public static readonly Dictionary<string, string> DynamicCaptionResourceMap = new() {
            ["dynamic-caption-current-word-enabled"] = WPFElementsRes.Properties.Resources.IDS_Highlight,
            ["dynamic-caption-current-word-color"] = WPFElementsRes.Properties.Resources.IDS_Fill,
            ["dynamic-caption-current-word-color-alpha"] = WPFElementsRes.Properties.Resources.IDS_Opacity,
            ["dynamic-caption-current-word-stroke-color"] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Stroke,
            ["dynamic-caption-current-word-stroke-color-alpha"] = WPFElementsRes.Properties.Resources.IDS_Opacity,
            ["dynamic-caption-current-word-stroke-extra-width"] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Stroke_Weight,
            ["dynamic-caption-current-word-glow-radius"] = WPFElementsRes.Properties.Resources.IDS_Effect_Visual_Glow,
            ["dynamic-caption-current-word-extra-scale"] = WPFElementsRes.Properties.Resources.IDS_Scale,

            ["dynamic-caption-word-easing-duration"] = WPFElementsRes.Properties.Resources.IDS_Easing,
            ["dynamic-caption-past-word-opacity"] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Past,
            ["dynamic-caption-future-word-opacity"] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Future,

            ["dynamic-caption-word-rectangle-color"] = WPFElementsRes.Properties.Resources.IDS_Bridge_Tool_Background,
            ["dynamic-caption-word-rectangle-color-alpha"] = WPFElementsRes.Properties.Resources.IDS_Opacity,
            ["dynamic-caption-word-rectangle-extra-size"] = WPFElementsRes.Properties.Resources.IDS_Scale,
            ["dynamic-caption-word-rectangle-transition-time"] = WPFElementsRes.Properties.Resources.IDS_Go_To_Frame,
            ["dynamic-caption-word-rectangle-corner-radius"] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_Radius,

            ["dynamic-caption-block-transition-name"] = WPFElementsRes.Properties.Resources.IDS_Type,
            ["dynamic-caption-block-transition-reverse"] = WPFElementsRes.Properties.Resources.IDS_Transitions_Reverse,
            ["dynamic-caption-block-transition-duration"] = WPFElementsRes.Properties.Resources.IDS_Duration,

            ["dynamic-caption-background-fill-color"] = WPFElementsRes.Properties.Resources.IDS_Bridge_Tool_Background,
            ["dynamic-caption-background-fill-color-alpha"] = WPFElementsRes.Properties.Resources.IDS_Opacity,
            ["dynamic-caption-background-corner-radius"] = WPFElementsRes.Properties.Resources.IDS_Radius,

            ["dynamic-caption-new-paragraph-for-each-sentence"] = WPFElementsRes.Properties.Resources.IDS_PropertyLabel_SplitCaptionsBySentence,
        };
    }
}
