/*
 * Brush name strings for effect categories. Each value equals its constant's name except
 * BehaviorBrush, whose value is the plural "BehaviorsBrush". ExcludeFromCodeCoverage leaves this
 * constants-only class out of coverage results.
 */
using System.Diagnostics.CodeAnalysis;

// ReSharper disable CheckNamespace

namespace WPFCommonFiles.Effects
{
    [ExcludeFromCodeCoverage]
    public static class EffectBrushesDefines
    {
        // Catagory Brush Defines
        public const string EffectVisualBrush = "EffectVisualBrush";
        public const string EffectClipSpeedBrush = "EffectClipSpeedBrush";
        public const string EffectHotSpotBrush = "EffectHotSpotBrush";
        public const string EffectAudioBrush = "EffectAudioBrush";
        public const string EffectCursorBrush = "EffectCursorBrush";
        public const string BehaviorBrush = "BehaviorsBrush";
        public const string CaptionsBrush = "CaptionsBrush";
        public const string EffectUnsupportedBrush = "EffectUnsupportedBrush";
    }
}
