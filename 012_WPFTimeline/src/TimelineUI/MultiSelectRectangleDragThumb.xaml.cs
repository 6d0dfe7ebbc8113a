/*
 * Drives the rubber-band multi-select rectangle on the timeline by moving a shared
 * MultiSelectRectangleManager through a drag. Drag start finds the enclosing Timeline's
 * TimelineViewModel and its manager, anchors the rectangle at the press point in the scroll viewer
 * content's coordinates and opens it. Each drag delta rebuilds the rectangle from that anchor, so
 * it can grow in any direction. Drag completion closes and zeroes the rectangle, clears the anchor
 * and then calls ApplySelection. Delta and completion return early when start never stored a
 * manager.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFCommonControls;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for MultiSelectRectangleDragThumb.xaml
    /// </summary>
    public partial class MultiSelectRectangleDragThumb : Thumb
    {
        /// <summary>
        /// Assigned in the drag-start handler and read by the delta and completion handlers.
        /// </summary>
        private ViewModel.MultiSelectRectangleManager _multiSelectRectangleManager;
        /// <summary>
        /// Anchor of the rectangle in the scroll viewer content's coordinates, kept so every delta
        /// is measured from the same corner.
        /// </summary>
        private Point _rectLocation;

        public MultiSelectRectangleDragThumb()
        {
            InitializeComponent();

            DragStarted += MultiSelectRectangleDragThumbDragStarted;
            DragDelta += MultiSelectRectangleDragThumbDragDelta;
            DragCompleted += MultiSelectRectangleDragThumbDragCompleted;
        }

        private void MultiSelectRectangleDragThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            var timeline = this.FindVisualAncestor<Timeline>();

            // When the Timeline is bound to something other than a TimelineViewModel, the drag
            // starts without opening a rectangle.
            if (timeline.DataContext is not TimelineViewModel vm)
            {
                return;
            }

            _multiSelectRectangleManager = vm.MultiSelectRectangleManager;

            if (_multiSelectRectangleManager == null)
            {
                return;
            }

            var scrollViewer = this.FindVisualAncestor<ScrollViewer>();

            if (scrollViewer == null)
            {
                return;
            }

            var scrollViewerContent = scrollViewer.Content as FrameworkElement;

            // The press point is given relative to this thumb, so it is translated into the
            // scrolled content's space, where the rectangle's Left and Top live.
            _rectLocation = TranslatePoint(new Point(e.HorizontalOffset, e.VerticalOffset), scrollViewerContent);
            _multiSelectRectangleManager.Left = _rectLocation.X;
            _multiSelectRectangleManager.Top = _rectLocation.Y;
            _multiSelectRectangleManager.IsOpen = true;
        }

        private void MultiSelectRectangleDragThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_multiSelectRectangleManager == null)
            {
                return;
            }

            //Set horizontal values of rect based on drag direction and incremental change.
            if (e.HorizontalChange < 0)
            {
                // A leftward drag moves the left edge instead of giving a negative width; for
                // example, anchor X 100 and change -30 give Left 70 and Width 30.
                _multiSelectRectangleManager.Left = _rectLocation.X + e.HorizontalChange;
                _multiSelectRectangleManager.Width = -e.HorizontalChange;
            }
            else
            {
                _multiSelectRectangleManager.Left = _rectLocation.X;
                _multiSelectRectangleManager.Width = e.HorizontalChange;
            }

            //Set vertical values of rect based on drag direction and incremental change.
            if (e.VerticalChange < 0)
            {
                // The vertical case mirrors the horizontal one; for example, anchor Y 50 and
                // change -20 give Top 30 and Height 20.
                _multiSelectRectangleManager.Top = _rectLocation.Y + e.VerticalChange;
                _multiSelectRectangleManager.Height = -e.VerticalChange;
            }
            else
            {
                _multiSelectRectangleManager.Top = _rectLocation.Y;
                _multiSelectRectangleManager.Height = e.VerticalChange;
            }
        }

        private void MultiSelectRectangleDragThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (_multiSelectRectangleManager == null)
            {
                return;
            }

            _multiSelectRectangleManager.IsOpen = false;
            _multiSelectRectangleManager.Left = 0.0;
            _multiSelectRectangleManager.Top = 0.0;
            _multiSelectRectangleManager.Width = 0.0;
            _multiSelectRectangleManager.Height = 0.0;
            _rectLocation = new Point();

            // This call comes after the rectangle is closed and zeroed and the anchor is cleared.
            _multiSelectRectangleManager.ApplySelection();
        }
    }
}
