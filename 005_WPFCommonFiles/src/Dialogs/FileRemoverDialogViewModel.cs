/*
 * View model for a dialog that lists files, lets the user tick some and deletes the ticked ones
 * after a confirmation prompt. The constructor fills its texts from a text provider and copies the
 * given files into an observable list. It listens to each file's selection changes so the Remove
 * button's enabled state follows the selection. Deletion goes through the injected IFile, and
 * confirmation goes through the injected dialog wrapper.
 */
using Prism.Commands;
using SystemInterface.IO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.Extensions;

namespace WPFCommonFiles.Dialogs;

public class FileRemoverDialogViewModel : ReusableDialogViewModel
{
    private readonly IFile _file;
    private readonly IReusableDialogWrapper _reusableDialogWrapper;
    private readonly IFileRemoverDialogTextProvider _fileRemoverDialogTextProvider;
    public FileRemoverDialogViewModel(IFile file, IReusableDialogWrapper reusableDialogWrapper, IEnumerable<RemovableFile> removableFiles, IFileRemoverDialogTextProvider fileRemoverDialogTextProvider)
    {
        _file = file ?? throw new ArgumentNullException(nameof(file));
        _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        _fileRemoverDialogTextProvider = fileRemoverDialogTextProvider ?? throw new ArgumentNullException(nameof(fileRemoverDialogTextProvider));

        SetTexts();
        RemovableFiles.AddRange(removableFiles);
        // Subscribes to each copied file so ticking or unticking it re-evaluates whether Remove
        // can be clicked.
        foreach (var file2 in RemovableFiles)
        {
            file2.PropertyChanged += OnRemovableFilePropertyChanged;
        }
    }

    private void OnRemovableFilePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
    {
        if (propertyChangedEventArgs.PropertyName.Equals(nameof(RemovableFile.IsSelected)))
        {
            PrimaryButtonCommand.RaiseCanExecuteChanged();
        }
    }

    public string ConfirmationDialogMessage { get; private set; }
    public string SelectToRemoveLabel { get; private set; }
    public string FileInUseToolTip { get; private set; }
    public string WarningForDefault { get; private set; }

    public ObservableCollection<RemovableFile> RemovableFiles { get; } = [];


    /// <summary>
    /// Example: three files with none ticked disables the primary button; ticking any one enables
    /// it.
    /// </summary>
    protected override bool PrimaryButtonCanClick() => RemovableFiles.Any(rf => rf.IsSelected);

    protected override void PrimaryButtonHandler()
    {
        // If the user declines, nothing is deleted and base.PrimaryButtonHandler is not reached.
        if (ShowRemoveConfirmationDialog())
        {
            foreach (var removableFile in RemovableFiles.Where(rf => rf.IsSelected))
            {
                // Deletes in list order; if a delete throws, the remaining files and the base
                // handler are skipped.
                _file.Delete(removableFile.FullPath);
            }

            base.PrimaryButtonHandler();
        }
    }

    private void SetTexts()
    {
        HeaderText = _fileRemoverDialogTextProvider.HeaderText;
        ConfirmationDialogMessage = _fileRemoverDialogTextProvider.ConfirmationDialogMessage;
        PrimaryButtonText = Resources.IDS_Remove;
        SecondaryButtonText = Resources.IDS_Cancel;
        SelectToRemoveLabel = _fileRemoverDialogTextProvider.SelectToRemoveLabel;
        FileInUseToolTip = _fileRemoverDialogTextProvider.FileInUseToolTip;
        WarningForDefault = _fileRemoverDialogTextProvider.WarningForDefault;
    }

    /// <summary>
    /// A true return from the wrapper counts as confirmation; the prompt reuses this dialog's
    /// header and Remove/Cancel texts.
    /// </summary>
    private bool ShowRemoveConfirmationDialog() =>
        _reusableDialogWrapper.ShowModal(HeaderText, ConfirmationDialogMessage, PrimaryButtonText, SecondaryButtonText, MessageBoxContentImage.Warning);
}
