using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Script the combo box to scroll selected index to the center.
    /// </summary>
    public class ComboBoxScrollToCenterBehavior : Behavior<ComboBox>
    {
        /// <summary>
        /// Assumed height of one dropdown item, used to estimate how many items fit in the
        /// dropdown.
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register(nameof(ItemHeight),
                typeof(double),
                typeof(ComboBoxScrollToCenterBehavior),
                new PropertyMetadata(20.0));

        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.DropDownOpened += OnDropDownOpened;
        }

        private void OnDropDownOpened(object sender, EventArgs e)
        {
            // Deferred through the dispatcher so item containers exist once the dropdown has
            // opened.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Half the number of items shown in the dropdown.
                var numberOfItemsShown = ((int)AssociatedObject.MaxDropDownHeight / (int)ItemHeight) / 2;
                // Index of the item that should be at the top of the list box view.
                var itemToBringIntoView = Math.Max((AssociatedObject.SelectedIndex - numberOfItemsShown), 0);
                // With a max height of 200 and items 20 high, 5 items sit above the selection, so
                // selecting index 8 brings index 3 into view; index 2 clamps to 0.
                if (AssociatedObject.ItemContainerGenerator.ContainerFromIndex(itemToBringIntoView) is ComboBoxItem comboBoxItem)
                {
                    comboBoxItem.BringIntoView();
                }
            }));
        }
    }
}
