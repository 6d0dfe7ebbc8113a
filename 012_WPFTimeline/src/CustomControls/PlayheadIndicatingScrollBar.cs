using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFTimeline.CustomControls
{
    /// <summary>
    /// A scroll bar that can indicate the location of a playhead, selection start, and selection end similarly to how
    /// the timepane track indicates the location of the playhead location, selection start, and selection end.
    /// </summary>
    public class PlayheadIndicatingScrollBar : ScrollBar
    {
        #region Dependency Properties

        /// <summary>
        /// Used to bind and update the scroll bar's playhead
        /// </summary>
        public static readonly DependencyProperty TimelineCurrentFrameProperty =
                            DependencyProperty.Register("TimelineCurrentFrame", typeof(long),
                            typeof(PlayheadIndicatingScrollBar),
                            new PropertyMetadata(0L, OnTimelineChanged));

        /// <summary>
        /// Used to bind and update the scroll bar's selection start frame.
        /// </summary>
        public static readonly DependencyProperty TimelineSelectionStartFrameProperty =
                            DependencyProperty.Register("TimelineSelectionStartFrame", typeof(long),
                            typeof(PlayheadIndicatingScrollBar),
                            new PropertyMetadata(0L, OnTimelineChanged));

        /// <summary>
        /// Used to bind and update the scroll bar's selection end frame.
        /// </summary>
        public static readonly DependencyProperty TimelineSelectionEndFrameProperty =
                            DependencyProperty.Register("TimelineSelectionEndFrame", typeof(long),
                            typeof(PlayheadIndicatingScrollBar),
                            new PropertyMetadata(0L, OnTimelineChanged));

        /// <summary>
        /// Used to bind and update the scroll bar's timeline duration.
        /// </summary>
        public static readonly DependencyProperty TimelineDurationProperty =
                            DependencyProperty.Register("TimelineDuration", typeof(long),
                            typeof(PlayheadIndicatingScrollBar),
                            new PropertyMetadata(0L, OnTimelineChanged));

        #endregion Dependency Properties

        #region Data

        /// <summary>
        /// Represents the template name for the Playhead location.
        /// </summary>
        private const string PlayheadIconTemplateName = "PART_PlayheadIcon";

        /// <summary>
        /// Represents the template name for the playhead selection start.
        /// </summary>
        private const string SelectionStartIconTemplateName = "PART_SelectionStartIcon";

        /// <summary>
        /// Represents the template name for the playhead selection end.
        /// </summary>
        private const string SelectionEndIconTemplateName = "PART_SelectionEndIcon";

        #endregion Data

        #region Properties

        /// <summary>
        /// Play Head Icon Site for calculations.
        /// </summary>
        private UIElement PlayheadIconSite
        {
            get;
            set;
        }

        /// <summary>
        /// Selection Start Icon Site for calculations.
        /// </summary>
        private UIElement SelectionStartIconSite
        {
            get;
            set;
        }

        /// <summary>
        /// Selection End Icon Site for calculations.
        /// </summary>
        private UIElement SelectionEndIconSite
        {
            get;
            set;
        }

        #endregion

        #region UserControl overrides
        
        /// <summary>
        /// Constructor
        /// </summary>
        public PlayheadIndicatingScrollBar()
        {
            // Layout updates also trigger a reposition because the track width can change without
            // this control's own size changing.
            SizeChanged += PlayheadIndicatingScrollBarSizeChanged;

            LayoutUpdated += PlayheadIndicatingScrollBarSizeChanged;
        }

        /// <summary>
        /// The windows control apply template takes a control template from any control and 
        /// translates it to visual elements that can be operated.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Any missing part leaves its site null, and that marker is then skipped during
            // positioning rather than failing.
            PlayheadIconSite = this.GetTemplateChild(PlayheadIconTemplateName) as UIElement;
            SelectionStartIconSite = this.GetTemplateChild(SelectionStartIconTemplateName) as UIElement;
            SelectionEndIconSite = this.GetTemplateChild(SelectionEndIconTemplateName) as UIElement;
        }

        /// <summary>
        /// Hooked to the control size changing to update the ruler.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void PlayheadIndicatingScrollBarSizeChanged(object sender, System.EventArgs e)
        {
            UpdatePlayheadLocations();
        }

        #endregion UserControl overrides

        /// <summary>
        /// Update the playhead location based on the size and frame information.
        /// </summary>
        public long TimelineCurrentFrame
        {
            get { return (long)GetValue(TimelineCurrentFrameProperty); }
            set { SetValue(TimelineCurrentFrameProperty, value); }
        }

        /// <summary>
        /// Update the selection start based on the size and frame information.
        /// </summary>
        public long TimelineSelectionStartFrame
        {
            get { return (long)GetValue(TimelineSelectionStartFrameProperty); }
            set { SetValue(TimelineSelectionStartFrameProperty, value); }
        }

        /// <summary>
        /// Update the selection end based on the size and frame information.
        /// </summary>
        public long TimelineSelectionEndFrame
        {
            get { return (long)GetValue(TimelineSelectionEndFrameProperty); }
            set { SetValue(TimelineSelectionEndFrameProperty, value); }
        }

        /// <summary>
        /// Update if the timeline entire duration changes.
        /// </summary>
        public long TimelineDuration
        {
            get { return (long)GetValue(TimelineDurationProperty); }
            set { SetValue(TimelineDurationProperty, value); }
        }

        /// <summary>
        /// Updates the visual elements of the scroll bar if any of the timeline-based dependency properties change.
        /// </summary>
        /// <param name="obj">Must be an instance of this control</param>
        /// <param name="e">Not Used</param>
        private static void OnTimelineChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ((PlayheadIndicatingScrollBar)obj).UpdatePlayheadLocations();
        }

        /// <summary>
        /// Update the location of the ruler elements when the width or Timeline is changed.
        /// </summary>
        public void UpdatePlayheadLocations()
        {
            // Do not update if track is not assigned or is a vertical scroll bar.
            if (Track == null ||
                Orientation == System.Windows.Controls.Orientation.Vertical)
            {
                return;
            }

            // Only update the locations if they have a non-null reference.
            if (PlayheadIconSite != null)
            {
                // Move Playhead appropriately.
                System.Windows.Controls.Canvas.SetLeft(PlayheadIconSite,
                                        CalculatePositionFromFrame(TimelineCurrentFrame));
            }

            if (SelectionStartIconSite != null)
            {
                // Move Selection Start appropriately.
                System.Windows.Controls.Canvas.SetLeft(SelectionStartIconSite,
                                        CalculatePositionFromFrame(TimelineSelectionStartFrame));
            }

            if (SelectionEndIconSite != null)
            {
                // Move Selection End appropriately.
                System.Windows.Controls.Canvas.SetLeft(SelectionEndIconSite,
                                        CalculatePositionFromFrame(TimelineSelectionEndFrame));
            }
        }

        /// <summary>
        /// Converts a frame value to a position according to the size and duration, for comparison to our ruler position.
        /// </summary>
        /// <param name="frame">Frame value to test.</param>
        /// <returns>Position to measure from the starting point of the ruler (left side).</returns>
        private long CalculatePositionFromFrame(long frame)
        {
            // Scales the frame to the track width, for example a 400 wide track, a duration of
            // 1000 and frame 250 give a position of 100. A zero duration with frame zero yields
            // NaN, mapped to 0; a nonzero frame over zero duration gives infinity instead.
            double newFrameLocation = (Track.ActualWidth * frame)/TimelineDuration;
            return double.IsNaN(newFrameLocation) ? 0 : (long)newFrameLocation;
        }
    }
}
