/*
 * Lets the user drag a Thumb to change a duration keyframe's lead-in duration on the timeline,
 * with snapping. DragStarted captures the keyframe view model, sets the timeline view model's
 * duration-drag flag, prepares a snap drag context and records a reference mouse position paired
 * with the current lead-in. DragDelta turns mouse travel since that reference into a new lead-in
 * time, swaps in a snapped offset when the snapline manager supplies one, and passes it to the
 * view model. DragCompleted ends the drag and clears the flag. While a drag runs, a handler on the
 * enclosing ScrollViewer shifts the reference point so that scrolling is not counted as mouse
 * movement.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.Timeline;
using WPFCommonFiles.DataTypes;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Input;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.KeyframeViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using TimeHelper = SharedManagedTypes.TimeHelper;
using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;

namespace WPFTimeline.AttachedBehaviors
{
	internal class KeyframeResizer : Behavior<Thumb>
	{
		public static readonly DependencyProperty PixelsPerFrameProperty =
			DependencyProperty.Register("PixelsPerFrame", typeof(double), typeof(KeyframeResizer), new FrameworkPropertyMetadata(1.0));

		public double PixelsPerFrame
		{
			get => (double)GetValue(PixelsPerFrameProperty);
			set => SetValue(PixelsPerFrameProperty, value);
		}

		/// <summary>
		/// Selects which edge is dragged: true adds mouse travel to the lead-in (sign +1) and
		/// anchors snapping at KeyframeParametricFrame; false subtracts it (sign -1) and anchors at
		/// KeyframeStartFrame.
		/// </summary>
		public static readonly DependencyProperty IsRightKeyframeProperty =
			DependencyProperty.Register("IsRightKeyframe", typeof(bool), typeof(KeyframeResizer), new FrameworkPropertyMetadata(false));

		public bool IsRightKeyframe
		{
			get => (bool)GetValue(IsRightKeyframeProperty);
			set => SetValue(IsRightKeyframeProperty, value);
		}

		/// <summary>
		/// Supplies DurationPerFrame to FrameToTime, which reads it with no null check, so it must
		/// be set before a drag starts.
		/// </summary>
		public static readonly DependencyProperty ProjectRatesProviderProperty =
			DependencyProperty.Register("ProjectRatesProvider", typeof(IProjectRatesProvider),
				typeof(KeyframeResizer), new PropertyMetadata(null));

		public IProjectRatesProvider ProjectRatesProvider
		{
			get => (IProjectRatesProvider)GetValue(ProjectRatesProviderProperty);
			set => SetValue(ProjectRatesProviderProperty, value);
		}

		#region Behavior<Thumb> Overrides
		protected override void OnAttached()
		{
			AssociatedObject.DragStarted += AttachedElementDragStarted;
			AssociatedObject.DragDelta += AttachedElementDragDelta;
			AssociatedObject.DragCompleted += AttachedElementDragCompleted;
			AssociatedObject.MouseRightButtonDown += AttachedElementRightClick;
		}
		#endregion
		
		/// <summary>
		/// Selects an unselected keyframe, adding it to the selection when the multiple-selection
		/// key is held; an already selected keyframe is left as it is, so an existing
		/// multi-selection survives the right-click.
		/// </summary>
		private void AttachedElementRightClick(object sender, MouseButtonEventArgs e)
		{
			if (!DurationKeyframeVM.IsSelected)
			{
				DurationKeyframeVM.SetIsSelected(true, KeyboardUtil.IsMultipleSelectionKeyDown());
			}
		}

		
		/// <summary>
		/// _prevMousePosition is the reference point, in Timeline coordinates, that matches
		/// _prevDurationInFrames; DragDelta measures mouse travel from it.
		/// </summary>
		private Point _prevMousePosition;
		private long _prevDurationInFrames;
		private ScrollViewer _parentScrollViewer;
		private DurationKeyframeViewModel _draggingKeyframeVM;

		private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			// we need to readjust, since the mouse isn't moving, but the keyframe is now further to the left (right)
			// then where we expect.  This will keep us synced.
			_prevMousePosition.X -= e.HorizontalChange;
		}

		private Visual _timelineVisual;
		private Visual TimelineVisual => _timelineVisual ?? (_timelineVisual = AssociatedObject.FindVisualAncestor<Timeline>());

		private TimelineViewModel _timelineVM;
		/// <summary>
		/// Each ancestor lookup is cached in its backing field, but a null result is not, so the
		/// lookup is repeated until it succeeds.
		/// </summary>
		private TimelineViewModel TimelineVM =>
			_timelineVM ?? (_timelineVM = (AssociatedObject.FindVisualAncestor<Timeline>() as FrameworkElement)?.DataContext as TimelineViewModel);

		private ISnaplineManager _snaplineManager;
		private ISnaplineManager SnaplineManager => 
			_snaplineManager ?? (_snaplineManager = (AssociatedObject.FindVisualAncestor<Timeline>() as FrameworkElement)?.DataContext
				is TimelineViewModel timelineVM ? timelineVM.SnaplineManager : null);

		/// <summary>
		/// Read from the Thumb's DataContext on each access; once a drag has started, the drag
		/// handlers use _draggingKeyframeVM instead.
		/// </summary>
		protected DurationKeyframeViewModel DurationKeyframeVM => AssociatedObject.DataContext as DurationKeyframeViewModel;

		private long FrameToTime(long frame)
		{
			return TimeHelper.FrameToTimeUnits(frame, ProjectRatesProvider.DurationPerFrame);
		}

		/// <summary>
		/// When the keyframe, snapline manager or timeline view model is missing, this returns with
		/// _draggingKeyframeVM still null, so DragDelta then does nothing.
		/// </summary>
		protected virtual void AttachedElementDragStarted(object sender, DragStartedEventArgs e)
		{
			if (DurationKeyframeVM == null || SnaplineManager == null || TimelineVM == null)
				return;

			_draggingKeyframeVM = DurationKeyframeVM;
			
			TimelineVM.IsAnimationDurationDragOccuring = true;

			_draggingKeyframeVM.StartDurationDrag(IsRightKeyframe);

			var snapDragContext = new SnapDragContext
			{
				DragContextType = SnapDragContextType.AnimationDrag,
				ObjectId = _draggingKeyframeVM.Id,
				InitialTime = FrameToTime(_draggingKeyframeVM.KeyframeParametricFrame)
			};
			SnaplineManager.PrepareDragContext(snapDragContext);
			
			// Submits the unchanged lead-in as the first drag value before any mouse movement.
			_draggingKeyframeVM.DurationDrag(FrameToTime(_draggingKeyframeVM.LeadInDurationInFrames), IsRightKeyframe);

			e.Handled = true;

			_prevMousePosition = TimelineVisual.GetRelativeMousePosition();
			_prevDurationInFrames = _draggingKeyframeVM.LeadInDurationInFrames;


			_parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
			// Registered with handledEventsToo set to true, so scroll changes still move the
			// reference point even when another element has marked them handled.
			if (_parentScrollViewer != null)
				_parentScrollViewer.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged), true);
		}

		private void AttachedElementDragDelta(object sender, DragDeltaEventArgs e)
		{
			if (_draggingKeyframeVM == null || SnaplineManager == null)
				return;
			long leadInDurationInFrames = _draggingKeyframeVM.LeadInDurationInFrames;
			int sign = IsRightKeyframe ? 1 : -1;

			// If the lead-in changed since it was last recorded, the reference X moves by that
			// change in pixels. Example: on a right keyframe, growth from 10 to 12 frames at 5
			// pixels per frame adds 10 to X, so the next delta is measured from the keyframe's new
			// edge.
			if (_prevDurationInFrames != leadInDurationInFrames)
			{
				_prevMousePosition.X += sign * _draggingKeyframeVM.PixelsPerFrameProvider.FramesToPixels(checked(leadInDurationInFrames - _prevDurationInFrames));
				_prevDurationInFrames = leadInDurationInFrames;
			}

			var currentMousePosition = TimelineVisual.GetRelativeMousePosition();

			// Mouse travel is converted to time and applied with the sign; for example, on a left
			// keyframe a move to the left gives a negative offset, which sign -1 turns into a
			// longer lead-in.
			var nextFrameTimeOffset = _draggingKeyframeVM.PixelsPerFrameProvider.PixelsToTimeUnits(currentMousePosition.X - _prevMousePosition.X);
			long newLeadInDurationTime = checked(FrameToTime(leadInDurationInFrames) + sign * nextFrameTimeOffset);

			// Snapping is tried only while the keyframe is in the visible range; otherwise
			// snaplines are cleared and the time from the mouse is used.
			if (_draggingKeyframeVM.IsInVisibleRange)
			{
				var parentMedia = _draggingKeyframeVM.MediaProvider.MediaFromId(_draggingKeyframeVM.ParentMediaId);
				long keyframeAnchorFrame = IsRightKeyframe
					? _draggingKeyframeVM.KeyframeParametricFrame
					: _draggingKeyframeVM.KeyframeStartFrame;
				// Anchor time on the global timeline: the parent media's global start, not clipped
				// to the visible part, plus the time of the anchor frame.
				long keyFrameTimeDuringDragInGlobalTimeline = checked(_draggingKeyframeVM.MediaTimeCalculationService
					                                                      .GlobalStartTimeOfMedia(parentMedia, visibleStart: false) + FrameToTime(keyframeAnchorFrame));
				var snapResult = SnaplineManager.GetDragSnapPointsAtTime(keyFrameTimeDuringDragInGlobalTimeline,
					currentMousePosition);

				if (snapResult.HasValue)
				{
					// A zero snap offset ends the handler without calling DurationDrag and leaves
					// e.Handled false, so the keyframe does not move on this mouse move.
					if (snapResult.Value.Offset == 0L)
						return;
					newLeadInDurationTime = checked(FrameToTime(leadInDurationInFrames) + sign * snapResult.Value.Offset);
				}
			}
			else
			{
				SnaplineManager.ClearSnaplines();
			}

			_draggingKeyframeVM.DurationDrag(newLeadInDurationTime, IsRightKeyframe);

			e.Handled = true;
		}

		/// <summary>
		/// Each cleanup step is guarded separately, so cleanup also runs after a drag that
		/// DragStarted declined. RemoveHandler matches the handler added at drag start because a
		/// new delegate for the same method and instance compares equal.
		/// </summary>
		protected virtual void AttachedElementDragCompleted(object sender, DragCompletedEventArgs e)
		{
			if (_draggingKeyframeVM != null)
			{
				_draggingKeyframeVM?.EndDurationDrag();
				_draggingKeyframeVM = null;
				e.Handled = true;
			}

			if (TimelineVM != null)
			{
				TimelineVM.IsAnimationDurationDragOccuring = false;
			}

			SnaplineManager?.FinishSnappedDragging();

			if (_parentScrollViewer != null)
				_parentScrollViewer.RemoveHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged));
		}
	}
}
