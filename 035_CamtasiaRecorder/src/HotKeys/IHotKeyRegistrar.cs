using System.Windows.Input;

namespace CamtasiaRecorder.HotKeys
{
    /// <summary>
    /// Claims global hot keys for a window and runs their commands when they are pressed.
    /// </summary>
    public interface IHotKeyRegistrar
    {
        void SetWindowHandle(nint windowHandle);
        bool RegisterHotKey(Key key, ModifierKeys modifiers, ICommand command);
        bool UnregisterHotKey(Key key, ModifierKeys modifiers);
    }
}
