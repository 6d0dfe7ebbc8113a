/*
 * Shows the batch dialog: it loads the XAML content, attaches the given view model, and disposes
 * that view model once the control unloads.
 */
using System.Windows;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Batch
{
    public partial class BatchDialog : ReusableDialogContent
    {
        public BatchDialog(BatchDialogViewModel vm)
        {
            InitializeComponent();
            ViewModel = vm;
            // Disposal waits for Unloaded rather than dialog close, so the view model lives as
            // long as the content stays in the visual tree.
            this.Unloaded += BatchDialog_Unloaded;
        }

        private void BatchDialog_Unloaded(object sender, RoutedEventArgs e)
        {
            (ViewModel as BatchDialogViewModel)?.Dispose();
        }
    }
}
