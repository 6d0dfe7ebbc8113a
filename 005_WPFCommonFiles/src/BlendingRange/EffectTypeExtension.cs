/*
 * Maps an effect type to the properties-panel entries for its blending range: the property type of
 * the range intensity, and the property category it belongs to. Effects without a blending range
 * map to Unknown in both methods.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using EffectType = InteropDependencies.Effects.EffectType;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFCommonFiles.BlendingRange
{
    public static class EffectTypeExtension
    {
        public static PropertyType GetBlendingRangeIntensityPropertyType(this EffectType effectType)
        {
            switch (effectType)
            {
                case EffectType.Colorize:
                    return PropertyType.ColorizeBlendingRangeIntensity;

                case EffectType.ColorTint:
                    return PropertyType.ColorTintBlendingRangeIntensity; 

                case EffectType.LUTTint:
                    return PropertyType.LUTTintBlendingRangeIntensity;

                case EffectType.BlendingMode:
                    return PropertyType.BlendingModeBlendingRangeIntensity;

                default:
                    // Includes InvertColors, which has a category below but no intensity property
                    // type.
                    return PropertyType.Unknown;
            }
        }

        public static PropertyCategory GetBlendingRangePropertyCategory(this EffectType effectType)
        {
            switch (effectType)
            {
                case EffectType.Colorize:
                    return PropertyCategory.Colorize;
                // Unlike the others, InvertColors maps to the shared ColorAdjustment category
                // rather than one named after the effect.
                case EffectType.InvertColors:
                    return PropertyCategory.ColorAdjustment;
                case EffectType.ColorTint:
                    return PropertyCategory.ColorTint;
                case EffectType.LUTTint:
                    return PropertyCategory.LUT;
                case EffectType.BlendingMode:
                    return PropertyCategory.BlendMode;
                default:
                    // Every effect type not listed above falls through to Unknown.
                    return PropertyCategory.Unknown;
            }
        }
    }
}
