/*
 * Code-behind for a Grid view that only loads its XAML.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.Exporter
{
    public partial class ExporterGIFEncodingTab : Grid
    {
        public ExporterGIFEncodingTab()
        {
            InitializeComponent();
        }
    }
}
