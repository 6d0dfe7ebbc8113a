/*
 * Lets a stylus reorder the items of an ItemsControl by dragging them. A press over an item stores
 * that item and the press point. Moving on shows an InsertAdorner on the item under the pen,
 * marking its top or bottom half, and past the system vertical drag distance a DragAdorner also
 * follows the pen. Near the top or bottom edge of a parent ScrollViewer the view pages. On
 * release, the start and release points become item indexes passed to the DragAndDropBaseVM in the
 * DataContext, then all drag state and adorners are cleared.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interactivity;
using System.Windows.Media;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.CustomControls;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class StylusDragDropBehavior :
        Behavior<ItemsControl>
    {
        /// <summary>
        /// Item under the pen at press time; null means the press missed every item, and release
        /// then skips MoveItems.
        /// </summary>
        private object _data;
        /// <summary>
        /// Set only when a press lands on an item; every move handler run returns early without it.
        /// </summary>
        bool _isEventDown;
        /// <summary>
        /// Becomes true once vertical travel exceeds SystemParameters.MinimumVerticalDragDistance,
        /// so the drag adorner is created only once per press.
        /// </summary>
        bool _isDragging;
        Point _dragStartPosition;
        DragAdorner _DragAdorner;
        InsertAdorner _InsertAdorner;

        /// <summary>
        /// Ticks of the first move inside a scroll band, or 0 when no wait is running.
        /// </summary>
        long _ScrollTick;

        class ElementAndData
        {
            public UIElement Element { get; set; }
            public object Data { get; set; }
        }

        /// <summary>
        /// Example: for an item 40 pixels high, a point 15 pixels below its top is in the top half
        /// and one 25 pixels below is not; a point over no item gives false.
        /// </summary>
        private static bool IsPointInTopHalf(ItemsControl itemsControl, Point pt)
        {
            var targetElement = GetItemFromItemsControl(itemsControl, pt)?.Element;
            
            if (targetElement == null)
            {
                return false;
            }

            var translatedPoint = itemsControl.TranslatePoint(pt, targetElement);
            var targetElementAsFrameworkElement = targetElement as FrameworkElement;
            return translatedPoint.Y < targetElementAsFrameworkElement.ActualHeight / 2;
        }

        /// <summary>
        /// Hit-tests the point and walks up the visual tree until an element is a generated
        /// container, returning it with its item; reaching the ItemsControl itself or the tree root
        /// gives null.
        /// </summary>
        private static ElementAndData GetItemFromItemsControl(ItemsControl itemsControl, Point p)
        {
            UIElement element = itemsControl.InputHitTest(p) as UIElement;

            while (element != null)
            {
                if (element == itemsControl)
                {
                    return null;
                }

                var item = itemsControl.ItemContainerGenerator.ItemFromContainer(element);

                // ItemFromContainer yields UnsetValue for elements that are not containers, such
                // as parts inside an item template.
                if (item != DependencyProperty.UnsetValue)
                {
                    return new ElementAndData { Element = element, Data = item };
                }

                element = VisualTreeHelper.GetParent(element) as UIElement;
            }

            return null;
        }

        protected override void OnAttached()
        {
            AssociatedObject.PreviewStylusButtonDown += AssociatedObject_PreviewStylusButtonDown;
            AssociatedObject.PreviewStylusButtonUp += AssociatedObject_PreviewStylusButtonUp;
            AssociatedObject.PreviewStylusMove += AssociatedObject_PreviewStylusMove;

            base.OnAttached();
        }

        private void AssociatedObject_PreviewStylusButtonDown(object sender, System.Windows.Input.StylusButtonEventArgs e)
        {
            var itemsControl = AssociatedObject;
            var pt = e.GetPosition(itemsControl);
            var targetData = GetItemFromItemsControl(itemsControl, pt);
            // Assigned even when null, so a press over empty space drops any item kept from
            // before.
            _data = targetData?.Data;

            if (_data != null)
            {
                _isEventDown = true;
                _dragStartPosition = pt;
            }
        }

        private void AssociatedObject_PreviewStylusButtonUp(object sender, System.Windows.Input.StylusButtonEventArgs e)
        {
            if (_data != null)
            {
                var itemsControl = AssociatedObject;

                // find the dragged item
                var pt = _dragStartPosition;
                // The dragged container is found again by hit-testing the stored press point
                // rather than being kept from the press.
                var targetElement = GetItemFromItemsControl(itemsControl, pt)?.Element;

                // calculate insertion index
                var insertIndex = FindInsertionIndex(itemsControl, e.GetPosition(itemsControl));
                var currentIndex = itemsControl.ItemContainerGenerator.IndexFromContainer(targetElement);

                // notify the shared (MV)VM that dragging has finished
                var vm = itemsControl.DataContext as DragAndDropBaseVM;
                // Runs for any release after a press on an item, even if the drag threshold was
                // never passed; the DataContext must be a DragAndDropBaseVM here.
                vm.MoveItems(currentIndex, insertIndex);
            }

            // Reset on every release so the next press starts clean; each adorner is destroyed
            // before its reference is dropped.
            _data = null;
            _isDragging = _isEventDown = false;

            if (_DragAdorner != null)
            {
                _DragAdorner.Destroy();
            }

            _DragAdorner = null;

            if (_InsertAdorner != null)
            {
                _InsertAdorner.Destroy();
            }

            _InsertAdorner = null;
        }

        private void AssociatedObject_PreviewStylusMove(object sender, System.Windows.Input.StylusEventArgs e)
        {
            if (!_isEventDown)
            {
                return;
            }

            var itemsControl = AssociatedObject;
            var pt = e.GetPosition(itemsControl);
                       
            ScrollViewer scrollView;

            if (!_isDragging && Math.Abs(pt.Y - _dragStartPosition.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                _isDragging = true;

                var layer = AdornerLayer.GetAdornerLayer(itemsControl);
                _DragAdorner = new DragAdorner(_data, itemsControl.ItemTemplate, itemsControl, layer);
            }

            // The insert marker is replaced only when the pen is over a different item; over no
            // item the existing marker stays.
            if (_InsertAdorner != null)
            {
                var targetElement = GetItemFromItemsControl(itemsControl, pt)?.Element;

                if (targetElement != null && _InsertAdorner.AdornedElement != targetElement)
                {
                    _InsertAdorner.Destroy();
                    _InsertAdorner = null;
                }
            }

            // Created on the first move after a press, whether or not _isDragging is set yet.
            if (_InsertAdorner == null)
            {
                var layer = AdornerLayer.GetAdornerLayer(itemsControl);
                var targetElement = GetItemFromItemsControl(itemsControl, pt)?.Element;

                if (targetElement != null)
                {
                    _InsertAdorner = new InsertAdorner(true, targetElement, layer);
                }
            }

            scrollView = itemsControl.Parent as ScrollViewer;

            if (scrollView != null)
            {
                // if we're near the top or bottom of the scroll
                // viewer, scroll by one row automatically

                // get the position relative to the scroll viewer
                var pointInScrollView = itemsControl.TranslatePoint(pt, scrollView);

                // Each band is 25 pixels deep and inside the viewer: in a 300-pixel viewer, Y 10
                // is in the top band and Y 280 in the bottom band.
                bool isMouseOnTopBound = pointInScrollView.Y >= 0 && pointInScrollView.Y < 25;
                bool isMouseOnBottomBound = pointInScrollView.Y > scrollView.ActualHeight - 25 && pointInScrollView.Y < scrollView.ActualHeight;

                if (isMouseOnTopBound || isMouseOnBottomBound)
                {
                    // don't do it too often
                    var dt = (int)(DateTime.Now.Ticks - _ScrollTick) / TimeSpan.TicksPerMillisecond;

                    // The first move in a band only starts the wait; a later move more than 50 ms
                    // on pages once and clears the tick, so the next page needs a new wait.
                    if (_ScrollTick == 0)
                    {
                        _ScrollTick = DateTime.Now.Ticks;
                    }
                    else if (dt > 50)
                    {
                        // check if we can scroll in the specified direction 
                        // (no need to check when using the X direction since WrappingItemsPanel only scrolls vertically)
                        _ScrollTick = 0;

                        if (scrollView != null && scrollView.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                        {
                            if (isMouseOnBottomBound)
                            {
                                scrollView.PageDown();
                            }
                            else
                            {
                                scrollView.PageUp();
                            }
                        }
                    }
                }
            }

            if (_DragAdorner != null)
            {
                _DragAdorner.UpdatePosition(e.GetPosition(AssociatedObject).X, e.GetPosition(AssociatedObject).Y);
            }

            if (_InsertAdorner != null)
            {
                // Recomputed on every move so the marker flips edge as the pen crosses the item's
                // middle.
                _InsertAdorner.IsTopHalf = IsPointInTopHalf(itemsControl, pt);
                _InsertAdorner.InvalidateVisual();
            }
        }

        /// <summary>
        /// Example: with 5 items, release over the lower half of index 2 gives 3, over its upper
        /// half gives 2, and over no item gives 5, which appends.
        /// </summary>
        private int FindInsertionIndex(ItemsControl itemsControl, Point pt)
        {
            var targetElement = GetItemFromItemsControl(itemsControl, pt)?.Element;
            if (targetElement != null)
            {
                var index = itemsControl.ItemContainerGenerator.IndexFromContainer(targetElement);

                if (IsPointInTopHalf(itemsControl, pt))
                    return index;

                return index + 1;
            }

            return itemsControl.Items.Count;
        }
    }
}
