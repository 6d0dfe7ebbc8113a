/*
 * Builds one color view model per entry in the color tag-to-label map, in the map's order. Each
 * tag is paired with the theme's matching color resource and the color generator for that tag. A
 * null theme yields an empty collection.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using Theming.Model;
using Theming.ViewModels;
using System.Linq;

namespace Theming.Helper
{
    public static class ThemeColorViewModelCollectionGenerator
    {
        public static ObservableCollection<ThemeColorViewModel> Generate(ITheme theme)
        {
            if (theme != null)
                return CreateThemeColors(theme);

            return new ObservableCollection<ThemeColorViewModel>();
        }
        
        static ObservableCollection<ThemeColorViewModel> CreateThemeColors(ITheme theme)
        {
            // Where is deferred, so each FirstOrDefault below enumerates the resource sequence
            // again. Only resources whose name is a key in the label map are kept.
            var themeColorResources = theme.GetResources<Color>().Where(tr => ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels.ContainsKey(tr.Name));
            var themeColorViewModels = new ObservableCollection<ThemeColorViewModel>();
            foreach (var label in ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels)
            {
                var themeResource = themeColorResources.FirstOrDefault(tc => tc.Name == label.Key);
                var colorGenerator = ColorGenerator.GetGenerator(label.Key);
                var themeColorViewModel = new ThemeColorViewModel(label.Key, theme, themeResource, colorGenerator) { Label = label.Value };
                // A tag the theme lacks still gets a view model, with a null resource. Its Color
                // is then left at the view model's own default.
                if (themeResource != null)
                    themeColorViewModel.Color = themeResource.Value;
                themeColorViewModels.Add(themeColorViewModel);
            }
            return themeColorViewModels;
        }
    }
}
