/*
 * Code-behind for the progress page, letting the owner attach its own action to the cancel setup
 * button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CamtasiaInstallerUI
{
    public partial class ProgressUserControl : UserControl
    {
        public ProgressUserControl()
        {
            this.InitializeComponent();
        }

        public void SetCancelSetupHandler(RoutedEventHandler handler)
        {
            // Each call adds another subscriber, so repeated calls make one click run every
            // attached handler.
            CancelSetupButton.Click += handler;
        }
    }
}
