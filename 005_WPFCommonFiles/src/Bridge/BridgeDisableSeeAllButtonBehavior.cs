/*
 * Enables a See All toggle button only when a group holds more items than fit on one row of its
 * wrap panel. The item count is read once from the group when the behavior attaches. Each size
 * change of the items presenter then recomputes how many items fit per row, based on the first
 * item's width.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonFiles.Bridge
{
    public class BridgeDisableSeeAllButtonBehavior : Behavior<FrameworkElement>
    {
        private ItemsPresenter? _itemsPresenter;
        private ToggleButton? _seeAllButton;
        private int _totalCount;

        protected override void OnAttached()
        {
            base.OnAttached();
            _seeAllButton = AssociatedObject.FindChildInVisualTree<ToggleButton>();
            _itemsPresenter = AssociatedObject.FindChildInVisualTree<ItemsPresenter>();
            _itemsPresenter!.SizeChanged += ItemsPresenter_OnSizeChanged;
            if (_itemsPresenter!.DataContext is CollectionViewGroup group)
            {
                // If the DataContext is not a CollectionViewGroup, the count stays 0. The
                // comparison below then disables the button for any non-negative row count.
                _totalCount = group.ItemCount;
            }
        }

        protected override void OnDetaching()
        {
            _itemsPresenter!.SizeChanged -= ItemsPresenter_OnSizeChanged;
            base.OnDetaching();
        }

        private void ItemsPresenter_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var wrapPanel = _itemsPresenter!.FindChildInVisualTree<WrapPanel>();
            if (wrapPanel.Children.Count == 0)
            {
                return;
            }

            if (wrapPanel.Children[0] is FrameworkElement item)
            {
                var width = item.ActualWidth;
                // Assumes every item is as wide as the first one. For example, a 500-wide panel
                // with 120-wide items fits 4 per row, so a group of 6 enables the button and a
                // group of 3 disables it.
                var perRow = (int)(wrapPanel.ActualWidth / width);
                _seeAllButton!.IsEnabled = (perRow < _totalCount);
            }
        }
    }
}
