/*
 * Lets the user name a new library and optionally pick an existing one from a drop-down as its
 * source, and returns the outcome as a LibraryChoice. The dialog loads its XAML, finds the name
 * text box and passes it to the view model. The view model fills the choices from the menu items
 * and gathers user-category library names into CollisionNames. It enables Create only while the
 * name is non-empty and the box shows no validation error.
 */
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using NeverTranslateNS;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Interaction logic for CreateNewLibraryDlg.xaml
    /// </summary>
    public partial class CreateNewLibraryDlg : ReusableDialogContent
    {
        public CreateNewLibraryDlg(IEnumerable<LibraryMenuItem> libraryMenuItems)
        {
            // InitializeComponent must come first: FindName finds the named text box only once the
            // XAML is loaded, and a null box would switch off the validation check.
            InitializeComponent();

            TextBox libraryTB = FindName(NeverTranslateClass.NeverTranslate("Part_LibraryNameTextBox")) as TextBox;
            ViewModel = new CreateNewLibraryDlgViewModel(libraryMenuItems, libraryTB);
        }

        /// <summary>
        /// Builds a new LibraryChoice on each read; it is null if the view model is of another
        /// type.
        /// </summary>
        public LibraryChoice NewLibraryChoice => (ViewModel as CreateNewLibraryDlgViewModel)?.GetChoice();
    }

    public class CreateNewLibraryDlgViewModel : ReusableDialogViewModel
    {
        private TextBox _textBox;
        public List<string> CollisionNames { get; }
        public List<LibraryChoice> LibraryChoices { get; }
        // Should be initialized by DataContext but we need a default.
        public LibraryChoice SelectedLibraryChoice { get; set; }
        public DelegateCommand LibraryNameTextChangedCommand { get; }

        public CreateNewLibraryDlgViewModel(IEnumerable<LibraryMenuItem> libraryMenuItems, TextBox textBox)
        {
            CollisionNames = new List<string>();
            LibraryChoices = new List<LibraryChoice>();
            HeaderText = Resources.IDS_Create_Library;
            ShowWindowCloseButton = true;
            ShowCheckbox = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            PrimaryButtonText = Resources.IDS_Create;
            SecondaryButtonText = Resources.IDS_Cancel;
            // PopulateCollisionNames walks LibraryChoices, so it must follow
            // PopulateLibraryChoices or the collision list stays empty.
            PopulateLibraryChoices(libraryMenuItems);
            PopulateCollisionNames();
            _textBox = textBox;

            // Re-checks the Create button on each text change, which also picks up changes to the
            // box's validation error state.
            LibraryNameTextChangedCommand = new DelegateCommand(() => PrimaryButtonCommand.RaiseCanExecuteChanged());
        }

        private void PopulateLibraryChoices(IEnumerable<LibraryMenuItem> libraryMenuItems)
        {
            // Blank Library
            LibraryChoice blankChoice = new LibraryChoice
            {
                StringVal = Resources.IDS_Blank,
                LibraryVM = null
            };
            LibraryChoices.Add(blankChoice);
            // Initialize selected library choice to Blank, Drop-down list will use this item as "selected"
            // We need this to be initialized.
            SelectedLibraryChoice = blankChoice;

            // Each menu item is copied, headers included, keeping its IsHeader flag and view
            // model.
            foreach (LibraryMenuItem l in libraryMenuItems)
            {
                LibraryChoice libraryChoice = new LibraryChoice
                {
                    IsHeader = l.IsHeader,
                    StringVal = l.StringVal,
                    LibraryVM = l.AssetViewModel
                };

                LibraryChoices.Add(libraryChoice);
            }
        }

        private void PopulateCollisionNames()
        {
            foreach (LibraryChoice mi in LibraryChoices)
            {
                // Blank and non-user entries are skipped and duplicates are kept: for library A in
                // the user category and B in another, only A is added.
                if (IsSelecteableLibraryUnderUserCategory(mi))
                {
                    CollisionNames.Add(mi.LibraryVM.ItemName);
                }
            }
        }

        private bool IsSelecteableLibraryUnderUserCategory(LibraryChoice libraryChoice)
        {
            return libraryChoice.LibraryVM != null && libraryChoice.LibraryVM.Category.Equals(WPFCommonFiles.Library.LibraryDefines.UserLibrariesCategory);
        }

        private string _LibraryName = string.Empty;
        public string LibraryName
        {
            get => _LibraryName;
            set
            {
                SetProperty(ref _LibraryName, value);
                PrimaryButtonCommand.RaiseCanExecuteChanged();
            }
        }

        protected override bool PrimaryButtonCanClick()
        {
            return !string.IsNullOrEmpty(LibraryName) && IsTextBoxValid();
        }

        private bool IsTextBoxValid()
        {
            // Without a text box, only the non-empty check in PrimaryButtonCanClick gates the
            // button.
            if (_textBox == null)
            {
                return true;
            }
            return !Validation.GetHasError(_textBox);
        }

        public LibraryChoice GetChoice()
        {
            // With the blank entry selected, LibraryVM is null; a name typed as "  Intro  " comes
            // back as "Intro".
            return new LibraryChoice
            {
                Result = DialogResult.GetValueOrDefault(), // Defaults to LooseDialogResult.None
                LibraryVM = SelectedLibraryChoice.LibraryVM,
                // Trim extra spaces at the beginning and at the end of the LibraryName.
                Name = LibraryName.Trim()
            };
        }
    }
}
