/*
 * Maps theme resource tag keys to display labels taken from the localized resource strings, in
 * three groups: fonts, colors and logos. Each dictionary is built once when the class is first
 * used and is exposed through a get-only property. The annotation background view model walks the
 * color map to label its combo box items.
 */
using System.Collections.Generic;

namespace Theming
{
    public static class ThemeTagToUserLabelProvider
    {
        public static Dictionary<string, string> ThemeFontResourceTagToUserLabels { get; } = new Dictionary<string, string>()
        {
            {"font-1", WPFElementsRes.Properties.Resources.IDS_Font_Label_Font_1 },
            {"font-2", WPFElementsRes.Properties.Resources.IDS_Font_Label_Font_2 }
        };

        /// <summary>
        /// Keys are matched against theme color resource names. Only entries whose key matches a
        /// resource in the theme become choices in the annotation background list, and the label of
        /// foreground-1 is used there to leave that color out.
        /// </summary>
        public static Dictionary<string, string> ThemeColorResourceTagToUserLabels { get;  } = new Dictionary<string, string>()
        {
            {"foreground-1", WPFElementsRes.Properties.Resources.IDS_Color_Label_Foreground },
            {"background-1",WPFElementsRes.Properties.Resources.IDS_Color_Label_BackgroundOne},
            {"background-2",WPFElementsRes.Properties.Resources.IDS_Color_Label_BackgroundTwo},
            {"accent-1", WPFElementsRes.Properties.Resources.IDS_Color_Label_AccentOne },
            {"accent-2", WPFElementsRes.Properties.Resources.IDS_Color_Label_AccentTwo }
        };

        public static Dictionary<string, string> ThemeLogoResourceTagToUserLabels { get; } = new Dictionary<string, string>()
        {
            {"logo-1",WPFElementsRes.Properties.Resources.IDS_Theme_Label_Logo}
        };        
    }
}
