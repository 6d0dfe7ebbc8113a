/*
 * Combo box item types: one carries a command to run on interaction, and the other carries a theme
 * and refreshes its text from that theme's name.
 */
using WPFCommonControls.ViewModels;
using System.Windows.Input;

namespace Theming.PickerControl
{
    public class InteractableComboBoxItem : HeaderSeparatorItemBase
    {
        public ICommand InteractionCommand { get; set; }
    }

    public class ThemePickerComboBoxItem : HeaderSeparatorItemBase
    {
        public Model.ITheme Theme { get; set; }

        /// <summary>
        /// Theme must be set before the call. The method copies the current name, for example after
        /// a rename, and then raises the change so bound text updates.
        /// </summary>
        public void UpdateTheme()
        {
            StringVal = Theme.Name;
            OnPropertyChanged(nameof(StringVal));
        }
    }
}
