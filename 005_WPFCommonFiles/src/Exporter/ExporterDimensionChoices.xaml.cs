/*
 * Code-behind for the export dimension choices control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.Exporter
{
    public partial class ExporterDimensionChoices : UserControl
    {
        public ExporterDimensionChoices()
        {
            InitializeComponent();
        }
    }
}
