using System.Windows.Controls;

namespace Theming.UI
{
    /// <summary>
    /// Interaction logic for ThemeManagerColorControl.xaml
    /// </summary>
    public partial class ThemeManagerColorControl : UserControl
    {
        /// <summary>
        /// Loads the theme manager's colour editor from its XAML.
        /// </summary>
        public ThemeManagerColorControl()
        {
            InitializeComponent();
        }
    }
}
