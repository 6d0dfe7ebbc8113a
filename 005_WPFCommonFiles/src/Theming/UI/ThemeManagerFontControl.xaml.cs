using System.Windows.Controls;

namespace Theming.UI
{
    /// <summary>
    /// Interaction logic for ThemeManagerFontControl.xaml
    /// </summary>
    public partial class ThemeManagerFontControl : UserControl
    {
        /// <summary>
        /// Loads the theme manager's font editor from its XAML.
        /// </summary>
        public ThemeManagerFontControl()
        {
            InitializeComponent();
        }
    }
}
