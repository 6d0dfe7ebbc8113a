/*
 * Builds theming color palettes, each made of a new view model wrapped in a new palette element.
 * The constructor rejects null dependencies and creates one theme picker view model up front.
 * Create then reuses that picker and the other three dependencies for every palette it returns, so
 * all palettes from one factory share the same picker state.
 */
using System;
using System.Windows;
using Theming.ViewModels;
using Theming.PickerControl;

namespace Theming.Colors
{
    public class ThemeColorPaletteFactory : IThemeColorPaletteFactory
    {
        private readonly GetManageThemesCommandFunction _displayThemeManagerCommand;
        private readonly IThemeProvider _themeProvider;
        private readonly IThemePickerViewModel _themePickerViewModel;
        private readonly IActiveTheme _activeTheme;

        public ThemeColorPaletteFactory(
            GetManageThemesCommandFunction displayThemeManagerCommand,
            IThemeProvider themeProvider,
            IThemePickerFactory themePickerFactory,
            IActiveTheme activeTheme
        )
        {
            _displayThemeManagerCommand = displayThemeManagerCommand ?? throw new ArgumentNullException(nameof(displayThemeManagerCommand));
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _activeTheme = activeTheme ?? throw new ArgumentNullException(nameof(activeTheme));
            // This check must come before the next line because the picker factory is used right
            // away and is not kept.
            if (themePickerFactory == null)
            {
                throw new ArgumentNullException(nameof(themePickerFactory));
            }

            // Created once here, so every palette from this factory shares this picker instance.
            _themePickerViewModel = themePickerFactory.CreateThemePicker();
        }

        /// <summary>
        /// Each call returns new palette and view model objects, but no new picker is created.
        /// </summary>
        public FrameworkElement Create() => new ThemingColorPalette(
                new ThemingColorPaletteViewModel(
                    _displayThemeManagerCommand,
                    _themeProvider,
                    _themePickerViewModel,
                    _activeTheme
                )
            );
    }
}
