/*
 * Clears the caption selection when a left or right mouse press lands on the element itself rather
 * than on a child. Preview events are used, so the press is seen on its way down the tree.
 * IsEnabled, true by default, can switch this off.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using WPFCamtasia.ViewModel;
using System.Windows.Input;

namespace WPFCamtasia.AttachedBehaviors
{
    internal class DeselectCaptionsOnClickBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
         "IsEnabled", typeof(bool), typeof(DeselectCaptionsOnClickBehavior), new PropertyMetadata(true));

        /// <summary>
        /// Read from DataContext at every press; any other data context type makes the press a
        /// no-op.
        /// </summary>
        private CaptionsViewModel captionsVM => AssociatedObject.DataContext as CaptionsViewModel;

        protected override void OnAttached()
        {
            AssociatedObject.PreviewMouseLeftButtonDown += AssociatedObject_PreviewMouseButtonDown;
            AssociatedObject.PreviewMouseRightButtonDown += AssociatedObject_PreviewMouseButtonDown;
        }
     
        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseLeftButtonDown -= AssociatedObject_PreviewMouseButtonDown;
            AssociatedObject.PreviewMouseRightButtonDown -= AssociatedObject_PreviewMouseButtonDown;
        }

        private void AssociatedObject_PreviewMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!IsEnabled)
                return;

            // OriginalSource equals the element only when the press hit its own surface, for
            // example empty background, and not a descendant such as a caption.
            if (e.OriginalSource == AssociatedObject)
            {
                captionsVM?.DeselectCaptions();
            }
        }

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }
    }
}
