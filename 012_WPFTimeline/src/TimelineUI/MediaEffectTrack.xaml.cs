using System.Windows.Controls;

namespace WPFTimeline.TimelineUI;

/// <summary>
/// Interaction logic for MediaEffectTrack.xaml
/// </summary>
public partial class MediaEffectTrack : UserControl
{
    /// <summary>
    /// Only loads the XAML.
    /// </summary>
    public MediaEffectTrack()
    {
        InitializeComponent();
    }
}
