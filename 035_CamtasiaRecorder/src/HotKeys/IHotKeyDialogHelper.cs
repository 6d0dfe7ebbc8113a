using CamtasiaRecorder.Options;

namespace CamtasiaRecorder.HotKeys
{
    /// <summary>
    /// Frees the hot keys while a dialog is open and sets them again when it closes.
    /// </summary>
    public interface IHotKeyDialogHelper
    {
        void UnregisterHotKeysOnDialogOpen();
        void RegisterHotKeysOnDialogOK(RecorderOptions options);
        void RestoreHotKeysOnDialogCancel();
    }
}
