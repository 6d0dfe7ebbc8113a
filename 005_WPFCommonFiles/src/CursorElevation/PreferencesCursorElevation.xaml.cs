/*
 * Code-behind for a UserControl whose constructor only calls InitializeComponent to build the
 * layout declared in its XAML.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.CursorElevation
{
    /// <summary>
    /// Interaction logic for PreferencesCursorElevation.xaml
    /// </summary>
    public partial class PreferencesCursorElevation : UserControl
    {
        public PreferencesCursorElevation()
        {
            InitializeComponent();
        }
    }
}
