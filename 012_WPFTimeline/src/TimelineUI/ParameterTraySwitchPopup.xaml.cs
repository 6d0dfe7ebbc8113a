using System.Windows.Controls.Primitives;

namespace WPFTimeline.TimelineUI;

/// <summary>
/// Interaction logic for ParameterTraySwitchPopup.xaml
/// </summary>
public partial class ParameterTraySwitchPopup : Popup
{
    /// <summary>
    /// Only loads the markup; any behaviour is defined there.
    /// </summary>
    public ParameterTraySwitchPopup()
    {
        InitializeComponent();
    }
}
