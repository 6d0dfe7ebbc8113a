/*
 * Builds the theme colour palette control on request. Each new palette gets a fresh view model
 * wired to the manage-themes command, the theme provider and the active theme. It also gets a
 * theme picker view model, which is created once in the constructor, so every palette built by
 * Create shares that same picker instance.
 */
#nullable enable
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Theming.PickerControl;
using Theming.ViewModels;

namespace Theming.Colors
{
    public class ThemeColorPaletteFactory : IThemeColorPaletteFactory
    {
        private readonly GetManageThemesCommandFunction _displayThemeManagerCommand;
        private readonly IThemeProvider _themeProvider;
        private readonly IThemePickerViewModel _themePickerViewModel;
        private readonly IActiveTheme _activeTheme;

        public ThemeColorPaletteFactory(GetManageThemesCommandFunction displayThemeManagerCommand, IThemeProvider themeProvider, IThemePickerFactory themePickerFactory, IActiveTheme activeTheme)
        {
            _displayThemeManagerCommand = displayThemeManagerCommand ?? throw new ArgumentNullException(nameof(displayThemeManagerCommand));
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _activeTheme = activeTheme ?? throw new ArgumentNullException(nameof(activeTheme));

            if (themePickerFactory == null)
            {
                throw new ArgumentNullException(nameof(themePickerFactory));
            }

            // The picker is made here, not in Create. So it exists before any palette does, and
            // repeated Create calls reuse it instead of building a new one each time.
            _themePickerViewModel = themePickerFactory.CreateThemePicker();
        }

        [ExcludeFromCodeCoverage]
        public FrameworkElement Create()
        {
            return new ThemingColorPalette(new ThemingColorPaletteViewModel(_displayThemeManagerCommand, _themeProvider, _themePickerViewModel, _activeTheme));
        }
    }
}
