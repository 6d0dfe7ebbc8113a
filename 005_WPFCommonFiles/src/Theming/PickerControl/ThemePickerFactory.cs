/*
 * Builds theme picker view models from one set of dependencies, injected once and shared by every
 * picker it creates. The callout and quick-properties pickers are both
 * PropertiesPanelThemePickerViewModel and differ only in the visibility resolver taken from the
 * resolver factory. The plain picker gets only the active theme, the provider and the
 * manage-themes command function. Each create call returns a new instance.
 */
using IThemeGate = WPFCommonFiles.Interfaces.IThemeGate;
using System;
using Theming.Model.JsonConversion;

namespace Theming.PickerControl
{
    public class ThemePickerFactory : IThemePickerFactory
    {
        private readonly IActiveTheme _activeTheme;
        private readonly IThemeGate _themeGate;
        private readonly GetManageThemesCommandFunction _getManageThemesCommandFunction;
        private readonly IThemeProvider _themeProvider;
        private readonly IThemeSerializer _themeSerializer;
        private readonly IThemePickerVisibilityResolverFactory _themePickerVisibilityResolverFactory;

        /// <summary>
        /// Rejects every null dependency with ArgumentNullException, so the create methods never
        /// hand a null on to a view model.
        /// </summary>
        public ThemePickerFactory(IActiveTheme activeTheme, IThemeProvider themeProvider, GetManageThemesCommandFunction getManageThemesCommandFunction, IThemeGate themeGate, IThemeSerializer themeSerializer, IThemePickerVisibilityResolverFactory themePickerVisibilityResolverFactory)
        {
            _activeTheme = activeTheme ?? throw new ArgumentNullException(nameof(activeTheme));
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _getManageThemesCommandFunction = getManageThemesCommandFunction ?? throw new ArgumentNullException(nameof(getManageThemesCommandFunction));
            _themeGate = themeGate ?? throw new ArgumentNullException(nameof(themeGate));
            _themeSerializer = themeSerializer ?? throw new ArgumentNullException(nameof(themeSerializer));
            _themePickerVisibilityResolverFactory = themePickerVisibilityResolverFactory ?? throw new ArgumentNullException(nameof(themePickerVisibilityResolverFactory));
        }

        public IThemePickerViewModel CreateCalloutThemePicker()
        {
            // Gets a fresh always-show resolver, which the resolver factory builds without the
            // theme gate.
            return new PropertiesPanelThemePickerViewModel(_activeTheme, _themeProvider, _getManageThemesCommandFunction, _themeGate, _themeSerializer, _themePickerVisibilityResolverFactory.CreateShowThemePickerAlwaysVisibilityResolver());
        }

        public IThemePickerViewModel CreateQuickPropertiesThemePicker()
        {
            // Same view model as the callout picker, but with the quick-properties resolver, which
            // the resolver factory builds around the theme gate.
            return new PropertiesPanelThemePickerViewModel(_activeTheme, _themeProvider, _getManageThemesCommandFunction, _themeGate, _themeSerializer, _themePickerVisibilityResolverFactory.CreateQuickPropertiesThemePickerVisibilityResolver());
        }

        public IThemePickerViewModel CreateThemePicker()
        {
            // The theme gate, serializer and resolver factory go unused here, so this picker keeps
            // ShouldShowThemePicker at its default of true.
            return new ThemePickerViewModel(_activeTheme, _themeProvider, _getManageThemesCommandFunction);
        }
    }
}
