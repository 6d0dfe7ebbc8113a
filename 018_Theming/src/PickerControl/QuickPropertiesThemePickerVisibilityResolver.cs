/*
 * Decides picker visibility by asking the theme gate, on every read, whether the selected media
 * has themable quick properties.
 */
using System;
using WPFCommonFiles.Interfaces;

namespace Theming.PickerControl
{
	public class QuickPropertiesThemePickerVisibilityResolver : IThemePickerVisibilityResolver
	{
		public QuickPropertiesThemePickerVisibilityResolver(IThemeGate themeGate)
		{
			_themeGate = themeGate ?? throw new ArgumentNullException(nameof(themeGate));
		}

		public bool ShouldShowThemePicker => _themeGate.DoesSelectedMediaContainThemableQuickProperties();

		private readonly IThemeGate _themeGate;
	}
}
