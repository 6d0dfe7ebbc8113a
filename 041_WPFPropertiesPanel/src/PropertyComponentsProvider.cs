using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Annotations;

namespace WPFPropertiesPanel
{
    /// <summary>
    /// The property types that together make up one colour, one per channel, so a colour is
    /// reverted as a whole.
    /// </summary>
    public static class PropertyComponentsProvider
    {
        /// <summary>
        /// A new list is built on each access, so callers may change the result without affecting
        /// other callers.
        /// </summary>
        public static IEnumerable<PropertyType> FillColorPropertyTypes
            => new List<PropertyType>
            {
                PropertyType.FillColorRed,
                PropertyType.FillColorGreen,
                PropertyType.FillColorBlue
            };

        public static IEnumerable<PropertyType> BorderColorPropertyTypes => AnnotationComponentData.BorderColorProperties;

        /// <summary>
        /// The properties that reverting an effect resets, by the effect's model name: those effects
        /// whose panel resets a fixed list. An effect not listed here is not reverted by name.
        /// </summary>
        public static IReadOnlyDictionary<string, IEnumerable<PropertyType>> EffectTypeToEffectProperties { get; }
            = new Dictionary<string, IEnumerable<PropertyType>>
            {
                { "DeviceFrameEffect", new[] { PropertyType.DeviceFrameType } },
                { "CursorSmoothing", new[] { PropertyType.CursorSmoothingDuration, PropertyType.CursorSmoothingDelay, PropertyType.CursorSmoothingEasing, PropertyType.CursorSmoothingLingeringTime } },
                { "MotionBlur", new[] { PropertyType.MotionBlurEffectBlurIntensity } },
                { "RoundCorners", new[] { PropertyType.CornerRoundingRadius, PropertyType.CornerRoundingTopLeft, PropertyType.CornerRoundingTopRight, PropertyType.CornerRoundingBottomLeft, PropertyType.CornerRoundingBottomRight } },
                { "MediaMatte", new[] { PropertyType.MediaMatteIntensity, PropertyType.MediaMatteApplyMode } },
                { "Sketch", new[] { PropertyType.SketchEffectIntensity, PropertyType.SketchEffectDesaturate } },
                { "RightClickSound", new[] { PropertyType.RightClickSoundVolume, PropertyType.RightClickSoundFileName } },
                { "LeftClickRipple", new[] { PropertyType.LeftClickRipple_Size, PropertyType.LeftClickRipple_Intensity, PropertyType.LeftClickRipple_ExpandFrameCount, PropertyType.LeftClickRipple_DisplayLayerAdjustment } },
                { "LeftClickWarp", new[] { PropertyType.LeftClickWarp_Size, PropertyType.LeftClickWarp_Intensity, PropertyType.LeftClickWarp_Duration, PropertyType.LeftClickWarp_ShowBeforeClick } }
            };

        public static IEnumerable<PropertyType> TextStrokePropertyTypes
            => new List<PropertyType>
            {
                PropertyType.TextStroke
            };
    }
}
