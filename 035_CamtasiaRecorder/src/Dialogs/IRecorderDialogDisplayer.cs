/*
 * Declares the recorder's dialogs as calls that return typed answers, so callers branch on a
 * recovery, save-as, delete or location choice without building any window themselves.
 */
using System.Windows;
using WPFRecorderInteropTypes.DataTypes;

namespace CamtasiaRecorder.Dialogs
{
    /// <summary>
    /// The recorder's messages and prompts; <see cref="RecorderDialogDisplayer"/> shows them.
    /// </summary>
    public interface IRecorderDialogDisplayer
    {
        void ShowMessage(string message, MessageBoxImage messageImage);
        RecoveryChoice PromptForRecovery();
        RecoveryChoice PromptAfterRecoveryFailed();
        SaveAsResult ShowRecoveredFileSaveAsDialog();
        DeleteConfirmChoice ConfirmDeleteAfterSaveIsCancelled();
        void ShowRecoveredFileSaveError(string sourceFile, string destFile, string exceptionMessage);
        void ShowRecordingFileSaveError(string exceptionMessage);
        ChangeTemporaryLocationChoice ConfirmChangingToCloudLocation();
        /// <summary>
        /// Returns the picked window as the same WindowInformation type that
        /// IRecorder.SetCaptureWindow takes.
        /// </summary>
        WindowInformation ShowWindowPickerDialog();
    }
}
