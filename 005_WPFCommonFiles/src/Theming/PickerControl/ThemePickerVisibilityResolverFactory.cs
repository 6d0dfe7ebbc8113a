/*
 * Creates the two visibility resolvers used by the theme picker factory: a quick-properties
 * resolver built around the theme gate held here, and an always-show resolver built with no
 * arguments. Each call returns a new instance.
 */
using IThemeGate = WPFCommonFiles.Interfaces.IThemeGate;
using System;

namespace Theming.PickerControl
{
    public class ThemePickerVisibilityResolverFactory : IThemePickerVisibilityResolverFactory
    {
        private readonly IThemeGate _themeGate;

        public ThemePickerVisibilityResolverFactory(IThemeGate themeGate)
        {
            _themeGate = themeGate ?? throw new ArgumentNullException(nameof(themeGate));
        }

        public IThemePickerVisibilityResolver CreateQuickPropertiesThemePickerVisibilityResolver()
        {
            return new QuickPropertiesThemePickerVisibilityResolver(_themeGate);
        }

        public IThemePickerVisibilityResolver CreateShowThemePickerAlwaysVisibilityResolver()
        {
            return new ShowThemePickerAlwaysVisibilityResolver();
        }
    }
}
