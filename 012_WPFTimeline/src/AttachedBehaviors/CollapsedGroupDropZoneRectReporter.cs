/*
 * Attached to a framework element, this keeps the GroupViewModel in its DataContext informed of
 * the element's rendered size by copying each new size into CollapsedGroupDropZoneSize.
 */
using System.Windows;
using System.Windows.Interactivity;
using WPFTimeline.ViewModel;

namespace WPFTimeline.AttachedBehaviors
{
    public class CollapsedGroupDropZoneRectReporter : Behavior<FrameworkElement>
    {
        private FrameworkElement _attachedElement;

        protected override void OnAttached()
        {
            _attachedElement = this.AssociatedObject;
            _attachedElement.SizeChanged += AttachedElementSizeChanged;
        }

        private GroupViewModel GroupVM => _attachedElement.DataContext as GroupViewModel;

        private void AttachedElementSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A DataContext of any other type, or none, leaves the size unreported.
            if (GroupVM == null)
            {
                return;
            }

            GroupVM.CollapsedGroupDropZoneSize = e.NewSize;
        }
    }
}
