/*
 * Hosts the rename-library dialog content. After the XAML loads, it looks up the name text box by
 * name and passes it to a new view model, along with the existing names and the current name.
 * RenameLibraryChoice reads the user's result back from that view model.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using NeverTranslateNS;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Library
{
    public partial class RenameLibraryDialog : ReusableDialogContent
    {
        public RenameLibraryDialog(IEnumerable<string> existingLibraryNames, string libraryNameToChange)
        {
            InitializeComponent();

            var libraryTextBox = FindName(NeverTranslateClass.NeverTranslate(nameof(Part_LibraryNameTextBox))) as TextBox;
            ViewModel = new RenameLibraryDialogViewModel(libraryTextBox, existingLibraryNames, libraryNameToChange);
        }


        public LibraryChoice RenameLibraryChoice => (ViewModel as RenameLibraryDialogViewModel)?.GetChoice();
    }
}
