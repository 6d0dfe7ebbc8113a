using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CamtasiaRecorder.Microphone
{
    public partial class MicrophonePanel : StackPanel
    {
        public MicrophonePanel()
        {
            InitializeComponent();
            // Bind the event handler in the code behind.
            Loaded += OnLoaded;
        }

        /// <summary>
        /// The menu hangs on a Rectangle, so it is not opened by right-clicking the toggle. The
        /// hookup waits for Loaded so that the XAML-defined ContextMenu exists.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The context menu is assigned to MicMenuHolder, not MicMenuToggleButton.
            // MicMenuToggleButton is a toggle button so that its visual state toggles properly.

            // So this explicitly sets the placement target of the context menu
            MicMenuHolder.ContextMenu.PlacementTarget = MicMenuHolder;
            // Loaded can fire more than once, for example after the panel is removed and re-added,
            // and each time it adds another Closed handler. This is harmless because the handler
            // only sets the toggle to false.
            MicMenuHolder.ContextMenu.Closed += ContextMenu_Closed;
        }

        private void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            // When the context closes always make the toggle unchecked (ok if already unchecked).
            MicMenuToggleButton.IsChecked = false;
        }
    }
}
