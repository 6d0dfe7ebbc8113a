namespace WPFTimeline.TimelineUI.Markers
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MixerMarkerTray.xaml
    /// </summary>
    public partial class MixerMarkerTray : UserControl
    {
        /// <summary>
        /// Transport group containing the marker tray
        /// </summary>
        public MixerMarkerTray() => InitializeComponent();
    }
}
