/*
 * When a ComboBox drop-down opens, scrolls its list so the selected item sits lower in the view.
 * It does this by bringing into view the item about half a view's worth of rows above the
 * selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class ComboBoxScrollToCenterBehavior : Behavior<ComboBox>
    {
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register(
            nameof(ItemHeight),
            typeof(double),
            typeof(ComboBoxScrollToCenterBehavior),
            new PropertyMetadata(20D)
        );

        public double ItemHeight
        {
            get => (double)this.GetValue(ItemHeightProperty);
            set => SetValue(ItemHeightProperty, value);
        }

        protected override void OnAttached()
        {
            base.AssociatedObject.DropDownOpened += this.OnDropDownOpened;
        }

        private void OnDropDownOpened(object sender, EventArgs e)
        {
            // Queued on the dispatcher so it runs after DropDownOpened returns, once the popup has
            // had a chance to build its item containers.
            Application.Current.Dispatcher.BeginInvoke(
                new Action(
                    () =>
                        {
                            // Both values are truncated to int and divided with integer division,
                            // so ItemHeight must be at least 1. Example: MaxDropDownHeight 300 and
                            // ItemHeight 20 give 300 / 20 / 2 = 7.
                            var itemsInView = (int)AssociatedObject.MaxDropDownHeight / (int)ItemHeight / 2;
                            // With SelectedIndex 10 and 7 rows, index 3 is brought into view; with
                            // no selection (-1) or a small index, the result is clamped to 0.
                            var index = Math.Max(AssociatedObject.SelectedIndex - itemsInView, 0);

                            // ContainerFromIndex returns null when that item has no generated
                            // container, and then the scroll is skipped.
                            if (AssociatedObject.ItemContainerGenerator.ContainerFromIndex(index) is ComboBoxItem item)
                            {
                                item.BringIntoView();
                            }
                        }));
        }
    }
}
