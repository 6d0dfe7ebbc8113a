using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WPFCamtasia.ViewModel;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Replaces the Selector's built-in click selection with a two-phase scheme: mouse-down records
    /// and selects, and mouse-up may deselect.
    /// </summary>
    internal class SelectMediaBinItemBehavior : System.Windows.Interactivity.Behavior<Selector>
    {
        /// <summary>
        ///     The attached element
        /// </summary>
        private Selector _AttachedElement;

        /// <summary>
        ///     Track whether the item was selected prior to a button down
        /// </summary>
        private bool _WasSelected;

        //Track whether we have mouse-downed prior to a selection change.
        private bool _PrevEventMouseDown;

        // Track whether the context menu has been opened, this is required since mouseup and mousedown don't
        // fire when the context menu is opened, which needs to take precedence over the selection behavior.
        private bool _ContextMenuOpened;

        // The media source that was hit from mousedown
        // We track this because mouseup can occur outside of the media source on click away,
        // and  we only want to manully clear selection if there was a hit on mousedown.
        private MediaSourceViewModel _OrigSourceHit;

        /// <summary>
        ///     Getter for the mediaBinViewModel located on AssociatedObject
        /// </summary>
        private MediaBinViewModel MediaBinVM => _AttachedElement.DataContext as MediaBinViewModel;

        protected override void OnAttached()
        {
            _AttachedElement = AssociatedObject;

            _AttachedElement.PreviewMouseDown += AttachedElementPreviewMouseDown;
            _AttachedElement.PreviewMouseUp += AttachedElementPreviewMouseUp;
            _AttachedElement.SelectionChanged += OnSelectionChanged;
            _AttachedElement.MouseDoubleClick += OnMouseDoubleClick;
            _AttachedElement.KeyDown += OnKeyDown;
            _PrevEventMouseDown = false;
        }

        /// <summary>
        ///     Manually handle selection changing, this is required since the default selection handling
        ///     in wpf has limited support for custom list item clicking. (Specifically shift clicking original
        ///     item in the selection and trying to move it which causes the selection to stick)
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If the selector changed selection non-programatically.
            // If Page Down or Page Up are pressed then we don't want to manually handle selection changes.
            if (!_PrevEventMouseDown && !_ContextMenuOpened)
            {
                // Page Up and Page Down selection changes are left to the Selector, so item
                // IsSelected flags are not synced for them.
                if (Keyboard.IsKeyDown(Key.Prior) || Keyboard.IsKeyDown(Key.Next))
                    return;

                //Deselect the items that were removed from the selection.
                foreach (BinItemViewModel item in e.RemovedItems)
                    item.IsSelected = false;

                //Select the items that were added to the selection.
                foreach (BinItemViewModel item in e.AddedItems)
                    item.IsSelected = true;
            }

            // Both flags last for one selection change only, so the next keyboard-driven change is
            // mirrored again.
            _PrevEventMouseDown = false;
            _ContextMenuOpened = false;
        }

        /// <summary>
        ///     Event handler for when the attached element has been mouse double clicked.
        /// </summary>
        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //Must be double clicked with left button
            if (e.ChangedButton == MouseButton.Left)
            {
                MediaBinVM.PreviewSelectedItem();
            }
        }

        /// <summary>
        ///     Event handler for attached element's preview mouse up event
        ///     Will use this event to handle deselection of current selection.
        /// </summary>
        private void AttachedElementPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            _ContextMenuOpened = false;
            // Clicks whose source is not a FrameworkElement, such as some content elements, are
            // ignored.
            if (!(e.OriginalSource is FrameworkElement element))
                return;

            // Only accept the event if the media source that was hit on itself matches the hit for source on mousedown
            // or is a binitem deeper inside the hit media source.
            // Note: Required because mouseup that did not occur on the hit media source on mousedown
            // should not manually clear selection, which would otherwise happen on click away if we didn't check.
            var sourceHit = element.DataContext as MediaSourceViewModel;
            // A null _OrigSourceHit, left when mouse-down missed every item, also lands here, so
            // releasing over an item after pressing elsewhere never deselects.
            if (sourceHit == null || sourceHit != _OrigSourceHit)
                return;

            // A multiple-selection key toggles just this item off; without one, a click on an
            // already selected item leaves only that item selected.
            var multiKeyDown = Util.IsMultipleSelectionKeyDown();

            //Deselection of current items
            if (_WasSelected &&
                e.ChangedButton == MouseButton.Left)
            {
                //Only deselect the specific item if a multi selection key is down
                if (multiKeyDown)
                    sourceHit.IsSelected = false;
                //Else deselect all
                else
                    MediaBinVM.ClearSelectedItems(sourceHit);
            }

            // A right-click opens the context menu, so the next selection change must not be
            // mirrored into item state.
            if (e.ChangedButton == MouseButton.Right) _ContextMenuOpened = true;
            // Per-click state is cleared so that a later mouse-up without a matching mouse-down
            // cannot act on stale values.
            _OrigSourceHit = null;
            _WasSelected = false;
            _PrevEventMouseDown = false;
        }

        /// <summary>
        ///     Event handler for AttachedElements preview mouse button down event.
        ///     This handler is responsible for managing the custom handling of
        ///     the first phase of selection handling.
        /// </summary>
        private void AttachedElementPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Focus is taken first so that later key handling, such as the arrow suppression in
            // OnKeyDown, applies to this selector.
            _AttachedElement.Focus();

            if (!(e.OriginalSource is FrameworkElement element))
                return;

            // Get the mediaSourceViewModel that was hit on media bin
            var mediaSourceVM = element.DataContext as MediaSourceViewModel;
            _OrigSourceHit = mediaSourceVM;

            if (mediaSourceVM != null)
            {
                //In between mouse down and mouse up we can examine the item down state, this block
                //will capture the state of the item prior to changing it to selected thus being
                //able to process selection appropriately in mouse up.
                _WasSelected = mediaSourceVM.IsSelected;
                // Items that were already selected are left unchanged until mouse-up, so that a
                // drag of a multi-selection keeps the whole selection.
                if (!_WasSelected)
                {
                    var multiKeyDown = Util.IsMultipleSelectionKeyDown();

                    //Clear any other selections
                    if (!(e.ChangedButton == MouseButton.Left &&
                          multiKeyDown))
                        //Clear all adaptations
                        MediaBinVM.ClearSelectedItems(null);

                    //Select item
                    mediaSourceVM.IsSelected = true;
                }
            }
            else
            {
                //Clear all adaptations
                var scrollBar = ((DependencyObject) e.OriginalSource).FindVisualAncestor<ScrollBar>();
                // Clicks on the scroll bar keep the current selection; any other click on empty
                // space clears it.
                if (scrollBar != null) return;
                MediaBinVM.ClearSelectedItems(null);
            }

            // This tells OnSelectionChanged that the following change came from this click and has
            // already been applied.
            _PrevEventMouseDown = true;
        }

        /// <summary>
        ///     Event handler for when a key was pressed.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            //Mark left and right key presses as handled to prevent the scroll
            //behavior when we exclude them with a behavior.
            if (e.Key == Key.Left || e.Key == Key.Right)
                e.Handled = true;
        }
    }
}
