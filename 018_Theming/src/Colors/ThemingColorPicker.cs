/*
 * A color picker whose palette comes from a factory held in a dependency property. When the
 * factory property changes, the static callback forwards to the instance, which asks the new
 * factory for a palette and assigns it to the base ColorPicker's ColorPalette.
 */
using System.Windows;
using WPFCommonControls;
using Theming.Properties;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace Theming.Colors
{
    public class ThemingColorPicker : ColorPicker
    {
        public IThemeColorPaletteFactory ThemeColorPaletteFactory
        {
            get => (IThemeColorPaletteFactory)GetValue(ThemeColorPaletteFactoryProperty);
            set => SetValue(ThemeColorPaletteFactoryProperty, value);
        }

        /// <summary>
        /// Defaults to null. WPF does not invoke the change callback for the default value, so
        /// Create runs only after a factory is actually assigned.
        /// </summary>
        public static readonly DependencyProperty ThemeColorPaletteFactoryProperty =
            DependencyProperty.Register(
                nameof(ThemeColorPaletteFactory),
                typeof(IThemeColorPaletteFactory),
                typeof(ThemingColorPicker),
                new PropertyMetadata(null, propertyChangedCallback: new PropertyChangedCallback(OnThemeColorPaletteFactoryPropertyChanged))
            );

        /// <summary>
        /// Static entry point required by the dependency property system; it casts the sender back
        /// to the picker that owns the property.
        /// </summary>
        private static void OnThemeColorPaletteFactoryPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((ThemingColorPicker)sender).OnThemeColorPaletteFactoryPropertyChanged();
        }

        private void OnThemeColorPaletteFactoryPropertyChanged()
        {
            // Setting the factory to null leaves ColorPalette null; otherwise each assignment
            // builds a fresh palette.
            ColorPalette = ThemeColorPaletteFactory?.Create();
        }
    }
}
