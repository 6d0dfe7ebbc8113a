using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Markers
{
    /// <summary>
    /// Interaction logic for MarkerLine.xaml
    /// </summary>
    public partial class MarkerLine : UserControl
    {
        /// <summary>
        /// MarkerLine is the rectangle that indicates where a marker should be placed
        /// </summary>
        public MarkerLine() => InitializeComponent();
    }
}
