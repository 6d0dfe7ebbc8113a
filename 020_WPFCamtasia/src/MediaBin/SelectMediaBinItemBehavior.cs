/*
 * Manages selection in a media bin Selector by setting IsSelected on the item view models directly
 * from mouse events. SelectionChanged copies the control's own changes only when they did not
 * follow a mouse press or a right-click. A press on an unselected item selects it at once. A press
 * on an already selected item defers to the release on that same item, which then deselects it or
 * makes it the only selection. Pressing empty space outside a scrollbar clears all, a left
 * double-click previews the selection, and Up/Down keys are swallowed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Input;
using WPFCommonFiles.ViewModel;
using Microsoft.Xaml.Behaviors;

namespace WPFCamtasia.MediaBin
{
    internal class SelectMediaBinItemBehavior : Behavior<Selector>
    {
        private Selector _AttachedElement;

        /// <summary>
        /// Whether the item under the pointer was already selected at press time; only then does
        /// the release change the selection.
        /// </summary>
        private bool _WasSelected = false;

        /// <summary>
        /// Set at the end of a press so the following SelectionChanged skips copying, since the
        /// press already updated the view models.
        /// </summary>
        private bool _PrevEventMouseDown = false;

        /// <summary>
        /// Set on a right-button release so the next SelectionChanged, raised while the context
        /// menu opens, is not copied.
        /// </summary>
        private bool _ContextMenuOpened = false;

        /// <summary>
        /// View model hit on press, compared on release so only a press and release on the same
        /// item act.
        /// </summary>
        private MediaSourceViewModel _OrigSourceHit;

        /// <summary>
        /// Null when the DataContext is not an IMediaBinViewModel.
        /// </summary>
        IMediaBinViewModel MediaBinVM => _AttachedElement.DataContext as IMediaBinViewModel;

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

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both flags are cleared after every event, so each suppresses copying for one
            // SelectionChanged only.
            if (!_PrevEventMouseDown && !_ContextMenuOpened)
            {
                //shift key down
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    return;
                }

                //deselect items
                foreach (BinItemViewModel binItem in e.RemovedItems)
                {
                    binItem.IsSelected = false;
                }

                //select items
                foreach (BinItemViewModel binItem in e.AddedItems)
                {
                    binItem.IsSelected = true;
                }
            }

            _PrevEventMouseDown = false;
            _ContextMenuOpened = false;
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if(e.ChangedButton == MouseButton.Left)
            {
                MediaBinVM.PreviewSelectedItem();
            }
        }

        void ResetProperties()
        {
            _OrigSourceHit = null;
            _WasSelected = false;
            _PrevEventMouseDown = false;
        }

        private void AttachedElementPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            _ContextMenuOpened = false;
            if (!(e.OriginalSource is FrameworkElement))
            {
                ResetProperties();
                return;
            }

            MediaSourceViewModel origsource = (e.OriginalSource as FrameworkElement).DataContext as MediaSourceViewModel;

            //check that the mouse is pointing to the same viewmodel with mouse down and mouse up.
            if (origsource == null || origsource != _OrigSourceHit)
            {
                ResetProperties();
                return;
            }

            // Example: releasing the left button on an item that was already selected, with the
            // multi-select key held, removes just that item; without the key, that item becomes
            // the only selection.
            bool keydown = KeyboardUtil.IsMultipleSelectionKeyDown();
            if (_WasSelected && e.ChangedButton == MouseButton.Left)
            {
                if (keydown)
                {
                    origsource.IsSelected = false;
                }
                else
                {
                    MediaBinVM.ClearSelectedItems(origsource);
                }
            }

            if (e.ChangedButton == MouseButton.Right)
            {
                _ContextMenuOpened = true;
            }

            ResetProperties();
        }

        private void AttachedElementPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            _AttachedElement.Focus();

            //empty space
            if (!(e.OriginalSource is FrameworkElement))
            {
                return;
            }

            MediaSourceViewModel origsource = (e.OriginalSource as FrameworkElement).DataContext as MediaSourceViewModel;
            _OrigSourceHit = origsource;

            //if we hit an item
            if (origsource != null)
            {
                // The state before this press is kept so the release can tell a fresh selection
                // from a click on an existing one.
                _WasSelected = origsource.IsSelected;

                //select the item
                if (!_WasSelected)
                {
                    bool keydown = KeyboardUtil.IsMultipleSelectionKeyDown();

                    //if not multselect
                    if (!(e.ChangedButton == MouseButton.Left & keydown))
                    {
                        MediaBinVM.ClearSelectedItems(null);
                    }
                    origsource.IsSelected = true;
                }
            }
            else // deselect all
            {
                //check we clicked not a scrollbar
                if (((DependencyObject)e.OriginalSource).FindVisualAncestor<ScrollBar>() != null)
                {
                    return;
                }

                MediaBinVM.ClearSelectedItems(null);
            }
            _PrevEventMouseDown = true;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Marking Up and Down as handled stops the Selector from moving its selection with the
            // arrow keys.
            if(e.Key==Key.Up || e.Key==Key.Down)
            {
                e.Handled = true;
            }
        }
    }
}
