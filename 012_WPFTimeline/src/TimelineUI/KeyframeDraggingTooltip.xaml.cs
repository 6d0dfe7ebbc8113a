using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI;

/// <summary>
/// Interaction logic for KeyframeDraggingTooltip.xaml
/// </summary>
public partial class KeyframeDraggingTooltip : UserControl
{
    /// <summary>
    /// Only loads the XAML; the tooltip has no code-behind logic.
    /// </summary>
    public KeyframeDraggingTooltip()
    {
        this.InitializeComponent();
    }
}
