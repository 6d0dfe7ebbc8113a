/*
 * Builds the font view models for a theme. There are exactly two, tagged font-1 and font-2, each
 * with a localized label. Theme font resources whose tag is in the font label map are attached to
 * the model whose label equals the mapped label. A null theme yields an empty collection instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Theming.Model;
using WPFCommonFiles.Fonts;
using Theming.ViewModels;
using WPFElementsRes.Properties;

namespace Theming.Helper
{
    public static class ThemeFontViewModelCollectionGenerator
    {
        public static ObservableCollection<ThemeFontViewModel> Generate(IFontLoader fontLoader, ITheme theme)
        {
            if (theme != null)
                return CreateThemeFonts(fontLoader, theme);            
            
            return new ObservableCollection<ThemeFontViewModel>();
        }
        private static ObservableCollection<ThemeFontViewModel> CreateThemeFonts(IFontLoader fontLoader, ITheme theme)
        {
            if (theme == null)
                throw new ArgumentNullException("theme");

            var themeFontResources = theme.GetResources<ThemeTextAttributeList>().Where(
                tftal => ThemeTagToUserLabelProvider.ThemeFontResourceTagToUserLabels.ContainsKey(tftal.Name));
            // Label is also the join key in the loop below, so these labels must equal the values
            // in ThemeFontResourceTagToUserLabels.
            var themeFontViewModel1 = new ThemeFontViewModel(fontLoader, theme, "font-1") { Label = Resources.IDS_Font_Label_Font_1 };
            var themeFontViewModel2 = new ThemeFontViewModel(fontLoader, theme, "font-2") { Label = Resources.IDS_Font_Label_Font_2 };
            var themeFontViewModels = new ObservableCollection<ThemeFontViewModel>{ themeFontViewModel1 , themeFontViewModel2 };
            foreach (var themeResource in themeFontResources)
            {
                var labelToFind = ThemeTagToUserLabelProvider.ThemeFontResourceTagToUserLabels[themeResource.Name];
                // Matching is by label text, not tag. A resource whose mapped label equals neither
                // font label is ignored, and if two resources map to the same label, the later one
                // wins.
                var themeFontViewModel = themeFontViewModels.FirstOrDefault(tfvm => tfvm.Label == labelToFind);
                if (themeFontViewModel != null)
                {
                    themeFontViewModel.ThemeResource = themeResource;
                }
            }
            return themeFontViewModels;
        }
    }
}
