using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFCamtasia.ViewModel;
using WPFCommonControls.ExtensionMethods;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Scrolls a caption's element into view when its view model is selected, on load and whenever
    /// selection or caption mode changes.
    /// </summary>
    class ScrollSelectedCaptionIntoViewBehavior : Behavior<FrameworkElement>
    {
        private ScrollViewer _parentScrollViewer;

        protected override void OnAttached()
        {
            // Looked up at attach time. If no ScrollViewer ancestor exists then, it is looked up
            // again when highlighting mode scrolls.
            _parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
            AssociatedObject.Loaded += new RoutedEventHandler(AssociatedObject_Loaded);

            // DataContext is read at attach time. If it is set later, property changes are never
            // observed and only Loaded triggers a scroll.
            if (CaptionVM == null)
            {
                return;
            }
            CaptionVM.PropertyChanged += new PropertyChangedEventHandler(OnCaptionVMPropertyChanged);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= AssociatedObject_Loaded;

            // CaptionVM is re-read here. If DataContext changed since attach, the original handler
            // stays subscribed on the old view model.
            if (CaptionVM == null)
            {
                return;
            }
            CaptionVM.PropertyChanged -= OnCaptionVMPropertyChanged;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            BringIntoViewIfSelected(CaptionVM);
        }

        private CaptionViewModel CaptionVM
        {
            get { return AssociatedObject.DataContext as CaptionViewModel; }
        }

        private void OnCaptionVMPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Deferred through the dispatcher so the scroll runs after the property change has
            // been applied and layout can reflect it.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Since our transcript view only shows the caption text, no need to call "BringToView()" 
                // when showing a different caption mode.
                if (propertyChangedEventArgs.PropertyName.Equals("IsSelected") ||
                    propertyChangedEventArgs.PropertyName.Equals("CaptionMode"))
                {
                    BringIntoViewIfSelected(CaptionVM);
                }
            }));
        }

        /// <summary>
        /// Bring each caption into view based on the caption mode:
        ///    - For highlighting we just want to view the caption text. Otherwise, a caption that overlaps more
        ///      than one caption row will overflow to the next caption.
        ///    - For all other modes we can bring the whole caption into view.
        /// </summary>
        private void BringIntoViewIfSelected(CaptionViewModel captionVM)
        {
            if (captionVM == null)
            {
                return;
            }
            if (captionVM.IsSelected)
            {
                if (captionVM.CaptionMode == CaptionMode.Highlighting)
                {
                    BringTopOfCaptionIntoView();
                }
                else
                {
                    AssociatedObject.BringIntoView();
                }
            }
        }

        private void BringTopOfCaptionIntoView()
        {
            // Bounds of this element in the scroll viewer's coordinates. Adding the current offset
            // turns a visible-area position into an absolute one. Example: top at 40 with offset
            // 300 scrolls to 340.
            if (_parentScrollViewer == null)
            {
                _parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
            }
            Rect childBounds = AssociatedObject.TransformToAncestor(_parentScrollViewer).TransformBounds(new Rect(new Point(0, 0), AssociatedObject.RenderSize));
            _parentScrollViewer.ScrollToVerticalOffset(childBounds.Top + _parentScrollViewer.VerticalOffset);
        }
    }
}
