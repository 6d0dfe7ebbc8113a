/*
 * Declares delegate types that theming code takes in place of services: a menu-item builder given
 * a selection callback, a manage-themes command getter and a theme manager window getter.
 */
using System;

namespace Theming
{
    public delegate System.Collections.Generic.List<ThemeMenuItemViewModel> GenerateThemeMenuItemsFunction(Action<ThemeMenuItemViewModel> selectionAction);
    public delegate System.Windows.Input.ICommand GetManageThemesCommandFunction();
    public delegate System.Windows.Window GetThemeManagerWindowFunction();
}
