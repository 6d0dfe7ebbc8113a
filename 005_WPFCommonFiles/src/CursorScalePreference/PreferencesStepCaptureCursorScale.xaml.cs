/*
 * Code-behind only: InitializeComponent in the constructor builds the whole step capture cursor
 * scale control from its XAML.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.CursorScalePreference
{
    /// <summary>
    /// Interaction logic for PreferencesStepCaptureCursorScale.xaml
    /// </summary>
    public partial class PreferencesStepCaptureCursorScale : UserControl
    {
        public PreferencesStepCaptureCursorScale()
        {
            InitializeComponent();
        }
    }
}
