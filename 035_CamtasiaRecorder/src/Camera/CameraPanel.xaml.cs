/*
 * Code-behind for a camera panel whose context menu is driven by a toggle button. Once the panel
 * has loaded, it anchors the menu to its holder and unchecks the toggle whenever the menu closes.
 */
using System.Windows;
using System.Windows.Controls;

namespace CamtasiaRecorder.Camera
{
    /// <summary>
    /// Interaction logic for CameraPanel.xaml
    /// </summary>
    public partial class CameraPanel : StackPanel
    {
        public CameraPanel()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            CameraMenuHolder.ContextMenu.PlacementTarget = CameraMenuHolder;
            CameraMenuHolder.ContextMenu.Closed += ContextMenu_Closed;
        }

        private void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            // Keeps the toggle in step with the menu, so a menu closed by clicking elsewhere does
            // not leave the button checked.
            CameraMenuToggleButton.IsChecked = false;
        }
    }
}
