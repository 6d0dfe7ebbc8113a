/*
 * A confirm-or-cancel dialog with a caller-supplied message and primary button label under the
 * shared library header.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Interaction logic for LibraryConfirmationDialog.xaml
    /// </summary>
    public partial class LibraryConfirmationDialog : ReusableDialogContent
    {
        public LibraryConfirmationDialog(string content, string primaryButtonContent)
        {
            ViewModel = new LibraryConfirmationViewModel(content, primaryButtonContent);
            InitializeComponent();
        }
    }

    class LibraryConfirmationViewModel : ReusableDialogViewModel
    {
        public string Content { get; private set; }

        public LibraryConfirmationViewModel(string content, string primaryButtonContent)
        {
            // The window close button is hidden, leaving the primary button and Cancel as the
            // dialog's visible ways out.
            ShowWindowCloseButton = false;
            ShowCheckbox = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            PrimaryButtonText = primaryButtonContent;
            SecondaryButtonText = Resources.IDS_Cancel;
            HeaderText = string.Format(Resources.IDS_Camtasia_Library, "Camtasia");
            // Content has a private setter, so the message is fixed once the constructor has set
            // it.
            Content = content;
        }
    }
}
