using System.Windows.Controls;

namespace WPFCommonFiles.Exporter
{
    /// <summary>
    /// Interaction logic for ExporterPresetsControl.xaml
    /// </summary>
    public partial class ExporterPresetsControl : Grid
    {
        public ExporterPresetsControl()
        {
            InitializeComponent();
        }
    }
}
