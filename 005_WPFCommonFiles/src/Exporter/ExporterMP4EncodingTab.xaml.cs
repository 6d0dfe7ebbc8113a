/*
 * Code-behind for a Grid view whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    public partial class ExporterMP4EncodingTab : Grid
    {
        public ExporterMP4EncodingTab()
        {
            InitializeComponent();
        }
    }
}
