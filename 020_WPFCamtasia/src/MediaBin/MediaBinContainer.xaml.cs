/*
 * Opens the item grid's context menu, centered on the grid, when Enter is pressed and then
 * released on the grid while the media bin view model has a selection.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

using WPFCommonFiles.ViewModel;

namespace WPFCamtasia.MediaBin
{    public partial class MediaBinContainer : UserControl
    {
        /// <summary>
        /// Set by an Enter key-down on the grid and cleared only when the menu opens, so an Enter
        /// release whose press the grid never saw does nothing.
        /// </summary>
        private bool _enterPressDetected;

        public MediaBinContainer()
        {
            InitializeComponent();
            ItemContainerGrid.KeyDown += OnKeyDown;
            ItemContainerGrid.KeyUp += OnKeyUp;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                _enterPressDetected = true;
            }
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (!_enterPressDetected)
                {
                    return;
                }

                var viewModel = DataContext as MediaBinViewModel;

                // If nothing is selected or the DataContext is some other type, the event stays
                // unhandled and the flag stays set.
                if (viewModel != null && viewModel.SelectedItems.Any())
                {
                    ItemContainerGrid.ContextMenu.PlacementTarget = ItemContainerGrid;
                    ItemContainerGrid.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Center;
                    ItemContainerGrid.ContextMenu.IsOpen = true;
                    _enterPressDetected = false;
                    e.Handled = true;
                }
            }
        }
    }
}
