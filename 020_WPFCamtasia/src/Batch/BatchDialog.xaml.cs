/*
 * Hosts the batch dialog content around the view model passed to its constructor, and disposes
 * that view model once the control is unloaded.
 */
using System.Windows;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Batch
{
    public partial class BatchDialog : ReusableDialogContent
    {
        public BatchDialog(BatchDialogViewModel vm)
        {
            InitializeComponent();
            ViewModel = vm;
            Unloaded += BatchDialog_Unloaded;
        }

        private void BatchDialog_Unloaded(object sender, RoutedEventArgs e)
        {
            (ViewModel as BatchDialogViewModel)?.Dispose();
        }
    }
}
