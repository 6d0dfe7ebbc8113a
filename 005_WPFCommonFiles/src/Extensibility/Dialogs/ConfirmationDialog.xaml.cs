/*
 * Dialog content for a confirmation prompt. The view model is assigned before InitializeComponent,
 * so it is already set when the XAML is built.
 */
using System.Windows;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Extensibility.Dialogs
{
    public partial class ConfirmationDialog : ReusableDialogContent
    {
        public ConfirmationDialog(ConfirmationDialogViewModel confirmationDialogViewModel)
        {
            ViewModel = confirmationDialogViewModel;
            InitializeComponent();
        }
    }

}
