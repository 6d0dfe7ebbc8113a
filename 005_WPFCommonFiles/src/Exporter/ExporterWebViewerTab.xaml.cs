/*
 * WPF user control code-behind whose only behaviour is loading its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Exporter
{
    /// <summary>
    /// Interaction logic for ExporterWebViewerTab.xaml
    /// </summary>
    public partial class ExporterWebViewerTab : UserControl
    {
        public ExporterWebViewerTab()
        {
            // Builds the XAML content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
