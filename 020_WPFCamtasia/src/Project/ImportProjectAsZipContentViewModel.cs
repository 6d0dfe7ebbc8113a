/*
 * A dialog view model for importing a zipped project collects a source zip path and a destination
 * folder, either from the constructor or from the two browse commands. Each setter refreshes the
 * primary button's can-execute state, and the button is enabled only when both values are
 * non-empty and the last destination check passed. Destination validation keeps error messages per
 * property name and raises ErrorsChanged, so bound controls can show them through
 * INotifyDataErrorInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using WPFCommonFiles.Wrappers;
using WPFCommonViewModel.Command;
using WPFElementsRes;
using WPFSharedFiles.Dialogs;
using Properties = WPFElementsRes.Properties;

namespace WPFCamtasia.Project;

public class ImportProjectAsZipContentViewModel : ReusableDialogViewModel, INotifyDataErrorInfo
{
    private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
    private readonly ISelectDirectoryNativeDialogWrapper _selectDirectoryNativeDialogWrapper;
    private string _sourceFileName;
    private string _destinationFolderName;
    private bool _isDestinationFolderValid = true;
    private Dictionary<string, List<string>> _validationErrors = new Dictionary<string, List<string>>();

    public ImportProjectAsZipContentViewModel(string destinationFolderName,
        IOpenFileDialogWrapper openFileDialogWrapper, ISelectDirectoryNativeDialogWrapper selectDirectoryNativeDialogWrapper, string sourceFileName)
    {
        // Assigning through the properties rather than the fields runs validation on the initial
        // folder. Null arguments throw, while empty strings are accepted but leave the primary
        // button disabled.
        DestinationFolderName = destinationFolderName ?? throw new ArgumentNullException(nameof(destinationFolderName));
        _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
        _selectDirectoryNativeDialogWrapper = selectDirectoryNativeDialogWrapper ?? throw new ArgumentNullException(nameof(selectDirectoryNativeDialogWrapper));
        SourceFileName = sourceFileName ?? throw new ArgumentNullException(nameof(sourceFileName));
            
        BrowseSourceFileCommand = new RelayCommand(BrowseSourceFile);
        BrowseDestinationFolderCommand = new RelayCommand(BrowseDestinationFolder);

        PrimaryButtonText = Properties.Resources.IDS_Import;
        SecondaryButtonText = Properties.Resources.IDS_Cancel;
    }

    public string SourceFileName
    {
        get => _sourceFileName;
        set
        {
            SetProperty(ref _sourceFileName, value, nameof(SourceFileName));
            PrimaryButtonCommand.RaiseCanExecuteChanged();
        }
    }

    public string DestinationFolderName
    {
        get => _destinationFolderName;
        set
        {
            SetProperty(ref _destinationFolderName, value, nameof(DestinationFolderName));
            // The result is cached in a field because PrimaryButtonCanClick reads it; it is
            // computed before RaiseCanExecuteChanged so the button sees the new value.
            _isDestinationFolderValid = ValidateDestinationFolderName(_destinationFolderName, nameof(DestinationFolderName));
            PrimaryButtonCommand.RaiseCanExecuteChanged();
        }
    }

    public ICommand BrowseSourceFileCommand { get; }
    public ICommand BrowseDestinationFolderCommand { get; }

    protected override bool PrimaryButtonCanClick()
    {
        return !string.IsNullOrEmpty(SourceFileName) && !string.IsNullOrEmpty(DestinationFolderName) && _isDestinationFolderValid;
    }

    private void BrowseSourceFile()
    {
        _openFileDialogWrapper.CreateFileDialog();
        _openFileDialogWrapper.Multiselect = false;
        _openFileDialogWrapper.Title = Properties.Resources.IDS_Import_Zipped_Project_File;
        _openFileDialogWrapper.Filter = string.Format(Properties.Resources.IDS_Zip_Filter, "*.zip");
        // Only an accepted dialog replaces the source path; cancelling keeps the previous value.
        if (_openFileDialogWrapper.ShowDialog())
        {
            SourceFileName = _openFileDialogWrapper.FileName;
        }
    }

    private void BrowseDestinationFolder()
    {
        var selectedDirectory = _selectDirectoryNativeDialogWrapper.OpenBrowseForFolder(DestinationFolderName);
        // A null or empty result leaves the current folder unchanged and skips revalidation.
        if (string.IsNullOrEmpty(selectedDirectory))
        {
            return;
        }
        DestinationFolderName = selectedDirectory;
    }

    #region Interface INotifyDataErrorInfo

    /// <summary>
    /// A key is removed once its property validates again, so the count reflects only properties
    /// that are currently invalid.
    /// </summary>
    public bool HasErrors => _validationErrors.Count > 0;

    public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

    public bool ValidateDestinationFolderName(object value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        // The check is a case-insensitive substring search, so a path like
        // C:\Work\demo.TSCPROJ\out is rejected and C:\Work\out passes. A null value is treated as
        // empty and passes.
        var isValid = (value as string ?? string.Empty).IndexOf(".tscproj", StringComparison.OrdinalIgnoreCase) == -1;
        if (!isValid)
        {
            var error = string.Format(Properties.Resources.IDS_ImportZipProject_Folder_Validation_NestedProject, "Camtasia");

            if (!_validationErrors.ContainsKey(propertyName))
            {
                _validationErrors[propertyName] = new List<string>();
            }

            // Each invalid assignment appends another message, so the list grows until a valid
            // value removes the whole entry.
            _validationErrors[propertyName].Add(error);

            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }
        else
        {
            // ErrorsChanged fires only when there were errors to clear, not on every valid
            // assignment.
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
        // Null is returned both for an empty property name and for a property with no errors, so
        // object-level errors are never reported.
        if (string.IsNullOrEmpty(propertyName) || !_validationErrors.ContainsKey(propertyName))
        {
            return null;
        }

        return _validationErrors[propertyName];
    }

    #endregion
}
