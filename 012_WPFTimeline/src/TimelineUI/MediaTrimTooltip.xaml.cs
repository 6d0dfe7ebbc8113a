using System.Windows.Controls;

namespace WPFTimeline.TimelineUI;

/// <summary>
/// Interaction logic for MediaTrimTooltip.xaml
/// </summary>
public partial class MediaTrimTooltip : UserControl
{
    /// <summary>
    /// Only loads the XAML.
    /// </summary>
    public MediaTrimTooltip()
    {
        InitializeComponent();
    }
}
