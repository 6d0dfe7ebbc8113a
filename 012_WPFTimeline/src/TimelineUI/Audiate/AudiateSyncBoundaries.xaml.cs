using System.Windows;
using System.Windows.Controls;
using WPFTimeline.CustomControls;

namespace WPFTimeline.TimelineUI.Audiate
{
    /// <summary>
    /// Control for syncing the Audiate boundaries.
    /// </summary>
    public partial class AudiateSyncBoundaries : LeftClickPassThroughControl
    {
        /// <summary>
        /// Default constructor for the Audiate Sync Boundaries
        /// </summary>
        public AudiateSyncBoundaries()
        {
            // The boundary boxes are drawn from the XAML built here; left clicks go through to the
            // timeline below.
            InitializeComponent();
        }
    }
}
