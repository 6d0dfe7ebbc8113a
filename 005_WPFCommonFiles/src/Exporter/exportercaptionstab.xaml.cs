/*
 * Code-behind for the captions tab Grid; its constructor only loads the XAML markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFCommonFiles.Exporter
{
    [ExcludeFromCodeCoverage]
    public partial class ExporterCaptionsTab : Grid
    {
        public ExporterCaptionsTab()
        {
            this.InitializeComponent();
        }
    }
}
