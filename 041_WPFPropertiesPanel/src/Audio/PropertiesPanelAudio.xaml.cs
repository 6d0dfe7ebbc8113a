using System.Windows.Controls;

namespace WPFPropertiesPanel.Audio;

/// <summary>
/// Interaction logic for PropertiesPanelAudio.xaml
/// </summary>
public partial class PropertiesPanelAudio : Grid
{
    /// <summary>
    /// The view only loads its XAML; audio state lives in AudioPropertiesViewModel.
    /// </summary>
    public PropertiesPanelAudio()
    {
        InitializeComponent();
    }
}
