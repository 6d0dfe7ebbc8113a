/*
 * Holds the state of one drag in progress: the media item being moved, where the drag began, a
 * vertical offset and two flags.
 */
using System.Windows;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors
{
    public class ActiveDrag
    {
        public MediaViewModelBase MediaBeingMoved { get; set; }

        public Point InitialDragPoint { get; set; }

        public double VerticalDragOffset { get; set; }

        public bool DragStarted { get; set; }

        public bool KeepDraggerRunning { get; set; }
    }
}
