/*
 * Picker contract for the theme manager: the current entry, selection by theme id and a change
 * event that carries the theme.
 */
using Theming.PickerControl;
using System;

namespace Theming.PickerControl
{
    public interface IThemeManagerThemePickerViewModel
    {
        ThemeMenuItemViewModel SelectedItem { get; }
        void SelectTheme(Guid themeId);
        event EventHandler<SelectedThemeEventArgs> SelectedThemeHasChanged;
    }
}
