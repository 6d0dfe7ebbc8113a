/*
 * Code-behind for the audio tab Grid; it only loads its XAML markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFCommonFiles.Exporter
{
    [ExcludeFromCodeCoverage]
    public partial class ExporterAudioTab : Grid
    {
        public ExporterAudioTab()
        {
            this.InitializeComponent();
        }
    }
}
