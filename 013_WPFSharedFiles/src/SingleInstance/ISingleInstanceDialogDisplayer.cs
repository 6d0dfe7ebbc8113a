/*
 * Shows a message when the first instance cannot be reached.
 */
namespace WPFSharedFiles.SingleInstance
{
    public interface ISingleInstanceDialogDisplayer
    {
        void ShowUnableToCommunicateWithFirstInstanceMessage();
    }
}
