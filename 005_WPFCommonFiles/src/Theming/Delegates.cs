namespace Theming;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

/// <summary>
/// Returns the window used by the platform theme manager.
/// </summary>
/// <returns>The platform theme manager window.</returns>
public delegate Window GetThemeManagerWindowFunction();

/// <summary>
/// Validates that a file is a logo
/// </summary>
/// <param name="fileName">File path of the logo</param>
/// <returns>true if valid; false otherwise.</returns>
public delegate bool LogoValidatorFunction(string fileName);

/// <summary>
/// Returns the ICommand used in themed manager windows to show the platform theme manager.
/// Allows theming to modify the command based on the state of the theming manager.
/// </summary>
/// <returns>The platform theme manager command.</returns>
public delegate ICommand GetManageThemesCommandFunction();

/// <summary>
/// A function that generates theme menu items.
/// </summary>
/// <param name="selectionAction">An action preformed when an item is selected.</param>
/// <returns>The generated menu items.</returns>
public delegate List<ThemeMenuItemViewModel> GenerateThemeMenuItemsFunction(Action<ThemeMenuItemViewModel> selectionAction);
