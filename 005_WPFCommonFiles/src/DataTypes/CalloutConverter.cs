/*
 * Holds the file names of keystroke, sketch-motion and special callout assets, exposes localized
 * display names for remix shapes, and converts callout style enums to and from lowercase text.
 * Four lookup dictionaries translate remix asset names and legacy keystroke file names into
 * display names and back. Each reverse map is built from the same values, so a name round-trips.
 * The keystroke file constants also key a map to the KeystrokeStyle enum. Parsing text never
 * throws: unknown, empty or null text yields the Indeterminate member of the target enum.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.Annotations;
using NeverTranslateNS;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.DataTypes
{
    public static class CalloutConverter
    {
        /// <summary>
        /// These four names are keys in FilenametoKeystyleMap and LegacyCalloutFileToShapeMap and
        /// values in LegacyCalloutShapeToFileMap, so changing one changes all three lookups.
        /// </summary>
        public const string KeystrokeTraditional = "Keystroke_Traditional_100x100.xml";
        public const string KeystrokeGray = "Keystroke_Gray_100x100.xml";
        public const string KeystrokeClear = "Keystroke_Clear_100x100.xml";
        public const string KeystrokeWhiteOutline = "Keystroke_WhiteOutline_100x100.xml";

        /// <summary>
        /// Sketch-motion animation assets; none of the dictionaries in this class refer to these or
        /// to the special callout names below.
        /// </summary>
        public const string SketchMotionOval = "anim_drawnoval.svg";
        public const string SketchMotionSquare = "anim_drawnsquare.svg";
        public const string SketchMotionArrow = "anim_arrow.svg";
        public const string SketchMotionCheckMark = "anim_checkmark.svg";
        public const string SketchMotionStraightLine = "anim_straightline.svg";
        public const string SketchMotionPerfectOval = "anim_drawnperfectoval.svg";
        public const string SketchMotionPerfectRectangle = "anim_drawnperfectrectangle.svg";
        public const string SketchMotionX = "anim_x.svg";
        public const string SketchMotionStar = "anim_star.svg";
        public const string SketchMotionOutlineArrow = "anim_outlinearrow.svg";

        public const string SpecialCalloutBlur = "blur_100x100.xml";
        public const string SpecialCalloutSpotlight = "ReverseHighlight_100x100.xml";
        public const string SpecialCalloutHighlighter = "highlighter_100x100.xml";
        public const string SpecialCalloutHotspot = "Hotspot_100x100.xml";
        public const string SpecialCalloutPixelate = "pixelate_100x100.xml";

        // Get Resource needs to be evaluated at runtime, not compiletime, so we need to use Properties rather than the namespace
        public static string RemixSpeechBubble1 => Resources.IDS_Remix_Shape_Speech_Bubble_1;
        /// <summary>
        /// Unlike these properties, the dictionaries below read them once, when the class is
        /// initialized, so their display-name keys and values keep the culture that was current at
        /// that moment.
        /// </summary>
        public static string RemixSpeechBubble2 => Resources.IDS_Remix_Shape_Speech_Bubble_2;
        public static string RemixThoughtBubble1 => Resources.IDS_Remix_Shape_Thought_Bubble_1;
        public static string RemixThoughtBubble2 => Resources.IDS_Remix_Shape_Thought_Bubble_2;
        public static string RemixTextArrow1 => Resources.IDS_Remix_Shape_Text_Arrow_1;
        public static string RemixTextArrow2 => Resources.IDS_Remix_Shape_Text_Arrow_2;
        public static string RemixLine => Resources.IDS_Remix_Shape_Line;
        public static string RemixTextRectangle => Resources.IDS_Remix_Shape_Text_Rectangle;
        public static string RemixEllipse => Resources.IDS_Remix_Shape_Ellipse;
        public static string RemixStar => Resources.IDS_Remix_Shape_Star;
        public static string RemixRectangle => Resources.IDS_Remix_Shape_Rectangle;
        public static string RemixOctagon => Resources.IDS_Remix_Shape_Octagon;
        public static string RemixTriangle => Resources.IDS_Remix_Shape_Triangle;

        /// <summary>
        /// An enum's ToString gives the member name, so lowercasing it gives, for example,
        /// "indeterminate" for Indeterminate; a value with no named member comes out as its number
        /// in text.
        /// </summary>
        public static string FillStyleToString(RemixCalloutFillStyle type)
        {
            return type.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Same lowercase member-name rule as FillStyleToString, applied to stroke styles.
        /// </summary>
        public static string StrokeStyleToString(RemixCalloutStrokeStyle type)
        {
            return type.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Same lowercase member-name rule, applied to line ends.
        /// </summary>
        public static string LineEndToString(RemixLineEnds type)
        {
            return type.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Parsing ignores case, so the output of StrokeStyleToString maps back to its member, and
        /// "INDETERMINATE" parses too. Numeric text such as "7" also succeeds even when no member
        /// has that value. Null, empty or unknown text gives Indeterminate instead of throwing.
        /// </summary>
        public static RemixCalloutStrokeStyle StringToStrokeStyle(string strType)
        {
            return Enum.TryParse(strType, true, out RemixCalloutStrokeStyle type) ? type : RemixCalloutStrokeStyle.Indeterminate;
        }

        /// <summary>
        /// Same case-insensitive parse with an Indeterminate fallback, applied to fill styles.
        /// </summary>
        public static RemixCalloutFillStyle StringToFillStyle(string strType)
        {
            return Enum.TryParse(strType, true, out RemixCalloutFillStyle type) ? type : RemixCalloutFillStyle.Indeterminate;
        }

        /// <summary>
        /// Same case-insensitive parse with an Indeterminate fallback, applied to line ends.
        /// </summary>
        public static RemixLineEnds StringToLineEnd(string strType)
        {
            return Enum.TryParse(strType, true, out RemixLineEnds type) ? type : RemixLineEnds.Indeterminate;
        }

        /// <summary>
        /// Only the four keystroke file names are keys here; indexing with any other name, such as
        /// a sketch-motion or special callout file, throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, KeystrokeStyle> FilenametoKeystyleMap { get; } = new Dictionary<string, KeystrokeStyle>
        {
            {KeystrokeTraditional, KeystrokeStyle.Traditional},
            {KeystrokeGray, KeystrokeStyle.Gray},
            {KeystrokeClear, KeystrokeStyle.Clear},
            {KeystrokeWhiteOutline, KeystrokeStyle.WhiteOutline},
        };

        /// <summary>
        /// Map remix callout xml files to the proper display names.
        /// </summary>
        public static Dictionary<string, string> RemixCalloutFileToShapeMap { get; } = new Dictionary<string, string>()
        {
            {NeverTranslateClass.NeverTranslate("speech-bubble"), RemixSpeechBubble1},
            {NeverTranslateClass.NeverTranslate("speech-bubble2"), RemixSpeechBubble2},
            {NeverTranslateClass.NeverTranslate("thought-bubble"), RemixThoughtBubble1},
            {NeverTranslateClass.NeverTranslate("thought-bubble2"), RemixThoughtBubble2},
            {NeverTranslateClass.NeverTranslate("text-arrow"), RemixTextArrow1 },
            {NeverTranslateClass.NeverTranslate("text-arrow2"), RemixTextArrow2 },
            {NeverTranslateClass.NeverTranslate("arrow"), RemixLine },
            {NeverTranslateClass.NeverTranslate("text-rectangle"), RemixTextRectangle },
            {NeverTranslateClass.NeverTranslate("shape-ellipse"), RemixEllipse },
            {NeverTranslateClass.NeverTranslate("shape-star"), RemixStar },
            {NeverTranslateClass.NeverTranslate("shape-rectangle"), RemixRectangle },
            {NeverTranslateClass.NeverTranslate("shape-octagon"), RemixOctagon },
            {NeverTranslateClass.NeverTranslate("shape-triangle"), RemixTriangle }
        };

        /// <summary>
        /// Map legacy callout xml files to the proper display names.
        /// </summary>
        public static Dictionary<string, string> LegacyCalloutFileToShapeMap { get; } = new Dictionary<string, string>()
        {
            {KeystrokeTraditional, Resources.IDS_Legacy_Keystroke_Traditional},
            {KeystrokeGray, Resources.IDS_Legacy_Keystroke_Gray},
            {KeystrokeClear, Resources.IDS_Legacy_Keystroke_Clear},
            {KeystrokeWhiteOutline, Resources.IDS_Legacy_Keystroke_WhiteOutline},
        };

        /// <summary>
        /// Map remix callout display names to the proper xml files.
        /// </summary>
        public static Dictionary<string, string> RemixCalloutShapeToFileMap { get; } = new Dictionary<string, string>()
        {
            {RemixSpeechBubble1, NeverTranslateClass.NeverTranslate("speech-bubble")},
            {RemixSpeechBubble2, NeverTranslateClass.NeverTranslate("speech-bubble2")},
            {RemixThoughtBubble1, NeverTranslateClass.NeverTranslate("thought-bubble")},
            {RemixThoughtBubble2, NeverTranslateClass.NeverTranslate("thought-bubble2")},
            {RemixTextArrow1, NeverTranslateClass.NeverTranslate("text-arrow") },
            {RemixTextArrow2, NeverTranslateClass.NeverTranslate("text-arrow2") },
            {RemixLine, NeverTranslateClass.NeverTranslate("arrow") },
            {RemixTextRectangle, NeverTranslateClass.NeverTranslate("text-rectangle") },
            {RemixEllipse, NeverTranslateClass.NeverTranslate("shape-ellipse") },
            {RemixStar, NeverTranslateClass.NeverTranslate("shape-star") },
            {RemixRectangle, NeverTranslateClass.NeverTranslate("shape-rectangle") },
            {RemixOctagon, NeverTranslateClass.NeverTranslate("shape-octagon") },
            {RemixTriangle, NeverTranslateClass.NeverTranslate("shape-triangle") }
        };

        /// <summary>
        /// Map legacy callout display names to the proper xml files.
        /// </summary>
        public static Dictionary<string, string> LegacyCalloutShapeToFileMap { get; } = new Dictionary<string, string>()
        {
            {Resources.IDS_Legacy_Keystroke_Traditional, KeystrokeTraditional},
            {Resources.IDS_Legacy_Keystroke_Gray, KeystrokeGray},
            {Resources.IDS_Legacy_Keystroke_Clear, KeystrokeClear},
            {Resources.IDS_Legacy_Keystroke_WhiteOutline, KeystrokeWhiteOutline},
        };
    }
}
