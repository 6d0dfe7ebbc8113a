/*
 * Subclass of TimelineMediaViewBase that adds only a constructor loading its XAML, so its behavior
 * comes from the base class or the markup.
 */
#region Using Directives

using WPFTimeline.CustomControls;

#endregion // Using Directives

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for TimelineVirtualizingMediaWrapper.xaml
    /// </summary>
    public partial class TimelineVirtualizingMediaWrapper : TimelineMediaViewBase
    {

        #region Constructor

        public TimelineVirtualizingMediaWrapper()
        {
            InitializeComponent();
        }

        #endregion // Constructor

    }
}
