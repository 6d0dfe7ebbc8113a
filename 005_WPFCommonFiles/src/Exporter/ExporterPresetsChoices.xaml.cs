/*
 * Code-behind for a WPF user control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.Exporter;

public partial class ExporterPresetsChoices : UserControl
{
    public ExporterPresetsChoices() => InitializeComponent();
}
