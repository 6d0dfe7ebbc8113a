/*
 * Creates theme picker view models from one set of shared services captured at construction, where
 * each dependency is rejected if null. The callout and quick-properties pickers are the same
 * media-aware view model and differ only in the visibility resolver they receive: the callout
 * picker is always shown, while the quick-properties picker asks the theme gate. The plain picker
 * gets only the active theme, the theme provider and the manage-themes command, with no theme
 * gate, serializer or properties panel. Each call returns a new instance.
 */
using System;
using WPFCommonFiles.Interfaces;
using Theming.Model.JsonConversion;

namespace Theming.PickerControl
{
	public class ThemePickerFactory : IThemePickerFactory
	{
		public ThemePickerFactory(IActiveTheme activeTheme, IThemeProvider themeProvider, GetManageThemesCommandFunction getManageThemesCommandFunction,
			IThemeGate themeGate, IThemeSerializer themeSerializer, IThemePickerVisibilityResolverFactory themePickerVisibilityResolverFactory, IPropertiesPanel propertiesGate)
		{
			_activeTheme = activeTheme ?? throw new ArgumentNullException(nameof(activeTheme));
			_themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
			_getManageThemesCommandFunction = getManageThemesCommandFunction ?? throw new ArgumentNullException(nameof(getManageThemesCommandFunction));
			_themeGate = themeGate ?? throw new ArgumentNullException(nameof(themeGate));
			_themeSerializer = themeSerializer ?? throw new ArgumentNullException(nameof(themeSerializer));
			_themePickerVisibilityResolverFactory = themePickerVisibilityResolverFactory ?? throw new ArgumentNullException(nameof(themePickerVisibilityResolverFactory));
			_propertiesGate = propertiesGate ?? throw new ArgumentNullException(nameof(propertiesGate));
		}

		public IThemePickerViewModel CreateCalloutThemePicker()
		{
			// Each call asks the resolver factory for a fresh resolver, so two pickers from this
			// factory never share one.
			return new PropertiesPanelThemePickerViewModel(
				_activeTheme, _themeProvider, _getManageThemesCommandFunction, _themeGate, _themeSerializer,
				_themePickerVisibilityResolverFactory.CreateShowThemePickerAlwaysVisibilityResolver(), _propertiesGate);
		}

		public IThemePickerViewModel CreateQuickPropertiesThemePicker()
		{
			return new PropertiesPanelThemePickerViewModel(
				_activeTheme, _themeProvider, _getManageThemesCommandFunction, _themeGate, _themeSerializer,
				_themePickerVisibilityResolverFactory.CreateQuickPropertiesThemePickerVisibilityResolver(), _propertiesGate);
		}

		public IThemePickerViewModel CreateThemePicker()
		{
			return new ThemePickerViewModel(_activeTheme, _themeProvider, _getManageThemesCommandFunction);
		}


		#region Field Definitions

		private readonly IActiveTheme _activeTheme;
		private readonly IThemeGate _themeGate;
		private readonly IPropertiesPanel _propertiesGate;
		private readonly GetManageThemesCommandFunction _getManageThemesCommandFunction;
		private readonly IThemeProvider _themeProvider;
		private readonly IThemeSerializer _themeSerializer;
		private readonly IThemePickerVisibilityResolverFactory _themePickerVisibilityResolverFactory;
		#endregion

	}
}
