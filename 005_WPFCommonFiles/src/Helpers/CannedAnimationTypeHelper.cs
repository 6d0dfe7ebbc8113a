/*
 * Supplies localized names, menu labels and preview file names for canned animation types, and
 * parses type names from strings. A fixed table pairs each supported type with its strings. Every
 * public lookup goes through one private search of that table, so supporting a new type means
 * adding one table entry. Types not in the table resolve to a fallback entry rather than null.
 */
using System.Linq;
using WPFElementsRes.Properties;
using InteropDependencies.Animations;
using NeverTranslateNS;

namespace WPFCommonFiles.Helpers
{
    public static class CannedAnimationTypeHelper
    {
        /// <summary>
        /// Lookup scans this array in order, so if two entries shared a Type the first would win;
        /// the ten entries here each use a different type. Name and MenuName come from localized
        /// resources, while the preview file names are wrapped so they are not translated.
        /// </summary>
        private static readonly AnimationUIInfo[] AnimationUIInfoArray =
        {
            new AnimationUIInfo
            {
                Type = CannedAnimationType.kCannedAnimationType_FullOpacity,
                MenuName = Resources.IDS_Menu_Animation_Full_Opacity,
                Name = Resources.IDS_Animation_Full_Opacity,
                PreviewVideo = NeverTranslateClass.NeverTranslate("Animation_FullOpacity.mp4"),
                PreviewThumb = NeverTranslateClass.NeverTranslate("Animation_FullOpacity_Thumbnail.png")
            },

            new AnimationUIInfo
            {
                Type = CannedAnimationType.kCannedAnimationType_NoOpacity,
                MenuName = Resources.IDS_Menu_Animation_No_Opacity,
                Name = Resources.IDS_Animation_No_Opacity,
                PreviewVideo = NeverTranslateClass.NeverTranslate("Animation_NoOpacity.mp4"),
                PreviewThumb = NeverTranslateClass.NeverTranslate("Animation_NoOpacity_Thumbnail.png")
            },

            new AnimationUIInfo
            {
                Type = CannedAnimationType.kCannedAnimationType_TiltLeft,
                MenuName = Resources.IDS_Menu_Animation_Tilt_Left,
                Name = Resources.IDS_Animation_Tilt_Left,
                PreviewVideo = NeverTranslateClass.NeverTranslate("Animation_TiltLeft.mp4"),
                PreviewThumb = NeverTranslateClass.NeverTranslate("Animation_TiltLeft_Thumbnail.png")
            },

            new AnimationUIInfo
            {
                Type = CannedAnimationType.kCannedAnimationType_TiltRight,
                MenuName = Resources.IDS_Menu_Animation_Tilt_Right,
                Name = Resources.IDS_Animation_Tilt_Right,
                PreviewVideo = NeverTranslateClass.NeverTranslate("Animation_TiltRight.mp4"),
                PreviewThumb = NeverTranslateClass.NeverTranslate("Animation_TiltRight_Thumbnail.png")
            },

            new AnimationUIInfo
            {
                Type = CannedAnimationType.kCannedAnimationType_SmartFocus,
                MenuName = Resources.IDS_Menu_SmartFocus,
                Name = Resources.IDS_Animation_Smart_Focus,
                PreviewVideo = NeverTranslateClass.NeverTranslate("Animation_SmartFocus.mp4"),
                PreviewThumb = NeverTranslateClass.NeverTranslate("Animation_SmartFocus_Thumbnail.png")
            },

            new AnimationUIInfo
            {
                Type = CannedAnimationType.kCannedAnimationType_ScaleUp,
                MenuName = Resources.IDS_Menu_Animation_Scale_Up,
                Name = Resources.IDS_Animation_Scale_Up,
                PreviewVideo = NeverTranslateClass.NeverTranslate("Animation_ScaleUp.mp4"),
                PreviewThumb = NeverTranslateClass.NeverTranslate("Animation_ScaleUp_Thumbnail.png")
            },

            new AnimationUIInfo
            {
                Type = CannedAnimationType.kCannedAnimationType_ScaleDown,
                MenuName = Resources.IDS_Menu_Animation_Scale_Down,
                Name = Resources.IDS_Animation_Scale_Down,
                PreviewVideo = NeverTranslateClass.NeverTranslate("Animation_ScaleDown.mp4"),
                PreviewThumb = NeverTranslateClass.NeverTranslate("Animation_ScaleDown_Thumbnail.png")
            },

            new AnimationUIInfo
            {
                Type = CannedAnimationType.kCannedAnimationType_ScaleToFit,
                MenuName = Resources.IDS_Menu_Animation_Scale_To_Fit,
                Name = Resources.IDS_Animation_Scale_To_Fit,
                PreviewVideo = NeverTranslateClass.NeverTranslate("Animation_ScaleToFit.mp4"),
                PreviewThumb = NeverTranslateClass.NeverTranslate("Animation_ScaleToFit_Thumbnail.png")
            },

            new AnimationUIInfo
            {
                Type = CannedAnimationType.kCannedAnimationType_Restore,
                MenuName = Resources.IDS_Menu_Animation_Restore,
                Name = Resources.IDS_Animation_Restore,
                PreviewVideo = NeverTranslateClass.NeverTranslate("Animation_Restore.mp4"),
                PreviewThumb = NeverTranslateClass.NeverTranslate("Animation_Restore_Thumbnail.png")
            },

            new AnimationUIInfo
            {
                Type = CannedAnimationType.kCannedAnimationType_Custom,
                MenuName = Resources.IDS_Menu_Animation_Custom,
                Name = Resources.IDS_Animation_Custom,
                PreviewVideo = NeverTranslateClass.NeverTranslate("Animation_Custom.mp4"),
                PreviewThumb = NeverTranslateClass.NeverTranslate("Animation_Custom_Thumbnail.png")
            }
        };

