/*
 * Builds visibility resolvers: one for the quick properties picker and one that always shows the
 * picker.
 */
using Theming.Model.JsonConversion;

namespace Theming.PickerControl
{
    public interface IThemePickerVisibilityResolverFactory
    {
        IThemePickerVisibilityResolver CreateQuickPropertiesThemePickerVisibilityResolver();
        IThemePickerVisibilityResolver CreateShowThemePickerAlwaysVisibilityResolver();
    }
}
