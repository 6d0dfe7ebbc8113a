/*
 * Builds one checkable menu item per theme returned by the provider, in the provider's order, each
 * labelled with the theme name and flagged to escape underscores. A new list of new item objects
 * is made on every call, so separate calls never share items, and an empty provider gives an empty
 * list.
 */
using System;
using System.Collections.Generic;

namespace Theming.PickerControl
{
    public class ThemeMenuItemsGenerator
    {
        private readonly IThemeProvider _themeProvider;

        public ThemeMenuItemsGenerator(IThemeProvider themeProvider)
        {
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
        }

        public List<ThemeMenuItemViewModel> Generate(Action<ThemeMenuItemViewModel> selectionAction)
        {
            var themeMenuItems = new List<ThemeMenuItemViewModel>();
            foreach (var theme in _themeProvider.GetAll())
            {
                themeMenuItems.Add(new ThemeMenuItemViewModel()
                {
                    StringVal = theme.Name,
                    Theme = theme,
                    SelectionAction = selectionAction,
                    IsCheckable = true,
                    ShouldEscapeUnderscores = true,
                });
            }
            return themeMenuItems;
        }
    }
}
