/*
 * Shared drag state for timeline media lives in a lazily created registry keyed by Guid.
 * TimelineMediaTrimmer turns a Thumb drag on a clip edge into trim calls on the clip's view model.
 * At drag start it selects the clip, listens to scrolling of the enclosing ScrollViewer, prepares
 * a snap context at the dragged edge and begins the trim. Each delta converts mouse travel since
 * drag start into frames, which a snap offset may replace. Completion ends snapping, ends the trim
 * and stops listening.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Input;

using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.DataTypes;
using WPFTimeline.CustomControls;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// A dragging parameter that will be used universally to manage dragging feature.
    /// </summary>
    class DragParameter
    {
        public MediaViewModelBase MediaBeingDragged;
        public Point InitialDragPoint;
        public double GroupVerticalDragOffset;
        public bool DragStarted;
        public bool KeepDraggerRunning;
    }

    /// <summary>
    /// The single shared instance is created on first access; each entry holds the drag state for
    /// one item, keyed by its Guid.
    /// </summary>
    class DragParameterManager
    {
        private static DragParameterManager _instance;
        public static DragParameterManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DragParameterManager();
                }
                return _instance;
            }
        }

        private readonly Dictionary<Guid, DragParameter> _dragParameterDictionary = new Dictionary<Guid, DragParameter>();

        public Dictionary<Guid, DragParameter> DragParameterDictionary
        {
            get { return _dragParameterDictionary; }
        }

        /// <summary>
        /// Dictionary.Add throws if the id is already present, so an entry must be removed before
        /// the same id is added again; a null parameter is replaced by a default one at the origin
        /// point.
        /// </summary>
        public void AddDragParameter(Guid id, DragParameter param)
        {
            _dragParameterDictionary.Add(id, param ?? new DragParameter { InitialDragPoint = new Point() });
        }

        public void RemoveDragParameter(Guid id)
        {
            _dragParameterDictionary.Remove(id);
        }

        /// <summary>
        /// Sets the flag on every registered parameter, not just one id.
        /// </summary>
        public void SetKeepDraggerControllerRunning()
        {
            foreach (var item in _dragParameterDictionary)
            {
                item.Value.KeepDraggerRunning = true;
            }
        }
    }

	public class TimelineMediaTrimmer : Behavior<Thumb>
    {
        public TrimPosition TrimPosition { get; set; }

        ScrollViewer _parentScrollViewer;
        Thumb _attachedElement;
        /// <summary>
        /// Stays the base for every DragDelta, so offsets are cumulative from drag start rather
        /// than per event; ParentScrollChanged corrects it for scrolling during the drag.
        /// </summary>
        Point _origMousePosition;
        Visual _timelineVisual;
        private ViewModel.SnaplineViewModel.SnaplineManager _snaplineManager;
        /// <summary>
        /// Global time of the dragged edge when the drag started; -1 until the first DragStarted.
        /// </summary>
        private long _origGlobalTime = -1;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.DragStarted += DragStarted;
            _attachedElement.DragCompleted += DragCompleted;
            _attachedElement.DragDelta += DragDelta;
            _attachedElement.MouseRightButtonDown += AssociatedObjectMouseRightButtonDown;
        }

        void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            _origMousePosition.X -= e.HorizontalChange;
        }

        private Visual TimelineVisual
        {
            get
            {
                if (_timelineVisual == null)
                {
                    _timelineVisual = _attachedElement.FindVisualAncestor<Timeline>();
                }

                return _timelineVisual;
            }
        }

        private MediaViewModelBase MediaVM
        {
            get
            {
                return base.AssociatedObject.DataContext as MediaViewModelBase;
            }
        }

        private ViewModel.SnaplineViewModel.SnaplineManager SnaplineManager
        {
            get
            {
                if (_snaplineManager == null)
                {
                    _snaplineManager = MediaVM?.SnaplineManager;
                }
                return _snaplineManager;
            }
        }

        /// <summary>
        /// Called when a single media element (track or clip) has a mouse right button down.
        /// This will cause a group media (like an adjustment clip) to be selected
        /// before the drag start event is called
        /// </summary>
        private void AssociatedObjectMouseRightButtonDown(object sender, MouseButtonEventArgs args)
        {
            if (MediaVM == null)
            {
                return;
            }

            if (!MediaVM.IsSelected)
            {
                MediaVM.SetIsSelected(true);
            }
        }

        void DragStarted(object sender, DragStartedEventArgs e)
        {
            _parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
            _parentScrollViewer?.AddHandler(ScrollViewer.ScrollChangedEvent,
                new ScrollChangedEventHandler(ParentScrollChanged), handledEventsToo: true);

            if (!MediaVM.IsSelected)
            {
                MediaVM.SetIsSelected(true);
            }
            // The initial time is the dragged edge: the start time for the start handle, or start
            // plus duration for the end handle, e.g. start 200 and duration 50 give 250.
            var dragContext = new SnapDragContext()
            {
                DragContextType = (TrimPosition == TrimPosition.Start) ? SnapDragContextType.StartTime : SnapDragContextType.EndTime,
                ObjectId = MediaVM.MediaId,
                TrackId = MediaVM.TrackId,
                InitialTime = MediaVM.GlobalStartTime + ((TrimPosition == TrimPosition.End) ? MediaVM.Duration : 0)
            };
            SnaplineManager.PrepareDragContext(dragContext);

            MediaVM.StartTrim(TrimPosition);
            // A negative visible start time (start edge) or nonzero visible end offset (end edge) is
            // applied as an initial trim of its absolute value.
            var startOffset = TrimPosition == TrimPosition.Start ?
                Math.Max(0, -MediaVM.VisibleStartTime) :
                Math.Abs(MediaVM.VisibleEndOffset);
            if (startOffset > 0)
            {
                MediaVM.Trim(startOffset, TrimPosition);
            }
            // Captured after the initial trim, so both the mouse origin and _origGlobalTime
            // reflect the edge after that adjustment.
            _origMousePosition = TimelineVisual.GetRelativeMousePosition();
            _origGlobalTime = MediaVM.GlobalStartTime + ((TrimPosition == TrimPosition.End) ? MediaVM.Duration : 0);
        }

		void DragCompleted(object sender, DragCompletedEventArgs e)
		{
			SnaplineManager.FinishSnappedDragging();

            if (MediaVM == null)
            {
                return;
            }

			// The second argument is true only when the drag was not cancelled.
			MediaVM.EndTrim(TrimPosition, !e.Canceled);
            _parentScrollViewer?.RemoveHandler(ScrollViewer.ScrollChangedEvent,
                new ScrollChangedEventHandler(ParentScrollChanged));
		}

		void DragDelta(object sender, DragDeltaEventArgs e)
		{
            if (MediaVM == null)
            {
                return;
            }

			var currMousePosition = TimelineVisual.GetRelativeMousePosition();
			// Pixel travel since drag start divided by pixels per frame, rounded by
			// Convert.ToInt64 to a whole frame; e.g. 31 pixels at 3 pixels per frame is 10.33,
			// giving 10 frames.
			var offset = Convert.ToInt64((currMousePosition.X - _origMousePosition.X) / MediaVM.PixelsPerFrameProvider.PixelsPerFrame);
            // Snapping is consulted only while the dragged edge is in the visible range; otherwise
            // the snaplines are cleared and the raw mouse offset is used.
            if ((TrimPosition == TrimPosition.Start && MediaVM.VisibleStartTime >= 0)
                || (TrimPosition == TrimPosition.End && MediaVM.IsMediaEndInVisibleRange()))
            {
                long origTime = MediaVM.GlobalStartTime + ((TrimPosition == TrimPosition.End) ? MediaVM.Duration : 0);
				var snapContext = SnaplineManager.GetDragSnapPointsAtTime(origTime);
				if (snapContext != null)
				{
					if (snapContext.Value.Offset == 0)
					{
						// stay at same location, snapped to orig time
						return;
					}
                    // The snapped result replaces the mouse offset and is measured from the edge
                    // time at drag start: with the edge now at 110, a snap offset of 4 and an
                    // original time of 100, the offset becomes 14 frames.
                    offset = origTime + snapContext.Value.Offset - _origGlobalTime;
				}
            }
            else
            {
                SnaplineManager.ClearSnaplines();
            }

			// Start edges trim by the offset as is and end edges by its negation, so moving the
			// end handle right by 5 frames passes -5.
			var multiplier = (TrimPosition == TrimPosition.Start) ? 1 : -1;
			MediaVM.Trim(offset * multiplier, TrimPosition);
        }
	}
}
