/*
 * Extends ColorPicker so that its palette comes from a factory set through a dependency property.
 * Each time the factory changes, the palette is replaced with a newly created one, or with null
 * when the factory is cleared.
 */
using System.Windows;
using WPFCommonControls;

namespace Theming.Colors
{
    public class ThemingColorPicker : ColorPicker
    {
        // Using a DependencyProperty as the backing store for ThemeColorPaletteFactory.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ThemeColorPaletteFactoryProperty =
            DependencyProperty.Register("ThemeColorPaletteFactory", typeof(IThemeColorPaletteFactory), typeof(ThemingColorPicker), new PropertyMetadata(null, OnThemeColorPaletteFactoryPropertyChanged));

        public IThemeColorPaletteFactory ThemeColorPaletteFactory
        {
            get { return (IThemeColorPaletteFactory) GetValue(ThemeColorPaletteFactoryProperty); }
            set { SetValue(ThemeColorPaletteFactoryProperty, value); }
        }

        /// <summary>
        /// WPF property-changed callbacks are static, so this one forwards to the instance. The
        /// cast holds because the property is registered with this class as its owner.
        /// </summary>
        private static void OnThemeColorPaletteFactoryPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((ThemingColorPicker) sender).OnThemeColorPaletteFactoryPropertyChanged();
        }

        private void OnThemeColorPaletteFactoryPropertyChanged()
        {
            ColorPalette = ThemeColorPaletteFactory?.Create();
        }
    }
}
