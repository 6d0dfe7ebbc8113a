/*
 * Keeps a ScrollViewer's distance from the bottom constant when its scrollable height changes, and
 * keeps it pinned to the bottom if it was already there.
 */
using System;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFTimeline.AttachedBehaviors
{
    public class BottomOrientedScrollViewerBehavior : Behavior<ScrollViewer>
    {
        ScrollViewer _attachedElement;

        double _lastScrollableHeight;
        double _lastVerticalOffset;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            _lastVerticalOffset = _attachedElement.VerticalOffset;
            _lastScrollableHeight = _attachedElement.ScrollableHeight;
            _attachedElement.ScrollChanged += AttachedElementScrollChanged;
        }

        private void AttachedElementScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (Math.Abs(_lastScrollableHeight - _attachedElement.ScrollableHeight) > 0.0)
            {
                // Uses the values recorded before this change; for example, scrollable 100 at
                // offset 80 is 20 from the bottom, so a new scrollable height of 150 scrolls to
                // 130.
                double amountWeAreScrolledFromBottom = _lastScrollableHeight - _lastVerticalOffset;

                // An offset at or past the old scrollable height counts as being at the bottom.
                if (amountWeAreScrolledFromBottom <= 0.0)
                {
                    _attachedElement.ScrollToVerticalOffset(_attachedElement.ScrollableHeight);
                }
                else
                {
                    double goalHeight = _attachedElement.ScrollableHeight - amountWeAreScrolledFromBottom;
                    _attachedElement.ScrollToVerticalOffset(goalHeight);
                }
            }

            // Recorded after every scroll change, including ones caused by the scroll calls above,
            // so the next comparison starts from the current state.
            _lastVerticalOffset = _attachedElement.VerticalOffset;
            _lastScrollableHeight = _attachedElement.ScrollableHeight;
        }
    }
}
