using System.Windows;
using System.Windows.Controls;

namespace Theming.PickerControl
{
    /// <summary>
    /// Interaction logic for ThemePicker.xaml
    /// </summary>
    public partial class ThemePicker : UserControl
    {
        /// <summary>
        /// Code-behind only; the picker's logic lives in its view model.
        /// </summary>
        public ThemePicker()
        {
            InitializeComponent();
        }
    }


}
