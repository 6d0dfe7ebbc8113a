/*
 * Code-behind that only loads the control's XAML layout.
 */
using System.Windows.Controls;

namespace WPFTimeline.PathEdit;

public partial class MediaPathPointsMediaContent: UserControl
{
    public MediaPathPointsMediaContent()
    {
        InitializeComponent();
    }
}
