using System.Windows;
using WPFRecorderInteropTypes.DataTypes;
using CamtasiaRecorder.Properties;
using Microsoft.Win32;
using WPFSharedFiles.Dialogs;

namespace CamtasiaRecorder.Dialogs;

/// <summary>
/// Displays modeless and modal dialogs in the recorder
/// </summary>
public class RecorderDialogDisplayer : IRecorderDialogDisplayer
{
    public RecorderDialogDisplayer(IReusableDialogFactory reusableDialogFactory)
    {
        _reusableDialogFactory = reusableDialogFactory;
    }

    /// <summary>
    /// Shown without an owner window; the boolean result is ignored because the dialog only has a
    /// single acknowledgement.
    /// </summary>
    public void ShowMessage(string message, MessageBoxImage messageImage)
    {
        MessageContent content = new(message, messageImage);

        ReusableDialog.ShowModal(content, false);
    }

    /// <summary>
    /// Ask the user whether to recover or delete the corrupted recording
    /// </summary>
    public RecoveryChoice PromptForRecovery()
    {
        // The product name is passed in as the format argument so the resource text itself stays
        // free of it.
        string message = string.Format(Resources.IDS_RecoveryPrompt, "Camtasia Editor Recorder");

        // The close button is hidden so the user has to pick Recover or Delete; the boolean result
        // can only mean one of those two.
        MessageContent messageContent =
            new(message, MessageBoxImage.Question, Resources.IDS_Button_Recover, Resources.IDS_Button_Delete)
            {
                ViewModel = { ShowWindowCloseButton = false }
            };

        // Create and show the message box
        bool userChoice = ReusableDialog.ShowModal(messageContent, Application.Current.GetSafeOwner());

        // True means the first button (Recover) was clicked, and any other outcome is treated as
        // Delete.
        return userChoice ? RecoveryChoice.Recover : RecoveryChoice.Delete;
    }

    /// <summary>
    /// Three buttons cannot be told apart by the boolean result, so the choice is read from
    /// ButtonClicked once the dialog returns.
    /// </summary>
    public RecoveryChoice PromptAfterRecoveryFailed()
    {
        string message = string.Format(Resources.IDS_RecoveryFailedPrompt, "Camtasia Editor Recorder");

        MessageContent messageContent = new(message, MessageBoxImage.Question, Resources.IDS_Button_Retry,
            Resources.IDS_Button_Ignore, Resources.IDS_Button_Delete)
        {
            ViewModel = { ShowWindowCloseButton = false }
        };

        // Create and show the message box
        ReusableDialog.ShowModal(messageContent, Application.Current.GetSafeOwner());

        // An unexpected button value falls back to Recover, so the recording is never deleted
        // unless Delete was clicked explicitly.
        return messageContent.ViewModel.ButtonClicked switch
        {
            ReusableDialogButtonType.PrimaryButton => RecoveryChoice.Recover,
            ReusableDialogButtonType.SecondaryButton => RecoveryChoice.Ignore,
            ReusableDialogButtonType.ThirdButton => RecoveryChoice.Delete,
            _ => RecoveryChoice.Recover
        };
    }

    public SaveAsResult ShowRecoveredFileSaveAsDialog()
    {
        SaveFileDialog dlg = new()
        {
            Filter = string.Format(Resources.IDS_TrecFileFilter, "Camtasia"),
            Title = Resources.IDS_SaveRecoveredRecording,
            FileName = Resources.IDS_RecoveredFileName
        };

        // ShowDialog returns null when the dialog closes without a choice; that case is treated
        // the same as Cancel.
        bool result = dlg.ShowDialog() ?? false;
        // FileName is only read after OK, so a cancelled dialog always gives an empty name.
        string fileName = result ? dlg.FileName : string.Empty;

        return new SaveAsResult(result, fileName);
    }

    /// <summary>
    /// Closing or declining the Save prompt ends up as Delete, so the caller removes the source
    /// file unless Save was clicked.
    /// </summary>
    public DeleteConfirmChoice ConfirmDeleteAfterSaveIsCancelled()
    {
        MessageContent messageContent = new(Resources.IDS_RecoveredFileDeleteConfirmation, MessageBoxImage.Question,
            Resources.IDS_Button_Save, Resources.IDS_Button_Delete);

        // Create and show the message box
        bool userChoice = ReusableDialog.ShowModal(messageContent, Application.Current.GetSafeOwner());

        // Not going to save so delete the source file
        return userChoice ? DeleteConfirmChoice.DoNotDelete : DeleteConfirmChoice.Delete;
    }

    /// <summary>
    /// The format arguments go in source, destination, exception order and must match the
    /// placeholders in the resource.
    /// </summary>
    public void ShowRecoveredFileSaveError(string sourceFile, string destFile, string exceptionMessage)
    {
        string errorFormat = string.Format(Resources.IDS_RecoveredFileSaveError, sourceFile, destFile,
            exceptionMessage);

        MessageContent messageContent = new(errorFormat, MessageBoxImage.Error);

        // Create and show the message box
        ReusableDialog.ShowModal(messageContent, Application.Current.GetSafeOwner());
    }

    /// <summary>
    /// Shows an error to the user if the recording file fails to be moved from the temporary location to the recorder save location. This should only happen if the save location is a network share that is no longer accessible
    /// </summary>
    /// <param name="exceptionMessage">Message from the exception that happened</param>
    public void ShowRecordingFileSaveError(string exceptionMessage)
    {
        // Shown without an owner window, the same way ShowMessage is.
        string errorFormat = string.Format(Resources.IDS_RecordingFileSaveError, exceptionMessage);

        MessageContent messageContent = new(errorFormat, MessageBoxImage.Error);

        // Create and show the message box
        ReusableDialog.ShowModal(messageContent, false);
    }

    /// <summary>
    /// True (Keep Location) maps to Change; anything else maps to Cancel, and the caller is
    /// expected to put the setting back.
    /// </summary>
    public ChangeTemporaryLocationChoice ConfirmChangingToCloudLocation()
    {
        MessageContent messageContent = new(Resources.IDS_ChangeTemporaryStorageToCloudStorageConfirmation,
            MessageBoxImage.Question, Resources.IDS_Button_Keep_Location, Resources.IDS_Button_Cancel);

        // Create and show the message box
        bool userChoice = ReusableDialog.ShowModal(messageContent, Application.Current.GetSafeOwner());

        // Not going to change then change the setting back to temporary
        return userChoice ? ChangeTemporaryLocationChoice.Change : ChangeTemporaryLocationChoice.Cancel;
    }

    /// <summary>
    /// Returns null when the picker is cancelled or closed, so callers must check for null before
    /// using the window.
    /// </summary>
    public WindowInformation ShowWindowPickerDialog()
    {
        PickWindowDialogContent pickWindowDialogContent = _reusableDialogFactory.Create<PickWindowDialogContent>();

        // The picker is owned by MainWindow and centred on it, unlike the other dialogs, which use
        // GetSafeOwner.
        Window dialog = ReusableDialog.CreateReusableDialog(pickWindowDialogContent, Application.Current.MainWindow,
            false, WindowStartupLocation.CenterOwner);
        bool? windowChosen = dialog.ShowDialog();

        // ShowDialog can return null as well as false; only an explicit true counts as a window
        // being chosen.
        if (windowChosen.HasValue && windowChosen.Value)
        {
            return pickWindowDialogContent.SelectedWindow;
        }

        return null;
    }

    private readonly IReusableDialogFactory _reusableDialogFactory;
}
