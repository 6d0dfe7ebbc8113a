using System.Windows.Controls;

namespace WPFTimeline.TimelineUI;
/// <summary>
/// Interaction logic for MediaTooltip.xaml
/// </summary>
public partial class MediaTooltip : UserControl
{
    /// <summary>
    /// Only loads the XAML.
    /// </summary>
    public MediaTooltip()
    {
        InitializeComponent();
    }
}
