/*
 * Maps effect and behavior identifiers to the strings the UI needs: localized display names, menu
 * labels, preview video, thumbnail and base-project file names, categories and property lists, and
 * it also normalizes hotspot URLs. Effects come in either as EffectType values or as model-name
 * strings, and EffectTypeFromString converts from the second to the first. The preview lookups
 * match raw strings, and some of those strings ("Hot Spot", "Clip Speed", "BlendModeEffect") are
 * not enum member names. The behavior lookups read static dictionaries that are built once when
 * the type initializes and are shared by every call; none of the methods here writes to them.
 * FixUpHotspotURL calls HasHotspotProtocol first and AddHotspotProtocol second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Effects;
using WPFElementsRes.Properties;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Effects;
using EffectType = InteropDependencies.Effects.EffectType;
using EffectCategory = WPFCommonFiles.Effects.EffectCategory;

namespace WPFCommonFiles.Helpers
{
    /// <summary>
    /// Holds no per-call state. Every method is either a switch over constants or a read of one of
    /// the static dictionaries declared at the bottom of the class.
    /// </summary>
    public static class EffectHelper
    {
        /// <summary>
        /// Each listed EffectType returns its own localized resource string. Any value without a
        /// case falls to the default Unknown string; Custom, LUTTint and NotMapped are among those
        /// values.
        /// </summary>
        public static string EffectDisplayNameFromType(EffectType type)
        {
            switch (type)
            {
                // The cursor and click cases all use IDS_Effect_Cursor_* resources, left and right
                // click included. EffectCategoryFromType groups the same sixteen types as Cursor.
                case EffectType.CursorHilight: return Resources.IDS_Effect_Cursor_Highlight;
                case EffectType.CursorSpotlight: return Resources.IDS_Effect_Cursor_Spotlight;
                case EffectType.CursorMagnify: return Resources.IDS_Effect_Cursor_Magnify;
                case EffectType.CursorSmoothing: return Resources.IDS_Effect_Cursor_Smoothing;
                case EffectType.LeftClickRings: return Resources.IDS_Effect_Cursor_LeftClickRings;
                case EffectType.LeftClickWarp: return Resources.IDS_Effect_Cursor_LeftClickWarp;
                case EffectType.LeftClickRipple: return Resources.IDS_Effect_Cursor_LeftClickRipple;
                case EffectType.LeftClickTarget: return Resources.IDS_Effect_Cursor_LeftClickTarget;
                case EffectType.LeftClickScope: return Resources.IDS_Effect_Cursor_LeftClickScope;
                case EffectType.LeftClickSound: return Resources.IDS_Effect_Cursor_LeftClickSound;
                case EffectType.RightClickRings: return Resources.IDS_Effect_Cursor_RightClickRings;
                case EffectType.RightClickWarp: return Resources.IDS_Effect_Cursor_RightClickWarp;
                case EffectType.RightClickRipple: return Resources.IDS_Effect_Cursor_RightClickRipple;
                case EffectType.RightClickTarget: return Resources.IDS_Effect_Cursor_RightClickTarget;
                case EffectType.RightClickScope: return Resources.IDS_Effect_Cursor_RightClickScope;
                case EffectType.RightClickSound: return Resources.IDS_Effect_Cursor_RightClickSound;
                // Audio cases: the first five are supported Audio or AudioKeyframe types in
                // EffectCategoryFromType, and the last four are UnsupportedAudio. The display name
                // does not depend on support.
                case EffectType.NoiseReduction: return Resources.IDS_Effect_Audio_NoiseRemoval;
                case EffectType.WinCompression: return Resources.IDS_Effect_Audio_Compression;
                case EffectType.Emphasize: return Resources.IDS_Effect_Audio_Emphasize;
                case EffectType.AudioFadeIn: return Resources.IDS_Effect_Audio_FadeIn;
                case EffectType.AudioFadeOut: return Resources.IDS_Effect_Audio_FadeOut;
                case EffectType.ClickingReduction: return Resources.IDS_Effect_Audio_ClickingReduction;
                case EffectType.ClippingReduction: return Resources.IDS_Effect_Audio_ClippingReduction;
                case EffectType.DynamicProcessor: return Resources.IDS_Effect_Audio_DynamicProcessor;
                case EffectType.Pitch: return Resources.IDS_Effect_Audio_Pitch;
                // Visual cases. Some of them are grouped elsewhere, not under Visual, in
                // EffectCategoryFromType: CursorPath, HotSpot, ClipSpeed and the unsupported ones.
                // Mosaic is not listed there and categorizes as Unknown.
                case EffectType.DropShadow: return Resources.IDS_Effect_Visual_DropShadow;
                case EffectType.RoundCorners: return Resources.IDS_Effect_Visual_CornerRounding;
                case EffectType.Border: return Resources.IDS_Effect_Visual_Border;
                case EffectType.Colorize: return Resources.IDS_Effect_Visual_Colorize;
                case EffectType.ChromaKey: return Resources.IDS_Effect_Visual_ChromaKey;
                case EffectType.ColorAdjustment: return Resources.IDS_Effect_Visual_ColorAdjustment;
                case EffectType.LegacyDeviceFrame: return Resources.IDS_Effect_Visual_LegacyDeviceFrame;
                case EffectType.Outline: return Resources.IDS_Effect_Visual_Outline;
                case EffectType.CursorPath: return Resources.IDS_Effect_Visual_CursorPath;
                case EffectType.ColorTint: return Resources.IDS_Effect_Visual_ColorTint;
                case EffectType.Mosaic: return Resources.IDS_Effect_Visual_Mosaic;
                case EffectType.DeviceFrame: return Resources.IDS_Effect_Visual_DeviceFrame;
                case EffectType.FreezeRegion: return Resources.IDS_Effect_Visual_FreezeRegion;
                case EffectType.Glow: return Resources.IDS_Effect_Visual_Glow;
                case EffectType.Keystroke: return Resources.IDS_Effect_Visual_Keystroke;
                case EffectType.Mask: return Resources.IDS_Effect_Visual_Mask;
                case EffectType.MediaMatte: return Resources.IDS_Effect_Visual_MediaMatte;
                case EffectType.MotionBlur: return Resources.IDS_Effect_Visual_MotionBlur;
                case EffectType.Color_LUT: return Resources.IDS_Effect_Visual_Color_LUT;
                case EffectType.BlendMode: return Resources.IDS_Effect_Visual_BlendMode;
                case EffectType.BlurRegion: return Resources.IDS_Effect_Visual_BlurRegion;
                case EffectType.Reflection: return Resources.IDS_Effect_Visual_Reflection;
                case EffectType.Sepia: return Resources.IDS_Effect_Visual_Sepia;
                case EffectType.Spotlight: return Resources.IDS_Effect_Visual_Spotlight;
                case EffectType.WindowSpotlight: return Resources.IDS_Effect_Visual_WindowSpotlight;
                // Gesture types still get their own display names even though
                // EffectCategoryFromType marks them UnsupportedVisual.
                case EffectType.DoubleTap: return Resources.IDS_Effect_Gesture_DoubleTap;
                case EffectType.Pan: return Resources.IDS_Effect_Gesture_Pan;
                case EffectType.Pinch: return Resources.IDS_Effect_Gesture_Pinch;
                case EffectType.Swipe: return Resources.IDS_Effect_Gesture_Swipe;
                case EffectType.Tap: return Resources.IDS_Effect_Gesture_Tap;
                case EffectType.TapAndHold: return Resources.IDS_Effect_Gesture_TapAndHold;
                case EffectType.HotSpot: return Resources.IDS_Effect_Visual_HotSpot;
                case EffectType.ClipSpeed: return Resources.IDS_Effect_Visual_ClipSpeed;
                // Behavior types use the same IDS_BehaviorName_* resources as
                // _dictBehaviorNameStrings. A name reached through BehaviorTypeToNameModelString
                // and then BehaviorNameModelStringToDisplayString therefore matches what this
                // switch returns.
                case EffectType.Pulsating: return Resources.IDS_BehaviorName_Pulsating;
                case EffectType.JumpAndFall: return Resources.IDS_BehaviorName_JumpAndFall;
                case EffectType.Sliding: return Resources.IDS_BehaviorName_Sliding;
                case EffectType.Shifting: return Resources.IDS_BehaviorName_Shifting;
                case EffectType.Drifting: return Resources.IDS_BehaviorName_Drifting;
                case EffectType.PopUp: return Resources.IDS_BehaviorName_PopUp;
                case EffectType.Reveal: return Resources.IDS_BehaviorName_Reveal;
                case EffectType.Scale: return Resources.IDS_BehaviorName_Scale;
                case EffectType.Fade: return Resources.IDS_BehaviorName_Fade;
                case EffectType.Explode: return Resources.IDS_BehaviorName_Explode;
                case EffectType.FlyIn: return Resources.IDS_BehaviorName_FlyIn;
                // The fallback for any type with no case above, so the caller always gets a
                // non-null localized string.
                default: return Resources.IDS_Effect_Unknown;
            }
        }

        /// <summary>
        /// Builds a menu header by putting an underscore before the display name. In WPF menu
        /// headers that underscore marks the next character as the access key: "Glow" becomes
        /// "_Glow", so Alt+G selects it. A null displayName throws at Insert.
        /// </summary>
        public static string EffectMenuNameFromDisplayName(string displayName)
        {
            // Insert at index 0 only prepends. Any underscores already in the name are left as
            // they are and will also be read by WPF.
            return displayName.Insert(0, "_");
        }


        /// <summary>
        /// The effect source mp4 file used for a particular effect
        /// </summary>
        public static string PremadeEffectPreviewVideoFromName(string effectName)
        {
            // Matching is an exact, case-sensitive string switch. "Hot Spot" and "Clip Speed"
            // contain spaces, so the enum names HotSpot and ClipSpeed do not match them and fall
            // to the empty default.
            switch (effectName)
            {
                case "CursorSmoothing": return "Cursor_CursorSmoothing.mp4";
                // Left and right click sounds share one preview video, because the button does not
                // show in the clip.
                case "LeftClickSound": return "Cursor_ClickSound.mp4";
                case "RightClickSound": return "Cursor_ClickSound.mp4";
                case "ChromaKey": return "Effect_ChromaKey.mp4";
                case "Hot Spot": return "Effect_InteractiveHotspot.mp4";
                case "Clip Speed": return "Effect_ClipSpeed.mp4";
                case "CursorPath": return "Effect_CursorPath.mp4";
                case "FreezeRegion": return "Effect_FreezeRegion.mp4";
                // An empty string means no premade video exists for this name. Callers must test
                // for it, not treat it as a file name.
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The effect thumbnail png file used for a particular effect
        /// </summary>
        public static string PremadeEffectPreviewThumbFromName(string effectName)
        {
            // The keys are the eight names from PremadeEffectPreviewVideoFromName plus five audio
            // effects. Those audio effects get a thumbnail but no video: "NoiseReduction" returns
            // a png here and an empty string from the video lookup.
            switch (effectName)
            {
                case "CursorSmoothing": return "Cursor_CursorSmoothing_Thumbnail.png";
                case "LeftClickSound": return "Cursor_ClickSound_Thumbnail.png";
                case "RightClickSound": return "Cursor_ClickSound_Thumbnail.png";
                // Only the five audio types grouped as Audio or AudioKeyframe by
                // EffectCategoryFromType have thumbnails. The unsupported audio types fall to the
                // empty default.
                case "NoiseReduction": return "Audio_NoiseRemoval_Thumbnail.png";
                case "WinCompression": return "Audio_Compression_Thumbnail.png";
                case "Emphasize": return "Audio_Emphasize_Thumbnail.png";
                case "AudioFadeIn": return "Audio_FadeIn_Thumbnail.png";
                case "AudioFadeOut": return "Audio_FadeOut_Thumbnail.png";
                case "ChromaKey": return "Effect_ChromaKey_Thumbnail.png";
                case "Hot Spot": return "Effect_InteractiveHotspot_Thumbnail.png";
                case "Clip Speed": return "Effect_ClipSpeed_Thumbnail.png";
                case "CursorPath": return "Effect_CursorPath_Thumbnail.png";
                case "FreezeRegion": return "Effect_FreezeRegion_Thumbnail.png";
                // An empty string means no premade thumbnail, the same convention as the video
                // lookup.
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The base project to use when generating an effect preview
        /// </summary>
        public static string GeneratedEffectPreviewBaseProjectFromName(string effectName)
        {
            // Unlike the premade lookups, the default here is a real project. The explicit empty
            // entries are exactly the thirteen names that have a premade thumbnail, so each name
            // ends up with either premade media or a project to generate a preview from.
            switch (effectName)
            {
                // Cursor-only effects share one project, and left-click and right-click effects
                // each share another, so all variants of one input are previewed against the same
                // base content.
                case "CursorHilight": return "CursorEffectPreview.tscproj";
                case "CursorMagnify": return "CursorEffectPreview.tscproj";
                case "CursorSpotlight": return "CursorEffectPreview.tscproj";
                // Listed explicitly so it returns empty and not the generic default. Removing this
                // case would send CursorSmoothing to GenericEffectPreview.tscproj even though it
                // has a premade video.
                case "CursorSmoothing": return string.Empty;
                case "LeftClickRings": return"LeftClickEffectPreview.tscproj";
                case "LeftClickRipple": return "LeftClickEffectPreview.tscproj";
                case "LeftClickScope": return "LeftClickEffectPreview.tscproj";
                case "LeftClickTarget": return "LeftClickEffectPreview.tscproj";                
                case "LeftClickWarp": return "LeftClickEffectPreview.tscproj";
                case "LeftClickSound": return string.Empty;
                case "RightClickRings": return "RightClickEffectPreview.tscproj";
                case "RightClickRipple": return "RightClickEffectPreview.tscproj";
                case "RightClickScope": return "RightClickEffectPreview.tscproj";
                case "RightClickTarget": return "RightClickEffectPreview.tscproj";
                case "RightClickWarp": return "RightClickEffectPreview.tscproj";
                case "RightClickSound": return string.Empty;
                // Behavior keys are lowerCamel model names, the same strings stored in
                // _dictBehaviorTypeToNameStrings. Passing the enum spelling "Drifting" misses this
                // case and returns GenericEffectPreview.tscproj.
                case "drifting": return "GenericBehaviorPreview.tscproj";
                case "explode": return "GenericBehaviorPreview.tscproj";
                case "fade": return "GenericBehaviorPreview.tscproj";
                case "flyIn": return "GenericBehaviorPreview.tscproj";
                case "jumpAndFall": return "GenericBehaviorPreview.tscproj";
                case "popUp": return "GenericBehaviorPreview.tscproj";
                case "pulsating": return "GenericBehaviorPreview.tscproj";
                case "reveal": return "GenericBehaviorPreview.tscproj";
                case "scale": return "GenericBehaviorPreview.tscproj";
                case "shifting": return "GenericBehaviorPreview.tscproj";
                case "sliding": return "GenericBehaviorPreview.tscproj";
                // Border and DropShadow projects sit at the root, while the projects from here
                // down to BlendMode use a relative subfolder with a Windows backslash separator.
                case "Border": return "BorderPreview.tscproj";
                case "DropShadow": return "DropShadowPreview.tscproj";
                case "RoundCorners": return "CornerRoundingPreview\\CornerRoundingEffectPreview.tscproj";
                case "MediaMatte": return "MediaMattePreview\\MediaMattePreview.tscproj";
                case "MotionBlur": return "MotionBlurPreview\\MotionBlurPreview.tscproj";
                // The key is "BlendModeEffect", not the enum name "BlendMode". Passing "BlendMode"
                // returns the generic default project.
                case "BlendModeEffect": return "BlendModePreview\\BlendModePreview.tscproj";
                // Names with premade media map to empty here. Adding a premade video or thumbnail
                // for a new effect needs a matching empty case here to stay consistent.
                case "ChromaKey": return string.Empty;
                case "Hot Spot": return string.Empty;
                case "Clip Speed": return string.Empty;
                case "CursorPath": return string.Empty;
                case "FreezeRegion": return string.Empty;
                case "NoiseReduction": return string.Empty;
                case "WinCompression": return string.Empty;
                case "Emphasize": return string.Empty;
                case "AudioFadeIn": return string.Empty;
                case "AudioFadeOut": return string.Empty;
                // Any other name, for example "Glow", gets the generic project. So does a
                // misspelled or unexpected name: the switch cannot tell those apart from a real
                // effect with no dedicated project.
                default: return "GenericEffectPreview.tscproj";
            }
        }

        /// <summary>
        /// Converts a model string to EffectType and returns NotMapped when parsing fails.
        /// </summary>
        public static EffectType EffectTypeFromString(string enumStr)
        {
            // This Enum.TryParse overload matches case-sensitively, so "glow" fails where "Glow"
            // succeeds. It also accepts numeric strings such as "3" even when no member has that
            // value. A null string fails and yields NotMapped.
            if (!Enum.TryParse(enumStr, out EffectType e))
            {
                return EffectType.NotMapped;
            }

            return e;
        }

        /// <summary>
        /// Get the EffectCategory that a given EffectType falls into
        /// </summary>
        /// <param name="type">EffectType to categorize</param>
        public static EffectCategory EffectCategoryFromType(EffectType type)
        {
            // Unknown is the result for every type without a case below, for example Mosaic,
            // LUTTint and NotMapped. The switch has no default branch, so this initial value is
            // the fallback.
            var eCategory = EffectCategory.Unknown;
            switch (type)
            {
                // Supported visual effects. Spotlight is here, but WindowSpotlight is
                // UnsupportedVisual further down; similar names do not mean the same category.
                case EffectType.DropShadow:
                case EffectType.Border:
                case EffectType.Colorize:
                case EffectType.ChromaKey:
                case EffectType.ColorAdjustment:
                case EffectType.DeviceFrame:
                case EffectType.FreezeRegion:
                case EffectType.Glow:
                case EffectType.Spotlight:
                case EffectType.ColorTint:
                case EffectType.RoundCorners:
                case EffectType.MediaMatte:
                case EffectType.MotionBlur:
                case EffectType.Color_LUT:
                case EffectType.Outline:
                case EffectType.BlendMode:
                case EffectType.BlurRegion:
                    eCategory = EffectCategory.Visual;
                    break;

                // CursorPath gets its own category even though its display resource is in the
                // Visual group.
                case EffectType.CursorPath:
                    eCategory = EffectCategory.CursorPath;
                    break;

                // All left-click, right-click and cursor-only types share the Cursor category.
                // IsLeftCursorClickEffect and IsRightCursorClickEffect separate the click types by
                // prefix.
                case EffectType.LeftClickRings:
                case EffectType.LeftClickWarp:
                case EffectType.LeftClickRipple:
                case EffectType.LeftClickTarget:
                case EffectType.LeftClickScope:
                case EffectType.LeftClickSound:
                case EffectType.RightClickRings:
                case EffectType.RightClickWarp:
                case EffectType.RightClickRipple:
                case EffectType.RightClickTarget:
                case EffectType.RightClickScope:
                case EffectType.RightClickSound:
                case EffectType.CursorHilight:
                case EffectType.CursorSpotlight:
                case EffectType.CursorMagnify:
                case EffectType.CursorSmoothing:
                    eCategory = EffectCategory.Cursor;
                    break;

                // Only these three audio types are plain Audio.
                case EffectType.NoiseReduction:
                case EffectType.WinCompression:
                case EffectType.Emphasize:
                    eCategory = EffectCategory.Audio;
                    break;

                // The audio fades are split into AudioKeyframe rather than Audio.
                case EffectType.AudioFadeIn:
                case EffectType.AudioFadeOut:
                    eCategory = EffectCategory.AudioKeyframe;
                    break;

                // HotSpot and ClipSpeed each have a single-member category. The preview lookups
                // key these two on the spaced strings "Hot Spot" and "Clip Speed".
                case EffectType.HotSpot:
                    eCategory = EffectCategory.HotSpot;
                    break;

                case EffectType.ClipSpeed:
                    eCategory = EffectCategory.ClipSpeed;
                    break;

                // Types that have display names but are grouped as UnsupportedVisual, including
                // all six gesture types.
                case EffectType.LegacyDeviceFrame:
                case EffectType.Keystroke:
                case EffectType.Mask:
                case EffectType.Reflection:
                case EffectType.Sepia:
                case EffectType.WindowSpotlight:
                case EffectType.DoubleTap:
                case EffectType.Pan:
                case EffectType.Pinch:
                case EffectType.Swipe:
                case EffectType.Tap:
                case EffectType.TapAndHold:
                    eCategory = EffectCategory.UnsupportedVisual;
                    break;

               // Audio types grouped as UnsupportedAudio. None of them has a preview thumbnail.
               case EffectType.ClickingReduction:
               case EffectType.ClippingReduction:
               case EffectType.DynamicProcessor:
               case EffectType.Pitch:
                    eCategory = EffectCategory.UnsupportedAudio;
                    break;
               // Every behavior type plus Custom maps to BehaviorCat. Custom is in no other lookup
               // in this class, so it categorizes as a behavior while EffectDisplayNameFromType
               // returns the Unknown string for it.
               case EffectType.Pulsating:
               case EffectType.JumpAndFall:
               case EffectType.Sliding:
               case EffectType.Shifting:
               case EffectType.Drifting:
               case EffectType.PopUp:
               case EffectType.Reveal:
               case EffectType.Scale:
               case EffectType.Fade:
               case EffectType.Explode:
               case EffectType.FlyIn:
               case EffectType.Custom:
                   eCategory = EffectCategory.BehaviorCat;
                    break;
            }
            // Exactly one category per call. A type listed under two cases would be a compile
            // error, so no type can be in two groups.
            return eCategory;

        }

        /// <summary>
        /// Click effects are named for their button: LeftClickRings, LeftClickSound ...
        /// </summary>
        public static bool IsLeftCursorClickEffect(string effectModelName) =>
            effectModelName != null && effectModelName.StartsWith("LeftClick", StringComparison.Ordinal);

        /// <summary>
        /// RightClickRings, RightClickSound ...
        /// </summary>
        public static bool IsRightCursorClickEffect(string effectModelName) =>
            effectModelName != null && effectModelName.StartsWith("RightClick", StringComparison.Ordinal);

        /// <summary>
        /// The blending range properties of an effect in the order channel, shadow start, shadow end,
        /// highlight start, highlight end; none for an effect without a blending range.
        /// </summary>
        public static IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> GetBlendingRangeParameters(string effectModelName)
        {
            // Only an exact, case-sensitive match on the Color LUT model name has a blending
            // range. Every other name, null included, gets an empty sequence, so callers can
            // enumerate the result without a null check.
            if (effectModelName != EffectCollections.ColorLUTDef.ModelName)
                return Enumerable.Empty<InteropDependencies.PropertiesPanel.PropertyType>();

            // The array order is the order given in the summary. Callers that read these by
            // position depend on it.
            return new[]
            {
                InteropDependencies.PropertiesPanel.PropertyType.LUTTintBlendingRangeChannel,
                InteropDependencies.PropertiesPanel.PropertyType.LUTTintBlendingRangeShadowStart,
                InteropDependencies.PropertiesPanel.PropertyType.LUTTintBlendingRangeShadowEnd,
                InteropDependencies.PropertiesPanel.PropertyType.LUTTintBlendingRangeHighlightStart,
                InteropDependencies.PropertiesPanel.PropertyType.LUTTintBlendingRangeHighlightEnd
            };
        }

        /// <summary>
        /// The intensity property of an effect's blending range; Unknown for an effect without one.
        /// </summary>
        public static InteropDependencies.PropertiesPanel.PropertyType GetBlendingRangeIntensityPropertyType(string effectModelName) =>
            effectModelName == EffectCollections.ColorLUTDef.ModelName
                ? WPFCommonFiles.BlendingRange.EffectTypeExtension.GetBlendingRangeIntensityPropertyType(EffectType.LUTTint)
                : InteropDependencies.PropertiesPanel.PropertyType.Unknown;

        /// <summary>
        /// Determine if the given string starts with a valid hotspot protocol specification.
        /// </summary>
        public static bool HasHotspotProtocol(string strURL)
        {
            // Only these two lowercase prefixes count as a protocol.
            var protocols = new[] { "http://", "https://" };
            if (!string.IsNullOrWhiteSpace(strURL) && !protocols.Any(s => strURL.StartsWith(s)))
            {
                return false;
            }
            // True for a recognized prefix and also for blank input.
            return true;
        }

        /// <summary>
        /// Add hotspot protocol specification to given URL string.
        /// </summary>
        public static void AddHotspotProtocol(ref string strURL)
        {
            strURL = "https://" + strURL;
        }


        /// <summary>
        /// Attempts to fixup a Web URL or file URI if the data is incorrectly specified.
        /// </summary>
        public static void FixUpHotspotURL(ref string strURL)
        {
            if (strURL == null || strURL == string.Empty)
            {
                return;
            }

            //ensure '/' is used in the URL instead of '\'
            strURL = strURL.Replace('\\', '/');

            // Despite its name, the flag records whether "://" occurs anywhere in the string, not
            // whether a semicolon does. Ignoring case has no effect on these punctuation
            // characters.
            bool containsSemiColon = (strURL.IndexOf("://", StringComparison.CurrentCultureIgnoreCase) != -1);

            //strip out weird or misspelled protocols and restore the absent one
            if (!HasHotspotProtocol(strURL) && (containsSemiColon))
            {
                //strip out any "protocolx://"
                int semi = strURL.IndexOf(':');
                strURL = strURL.Remove(0, semi + 3);

                //now, protocol is nonexistent
                containsSemiColon = false;
            }

            if (!containsSemiColon)
            {
                //this is a web URL, possibly with or without the standard "http://" prefix (assume https:// in the case that none exists)
                AddHotspotProtocol(ref strURL);
            }
        }

        /// <summary>
        /// Get movement string data for menu based on enumeration
        /// </summary>
        /// <param name="behaviorMovementType"></param>
        /// <returns>string that fits well with menu organization</returns>
        public static string BehaviorMovementTypeToMenuString(BehaviorMovementType behaviorMovementType)
        {
            // The null check returns empty. Otherwise the result comes from
            // _dictMovementTypeStrings, and a type missing from it also yields an empty string,
            // not null.
            if (_dictMovementTypeStrings == null)
            {
                return string.Empty;
            }

            // Menu is the item label. EaseInSine and EaseOutSine both show the same Sine label and
            // are told apart only by the submenu header.
            if (_dictMovementTypeStrings.TryGetValue(behaviorMovementType, out MovementTypeStringInfo strings))
            {
                return strings.Menu;
            }

            return string.Empty;
        }

        /// <summary>
        /// Get movement string data for submenu headers based on enumeration
        /// </summary>
        /// <param name="behaviorMovementType"></param>
        /// <returns>string that fits well with menu organization</returns>
        public static string BehaviorMovementTypeToHeaderString(BehaviorMovementType behaviorMovementType)
        {
            // Same lookup as the menu variant but reads Header. Plain types such as Linear, Bounce
            // or EaseIn store an empty header, so an empty result also means "place at top level".
            if (_dictMovementTypeStrings == null)
            {
                return string.Empty;
            }

            if (_dictMovementTypeStrings.TryGetValue(behaviorMovementType, out MovementTypeStringInfo strings))
            {
                // For example, EaseInOutQuad returns the EaseBoth resource, which groups it with
                // the other EaseInOut variants.
                return strings.Header;
            }

            return string.Empty;
        }

        /// <summary>
        /// Get the direction string based on enumeration
        /// </summary>
        /// <param name="behaviorDirectionType"></param>
        /// <returns>string that will load well in the UI</returns>
        public static string BehaviorDirectionTypeToString(BehaviorDirectionType behaviorDirectionType)
        {
            // An empty string comes only from a null dictionary. A direction missing from
            // _dictDirectionTypeStrings returns null, because TryGetValue sets the out value to
            // default on a miss.
            if (_dictDirectionTypeStrings == null)
            {
                return string.Empty;
            }

            // The bool result is ignored on purpose of behavior: on a miss, resString is null and
            // is returned as is.
            _dictDirectionTypeStrings.TryGetValue(behaviorDirectionType, out string resString);
            return resString;
        }

        /// <summary>
        /// Get the render type string based on enumeration
        /// </summary>
        /// <param name="behaviorRenderType"></param>
        /// <returns>string that will load well in the UI</returns>
        public static string BehaviorRenderTypeToString(BehaviorRenderType behaviorRenderType)
        {
            // Same pattern as the direction lookup. Unknown maps explicitly to an empty string,
            // and any other value without an entry returns null.
            if (_dictRenderTypeStrings == null)
            {
                return string.Empty;
            }

            // Object and PerCharacter are the only entries with visible text.
            _dictRenderTypeStrings.TryGetValue(behaviorRenderType, out string resString);
            return resString;
        }

        /// <summary>
        /// Get the character order type string based on enumeration
        /// </summary>
        /// <param name="behaviorCharacterOrderType"></param>
        /// <returns>string that will load well in the UI</returns>
        public static string BehaviorCharacterOrderTypeToString(BehaviorCharacterOrderType behaviorCharacterOrderType)
        {
            // Same pattern: Unknown gives an empty string, and a value without an entry gives
            // null.
            if (_dictCharacterOrderTypeStrings == null)
            {
                return string.Empty;
            }

            _dictCharacterOrderTypeStrings.TryGetValue(behaviorCharacterOrderType, out string resString);
            return resString;
        }


        /// <summary>
        /// Converts model style strings to enum values through _dictStyleTypes, keeping input order
        /// and duplicates and dropping strings with no entry: ["fadeIn", "bogus", "grow"] yields
        /// [FadeIn, Grow]. A null list throws in the foreach, and a null element throws from
        /// TryGetValue.
        /// </summary>
        public static List<BehaviorStyleType> GetBehaviorStyleTypes(List<string> styleStringList)
        {
            if (_dictStyleTypes == null)
            {
                // Returns a new empty list rather than null, so callers can add to it or enumerate
                // it without a check.
                return new List<BehaviorStyleType>();
            }

            var returnList = new List<BehaviorStyleType>();
            foreach (var styleString in styleStringList)
            {
                // Matching is case-sensitive: "FadeIn" is dropped, while an empty string matches
                // and adds Unknown.
                if (_dictStyleTypes.TryGetValue(styleString, out BehaviorStyleType val))
                {
                    returnList.Add(val);
                }
            }

            return returnList;
        }
        /// <summary>
        /// Get the style display string based on enumeration
        /// </summary>
        /// <param name="behaviorStyleType"></param>
        /// <returns>string that will load well in the UI</returns>
        public static string BehaviorStyleTypeToDisplayString(BehaviorStyleType behaviorStyleType)
        {
            // Uses the same null-on-miss pattern as the other display lookups. Unknown is stored
            // with an empty string.
            if (_dictStyleDisplayStrings == null)
            {
                return string.Empty;
            }

            // Every BehaviorStyleType key in _dictStyleTypes also appears here, so a value
            // produced by GetBehaviorStyleTypes always finds a display string.
            _dictStyleDisplayStrings.TryGetValue(behaviorStyleType, out string resString);
            return resString;
        }

        /// <summary>
        /// Reverse lookup from enum value to model string. The two dictionaries have no reverse
        /// index, so it scans _dictStyleTypes in order.
        /// </summary>
        public static string BehaviorStyleTypeToModelString(BehaviorStyleType behaviorStyleType)
        {
            if (_dictStyleTypes == null)
            {
                return string.Empty;
            }

            // A linear scan over 21 entries, returning the first key whose value matches. The
            // values are unique, so there is at most one match. Unknown returns the empty-string
            // key, which is the same as the not-found result.
            foreach (var kv in _dictStyleTypes)
            {
                if (kv.Value == behaviorStyleType)
                {
                    return kv.Key;
                }
            }

            // Also the result for a style type that has no model string.
            return string.Empty;

        }

        /// <summary>
        /// The inverse of BehaviorStyleTypeToModelString. For example, "pulsate" gives Pulsate, and
        /// then the reverse gives back "pulsate".
        /// </summary>
        public static BehaviorStyleType BehaviorStyleModelStringToStyleType(string modelString)
        {
            if (_dictStyleTypes == null)
            {
                return BehaviorStyleType.Unknown;
            }

            // A case-sensitive key lookup: "Pulsate" returns Unknown. A null modelString throws
            // ArgumentNullException from the dictionary.
            if (_dictStyleTypes.TryGetValue(modelString, out BehaviorStyleType styleType))
            {
                return styleType;
            }

            return BehaviorStyleType.Unknown;

        }

        /// <summary>
        /// Get the UI display string for the given parameter model string
        /// </summary>
        /// <param name="parameterModelString"></param>
        /// <returns>string that will load well in the UI</returns>
        public static string BehaviorParameterModelStringToDisplayString(string parameterModelString)
        {
            // Returns null for a parameter name without an entry, for example "speed".
            if (_dictParameterStrings == null)
            {
                return string.Empty;
            }

            // Keys are lowercase model names such as "opacity".
            _dictParameterStrings.TryGetValue(parameterModelString, out string resString);
            return resString;
        }

        /// <summary>
        /// Get the UI display string for the given parameter model string of a sub-behavior; the
        /// parameter strings are the same in every sub-behavior.
        /// </summary>
        public static string BehaviorParameterModelStringToDisplayString(string parameterModelString, InteropDependencies.Effects.SubBehaviorType subBehaviorType)
        {
            // subBehaviorType is not used. The result is the same as the one-argument overload.
            return BehaviorParameterModelStringToDisplayString(parameterModelString);
        }
        /// <summary>
        /// Get the UI display string for the given behavior name model string
        /// </summary>
        /// <param name="parameterModelString"></param>
        /// <returns>string that will load well in the UI</returns>
        public static string BehaviorNameModelStringToDisplayString(string parameterModelString)
        {
            // The parameter is a behavior name model string, despite being called
            // parameterModelString. A name without an entry returns null.
            if (_dictBehaviorNameStrings == null)
            {
                return string.Empty;
            }

            // Keys match the values of _dictBehaviorTypeToNameStrings, so the output of
            // BehaviorTypeToNameModelString can be passed straight in.
            _dictBehaviorNameStrings.TryGetValue(parameterModelString, out string resString);
            return resString;
        }

        /// <summary>
        /// Get the Name model string for the behavior EffectType.
        /// </summary>
        /// <param name="type">behavior EffectType</param>
        /// <returns>name model string of the behavior</returns>
        public static string BehaviorTypeToNameModelString(EffectType type)
        {
            // Only the eleven behavior types have entries. Custom and every non-behavior type
            // return null.
            if (_dictBehaviorTypeToNameStrings == null)
            {
                return string.Empty;
            }

            // For example, JumpAndFall gives "jumpAndFall", the key also used by
            // GeneratedEffectPreviewBaseProjectFromName and _dictBehaviorNameStrings.
            _dictBehaviorTypeToNameStrings.TryGetValue(type, out string resString);
            return resString;
        }
        /// <summary>
        /// Each movement type maps to a menu label plus the header of the submenu it belongs to. An
        /// empty header means the item is not grouped. Ease variants share Menu labels such as Sine
        /// across the EaseIn, EaseOut and EaseBoth headers.
        /// </summary>
        static Dictionary<BehaviorMovementType, MovementTypeStringInfo> _dictMovementTypeStrings = new Dictionary<BehaviorMovementType, MovementTypeStringInfo>
        {
            {BehaviorMovementType.Bounce, new MovementTypeStringInfo{Menu = Resources.IDS_BehaviorMovementTypes_Bounce,Header = string.Empty } },
            {BehaviorMovementType.EaseInOutSine, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Sine,
                Header = Resources.IDS_BehaviorMovementTypes_EaseBoth
            } },
            {BehaviorMovementType.EaseInOutCirc, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Circ,
                Header = Resources.IDS_BehaviorMovementTypes_EaseBoth
            } },
            {BehaviorMovementType.EaseInOutQuad, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Quad,
                Header = Resources.IDS_BehaviorMovementTypes_EaseBoth
            } },
            {BehaviorMovementType.EaseInOutQuart, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Quart,
                Header = Resources.IDS_BehaviorMovementTypes_EaseBoth
            } },
            {BehaviorMovementType.EaseInOutQuint, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Quint,
                Header = Resources.IDS_BehaviorMovementTypes_EaseBoth
            } },
            {BehaviorMovementType.EaseInOutExpo, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Expo,
                Header = Resources.IDS_BehaviorMovementTypes_EaseBoth
            } },
            {BehaviorMovementType.EaseInOutBack, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Back,
                Header = Resources.IDS_BehaviorMovementTypes_EaseBoth
            } },
            {BehaviorMovementType.EaseInOut, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_EaseBoth,
                Header = string.Empty
            } },
            {BehaviorMovementType.EaseInSine, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Sine,
                Header = Resources.IDS_BehaviorMovementTypes_EaseIn
            } },
            {BehaviorMovementType.EaseInCirc, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Circ,
                Header = Resources.IDS_BehaviorMovementTypes_EaseIn
            } },
            {BehaviorMovementType.EaseInQuad, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Quad,
                Header = Resources.IDS_BehaviorMovementTypes_EaseIn
            } },
            {BehaviorMovementType.EaseInQuart, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Quart,
                Header = Resources.IDS_BehaviorMovementTypes_EaseIn
            } },
            {BehaviorMovementType.EaseInQuint, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Quint,
                Header = Resources.IDS_BehaviorMovementTypes_EaseIn
            } },
            {BehaviorMovementType.EaseInExpo, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Expo,
                Header = Resources.IDS_BehaviorMovementTypes_EaseIn
            } },
            {BehaviorMovementType.EaseInBack, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Back,
                Header = Resources.IDS_BehaviorMovementTypes_EaseIn
            } },
            {BehaviorMovementType.EaseIn, new MovementTypeStringInfo {
                Menu = Resources.IDS_BehaviorMovementTypes_EaseIn,
                Header = string.Empty
            } },
            {BehaviorMovementType.EaseOutSine, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Sine,
                Header = Resources.IDS_BehaviorMovementTypes_EaseOut
            } },
            {BehaviorMovementType.EaseOutCirc, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Circ,
                Header = Resources.IDS_BehaviorMovementTypes_EaseOut
            } },
            {BehaviorMovementType.EaseOutQuad, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Quad,
                Header = Resources.IDS_BehaviorMovementTypes_EaseOut
            } },
            {BehaviorMovementType.EaseOutQuart, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Quart,
                Header = Resources.IDS_BehaviorMovementTypes_EaseOut
            } },
            {BehaviorMovementType.EaseOutQuint, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Quint,
                Header = Resources.IDS_BehaviorMovementTypes_EaseOut
            } },
            {BehaviorMovementType.EaseOutExpo, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Expo,
                Header = Resources.IDS_BehaviorMovementTypes_EaseOut
            } },
            {BehaviorMovementType.EaseOutBack, new MovementTypeStringInfo
            {
                Menu = Resources.IDS_BehaviorMovementTypes_Back,
                Header = Resources.IDS_BehaviorMovementTypes_EaseOut
            } },
            {BehaviorMovementType.EaseOut, new MovementTypeStringInfo {
                Menu = Resources.IDS_BehaviorMovementTypes_EaseOut,
                Header = string.Empty
            } },
            {BehaviorMovementType.Linear, new MovementTypeStringInfo {
                Menu = Resources.IDS_BehaviorMovementTypes_Linear,
                Header = string.Empty
            } },
            {BehaviorMovementType.SmoothStep, new MovementTypeStringInfo {
                Menu = Resources.IDS_BehaviorMovementTypes_Smooth,
                Header = string.Empty
            } },
            {BehaviorMovementType.Spring, new MovementTypeStringInfo {
                Menu = Resources.IDS_BehaviorMovementTypes_Spring,
                Header = string.Empty
            } }
            };

        /// <summary>
        /// Only four directions have entries. Any other BehaviorDirectionType value returns null
        /// from BehaviorDirectionTypeToString.
        /// </summary>
        static Dictionary<BehaviorDirectionType, string> _dictDirectionTypeStrings = new Dictionary<BehaviorDirectionType, string>
        {
                {BehaviorDirectionType.Left, Resources.IDS_BehaviorDirection_Left},
                {BehaviorDirectionType.Right, Resources.IDS_BehaviorDirection_Right},
                {BehaviorDirectionType.Top, Resources.IDS_BehaviorDirection_Top},
                {BehaviorDirectionType.Bottom, Resources.IDS_BehaviorDirection_Bottom},
        };

        /// <summary>
        /// Unknown is stored with an empty string, so it returns empty, not null. PerCharacter is
        /// shown with the Text resource.
        /// </summary>
        static Dictionary<BehaviorRenderType, string> _dictRenderTypeStrings = new Dictionary<BehaviorRenderType, string>
        {
            {BehaviorRenderType.Object, Resources.IDS_BehaviorRenderTypes_Object},
            {BehaviorRenderType.PerCharacter, Resources.IDS_BehaviorRenderTypes_Text},
            {BehaviorRenderType.Unknown, string.Empty}
        };

        /// <summary>
        /// Fourteen orders have localized labels, and Unknown maps to an empty string so it returns
        /// empty rather than null.
        /// </summary>
        static Dictionary<BehaviorCharacterOrderType, string> _dictCharacterOrderTypeStrings = new Dictionary<BehaviorCharacterOrderType, string>
        {
            {BehaviorCharacterOrderType.FirstToLast, Resources.IDS_BehaviorCharacterOrderTypes_FirstToLast},
            {BehaviorCharacterOrderType.LastToFirst, Resources.IDS_BehaviorCharacterOrderTypes_LastToFirst},
            {BehaviorCharacterOrderType.Random, Resources.IDS_BehaviorCharacterOrderTypes_Random},
            {BehaviorCharacterOrderType.Simultaneous, Resources.IDS_BehaviorCharacterOrderTypes_Simultaneous},
            {BehaviorCharacterOrderType.CenterToOut, Resources.IDS_BehaviorCharacterOrderTypes_CenterToOut},
            {BehaviorCharacterOrderType.OutToCenter, Resources.IDS_BehaviorCharacterOrderTypes_OutToCenter},
            {BehaviorCharacterOrderType.LeftToRight, Resources.IDS_BehaviorCharacterOrderTypes_LeftToRight},
            {BehaviorCharacterOrderType.RightToLeft, Resources.IDS_BehaviorCharacterOrderTypes_RightToLeft},
            {BehaviorCharacterOrderType.RippleOut, Resources.IDS_BehaviorCharacterOrderTypes_RippleOut},
            {BehaviorCharacterOrderType.RippleIn, Resources.IDS_BehaviorCharacterOrderTypes_RippleIn},
            {BehaviorCharacterOrderType.Diagonal, Resources.IDS_BehaviorCharacterOrderTypes_Diagonal},
            {BehaviorCharacterOrderType.Antidiagonal, Resources.IDS_BehaviorCharacterOrderTypes_Antidiagonal},
            {BehaviorCharacterOrderType.TopDown, Resources.IDS_BehaviorCharacterOrderTypes_TopDown},
            {BehaviorCharacterOrderType.BottomUp, Resources.IDS_BehaviorCharacterOrderTypes_BottomUp},
            {BehaviorCharacterOrderType.Unknown, string.Empty}
        };

        /// <summary>
        /// Keyed by the same enum values as _dictStyleTypes. Adding a style means adding it here
        /// and there, or one direction of lookup will miss it.
        /// </summary>
        static Dictionary<BehaviorStyleType, string> _dictStyleDisplayStrings = new Dictionary<BehaviorStyleType, string>
        {
            {BehaviorStyleType.Drifting, Resources.IDS_BehaviorStyle_Drifting},
            {BehaviorStyleType.Drop, Resources.IDS_BehaviorStyle_Drop},
            {BehaviorStyleType.FadeOut, Resources.IDS_BehaviorStyle_FadeOut},
            {BehaviorStyleType.None, Resources.IDS_BehaviorStyle_None},
            {BehaviorStyleType.PopUp, Resources.IDS_BehaviorStyle_PopUp},
            {BehaviorStyleType.Reveal, Resources.IDS_BehaviorStyle_Reveal},
            {BehaviorStyleType.Shifting, Resources.IDS_BehaviorStyle_Shifting},
            {BehaviorStyleType.Shrink, Resources.IDS_BehaviorStyle_Shrink},
            {BehaviorStyleType.Sliding, Resources.IDS_BehaviorStyle_Sliding},
            {BehaviorStyleType.Fading, Resources.IDS_BehaviorStyle_Fading},
            {BehaviorStyleType.Jump, Resources.IDS_BehaviorStyle_Jump},
            {BehaviorStyleType.Pulsate, Resources.IDS_BehaviorStyle_Pulsate},
            {BehaviorStyleType.BounceIn, Resources.IDS_BehaviorStyle_BounceIn},
            {BehaviorStyleType.FadeIn, Resources.IDS_BehaviorStyle_FadeIn},
            {BehaviorStyleType.Grow, Resources.IDS_BehaviorStyle_Grow},
            {BehaviorStyleType.Hinge, Resources.IDS_BehaviorStyle_Hinge},
            {BehaviorStyleType.Explode, Resources.IDS_BehaviorStyle_Explode},
            {BehaviorStyleType.Implode, Resources.IDS_BehaviorStyle_Implode},
            {BehaviorStyleType.FlyIn, Resources.IDS_BehaviorStyle_FlyIn},
            {BehaviorStyleType.FlyOut, Resources.IDS_BehaviorStyle_FlyOut},
            {BehaviorStyleType.Unknown, string.Empty}
        };


        /// <summary>
        /// Maps lowerCamel model strings to style types. It is read forward by
        /// GetBehaviorStyleTypes and BehaviorStyleModelStringToStyleType and scanned in reverse by
        /// BehaviorStyleTypeToModelString. The empty-string key maps to Unknown, so a blank model
        /// string converts without failing.
        /// </summary>
        static Dictionary<string, BehaviorStyleType> _dictStyleTypes = new Dictionary<string, BehaviorStyleType>
        {
            {"drifting", BehaviorStyleType.Drifting},
            {"drop", BehaviorStyleType.Drop},
            {"fadeOut", BehaviorStyleType.FadeOut},
            {"none", BehaviorStyleType.None},
            {"popUp", BehaviorStyleType.PopUp},
            {"reveal", BehaviorStyleType.Reveal},
            {"shifting", BehaviorStyleType.Shifting},
            {"shrink", BehaviorStyleType.Shrink},
            {"sliding", BehaviorStyleType.Sliding},
            {"fading", BehaviorStyleType.Fading},
            {"jump", BehaviorStyleType.Jump},
            {"pulsate", BehaviorStyleType.Pulsate},
            {"bounceIn", BehaviorStyleType.BounceIn},
            {"fadeIn", BehaviorStyleType.FadeIn},
            {"grow", BehaviorStyleType.Grow},
            {"hinge", BehaviorStyleType.Hinge},
            {"explode", BehaviorStyleType.Explode},
            {"implode", BehaviorStyleType.Implode},
            {"flyIn", BehaviorStyleType.FlyIn},
            {"flyOut", BehaviorStyleType.FlyOut},
            {string.Empty, BehaviorStyleType.Unknown}
        };

        /// <summary>
        /// Parameter model names and their localized labels. Some keys are the same strings as
        /// behavior names (for example "scale") but live in a separate dictionary, so they do not
        /// clash.
        /// </summary>
        static Dictionary<string,string> _dictParameterStrings = new Dictionary<string, string>
        {
            {"movement",Resources.IDS_BehaviorParameter_Movement},
            {"scale",Resources.IDS_BehaviorParameter_Scale},
            {"jump",Resources.IDS_BehaviorParameter_Jump},
            {"opacity",Resources.IDS_BehaviorParameter_Opacity},
            {"shift",Resources.IDS_BehaviorParameter_Shift},
            {"rotation",Resources.IDS_BehaviorParameter_Rotation},
            {"direction", Resources.IDS_BehaviorParameter_Direction}
        };

        /// <summary>
        /// Behavior name model strings mapped to the same IDS_BehaviorName_* resources that
        /// EffectDisplayNameFromType uses for the matching EffectType.
        /// </summary>
        static Dictionary<string,string> _dictBehaviorNameStrings = new Dictionary<string, string>
        {
            {"pulsating",Resources.IDS_BehaviorName_Pulsating},
            {"jumpAndFall",Resources.IDS_BehaviorName_JumpAndFall},
            {"sliding",Resources.IDS_BehaviorName_Sliding},
            {"shifting",Resources.IDS_BehaviorName_Shifting},
            {"drifting",Resources.IDS_BehaviorName_Drifting},
            {"popUp",Resources.IDS_BehaviorName_PopUp},
            {"reveal",Resources.IDS_BehaviorName_Reveal},
            {"scale",Resources.IDS_BehaviorName_Scale},
            {"fade",Resources.IDS_BehaviorName_Fade},
            {"explode",Resources.IDS_BehaviorName_Explode},
            {"flyIn",Resources.IDS_BehaviorName_FlyIn}
        };
        /// <summary>
        /// The inverse of _dictBehaviorNameStrings' keys: each behavior EffectType maps to its
        /// lowerCamel model name. The eleven entries must stay in step with the behavior cases of
        /// EffectDisplayNameFromType and GeneratedEffectPreviewBaseProjectFromName.
        /// </summary>
        static Dictionary<EffectType,string> _dictBehaviorTypeToNameStrings = new Dictionary<EffectType, string>
        {
            {EffectType.Pulsating,"pulsating"},
            {EffectType.JumpAndFall,"jumpAndFall"},
            {EffectType.Sliding,"sliding"},
            {EffectType.Shifting,"shifting"},
            {EffectType.Drifting,"drifting"},
            {EffectType.PopUp,"popUp"},
            {EffectType.Reveal,"reveal"},
            {EffectType.Scale,"scale"},
            {EffectType.Fade,"fade"},
            {EffectType.Explode,"explode"},
            {EffectType.FlyIn,"flyIn"}
        };

        /// <summary>
        /// Pairs the two labels of one movement type so that a single dictionary lookup serves both
        /// BehaviorMovementTypeToMenuString and BehaviorMovementTypeToHeaderString.
        /// </summary>
        private class MovementTypeStringInfo
        {
            /// <summary>
            /// The label of the menu item itself, never empty in _dictMovementTypeStrings.
            /// </summary>
            public string Menu { get; set; }
            /// <summary>
            /// The label of the submenu that holds the item. It is empty for types shown at the top
            /// level.
            /// </summary>
            public string Header { get; set; }
        }

    }

}
