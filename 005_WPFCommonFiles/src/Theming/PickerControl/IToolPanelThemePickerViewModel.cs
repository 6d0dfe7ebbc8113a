namespace Theming.PickerControl
{
    using System;

    /// <summary>
    /// Represents the Theme Picker view model.
    /// </summary>
    public interface IToolPanelThemePickerViewModel
    {
        /// <summary>
        /// Gets the selected item.
        /// </summary>
        ThemeMenuItemViewModel SelectedItem { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the theme picker.
        /// </summary>
        bool ShouldShowThemePicker { get; set; }

        /// <summary>
        /// Sets the theme to none.
        /// </summary>
        void SetThemeToNone();

        /// <summary>
        /// Event that indicates a theme has been selected.
        /// </summary>
        event EventHandler<SelectedThemeEventArgs> SelectedThemeHasChanged;
    }
}
