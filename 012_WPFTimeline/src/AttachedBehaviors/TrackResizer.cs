/*
 * Lets a Thumb resize the track in its DataContext. A drag is bracketed by StartTrackResize and
 * EndTrackResize on the track's provider, and each delta requests a new height. A double-click
 * requests a fixed height through the same call.
 */
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFTimeline.ViewModel.TrackViewModel;

namespace WPFTimeline.AttachedBehaviors;

public class TrackResizer : Behavior<Thumb>
{
    // ----------------------------
    // Event Handling
    // ----------------------------

    #region Methods 

    protected override void OnAttached()
    {
        _attachedElement = AssociatedObject;
        _attachedElement.DragStarted += AttachedElementDragStarted;
        _attachedElement.DragDelta += AttachedElementDragDelta;
        _attachedElement.DragCompleted += AttachedElementDragCompleted;
        _attachedElement.MouseDoubleClick += AttachedElementMouseDoubleClick;
    }

    #endregion

    private void AttachedElementDragStarted(object sender, DragStartedEventArgs e)
    {
        TrackVM.TrackProvider.StartTrackResize(TrackVM);
    }

    /// <summary>
    /// The new height is the current height minus the vertical change, so dragging up grows the
    /// track: height 100 with VerticalChange -10 requests 110.
    /// </summary>
    private void AttachedElementDragDelta(object sender, DragDeltaEventArgs e)
    {
        double delta = TrackVM.Height - e.VerticalChange;
        TrackVM.RequestChangeHeight(delta);
    }

    private void AttachedElementDragCompleted(object sender, DragCompletedEventArgs e)
    {
        TrackVM.TrackProvider.EndTrackResize();
    }

    private void AttachedElementMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        // reset to default track size
        TrackVM.RequestChangeHeight(78d);
    }

    #region Properties 

    /// <summary>
    /// Read on every event rather than cached, so it always follows the Thumb's current
    /// DataContext.
    /// </summary>
    private TrackViewModel TrackVM => (TrackViewModel)_attachedElement.DataContext;

    #endregion

    #region Member Data 

    private Thumb _attachedElement;

    #endregion
}
