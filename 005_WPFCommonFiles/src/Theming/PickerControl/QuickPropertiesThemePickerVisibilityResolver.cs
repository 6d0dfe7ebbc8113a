/*
 * Decides whether a theme picker is shown by asking the theme gate whether the selected media
 * contains themable quick properties; the answer is fetched on every read and never cached.
 */
using System;
using IThemeGate = WPFCommonFiles.Interfaces.IThemeGate;

namespace Theming.PickerControl
{
    public class QuickPropertiesThemePickerVisibilityResolver : IThemePickerVisibilityResolver
    {
        private readonly IThemeGate _themeGate;

        public QuickPropertiesThemePickerVisibilityResolver(IThemeGate themeGate)
        {
            _themeGate = themeGate ?? throw new ArgumentNullException(nameof(themeGate));
        }

        public bool ShouldShowThemePicker => _themeGate.DoesSelectedMediaContainThemableQuickProperties();
    }
}
