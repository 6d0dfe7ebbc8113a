/*
 * Turns dragging a caption thumb into frame positions for a caption manager. DragStarted records
 * where the press landed and finds the enclosing timeline media view. Each DragDelta converts the
 * mouse X over that view into a frame and passes it to UpdateDrag. DragCompleted ends the drag and
 * resets per-drag state. An optional snap holds the caption in place until the mouse has moved
 * SnapOffDistance pixels. A double click sets a flag that suppresses the start, update and end
 * calls until the next DragCompleted clears it.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.CustomControls;
using WPFTimeline.ViewModel.CaptionViewModel;

#endregion //Using Directives

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    ///     Moves a caption around and updates its position
    /// </summary>
    public class CaptionMover : Microsoft.Xaml.Behaviors.Behavior<Thumb>
    {
        #region Private Data

        /// <summary>
        /// Horizontal position of the press within the thumb, used as the anchor for the snap-off
        /// distance test.
        /// </summary>
        private double _initialHorizontalOffset;
        /// <summary>
        /// Lets the first DragDelta of each drag copy ShouldSnapOff into _isSnapped; every
        /// DragStarted sets it back to true.
        /// </summary>
        private bool _isFirstDragDelta = true;
        private bool _isSnapped;
        /// <summary>
        /// Looked up once per drag and cleared on completion; while it is null, deltas stop before
        /// reaching the caption manager.
        /// </summary>
        private TimelineMediaViewBase _parentMedia;
        /// <summary>
        /// Stays set from a double click until DragCompleted, so the clicks of a double click do
        /// not move the caption.
        /// </summary>
        private bool _doubleClickOccurred;

        #endregion //Private Data

        #region Properties

        /// <summary>
        ///     PixelsPerFrame Property
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProperty
            = DependencyProperty.Register(nameof(PixelsPerFrame),
                                          typeof(double),
                                          typeof(CaptionMover),
                                          new FrameworkPropertyMetadata(1.0));

        /// <summary>
        ///     ShouldSnapOff Property
        /// </summary>
        public static readonly DependencyProperty ShouldSnapOffProperty
            = DependencyProperty.Register(nameof(ShouldSnapOff),
                                          typeof(bool),
                                          typeof(CaptionMover),
                                          new PropertyMetadata(false));

        public static readonly DependencyProperty CaptionManagerProperty
            = DependencyProperty.Register(nameof(CaptionManager),
                                          typeof(ICaptionManager),
                                          typeof(CaptionMover),
                                          new PropertyMetadata(null));

        /// <summary>
        /// Plain CLR property defaulting to 0; with 0 the strict less-than test below never holds,
        /// so snapping releases on the first delta.
        /// </summary>
        public double SnapOffDistance { get; set; }

        /// <summary>
        ///     PixelsPerFrame Property Wrapper
        /// </summary>
        public double PixelsPerFrame
        {
            get => (double)GetValue(PixelsPerFrameProperty);
            set => SetValue(PixelsPerFrameProperty, value);
        }

        /// <summary>
        ///     ShouldSnapOff Property Wrapper
        /// </summary>
        public bool ShouldSnapOff
        {
            get => (bool)GetValue(ShouldSnapOffProperty);
            set => SetValue(ShouldSnapOffProperty, value);
        }

        public CaptionManager CaptionManager
        {
            get => (CaptionManager)GetValue(CaptionManagerProperty);
            set => SetValue(CaptionManagerProperty, value);
        }

        #endregion //Properties

        #region Event Handlers

        protected override void OnAttached()
        {
            AssociatedObject.DragStarted += OnDragStarted;
            AssociatedObject.DragDelta += OnDragDelta;
            AssociatedObject.DragCompleted += OnDragCompleted;
            AssociatedObject.MouseDoubleClick += OnDoubleClick;
        }

        private CaptionViewModel CaptionVM => AssociatedObject.DataContext as CaptionViewModel;

        protected virtual void OnDragStarted(object sender, DragStartedEventArgs e)
        {
            _isFirstDragDelta = true;
            _initialHorizontalOffset = e.HorizontalOffset;
            _parentMedia = AssociatedObject.FindVisualAncestor<TimelineMediaViewBase>();

            if (_parentMedia is null)
                return;

            if (!_doubleClickOccurred)
                CaptionManager.StartDrag();
        }

        protected virtual void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (CaptionVM is null || _doubleClickOccurred)
                return;

            if (_isFirstDragDelta)
            {
                // Snap state is taken on the first delta rather than in DragStarted, so the
                // ShouldSnapOff value current when movement begins decides it.
                _isSnapped = ShouldSnapOff;
                _isFirstDragDelta = false;
            }

            // While snapped, deltas are ignored until the mouse is SnapOffDistance away from the
            // press: with an anchor at 50 and a distance of 10, X 55 gives 5 and is ignored, while
            // X 62 gives 12 and releases. Once released, _isSnapped stays false for the rest of
            // the drag.
            if (_isSnapped
                && ShouldSnapOff
                && Math.Abs(_initialHorizontalOffset - AssociatedObject.GetRelativeMousePosition().X) < SnapOffDistance)

                return;
            // escape out of snapped position
            _isSnapped = false;

            if (_parentMedia is null)
                return;

            // The frame is the mouse X over the parent media divided by PixelsPerFrame;
            // Convert.ToInt64 rounds half to even, so 251 px at 2.0 gives 125.5 and frame 126.
            // PixelsPerFrame must be non-zero, because an infinite quotient makes the conversion
            // throw.
            var x = _parentMedia.GetRelativeMousePosition().X / PixelsPerFrame;

            CaptionManager.UpdateDrag(CaptionVM, Convert.ToInt64(x));
        }

        protected virtual void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            _parentMedia = null;

            // EndDrag is skipped when a double click happened before or during this drag; the flag
            // is cleared afterwards so the next drag starts normally.
            if (!_doubleClickOccurred)
                CaptionManager.EndDrag();
            
            _doubleClickOccurred = false;
        }

        private void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only records the double click; the three drag handlers read the flag.
            _doubleClickOccurred = true;
        }


        #endregion //Event Handlers
    }
}
