namespace WPFCommonFiles.Exporter
{
    /// <summary>
    /// Interaction logic for ExporterWebMEncodingTab.xaml
    /// </summary>
    public partial class ExporterWebMEncodingTab
    {
        /// <summary>
        /// Builds the tab's content from its XAML file.
        /// </summary>
        public ExporterWebMEncodingTab()
        {
            InitializeComponent();
        }
    }
}
