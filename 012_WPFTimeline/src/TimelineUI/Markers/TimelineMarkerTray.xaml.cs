/*
 * Code-behind for the marker tray user control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Markers
{
    public partial class TimelineMarkerTray : UserControl
    {
        public TimelineMarkerTray()
        {
            InitializeComponent();
        }
    }
}
