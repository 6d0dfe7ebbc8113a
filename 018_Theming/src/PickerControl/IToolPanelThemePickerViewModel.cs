/*
 * Picker contract for a tool panel: the current entry, clearing the theme to none, a selection
 * change event and a settable visibility flag.
 */
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.WindowWrappers;
using WPFCommonFiles.CustomControls;

namespace Theming.PickerControl
{
    public interface IToolPanelThemePickerViewModel
    {
        ThemeMenuItemViewModel SelectedItem { get; }
        void SetThemeToNone();
        event System.EventHandler<SelectedThemeEventArgs> SelectedThemeHasChanged;
        bool ShouldShowThemePicker { get; set; }
    }
}
