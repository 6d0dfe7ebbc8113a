/*
 * Builds one checkable menu item per theme the provider returns, in provider order, each showing
 * the theme's name with underscores escaped and calling the given selection action when picked. A
 * new list is built on every call.
 */
using System;
using System.Collections.Generic;

namespace Theming.PickerControl
{
	public class ThemeMenuItemsGenerator
	{
		public ThemeMenuItemsGenerator(IThemeProvider themeProvider)
		{
			_themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
		}
		public List<ThemeMenuItemViewModel> Generate(Action<ThemeMenuItemViewModel> selectionAction)
		{
			var themeMenuItems = new List<ThemeMenuItemViewModel>();
			foreach (var theme in _themeProvider.GetAll())
			{
				themeMenuItems.Add(
					new ThemeMenuItemViewModel
					{
						StringVal = theme.Name,
						Theme = theme,
						SelectionAction = selectionAction,
						IsCheckable = true,
						ShouldEscapeUnderscores = true
					});
			}
			return themeMenuItems;
		}
		private readonly IThemeProvider _themeProvider;
	}
}
