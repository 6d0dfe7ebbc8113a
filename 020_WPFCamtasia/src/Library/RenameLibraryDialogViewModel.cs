/*
 * Backs the rename dialog, enabling the OK button only while the entered name is not blank and the
 * text box shows no validation error. Both a LibraryName change and the text-changed command
 * re-check that rule.
 */
using System.Collections.Generic;
using WPFCommonFiles.Dialogs;
using Prism.Commands;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using System.Windows.Controls;

namespace WPFCamtasia.Library
{
    public class RenameLibraryDialogViewModel : ReusableDialogViewModel
    {
        /// <summary>
        /// A copy of the names passed in at construction; nothing in this class compares against
        /// it.
        /// </summary>
        public List<string> CollisionNames { get; }
        private readonly TextBox _textBox;
        private string _libraryName = string.Empty;

        public RenameLibraryDialogViewModel(TextBox textBox, IEnumerable<string> existingLibraryNames, string libraryNameToChange)
        {
            HeaderText = Resources.IDS_Rename_Library;
            ShowWindowCloseButton = true;
            ShowCheckbox = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            PrimaryButtonText = Resources.IDS_OK;
            SecondaryButtonText = Resources.IDS_Cancel;
            _textBox = textBox;

            // Each text change re-queries PrimaryButtonCanClick, because the text box's validation
            // state can change without LibraryName changing.
            LibraryNameTextChangedCommand = new DelegateCommand(PrimaryButtonCommand.RaiseCanExecuteChanged);

            CollisionNames = [];
            CollisionNames.AddRange(existingLibraryNames);

            // Assigned through the property so the initial name also refreshes the OK button
            // state.
            LibraryName = libraryNameToChange;
        }


        public string LibraryName
        {
            get => _libraryName;
            set
            {
                SetProperty(ref _libraryName, value);
                PrimaryButtonCommand.RaiseCanExecuteChanged();
            }
        }

        public DelegateCommand LibraryNameTextChangedCommand { get; }

        protected override bool PrimaryButtonCanClick() => !string.IsNullOrWhiteSpace(LibraryName) && IsTextBoxValid();

        private bool IsTextBoxValid() 
        {
            // With no text box found, only the blank-name check applies.
            if (_textBox == null) 
            {
                return true;
            }

            return !Validation.GetHasError(_textBox);
        }

        /// <summary>
        /// A null DialogResult becomes false. The name is trimmed, so " Icons " gives "Icons".
        /// </summary>
        public LibraryChoice GetChoice() => new() { Result = DialogResult.GetValueOrDefault(), Name = LibraryName.Trim() };
    }
}
