/*
 * Lets a user reorder the items of an ItemsControl by dragging with a stylus. A button-down on an
 * item records that item's data and the start point. Later stylus moves do three things: once the
 * pen passes the system's minimum vertical drag distance they show a drag adorner, they keep an
 * insert adorner on the item under the pen, and they page-scroll a parent ScrollViewer near its
 * edges. On button-up the item's old index and the insertion index under the pen go to MoveItems
 * on the control's DataContext. All drag state and adorners are then cleared.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using WPFCommonFiles.ViewModel;

namespace WPFPropertiesPanel.Quiz
{
    public class StylusDragDropBehavior : Behavior<ItemsControl>
    {
        /// <summary>
        /// Data item found under the pen at button-down; button-up only asks for a move when this
        /// is non-null.
        /// </summary>
        object _data;
        bool _isEventDown;
        /// <summary>
        /// Set on the first move past the drag threshold, so the drag adorner is created once per
        /// press.
        /// </summary>
        bool _isDragging;
        Point _dragStartPosition;
        DragAdorner _DragAdorner;
        InsertAdorner _InsertAdorner;

        /// <summary>
        /// True when pt lies in the upper half of the item under it, e.g. Y 10 in a 30-pixel-high
        /// item; false when no item is under the point.
        /// </summary>
        static bool IsPointInTopHalf(ItemsControl itemsControl, Point pt)
        {
            var item = GetItemFromItemsControl(itemsControl, pt)?.Element;
            if (item is null) { return false; }
            Point relativePoint = itemsControl.TranslatePoint(pt, item);
            return relativePoint.Y < ((FrameworkElement)item).ActualHeight / 2;
        }

        private static ElementAndData GetItemFromItemsControl(ItemsControl itemsControl, Point p)
        {
            // Walks up visual parents from the hit-tested element until one is an item container;
            // reaching the ItemsControl itself means the point is over no item.
            for (UIElement? element = itemsControl.InputHitTest(p) as UIElement; element != null; element = VisualTreeHelper.GetParent(element) as UIElement)
            {
                if (Equals(element, itemsControl))
                    return null;
                object item = itemsControl.ItemContainerGenerator.ItemFromContainer(element);
                // ItemFromContainer returns UnsetValue for elements that are not generated
                // containers, so the walk continues past inner template elements.
                if (!Equals(item, DependencyProperty.UnsetValue))
                {
                    return new ElementAndData
                    {
                        Element = element,
                        Data = item
                    };
                }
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

        private void AssociatedObject_PreviewStylusButtonDown(object sender, StylusButtonEventArgs e)
        {
            var sourceElement = AssociatedObject;
            var startPoint = e.GetPosition(sourceElement);
            var elementAndData = GetItemFromItemsControl(sourceElement, startPoint);
            _data = elementAndData?.Data;
            if (_data != null)
            {
                _isEventDown = true;
                _dragStartPosition = startPoint;
            }
        }

        private void AssociatedObject_PreviewStylusButtonUp(object sender, StylusButtonEventArgs e)
        {
            if (_data != null)
            {
                var itemsControl = AssociatedObject;
                var curPosition = e.GetPosition(itemsControl);
                // The source container is found again by hit-testing the saved start point rather
                // than being stored at button-down.
                var oldElement = GetItemFromItemsControl(itemsControl, _dragStartPosition)?.Element;
                var nNewIndex = FindInsertionIndex(itemsControl, curPosition);
                var nOldIndex = itemsControl.ItemContainerGenerator.IndexFromContainer(oldElement);
                (itemsControl.DataContext as DragAndDropBaseVM).MoveItems(nOldIndex, nNewIndex);
            }

            // Reset runs on every release, including presses that never landed on an item, so no
            // adorner is left behind.
            _data = null;
            _isDragging = _isEventDown = false;
            if (_DragAdorner != null)
                _DragAdorner.Destroy();
            _DragAdorner = null;
            if (_InsertAdorner != null)
                _InsertAdorner.Destroy();
            _InsertAdorner = null;
        }

        private void AssociatedObject_PreviewStylusMove(object sender, StylusEventArgs e)
        {
            if (!_isEventDown)
                return;

            var itemsControl = AssociatedObject;
            var curPosition = e.GetPosition(itemsControl);

            // Only vertical movement counts toward starting a drag.
            if (!_isDragging && Math.Abs(curPosition.Y - _dragStartPosition.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                _isDragging = true;

                var layer = AdornerLayer.GetAdornerLayer(itemsControl);
                _DragAdorner = new DragAdorner(_data, itemsControl.ItemTemplate, itemsControl, layer);
            }
            // When the pen has moved onto a different item, the old insert adorner is dropped so
            // the block below builds one for the new item; over empty space the old one is kept.
            if (_InsertAdorner != null)
            {
                var oldElement = GetItemFromItemsControl(itemsControl, curPosition)?.Element;
                if (oldElement != null && _InsertAdorner.AdornedElement != oldElement)
                {
                    _InsertAdorner.Destroy();
                    _InsertAdorner = null;
                }
            }

            if (_InsertAdorner == null)
            {
                var layer = AdornerLayer.GetAdornerLayer(itemsControl);
                var oldElement = GetItemFromItemsControl(itemsControl, curPosition)?.Element;
                if (oldElement != null)
                {
                    _InsertAdorner = new InsertAdorner(true, oldElement, layer);
                }
            }

            var scrollViewer = AssociatedObject.Parent as ScrollViewer;
            if (scrollViewer is not null)
            {
                var p = itemsControl.TranslatePoint(curPosition, scrollViewer);
                // pixels from edge of scrollviewer
                const double nScrolldelta = 25.0;
                // With a 25-pixel zone, Y 10 inside the viewer scrolls up and anything within 25
                // pixels of the bottom scrolls down; points outside the viewer do neither.
                bool bScrollUp = p.Y is >= (double)0 and < nScrolldelta;
                bool bScrollDown = p.Y > scrollViewer.ActualHeight - nScrolldelta && p.Y < scrollViewer.ActualHeight;
                if (bScrollUp || bScrollDown)
                {
                    const int nScrollMillisecondInterval = 50;
                    // do not scroll as fast as we process the motion events
                    var nScrollDelta = (DateTime.Now.Ticks - _ScrollTick) /
                                      TimeSpan.TicksPerMillisecond;
                    // The first move in an edge zone only starts the timer; a later move more than
                    // 50 ms after it pages once and resets the tick, so the next page waits again.
                    if (_ScrollTick == 0)
                        _ScrollTick = DateTime.Now.Ticks;
                    else if (nScrollDelta > nScrollMillisecondInterval)
                    {
                        _ScrollTick = 0;
                        if (scrollViewer is not null &&
                            scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                        {
                            if (bScrollDown)
                                scrollViewer.PageDown();
                            else
                                scrollViewer.PageUp();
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
                // Tells the adorner which half of the item the pen is over, matching how
                // FindInsertionIndex chooses index or index plus one.
                _InsertAdorner.IsTopHalf = IsPointInTopHalf(itemsControl, curPosition);
                _InsertAdorner.InvalidateVisual();
            }
        }

        /// <summary>
        /// Ticks when the scroll wait started, or zero when no wait is in progress.
        /// </summary>
        long _ScrollTick;

        /// <summary>
        /// Over the top half of the item at index 2 this gives 2 and over the bottom half 3; over
        /// no item it gives Items.Count.
        /// </summary>
        private int FindInsertionIndex(ItemsControl itemsControl, Point pt)
        {
            var item = GetItemFromItemsControl(itemsControl, pt)?.Element;
            if (item != null)
            {
                int index = itemsControl.ItemContainerGenerator.IndexFromContainer(item);
                return IsPointInTopHalf(itemsControl, pt) ? index : index + 1;
            }

            return itemsControl.Items.Count;
        }

        /// <summary>
        /// Pairs the container found by hit-testing with the data item it was generated for.
        /// </summary>
        private class ElementAndData
        {
            public UIElement Element { get; set; }
            public object Data { get; set; }
        }
    }
}
