/*
 * Code-behind for the watermark settings control; it only loads the XAML-defined layout and adds
 * no behavior.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.Exporter.Watermark
{
    /// <summary>
    /// Interaction logic for ExporterWatermarkControl.xaml
    /// </summary>
    public partial class ExporterWatermarkControl : UserControl
    {
        public ExporterWatermarkControl()
        {
            InitializeComponent();
        }
    }
}
