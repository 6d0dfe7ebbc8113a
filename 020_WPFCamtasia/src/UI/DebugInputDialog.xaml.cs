using Microsoft.Win32;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Interaction logic for DebugInputDialog.xaml
    /// </summary>
    public partial class DebugInputDialog : System.Windows.Window
    {

        public DebugInputDialog()
        {
            InitializeComponent();
        }

        public string ResponseText
        {
            set { ResponseTextBox.Text = value; }
            get { return ResponseTextBox.Text; }
        }

        private void OKButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Use the DialogResult property to close the dialog
            // with a return value of true
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Use the DialogResult property to close the dialog
            // with a return value of false
            DialogResult = false;
        }

        /// <summary>
        /// Return confirms and Escape cancels from anywhere in the dialog; setting DialogResult
        /// closes it.
        /// </summary>
        void OnKeyDownHandler(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                DialogResult = true;
            }
            else if (e.Key == System.Windows.Input.Key.Escape)
            {
                DialogResult = false;
            }
        }

    }

}