        /// <summary>
        /// Holds one table row. It is private, so callers see only the individual string lookups.
        /// </summary>
        private class AnimationUIInfo
        {
            public CannedAnimationType Type { get; set; }
            public string Name { get; set; }
            public string MenuName { get; set; }
            public string PreviewVideo { get; set; }
            public string PreviewThumb { get; set; }
        }

        /// <summary>
        /// Returns the table entry whose Type equals the argument. On a miss it builds a new
        /// fallback entry on each call, with the unknown type, the unknown-animation name and empty
        /// preview paths.
        /// </summary>
        private static AnimationUIInfo AnimationUIInfoFromType(CannedAnimationType type)
        {
            AnimationUIInfo matchingInfo = AnimationUIInfoArray.FirstOrDefault(item => item.Type == type);

            // The fallback does not set MenuName, so MenuNameFromAnimationType returns null for an
            // unlisted type while the other lookups return strings. kCannedAnimationType_Unknown
            // itself is not in the table and takes this path.
            matchingInfo = matchingInfo ?? new AnimationUIInfo
            {
                Type = CannedAnimationType.kCannedAnimationType_Unknown,
                Name = Resources.IDS_Animation_Unknown,
                PreviewVideo = string.Empty,
                PreviewThumb = string.Empty
            };
            return matchingInfo;
        }

        public static string MenuNameFromAnimationType(CannedAnimationType type)
        {
            return AnimationUIInfoFromType(type).MenuName;
        }

        public static string NameFromAnimationType(CannedAnimationType type)
        {
            return AnimationUIInfoFromType(type).Name;
        }

        public static string PreviewVideoFromAnimationType(CannedAnimationType type)
        {
            // For a type missing from the table this returns an empty string rather than null, so
            // callers can test the result with string.IsNullOrEmpty.
            return AnimationUIInfoFromType(type).PreviewVideo;
        }

        public static string PreviewThumbFromAnimationType(CannedAnimationType type)
        {
            return AnimationUIInfoFromType(type).PreviewThumb;
        }

        /// <summary>
        /// This Enum.TryParse overload is case-sensitive, so "kCannedAnimationType_ScaleUp" parses
        /// but a differently cased spelling does not. Numeric strings also parse, even to values
        /// with no named member; the lookups above then treat those as unknown. Null, empty or
        /// unmatched text yields kCannedAnimationType_Unknown.
        /// </summary>
        public static CannedAnimationType AnimationTypeFromString(string enumStr)
        {
            return !System.Enum.TryParse(enumStr, out CannedAnimationType outputCannedAnimationType)
                ? CannedAnimationType.kCannedAnimationType_Unknown
                : outputCannedAnimationType;
        }
    }
}
