/*
 * Turns drag gestures on a timeline marker's Thumb into marker moves through the marker service,
 * with snapping. OnDragStarted captures the marker view model, starts the service drag and the
 * snap context, and records a baseline mouse position and frame. OnDragDelta turns the mouse
 * offset from that baseline into frames, replaces the result with a snap offset while the marker
 * is visible, and sends the new time. OnDragCompleted ends the drag and resets state. A double
 * click sets a flag that makes start and delta do nothing until the next completion, and parent
 * scroll changes move the stored baseline.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.Parameters;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;

using Dependencies = InteropDependencies.Timeline;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;

namespace WPFTimeline.Markers
{
  internal class MarkerDragBehavior : Behavior<Thumb>
  {
    private ScrollViewer _parentScrollViewer;
    private ParameterViewModel _draggingMarkerVM;

    private Visual _timelineVisual;
    private ISnaplineManager _snaplineManager;

    private Point _prevMousePosition;
    private long _prevMarkerPosition;

    /// <summary>
    /// Set by a double click; while true, drag start and delta return early and completion skips
    /// EndMarkerDrag, after which completion clears it.
    /// </summary>
    private bool _doubleClickOccurred;

    /// <summary>
    /// Scale between screen pixels and frames, defaulting to 1; OnDragDelta divides mouse movement
    /// by it and multiplies frame changes by it.
    /// </summary>
    public static readonly DependencyProperty PixelsPerFrameProperty =
      DependencyProperty.Register("PixelsPerFrame",
        typeof (double),
        typeof (MarkerDragBehavior),
        new FrameworkPropertyMetadata(1d));

    public static readonly DependencyProperty MarkerServiceProperty =
          DependencyProperty.Register(nameof(MarkerService),
              typeof(IMarkerService),
              typeof(MarkerDragBehavior));

    public static readonly DependencyProperty ProjectRatesProviderProperty =
      DependencyProperty.Register(nameof(ProjectRatesProvider),
        typeof(WPFCommonFiles.ProjectEditRate.IProjectRatesProvider),
        typeof(MarkerDragBehavior));

    protected override void OnAttached()
    {
      AssociatedObject.DragStarted += OnDragStarted;
      AssociatedObject.DragDelta += OnDragDelta;
      AssociatedObject.DragCompleted += OnDragCompleted;
      AssociatedObject.MouseDoubleClick += OnDoubleClick;

      // Always select markers on the timeline when right-clicking
      AssociatedObject.MouseRightButtonDown += OnRightButtonDown;
    }

    private ParameterViewModel MarkerVM => AssociatedObject.DataContext as ParameterViewModel;

    /// <summary>
    /// Looked up lazily and cached; if no Timeline ancestor exists the field stays null and the
    /// lookup repeats on the next access.
    /// </summary>
    private Visual TimelineVisual
    {
      get
      {
        if (_timelineVisual != null)
        {
          return _timelineVisual;
        }

        _timelineVisual = AssociatedObject.FindVisualAncestor<Timeline>();
        return _timelineVisual;
      }
    }

    /// <summary>
    /// Cached after the first non-null result; a null result is looked up again on the next access.
    /// </summary>
    private ISnaplineManager SnaplineManager => _snaplineManager ??= (AssociatedObject.FindVisualAncestor<Timeline>()?.DataContext as TimelineViewModel)?.SnaplineManager;

    protected virtual void OnDragStarted(object sender, DragStartedEventArgs e)
    {
      if (_doubleClickOccurred || MarkerVM == null)
      {
        return;
      }

      // The marker is captured here so later deltas and completion keep working on it even if the
      // Thumb's DataContext changes mid-drag.
      _draggingMarkerVM = MarkerVM;
      MarkerService?.StartMarkerDrag(_draggingMarkerVM);
      SnaplineManager.PrepareDragContext(new()
      {
        DragContextType = Dependencies.SnapDragContextType.ColorTimelineMarker,
        ObjectId = _draggingMarkerVM.ParameterId,
        InitialTime = FrameToTime(_draggingMarkerVM.GlobalFrame)
      });

      _prevMousePosition = TimelineVisual.GetRelativeMousePosition();
      _prevMarkerPosition = _draggingMarkerVM.GlobalFrame;
      _parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
      // Passing true makes the handler run even for ScrollChanged events already marked handled.
      _parentScrollViewer?.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged), true);
    }

    protected virtual void OnDragDelta(object sender, DragDeltaEventArgs e)
    {
      if (_draggingMarkerVM == null || _doubleClickOccurred)
      {
        return;
      }

      // If the marker's frame changed since the last delta, the baseline X moves by that many
      // frames, e.g. frame 100 to 103 at 2 pixels per frame adds 6, so the offset below is
      // measured from the marker's current frame.
      if (_draggingMarkerVM.GlobalFrame != _prevMarkerPosition)
      {
        _prevMousePosition.X += (_draggingMarkerVM.GlobalFrame - _prevMarkerPosition) * PixelsPerFrame;
        _prevMarkerPosition = _draggingMarkerVM.GlobalFrame;
      }

      var currentMousePosition = TimelineVisual.GetRelativeMousePosition();
      // Example: a 7-pixel move at 2 pixels per frame gives 3.5, which Math.Round's default
      // to-even rounding makes 4 frames.
      double mouseOffset = Math.Round((currentMousePosition.X - _prevMousePosition.X) / PixelsPerFrame);

      long newMarkerTime = FrameToTime((long)Math.Round(_draggingMarkerVM.ParametricFrame + mouseOffset));
      if (_draggingMarkerVM.IsInVisibleRange)
      {
        var snapContext = SnaplineManager.GetDragSnapPointsAtTime(
          FrameToTime(_draggingMarkerVM.GlobalFrame), currentMousePosition);

        if (snapContext != null)
        {
          // A zero snap offset means the marker is already on the snap point, so no drag update is
          // sent for this delta.
          if (snapContext.Value.Offset == 0)
          {
            return;
          }
          // With a snap, the target becomes the marker's parametric time plus the snap offset,
          // discarding the mouse-based time.
          newMarkerTime = FrameToTime(_draggingMarkerVM.ParametricFrame) + snapContext.Value.Offset;
        }
      }
      else
      {
        // Markers outside the visible range get no snapping, so any shown snaplines are removed.
        SnaplineManager.ClearSnaplines();
      }

      MarkerService?.DragMarker(_draggingMarkerVM, newMarkerTime);
    }

    /// <summary>
    /// Requires ProjectRatesProvider to be set, since its DurationPerFrame scales every frame count
    /// into time units.
    /// </summary>
    private long FrameToTime(long frames) =>
      SharedManagedTypes.TimeHelper.FrameToTimeUnits(frames, ProjectRatesProvider.DurationPerFrame);

    protected virtual void OnDragCompleted(object sender, DragCompletedEventArgs e)
    {
      // Prevent race conditions occur when DragCompleted is called even though there wasn't a drag
      if (!_doubleClickOccurred && _draggingMarkerVM != null)
      {
        MarkerService?.EndMarkerDrag(_draggingMarkerVM);
      }

      // A new delegate for the same method and instance compares equal, so this removes the
      // handler added at drag start.
      _parentScrollViewer?.RemoveHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged));
      SnaplineManager.FinishSnappedDragging();

      _doubleClickOccurred = false;
      _draggingMarkerVM = null;
    }

    private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
    {
      // Example: a 30-pixel horizontal scroll lowers the baseline X by 30, which the next
      // OnDragDelta counts into the mouse offset.
      _prevMousePosition.X -= e.HorizontalChange;
    }

    private void OnDoubleClick(object sender, MouseButtonEventArgs e)
    {
      _doubleClickOccurred = true;
      // If a double click happened, we want to select the media too
      MarkerService?.SelectMarker(MarkerVM, true);
    }

    private void OnRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      if (MarkerVM == null)
      {
        return;
      }

      // Always select markers on the timeline when right-clicking
      if (!MarkerVM.IsSelected)
      {
        // If this marker isn't selected yet, select it and deselect others
        MarkerService?.SelectMarker(MarkerVM, true);
      }
    }

    public double PixelsPerFrame
    {
      get => (double)GetValue(PixelsPerFrameProperty);
      set => SetValue(PixelsPerFrameProperty, value);
    }

    /// <summary>
    /// May be unset; every call goes through a null-conditional, so without a service the drag
    /// still updates snaplines but moves nothing.
    /// </summary>
    public IMarkerService MarkerService
    {
      get => (IMarkerService)GetValue(MarkerServiceProperty);
      set => SetValue(MarkerServiceProperty, value);
    }

        public WPFCommonFiles.ProjectEditRate.IProjectRatesProvider ProjectRatesProvider
        {
            get => (WPFCommonFiles.ProjectEditRate.IProjectRatesProvider)GetValue(ProjectRatesProviderProperty);
            set => SetValue(ProjectRatesProviderProperty, value);
        }
    }
}
