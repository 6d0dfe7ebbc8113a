using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// Tracks a parameter of the ScrollViewer attached object and let's the 
    /// user read the appropiate information if needed.
    /// 
    /// The HorizontalScrollBarWidth and VerticalScrollBarHeight what is supposed to make
    /// these information available to user. The otther information is available
    /// automatically because it's a depedency property of the ScrollViewer so we don't need
    /// to track it here to let the user read it.
    /// 
    /// NOTE: The structure of the code is not super clean but if the things that this is supposed
    /// to do are implemented correctly everything should be good.
    /// </summary>
    public class ScrollViewerInfoReporter : Behavior<ScrollViewer>
    {
        /// <summary>
        /// Cached AssociatedObject; LayoutUpdated is never unsubscribed.
        /// </summary>
        private ScrollViewer _attachedScrollViewer;

        protected override void OnAttached()
        {
            _attachedScrollViewer = AssociatedObject;
            _attachedScrollViewer.LayoutUpdated += AttachedScrollViewerLayoutPropertyUpdated;
        }

        /// <summary>
        /// Runs after every layout pass, so the scroll bar sizes and extent track any resize or
        /// content change.
        /// </summary>
        private void AttachedScrollViewerLayoutPropertyUpdated(object sender, EventArgs e)
        {
            // The chrome size is actual size minus viewport. For example, an ActualWidth of 500
            // and a ViewportWidth of 483 give 17, and the value is 0 when nothing takes space from
            // the viewport.
            var newHorizontalScrollBarWidth = _attachedScrollViewer.ActualWidth - _attachedScrollViewer.ViewportWidth;
            var newVerticalScrollBarHeight = _attachedScrollViewer.ActualHeight - _attachedScrollViewer.ViewportHeight;
            var newExtentWidth = _attachedScrollViewer.ExtentWidth;

            // Writes only on change to avoid raising property-changed, and so a layout pass, on
            // every LayoutUpdated.
            if (HorizontalScrollBarWidth != newHorizontalScrollBarWidth)
            {
                HorizontalScrollBarWidth = _attachedScrollViewer.ActualWidth - _attachedScrollViewer.ViewportWidth;
            }
            if (VerticalScrollBarHeight != newVerticalScrollBarHeight)
            {
                VerticalScrollBarHeight = _attachedScrollViewer.ActualHeight - _attachedScrollViewer.ViewportHeight;
            }
            if (ExtentWidth != newExtentWidth)
            {
                ExtentWidth = _attachedScrollViewer.ExtentWidth;
            }
        }

        /// <summary>
        /// Defaults to 0.0 until the first layout pass has run.
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollBarWidthProperty = DependencyProperty.Register(
            "HorizontalScrollBarWidth", typeof(double), typeof(ScrollViewerInfoReporter), new PropertyMetadata(0.0));

        public static readonly DependencyProperty VerticalScrollBarHeightProperty = DependencyProperty.Register(
           "VerticalScrollBarHeight", typeof(double), typeof(ScrollViewerInfoReporter), new PropertyMetadata(0.0));
        
        public static readonly DependencyProperty ExtentWidthProperty = DependencyProperty.Register(
           "ExtentWidth", typeof(double), typeof(ScrollViewerInfoReporter), new PropertyMetadata(0.0));

        public double HorizontalScrollBarWidth
        {
            get { return (double)GetValue(HorizontalScrollBarWidthProperty); }
            set { SetValue(HorizontalScrollBarWidthProperty, value); }
        }

        public double VerticalScrollBarHeight
        {
            get { return (double)GetValue(VerticalScrollBarHeightProperty); }
            set { SetValue(VerticalScrollBarHeightProperty, value); }
        }

        public double ExtentWidth
        {
            get { return (double)GetValue(ExtentWidthProperty); }
            set { SetValue(ExtentWidthProperty, value); }
        }
    }

}
