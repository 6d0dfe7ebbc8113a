/*
 * Loads the window's XAML layout, then sets its title from the shared title resource string.
 */
using System.Windows;

namespace SupportTool.Main
{
    public partial class LicensingDiagnosticsDialog : Window
    {
        public LicensingDiagnosticsDialog()
        {
            InitializeComponent();
            Title = SupportTool.Resources.ObsaDexSupportTitleText;
        }
    }
}
