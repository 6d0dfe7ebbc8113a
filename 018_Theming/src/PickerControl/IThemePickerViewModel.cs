/*
 * Picker contract exposing the theme menu entries and an event raised when a theme is chosen.
 */
using Theming.Properties;
using System;
using System.Collections.ObjectModel;

namespace Theming.PickerControl
{
    public interface IThemePickerViewModel
    {
        ObservableCollection<ThemeMenuItemViewModel> AvailableThemeMenuItems { get; }

        event EventHandler ThemeSelected;
    }
}
