/*
 * Turns drags on a Thumb into time moves of the quiz bound as its DataContext, with snapping. A
 * drag start records the quiz, its frame and the mouse X relative to the Timeline ancestor,
 * prepares a snap context, and starts watching the nearest ScrollViewer's scrolling. Each delta
 * turns the mouse travel into whole frames, lets the snapline manager shift or hold the time, and
 * passes the result to the quiz's Drag. Completion ends the drag and releases the scroll handler
 * and snap state. A double-click selects the quiz and makes the drag handlers skip it until the
 * next completion.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFTimeline.Quizzes;
using WPFTimeline.TimelineUI;
using WPFCommonFiles.ProjectEditRate;
using SharedManagedTypes;
using System.Windows.Media;
using InteropDependencies.Timeline;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Input;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using Microsoft.Xaml.Behaviors;
using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;

namespace WPFTimeline.AttachedBehaviors
{
	internal class QuizMover : Behavior<Thumb>
	{
		/// <summary>
		/// Defaults to 1 pixel per frame when nothing is bound.
		/// </summary>
		public static readonly DependencyProperty PixelsPerFrameProperty =
			DependencyProperty.Register("PixelsPerFrame", typeof(double), typeof(QuizMover), new FrameworkPropertyMetadata(1d));

		/// <summary>
		/// Must be set before any drag, because FrameToTime reads DurationPerFrame from it.
		/// </summary>
		public static readonly DependencyProperty ProjectRatesProviderProperty =
			DependencyProperty.Register("ProjectRatesProvider", typeof(IProjectRatesProvider), typeof(QuizMover), new PropertyMetadata(null));

		/// <summary>
		/// Stored at drag start so that OnDragCompleted removes the handler from the same
		/// ScrollViewer.
		/// </summary>
		private ScrollViewer _parentScrollViewer;
		private QuizViewModel _draggingQuizVM;
		private Visual _timelineVisual;
    private ISnaplineManager _snaplineManager;

		/// <summary>
		/// The mouse reference point relative to the Timeline, corrected for scrolling and for quiz
		/// moves made elsewhere.
		/// </summary>
		private Point _prevMousePosition;
		/// <summary>
		/// The quiz's GlobalFrame as last seen, used to detect moves that did not come from this
		/// Thumb.
		/// </summary>
		private long _prevQuizPosition;
		/// <summary>
		/// Set by a double-click and cleared only when a drag completes.
		/// </summary>
		private bool _doubleClickOccurred;

		protected override void OnAttached()
		{
			AssociatedObject.DragStarted += OnDragStarted;
			AssociatedObject.DragDelta += OnDragDelta;
			AssociatedObject.DragCompleted += OnDragCompleted;
			AssociatedObject.MouseDoubleClick += OnDoubleClick;
			AssociatedObject.MouseRightButtonDown += OnRightButtonDown;
		}

		/// <summary>
		/// Looked up once and then cached; it is null when there is no Timeline ancestor.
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

		private QuizViewModel QuizVM => AssociatedObject.DataContext as QuizViewModel;

		/// <summary>
		/// Cached from the Timeline's view model once found; while it is still null, the lookup
		/// repeats on the next access.
		/// </summary>
		private ISnaplineManager SnaplineManager
		{
			get
			{
				if (_snaplineManager == null)
				{
					var timeline = AssociatedObject.FindVisualAncestor<Timeline>();
					var timelineViewModel = timeline?.DataContext as TimelineViewModel;
					_snaplineManager = timelineViewModel?.SnaplineManager;
				}

				return _snaplineManager;
			}
		}

		public double PixelsPerFrame
		{
			get => (double)GetValue(PixelsPerFrameProperty);
      set => SetValue(PixelsPerFrameProperty, value);
		}

		public IProjectRatesProvider ProjectRatesProvider
		{
			get => (IProjectRatesProvider)GetValue(ProjectRatesProviderProperty);
      set => SetValue(ProjectRatesProviderProperty, value);
		}

		/// <summary>
		/// Called when the drag operation on this <see cref="Thumb"/> begins.
		/// </summary>
		protected virtual void OnDragStarted(object sender, DragStartedEventArgs e)
		{
			if (_doubleClickOccurred)
			{
				return;
			}

			_draggingQuizVM = QuizVM;
			_draggingQuizVM.StartDrag();
			// InitialTime is the quiz's start frame converted to time units.
			SnaplineManager.PrepareDragContext(new SnapDragContext
			{
				DragContextType = SnapDragContextType.Quiz,
				ObjectId = _draggingQuizVM.ParameterId,
				InitialTime = FrameToTime(_draggingQuizVM.GlobalFrame)
			});

			_prevMousePosition = TimelineVisual.GetRelativeMousePosition();
			_prevQuizPosition = _draggingQuizVM.GlobalFrame;

			_parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
			if (_parentScrollViewer != null)
			{
				// Registered with handledEventsToo true, so scrolls that are already marked
				// handled still correct the mouse reference.
				_parentScrollViewer.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged), true);
			}
		}

		/// <summary>
		/// Handles the <c>DragDelta</c> event.
		/// </summary>
		protected virtual void OnDragDelta(object sender, DragDeltaEventArgs e)
		{
			if (_draggingQuizVM == null || _doubleClickOccurred)
			{
				return;
			}

			// If the object moved outside of this control, adjust previous mouse position by its position change.
			if (_draggingQuizVM.GlobalFrame != _prevQuizPosition)
			{
				// Example: if the quiz moved 3 frames elsewhere at 4 pixels per frame, the
				// reference shifts 12 pixels so that move is not counted again.
				_prevMousePosition.X += (_draggingQuizVM.GlobalFrame - _prevQuizPosition) * PixelsPerFrame;
				_prevQuizPosition = _draggingQuizVM.GlobalFrame;
			}

			var mousePosition = TimelineVisual.GetRelativeMousePosition();
			// Example: reference X 100, mouse X 130 and 10 pixels per frame give 3 frames; with
			// ParametricFrame 40 the target frame is 43.
			var deltaPosition = Math.Round((mousePosition.X - _prevMousePosition.X) / PixelsPerFrame);

			long frame = (long)Math.Round(_draggingQuizVM.ParametricFrame + deltaPosition);
			long newStartTime = FrameToTime(frame);

			//if the screen is scrolling, don't snap
			if (_draggingQuizVM.IsInVisibleRange)
			{
				// The snap query uses the quiz's current global time and the current mouse
				// position.
				var dragSnapCtx = SnaplineManager.GetDragSnapPointsAtTime(FrameToTime(_draggingQuizVM.GlobalFrame), mousePosition);

				if (dragSnapCtx != null)
				{
					if (dragSnapCtx.Value.Offset != 0)
					{
						// A non-zero snap offset replaces the mouse-based time with the current
						// parametric time plus that offset.
						newStartTime = FrameToTime(_draggingQuizVM.ParametricFrame) + dragSnapCtx.Value.Offset;
					}
					else
					{
						// A snap context with zero offset holds the quiz in place: Drag is not
						// called for this delta.
						return;
					}
				}
			}
			else
			{
				// Outside the visible range, snaplines are cleared and the unsnapped time is used.
				SnaplineManager.ClearSnaplines();
			}

			_draggingQuizVM.Drag(newStartTime);
		}

		private long FrameToTime(long frames)
		{
			// Converts a frame count to time units using the project's DurationPerFrame.
			return TimeHelper.FrameToTimeUnits(frames, ProjectRatesProvider.DurationPerFrame);
		}

		/// <summary>
		/// Called when the drag operation on this <see cref="Thumb"/> terminates.
		/// </summary>
		protected virtual void OnDragCompleted(Object sender, DragCompletedEventArgs e)
		{
			if (_draggingQuizVM != null && !_doubleClickOccurred)
			{
				_draggingQuizVM.EndDrag();
			}

			if (_parentScrollViewer != null)
			{
				_parentScrollViewer.RemoveHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged));
			}

			// Snap state is finished on every completion, including after a double-click.
			SnaplineManager.FinishSnappedDragging();

			// Clearing the flag lets the next drag move the quiz again.
			_doubleClickOccurred = false;
		}

		private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			// Scrolling right by 50 moves the content left by 50, so the reference shifts by -50
			// to keep its place relative to the content.
			_prevMousePosition.X -= e.HorizontalChange;
		}

		private void OnDoubleClick(object sender, MouseButtonEventArgs e)
		{
			_doubleClickOccurred = true;

			QuizVM.SetIsSelected(true, true);
		}

		private void OnRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Check for right mouse button. If right button is used, no drag to move will occur. Return to default behavior.
			if (QuizVM == null)
			{
				return;
			}

			// Right-pressing an unselected quiz selects it, adding to the selection when the
			// multiple-selection key is down; an already selected quiz leaves the selection
			// unchanged.
			if (!QuizVM.IsSelected)
			{
				QuizVM.SetIsSelected(true, KeyboardUtil.IsMultipleSelectionKeyDown());
			}
		}
	}
}
