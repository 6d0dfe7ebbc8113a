/*
 * Picker list item holding an ITheme; UpdateTheme copies that theme's name into StringVal and
 * raises change notification, so Theme must be set before it is called.
 */
using Theming.Model;
using WPFCommonControls.ViewModels;

namespace Theming.PickerControl
{
    public class ThemePickerComboBoxItem : HeaderSeparatorItemBase
    {
        public ITheme Theme { get; set; }

        public void UpdateTheme()
        {
			StringVal = Theme.Name; 
            OnPropertyChanged(nameof(StringVal));
        }
    }
}
