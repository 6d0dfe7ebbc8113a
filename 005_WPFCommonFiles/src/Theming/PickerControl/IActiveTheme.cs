namespace Theming.PickerControl;
using Theming.Model;
using System;

/// <summary>
/// Tracks the currently active theme.
/// </summary>
public interface IActiveTheme
{
    /// <summary>
    /// The currently active theme
    /// </summary>
    ITheme ActiveTheme { get; set; }

    /// <summary>
    /// Invoked when the active theme has changed
    /// </summary>
    event EventHandler ActiveThemeHasChanged;
}
