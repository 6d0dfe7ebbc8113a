/*
 * Backs a reusable dialog that asks for a zipped project file to import and a folder to unpack it
 * into. Both paths can be set directly or through browse commands that open a file picker and a
 * folder picker, and both setters re-query whether the primary (import) button can be clicked. The
 * destination is also validated on every set. The result is kept in a flag that
 * PrimaryButtonCanClick reads, and in an error dictionary exposed through INotifyDataErrorInfo so
 * a bound view can show the message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Prism.Commands;
using ObsaDex.Logging;
using WPFCommonFiles.Wrappers;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Project
{
    public class ImportProjectAsZipContentViewModel : ReusableDialogViewModel, INotifyDataErrorInfo
    {
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly ISelectDirectoryNativeDialogWrapper _selectDirectoryNativeDialogWrapper;
        private string _sourceFileName;
        private string _destinationFolderName;
        /// <summary>
        /// Starts true so the button rule holds before any validation; the constructor's
        /// DestinationFolderName assignment overwrites it at once.
        /// </summary>
        private bool _isDestinationFolderValid = true;
        /// <summary>
        /// Maps a property name to its current error messages; a key exists only while that
        /// property has at least one error, which is what HasErrors counts.
        /// </summary>
        private Dictionary<string, List<string>> _validationErrors = new Dictionary<string, List<string>>();

        public ImportProjectAsZipContentViewModel(string destinationFolderName, IOpenFileDialogWrapper openFileDialogWrapper, ISelectDirectoryNativeDialogWrapper selectDirectoryNativeDialogWrapper, string sourceFileName)
        {
            // Assigning through the property instead of the field runs validation during
            // construction, so a destination that already contains the project extension starts
            // out invalid.
            DestinationFolderName = destinationFolderName ?? throw new ArgumentNullException(nameof(destinationFolderName));
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
            _selectDirectoryNativeDialogWrapper = selectDirectoryNativeDialogWrapper ?? throw new ArgumentNullException(nameof(selectDirectoryNativeDialogWrapper));
            SourceFileName = sourceFileName ?? throw new ArgumentNullException(nameof(sourceFileName));
            BrowseSourceFileCommand = new RelayCommand(BrowseSourceFile);
            BrowseDestinationFolderCommand = new RelayCommand(BrowseDestinationFolder);
            PrimaryButtonText = Resources.IDS_Import;
            SecondaryButtonText = Resources.IDS_Cancel;
        }

        public string SourceFileName
        {
            get
            {
                return _sourceFileName;
            }
            set
            {
                SetProperty(ref _sourceFileName, value);
                PrimaryButtonCommand.RaiseCanExecuteChanged();
            }
        }

        public string DestinationFolderName
        {
            get
            {
                return _destinationFolderName;
            }
            set
            {
                SetProperty(ref _destinationFolderName, value);
                // Called from this setter, the CallerMemberName parameter becomes
                // "DestinationFolderName", so errors are filed under the bound property's name.
                _isDestinationFolderValid = ValidateDestinationFolderName(_destinationFolderName);
                PrimaryButtonCommand.RaiseCanExecuteChanged();
            }
        }

        public ICommand BrowseSourceFileCommand { get; }

        public ICommand BrowseDestinationFolderCommand { get; }

        protected override bool PrimaryButtonCanClick()
        {
            // All three must hold: source "a.zip" with destination "C:\Out" enables the button,
            // while destination "C:\Out\x.tscproj\y" disables it even though both strings are
            // non-empty.
            return !string.IsNullOrEmpty(SourceFileName) && !string.IsNullOrEmpty(DestinationFolderName) && _isDestinationFolderValid;
        }

        private void BrowseSourceFile()
        {
            _openFileDialogWrapper.CreateFileDialog();
            _openFileDialogWrapper.Multiselect = false;
            _openFileDialogWrapper.Title = Resources.IDS_Import_Zipped_Project_File;
            // The replace turns the pattern list into "*.tscprojzip; *.zip", the
            // semicolon-separated form file dialog filters use, before it goes into the resource
            // format string.
            _openFileDialogWrapper.Filter = string.Format(Resources.IDS_Zip_Filter, "*.tscprojzip, *.zip".Replace(',', ';'));

            // A cancelled picker leaves SourceFileName unchanged.
            if (_openFileDialogWrapper.ShowDialog())
            {
                SourceFileName = _openFileDialogWrapper.FileName;
            }
        }

        private void BrowseDestinationFolder()
        {
            // The current destination is passed as the starting folder; a null or empty result
            // means the picker was cancelled, and the current value is kept.
            string folderName = _selectDirectoryNativeDialogWrapper.OpenBrowseForFolder(DestinationFolderName);

            if (string.IsNullOrEmpty(folderName))
            {
                return;
            }

            DestinationFolderName = folderName;
        }

        public bool HasErrors
        {
            get { return _validationErrors.Count > 0; }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool ValidateDestinationFolderName(object value, [CallerMemberName] string propertyName = null)
        {
            // A null or non-string value counts as empty and is valid; otherwise the value is
            // invalid if it contains ".tscproj" anywhere, ignoring case, which also matches
            // ".TSCPROJ" and ".tscprojzip".
            bool isValid = !((value as string ?? string.Empty).Contains(".tscproj", StringComparison.OrdinalIgnoreCase));

            if (!isValid)
            {
                // The resource message takes a fixed product name as its single format argument.
                string error = string.Format(Resources.IDS_ImportZipProject_Folder_Validation_NestedProject, "Camtasia");
                // On an invalid value the message is appended to the property's list, which is
                // created the first time, and ErrorsChanged is raised on each such call.
                if (!_validationErrors.ContainsKey(propertyName))
                {
                    _validationErrors[propertyName] = new List<string>();
                }

                _validationErrors[propertyName].Add(error);
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            }
            else
            {
                // A valid value removes the whole entry, and ErrorsChanged is raised only when an
                // entry existed, so repeated valid values raise nothing.
                if (_validationErrors.ContainsKey(propertyName))
                {
                    _validationErrors.Remove(propertyName);
                    ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
                }
            }

            return isValid;
        }

        public IEnumerable GetErrors(string propertyName)
        {
            // Null is returned for an empty name, which INotifyDataErrorInfo uses for object-level
            // errors, and for a property with no recorded errors.
            if (string.IsNullOrEmpty(propertyName)
                || !_validationErrors.ContainsKey(propertyName))
            {
                return null;
            }

            return _validationErrors[propertyName];
        }
    }
}
