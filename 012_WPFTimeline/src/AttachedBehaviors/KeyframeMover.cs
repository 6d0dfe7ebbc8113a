/*
 * Drags a timeline keyframe by its thumb and applies snapping. DragStarted records the moving
 * keyframe, the grab point and the enclosing media view, then starts the drag and prepares a
 * keyframe snap context. Each DragDelta turns the mouse position into a time, possibly replaced by
 * a snapped time, and passes it to the keyframe's Drag. DragCompleted ends the drag and finishes
 * snapping. A double-click sets a flag that makes the drag handlers skip work until the next
 * DragCompleted.
 */
using System;

using Microsoft.Xaml.Behaviors;

using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Input;

using InteropDependencies.Timeline;
using WPFCommonFiles.DataTypes;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.KeyframeViewModel;
using WPFTimeline.TimelineUI;
using WPFTimeline.CustomControls;

using TimeHelper = SharedManagedTypes.TimeHelper;
using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;

namespace WPFTimeline.AttachedBehaviors
{
    public class KeyframeMover : Behavior<Thumb>
    {
        // This allows us to prepare for dragging only if the drag is
        // initiated in a similar initial position: Meaning that a
        // drag started from the snap point of the initial video
        // allows us to snap off if we move X frames away from
        // it whereas ignoring if drag moves within X frames.
        // We expect X to be some small number based on zoomed level.
        public double SnapOffDistance { get; set; }

        #region Dependency Properties

        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register(
               "PixelsPerFrame",
               typeof(double),
               typeof(KeyframeMover),
               new FrameworkPropertyMetadata((double)1));

        public double PixelsPerFrame
        {
            get
            {
                return (double)GetValue(PixelsPerFrameProperty);
            }
            set
            {
                SetValue(PixelsPerFrameProperty, value);
            }
        }

        /// <summary>
        /// Allows setting the value if it should snap off the position of the media of whereever it was initially clicked.
        /// </summary>
        public static readonly DependencyProperty ShouldSnapOffProperty =
            DependencyProperty.Register(
                "ShouldSnapOff",
                typeof(bool),
                typeof(KeyframeMover),
                new PropertyMetadata(false)
                );

        /// <summary>
        /// Allows setting the value if it should snap off the position of the media of whereever it was initially clicked.
        /// </summary>
        public bool ShouldSnapOff
        {
            get
            {
                return (bool)GetValue(ShouldSnapOffProperty);
            }
            set
            {
                SetValue(ShouldSnapOffProperty, value);
            }
        }

        /// <summary>
        /// Supplies DurationPerFrame to FrameToTime, which both DragStarted and DragDelta call, so
        /// it must be set before a keyframe is dragged.
        /// </summary>
        public static readonly DependencyProperty ProjectRatesProviderProperty =
            DependencyProperty.Register(
                "ProjectRatesProvider",
                typeof(IProjectRatesProvider),
                typeof(KeyframeMover),
                new PropertyMetadata(null)
                );

        public IProjectRatesProvider ProjectRatesProvider
        {
            get
            {
                return (IProjectRatesProvider)GetValue(ProjectRatesProviderProperty);
            }
            set
            {
                SetValue(ProjectRatesProviderProperty, value);
            }
        }

        #endregion

        #region Override

        protected override void OnAttached()
        {
            AssociatedObject.DragStarted += OnDragStarted;
            AssociatedObject.DragDelta += OnDragDelta;
            AssociatedObject.DragCompleted += OnDragCompleted;
            AssociatedObject.MouseDoubleClick += OnDoubleClick;
            AssociatedObject.MouseRightButtonDown += OnRightClick;
        }

        #endregion

        #region Convenience Properties

        KeyframeViewModel? KeyframeVM
        {
            get { return AssociatedObject.DataContext as KeyframeViewModel; }
        }

        ISnaplineManager? _snaplineManager;

        /// <summary>
        /// Looked up through the Timeline ancestor on first use and then cached. While the lookup
        /// yields null, it is retried on each access.
        /// </summary>
        ISnaplineManager? SnaplineManager
        {
            get
            {
                if (_snaplineManager == null)
                {
                    var timelineVM = AssociatedObject.FindVisualAncestor<Timeline>()?.DataContext as TimelineViewModel;
                    _snaplineManager = timelineVM?.SnaplineManager;
                }
                return _snaplineManager;
            }
        }

        /// <summary>
        /// Set back to true at each drag start, so ShouldSnapOff is sampled once, on the first
        /// delta of every drag.
        /// </summary>
        bool _isFirstDragDelta = true;

        double _initialHorizontalOffset;

        bool _isSnapped;

        bool _doubleClickOccurred;

        KeyframeViewModel? _draggingKeyframeVM;

        TimelineMediaViewBase? _parentMedia;

        #endregion

        #region Drag Event Handlers

