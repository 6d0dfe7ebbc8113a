using System;

namespace Theming.PickerControl
{
    /// <summary>
    /// Includes basic theme picker using a Radio Button list.
    /// </summary>
    public interface IThemeManagerThemePickerViewModel
    {
        /// <summary>
        /// Event that is fired when a theme is selected.
        /// </summary>
        event EventHandler<SelectedThemeEventArgs> SelectedThemeHasChanged;
        
        /// <summary>
        /// The selected theme.
        /// </summary>
        ThemeMenuItemViewModel SelectedItem { get; }

        /// <summary>
        /// Selects theme with given ID.
        /// </summary>
        /// <param name="themeId">Id of theme to select.</param>
        void SelectTheme(Guid themeId);
    }
}
