using System;
using System.Collections.ObjectModel;

namespace Theming.PickerControl
{
    /// <summary>
    /// Theme Picker view model. It displays a list of themes available to the app.
    /// </summary>
    public interface IThemePickerViewModel
    {
        /// <summary>
        /// List of themes to display for selection.
        /// </summary>
        ObservableCollection<ThemeMenuItemViewModel> AvailableThemeMenuItems { get; }

        /// <summary>
        /// Event raised when a theme is selected.
        /// </summary>
        event EventHandler ThemeSelected;
    }
}
