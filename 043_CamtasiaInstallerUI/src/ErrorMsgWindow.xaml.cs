/*
 * Shows a given message in a window that can be dragged by its background and closed with its
 * resume button.
 */
using System.Windows;
using System.Windows.Input;

namespace CamtasiaInstallerUI
{
    public partial class ErrorMsgWindow : Window
    {
        public ErrorMsgWindow(string strText)
        {
            InitializeComponent();

            InformationTextBlock.Text = strText;
        }
        private void Background_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, which this handler's event ensures.
            this.DragMove();
        }
        private void ResumeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
