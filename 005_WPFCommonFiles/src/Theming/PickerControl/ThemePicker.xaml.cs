using System.Windows.Controls;

namespace Theming.PickerControl
{
    /// <summary>
    /// Interaction logic for ThemePicker.xaml
    /// </summary>
    public partial class ThemePicker : UserControl
    {
        public ThemePicker()
        {
            // Creates the ThemePickerMenu element declared in ThemePicker.xaml.
            InitializeComponent();
        }
    }
}
