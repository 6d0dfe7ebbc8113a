/*
 * Declares the bridge's dialogs. Most return the user's answer as a bool or an option enum.
 */
namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// The bridge's questions and error messages to the user.
    /// </summary>
    public interface IBridgeDialogDisplayer
    {
        BridgeStartOverOption DisplayStartOverDialog();

        BridgeTerminateOption DisplayTerminateDialog();

        bool DisplayFailedLoadingRecordingDialog(string mediaFilePath);

        BridgeFailedCreatingProjectOption DisplayFailedCreatingProjectDialog(string mediaFilePath);

        void DisplayUnsupportedFileTypeDialog(string filePath);

        /// <summary>
        /// rememberSelection is passed by reference, so the dialog can both show the current value
        /// and change it. Both editing rates are plain ints.
        /// </summary>
        bool ShowProjectFPSDialog(ref bool rememberSelection, int priorEditingRate, int potentialNewEditingRate);
    }
}
