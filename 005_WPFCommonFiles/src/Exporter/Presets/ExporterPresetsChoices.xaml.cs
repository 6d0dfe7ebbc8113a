/*
 * Code-behind for a WPF user control whose only action is loading its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Exporter.Presets
{
    /// <summary>
    /// Interaction logic for ExporterPresetsChoices.xaml
    /// </summary>
    public partial class ExporterPresetsChoices : UserControl
    {
        public ExporterPresetsChoices()
        {
            InitializeComponent();
        }
    }
}
