using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Markers
{
    /// <summary>
    /// Interaction logic for MediaMarkerTray.xaml
    /// </summary>
    public partial class MediaMarkerTray : UserControl
    {
        /// <summary>
        /// Transport group containing marker tray
        /// </summary>
        public MediaMarkerTray() => InitializeComponent();
    }
}
