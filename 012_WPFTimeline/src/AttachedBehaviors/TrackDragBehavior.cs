using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using InteropDependencies;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.Tracks;
using WPFTimeline.ViewModel.TrackViewModel;

namespace WPFTimeline.AttachedBehaviors;

/// <summary>
/// Lets a thumb drag its track up or down, swapping it with whichever track the pointer reaches;
/// the swaps happen live while dragging.
/// </summary>
internal class TrackDragBehavior : Behavior<Thumb>
{
    #region Constructor 

    public static readonly DependencyProperty TrackProviderProperty =
        DependencyProperty.Register("TrackProvider", typeof(TrackProvider), typeof(TrackDragBehavior),
            new(null));


    public static readonly DependencyProperty TrackModifierProperty =
        DependencyProperty.Register("TrackModifier", typeof(TrackModifier), typeof(TrackDragBehavior),
            new(null));

    private ScrollViewer _tracksVisual;
    private double _offsetToBottom;
    private double _mousePosY;
    private ObjectId _trackId;
    private ObjectId _lastHoveredTrackId;
    private ObjectId _mixerId;
    private Cursor _oldCursor;

    #endregion

    #region Methods 

    protected override void OnAttached()
    {
        AssociatedObject.DragStarted += OnDragStarted;
        AssociatedObject.DragDelta += OnDragDelta;
        AssociatedObject.DragCompleted += OnDragCompleted;
    }

    #endregion

    #region Properties 

    public TrackProvider TrackProvider
    {
        get { return (TrackProvider)GetValue(TrackProviderProperty); }
        set { SetValue(TrackProviderProperty, value); }
    }

    public TrackModifier TrackModifier
    {
        get { return (TrackModifier)GetValue(TrackModifierProperty); }
        set { SetValue(TrackModifierProperty, value); }
    }

    private ScrollViewer TracksVisual
    {
        get
        {
            // Found once and cached; the thumb is assumed to stay under the same scroll viewer.
            if (_tracksVisual == null)
            {
                _tracksVisual = AssociatedObject.FindVisualAncestor<ScrollViewer>();
            }

            return _tracksVisual;
        }
    }

    #endregion

    #region Event Handling 

    /// <summary>
    /// Must pair with StartMixerChanges in OnDragStarted or mixer updates stay suspended.
    /// </summary>
    private void OnDragCompleted(object sender, DragCompletedEventArgs e)
    {
        //let the mixer know the track changes are completed and any mixer updates will occur again
        TrackModifier.StopMixerChanges();

        AssociatedObject.Cursor = _oldCursor;
    }

    private void OnDragDelta(object sender, DragDeltaEventArgs e)
    {
        //find out where the mouse is
        Point mousePos = TracksVisual.GetRelativeMousePosition();
        //find out how far mouse moved vertically
        double moveDist = mousePos.Y - _mousePosY;
        //save the new position
        _mousePosY = mousePos.Y;
        //update offset to the bottom based on how far the mouse moved up/down
        _offsetToBottom -= moveDist;

        //create dictionary of all tracks
        Dictionary<ObjectId, TrackInfo> trackDictionary = TrackProvider.TrackInfoDictionary(_mixerId);
        //find the id of the track closest to the bottom
        ObjectId closestTrackId = TrackProvider.ClosestTrackAtOffset(_offsetToBottom, trackDictionary);
        //if dragging track hovered a new track
        if (closestTrackId != _trackId && closestTrackId != _lastHoveredTrackId)
        {
            //request track swap
            TrackModifier.RequestSwapTrack(_mixerId, _trackId, closestTrackId);
        }

        // Remembered even when no swap was asked, so hovering the same track for many deltas
        // requests at most one swap.
        _lastHoveredTrackId = closestTrackId;
    }

    private void OnDragStarted(object sender, DragStartedEventArgs e)
    {
        var trackVM = AssociatedObject.DataContext as TrackViewModel;
        _mixerId = trackVM.ParentMixerId;
        _trackId = trackVM.TrackId;
        // A default id matches no track, so the first hovered track can trigger a swap.
        _lastHoveredTrackId = new ObjectId();
        _mousePosY = TracksVisual.GetRelativeMousePosition().Y;
        TrackInfo info = TrackProvider.TrackInfoDictionary(trackVM.ParentMixerId)[_trackId];
        // Distance from the tracks' bottom to the grab point: track bottom offset plus its height,
        // minus where on the thumb the drag began. E.g. offset 100, height 78, grabbed 10 down
        // gives 168.
        _offsetToBottom = info.OffsetFromBottom + info.Height - e.VerticalOffset;
        //let the mixer know changes are about to happen on a track that could cause
        //other tracks to shift up and down so as to know when not to shift them back while the shifting is happening
        //also saves history state
        TrackModifier.StartMixerChanges();

        // Saved so drag completion can put back whatever cursor the thumb had before.
        _oldCursor = AssociatedObject.Cursor;
        AssociatedObject.Cursor = Cursors.SizeAll;
    }

    #endregion
}
