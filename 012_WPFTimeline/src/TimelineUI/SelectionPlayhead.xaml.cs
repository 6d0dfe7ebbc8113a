/*
 * A WPF timeline control that holds a playhead frame and a selection range (start and end frames)
 * and lets the user drag the playhead, either selection marker, or a hit rectangle. Frame values
 * are dependency properties; each change recomputes RightmostSelectionObjectPixelOffset from
 * PixelsPerFrame. A drag runs in order: a DragStarted handler calls DragStarted, which prepares
 * the SnaplineManager, records a mouse baseline and listens for parent scrolling. DragDelta
 * handlers then turn mouse movement or a snap point into a frame via HorizontalOffset, and
 * DragCompleted resets flags, reorders an inverted selection and stops listening. The two snap
 * flags tie selection edges to the playhead, and while both are true the selection collapses onto
 * it.
 */
namespace WPFTimeline.TimelineUI
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using WPFCommonControls.ExtensionMethods;
    using WPFCommonFiles.DataTypes;
    using WPFTimeline.ViewModel.SnaplineViewModel;
    using WPFTimeline.ViewModel.TimelineViewModel;
    using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;

    public partial class SelectionPlayhead
    {
        /// <summary>
        /// Setter is private; set true on the first delta of a playhead, hit-rectangle or marker
        /// drag and cleared in DragCompleted.
        /// </summary>
        public static readonly DependencyProperty IsDraggingProperty =
            DependencyProperty.Register(nameof(IsDragging), typeof(bool), typeof(SelectionPlayhead),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsDraggingSelectionStartProperty =
            DependencyProperty.Register(nameof(IsDraggingSelectionStart), typeof(bool), typeof(SelectionPlayhead),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsDraggingSelectionEndProperty =
            DependencyProperty.Register(nameof(IsDraggingSelectionEnd), typeof(bool), typeof(SelectionPlayhead),
                new PropertyMetadata(false));

        /// <summary>
        /// A change recomputes the rightmost pixel offset, since every frame-to-pixel conversion
        /// scales by this value.
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register(nameof(PixelsPerFrame), typeof(double), typeof(SelectionPlayhead),
                new PropertyMetadata(0d, OnPropertyChanged));

        /// <summary>
        /// The change callback first lets a fully snapped selection follow the playhead, then
        /// recomputes the rightmost offset with the updated frames.
        /// </summary>
        public static readonly DependencyProperty PlayheadFrameProperty =
            DependencyProperty.Register(nameof(PlayheadFrame), typeof(long), typeof(SelectionPlayhead),
                new PropertyMetadata(0L, OnPlayheadFrameChanged));

        /// <summary>
        /// The metadata default does not run the CLR setter's copy logic, so the constructor also
        /// assigns both flags through their setters.
        /// </summary>
        public static readonly DependencyProperty IsPlayheadSnappedToStartProperty =
            DependencyProperty.Register(nameof(IsPlayheadSnappedToStart), typeof(bool), typeof(SelectionPlayhead),
                new PropertyMetadata(true));

        public static readonly DependencyProperty IsPlayheadSnappedToEndProperty =
            DependencyProperty.Register(nameof(IsPlayheadSnappedToEnd), typeof(bool), typeof(SelectionPlayhead),
                new PropertyMetadata(true));

        public static readonly DependencyProperty SelectionStartProperty =
            DependencyProperty.Register(nameof(SelectionStart), typeof(long), typeof(SelectionPlayhead),
                new PropertyMetadata(0L, OnPropertyChanged));

        public static readonly DependencyProperty SelectionEndProperty =
            DependencyProperty.Register(nameof(SelectionEnd), typeof(long), typeof(SelectionPlayhead),
                new PropertyMetadata(0L, OnPropertyChanged));

        /// <summary>
        /// Output value written only by OnPropertyChanged; it is the largest pixel position among
        /// selection start, selection end and playhead.
        /// </summary>
        public static readonly DependencyProperty RightmostSelectionObjectPixelOffsetProperty =
            DependencyProperty.Register(nameof(RightmostSelectionObjectPixelOffset), typeof(double),
                typeof(SelectionPlayhead), new PropertyMetadata(0d));

        /// <summary>
        /// Chooses which selection edge a Shift-click on the hit rectangle moves; MoveUndefined
        /// means none is moved.
        /// </summary>
        private enum RectShiftDragType
        {
            MoveUndefined = -1,
            MoveStart,
            MoveEnd,
            MoveInternalStart,
            MoveInternalEnd
        }

        /// <summary>
        /// Kept so DragCompleted removes the scroll handler from the same viewer it was added to.
        /// </summary>
        private ScrollViewer _parentScrollViewer;
        /// <summary>
        /// Drag modes chosen in PlayheadDragStarted from Shift (ripple) or Control (range) and
        /// cleared in DragCompleted.
        /// </summary>
        private bool _isRippleDragging;
        private bool _isRangeSelectionDragging;
        /// <summary>
        /// Anchor frame of a Control-drag; the playhead's side of this frame decides which
        /// selection edge it drives.
        /// </summary>
        private long _startingDragFrame;
        /// <summary>
        /// Baseline mouse position and frame that HorizontalOffset measures movement from; shifted
        /// on scroll and after each applied step.
        /// </summary>
        private Point _prevMousePosition;
        private double _prevPlayheadPosition;
        /// <summary>
        /// Lazily cached by TimelineVisual.
        /// </summary>
        private Visual _timelineVisual;

        public SelectionPlayhead()
        {
            this.InitializeComponent();

            // Assigning through the setters copies PlayheadFrame into SelectionStart and
            // SelectionEnd, so the control starts with a collapsed selection.
            this.IsPlayheadSnappedToStart = true;
            this.IsPlayheadSnappedToEnd = true;
        }

        private SnaplineManager SnaplineManager
            => this.TimelineVM?.SnaplineManager;

        /// <summary>
        /// The ancestor is cached once found; while none is found the visual tree is searched again
        /// on each access.
        /// </summary>
        private Visual TimelineVisual
            => this._timelineVisual ??= this.FindVisualAncestor<Timeline>();

        public bool IsDragging
        {
            get => (bool) this.GetValue(IsDraggingProperty);
            private set => this.SetValue(IsDraggingProperty, value);
        }

        public bool IsDraggingSelectionStart
        {
            get => (bool) this.GetValue(IsDraggingSelectionStartProperty);
            set => this.SetValue(IsDraggingSelectionStartProperty, value);
        }

        public bool IsDraggingSelectionEnd
        {
            get => (bool) this.GetValue(IsDraggingSelectionEndProperty);
            set => this.SetValue(IsDraggingSelectionEndProperty, value);
        }

        public double PixelsPerFrame
        {
            get => (double) this.GetValue(PixelsPerFrameProperty);
            set => this.SetValue(PixelsPerFrameProperty, value);
        }

        public long PlayheadFrame
        {
            get => (long) this.GetValue(PlayheadFrameProperty);
            set => this.SetValue(PlayheadFrameProperty, value);
        }

        private static void OnPlayheadFrameChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var selectionPlayhead = (SelectionPlayhead) sender;
            selectionPlayhead.UpdateSnappedSelection();
            selectionPlayhead.OnPropertyChanged();
        }

        public long SelectionStart
        {
            get => (long) this.GetValue(SelectionStartProperty);
            set => this.SetValue(SelectionStartProperty, value);
        }

        public long SelectionEnd
        {
            get => (long) this.GetValue(SelectionEndProperty);
            set => this.SetValue(SelectionEndProperty, value);
        }

        /// <summary>
        /// Setting true copies the playhead frame into SelectionStart; setting false leaves the
        /// selection as it is. XAML and bindings that set the property directly skip this setter
        /// logic.
        /// </summary>
        public bool IsPlayheadSnappedToStart
        {
            get => (bool) this.GetValue(IsPlayheadSnappedToStartProperty);
            set
            {
                this.SetValue(IsPlayheadSnappedToStartProperty, value);
                if (this.IsPlayheadSnappedToStart)
                {
                    this.SelectionStart = this.PlayheadFrame;
                }
            }
        }

        public bool IsPlayheadSnappedToEnd
        {
            get => (bool) this.GetValue(IsPlayheadSnappedToEndProperty);
            set
            {
                this.SetValue(IsPlayheadSnappedToEndProperty, value);
                if (this.IsPlayheadSnappedToEnd)
                {
                    this.SelectionEnd = this.PlayheadFrame;
                }
            }
        }

        public double RightmostSelectionObjectPixelOffset
        {
            get => (double) this.GetValue(RightmostSelectionObjectPixelOffsetProperty);
            set => this.SetValue(RightmostSelectionObjectPixelOffsetProperty, value);
        }

        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((SelectionPlayhead) sender).OnPropertyChanged();
        }

        /// <summary>
        /// Example: PixelsPerFrame 2, start 10, end 40, playhead 25 gives offsets 20, 80 and 50, so
        /// the rightmost edge is 80.
        /// </summary>
        private void OnPropertyChanged()
        {
            // The position of the rightmost selection object is the maximum pixel offset of the selection handles.
            double selectionStartOffset = this.SelectionStart * this.PixelsPerFrame;
            double selectionEndOffset = this.SelectionEnd * this.PixelsPerFrame;
            double playheadOffset = this.PlayheadFrame * this.PixelsPerFrame;
            double rightmostEdge = Math.Max(Math.Max(selectionStartOffset, selectionEndOffset), playheadOffset);

            // Changes under a tenth of a pixel are ignored, so the output property is not
            // rewritten for negligible differences.
            if (Math.Abs(this.RightmostSelectionObjectPixelOffset - rightmostEdge) < 0.1)
            {
                return;
            }

            this.RightmostSelectionObjectPixelOffset = rightmostEdge;
        }

        /// <summary>
        /// If either edge is detached, both are detached so the playhead moves alone. If both are
        /// attached they stay attached, and the PlayheadFrame callback drags the collapsed
        /// selection along.
        /// </summary>
        private void DragPlayheadTo(int frame)
        {
            if (!this.IsPlayheadSnappedToStart || !this.IsPlayheadSnappedToEnd)
            {
                this.IsPlayheadSnappedToStart = this.IsPlayheadSnappedToEnd = false;
            }

            this.PlayheadFrame = frame;
        }

        /// <summary>
        /// Swaps an inverted range so start is not after end, for example start 50 and end 20
        /// become 20 and 50. The snap flags are swapped too, so the playhead stays attached to the
        /// same frame value.
        /// </summary>
        private void FlipSelectionIfNeeded()
        {
            if (this.SelectionStart <= this.SelectionEnd)
            {
                return;
            }

            var previousEnd = this.SelectionEnd;
            var previousStart = this.SelectionStart;

            var wasSnappedToEnd = this.IsPlayheadSnappedToEnd;
            this.IsPlayheadSnappedToEnd = this.IsPlayheadSnappedToStart;
            this.IsPlayheadSnappedToStart = wasSnappedToEnd;

            // Frames are assigned after the flags because a flag set to true copies PlayheadFrame
            // into that edge; these assignments override that copy.
            this.SelectionEnd = previousStart;
            this.SelectionStart = previousEnd;
        }

        /// <summary>
        /// Only a fully snapped selection collapses onto the playhead; with either flag false,
        /// moving the playhead leaves the range untouched.
        /// </summary>
        private void UpdateSnappedSelection()
        {
            if (this.IsPlayheadSnappedToStart && this.IsPlayheadSnappedToEnd)
            {
                this.SelectionStart = this.PlayheadFrame;
                this.SelectionEnd = this.PlayheadFrame;
            }
        }

        /// <summary>
        /// Not cached, so the visual tree is searched on every access.
        /// </summary>
        private TimelineViewModel TimelineVM
            => this.FindVisualAncestor<Timeline>()?.DataContext as TimelineViewModel;

        /// <summary>
        /// Computes the horizontal offset of the thumb from the mouse position.
        /// </summary>
        /// <param name="time">The current value to offset from.</param>
        /// <param name="draggingPlayhead">Indicates if we are dragging the playhead as opposed to one of the selection markers.</param>
        /// <returns>The offset in frames.</returns>
        /// <remarks>
        /// This method accounts for any auto-scrolling of the timeline while dragging the playhead.
        /// </remarks>
        private double HorizontalOffset(double time, bool draggingPlayhead)
        {
            // When the dragged value moved since the last call, the baseline X moves by the same
            // number of pixels, so each call measures only new movement. Example: PixelsPerFrame
            // 4, frame 10 to 12 moves baseline 100 to 108.
            if (time != this._prevPlayheadPosition)
            {
                this._prevMousePosition.X += (time - this._prevPlayheadPosition) * this.PixelsPerFrame;
                this._prevPlayheadPosition = time;
            }

            var point = this.TimelineVisual.GetRelativeMousePosition();
            // Continuing the example, mouse X 112 gives (112 - 108) / 4 = 1 frame; Convert.ToInt64
            // rounds to the nearest integer, with ties going to the even value.
            long offset = Convert.ToInt64((point.X - this._prevMousePosition.X) / this.PixelsPerFrame);

            var snapContext = draggingPlayhead
                ? this.SnaplineManager.GetDragSnapPointsForPlayheadAtTime((long)time)
                : this.SnaplineManager.GetDragSnapPointsAtTime((long)time);

            // A snap point from the SnaplineManager replaces the mouse-derived offset entirely
            // instead of adding to it.
            if (snapContext != null)
            {
                offset = snapContext.Value.Offset;
            }

            return offset;
        }

        private void PartHitRectDragStarted(object sender, DragStartedEventArgs e)
        {
            // Snapshots are taken before the playhead jumps, because moving a fully snapped
            // playhead rewrites both selection edges.
            var prevPlayheadFrame = this.PlayheadFrame;
            var prevSelectionStart = this.SelectionStart;
            var prevSelectionEnd = this.SelectionEnd;
            // The click position on the rectangle becomes a frame, clamped at 0; for example x 101
            // at 4 pixels per frame rounds 25.25 to 25.
            int frame = (int) Math.Max(0, Math.Round(e.HorizontalOffset / this.PixelsPerFrame));
            // Snapping is prepared from the playhead frame before the jump; the baseline is then
            // reset after the jump so deltas measure from the clicked frame.
            this.DragStarted(SnapDragContextType.Playhead, this.PlayheadFrame);

            this.DragPlayheadTo(frame);

            this._prevMousePosition = this.TimelineVisual.GetRelativeMousePosition();
            this._prevPlayheadPosition = this.PlayheadFrame;

            // Without Shift the click only moves the playhead.
            if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                return;
            }

            var moveType = RectShiftDragType.MoveUndefined;
            // A click strictly inside the range moves the nearer edge: start 10, end 30, frame 14
            // gives 4 < 16, so the start moves. A tie such as frame 20 moves the end.
            if (frame > this.SelectionStart && frame < this.SelectionEnd)
            {
                var deltaFromStart = frame - this.SelectionStart;
                var deltaFromEnd = this.SelectionEnd - frame;
                moveType = deltaFromStart < deltaFromEnd
                    ? RectShiftDragType.MoveInternalStart
                    : RectShiftDragType.MoveInternalEnd;
            }
            else if (frame > prevPlayheadFrame)
            {
                moveType = RectShiftDragType.MoveEnd;
            }
            else if (frame < prevPlayheadFrame)
            {
                moveType = RectShiftDragType.MoveStart;
            }

            switch (moveType)
            {
                // The start flag setter copies the new playhead frame into SelectionStart, and the
                // end edge is restored from the snapshot. The range can become inverted, for
                // example clicking 35 left of a playhead at 40 with selection 10 to 30, which
                // DragCompleted then reorders.
                case RectShiftDragType.MoveStart:
                    this.IsPlayheadSnappedToStart = true;
                    this.IsPlayheadSnappedToEnd = false;
                    this.SelectionEnd = prevSelectionEnd;
                    this.SelectionStart = frame;
                    break;
                case RectShiftDragType.MoveEnd:
                    this.IsPlayheadSnappedToStart = false;
                    this.IsPlayheadSnappedToEnd = true;
                    this.SelectionStart = prevSelectionStart;
                    this.SelectionEnd = frame;
                    break;
                // Here frames are set before the flags; the flag setter's copy of PlayheadFrame
                // equals frame, so the result matches the outer cases.
                case RectShiftDragType.MoveInternalStart:
                    this.SelectionStart = frame;
                    this.SelectionEnd = prevSelectionEnd;
                    this.IsPlayheadSnappedToStart = true;
                    this.IsPlayheadSnappedToEnd = false;
                    break;
                case RectShiftDragType.MoveInternalEnd:
                    this.SelectionStart = prevSelectionStart;
                    this.SelectionEnd = frame;
                    this.IsPlayheadSnappedToStart = false;
                    this.IsPlayheadSnappedToEnd = true;
                    break;
            }
        }

        private void PartHitDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (!this.IsDragging)
            {
                this.IsDragging = true;
            }

            // Each delta moves the playhead by the measured or snapped frame offset, never below
            // frame 0.
            this.DragPlayheadTo(
                (int) Math.Max(0, this.PlayheadFrame + this.HorizontalOffset(this.PlayheadFrame, true)));
        }

        private void PlayheadThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            this.DragPlayheadTo(
                (int) Math.Max(0, this.PlayheadFrame + this.HorizontalOffset(this.PlayheadFrame, true)));

            if (!this.IsDragging)
            {
                this.IsDragging = true;
            }

            // A ripple drag forwards every step to the view model after the playhead has moved.
            if (this._isRippleDragging)
            {
                if (this.TimelineVM != null)
                {
                    this.TimelineVM.PlayheadRippleDragDelta();
                }
            }
            else if (this._isRangeSelectionDragging)
            {
                // The anchor and the playhead become the two edges in order, and the edge on the
                // playhead's side is detached. When the playhead sits on the anchor the selection
                // keeps its last values.
                if (this.PlayheadFrame < this._startingDragFrame)
                {
                    this.IsPlayheadSnappedToEnd = false;
                    this.SelectionStart = this.PlayheadFrame;
                    this.SelectionEnd = this._startingDragFrame;
                }
                else if (this.PlayheadFrame > this._startingDragFrame)
                {
                    this.IsPlayheadSnappedToStart = false;
                    this.SelectionStart = this._startingDragFrame;
                    this.SelectionEnd = this.PlayheadFrame;
                }
            }
        }

        private void SelectionStartThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (!this.IsDragging)
            {
                this.IsDragging = true;
            }

            // The new frame is measured from the marker's own value and clamped at 0.
            int frame = (int) Math.Max(0, this.SelectionStart + this.HorizontalOffset(this.SelectionStart, false));
            // The playhead follows an attached start marker. The end is released first so the
            // PlayheadFrame callback cannot collapse the selection onto the moved playhead.
            if (this.IsPlayheadSnappedToStart)
            {
                this.IsPlayheadSnappedToEnd = false;
                this.PlayheadFrame = frame;
            }

            this.SelectionStart = frame;
        }

        private void SelectionEndThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (!this.IsDragging)
            {
                this.IsDragging = true;
            }

            // Mirrors the start marker: the playhead follows an attached end marker, with the
            // start released before the playhead moves.
            int frame = (int) Math.Max(0, this.SelectionEnd + this.HorizontalOffset(this.SelectionEnd, false));
            if (this.IsPlayheadSnappedToEnd)
            {
                this.IsPlayheadSnappedToStart = false;
                this.PlayheadFrame = frame;
            }

            this.SelectionEnd = frame;
        }

        private void PartHitRectMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The chained assignment sets the end flag, then the start flag, and each setter
            // copies the playhead frame, collapsing the selection onto it.
            this.IsPlayheadSnappedToStart = this.IsPlayheadSnappedToEnd = true;
        }

        private void SelectionStartThumbMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The playhead, end and both flags all take the start frame, so the selection
            // collapses onto the start marker.
            this.PlayheadFrame = this.SelectionStart;
            this.SelectionEnd = this.SelectionStart;
            this.IsPlayheadSnappedToStart = this.IsPlayheadSnappedToEnd = true;
        }

        private void SelectionEndThumbMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.PlayheadFrame = this.SelectionEnd;
            this.SelectionStart = this.SelectionEnd;
            this.IsPlayheadSnappedToStart = this.IsPlayheadSnappedToEnd = true;
        }

        private void PlayheadThumbMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.SelectionStart = this.PlayheadFrame;
            this.SelectionEnd = this.PlayheadFrame;
            this.IsPlayheadSnappedToStart = this.IsPlayheadSnappedToEnd = true;
        }

        private void SelectionStartDragStarted(object sender, DragStartedEventArgs e)
        {
            // The flag is exposed for styling or binding and cleared in DragCompleted; snapping is
            // prepared from the marker's current frame.
            if (!this.IsDraggingSelectionStart)
            {
                this.IsDraggingSelectionStart = true;
            }

            this.DragStarted(SnapDragContextType.SelectionStart, this.SelectionStart);
        }

        private void SelectionEndDragStarted(object sender, DragStartedEventArgs e)
        {
            if (!this.IsDraggingSelectionEnd)
            {
                this.IsDraggingSelectionEnd = true;
            }

            this.DragStarted(SnapDragContextType.SelectionEnd, this.SelectionEnd);
        }

        private void PlayheadDragStarted(object sender, DragStartedEventArgs e)
        {
            var snapType = SnapDragContextType.Playhead;

            // Shift is checked first, so holding Shift and Control gives a ripple drag. Both modes
            // collapse the selection onto the playhead before dragging.
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                this._isRippleDragging = true;
                this.CollapsePlayhead();
                this.TimelineVM?.PlayheadRippleDragStart();
            }
            else if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                this._isRangeSelectionDragging = true;
                this.CollapsePlayhead();
                this._startingDragFrame = this.PlayheadFrame;
                // A range drag asks for the selection-range snap context instead of the playhead
                // one.
                snapType = SnapDragContextType.SelectionRangeStart;
            }

            this.DragStarted(snapType, this.PlayheadFrame);
        }

        private void CollapsePlayhead()
        {
            this.SelectionStart = this.PlayheadFrame;
            this.SelectionEnd = this.PlayheadFrame;
            this.IsPlayheadSnappedToStart = this.IsPlayheadSnappedToEnd = true;
        }

        private void DragStarted(SnapDragContextType type, double frame)
        {
            var context = new SnapDragContext
            {
                DragContextType = type,
                InitialTime = (long) frame
            };

            this.SnaplineManager.PrepareDragContext(context);

            // The baseline must be recorded here so the first HorizontalOffset call measures from
            // where the drag began.
            this._prevMousePosition = this.TimelineVisual.GetRelativeMousePosition();
            this._prevPlayheadPosition = frame;

            this._parentScrollViewer = this.FindVisualAncestor<ScrollViewer>();
            // handledEventsToo is true so scroll changes that another element marks handled still
            // adjust the baseline.
            this._parentScrollViewer?.AddHandler(ScrollViewer.ScrollChangedEvent,
                new ScrollChangedEventHandler(this.ParentScrollChanged), true);
        }

        private void DragCompleted(object sender, DragCompletedEventArgs e)
        {
            this.IsDragging = false;
            this.IsDraggingSelectionStart = false;
            this.IsDraggingSelectionEnd = false;
            this._isRangeSelectionDragging = false;
            // Reordering runs before the equality checks below, so re-attaching compares against
            // the final ordered edges.
            this.FlipSelectionIfNeeded();

            this.SnaplineManager.FinishSnappedDragging();

            if (this._isRippleDragging)
            {
                this._isRippleDragging = false;
                this.TimelineVM?.PlayheadRippleDragEnd();
            }

            // An edge that ends on the playhead frame is re-attached; the setter's copy writes the
            // same value, so frames do not change.
            if (this.SelectionStart == this.PlayheadFrame)
            {
                this.IsPlayheadSnappedToStart = true;
            }

            if (this.PlayheadFrame == this.SelectionEnd)
            {
                this.IsPlayheadSnappedToEnd = true;
            }

            // A new delegate for the same method and target removes the handler added in
            // DragStarted, because delegates compare by method and target.
            this._parentScrollViewer?.RemoveHandler(ScrollViewer.ScrollChangedEvent,
                new ScrollChangedEventHandler(this.ParentScrollChanged));
        }

        private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Scrolling right by 40 pixels moves a baseline of 200 to 160, so with the mouse still
            // at 200 HorizontalOffset counts 40 pixels of movement.
            this._prevMousePosition.X -= e.HorizontalChange;
        }
    }
}
