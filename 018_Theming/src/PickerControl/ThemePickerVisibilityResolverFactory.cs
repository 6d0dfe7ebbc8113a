/*
 * Hands out picker visibility resolvers: a new quick-properties resolver sharing the theme gate
 * given here, or a new resolver that always shows the picker and needs no gate.
 */
using System;
using WPFCommonFiles.Interfaces;

namespace Theming.PickerControl
{
	public class ThemePickerVisibilityResolverFactory : IThemePickerVisibilityResolverFactory
	{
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

		private readonly IThemeGate _themeGate;
	}
}
