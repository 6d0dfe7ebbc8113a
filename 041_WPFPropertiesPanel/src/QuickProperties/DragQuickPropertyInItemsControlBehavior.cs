using InteropDependencies.QuickProperties;
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls.Primitives;
using IQuickPropertyEditorQuickProperty = WPFCommonFiles.QuickProperties.IQuickPropertyEditorQuickProperty;
namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// This is a placeholder to allow us to have drag and drop for our properties list. 
    /// </summary>
    /// <seealso cref="Microsoft.Xaml.Behaviors.Behavior{System.Windows.Controls.Primitives.Thumb}" />
    public class DragQuickPropertyInItemsControlBehavior : Behavior<Thumb>
    {
        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            // The drag handler is subscribed here and is never removed in OnDetaching.
            AssociatedObject.DragStarted += AssociatedObject_DragStarted;
        }

        private void AssociatedObject_DragStarted(object sender, DragStartedEventArgs e)
        {
            // The Thumb's DataContext is passed as the drag payload. If it is not an
            // IQuickPropertyEditorQuickProperty, the payload carries null.
            DragDrop.DoDragDrop(AssociatedObject, new QuickPropertyEditorDragData(AssociatedObject.DataContext as IQuickPropertyEditorQuickProperty), DragDropEffects.Move);
        }
    }
}
