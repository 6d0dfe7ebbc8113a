/*
 * Turns Thumb drags on a timeline marker into marker moves on its MarkerViewModel, with snapping
 * while the marker is in view. Drag start records a baseline: the mouse X relative to the
 * enclosing Timeline and the marker's global time. It also prepares a marker drag context in the
 * snapline manager and listens to scroll changes of the nearest ScrollViewer. Each delta turns the
 * mouse travel since that baseline into frames and asks the view model to drag. Completion ends
 * the drag, stops listening to scrolling and finishes snapped dragging. A double click sets a flag
 * that makes start and delta skip, and completion skip EndDrag, until the gesture completes.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.DataTypes;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.MarkerViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;

namespace WPFTimeline.AttachedBehaviors
{
    internal class MarkerMover : Behavior<Thumb>
    {
        /// <summary>
        /// Scale for converting between pixels and frames. It defaults to 1.0, so without a binding
        /// one pixel counts as one frame.
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register("PixelsPerFrame", typeof(double), typeof(MarkerMover),
                                        new FrameworkPropertyMetadata(1.0));

        public double PixelsPerFrame
        {
            get { return (double)GetValue(PixelsPerFrameProperty); }
            set { SetValue(PixelsPerFrameProperty, value); }
        }

        protected Thumb _attachedElement;
        private ScrollViewer _parentScrollViewer        = null;
        private Visual       _timelineVisual            = null;

        private SnaplineManager _snaplineManager        = null;
        /// <summary>
        /// Baseline mouse position in Timeline coordinates. Marker movement and scrolling shift it,
        /// so the gap to the current mouse X is always the travel not yet applied.
        /// </summary>
        private Point        _prevMousePosition         = new Point();
        /// <summary>
        /// Marker global time at the moment the baseline was last brought in line with the marker.
        /// </summary>
        private long         _prevMarkerPosition        = 0;
        /// <summary>
        /// Set by a double click and cleared only at the end of DragCompleted. While it is set,
        /// drag start and delta return early.
        /// </summary>
        private bool         _doubleClickOccurred       = false;

        protected override void OnAttached()
        {
            this._attachedElement = this.AssociatedObject;

            this._attachedElement.DragStarted += this.AttachedElementDragStarted;
            this._attachedElement.DragDelta += this.AttachedElementDragDelta;
            this._attachedElement.DragCompleted += this.AttachedElementDragCompleted;
            this._attachedElement.MouseDoubleClick += this.AttachedElementDoubleClick;
            this._attachedElement.MouseRightButtonDown += this.AttachedElementRightButtonDown;
        }

        /// <summary>
        /// Resolved on every access, so a changed DataContext is picked up. It is null when the
        /// DataContext is not a MarkerViewModel.
        /// </summary>
        MarkerViewModel MarkerVM => this._attachedElement.DataContext as MarkerViewModel;

        private Visual TimelineVisual
        {
            get
            {
                if (this._timelineVisual != null)
                {
                    return this._timelineVisual;
                }

                // Cached after the first non-null lookup. A null result is looked up again on the
                // next access.
                this._timelineVisual = this._attachedElement.FindVisualAncestor<Timeline>();
                return this._timelineVisual;
            }
        }

        private SnaplineManager SnaplineManager
        {
            get
            {
                // Cached once found. It stays null, and is searched again, while no Timeline with
                // a TimelineViewModel DataContext is found above the thumb.
                if (this._snaplineManager == null)
                {
                    var timeline = this._attachedElement.FindVisualAncestor<Timeline>();
                    var timelineVM = timeline?.DataContext as TimelineViewModel;
                    this._snaplineManager = timelineVM?.SnaplineManager;
                }
                return this._snaplineManager;
            }
        }

        protected virtual void AttachedElementDragStarted(object sender, DragStartedEventArgs e)
        {
            if (this._doubleClickOccurred)
            {
                return;
            }

            MarkerVM.StartDrag();

            this.SnaplineManager.PrepareDragContext(new SnapDragContext() {DragContextType = SnapDragContextType.DraggingMarker, ObjectId = MarkerVM.MarkerId, InitialTime = MarkerVM.GlobalTime });
            this._prevMousePosition = this.TimelineVisual.GetRelativeMousePosition();
            this._prevMarkerPosition = MarkerVM.GlobalTime;
            // Registered with handledEventsToo set to true, so scroll events already marked
            // handled by other code still adjust the baseline.
            this._parentScrollViewer = base.AssociatedObject.FindVisualAncestor<ScrollViewer>();
            if (this._parentScrollViewer != null)
            {
                this._parentScrollViewer.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(this.ParentScrollChanged), true);
            }
        }

        protected virtual void AttachedElementDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (this.MarkerVM == null || this._doubleClickOccurred)
            {
                return;
            }

            // The previous Drag call may have moved the marker. If so, the baseline moves by the
            // same distance in pixels, so that movement is not applied twice. Example: a 3 frame
            // move at 2 px/frame shifts the baseline 6 px.
            if (this.MarkerVM.GlobalTime != this._prevMarkerPosition)
            {
                this._prevMousePosition.X += (this.MarkerVM.GlobalTime - this._prevMarkerPosition) * this.PixelsPerFrame;
                this._prevMarkerPosition = this.MarkerVM.GlobalTime;
            }

            var curMousePosition = this.TimelineVisual.GetRelativeMousePosition();
            // Mouse travel in whole frames. Example: 7 px at 2 px/frame is 3.5, which Math.Round
            // (banker's rounding) turns into 4; 5 px gives 2.5, which rounds to 2.
            double curMouseDiff = Math.Round((curMousePosition.X - this._prevMousePosition.X) / this.PixelsPerFrame);

            long proposedParamTime = (long)Math.Round(this.MarkerVM.ParametricTimeNoAdjust + curMouseDiff);
            if (this.MarkerVM.IsInVisibleRange)
            {
                // When a snap point is found, its offset replaces the mouse-based proposal. A zero
                // offset means the marker already sits on the snap point, so the delta returns
                // without calling Drag.
                var context = this.SnaplineManager.GetDragSnapPointsAtTime(this.MarkerVM.GlobalTime);
                if (context.HasValue)
                {
                    if (context.Value.Offset == 0)
                    {
                        return;
                    }
                    proposedParamTime = this.MarkerVM.ParametricTimeNoAdjust + context.Value.Offset;
                }
            }
            else
            {
                // A marker outside the visible range gets no snapping, and any snaplines on screen
                // are removed.
                this.SnaplineManager.ClearSnaplines();
            }

            this.MarkerVM.Drag(proposedParamTime);
        }

        protected virtual void AttachedElementDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (this.MarkerVM != null && !this._doubleClickOccurred)
            {
                this.MarkerVM.EndDrag();
            }

            if (this._parentScrollViewer != null)
            {
                // A new delegate instance is enough to remove the handler, because delegates with
                // the same method and target compare equal.
                this._parentScrollViewer.RemoveHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(this.ParentScrollChanged));
            }

            this.SnaplineManager.FinishSnappedDragging();
            // Cleared last, so this completion still skipped EndDrag, but the next gesture starts
            // normally.
            this._doubleClickOccurred = false;
        }

        private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Subtracts the horizontal scroll change from the baseline. Scrolling by +50 px lowers
            // the baseline 50 px, so the next delta sees 50 px more travel.
            this._prevMousePosition.X -= e.HorizontalChange;
        }

        private void AttachedElementDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this._doubleClickOccurred = true;
            // The double-clicked marker becomes the only selected one; other selections are
            // cleared.
            this.MarkerVM.SetIsSelected(selected: true, clearAllOthers: true);
        }

        private void AttachedElementRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.MarkerVM == null)
            {
                return;
            }

            // Right-clicking an unselected marker selects it and keeps other selections only while
            // the multiple-selection key is down. An already selected marker leaves the selection
            // as it is.
            if (!this.MarkerVM.IsSelected)
            {
                this.MarkerVM.SetIsSelected(true, Util.IsMultipleSelectionKeyDown());
            }
        }
    }
}
