/*
 * Code-behind for the SmartPlayer export tab; its constructor only loads the XAML markup via
 * InitializeComponent.
 */
using System.Windows.Controls;
using WPFCommonFiles.Exporter.SmartPlayer;

namespace WPFCommonFiles.Exporter;

/// <summary>
/// Interaction logic for ExporterSmartPlayerTab.xaml
/// </summary>
public partial class ExporterSmartPlayerTab : UserControl
{
    public ExporterSmartPlayerTab()
    {
        InitializeComponent();
    }
}
