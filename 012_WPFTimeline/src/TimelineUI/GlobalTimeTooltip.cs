using System.Windows.Controls;

namespace WPFTimeline.TimelineUI {
    /// <summary>
    /// Interaction logic for GlobalTimeTooltip.xaml
    /// </summary>
    public partial class GlobalTimeTooltip : UserControl {
        /// <summary>
        /// This is an empty placeholder control for the global time display.
        /// </summary>
        public GlobalTimeTooltip()
        {
            InitializeComponent();
        }
    }
}
