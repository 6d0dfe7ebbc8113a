/*
 * Plugin dialog outcome: closed, or which of three buttons was pressed.
 */
namespace PluginCommon.UI
{
    public enum PluginDialogResult
    {
        DialogClosed,
        FirstButtonPressed,
        SecondButtonPressed,
        ThirdButtonPressed
    }
}
