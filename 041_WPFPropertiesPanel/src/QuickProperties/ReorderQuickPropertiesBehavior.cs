/*
 * Attaches drag-and-drop handlers to a single quick property element so that dragged quick
 * properties can be reordered within the Items collection. DragEnter builds a
 * QuickPropertyReorderLogic from three things: Items, the element's DataContext as drop target,
 * and the dragged entry taken from the drag data. The later DragOver, DragLeave and Drop handlers
 * reuse that instance, so they rely on DragEnter having run first. Drags that carry no
 * QuickPropertyEditorDragData are left unhandled.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using InteropDependencies.QuickProperties;
using Microsoft.Xaml.Behaviors;
using IQuickPropertyEditorQuickProperty = WPFCommonFiles.QuickProperties.IQuickPropertyEditorQuickProperty;

namespace WPFPropertiesPanel.QuickProperties
{
    [ExcludeFromCodeCoverage]
    public class ReorderQuickPropertiesBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// This is bound to the list being reordered. Without a binding it falls back to the empty
        /// collection given in the metadata.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register(
            nameof(Items), typeof(ObservableCollection<IQuickPropertyEditorQuickProperty>),
            typeof(ReorderQuickPropertiesBehavior),
            new PropertyMetadata(new ObservableCollection<IQuickPropertyEditorQuickProperty>()));
        
        private QuickPropertyReorderLogic _reorderLogic;

        public ObservableCollection<IQuickPropertyEditorQuickProperty> Items
        {
            get => (ObservableCollection<IQuickPropertyEditorQuickProperty>) GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }

        protected override void OnAttached()
        {
            // All four handlers share _reorderLogic, which only DragEnter replaces.
            AssociatedObject.DragEnter += AssociatedObject_DragEnter;
            AssociatedObject.DragOver += AssociatedObject_DragOver;
            AssociatedObject.DragLeave += AssociatedObject_DragLeave;
            AssociatedObject.Drop += AssociatedObject_Drop;
        }

        private bool CanHandle(DragEventArgs e)
        {
            // The check looks at the type of the drag payload rather than at the drag source, so
            // any drag carrying this data type is handled.
            return e.Data.GetData(typeof(QuickPropertyEditorDragData)) is QuickPropertyEditorDragData;
        }

        private IQuickPropertyEditorQuickProperty GetDropTarget()
        {
            // The element's DataContext serves as its quick property. A null DataContext makes the
            // reorder logic constructor throw ArgumentNullException.
            return AssociatedObject.DataContext as IQuickPropertyEditorQuickProperty;
        }

        private IQuickPropertyEditorQuickProperty GetMovingItem(IDataObject dataObject)
        {
            return (dataObject.GetData(typeof(QuickPropertyEditorDragData)) as QuickPropertyEditorDragData).QuickProperty;
        }

        private void AssociatedObject_DragEnter(object sender, DragEventArgs e)
        {
            if (!CanHandle(e))
                return;

            // A new logic object on each enter records the current positions of the target and the
            // dragged entry.
            _reorderLogic = new QuickPropertyReorderLogic(Items, GetDropTarget(), GetMovingItem(e.Data));
            
            if (!_reorderLogic.IsValidDrag())
            {
                // Dropping onto the entry itself, or onto an entry outside Items, shows no-drop
                // and skips the highlight.
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }

            _reorderLogic.SetDropHighlightZone();
            
            e.Effects = DragDropEffects.Move;
            e.Handled = true;
        }

        private void AssociatedObject_DragOver(object sender, DragEventArgs e)
        {
            if (!CanHandle(e))
                return;

            // DragOver fires repeatedly, and setting Effects each time keeps the cursor in line
            // with the same validity check used at enter.
            if (!_reorderLogic.IsValidDrag())
            {
                e.Effects = DragDropEffects.None;
            }
            else
            {
                e.Effects = DragDropEffects.Move;
            }

            e.Handled = true;
        }

        private void AssociatedObject_DragLeave(object sender, DragEventArgs e)
        {
            if (!CanHandle(e))
                return;

            // Both highlight flags are cleared when the pointer leaves the element.
            _reorderLogic.ResetDropZones();
            e.Handled = true;
        }

        private void AssociatedObject_Drop(object sender, DragEventArgs e)
        {
            if (!CanHandle(e))
                return;

            // The move uses the positions recorded at DragEnter, and MoveDropTarget clears the
            // highlights itself.
            _reorderLogic.MoveDropTarget();
            
            e.Effects = DragDropEffects.Move;
            e.Handled = true;
        }
    }
}
