/*
 * Header-separator list item extended with one settable ICommand property for callers to assign.
 */
using System.Windows.Input;
using WPFCommonControls.ViewModels;

namespace Theming.PickerControl
{
    public class InteractableComboBoxItem : HeaderSeparatorItemBase
    {
        public ICommand InteractionCommand { get; set; }
    }
}