        /// <summary>
        /// Does nothing after a double-click, or when there is no keyframe or snapline manager. If
        /// no TimelineMediaViewBase ancestor is found, the keyframe is remembered but StartDrag and
        /// the snap context are skipped, and later deltas stop at their _parentMedia check.
        /// </summary>
        protected virtual void OnDragStarted(object sender, DragStartedEventArgs e)
        {
            if (_doubleClickOccurred || KeyframeVM is null || SnaplineManager is null)
                return;

            _draggingKeyframeVM = KeyframeVM;

            //Resetting values
            _isFirstDragDelta = true;
            // HorizontalOffset is the grab point measured from the thumb's left edge. It is used
            // both for the snap-off distance and for the width correction.
            _initialHorizontalOffset = e.HorizontalOffset;
            _parentMedia = AssociatedObject.FindVisualAncestor<TimelineMediaViewBase>();

            if (_parentMedia == null)
                return;

            _draggingKeyframeVM.StartDrag(true, false);
            SnaplineManager!.PrepareDragContext(
                new SnapDragContext()
                {
                    DragContextType = SnapDragContextType.Keyframe,
                    ObjectId = _draggingKeyframeVM.Id,
                    InitialTime = FrameToTime(_draggingKeyframeVM.KeyframeParametricFrame)
                }
            );
        }

        protected virtual void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_doubleClickOccurred || _draggingKeyframeVM is null || SnaplineManager is null)
                return;

            if (_isFirstDragDelta)
            {
                // We get our initial value from this property so that it may be set dynamically as needed
                _isSnapped = ShouldSnapOff;
                _isFirstDragDelta = false;
            }

            // With SnapOffDistance 5 and a grab offset of 10, a mouse X of 13 gives a distance of
            // 3, so the delta is ignored. A mouse X of 16 gives 6, so the drag proceeds and
            // _isSnapped stays cleared for the rest of the drag.
            if (_isSnapped && ShouldSnapOff)
            {
                if (Math.Abs(_initialHorizontalOffset - AssociatedObject.GetRelativeMousePosition().X) < SnapOffDistance)
                {
                    return;
                }
            }

            _isSnapped = false;

            if (_parentMedia == null)
                return;

            // Adds the part of the thumb right of the grab point. For a thumb of width 12 grabbed
            // at 4, 8 pixels are added to the mouse X, which gives the thumb's right edge while
            // the grab point follows the mouse.
            var thumbWidthCorrection = AssociatedObject.ActualWidth - _initialHorizontalOffset;

            var mousePos = _parentMedia.GetRelativeMousePosition();
            var currentTime = _draggingKeyframeVM.PixelsPerFrameProvider.PixelsToTimeUnits(mousePos.X + thumbWidthCorrection);

            if (_draggingKeyframeVM.IsInVisibleRange)
            {
                var snapContext = SnaplineManager.GetDragSnapPointsOnDraggingAnimations(mousePos);
                if (snapContext != null)
                {
                    // An offset of 0 leaves the keyframe where it is for this delta. A nonzero
                    // offset is added to the keyframe's current unadjusted frame, converted to
                    // time, and this replaces the raw mouse time.
                    if (snapContext.Value.Offset == 0) // No offset
                        return;

                    currentTime = FrameToTime(_draggingKeyframeVM.KeyframeFrameNoAdjust) + snapContext.Value.Offset;
                }
            }
            else
            {
                // Keyframes outside the visible range get no snapping: existing snaplines are
                // cleared and the raw mouse time is used.
                SnaplineManager.ClearSnaplines();
            }

            _draggingKeyframeVM.Drag(currentTime);
        }
        private long FrameToTime(long frames)
        {
            return TimeHelper.FrameToTimeUnits(frames, ProjectRatesProvider.DurationPerFrame);
        }

        /// <summary>
        /// Cleanup runs on every drag end, even an ignored one. EndDrag is called only when a drag
        /// was tracked without a double-click, and the flag is cleared so the next drag is handled
        /// normally.
        /// </summary>
        protected virtual void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            _parentMedia = null;

            if (!_doubleClickOccurred && _draggingKeyframeVM != null)
            {
                _draggingKeyframeVM?.EndDrag();
                _draggingKeyframeVM = null;
            }

            SnaplineManager?.FinishSnappedDragging();
            _doubleClickOccurred = false;
        }

        #endregion

        #region Mouse Event Handlers
        /// <summary>
        /// Sets the flag that makes the drag handlers skip their work until the next DragCompleted
        /// clears it, and selects the keyframe.
        /// </summary>
        void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _doubleClickOccurred = true;
            KeyframeVM?.SetIsSelected(true, true);
        }

        /// <summary>
        /// Only an unselected keyframe is selected, passing whether the multiple-selection key is
        /// held. Right-clicking an already selected keyframe leaves the current selection
        /// unchanged.
        /// </summary>
        void OnRightClick(object sender, MouseButtonEventArgs e)
        {
            if (KeyframeVM is null)
            {
                return;
            }

            if (!KeyframeVM.IsSelected)
            {                
                KeyframeVM.SetIsSelected(true, KeyboardUtil.IsMultipleSelectionKeyDown());
            }
        }

        #endregion
    }
}
