/*
 * Provides two static lookup tables that turn fixed English identifiers into display strings from
 * the WPFElementsRes resources, one for property labels and one for effect names. Each key is
 * written as a literal passed through NeverTranslateClass.NeverTranslate, and each value is a
 * Resources property read once when the type is initialized. Callers index the dictionaries by
 * identifier: the indexer throws KeyNotFoundException for an identifier with no entry, while
 * TryGetValue returns false, so a name that may be absent needs TryGetValue or ContainsKey. The
 * two tables differ in key comparison, since property labels ignore case and effect names do not.
 */
using System;
using System.Collections.Generic;
using NeverTranslateNS;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.UI
{
    /// <summary>
    /// A static class with no state beyond its two fields; readonly fixes only the field
    /// references, so the Dictionary contents stay open to Add, Remove and indexer writes from any
    /// caller. Because the values are plain strings captured during static initialization, a later
    /// change of the resource culture does not alter entries already stored, and only code that
    /// reads Resources directly sees the new culture.
    /// </summary>
    public static class AddOnLocalization
    {
        /// <summary>
        /// Keyed with StringComparer.OrdinalIgnoreCase, so lookups differing only in letter case,
        /// such as Opacity and opacity, resolve to the same entry, and matching is on the whole
        /// string, so the literals Offset, Offset.x and Offset.y are written as three keys with
        /// their own labels. The collection initializer uses indexer assignment, so a repeated key
        /// overwrites the earlier value rather than throwing as Add would. Values need not be
        /// unique: Count, Number and NumBlinds all map to IDS_PropertyLabel_Count, and Random maps
        /// to IDS_PropertyLabel_Randomize, while Feather and Feathering keep separate labels.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyLabelDictionary =
            new(StringComparer.OrdinalIgnoreCase)
            {
                [NeverTranslateClass.NeverTranslate("Amount")] = Resources.IDS_PropertyLabel_Amount
                ,
                [NeverTranslateClass.NeverTranslate("Amplitude")] = Resources.IDS_PropertyLabel_Amplitude
                ,
                [NeverTranslateClass.NeverTranslate("Angle")] = Resources.IDS_PropertyLabel_Angle
                ,
                [NeverTranslateClass.NeverTranslate("AngularDensity")] = Resources.IDS_PropertyLabel_AngularDensity
                ,
                [NeverTranslateClass.NeverTranslate("Aspect")] = Resources.IDS_PropertyLabel_Aspect
                ,
                [NeverTranslateClass.NeverTranslate("Background")] = Resources.IDS_PropertyLabel_Background
                ,
                [NeverTranslateClass.NeverTranslate("BackgroundColor")] = Resources.IDS_PropertyLabel_BackgroundColor
                ,
                [NeverTranslateClass.NeverTranslate("BarHeight")] = Resources.IDS_PropertyLabel_BarHeight
                ,
                [NeverTranslateClass.NeverTranslate("BarWidth")] = Resources.IDS_PropertyLabel_BarWidth
                ,
                [NeverTranslateClass.NeverTranslate("BgIntensity")] = Resources.IDS_PropertyLabel_BgIntensity
                ,
                [NeverTranslateClass.NeverTranslate("BgSpeed")] = Resources.IDS_PropertyLabel_BgSpeed
                ,
                [NeverTranslateClass.NeverTranslate("Blur")] = Resources.IDS_PropertyLabel_Blur
                ,
                [NeverTranslateClass.NeverTranslate("BokehBrightness")] = Resources.IDS_PropertyLabel_BokehBrightness
                ,
                [NeverTranslateClass.NeverTranslate("BokehDensity")] = Resources.IDS_PropertyLabel_BokehDensity
                ,
                [NeverTranslateClass.NeverTranslate("BokehSize")] = Resources.IDS_PropertyLabel_BokehSize
                ,
                [NeverTranslateClass.NeverTranslate("CameraTilt")] = Resources.IDS_PropertyLabel_CameraTilt
                ,
                [NeverTranslateClass.NeverTranslate("CameraY")] = Resources.IDS_PropertyLabel_CameraY
                ,
                [NeverTranslateClass.NeverTranslate("Clockwise")] = Resources.IDS_PropertyLabel_Clockwise
                ,
                [NeverTranslateClass.NeverTranslate("Color")] = Resources.IDS_PropertyLabel_Color
                ,
                [NeverTranslateClass.NeverTranslate("ColorDist")] = Resources.IDS_PropertyLabel_ColorDist
                ,
                [NeverTranslateClass.NeverTranslate("Columns")] = Resources.IDS_PropertyLabel_Columns
                ,
                [NeverTranslateClass.NeverTranslate("Count")] = Resources.IDS_PropertyLabel_Count
                ,
                [NeverTranslateClass.NeverTranslate("Depth")] = Resources.IDS_PropertyLabel_Depth
                ,
                [NeverTranslateClass.NeverTranslate("Direction")] = Resources.IDS_PropertyLabel_Direction
                ,
                [NeverTranslateClass.NeverTranslate("Distance")] = Resources.IDS_PropertyLabel_Distance
                ,
                [NeverTranslateClass.NeverTranslate("Distortion")] = Resources.IDS_PropertyLabel_Distortion
                ,
                [NeverTranslateClass.NeverTranslate("Feather")] = Resources.IDS_PropertyLabel_Feather
                ,
                [NeverTranslateClass.NeverTranslate("Feathering")] = Resources.IDS_PropertyLabel_Feathering
                ,
                [NeverTranslateClass.NeverTranslate("FlipX")] = Resources.IDS_PropertyLabel_FlipX
                ,
                [NeverTranslateClass.NeverTranslate("FlipY")] = Resources.IDS_PropertyLabel_FlipY
                ,
                [NeverTranslateClass.NeverTranslate("Frequency")] = Resources.IDS_PropertyLabel_Frequency
                ,
                [NeverTranslateClass.NeverTranslate("GridBrightness")] = Resources.IDS_PropertyLabel_GridBrightness
                ,
                [NeverTranslateClass.NeverTranslate("Height")] = Resources.IDS_PropertyLabel_Height
                ,
                [NeverTranslateClass.NeverTranslate("HueShift")] = Resources.IDS_PropertyLabel_HueShift
                ,
                [NeverTranslateClass.NeverTranslate("Intensity")] = Resources.IDS_PropertyLabel_Intensity
                ,
                [NeverTranslateClass.NeverTranslate("Iterations")] = Resources.IDS_PropertyLabel_Iterations
                ,
                [NeverTranslateClass.NeverTranslate("Length")] = Resources.IDS_PropertyLabel_Length
                ,
                [NeverTranslateClass.NeverTranslate("MaxFrequency")] = Resources.IDS_PropertyLabel_MaxFrequency
                ,
                [NeverTranslateClass.NeverTranslate("MidPoint")] = Resources.IDS_PropertyLabel_MidPoint
                ,
                [NeverTranslateClass.NeverTranslate("MidPointX")] = Resources.IDS_PropertyLabel_MidPointX
                ,
                [NeverTranslateClass.NeverTranslate("MidPointY")] = Resources.IDS_PropertyLabel_MidPointY
                ,
                [NeverTranslateClass.NeverTranslate("MinFrequency")] = Resources.IDS_PropertyLabel_MinFrequency
                ,
                [NeverTranslateClass.NeverTranslate("MirrorX")] = Resources.IDS_PropertyLabel_MirrorX
                ,
                [NeverTranslateClass.NeverTranslate("MirrorY")] = Resources.IDS_PropertyLabel_MirrorY
                ,
                [NeverTranslateClass.NeverTranslate("Number")] = Resources.IDS_PropertyLabel_Count
                ,
                [NeverTranslateClass.NeverTranslate("NumBlinds")] = Resources.IDS_PropertyLabel_Count
                ,
                [NeverTranslateClass.NeverTranslate("Offset")] = Resources.IDS_PropertyLabel_Offset
                ,
                [NeverTranslateClass.NeverTranslate("Offset.x")] = Resources.IDS_PropertyLabel_OffsetX
                ,
                [NeverTranslateClass.NeverTranslate("Offset.y")] = Resources.IDS_PropertyLabel_OffsetY
                ,
                [NeverTranslateClass.NeverTranslate("Opacity")] = Resources.IDS_PropertyLabel_Opacity
                ,
                [NeverTranslateClass.NeverTranslate("Quality")] = Resources.IDS_PropertyLabel_Quality
                ,
                [NeverTranslateClass.NeverTranslate("Panning")] = Resources.IDS_PropertyLabel_Panning
                ,
                [NeverTranslateClass.NeverTranslate("Position")] = Resources.IDS_PropertyLabel_Position
                ,
                [NeverTranslateClass.NeverTranslate("RadialDensity")] = Resources.IDS_PropertyLabel_RadialDensity
                ,
                [NeverTranslateClass.NeverTranslate("Radius")] = Resources.IDS_PropertyLabel_Radius
                ,
                [NeverTranslateClass.NeverTranslate("Random")] = Resources.IDS_PropertyLabel_Randomize
                ,
                [NeverTranslateClass.NeverTranslate("Roundness")] = Resources.IDS_PropertyLabel_Roundness
                ,
                [NeverTranslateClass.NeverTranslate("Rows")] = Resources.IDS_PropertyLabel_Rows
                ,
                [NeverTranslateClass.NeverTranslate("Samples")] = Resources.IDS_PropertyLabel_Samples
                ,
                [NeverTranslateClass.NeverTranslate("Shadow")] = Resources.IDS_PropertyLabel_Shadow
                ,
                [NeverTranslateClass.NeverTranslate("Size")] = Resources.IDS_PropertyLabel_Size
                ,
                [NeverTranslateClass.NeverTranslate("Speed")] = Resources.IDS_PropertyLabel_Speed
                ,
                [NeverTranslateClass.NeverTranslate("StarColor")] = Resources.IDS_PropertyLabel_StarColor
                ,
                [NeverTranslateClass.NeverTranslate("StarDensity")] = Resources.IDS_PropertyLabel_StarDensity
                ,
                [NeverTranslateClass.NeverTranslate("StarSize")] = Resources.IDS_PropertyLabel_StarSize
                ,
                [NeverTranslateClass.NeverTranslate("Taper")] = Resources.IDS_PropertyLabel_Taper
                ,
                [NeverTranslateClass.NeverTranslate("Texture")] = Resources.IDS_PropertyLabel_Texture
                ,
                [NeverTranslateClass.NeverTranslate("Thickness")] = Resources.IDS_PropertyLabel_Thickness
                ,
                [NeverTranslateClass.NeverTranslate("Twist")] = Resources.IDS_PropertyLabel_Twist
                ,
                [NeverTranslateClass.NeverTranslate("Wavelength")] = Resources.IDS_PropertyLabel_Wavelength
                ,
                [NeverTranslateClass.NeverTranslate("Waviness")] = Resources.IDS_PropertyLabel_Waviness
                ,
                [NeverTranslateClass.NeverTranslate("Width")] = Resources.IDS_PropertyLabel_Width
                ,
                [NeverTranslateClass.NeverTranslate("Zoom")] = Resources.IDS_PropertyLabel_Zoom
                ,
            };

        /// <summary>
        /// Uses the default comparer, so unlike PropertyLabelDictionary its lookups are ordinal and
        /// case-sensitive, and an identifier differing only in letter case from the Vignette key
        /// finds no entry. It holds one entry; more effects go in as further indexer lines in the
        /// same initializer, where a repeated key replaces the earlier value instead of throwing.
        /// </summary>
        public static readonly Dictionary<string, string> EffectNameDictionary = new()
        {
            [NeverTranslateClass.NeverTranslate("Vignette")] = Resources.IDS_Effect_Vignette,
        };
    }
}
