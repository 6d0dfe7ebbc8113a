using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Markers
{
    /// <summary>
    /// Interaction logic for TimelineMarkerLines.xaml
    /// </summary>
    public partial class TimelineMarkerLines : UserControl
    {
        /// <summary>
        /// TimelineMarkerLines holds the rectangle that indicates where a marker should be placed
        /// </summary>
        public TimelineMarkerLines() => InitializeComponent();
    }
}
