/*
 * Code-behind with no logic of its own: the constructor just loads the control's layout from its
 * XAML.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.CursorScalePreference
{
    /// <summary>
    /// Interaction logic for PreferencesCursorScale.xaml
    /// </summary>
    public partial class PreferencesCursorScale : UserControl
    {
        public PreferencesCursorScale()
        {
            InitializeComponent();
        }
    }
}
