/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.Exporter
{
    public partial class ExporterAdvancedSettings : UserControl
    {
        public ExporterAdvancedSettings()
        {
            InitializeComponent();
        }
    }
}
