/*
 * Static catalog of the media colors offered in menus, each with a localized name and a packaged
 * pattern image. The list is built once, when the type is first used, and is shared by every
 * caller. ColorToUriConverter searches it by color.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using NeverTranslateNS;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.MediaColor
{
    public static class MediaColorOptionsProvider
    {
        /// <summary>
        /// Builds a pack URI to an image resource in the MediaColor/Images folder of the
        /// WPFCommonFiles assembly, using the given file name.
        /// </summary>
        private static Uri PatternImageSourcePath(string patternImageSourceFileName)
        {
            return new Uri(NeverTranslateClass.NeverTranslate($"pack://application:,,,/WPFCommonFiles;component/MediaColor/Images/{patternImageSourceFileName}"));
        }

        /// <summary>
        /// There are seven entries: six opaque colors and a Default entry. Default is fully
        /// transparent black with a null pattern. All seven colors differ, so a lookup by color
        /// matches at most one entry.
        /// </summary>
        public static IEnumerable<MediaColorOption> MediaColorOptions { get; } = new List<MediaColorOption>
        {
            new MediaColorOption (Color.FromRgb(123, 36, 28), Resources.IDS_Menu_MediaColorLabel_Red, PatternImageSourcePath(NeverTranslateClass.NeverTranslate("MediaColorPatternRed.png"))),
            new MediaColorOption (Color.FromRgb(99, 57, 116), Resources.IDS_Menu_MediaColorLabel_Purple, PatternImageSourcePath(NeverTranslateClass.NeverTranslate("MediaColorPatternPurple.png"))),
            new MediaColorOption (Color.FromRgb(26, 82, 118), Resources.IDS_Menu_MediaColorLabel_Blue, PatternImageSourcePath(NeverTranslateClass.NeverTranslate("MediaColorPatternBlue.png"))),
            new MediaColorOption (Color.FromRgb(25, 111, 61), Resources.IDS_Menu_MediaColorLabel_Green, PatternImageSourcePath(NeverTranslateClass.NeverTranslate("MediaColorPatternGreen.png"))),
            new MediaColorOption (Color.FromRgb(154, 125, 10), Resources.IDS_Menu_MediaColorLabel_Yellow, PatternImageSourcePath(NeverTranslateClass.NeverTranslate("MediaColorPatternYellow.png"))),
            new MediaColorOption (Color.FromRgb(147, 81, 22), Resources.IDS_Menu_MediaColorLabel_Orange, PatternImageSourcePath(NeverTranslateClass.NeverTranslate("MediaColorPatternOrange.png"))),
            new MediaColorOption (Color.FromArgb(0, 0, 0, 0), Resources.IDS_Menu_MediaColorLabel_Default, null),
        };
    }
}
