/*
 * Asks which user library an imported library should go into, offering a leading
 * create-new-library entry. The view model refuses to build without at least one user library. It
 * lists the create-new entry first and selected, then a separator, then one entry per user
 * library. GetChoice reports the selected library's view model with the dialog result; a null view
 * model means the create-new entry was kept.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using WPFCommonFiles.Library;
using System.Linq;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using System;
using NeverTranslateNS;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Interaction logic for ImportToLibraryDialog.xaml
    /// </summary>
    public partial class ImportToLibraryDialog : ReusableDialogContent
    {
        public ImportToLibraryDialog(IEnumerable<AssetViewModel> userLibraryViewModels)
        {
            InitializeComponent();
            // The view model constructor throws ArgumentException on a null or empty list, so
            // constructing this dialog throws before any view model is assigned.
            ViewModel = new ImportToLibraryDialogViewModel(userLibraryViewModels);
        }

        public LibraryChoice ImportLibraryChoice => (ViewModel as ImportToLibraryDialogViewModel)?.GetChoice();
    }

    public class ImportToLibraryDialogViewModel : ReusableDialogViewModel
    {
        public List<LibraryChoice> LibraryChoices { get; } = new List<LibraryChoice>();
        public LibraryChoice SelectedLibraryChoice { get; set; }

        public ImportToLibraryDialogViewModel(IEnumerable<AssetViewModel> userLibraryViewModels)
        {
            if (userLibraryViewModels == null || !userLibraryViewModels.Any())
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("Dialog should not be created with no user libraries to show"));
            }

            HeaderText = Resources.IDS_Import_Libzip_Dialog_Title;
            ShowWindowCloseButton = true;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            PrimaryButtonText = Resources.IDS_Import;
            SecondaryButtonText = Resources.IDS_Cancel;
            PopulateLibraryChoices(userLibraryViewModels);
        }

        public LibraryChoice GetChoice()
        {
            // No Name is set here; only the result and the chosen library's view model are passed
            // back.
            return new LibraryChoice
            {
                Result = DialogResult.GetValueOrDefault(), // Defaults to LooseDialogResult.None
                LibraryVM = SelectedLibraryChoice.LibraryVM
            };
        }

        private void PopulateLibraryChoices(IEnumerable<AssetViewModel> userLibraryViewModels)
        {
            // Create new library option
            LibraryChoice createLibraryChoice = new LibraryChoice
            {
                StringVal = Resources.IDS_Import_Libzip_Dialog_CreateNewLibrary,
                LibraryVM = null
            };
            LibraryChoices.Add(createLibraryChoice);
            // Initialize selected library choice to the create new library option, Drop-down list will use this item as "selected"
            // We need this to be initialized.
            SelectedLibraryChoice = createLibraryChoice;

            // Separator, before user libraries
            LibraryChoices.Add(new LibraryChoice { IsSeparator = true });

            foreach (AssetViewModel userLibrary in userLibraryViewModels)
            {
                LibraryChoice choice = new LibraryChoice
                {
                    StringVal = userLibrary.ItemName,
                    LibraryVM = userLibrary
                };

                LibraryChoices.Add(choice);
            }
        }
    }
}
